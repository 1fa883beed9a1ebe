/*
 * Plays a looping wild-symbol frame animation built from the current mission's resource pack, with
 * a matching sound. InitBigRankWildAnim sets the end behaviour and must run before Start. Start
 * chooses a 256- or 184-wide atlas, starts the AnimHandle and lets Update drive it each frame. The
 * handle calls PlayAnimLastFrame after each pass; once the pass count reaches the limit,
 * F_PlayAnimEnd either restarts the batch or destroys the object.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class BigRankWildAnim_pre : ViewBase {
    public UISprite WildSpr;
    public UIAtlas WildAtlas;
    public UIAtlas WildAtlas256;
    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    private int m_AnimMaxCount = 0;
    /// <summary>
    /// A value of 1 repeats batches without end; any other value destroys the object after one
    /// batch.
    /// </summary>
    private int m_EndType = 0;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();

    public void SetDeep(int index) {
        WildSpr.depth = index;
    }

    public void InitBigRankWildAnim(int EndType) {
        m_EndType = EndType;
    }

    private void Start() {
        safeUseDB();

        string ResPackId = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string IconName = "BigRankWild";

        // A non-empty V_LongAnimNew256 selects the 256-wide version, with 16 passes at speed 8.
        // The 184-wide version uses 22 passes at speed 11.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew256 != string.Empty) {
            m_AnimMaxCount = 16;
            Texture2D Icon_Img = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResPackId, IconName);

            var anim256 = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(Icon_Img, "BigRankWildAnim256" + IconName, WildAtlas256, "BigRankWild");
            WildSpr.transform.localScale = new Vector3(256, 552, 1);
            WildSpr.atlas = anim256;
            WildSpr.spriteName = "01";
            m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
            m_SpeedUpAnim.AnimPlaySpeed = 8;
        }
        else {
            m_AnimMaxCount = 22;
            Texture2D Icon_Img = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResPackId, IconName);

            var anim184 = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(Icon_Img, "BigRankWildAnim" + IconName, WildAtlas, "BigRankWild");
            WildSpr.transform.localScale = new Vector3(184, 552, 1);
            WildSpr.atlas = anim184;
            WildSpr.spriteName = "01";
            m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
            m_SpeedUpAnim.AnimPlaySpeed = 11;
        }

        m_PlayAnim = true;
        WildSpr.enabled = true;
        // The guard keeps a handle that is already running from being started again, which would
        // reset the pass count mid-play.
        if (m_SpeedUpAnim.IsPlayingAnim == false) {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
        }

        PlayLockWildSoundEff();
    }

    private void Update() {
        if (m_PlayAnim) {
            m_SpeedUpAnim.F_Update();
        }      
    }

    /// <summary>
    /// Counts finished passes. With the 184-wide version, the 22nd call ends the batch.
    /// </summary>
    private void PlayAnimLastFrame() {
        m_AnimCount += 1;
        if (m_AnimCount >= m_AnimMaxCount) {
            F_PlayAnimEnd();
        }
    }

    public void F_PlayAnimEnd() {
        // The count is reset first, so a restarted batch again runs the full number of passes.
        m_AnimCount = 0;
        m_SpeedUpAnim.F_StopPlayAnim();

        if (m_EndType == 1) {
            m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
        }
        else {
            Destroy(this.gameObject);
        }
    }

    private void PlayLockWildSoundEff() {
        string ResPackId = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The clip is optional in a resource pack; without it no sound plays.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackId, "LongIconChange") != null) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackId, "LongIconChange"), false);
        }
    }
}
