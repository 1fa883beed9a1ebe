/*
 * Sets up the slot game screen. Awake resets per-entry counters, then loads background, wild and
 * combined-block textures from the current mission's resource pack into sprites whose atlases are
 * picked by mission config. Start registers for activation and Facebook-bonus events, may show an
 * interstitial ad and creates the first Spin-R effect. Update drives three timers: a Spin-R resync
 * while V_CanSyncSpinR is true, a video request while ads are on, and a periodic download of the
 * next queued mission pack. A successful download calls back into DownLoadNextLevel, so the queue
 * drains one pack after another.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameView : ViewBase, EventHandler
{
    public Transform GameConsoleTf;                                                 //GameConsoleTf
    public GameObject LoadForSpin;                                                  //lodefor开锁特效
    public GameObject videoObj;                                                     //Video按钮    
    public UISprite BackGroundImg;                                                  //普通背景
    public UISprite BackGroundIcon;                                                 //3x3x3的背景   优先级第二
    public UISprite BackGroundIcon2;                                                 //2x2x2的背景   优先级最高
    public UISprite BackGroundIcon3;                                                 //字牌背景      优先级最高2
    public GameObject BackPlayMovieImg;                                             //播放Movie视频
    public UISprite ChangeImg;                                                     //改变Image
    public UIAtlas SpecBounsAtlas;                                                  //特效长条图集(Bonus)
    public UIAtlas SpecScatterAtlas;                                                //特效长图集(Scatter)
    public UIAtlas SpecWildAtlas;                                                   //特效长图集(wild)
    public UIAtlas SpecChangeAtlas;                                                 //特效长图集(change)
    public UIAtlas SpecLongAtlas;                                                   //特效长图集(change)
    public UIAtlas ChangeingAtlas;                                                  //特效长图集(change)
    public UIAtlas SpecChangeAtlas256;                                              //特效长图集(change)
    public UIAtlas ChangeingAtlas256;                                               //特效长图集(change)
    public UIAtlas Round2x2Atlas;                                                    //2x2组合图集
    public UIAtlas Round3x3Atlas;                                                    //3x3组合图集
    public UIAtlas DragonsAtlas;                                                   //Dragons玩法图集

    public NoviceTipsGame_pre NoviceTipsObj;                                        //金币Bonus灯提示框
    public GameObject NoviceTipsActiveObj;                                          //双倍金币激活反馈

    /// <summary>
    /// This is a scratch texture reused by every lookup, so it holds only the most recent one.
    /// </summary>
    private Texture2D Change;

    /// <summary>
    /// 需要连续播放动作时的数组
    /// </summary>
    public List<UIAtlas> BigIconAdminList = new List<UIAtlas>();



    /// <summary>
    /// 远程激活配置
    /// </summary>
    private SettingDB.ActivityInfo m_activityTemp;
    int m_ActivityNum;                                                              //什么时候拉取远程配置
    string packName = string.Empty;

    /// <summary>
    /// 检查是否可以开始下载
    /// </summary>
    float m_CheckDownLoadNextLvlTime = 21f;
    /// <summary>
    /// It starts above the 21-second threshold, so the first Update that finds a queued mission
    /// starts a download at once instead of waiting 21 seconds.
    /// </summary>
    float m_CheckDownLoadNextLvlGo = 31f;
    /// <summary>
    /// This holds the mission at the head of the download queue. DownLoadNextLevel sets it and
    /// IsEnoughFreeSpace reads it, so the space check is valid only after DownLoadNextLevel has
    /// assigned it.
    /// </summary>
    MissionDB.MissionInfo m_missionInfo;
    string m_MissionResPackPath;
    string m_BackImg = string.Empty;
    string m_GoToImg = string.Empty;
    string m_CloseImg = string.Empty;

    // 当前配置状态
    float m_ChangeTimeGo = 40f;
    /// <summary>
    /// With the elapsed counter starting at 40 of 50, the first video request fires about 10
    /// seconds after ads are on, and then every 50 seconds.
    /// </summary>
    float m_ChangeTime = 50f;

    void Awake()
    {
        safeUseDB();
        // These shared values are zeroed on every entry to this screen, before any texture work.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
        m_ControlMgr.m_PhoneHelper.HasCheckMission = false;//允许检查是否该进关卡页

        //计算时间统计：加载场景LevelLoading到Gameview
        /*堆栈溢出原因,如果双击进入到这个场景，这时候crash后，由于此时LevelLoading的start方法还没来得及执行
         * 那么StartTimeLelLoading不为0,就会进入，此时获取beginDt可能为空，这时候点击右边的icon奔溃会再次进入这里*/
        if (m_ControlMgr.m_PhoneHelper.m_StartTimeLelLoading != 0)
            m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoading();

        //清空可以进入的关卡：默认-1
        m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;

        //资源处理：LoadingBackground
        packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        //3x3字牌专用背景
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            // The 3x3 background is replaced only when the pack has a "slotsIcon" texture;
            // otherwise the sprite keeps what it had.
            Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slotsIcon");
            if (Change != null)
            {
                Debug.Log("slotsIconslotsIconslotsIconslotsIcon");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon, Change);
            }
        }

        //3x3或7/8x3或9x3背景
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
        {
            //字牌
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                // A non-empty icon list containing "1" selects BackGroundIcon3 with "slots3"; any
                // other non-empty list selects BackGroundIcon2 with "slots_2".
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots3");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon3, Change);
            }
            else
            {
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots_2");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon2, Change);
            }
        }


        // Both run after packName is set, because every lookup reads it. Each may retarget
        // ChangeImg's atlas, and CombBlockIconRes runs second, so its atlas is the one left when
        // both game styles apply.
        ChangeWildAnimRes();

        CombBlockIconRes();
    }
    void Start()
    {
        // HandleEventMsg receives both registered events.
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);//激活成功回调

        RegisterEventHandle(EM_GAMEEVENT.FacebookBonusEvent, this);   //Facebook奖励

        // The flag is compared as the text "true", not parsed as a bool.
        if (m_ControlMgr.m_DBMgr.m_LvDB.beforegameAd == "true")
        {
            Debug.LogError("有一个插屏广告开始播放");
            m_ControlMgr.m_DBMgr.m_SDKCtrl.V_GoogleAdmobHelper.ShowInterstitialVideo();
        }
        //清除复制基地计时所用基地
        //恢复旋转UI的静止状态。修复Default关卡主页进入LoadingDone页面，出来时滚轮UI容易出现不自动移动的BUG
        m_ControlMgr.m_PhoneHelper.HasEnterGame++;

        //找到文件将文件数据使用
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8) && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) <= 0 && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) > 0)
        {
        }



        //理论上不会跑到这里，防止进入SLOT空指针
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
        {
            // This saves the novice-tips info only while its stored value is still 0.
            m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo();
        }
        // Start creates the first Spin-R effect; Update creates more at intervals once
        // V_CanSyncSpinR is true.
        SyncSpinR();
    }




    #region 检查当前关卡并下载下一关卡-每次到达此场景(LevelLoading)都检查
    /// <summary>
    /// 检查剩余可用内存-流程第二部
    /// </summary>
    /// <returns></returns>
    bool IsEnoughFreeSpace()
    {
        // Returns false when the device's free space is below the mission's FileSize. Only when
        // the check passes is the size stored in V_DownFileSize for the downloader.
        long freeSpace = m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
        if (freeSpace < m_missionInfo.FileSize)
        {
            return false;
        }
        m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
        return true;
    }
    /// <summary>
    /// 下载关卡完成或失败回调
    /// </summary>
    /// <param name="xml"></param>
    void DownLoadFinsh_CallBack(string xml)
    {
        // 1 means finished, which chains the next queued download; 0 (stopped) or any other
        // value stops the chain. Non-numeric text throws.
        int FailOrFinsh = int.Parse(xml);
        switch (FailOrFinsh)
        {
            case 1:
                DownLoadNextLevel();
                break;
            case 0:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 下载关卡
    /// </summary>
    void DownLoadNextLevel()
    {
        // Only the head of the queue is handled. It is removed only when its resources or pack file
        // already exist.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            //下载前先检查是否存在   
            m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission[0]);
            // The pack path is built from the mission name and lowercased before the download,
            // e.g. mission "Foo" becomes "ms2/foo.ab".
            m_MissionResPackPath = "ms2/" + m_missionInfo.name + ".ab";
            //关卡资源不存在才进行下载
            if (!m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name))
            {
                //add 添加检查文件是否存在
                if (!m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name))
                {

                    //关卡已下载完成不在继续下载0关卡
                    if (!m_ControlMgr.m_ResHelper.V_IsDownFile && IsEnoughFreeSpace())
                    {
                        // A download starts only when no other file download is running and space
                        // suffices. Otherwise the head stays queued, and Update tries again after
                        // its next 21-second interval.
                        m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = true;
                        string FileName = m_MissionResPackPath.ToLower();
                        m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, FileName, m_missionInfo.name, DownLoadFinsh_CallBack);
                    }
                }
                else
                {
                    // Removing the head and recursing skips every mission whose pack file is
                    // already present in one call. For example, with queue [A, B, C] where A and B
                    // exist, C is downloaded.
                    m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt(0);
                    DownLoadNextLevel();
                }
            }
            else
            {
                // Missions whose resources are already loaded are dropped the same way before the
                // recursion moves on.
                m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt(0);
                DownLoadNextLevel();
            }
        }
    }
    #endregion

    void SyncSpinR()
    {
        // Each call clones LoadForSpin under GameConsoleTf at a fixed local position. It resets
        // the clone's scale after reparenting and hands the clone to RaceDB.F_SpinR.
        GameObject LoadForSpinNew = GameObject.Instantiate(LoadForSpin) as GameObject;
        LoadForSpinNew.transform.SetParent(GameConsoleTf.transform);
        LoadForSpinNew.transform.localPosition = new Vector3(555, 80, -93);
        LoadForSpinNew.transform.localScale = Vector3.one;
        m_ControlMgr.m_DBMgr.m_RaceDB.F_SpinR(LoadForSpinNew);
    }

    #region Update 下载下一关卡
    public float m_SpinRTimeGo = 0f;
    /// <summary>
    /// This is the resync interval in seconds, compared against m_SpinRTimeGo.
    /// </summary>
    float m_SpinRReUpdate = 60f;
    /// <summary>
    /// 固定间隔60S调用Spin-R请求 
    /// </summary>
    public bool V_CanSyncSpinR = false;
    public GameObject Center;
    void Update()
    {
        if (V_CanSyncSpinR)
        {
            m_SpinRTimeGo += Time.deltaTime;
            if (m_SpinRTimeGo > m_SpinRReUpdate)
            {
                
                    if (m_ControlMgr.m_PhoneHelper.canAutoLoad)
                    {
                        m_SpinRTimeGo = 0f;
                        SyncSpinR();
                    }
                    else
                    {
                        // When auto-load is not allowed, the counter is set to 30 rather than 0,
                        // so the next attempt comes about 30 seconds later instead of on the next
                        // frame.
                        m_SpinRTimeGo = 30;
                    }
               
            }
        }
        else
        {
            // Turning sync off resets the counter, so turning it back on waits a full 60 seconds.
            m_SpinRTimeGo = 0f;
        }

        #region //视频按钮检查
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo >= m_ChangeTime)
            {
                m_ChangeTimeGo = 0;
                // The video request runs every 50 seconds while ads are on.
                m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
            }
        }
        else
        {
            // With ads off, the video button is hidden every frame; nothing in this method shows
            // it again.
            videoObj.SetActive(false);
        }
        #endregion

        //检查下载下一关
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            // The counter advances only while the queue is non-empty and resets to 0 after each
            // attempt, so attempts come every 21 seconds.
            m_CheckDownLoadNextLvlGo += Time.deltaTime;
            if (m_CheckDownLoadNextLvlGo > m_CheckDownLoadNextLvlTime)
            {
                m_CheckDownLoadNextLvlGo = 0;
                DownLoadNextLevel();
            }
        }

    }
    #endregion

    #region 事件管理
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Parameters are ignored for ActiveOk; only the event id matters.
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            //2升级金币双倍活动			开始：升级成功	结束：12小时后
            //1新解锁关卡双倍领钱活动	开始：激活时	结束：解锁玩家登陆后
            //13储蓄罐规则				开始：玩家登陆后	结束：玩家领取储蓄罐奖励
            //14LvLoading页解锁活动		开始：玩家登陆后	结束：玩家正常登陆后

            //检查关卡金币
            if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8) && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) <= 0 && m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) > 0)
            {
            }

            // Each call reads the effect for activity ids 1, 13 and 14 in turn, and each result
            // replaces the previous one in Activity.
            float Activity = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(1);
            //2.超级等级双倍赠送
            Activity = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(13);
            //3.关卡内解锁双倍赠送
            Activity = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(14);
        }
        else if (EventId == EM_GAMEEVENT.FacebookBonusEvent)
        {
            // Only Parameter1 "-1" clears IfFacebookBonus and shows the Facebook bonus alert with
            // "1"; any other value does nothing here.
            if (Parameter1 == "-1")
            {
                m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FaceBookBonus, "1");
            }
        }
    }
    #endregion

    #region 添加修改
    /// <summary>
    /// 本地激活或者远程激活请求
    /// </summary>
    void ActivitySyncMissionAndPay()
    {
    }

    /// <summary>
    /// 改变转轮显示的ChangeWild的范例
    /// </summary>
    void ChangeWildAnimRes()
    {
        // For the two Wonderland missions, an empty WonderlandSpc picks the standard atlas and any
        // other value picks the 256 one. Every other mission decides by V_New256 in the same way.
        // The "Play" texture then goes into ChangeImg.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.WildChange))
        {
            //常规显示的wild
            SlotsMachineDB.ChangeWild ChangeWild = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig;

            //图集为115还是256
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2")
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
                {
                    ChangeImg.atlas = SpecChangeAtlas;
                }
                else
                {
                    ChangeImg.atlas = SpecChangeAtlas256;
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
            {
                ChangeImg.atlas = SpecChangeAtlas;
            }
            else
            {
                ChangeImg.atlas = SpecChangeAtlas256;
            }
            // ChangeImg is reused as a carrier: its atlas is retargeted before each texture swap.
            Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, ChangeWild.Play);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            //如果有可能产生Change闪烁效果也要修改资源
            if (ChangeWild.active != string.Empty)
            {
                // When an "active" texture is configured, the same atlas rule picks between the
                // Changeing pair, and the active texture is loaded after the Play texture.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
                    {
                        ChangeImg.atlas = ChangeingAtlas;
                    }
                    else
                    {
                        ChangeImg.atlas = ChangeingAtlas256;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    ChangeImg.atlas = ChangeingAtlas;
                }
                else
                {
                    ChangeImg.atlas = ChangeingAtlas256;
                }
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, ChangeWild.active);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
        }
    }

    /// <summary>
    /// 组合Block的显示
    /// </summary>
    void CombBlockIconRes()
    {
        // The 2x2 and 3x3 icons are handled in that order. Each non-empty name retargets ChangeImg
        // to its own atlas before loading the texture, and an empty name skips that size.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.combinedIcon))
        {
            string iconName = string.Empty;
            iconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same2x2;
            if (iconName != string.Empty)
            {
                ChangeImg.atlas = Round2x2Atlas;
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, iconName);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
            iconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3;
            if (iconName != string.Empty)
            {
                ChangeImg.atlas = Round3x3Atlas;
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, iconName);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
        }
    }
    /// <summary>
    /// 开启排行榜界面
    /// </summary>
    void OnClickRank()
    {
        //排行榜界面
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Top100);

        //高价值事件埋点:排行榜
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_rank", "CLICK", "UI", 1);
    }
    /// <summary>
    /// 转轮Dragons情况的资源显示 
    /// </summary>
    void DragonsRes()
    {
        //特殊玩法：Dragons
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            // This runs only when V_DragonsBarName is exactly "DragonsBar" and an animation name
            // is set.
            string iconName = string.Empty;
            iconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsAnimName;
            if (iconName != string.Empty)
            {
                ChangeImg.atlas = DragonsAtlas;
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, iconName);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
        }
    }

    /// <summary>
    /// 展示背景Movie
    /// </summary>
    private void ChangeSlotsBackMovie()
    {

        // Exactly one of the static background and the movie object is active after this call,
        // chosen by the mission's IsMovieBack.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IsMovieBack)
        {
            BackGroundImg.gameObject.SetActive(false);
            BackPlayMovieImg.gameObject.SetActive(true);
        }
        else
        {
            BackGroundImg.gameObject.SetActive(true);
            BackPlayMovieImg.gameObject.SetActive(false);
        }
    }
    #endregion
}
