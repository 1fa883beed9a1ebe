/*
 * A pop-up that announces the mission opened by a level-up, V_LvUpOpenMission. F_ShowAlert loads
 * three icon atlases, builds the pack path and records whether the mission's pack is already
 * present. Start then registers for Esc, plays the effect and shows the icon. On play, a mission
 * that needs a newer game version raises the update alert. With the pack present, the mission is
 * written into DBMgr fields and a flag is raised, and the next Update switches to the Loading
 * scene. Otherwise it goes to the "Scence" scene. Update also runs a close timer that MoveEnd
 * starts.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Linq;
using System.Runtime;

public class UnLockNewMission_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite MissionIcon;
    public AudioClip NewLevelSoundEff;
    
    private AudioSource m_EffSource;
    /// <summary>
    /// Once set, Update adds frame time to m_DelayCloseGo0 and closes the pop-up when the total
    /// passes m_DelayCloseTime0, 3 s.
    /// </summary>
    private bool m_IfDelayClose0 = false;      //延长关闭窗口的时间 1
    private float m_DelayCloseGo0 = 0;         //延长关闭窗口的时间 2
    private float m_DelayCloseTime0 = 3.0f; 
    /// <summary>
    /// Decides in OnClickToPlay between entering the new mission and going to the "Scence" scene.
    /// </summary>
    private bool m_IsHaveResPack;
    /// <summary>
    /// Raised by LoadFinsh_CallBack and used up by the next Update, so the scene change happens
    /// outside the click handler.
    /// </summary>
    private bool m_IsCanEnterGame;

    private string MissionResPackPath = string.Empty;
    /// <summary>
    /// Filled in F_ShowAlert from Resources NewIcon1 to NewIcon3, and searched in this order by
    /// ShowMissionIcon.
    /// </summary>
    private UIAtlas[] PrefabIconAtlas = new UIAtlas[3];
    private MissionDB.MissionInfo wantMission;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();

        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/新UI/NewIcon" + (i+1));
        }

        // For a mission named "slots5" the path is "ms2/slots5.ab".
        MissionResPackPath = "ms2/" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + ".ab"; 
        // The pack counts as present if either check passes.
        if (m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission) ||
            m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission))
        {
            Debug.Log("资源包预先存在");
            m_IsHaveResPack = true;
        }
        else
        {
            m_IsHaveResPack = false;
        }

        // Sets the shared alert backdrop to fully transparent for this pop-up.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.0f);
    }
    private void MoveEnd()
    {
        m_IfDelayClose0 = true;
    }

    public void F_ClosedAlert() //弹窗关闭时会执行
    {
        safeUseDB();
    }

    /// <summary>
    /// "1" means found; any other value clears m_IsHaveResPack, so a later play goes to the
    /// "Scence" scene instead of loading the mission.
    /// </summary>
    void LoadResPackFinsh_CallBack(string xml)
    {

        if (xml == "1")
        {
            Debug.Log("资源包存在");
        }
        else
        {
            Debug.Log("没找到资源包：" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission);
            m_IsHaveResPack = false;
            //资源不存在 => 不处理
            //则 进入新关卡是库里面下载下来的资源,资源不存在不做处理会爆
        }
    }

    private void OnClickClose()
    {
        // m_EffSource is null when effects were off in Start, so the stop is skipped.
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        //禅让脚本时候执行销毁
        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    private void OnClickToPlay()
    {
        //获取即将游玩的关卡信息
        wantMission = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName
         (m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission);

        if (wantMission != null)
        {
            // A mission needing a newer version than the installed one closes this pop-up and
            // opens the update alert with "1".
            if (wantMission.NeedVer > m_ControlMgr.m_PhoneHelper.V_GameVer)
            {
                OnClickClose();
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer, "1");
            }
            else
            {
                if (m_IsHaveResPack)
                {
                    //用于传值给LoadingUI界面
                    m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission = wantMission;
                    m_ControlMgr.m_DBMgr.Packindex = wantMission.Index;
                    // These fields pass the target mission on to the Loading scene. PackNameRes is
                    // the mission name, "_" and its IconType, for example "slots5_2".
                    m_ControlMgr.m_DBMgr.PackName = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission;
                    m_ControlMgr.m_DBMgr.PackNameRes = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_" +
                    wantMission.IconType;
                    m_ControlMgr.m_DBMgr.PackPath = MissionResPackPath;
                    // The direct "1" only raises m_IsCanEnterGame; Update then clears loaded packs
                    // and switches to Loading.
                    LoadFinsh_CallBack("1");
                }
                else
                {
                    // Without a pack the pop-up closes, loaded packs are cleared and the game goes
                    // to the "Scence" scene.
                    OnClickClose();
                    m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                    m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
                }
            }
           
        }
        else
        {
            Debug.LogError("没有找到对应关卡信息");
            OnClickClose();
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
        }
    }

    private void Start()
    {
        safeUseDB();

        // Esc is registered here, but the handler below does nothing for it.
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NewLevelSoundEff, false);
        }

        ShowMissionIcon();
    }

    void Update()
    {
        if (m_IfDelayClose0)
        {
            m_DelayCloseGo0 += Time.deltaTime;
            // Strictly greater than 3 s; the counter resets so a later MoveEnd starts the timer
            // from zero.
            if (m_DelayCloseGo0 > m_DelayCloseTime0)
            {
                m_IfDelayClose0 = false;
                m_DelayCloseGo0 = 0;
                OnClickClose();
            }
        }

        if (m_IsCanEnterGame)
        {
            // Cleared first so the scene switch below runs once.
            m_IsCanEnterGame = false;

            if (wantMission != null)
            {
                m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                m_ControlMgr.m_DBMgr.F_ChangeScence("Loading");

                // Only when both settings are 0 is tutorial step 7 marked done and the tracking
                // event sent; once it is set to 1, later entries skip this.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 == 0)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 = 1;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("7_BackHome", "TutorialStepNew", "TutorialNew", 1);
                }
                OnClickClose();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    private void ShowMissionIcon()
    {
        //读图片
        bool ifHave = false;
        // The first pass only checks whether any atlas has the "<mission>_1" sprite; the second
        // pass picks the first atlas that has it.
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1"))
            {
                ifHave = true;
            }
        }
        if (ifHave)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1"))
                {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1";
        }
        else
        {
            // Fallback file such as "icon/slots5_1.png"; if it does not exist, the icon is left
            // unchanged.
            string iconPath = "icon/" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1.png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(iconPath))
            {
                Texture2D tempTabBg = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(iconPath);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, iconPath, tempTabBg, "AllPngWH", "icon");
            }
        }

        // The scale is applied in both branches, whichever source supplied the image.
        MissionIcon.transform.localScale = new Vector3(124, 124, 1);
    }

    private void LoadFinsh_CallBack(string xml)
    {
        if (xml == "1")
        {
            m_IsCanEnterGame = true;
        }
        else
        {
            OnClickClose();
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
        }
    }

}
