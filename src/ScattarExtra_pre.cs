/*
 * Sets the sprite and label text of a scatter extra display in one call and holds no other state.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class ScattarExtra_pre : MonoBehaviour
{
    public UILabel ExtraLab;
    public UISprite ExtraSprite;
    
    public void InitScatarExtra(string SpriteName, string LabName) {
        ExtraSprite.spriteName = SpriteName;
        ExtraLab.text = LabName;      
    }
}
