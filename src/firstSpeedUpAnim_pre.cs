/*
 * Plays a one-shot speed-up animation over one reel position and then destroys its own game
 * object. F_Init chooses frame speed and end count, picks a resource by the icon at that position,
 * builds or reuses an atlas and places the sprite at the position's coordinates. StartAnim may
 * swap to or from a gold variant, then arms a 0.3 second delay. Update waits out the delay, starts
 * playback and advances the handle each frame. Each PlayAnimLastFrame callback is counted, and
 * after m_AnimMaxCount of them the sprite is hidden and the object destroyed.
 */
using UnityEngine;

public class firstSpeedUpAnim_pre : ViewBase {

    public UIAtlas m_speedUpAtlas;
    public UIAtlas m_speedUpAtlas2;
    private Vector3 m_IconPos;
    private AnimHandle m_SpeedUpAnim=new AnimHandle();
    private bool m_PlayAnim=false;
    private int m_AnimCount=0;
    /// <summary>
    /// Number of PlayAnimLastFrame callbacks before the object is destroyed.
    /// </summary>
    private int m_AnimMaxCount=7;
    private bool m_DelayPlayAnim;
    private float m_DelayPlayAnimGo;
    private float m_DelayPlayAnimTime=0.3f;
    public UISprite SpecAnimImg;
    public void F_Init(int pos)
    {
        string ResName=string.Empty;
        UIAtlas ModelAtlas=null;

        // Speed 12 with 11 callbacks for the new setting, else 8 with 7; the fallbacks below
        // override both to 16 and 15.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimNameNew != string.Empty) {
            m_SpeedUpAnim.AnimPlaySpeed=12;
            m_AnimMaxCount=11;
        }
        else
        {
            m_SpeedUpAnim.AnimPlaySpeed=8;
            m_AnimMaxCount=7;
        }

        // Icon 13 tries firstSpeedUp and falls back to ScatterAnim when no texture exists; icon 12
        // does the same with firstSpeedUp2 and BonusAnim.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon[pos]==13)
        {
            ResName="firstSpeedUp";
            ModelAtlas=InitWildAnimRes(ResName,m_speedUpAtlas2);
            if(ModelAtlas==null)
            {
                ResName="ScatterAnim";
                ModelAtlas=InitWildAnimRes(ResName,m_speedUpAtlas2);
                m_SpeedUpAnim.AnimPlaySpeed=16;
                m_AnimMaxCount=15;
            }
        }else if(m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon[pos]==12)
        {
            ResName="firstSpeedUp2";
            ModelAtlas=InitWildAnimRes(ResName,m_speedUpAtlas2);
            if(ModelAtlas==null)
            {
            ResName="BonusAnim";
            ModelAtlas=InitWildAnimRes(ResName,m_speedUpAtlas2);
            m_SpeedUpAnim.AnimPlaySpeed=16;
            m_AnimMaxCount=15;
            }
        }
        else
        {
            // Any other icon maps by number, e.g. 5 gives "icon_5_Anim", with no fallback.
            ResName="icon_"+m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon[pos]+"_Anim";
            ModelAtlas=InitWildAnimRes(ResName,m_speedUpAtlas2);
        }
        // The suffix is added after ModelAtlas was resolved, so only the displayed atlas below
        // uses the Free name, e.g. firstSpeedUpFree.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty &&m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
        {
            ResName=ResName+"Free";
        }

        // Without a base texture the sprite is left unset.
        if(ModelAtlas==null)
        {
            return ;
        }
        safeUseDB();
        SpecAnimImg.atlas=InitWildAnimRes(ResName,m_speedUpAtlas);
        SpecAnimImg.spriteName="01";

        SpecAnimImg.MakePixelPerfect();

        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);

        Vector3 Temp=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
        // The configured x and y are kept while z is fixed at -10.
        SpecAnimImg.transform.localPosition=new Vector3(Temp.x,Temp.y,-10);
    }
    public void StartAnim(int PosNum)
    {

        // For icon "11" no delay is armed, so nothing plays.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(PosNum) == "11")
        {
            return ;
        }
        // Gold positions reset the handle and switch to firstSpeedUpGold at speed 12 with 11
        // callbacks.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains(PosNum.ToString()))
        {
            m_SpeedUpAnim.F_ReSet();
            m_SpeedUpAnim.AnimPlaySpeed=12;
            m_AnimMaxCount=11;

            SpecAnimImg.atlas=InitWildAnimRes("firstSpeedUpGold",m_speedUpAtlas);
            SpecAnimImg.spriteName="01";

            SpecAnimImg.MakePixelPerfect();

            m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);

        }
        else
        {
            // A non-gold start after a gold one, recognised by the atlas name, switches back to
            // firstSpeedUp.
            if (SpecAnimImg.atlas.name == "firstSpeedUpGold")
            {
                m_SpeedUpAnim.F_ReSet();
                m_SpeedUpAnim.AnimPlaySpeed=12;
                m_AnimMaxCount=11;

                SpecAnimImg.atlas=InitWildAnimRes("firstSpeedUp",m_speedUpAtlas);
                SpecAnimImg.spriteName="01";

                SpecAnimImg.MakePixelPerfect();
                m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);

            }
        }
        // Playback begins in Update once the delay has passed.
        m_DelayPlayAnim=true;
    }
    private void Update()
    {
        if(m_DelayPlayAnim==true)
        {
            // m_DelayPlayAnimGo is never reset, so a later StartAnim on the same object starts on
            // the next frame.
            m_DelayPlayAnimGo+= Time.deltaTime;
            if(m_DelayPlayAnimGo>m_DelayPlayAnimTime)
            {
                m_DelayPlayAnim=false;
                m_PlayAnim=true;

                    SpecAnimImg.enabled=true;

                // Resetting the count and stopping first makes each start run the full
                // m_AnimMaxCount callbacks.
                m_AnimCount=0;
                m_SpeedUpAnim.F_StopPlayAnim();
                m_SpeedUpAnim.F_StartPlayAnim(true,true,this.gameObject,"PlayAnimLastFrame");
            }
        }

        if(m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }


    }
    /// <summary>
    /// Reuses a cached atlas by name, otherwise builds one from the mission pack texture; returns
    /// null when the texture is missing, which drives F_Init's fallbacks.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas)
    {
        UIAtlas Temp=m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if(Temp==null)
        {
            string FileName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D TempTexture=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(FileName,resName);
            if(TempTexture==null)
            {
                return null;
            }
            Temp=m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(TempTexture,resName,modelAtlas,"" );

        }
        return Temp;
    }
    private void PlayAnimLastFrame()
    {
        // With m_AnimMaxCount 7, the seventh callback ends the animation.
        m_AnimCount+=1;
        if(m_AnimCount>=m_AnimMaxCount)
        {
           F_PlayAnimEnd();
        }
    }

    private void F_PlayAnimEnd()
    {
        m_AnimCount=0;
        m_SpeedUpAnim.F_StopPlayAnim();

        SpecAnimImg.enabled=false;
        // Destroying the whole object also stops any further Update calls.
        Destroy(this.gameObject);

    }

}
