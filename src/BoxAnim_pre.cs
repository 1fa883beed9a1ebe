/*
 * Shows one of up to ten preset child objects chosen by an animation name, and removes itself when
 * told the animation has ended.
 */
using UnityEngine;

public class BoxAnim_pre : ViewBase {

    public GameObject[] mushroomList;

    public void F_Init(string anim, Vector2 zoom)
    {
        // Each name "AnimN" activates mushroomList[N-1]; for example "Anim3" turns on element 2.
        // Any other name activates nothing, and the array needs at least N entries.
        if (anim == "Anim1")
        {
            mushroomList[0].SetActive(true);

        }
        else if (anim == "Anim2")
        {
            mushroomList[1].SetActive(true);
        }
        else if (anim == "Anim3")
        {
            mushroomList[2].SetActive(true);
        }
        else if (anim == "Anim4")
        {
            mushroomList[3].SetActive(true);
        }
        else if (anim == "Anim5")
        {
            mushroomList[4].SetActive(true);
        }
        else if (anim == "Anim6")
        {
            mushroomList[5].SetActive(true);
        }
        else if (anim == "Anim7")
        {
            mushroomList[6].SetActive(true);
        }
        else if (anim == "Anim8")
        {
            mushroomList[7].SetActive(true);
        }
        else if (anim == "Anim9")
        {
            mushroomList[8].SetActive(true);
        }
        else if (anim == "Anim10")
        {
            mushroomList[9].SetActive(true);
        }
    }
    /// <summary>
    /// Destroys the whole GameObject, not just this component, so nothing on it can be used after
    /// this call.
    /// </summary>
    public void F_PlayAnimEnd()
    {
        Destroy(this.gameObject);
    }
}
