/*
 * Plays a symbol animation, chosen by icon index, from the current mission's resource pack, either
 * once or in repeating batches. InitICONAnim sets the icon and end behaviour before Start. Start
 * chooses the texture and template atlas, builds the animation and starts the handle. Update
 * advances it, and PlayAnimLastFrame counts passes until F_PlayAnimEnd restarts the batch or
 * destroys the object.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class ICONAnim_pre : ViewBase {
    public UISprite WildSpr;
    public UIAtlas[] WildAtlasList;
    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    private int m_AnimMaxCount = 16;
    private int m_IconIndex = 0;
    private int m_EndType = 0;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();

    public void InitICONAnim(int index, int EndType) {
        m_IconIndex = index;
        m_EndType = EndType;
    }

    private void Start() {
        safeUseDB();

        string ResPackId = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string IconName = string.Empty;
        int AtlasIndex = 0;
        // Indexes 8, 9 and 13 map to atlas slots 0, 1 and 3. Any other index uses the wild
        // animation in slot 2, so WildAtlasList needs four entries.
        if (m_IconIndex == 8) {
            IconName = "icon_8_Anim";
            AtlasIndex = 0;
        }
        else if (m_IconIndex == 9) {
            IconName = "icon_9_Anim";
            AtlasIndex = 1;
        }else if (m_IconIndex == 13) {
            IconName = "ScatterAnim";
            AtlasIndex = 3;
        }
        else {
            IconName = "WildAnim";
            AtlasIndex = 2;
        }
        Texture2D Icon_Img = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResPackId, IconName);
        // The name passed here is prefixed with ICONAnim, so it differs from the unprefixed name
        // FreeBetAnim passes for the same icon texture.
        UIAtlas thisAnim = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(Icon_Img, "ICONAnim" + IconName, WildAtlasList[AtlasIndex], "IconWild");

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
        
        // EndType 1 starts another 16-pass batch at once; any other value ends the effect.
        if (m_EndType == 1) {
            m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
        }else {
            Destroy(this.gameObject);
        }
    }
}
