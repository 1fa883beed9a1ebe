/*
 * Shows obj_img while the object is pressed and hides it on release, and writes enabled only when
 * the value actually changes.
 */
using UnityEngine;

public class Btn_HoveImg : MonoBehaviour {
    public UISprite obj_img;

    void OnPress (bool isPressed ) { 
        bool HoveImg = false;
        if (isPressed)
        {
            HoveImg = true;
        }
        if (obj_img != null && obj_img.enabled != HoveImg)
        {
            obj_img.enabled = HoveImg;
        }
    }

}
