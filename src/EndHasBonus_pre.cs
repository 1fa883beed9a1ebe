/*
 * Runs the race-end result screen, in one of two modes chosen in Start from RaceDB: a ranking-only
 * view, or a bonus view with reward totals, VIP progress, an optional share and an optional paid
 * wheel. Start reads the race end info, fills the mission icons and ranking rows, and registers
 * for events. Collecting goes through EndOpenShop from buttons, Esc, EndShare or F_ClosedAlert; it
 * sends a coin-add event and arms a 3 second delay that Update counts down before OnClickClose2. A
 * wheel purchase confirmed by CheckPay starts a timed spin in Update, whose end sets
 * hasbuyTurntableMega and changes what EndOpenShop pays out.
 */
using UnityEngine;
using System.Collections;

public class EndHasBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public UISlider VipExpSlider;
    public UILabel NextVipExp;
    public UISprite NowVipCard;
    public UISprite NextVipCard;
    public GameObject loading;

    /// <summary>
    /// Sum of the VIP bonus and the win reward, computed in setInfo. It is shown on the wheel page,
    /// and EndOpenShop subtracts it from player points after a wheel purchase.
    /// </summary>
    private double AllNum = 0f;

    #region ---公共，绑定控价变量定义---

	//界面--根节点对象
    public GameObject Main;

    //收集
    public GameObject CollectBtn;

    //关闭
    public GameObject TurntableBtn;

    //购买页面
    public GameObject Turntable;
    public GameObject TurntableClose;
    public BoxCollider TurntableBox;
    public UILabel Price2B;

    //转盘
    public Transform TurntablePre2;
    public TweenPosition EndTween2;
    public UILabel BonusText2;
    public UILabel BonusText3;
    public UILabel VipBonusText2;
    public UILabel AllBonusText2;
    
    /// <summary>
    /// Spin state. The angle follows scale * (atan((t - mid) / param) - offset), which is slow at
    /// the start, fastest at t = m_dCurveMid2 and slow again near m_dwRotateTime2.
    /// </summary>
    private float m_dCurAngle2;                // the current rotate angle
    private float m_dTime2;
    private float m_dCurveScale2;
    /// <summary>
    /// Time in seconds at which the spin is fastest; it must lie inside the spin duration for the
    /// ease-in and ease-out shape.
    /// </summary>
    public float m_dCurveMid2 = 7f;
    public float m_dCurveParam2 = 1f;
    private float m_dCurveOffset2;
    /// <summary>
    /// Total degrees to turn. CheckPay adds the landing offset to it before each spin, so the value
    /// grows with each spin.
    /// </summary>
    public float m_dRotateAngle2 = 3600f;
    public float m_dwRotateTime2 = 15f;
    public bool m_IfStartRotation2;
    /// <summary>
    /// Set only by InitSecond when the race offers a wheel price; CheckPay starts a spin only when
    /// this is true.
    /// </summary>
    private bool m_IfStart2 = false;

    public AudioClip WheelSound;
    private AudioSource m_wheelSound = null;

    public AudioClip EndWheelSound;
    private AudioSource m_EndWheelSound = null;

    //奖励
    public GameObject Bonus;

    //排名
    public GameObject Rank;
    public GameObject RankBoxPre;
    public GameObject ListRoot;
    public UIDraggablePanel ListDrag;
    /// <summary>
    /// Rows are placed at y = m_StartY + index * m_BoxHeght, so row 0 sits at 278, row 1 at 192 and
    /// row 2 at 106.
    /// </summary>
    private int m_BoxHeght = -86;
    private int m_StartY = 278;
    public EndRankInfo_pre RankBoxPreBonus;
    public GameObject ListRootBonus;
    public UIDraggablePanel ListDragBonus;
    /// <summary>
    /// Row count above which the list becomes draggable. Start overwrites it with 5 for rank-only
    /// mode and 4 for bonus mode.
    /// </summary>
    private int m_CanDragMaxNum = 5;

    //排名
    public UILabel rankNum;

    //奖励
    public UILabel WinNum;

    public UILabel VipNum;

    public UILabel AllBonus;

    public UISprite MissionIcon;

    public UISprite MissionIcon2;

    public UISprite MissionIconRank;

    //第一名第二名
    public GameObject First;
    public GameObject Second;

    /// <summary>
    /// Filled in Start with the atlases NewIcon1 to NewIcon3. All three must load, because each
    /// icon lookup calls GetListOfSprites on every entry.
    /// </summary>
    private UIAtlas[] PrefabIconAtlas = new UIAtlas[3];
    private bool m_IfBonus = true;

    //锦标赛前三名胜利音乐
    public AudioClip ConestWinAudioClipTop3;
    //锦标赛未进前三名胜利音乐
    public AudioClip ConestWinAudioClipOther;

    public AudioClip CloseSound;

    /// <summary>
    /// The player's final rank, set in setInfo; it picks both the banner and the win music.
    /// </summary>
    private int m_tempRankNum = 0;

    public GameObject FaceBookObj;

    public UISprite ShareObj;

    public UILabel ShareLab;

    public GameObject BecomeVip;

	#endregion

    #region ---初始化---
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);

        // Loads the three icon atlases before anything reads them. The rank-only branch and
        // CheckEnoughBox both scan this array.
        for (int i=0; i<PrefabIconAtlas.Length; i++) {
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/新UI/NewIcon"+(i+1).ToString());
        }

        // Without race end info, nearly every later step would dereference null, so the screen
        // closes at once and the rest of Start is skipped.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo == null) {
            OnClickClose2();
            return;
        }
          
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)   // If only show rank?
        {
            m_IfBonus = false;
            Rank.SetActive(true);
            m_CanDragMaxNum = 5;
            ListRoot.SetActive(true);

            // Two passes over the atlases: the first only asks whether any atlas holds the mission
            // sprite, and the second picks the first one that does.
            bool ifMainAtlas = false;
            for(int i=0;i<PrefabIconAtlas.Length ;i++)
            {
                if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName+"_1"))
                {
                    ifMainAtlas = true;
                }
            }
            
            if(ifMainAtlas)
            {
                for(int i=0;i<PrefabIconAtlas.Length;i++)
                {
                    if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName+"_1"))
                    {
                        MissionIcon.atlas = PrefabIconAtlas[i];
                        MissionIcon2.atlas = PrefabIconAtlas[i];
                        break;
                    }
                }
                MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName+"_1";
                MissionIcon2.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName+"_1";
            }
            else
            {
                // Fallback when no atlas has the sprite: the icon is built from a packed image
                // file. If that file is absent too, both icons keep whatever sprite the prefab
                // gave them.
                string BossIconFile = "icon/"+m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName+"_1.png";
            
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(BossIconFile))
                {
                    Texture2D AreaTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(BossIconFile);
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, BossIconFile, AreaTexture, "AllPngWH", "icon"); //初始下载替换默认bossicon
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon2, BossIconFile, AreaTexture, "AllPngWH", "icon"); //初始下载替换默认bossicon
                }
            }
            MissionIcon.transform.localScale = new Vector3(200,200,1);
            MissionIcon2.transform.localScale = new Vector3(130,130,1);
        }
        else    // Show bonus
        {
            m_IfBonus = true;
            Bonus.SetActive(true);
            // The bonus layout leaves room for one row fewer than the rank-only list before
            // dragging is needed.
            m_CanDragMaxNum = 4;
            RankBoxPreBonus.gameObject.SetActive(true);
            ListRootBonus.SetActive(true);

            VIPDB.VIPInfo m_tempVip =  m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo;
            // Points still needed to reach the next level. VipLevelUpExp is indexed by level, so
            // it needs an entry at VipLevel+1.
            NextVipExp.text = (m_tempVip.VipLevelUpExp[m_tempVip.VipLevel+1] - m_tempVip.VipPoint).ToString("n0");
            // Progress ratio used to fill the VIP bar. E.g. 1,500 points, level start 1,000, next
            // 3,000 gives 500/2000 = 0.25.
            VipExpSlider.sliderValue = (float)(m_tempVip.VipPoint - m_tempVip.VipLevelUpExp[m_tempVip.VipLevel]) / (float)(m_tempVip.VipLevelUpExp[m_tempVip.VipLevel+1] - m_tempVip.VipLevelUpExp[m_tempVip.VipLevel]);
            // Tiny non-zero progress is raised so the bar stays visible: 0.03 becomes 0.1, while
            // exactly 0 stays empty.
            if(VipExpSlider.sliderValue > 0 && VipExpSlider.sliderValue < 0.1f)
            {
                VipExpSlider.sliderValue = 0.1f;
            }
            // Card sprites are numbered from one, so VIP level 0 shows VIP_1 as the current card
            // and VIP_2 as the next.
            NowVipCard.spriteName = "VIP_"+(m_tempVip.VipLevel+1).ToString();
            NextVipCard.spriteName = "VIP_"+(m_tempVip.VipLevel+2).ToString();
        }

        // Only the bonus view needs share and payment events, the reward labels, win music and the
        // wheel button.
        if (m_IfBonus)
        {
            RegisterEventHandle(EM_GAMEEVENT.EndShare, this);
            RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
            // The share label is set only when m_FeedAdd is non-empty. An FbShare of "0" means no
            // share reward, so the generic text is used and the share object moves 200 units to
            // the right. Otherwise the reward is formatted into string 10136, for example "25000"
            // becomes "25,000".
            if (m_ControlMgr.m_PhoneHelper.m_FeedAdd != string.Empty)
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare!="0")
                {
                    ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10136), long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare).ToString("n0"));
                }
                else
                {
                    FaceBookObj.transform.localPosition = new Vector3(FaceBookObj.transform.localPosition.x+200, FaceBookObj.transform.localPosition.y, FaceBookObj.transform.localPosition.z);
                    ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10137));
                }
            }
            setInfo();
            playWinAudio();
            InitSecond();
        }

        // Number of ranking rows to build; CheckEnoughBox and CheckCanDragItem both read it.
        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankRewardNum;
        CheckEnoughBox();
        
        // Hides any purchase spinner left over and cancels its pending auto-hide.
        DisableLoading();
    }
    #endregion

    #region ---回帧---
    
	//(2D)
    void Update()
    {
        // While spinning, each frame recomputes the angle from elapsed time rather than adding
        // increments. For example, with mid 7, param 1, 15 seconds and a total of 3960°, the
        // offset is atan(-7) ≈ -1.429 and atan(8) - offset ≈ 2.875, so the scale is about 1377
        // degrees per radian.
        if (m_IfStartRotation2)
        {
            m_dTime2 += Time.deltaTime;
            if (m_dTime2 <= m_dwRotateTime2)
            {
                m_dCurAngle2 = m_dCurveScale2 * (Mathf.Atan((m_dTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                // Negated so the wheel turns in the negative z direction.
                m_dCurAngle2 = -m_dCurAngle2;
                TurntablePre2.localEulerAngles = new Vector3(0, 0, m_dCurAngle2);
            }
            else
            {
                // When the time is up, the spin flags and counters reset, but the transform keeps
                // its last frame's angle. The end tween and the end sound then play, and the
                // purchase is marked so that EndOpenShop pays the wheel gold.
                m_IfStartRotation2 = false;
                m_dTime2 = 0.0f;
                m_dCurAngle2 = 0.0f;
                EndTween2.enabled = true;
                hasbuyTurntableMega = true;
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }  
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) 
                {
                    m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }
            }
        }

        // Counts the 3 second delay that EndOpenShop arms after collecting, then closes the
        // screen.
        if (m_IfDelay3)
        {
            m_DelayGo3 += Time.deltaTime;
            if (m_DelayGo3 > m_DelayTime3)
            {
                m_IfDelay3 = false;
                // A top-race result first clears its flag, hides this UI, makes the backdrop
                // transparent and sends AddRank. It then waits the second, 1 second delay before
                // closing.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace = false;
                    Main.SetActive(false);
                    m_IfDelayTop = true;
                    m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "1", null);
                }
                else
                {
                    OnClickClose2();
                }                
            }
        }
        if (m_IfDelayTop) {
            m_DelayGoTop += Time.deltaTime;
            if (m_DelayGoTop > m_DelayTimeTop) 
            {
                m_IfDelayTop = false;
                OnClickClose2();
            }
        }
    }
    #endregion

    #region ---按键---
    //(tool)
    private void OnClickClose2()
    {
        // Unregisters first so no event can reach this screen while the race record is being
        // deleted.
        UnregisterObjEvent(this);
        m_ControlMgr.m_DBMgr.m_RaceDB.DeleteOneRace();
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty);
        // Opens the shop only when the collect path asked for it (EndShare "3" or
        // OnClickOpenShop).
        if (m_IfShop)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2,"0",null);
        }        
    }

    private void OnClickRank()     // 打开排名界面
    {
        Rank.SetActive(true);
        Bonus.SetActive(false);
    }


    private void OnClickRankClose()     // 关闭排名界面
    {
        // In bonus mode this returns to the bonus view. In rank-only mode the ranking is the whole
        // screen, so closing it closes everything.
        if (m_IfBonus)
        {
            Rank.SetActive(false);
            Bonus.SetActive(true);
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) 
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
            }
            OnClickClose2(); 
        }
    }

	#endregion

    #region ---排名奖励---

    
    /// <summary>
    /// Sets the rank-list icon with the same atlas-or-file lookup Start uses, then builds the rows
    /// and sets up dragging.
    /// </summary>
    private void CheckEnoughBox()
    {
        bool ifMainAtlas = false;
        for (int i=0; i<PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas [i].GetListOfSprites ().Contains (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1")) {
                ifMainAtlas = true;
            }
        }
     
        if (ifMainAtlas) 
        {
            for (int i=0;i<PrefabIconAtlas.Length;i++)
            {
                if (PrefabIconAtlas [i].GetListOfSprites ().Contains (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1")) {
                    MissionIconRank.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIconRank.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
        }
        else 
        {
            string BossIconFile = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1.png";
            
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (BossIconFile)) {
                Texture2D AreaTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile (BossIconFile);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (MissionIconRank, BossIconFile, AreaTexture, "AllPngWH", "icon"); //初始下载替换默认bossicon	
            }
        }
        // The rank icon uses a non-square scale, unlike the 200 and 130 squares used for
        // MissionIcon and MissionIcon2.
        MissionIconRank.transform.localScale = new Vector3(164,328,1);      

        for (int i=0 ; i<m_NeedShowNum ; i++)
        {
            CreateBox(i);
            // When a row belongs to the local user, the pinned bonus box is filled with that same
            // index so the player's own entry stays visible.
            if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRankRewardInfo(i).UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
            {
                RankBoxPreBonus.F_InitRankBox(i);
            }     
        }
        CheckCanDragItem();
    }

    /// <summary>
    /// Clones one row under the root list for the current mode and positions it by index.
    /// </summary>
    private void CreateBox(int index)
    {
        GameObject m_temp = Instantiate(RankBoxPre) as GameObject;
        m_temp.name = "RankBox_"+index;
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
        {
            m_temp.transform.parent = ListRoot.transform;
        }
        else
        {
            m_temp.transform.parent = ListRootBonus.transform;
        }
        m_temp.transform.localPosition = new Vector3(0f ,m_StartY+index*m_BoxHeght,-1f);
        // Scale is reset after reparenting so the row is not stretched by the parent's transform.
        m_temp.transform.localScale = new Vector3(1f,1f,1f);

        EndRankInfo_pre m_tempNow =  m_temp.GetComponent<EndRankInfo_pre>();
        if (m_tempNow != null)
        {
            m_tempNow.F_InitRankBox(index);
        }
    }

    /// <summary>
    /// Dragging is enabled only when rows overflow. For example, 6 rows in rank-only mode (limit 5)
    /// turn on ListDrag, while 4 rows in bonus mode (limit 4) keep ListDragBonus off.
    /// </summary>
    private void CheckCanDragItem()   // 检测排行榜中的排名单子是否可以拖动
    {
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
            {
                ListDrag.enabled = true;
            }
            else
            {
                ListDragBonus.enabled = true;
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
            {
                ListDrag.enabled = false;
            }
            else
            {
                ListDragBonus.enabled = false;
            }
        }
    }

    #endregion

    #region ---消息接收---
    //EM_GAMEEVENT.EscCloseAlert                        //An alert had closed by esc
    //EM_GAMEEVENT.PayOver                              //Pay over
    //EM_GAMEEVENT.EndShare,                            //分享结束
    //EM_GAMEEVENT.CheckPay,                              //检测支付成功状态
	//(EventHandle)
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Esc steps back one level. From the ranking it returns to the bonus view. From the bonus
        // view it collects through OnClickShowBonus. It is ignored while the wheel purchase page
        // is open, and once collected (the bonus view hidden).
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            if (m_IfBonus)
            {
                if(!Turntable.activeSelf)
                {
                    if(Rank.activeSelf)
                    {
                        Rank.SetActive(false);
                        Bonus.SetActive(true);
                    }
                    else if (Bonus.activeSelf)
                    {
                        OnClickShowBonus();
                    }
                }
            }
            else
            {
                OnClickClose2();
            }
        }
        else if (EventId == EM_GAMEEVENT.EndShare)
        {
            // "3" collects and opens the shop, "4" collects without it, and any other value is
            // ignored.
            if (Parameter1=="3")
            {
                EndOpenShop(true);
            }
            else if (Parameter1=="4")
            {
                EndOpenShop(false);
            }
        }
        else if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // Any result other than "False" clears the stored first-buy product and remainder.
            if (Parameter1!="False")
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }            
            if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold >0)
            {
                // The close button and the page collider are disabled so the wheel page cannot be
                // dismissed during the spin.
                TurntableClose.SetActive(false);
                TurntableBox.enabled = false;
                int m_Index = m_ControlMgr.m_DBMgr.m_ShopDB.V_RaceIndex;
                float m_VipMega = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableMega[m_Index];
                // The gold is checked first, but the spin itself starts only when InitSecond
                // enabled the wheel.
                if (m_IfStart2)
                {
                    // Segments are 22.5° apart, so adding 360 - index*22.5 adds one turn and lands
                    // on the bought segment. Index 2 adds 315°.
                    m_dRotateAngle2 += 360-m_Index*22.5f;                    
                    m_IfStartRotation2 = true;
                    // The offset makes the angle 0 at t = 0, and the scale makes it reach
                    // m_dRotateAngle2 exactly at m_dwRotateTime2.
                    m_dCurveOffset2 = Mathf.Atan((-m_dCurveMid2) / m_dCurveParam2);
                    m_dCurveScale2 = m_dRotateAngle2 / (Mathf.Atan((m_dwRotateTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                    BonusText2.text = AllNum.ToString("n0");

                    // Reward is replaced with the purchased gold, and EndOpenShop then pays only
                    // Reward after the spin.
                    m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString();
                    // A fractional multiplier shows one decimal and a whole one shows none: 1.5
                    // shows as "1.5", and 2.0 shows as "2".
                    if (m_VipMega - (int)m_VipMega > 0)
                    {
                        VipBonusText2.text = m_VipMega.ToString("n1");
                    }
                    else
                    {
                        VipBonusText2.text = m_VipMega.ToString("n0");
                    }
                    AllBonusText2.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)  
                    {
                        m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
                    }
                }
            }
            
            
        }
        else if (EventId == EM_GAMEEVENT.PayOver)
        {
            DisableLoading();
        }
    }

    #endregion

    #region ---UI活动---
    private void setInfo()
    {
        // Sets the backdrop to 0.8 alpha for the result screen.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
        
        //获取排名
        m_tempRankNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank;
        // Ranks 3 and better show the First banner; any other rank shows Second.
        if (m_tempRankNum<=3)
        {
            First.SetActive(true);
        }
        else
        {
            Second.SetActive(true);
        }
        rankNum.text = m_tempRankNum.ToString("n0");

        bool ifMainAtlas = false;
        for (int i=0; i<PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas [i].GetListOfSprites ().Contains (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1")) {
                ifMainAtlas = true;
            }
        }
        
        if (ifMainAtlas) 
        {
            for (int i=0;i<PrefabIconAtlas.Length;i++)
            {
                if (PrefabIconAtlas [i].GetListOfSprites ().Contains (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1")) {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    MissionIcon2.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
            MissionIcon2.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
        }
        else 
        {
            string BossIconFile = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1.png";
            
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (BossIconFile)) {
                Texture2D AreaTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile (BossIconFile);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (MissionIcon, BossIconFile, AreaTexture, "AllPngWH", "icon"); //初始下载替换默认bossicon	
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack (MissionIcon2, BossIconFile, AreaTexture, "AllPngWH", "icon"); //初始下载替换默认bossicon	
            }
        }
        MissionIcon.transform.localScale = new Vector3(200,200,1);
        MissionIcon2.transform.localScale = new Vector3(130,130,1);

        // VipMore and Reward are parsed as numbers, so non-numeric strings would throw here.
        double m_VipNum =  double.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore);
        // With no VIP bonus, the become-VIP prompt shows only when F_CtrlsInfo(3) also holds.
        if (m_VipNum == 0 && m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
        {
            BecomeVip.SetActive(true);
        }
        VipNum.text = m_VipNum.ToString("n0");
        double m_WinNum =  double.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
        WinNum.text = m_WinNum.ToString("n0");
        // For example, a VIP bonus of 2,000 and a win of 10,000 give 12,000, which shows as "WIN
        // $12,000".
        AllNum = m_VipNum+m_WinNum;
        AllBonus.text = AllNum.ToString("n0");
        BonusText3.text = "WIN $"+AllBonus.text;
    }

    private void OnClickOther()
    {
        // The share sprite's enabled state doubles as the share checkbox value that
        // OnClickOpenShop and OnClickShowBonus read.
        if (ShareObj.enabled)
        {
            ShareObj.enabled = false;
        }
        else
        {
            ShareObj.enabled = true;
        }
    }

    private void OnClickOpenShop()
    {
        // When a share is sent, this branch does not call EndOpenShop; the EndShare handler above
        // is the path that does.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (ShareObj.enabled)
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {

                    // The second argument is true here and false in OnClickShowBonus, while the
                    // third tells whether a share reward exists.
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace,true,true);
                }
                else
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace,true,false);
                }
                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb","share", "socil_share_contest");
            }
            else
            {
                EndOpenShop(true);
            }
        }
        else
        {
            EndOpenShop(true);
        }
    }

    /// <summary>
    /// Pays the reward and arms the closing delay; IfShop decides whether OnClickClose2 then opens
    /// the shop.
    /// </summary>
    private void EndOpenShop(bool IfShop)
    {
        m_IfShop = IfShop;
        m_IfDelay3 = true;
        Bonus.SetActive(false);
        Turntable.SetActive(false);
       
        // The normal payout is VIP bonus plus win. For example, 2,000 + 10,000 pays 12,000.
        long m_AllGet = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
        // After a wheel purchase, only Reward (now the wheel gold) is paid, and AllNum is taken
        // back from points. With AllNum 12,000 and wheel gold 36,000, this pays 36,000 and
        // subtracts 12,000. The flag is then cleared so a second call does not repeat the
        // deduction.
        if (hasbuyTurntableMega) {
            m_AllGet = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(long.Parse(AllNum.ToString())*-1);
            hasbuyTurntableMega = false;
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
        
        // m_IfScence, set by F_ShowAlert, chooses which coin event to send; the analytics line is
        // the same in both branches.
        if (m_IfScence)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_AllGet.ToString(),"true");
            int m_tempNow = 0;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                m_tempNow = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G","U:"+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +"|M:"+0+"|G:"+m_tempNow+"|E:"+10+"|I:"+0+"|C:"+m_AllGet+"|A:"+m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint+"|O:"+0);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, m_AllGet.ToString(),"false");
            int m_tempNow = 0;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                m_tempNow = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G","U:"+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +"|M:"+0+"|G:"+m_tempNow+"|E:"+10+"|I:"+0+"|C:"+m_AllGet+"|A:"+m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint+"|O:"+0);
        }        
    }

    /// <summary>
    /// Collects without the shop, or first shares or logs in when the share box is ticked.
    /// </summary>
    private void OnClickShowBonus() {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (ShareObj.enabled)
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
                {
                    
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace,false,true);
                }
                else
                {
                    m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace,false,false);
                }
                m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb","share", "socil_share_contest");
            }
            else
            {
                EndOpenShop(false);
            }
        }
        else
        {
            if (ShareObj.enabled)
            {
                // If the player is not logged in and wants to share, only the login call is made
                // here and nothing is collected.
                m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
            }
            else
            {
                EndOpenShop(false);
            }
        }
    }

    private void OnDisable()
    {
        // When a random activity is pending, closing this screen queues its info box, passing the
        // type and a source of 3 through waitPar.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType != string.Empty)
        {
            Hashtable temp = new Hashtable();
            temp.Add("type",m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType);
            temp.Add("from",3);
            m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
            m_ControlMgr.m_PhoneHelper.waitPar = temp;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RandomActiveInfoBox,string.Empty,null);
        }
    }

    /// <summary>
    /// Collect button after a spin: both wheel sounds are stopped before paying out without opening
    /// the shop.
    /// </summary>
    private void OnClickShowBonus2()
    {
        if (m_wheelSound != null && m_wheelSound.isPlaying) {
            m_wheelSound.Stop();
        } 
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying) {
            m_EndWheelSound.Stop();
        }
        EndOpenShop(false);
    }

    /// <summary>
    /// "0" marks the screen as opened from the scene; any other value marks it as opened from the
    /// bonus UI.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        if (Parameter=="0")
        {
            m_IfScence = true;
        }
        else
        {
            m_IfScence = false;
        }
    }

    /// <summary>
    /// Closing from the alert manager acts like pressing collect in the bonus view.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickShowBonus();
    }


    private void playWinAudio()
    {
        // Both clips play only when the effects setting is non-zero.
        if (m_tempRankNum<=3)           // 前三名
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (ConestWinAudioClipTop3, false);
            }
        }
        else                            // 其他名次
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ConestWinAudioClipOther, false);
            }
        }
    }
    #endregion

    #region 转盘购买

    private int m_NeedShowNum = 0; //解锁显示排名到几
    private bool m_IfDelay3 = false;    //是否延时
    private float m_DelayTime3 = 3;     //延时多长时间
    private float m_DelayGo3 = 0;       //延时进行的时间计数
    private bool m_IfShop = false;      //是否打开商城
    private bool m_IfScence = false;    //关闭的是场景还是bonusUI  true 为场景
    /// <summary>
    /// Second delay, used only on the top-race path, between sending AddRank and closing.
    /// </summary>
    private bool m_IfDelayTop = false;
    private float m_DelayTimeTop = 1;
    private float m_DelayGoTop = 0;

    /// <summary>
    /// Called 5 seconds after OnClickBuy through Invoke.
    /// </summary>
    private void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }

    private void OnClickVipBonus()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo,string.Empty,null,string.Empty,true);
    }

    //点击购买转盘
    private void OnClickBuy()
    {
        // SendDesc(32) is cancelled through CancelSendDesc2 5 seconds later.
        m_ControlMgr.m_PhoneHelper.SendDesc(32);
        Invoke("CancelSendDesc2", 5f);

        Turntable.SetActive(true);
        Bonus.SetActive(false);

    }

    // 关闭购买
    private void OnClickBuyEnd()
    {
        Turntable.SetActive(false);
        Bonus.SetActive(true);
    }

    private bool hasbuyTurntableMega = false;

    // 点击立刻购买
    private void OnClickTurntable()
    {
        // The loading cover shows only outside the editors and hides itself after 122 seconds
        // unless PayOver or DisableLoading hides it first. CancelInvoke stops repeated taps from
        // stacking timers.
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid,10001,"PRODUCT_SKU_AND_USER_ID_AND_DATE", 32);
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            loading.SetActive(true);
            //设置多长时间开启关闭
            CancelInvoke("DisableLoading");
            Invoke("DisableLoading", 122);
        }
    }

    private void DisableLoading()
    {
        // Cancels any pending timed call, so an earlier timer does not fire after the cover is
        // already hidden.
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }

    private  void InitSecond()
    {
        // An empty price means the race has no wheel. Otherwise the collect button moves aside,
        // the wheel button shows, the spin is enabled, and the shop item is prepared for
        // OnClickTurntable.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice != string.Empty)
        {
            CollectBtn.transform.localPosition = new Vector3(210,-150,-1);
            TurntableBtn.SetActive(true);
            m_IfStart2 = true;
            
            Price2B.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10140), m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice);
            
            m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid);
        }
    }
    #endregion
}
