/*
 * Plays one batch of a symbol animation for the current mission, then removes itself. Init picks
 * the symbol before Start: index 8 selects icon_8_Anim and any other value selects icon_9_Anim.
 * Start builds the atlas from the resource pack and starts the handle, and Update advances it.
 * After 16 passes, F_PlayAnimEnd stops the handle and destroys the object.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class FreeBetAnim_pre : ViewBase {
    public UISprite WildSpr;
    public UIAtlas WildAtlas;
    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    /// <summary>
    /// The number of PlayAnimLastFrame calls before F_PlayAnimEnd runs.
    /// </summary>
    private int m_AnimMaxCount = 16;
    private int m_index = 0;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();

    public void Init(int index) {
        m_index = index;
    }

    private void Start() {
        safeUseDB();

        string ResPackId = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string IconName = string.Empty;
        if (m_index == 8) {
            IconName = "icon_8_Anim";
        }
        else {
            IconName = "icon_9_Anim";
        }

        Texture2D Icon_Img = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResPackId, IconName);
        UIAtlas thisAnim = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(Icon_Img, IconName, WildAtlas, "FreeBetAnim");

        // The display is 256 by 256 whichever symbol is chosen.
        WildSpr.transform.localScale = new Vector3(256, 256, 1);
        WildSpr.atlas = thisAnim;
        WildSpr.spriteName = "01";
        m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
        m_SpeedUpAnim.AnimPlaySpeed = 8;
        m_PlayAnim = true;
        WildSpr.enabled = true;
        if (m_SpeedUpAnim.IsPlayingAnim == false) {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
        }
    }

    private void Update() {
        if (m_PlayAnim) {
            m_SpeedUpAnim.F_Update();
        }
    }

    private void PlayAnimLastFrame() {
        m_AnimCount += 1;
        if (m_AnimCount >= m_AnimMaxCount) {
            F_PlayAnimEnd();
        }
    }

    public void F_PlayAnimEnd() {
        m_AnimCount = 0;
        m_SpeedUpAnim.F_StopPlayAnim();
        Destroy(this.gameObject);
    }
}
