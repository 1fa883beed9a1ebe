/*
 * Plays a looping frame animation on a sprite through an AnimHandle. Start gives the handle the
 * atlas, the target sprite and the speed. F_StartPlay starts playback and shows the sprite, and
 * Update advances the handle only while m_IsStartPlay is set.
 */
using UnityEngine;

public class Anim_300x300_pre : MonoBehaviour
{
    public UISprite AnimSprite;
    public UIAtlas AddGoldAtlas;

    AnimHandle m_AddAnim = new AnimHandle();
    bool m_IsStartPlay = false;
    int m_PlayMaxPic = 14;
    int m_playSpeed = 10;
    void Start() 
    {
        m_AddAnim.F_AddAnimAtlas(AddGoldAtlas);
        m_AddAnim.F_SetPlayAnimObj(AnimSprite);
        m_AddAnim.AnimPlaySpeed = m_playSpeed;
    }

    void Update()
    {
        if (m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }
    }
    void StopPlay()
    {
        m_IsStartPlay = false;
        AnimSprite.enabled = false;
        m_AddAnim.F_StopPlayAnim();
    }

    public void F_StartPlay()
    {
        if (!m_AddAnim.IsPlayingAnim)
        {
            m_AddAnim.F_StartPlayAnim(true,true, this.gameObject, "PlayingCallBack");
            AnimSprite.enabled = true;
            m_IsStartPlay = true;
        }
    }

    void PlayingCallBack()
    {
       // Wraps the frame index so that only frames 0 to 13 loop. For example, index 14 goes back
       // to 0.
       if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
        }
    }
}
