/*
 * Runs the control bar of a slot machine screen: the spin, stop and auto button states, the
 * animated coin total and win amount, the auto-spin countdown, and the reel and background audio.
 * Events registered in Start arrive in HandleEventMsg, which mostly sets flags, targets and timer
 * lengths. Update then advances those timers every frame and fires the follow-up work, such as the
 * next auto spin, the next free spin, pausing spin audio, and counting the coin and win labels
 * toward their targets. A manual spin passes through OnClickSpin (press), then either the
 * long-press timer in Update or OnClickedSpinRelease, then OnClickSpinRelease, ShortPressSpin and
 * StartSpin. StartSpin picks the reel panel from V_SlotPanel. Nearly all lasting state lives in
 * ViewBase.m_ControlMgr.m_DBMgr, and this class reads and writes it directly rather than keeping
 * copies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameConsole_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Win label animation host: PlayAnim runs on every frame the win amount counts up, and
    /// StopWinNumAnim runs once the count reaches its target.
    /// </summary>
    public WinNumFather_pre WinNumFather;
    /// <summary>
    /// Free-spin panel; while its m_isPanelShow is true, the CanSpin case does not start the coin
    /// count, StartSpin does not queue the win reset, and the win label's value is also written to
    /// FreeBonusAllLab, added to V_FreeSpinBonusOld.
    /// </summary>
    public ShowFreeSpin_pre ShowFreeSpin;
    /// <summary>
    /// Made visible while the spin button is held and hidden on release, only when ScenceType is
    /// "2".
    /// </summary>
    public GameObject SpinSprite;
    /// <summary>
    /// Its V_CanSyncSpinR is set true when the spin controls become usable, and false when a long
    /// press is in progress or when a spin's server request is made from Update.
    /// </summary>
    public GameView GameViewObj;
    /// <summary>
    /// Shows the first-purchase countdown as hh:mm:ss, rewritten every frame by Update.
    /// </summary>
    public UILabel FirstBuyLable;
	/// <summary>
	/// Tutorial hand; when a StartSpin event arrives, its timer is reset and its Main object is
	/// hidden.
	/// </summary>
	public NewHand_pre HandObj;
    /// <summary>
    /// Rebuilt every frame by InitTime from FirstBuy_remainder, read as a count of seconds.
    /// </summary>
    TimeSpan ts;
    public GameObject FirstBuyObj;
    /// <summary>
    /// Long-press glow, shown once the spin button has been held for m_StartPressSpinTime2 seconds
    /// and hidden again whenever the press is handled.
    /// </summary>
    public GameObject AutoSpinEff;
    /// <summary>
    /// Button clips that BackToScence swaps onto the back, home and play-table buttons, depending
    /// on whether leaving is allowed.
    /// </summary>
    public AudioClip CanBack;
    public AudioClip CanNotBack;
    public GameObject PlayTablePanel;
    public GameObject Playtable;
    public GameObject BackScence;
    public GameObject NoRaceBackScence;
    public UISprite BackScenceSprite;
    public UISprite NoRaceBackScenceSprite;
    /// <summary>
    /// Double-game button; SetDoubleGameBtn only shows it when the mission allows a double game and
    /// no auto spin is running or finishing.
    /// </summary>
    public GameObject BtnDouble;
    /// <summary>
    /// Warning shown while the displayed coin total is below five times the current bet.
    /// </summary>
    public GameObject noMoneyRed;
    /// <summary>
    /// Exactly one of these two buy buttons is active each frame, chosen in Update from
    /// V_ShopInfoExtra.
    /// </summary>
    public GameObject ActivityBuyButton;
    public GameObject NotActivityBuyButton;
    /// <summary>
    /// Shows the MAX or BET string, chosen by CheckMaxBetTitle.
    /// </summary>
    public UILabel BetTitle;
    public GameObject MaxBetEff;
    // 连线奖励控制脚本
    public SlotsWinLineMgr SlotsWinLineMgr;
    /// <summary>
    /// Reward manager; it starts with every spin, and lock-big-wild objects are created and
    /// destroyed through it for the collect-wild modes.
    /// </summary>
    public SlotsRewardMgr SlotsRewardMgr;
    /// <summary>
    /// All four reel panels share the Slots_5_4Pre type; StartSpin calls exactly one of them,
    /// matching V_SlotPanel (Slots_5_3Pre serves FiveToThree).
    /// </summary>
    public Slots_5_4Pre Slots_5_3Pre;
    public Slots_5_4Pre Slots_5_4Pre;
    public Slots_5_4Pre Slots_3_4_5Pre;
    public Slots_5_4Pre Slots_3_3_3Pre;

    // 新手提示
    public GameObject NoviceTipsActiveObj;
    /// <summary>
    /// Initialised in Awake only when V_NoviceTips is 0; the tutorial callbacks during play go to
    /// NoviceTipScr instead.
    /// </summary>
    public NoviceTipsGame_pre NoviceTipsObj;

    // 界面文字框控件
    public UILabel PlayLine;
    /// <summary>
    /// Coin total label; ShowGoldChange and ShowAllInfo write it as "$" plus the value with group
    /// separators, and show "$0" for negatives.
    /// </summary>
    public UILabel GoldNum;
    /// <summary>
    /// Bet label; CheckMaxBetTitle and CheckMinBetTitle compare its text to the formatted max and
    /// min bets, so its format has to stay "n0" for whole bets.
    /// </summary>
    public UILabel Bet;
    public UILabel TotalBet;
    /// <summary>
    /// Win label; it is written directly when the value is positive, and its TweenAlpha is played
    /// when the value is zero.
    /// </summary>
    public UILabel WinNum;
    // 按钮
    public UIButtonScale SpinButtonScale;
    /// <summary>
    /// The three spin colliders: the button-state helpers usually set SpinBox2 and SpinBox3 to
    /// opposite states, and SpinBox's UIButtonSound clip can be replaced by SoundInfo.
    /// </summary>
    public BoxCollider SpinBox;
    public BoxCollider SpinBox2;
    public BoxCollider SpinBox3;
    /// <summary>
    /// The spin button's sprite name also works as state: Update only advances the long press while
    /// it equals m_CanSpin, and OnClickSpinRelease checks it against m_CanAutoSpin, so editing the
    /// sprite-name fields changes which states those checks match.
    /// </summary>
    public UISprite SpinBG;
    /// <summary>
    /// Spin, auto and stop icons on the spin button; the state helpers show one and hide the
    /// others.
    /// </summary>
    public GameObject SpinObj;
    public GameObject AutoObj;
    public GameObject StopObj;

    /// <summary>
    /// Bet and menu colliders, switched together by ChangeBtnState, ChangeStartAutoSpinState and
    /// ChangeStopAutoSpinState; for tutorial missions with isNew 4 or 6, the bet colliders are
    /// forced off again after each switch.
    /// </summary>
    public BoxCollider AddBox;
    public UISprite AddBG;
    /// <summary>
    /// Highlight shown while fast mode is on; OnClickFast toggles it.
    /// </summary>
    public UISprite FastClick;
    public BoxCollider MaxBetBox;
    public UISprite MaxBetBG;
    /// <summary>
    /// Highlight enabled while the bet label equals the max bet.
    /// </summary>
    public UISprite MaxClick;
    public BoxCollider MinBox;
    public UISprite MinBG;
    public BoxCollider BuyFristBox;
    public BoxCollider BuyBox;
    public BoxCollider PigBox;
    public BoxCollider MissionBox;
    public BoxCollider SettingBox;
    public BoxCollider PlayTableBox2;
    public UISprite PlayTableBG2;

    // 新手教程脚本
    public ScenceAddCoins_pre AddCoinAnim;
    /// <summary>
    /// Receives the tutorial step callbacks OnSpin, OnSpinOK, OnAddOK and OnMinusOK while
    /// V_NoviceTips is 0.
    /// </summary>
    public NoviceTipsGame_pre NoviceTipScr;


    /// <summary>
    /// Highlights for the auto-spin count buttons, enabled while pressed and disabled on release.
    /// </summary>
    public UISprite Auto500Pic;
    public UISprite Auto100Pic;
    public UISprite Auto50Pic;
    public UISprite Auto10Pic;
    public UISprite Auto5Pic;

    /// <summary>
    /// Panel of auto-spin count choices; HideAutoSpin closes it whenever a spin or an auto run
    /// starts.
    /// </summary>
    public GameObject AutoSpinPlane;
    /// <summary>
    /// Auto-spin counter label; besides its text, its enabled flag is read by SpinEndShowWinRule2
    /// to tell whether the auto display is already showing.
    /// </summary>
    public UILabel AutoSpinNum;


    // 变换金币数目
    public TweenAlpha EffPreAlpha;
    /// <summary>
    /// Floating "+amount" text and its fade; StartGoldChange resets and enables the tween and shows
    /// GoleNumFather, and AlphaEnd hides it again.
    /// </summary>
    public UILabel MoveGoldNum;
    public GameObject GoleNumFather;
    // 机台特效
    public GameObject BuyEff;
    // 弹出窗口
      public GameObject InfoNotice;
    /// <summary>
    /// Multiplier effect, switched off and on in the same frame by WinNumChange whenever V_Multiply
    /// is above 1.
    /// </summary>
    public GameObject Eff;
    /// <summary>
    /// Double-prop effect prefab, cloned under PropDoubleFather with zero position and unit scale
    /// whenever a win uses a double-coin result.
    /// </summary>
    public GameObject PropDoubleEff;
    public GameObject PropDoubleFather;
	/// <summary>
	/// Hidden at the start of every manual or free spin.
	/// </summary>
	public GameObject Hand;
	/// <summary>
	/// Gate for the spin button: OnClickSpin and OnClickedSpinRelease return at once while it is
	/// false.
	/// </summary>
	bool SpinBoxCanSpin = true;

    // 金币显示方式
    bool m_ifNoviceTips = false;
    /// <summary>
    /// Set at every spin start; the respin branches of the CanSpin case only call Openjihuo on the
    /// named bar objects once it is true.
    /// </summary>
    bool m_ifNoviceTips2 = false;
    /// <summary>
    /// Tutorial delay: once started by a spin, Update counts m_noviceTipsTime down from 4 seconds
    /// and then requests the spin result with F_RandFromServer.
    /// </summary>
    bool m_noviceTipsStart = false;
	float m_noviceTipsTime = 4;
    /// <summary>
    /// True while the coin label counts toward m_newGoldNum; m_GoldChangeSpeed is in coins per
    /// second and is negative when counting down.
    /// </summary>
    bool m_StartChange = false;
    long m_GoldChangeSpeed = 500;
    /// <summary>
    /// True while a spin is in progress or pending; ChangeBtnState disables the bet, menu and spin
    /// inputs from it, and the add, minus and max handlers skip the bet change while it is true.
    /// </summary>
    bool m_isSpinRoll = true;
    /// <summary>
    /// While true, Update counts m_ChangeWinNum up toward m_NewWinNum and writes it to the win
    /// label; StartSpin and OnClickDouble finish a running count by copying the target.
    /// </summary>
    public bool m_IsWinChange = false;
    /// <summary>
    /// Set when the free-spin cool time expires; Update then waits V_WaitFreeSpinTime more and
    /// calls StartFreeSpin.
    /// </summary>
    bool m_ISCanNextFreeSpin = false;
    // 变成金币是否做特效
    bool m_IsNeedAddCoinAnim = false;

    // 原来的金币数，需要转变成的金币数，变化了多少金币，正在变化的金币数量
    long m_GoldNum = 0;
    /// <summary>
    /// Coin counter state: m_GoldNum is the displayed value, m_newGoldNum the target,
    /// m_ChangeGoldNum the signed difference, m_ChangeingGold the running sum that Update advances,
    /// and m_NewGoldAddNum the direction, which is true when counting up.
    /// </summary>
    long m_newGoldNum = 0;
    long m_ChangeGoldNum = 0;
    long m_ChangeingGold = 0;
    bool m_NewGoldAddNum = true;

    // 赢取的金币数，需要转变成的金币数，正在变化的金币数量
    long m_winNum = 0;
    /// <summary>
    /// Win counter state: m_winNum is what the label shows, m_NewWinNum the target, and
    /// m_ChangeWinNum the running value Update advances.
    /// </summary>
    long m_NewWinNum = 0;
    long m_ChangeWinNum = 0;

    // 赢取之后的停留时间
    float m_WinTimeCount = 0f;
    /// <summary>
    /// After a new spin starts, the previous win stays on screen for m_WinStayCount seconds before
    /// Update clears it and resyncs the coin total.
    /// </summary>
    float m_WinStayCount = 0.5f;
    bool m_ShowAllWinNum = false;
    /// <summary>
    /// Win count speed in coins per second; it is replaced by WinNumChange, WinNumChange2 and the
    /// DelayCoinsAdd case.
    /// </summary>
    long m_WinChangeSpeed = 400;

    // 免费转转动前的等待时间
    public float V_WaitFreeSpinTime = 0.3f;
    /// <summary>
    /// Seconds already waited since m_ISCanNextFreeSpin was set; V_WaitFreeSpinTime above is the
    /// length of that wait.
    /// </summary>
    float m_WaitFreeSpinTimeGo = 0;

    // 免费转入场的停留时间
    bool m_IfFreeSpinCool = false;
    /// <summary>
    /// Delay between a spin finishing with free spins or respins left and the automatic start of
    /// the next one; the CanSpin case sets the length per mode.
    /// </summary>
    float m_FreeSpinCoolTime = 0.1f;
    float m_FreeSpinCoolGo = 0;

    // 收益值更改事件
    bool m_IfDelayoldNum = false;
    /// <summary>
    /// When m_IfDelayoldNum is set, Update waits this long before starting the coin count for
    /// V_LastWin.
    /// </summary>
    float m_IfDelayoldNumTime = 0.02f;
    float m_IfDelayoldNumGo = 0;

    /// <summary>
    /// Delay before the next auto spin: SpinEndShowWinRule2 sets m_AutoSpinTime and raises
    /// m_IfAutoSpinGo, and Update counts m_AutoSpinGo up to it.
    /// </summary>
    bool m_IfAutoSpinGo = false;
    float m_AutoSpinTime = 1f;
    float m_AutoSpinGo = 0;

    /// <summary>
    /// Base wait added to the win-tier times for auto spins, and the fallback wait when no tier
    /// applies.
    /// </summary>
    float m_AutoSpinCoolTime = 0.12f;
    float m_AutoSpinCoolTimeLong = 1f;

    /// <summary>
    /// After a level-up or race coin animation starts, Update sends AddCoinAnimEnd once
    /// m_addCoinAnim seconds have passed.
    /// </summary>
    float m_addCoinAnimCount = 0;
    float m_addCoinAnim = 2f;
    bool m_ifAddCoinAnimStart = false;

    // 是否正在自动转动
    bool m_IfAutoSpinGoing = false;


    // 转轴音效
    AudioClip m_SpinAudio = null;
    /// <summary>
    /// Looping reel-spin source, created on first use by PlaySpinEff and reused with Play
    /// afterwards; setting it to null makes the next PlaySpinEff create a new one.
    /// </summary>
    public AudioSource m_SpinSource = null;
    /// <summary>
    /// Played when a win uses a double-coin result, if sound effects are on.
    /// </summary>
    public AudioClip m_SpinAudioEff;
    // 收益下跳动音效
    public AudioClip m_AutoSpinAudioEff;
    // 加号音效
    AudioClip m_PlusBtnAudio;
    // 减号音效
    AudioClip m_MinusBtnAudio;


    // 免费游戏音效
    AudioClip m_FreeSpinAudio = null;
    /// <summary>
    /// Cached sources for the free-spin loop and the two background tracks; their volumes are set
    /// by the SpinSound case and reset to 1 by StartSpin.
    /// </summary>
    AudioSource m_FreeSpinSource = null;

    // 背景音乐音效
    AudioClip m_BGSoundAudio = null;
    AudioSource m_BGSoundSource = null;

    // 免费游戏背景音乐音效
    AudioClip m_BGFreeAudio = null;
    AudioSource m_BGFreeSource = null;


    /// <summary>
    /// After a non-tutorial spin starts, Update waits m_spiningTime and then calls F_RandFromServer
    /// once; the wait is paused while either jackpot flag in m_slotsDB is set.
    /// </summary>
    bool m_ifSpining = false;
    float m_spiningTime = 0.12f;
    float m_spiningTimeGo = 0;

    // 转轴停完后动作等待时间
    bool m_onSpinOK = false;
    /// <summary>
    /// Tutorial hook: the CanSpin case raises m_onSpinOK, and after m_onSpinOKTime Update calls
    /// NoviceTipScr.OnSpinOK.
    /// </summary>
    float m_onSpinOKTime = 0.12f;
    float m_onSpinOKTimeGo = 0;
    /// <summary>
    /// Buy highlight, only used when V_BuyEffect is "1"; it follows whether the menu buttons are
    /// usable.
    /// </summary>
    public GameObject BuyEffect;

    // 有赢取码的时候停转轴
    bool m_CanStop = false;

    //  开始钻石活动
    bool m_IfStartDiaBonus = false;
    /// <summary>
    /// Diamond bonus timer: Update sends DiamondBonusEnd m_StartDiaBonusTime seconds after the
    /// DiamondBonus case sets m_IfStartDiaBonus.
    /// </summary>
    float m_StartDiaBonusTime = 4;
    float m_StartDiaBonusTimeGo = 0;

    // 等待一定的时间才不是短按
    bool m_IfStartPressSpin = false;
    /// <summary>
    /// Long-press thresholds: the glow appears after m_StartPressSpinTime2 seconds of holding, and
    /// auto spin starts after m_StartPressSpinTime seconds.
    /// </summary>
    float m_StartPressSpinTime = 1.3f;
    float m_StartPressSpinTime2 = 0.2f;
    float m_StartPressSpinTimeGo = 0;

    /// <summary>
    /// m_IfAutoSpin marks a press that became a long press; m_IfAutoSpinLastTime lets the spin
    /// already under way finish after auto is stopped; m_IfAutoSpinLastTimeEnd tells the next
    /// Update to restore the normal controls.
    /// </summary>
    bool m_IfAutoSpin = false;
    private bool m_IfAutoSpinLastTime = false;
    private bool m_IfAutoSpinLastTimeEnd = false;

    // 正常转完之后开启下一次转动
    bool m_IfStartNextAutoSpin = false;
    // 是否免费短按
    bool m_IfFreeSpinClickSpin = false;
    /// <summary>
    /// Win pause timer: Update sends SpinSound "3" two seconds before m_DelayPauseAll and SpinSound
    /// "10" at it, then pauses the spin loop; for example, with 8 seconds the volume drops to 0.3
    /// at 6 s and returns to 1.0 at 8 s.
    /// </summary>
    bool m_DelayPause = false;
    // 第三次震动是否响了
    bool m_DelayPause3 = false;
    /// <summary>
    /// m_DelayPause3 ensures the earlier "3" message is sent at most once per pause.
    /// </summary>
    float m_DelayPauseGo = 0f;
    float m_DelayPauseAll = 3f;
    float m_DelayPauseAll2 = 4f;

    /// <summary>
    /// Entry delay for background music: Start raises m_DelayPause2, and after m_DelayPauseAll2
    /// seconds Update calls PlayBGMusicWhenEnterGame.
    /// </summary>
    bool m_DelayPause2 = false;
    float m_DelayPauseGo2 = 0f;

    // 有人类卡住不动
    bool m_StartNotClickSpin = false;
    /// <summary>
    /// While m_StartNotClickSpin is true, Update flips m_StartNotClickBool every m_NotClickSpinAll
    /// seconds; the first spin press clears it.
    /// </summary>
    bool m_StartNotClickBool = false;
    float m_NotClickSpinGo = 0;
    float m_NotClickSpinAll = 5f;
    /// <summary>
    /// Shown by the CanSpin case in the new-player tutorial after three spins, and hidden again
    /// when the counter resets on the next spin.
    /// </summary>
    public GameObject BackHomenObj;
    // 记录进入游戏转的次数
    int m_SpinTimes = 0;

    // 快速模式
    bool m_ClickFast = false;


    // 背景音乐
    AudioClip m_AudioMan = null;

    /// <summary>
    /// Delay before SpinEndShowWinRule2 when a popup may be shown, chosen from the win tier in the
    /// CanSpin case.
    /// </summary>
    float checkTime;
    /// <summary>
    /// Bar components found by name and cached by PlayStartChWildEff and CollectClean.
    /// </summary>
    CollectWildTwoBar_pre CollectWildTwoBarObj;
    OnlyWildTwoBar_pre OnlyWildTwoBar;

    // 按钮图片名称
    string m_CanSpin = "spinDown";
    /// <summary>
    /// Sprite names assigned to the buttons; several hold the same text, so checks that compare
    /// SpinBG.spriteName treat those states alike.
    /// </summary>
    string m_SpinStop = "stopDown";
    string m_NotSpin = "spinDown";
    string m_FreeSpinCanSpin = "spinDown";
    string m_CanAutoSpin = "autoDown";
    string m_NotAutoSpin = "autoDown";
    string m_CanMaxBet = "maxbet";
    string m_NotMaxBet = "maxbetDown";
    string m_CanAdd = "add";
    string m_NotAdd = "addNot";
    string PressAdd = "addDown";
    string m_CanMin = "minus";
    string m_NotMin = "minusNot";
    string PressMin = "minusDown";
    string m_CanBuy = "buy_icon";
    string m_NotBuy = "NotBuyIcon";
    string m_CanPlayTable = "PlayTable";
    string m_NotPlayTable = "PlayTableGray";

    /// <summary>
    /// Multiplier on V_PlayCost for the low-money check at spin start; at 1, any stored total below
    /// one bet marks V_MoneyNotEnough.
    /// </summary>
    public float testSpinS = 1f;
    #region INIT
    /// <summary>
    /// Calls safeUseDB before the settings are read, then shows and initialises the tutorial tips
    /// when V_NoviceTips is 0.
    /// </summary>
    void Awake()
    {
       //get db info
        safeUseDB();

        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipsActiveObj.SetActive(true);
            NoviceTipsObj.F_Init();
        }
        
    }

    /// <summary>
    /// Subscribes this object to every event id that HandleEventMsg has a case for, then builds the
    /// starting display and input state.
    /// </summary>
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChangeFirst, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.LevelUpAddCoinAinm, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceEndAddCoinAinm, this);
        RegisterEventHandle(EM_GAMEEVENT.DelayCoinsAdd, this);
        RegisterEventHandle(EM_GAMEEVENT.DiamondBonus, this);
        RegisterEventHandle(EM_GAMEEVENT.GoldChangeSpec, this);
        RegisterEventHandle(EM_GAMEEVENT.StopWinSound, this);
        
        RegisterEventHandle(EM_GAMEEVENT.PlayTableInfo, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinShowSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin, this);
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin2, this);
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdminFloat, this);  // 加金币变化的
        RegisterEventHandle(EM_GAMEEVENT.Respin, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpinStart, this);
        RegisterEventHandle(EM_GAMEEVENT.StopAutoSpinOutSide, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinSound, this);
        RegisterEventHandle(EM_GAMEEVENT.AddCoin, this);
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBGM, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
        RegisterEventHandle(EM_GAMEEVENT.MedusaReSpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin2, this);
        RegisterEventHandle(EM_GAMEEVENT.ChangeSound, this);

        // 初始化自己
        m_GoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet;
        // The mini-game payout is cleared once it has been read, so a later Start does not
        // subtract it again.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet > 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet = 0;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(true);
        }
        // ShowAllInfo sets m_GoldNum to the stored total and refreshes the bet labels before
        // CheckMaxBetTitle and CheckMinBetTitle compare against them.
        ShowAllInfo();
        CheckMaxBetTitle();
        CheckMinBetTitle();
        // The bar opens with every control disabled; it stays that way until a handler sets
        // m_isSpinRoll to false and ChangeBtnState runs again.
        m_isSpinRoll = true;
        ChangeBtnState();

        // Spin and background clips must be loaded here before any PlaySpinEff or
        // PlayBGMusicWhenEnterGame call.
        InitScenceSpinEff();
        // Starts the entry delay that leads Update to start background music after
        // m_DelayPauseAll2 seconds.
        m_DelayPause2 = true;
        InitInStart();
        // 屏幕首页的禁用点击模块
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
        {
            // Each tutorial step flag is raised before its analytics event is sent, so each event
            // is sent only on the first pass, and m_StartNotClickSpin only starts the idle
            // toggling on the first visit.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 == 0)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 = 1;
                m_StartNotClickSpin = true;

                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 == 0)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 = 1;
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("5_FirstMission", "TutorialStepNew", "TutorialNew", 1);
                    }
                }
            }
            else
            {
                m_StartNotClickSpin = false;

                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 == 0)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 = 1;
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("10_FirstMission", "TutorialStepNew", "TutorialNew", 1);
                    }
                }
            }
        }
        else
        {
            m_StartNotClickSpin = false;
        }

        // ios触屏spin
        if (ViewBase.m_ControlMgr.m_PhoneHelper.IfTouchSpin)
        {
            // On devices where IfTouchSpin is set, SpinBox2 is switched on so the spin button can
            // be touched.
            SpinBox2.gameObject.SetActive(true);
        }
        // 纯透明有无中奖的检查spin框
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowTransparent == 1)
        {
            PlayTableBox2.gameObject.SetActive(false);
        }
        else
        {
            PlayTableBox2.gameObject.SetActive(true);
        }
        // Starts the mission's entry audio, then StartGoldChange(0) compares the displayed total
        // with the stored one and counts any difference.
        AudioManEnter();
        StartGoldChange(0);
    }
    #endregion

    #region OnClick
    /// <summary>
    /// The clip lookup runs twice: the first result is only used as a Unity object truth test, and
    /// the second is stored and played.
    /// </summary>
    void AudioManEnter()
    {
        
            //背景音乐
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "AudioMan"))
		{
            m_AudioMan = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "AudioMan");
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMan, false);
        }
        else
        {
            m_AudioMan = null;
        }
       
        
        
    }
    /// <summary>
    /// Replaces the spin button's click sound with the mission's "SpinSound" clip when its resource
    /// pack has one, and leaves it unchanged otherwise.
    /// </summary>
    void SoundInfo()
    { 
        
        string MissionName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "SpinSound"))
        {
            SpinBox.gameObject.GetComponent<UIButtonSound>().audioClip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "SpinSound");
        }
    }

    /// <summary>
    /// When leaving is allowed, it restores the back, home and play-table button messages, clips
    /// and sprites; otherwise it sends OnClickBackToGame to the play-table panel first (no receiver
    /// is required) and disables those buttons.
    /// </summary>
    void BackToScence(bool canBack)
    {
        if (canBack)
        {
            Playtable.GetComponent<UIButtonSound>().audioClip = CanBack;
            Playtable.GetComponent<UIButtonMessage>().enabled = true;
            NoRaceBackScence.GetComponent<UIButtonSound>().audioClip = CanBack;
            BackScence.GetComponent<UIButtonSound>().audioClip = CanBack;
            NoRaceBackScence.GetComponent<UIButtonMessage>().enabled = true;
            BackScence.GetComponent<UIButtonMessage>().enabled = true;
            BackScenceSprite.spriteName = "BackBtn";
            NoRaceBackScenceSprite.spriteName = "Home";
        }
        else
        {
            PlayTablePanel.SendMessage("OnClickBackToGame", SendMessageOptions.DontRequireReceiver);
            Playtable.GetComponent<UIButtonSound>().audioClip = CanNotBack;
            Playtable.GetComponent<UIButtonMessage>().enabled = false;
            NoRaceBackScence.GetComponent<UIButtonSound>().audioClip = CanNotBack;
            BackScence.GetComponent<UIButtonSound>().audioClip = CanNotBack;
            NoRaceBackScence.GetComponent<UIButtonMessage>().enabled = false;
            BackScence.GetComponent<UIButtonMessage>().enabled = false;
            BackScenceSprite.spriteName = "BackBtnNot";
            NoRaceBackScenceSprite.spriteName = "homeNot";
        }
    }

    public void ChangeFreeSpinAudio(AudioClip NewFreeSpinAudio)
    {
		// Drops the cached free-spin source so the next PlaySpinEff builds a new source from the
		// new clip instead of replaying the old one.
		m_FreeSpinSource = null;
        m_FreeSpinAudio = NewFreeSpinAudio;
    }

    // 点击小金猪
    public void OnClickPig()
    {
        // 购买金猪
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null, string.Empty, false);
        // Opens the pig-coins alert, then logs the tap for analytics.
        ViewBase.m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T06", "07");
    }

    public void StartAutoSpin()
    {
        // Only raises the auto-running flag; unlike StartAutoSpin(int), it sets no counter, does
        // not change the buttons and does not start a spin.
        m_IfAutoSpinGoing = true;
    }

    // 赢取弹窗回调开始跳动赢取值
    public void AddCoins(long result)
    {
        // Called back by the win popup: both the current and target win are set to the result, so
        // no count animation runs and the label jumps straight to it.
        Debug.Log("AddCoins:" + result);
        m_winNum = result;
        m_NewWinNum = m_winNum;
        ShowWinNum();
    }


    public void OnClickFirstBuy()
    {
        // The first-purchase alert opens only while a product id exists and time remains on its
        // countdown.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid != string.Empty && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder != 0)
        {               
               // 购买首冲
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FirstBuy, string.Empty, null, string.Empty, false);
        }
    }


    // 小游戏按钮开放
    void SetDoubleGameBtn(bool Result)
    {
        // Showing is conditional: true only reveals the button when the mission has a double game
        // and no auto run is active or finishing, while false always hides it.
        if (Result)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDoubleGame && m_IfAutoSpinGoing == false && m_IfAutoSpinLastTime == false)
            {
                BtnDouble.SetActive(Result);
            }
        }
        else
        {
            BtnDouble.SetActive(Result);
        }
    }
    #endregion
    #region other functions
    // 转之前的初始化
    void InitInStart()
    {
        // Clears the level-up and rank bonus flags and the per-spin bonus list, so stale values
        // from a previous screen are not applied to the first spin.
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Clear();
        // OpenRule values above 1000 use string 10290 and lower values use 10282; both get the
        // OpenRule number formatted into them.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule > 1000)
        {
            PlayLine.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10290), ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule.ToString());
        }
        else
        {
            PlayLine.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10282), ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule.ToString());
        }
        // 新手炫境
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            // Tutorial missions with isNew 4 or 6 keep the bet controls locked.
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    // 延迟转之间的等待
    public void DelaySpin(int tempTime)
    {
        // The first call starts a pause of tempTime seconds and, when the player can afford the
        // spin, starts the spin audio; calls made while a pause is pending only lengthen it. For
        // example, DelaySpin(3) then DelaySpin(2) gives 5 s, so SpinSound "3" is sent after 3 s
        // and the loop pauses at 5 s.
        if (m_DelayPause == false)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough == false)
            {
                PlaySpinEff();
            }
            m_DelayPause = true;
            m_DelayPause3 = true;
            m_DelayPauseAll = tempTime;
        }
        else
        {
            m_DelayPauseAll += tempTime;
        }
    }

    /// <summary>
    /// Invoke target scheduled by the Medusa respin branch of the CanSpin case; it sends
    /// MedusaReSpinTitle.
    /// </summary>
    void WaitForMedusaRespin()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MedusaReSpinTitle, null, null);
    }

    /// <summary>
    /// Invoke target scheduled by the WinLockRespin branch of the CanSpin case; it sends
    /// WinRespinLock.
    /// </summary>
    void WaitForWinRespinLock()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.WinRespinLock, null, null);
    }

    #endregion
    #region Other Handler Event
    /// <summary>
    /// Receives every event id registered in Start; most cases only set counters, flags or timer
    /// lengths, and the visible changes happen later in Update or the helpers they call.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

        // 全局消息
        switch (EventId)
        {
            // A "levelup" parameter refreshes the bet and win labels but keeps the displayed coin
            // total and the collect-wild state, so a level-up count in progress is not
            // overwritten.
            case EM_GAMEEVENT.slotsInfoChange:
                // 显示数据改Variable
                if (Parameter1 == "levelup")
                {
                    ShowAllInfo(true);
                }
                else
                {
                    ShowAllInfo();
                }
                CheckMaxBetTitle();
                CheckMinBetTitle();
                break;

            // The first refresh uses ShowAllInfo2, which places the displayed total 999 below the
            // stored one so the next StartGoldChange(0) counts up that difference.
            case EM_GAMEEVENT.slotsInfoChangeFirst:


                // 显示数据改VariableFirst
                ShowAllInfo2();
                break;

            // Both outside stop requests and a finished prop purchase stop a running auto spin
            // through StopAutoSpin, so the spin under way still completes.
            case EM_GAMEEVENT.StopAutoSpinOutSide:
                if (m_IfAutoSpinGoing == true)
                {
                    StopAutoSpin();
                }
                break;
            case EM_GAMEEVENT.GetBuyPropResult:
                if (m_IfAutoSpinGoing == true)
                {
                    StopAutoSpin();
                }

                break;

            // Marks that the next spin press during free spins should send FreeSpinClickSpin;
            // OnClickSpinRelease and StartFreeSpin clear it.
            case EM_GAMEEVENT.FreeSpinClickSpinStart:
                m_IfFreeSpinClickSpin = true;
                break;

            // Parameter1 is a number from 0 to 10 scaled to a volume, so "3" gives 0.3 and "10"
            // gives 1.0; while a BigWinNew(Clone) object exists, only "0.5" is applied.
            case EM_GAMEEVENT.SpinSound:
                if (GameObject.Find("BigWinNew(Clone)") && Parameter1 != "0.5")
                {
                    return;
                }
                if (m_SpinSource != null)
                {
                    m_SpinSource.volume = float.Parse(Parameter1) / 10;
                }
                if (m_FreeSpinSource != null)
                {
                    m_FreeSpinSource.volume = float.Parse(Parameter1) / 10;
                }
                if (m_BGSoundSource != null)
                {
                    m_BGSoundSource.volume = float.Parse(Parameter1) / 10;
                }
                if (m_BGFreeSource != null)
                {
                    m_BGFreeSource.volume = float.Parse(Parameter1) / 10;
                }
                break;

            // Runs when the reels finish. It decides whether the spin button stays locked because
            // a free spin or respin follows, starts the coin and win counts for V_LastWin, and
            // decides when SpinEndShowWinRule2 runs.
            case EM_GAMEEVENT.CanSpin:
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    m_FreeSpinCoolTime = 0.1f;
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                    {
                        m_isSpinRoll = false;
                    }
                    else
                    {
                        m_isSpinRoll = true;
                        m_IfFreeSpinCool = true;
                    }
                }
                else
                {
                    // Missions with WinLockRespin, ReSpinNew or Medusa respins use
                    // RespinSpinNumNow as their count of respins left.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WinLockRespin") || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew") || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HasMedusaRespin)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                            {
                                m_isSpinRoll = false;
                            }
                            else
                            {
                                m_isSpinRoll = true;
                                m_IfFreeSpinCool = true;
                                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WinLockRespin"))
                                {
                                    // WinLockRespin waits 1.5 s, and WaitForWinRespinLock is
                                    // invoked at that same moment.
                                    m_FreeSpinCoolTime = 1.5f;
                                    if (m_ifNoviceTips2 == true)
                                    {
                                        GameObject.Find("EmeraldFairyPlayBar").GetComponent<EmeraldFairyPlay_pre>().Openjihuo();
                                    }
                                    Invoke("WaitForWinRespinLock", m_FreeSpinCoolTime);
                                }
                                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HasMedusaRespin)
								{
									if( ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward 
									    ||  ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
									{
										// For a Medusa respin after a gold win, the wait is that
										// tier's win-display time plus 3 s, with 5 s otherwise;
										// the title event fires 2 s before the wait ends, for
										// example a 2 s small-win time gives a 5 s wait and the
										// title at 3 s.
										switch(SlotsWinLineMgr.CheckWinRewardNumUseAudio(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
										{
										case EM_WinRewardAudioStyle.tinyWin:
											m_FreeSpinCoolTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 3;
											break;
										case EM_WinRewardAudioStyle.tinytinyWin:
											m_FreeSpinCoolTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + 3;
											break;
										case EM_WinRewardAudioStyle.smallsmallWin:
											m_FreeSpinCoolTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + 3;
											break;
										case EM_WinRewardAudioStyle.midmidWin:
											m_FreeSpinCoolTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + 3;
											break;
										case EM_WinRewardAudioStyle.midWin:
											m_FreeSpinCoolTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 3;
											break;
										case EM_WinRewardAudioStyle.smallWin:
											m_FreeSpinCoolTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 3;
											break;											
										default:
											m_FreeSpinCoolTime = 5f;
											break;
										}
									}
									else
									{
										m_FreeSpinCoolTime = 5f;
									}
									
                                    if (m_ifNoviceTips2 == true)
                                    {
                                        GameObject.Find("MedusaRespinGameObj").GetComponent<MedusaRespinGame_pre>().Openjihuo();
                                    }
                                    Invoke("WaitForMedusaRespin", m_FreeSpinCoolTime - 2f);
                                } 
                                else
                                {
                                    // Other respin modes only use the short 0.1 s wait.
                                    m_FreeSpinCoolTime = 0.1f;
                                }
                            }
                        }
                        else
                        {
                            // No respins left: the button unlocks, and outside the tutorial the
                            // info notice is shown once, with V_InfoNotice recording that it has
                            // been shown.
                            m_isSpinRoll = false;
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                            {
                                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                                {
									if(InfoNotice)
									{
                                    	InfoNotice.SetActive(true);
									}
                                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                                }
                            }
                        }
                    }
                    else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                    {
                        // Missions driven by V_Respin use V_RespinNum as the remaining count, with
                        // the same lock-and-cool rule as free spins.
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                            {
                                m_isSpinRoll = false;
                            }
                            else
                            {
                                m_isSpinRoll = true;
                                m_IfFreeSpinCool = true;
                            }
                        }
                        else
                        {
                            m_isSpinRoll = false;
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                            {
                                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                                {
                                    if(InfoNotice)
                                    {
                                        InfoNotice.SetActive(true);
                                    }
                                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                                }
                            }
                        }
                    }
                    else
                    {
						// A plain spin with nothing pending sets both WildChange values to "1" and
						// unlocks the button.
						ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim  = "1";
						ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon = "1";
                        // 新手炫境，返回主页
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
                        {
                            // In the new-player tutorial, the return-home prompt appears after
                            // three counted spins; ShortPressSpin resets the counter and hides the
                            // prompt again.
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
                            {
                                if (m_SpinTimes >= 3)
                                {
                                    BackHomenObj.SetActive(true);
                                }
                            }
                        }
                        m_isSpinRoll = false;
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
                            {
                                if(InfoNotice)
                                {
                                    InfoNotice.SetActive(true);
                                }
                                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
                            }
                        }

                    }
                }
                // In tutorial mode, this raises the 0.12 s wait before NoviceTipScr.OnSpinOK.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                {
                    if (m_ifNoviceTips == true)
                    {
                        m_onSpinOK = true;
                    }
                }
                // The coin total counts up by V_LastWin from its current display, unless the buy
                // turntable or the free-spin panel is showing.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BuyTurntablShow) 
                {
				} 
                else if (ShowFreeSpin.m_isPanelShow == false)
                {
                    StartGoldChange(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
                }

                // 双倍小游戏微
                if (ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
                {
						// V_GetScoreNumTemp nonzero means the win was already handled elsewhere;
						// it is consumed and reset to 0 instead of updating the win label.
						if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
						{
                    	if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BuyTurntablShow) 
                    	{
						} 
						else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
						{
							// When a big-win popup has shown, the win label jumps straight to the
							// full amount and the coin count runs five times faster, for example
							// 1,000 to 5,000 coins per second.
							m_NewWinNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
							if (m_NewWinNum != m_winNum)
							{
								m_winNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
							    ShowWinNum();
							}
							m_GoldChangeSpeed *= 5;
						}
						else
						{
							// No win count is started while a respin bonus is starting.
							if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonusStart == false)
							{
								
								WinNumChange();
								
							}
						}
						}
                }
                else
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp = 0;
                }
                // Picks how long to wait before SpinEndShowWinRule2 when a popup may follow: the
                // tier's display time plus the 0.12 s base, small wins use their time plus 1 s,
                // and other tiers use 0.1 s.
                switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
                {
                    case EM_WinRewardAudioStyle.tinyWin:
					checkTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + m_AutoSpinCoolTime;
                        break;
                    case EM_WinRewardAudioStyle.tinytinyWin:
					checkTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + m_AutoSpinCoolTime;
                        break;
                    case EM_WinRewardAudioStyle.smallsmallWin:
					checkTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + m_AutoSpinCoolTime;
                        break;
                    case EM_WinRewardAudioStyle.midmidWin:
					checkTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + m_AutoSpinCoolTime;
                        break;
                    case EM_WinRewardAudioStyle.midWin:
					checkTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + m_AutoSpinCoolTime;
                        break;
                    case EM_WinRewardAudioStyle.smallWin:
                            checkTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 1f;
                        break;
                    default:
                        checkTime = 0.1f;
                        break;
                }
                // 玩币活动
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins != 0
                    && ViewBase.m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty
                    && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0)
                {
                    // With the rate-coins offer configured, or a random activity pending once, and
                    // no auto spins left, the follow-up is delayed by checkTime; otherwise it runs
                    // at once.
                    Invoke("SpinEndShowWinRule2", checkTime);
                }
                    // 有活动之后也需要一个弹窗
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType != string.Empty && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce == true
                    && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0)
                {
                    Invoke("SpinEndShowWinRule2", checkTime);
                }
                else
                {
                    SpinEndShowWinRule2();
                }
                break;

            // Runs the post-spin button logic without any of the CanSpin bookkeeping.
            case EM_GAMEEVENT.CanSpin2:
                SpinEndShowWinRule2();
                break;

            // Starts the next free spin at once, then starts the win count for the last result, or
            // jumps to it after a big win.
            case EM_GAMEEVENT.FreeSpin:
                StartFreeSpin();
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                {
                    m_NewWinNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                    if (m_NewWinNum != m_winNum)
                    {
                        m_winNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                        ShowWinNum();
                    }
                    m_GoldChangeSpeed *= 5;
                }
                else
                {
                    WinNumChange();
                }
                break;

            // BTN1
            case EM_GAMEEVENT.StartSpin:
				// A new spin resets the tutorial hand so its timer starts again and it is hidden.
				if(HandObj != null)
				{
				HandObj.StartTimeGo = 0;
				HandObj.CanStart = true;
				HandObj.Main.SetActive(false);	
				}
				

                // Collect-wild locks are settled for the current bet before any reels move.
                CollectClean();
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
                // V_SpinInFreeSpin records whether this spin is using a free spin.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = true;
                }
                else
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = false;
                }

                // When a respin count is still running, the spin audio is left alone; otherwise it
                // starts, but only when the player could afford the spin.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                    {
                    }
                    else
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough == false)
                        {
                            PlaySpinEff();
                        }

                    }

                }
                else
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough == false)
                    {
                        PlaySpinEff();
                    }

                }
                // These per-round flags are cleared so the mini game, big win and turntable checks
                // of this round start from false.
                ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_IsPlayedMiniGame = false;
                // 开始一轮的时候 变成false
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow = false;
                // The previous win's count, if still running, is finished by copying its target,
                // and the label is redrawn once.
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BuyTurntablShow = false;
                // 停住
                m_winNum = m_NewWinNum;
                if (m_IsWinChange)
                {
					
                    ShowWinNum();
                    m_IsWinChange = false;
                }
                // Outside the free-spin panel, this queues the 0.5 s win stay, after which Update
                // clears the win and resyncs the coin total.
                if (ShowFreeSpin.m_isPanelShow == false)
                {
                    m_ShowAllWinNum = true;
                }

                break;

            // BTN1
            case EM_GAMEEVENT.SpinEnd:
                // OnlySpinPlaySound "true" stops the spin loop as soon as the reels stop.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.OnlySpinPlaySound == "true" )
                {
                    StopSpinEff();
                }
				PlayStartChWildEff();
                // The respin background loop is stopped at reel end; other spin clips keep playing
                // until the pause timer pauses them.
                if (m_SpinAudio != null)
                {
                    if (m_SpinAudio.name == "RespinNewBg")
                    {
                        if (m_SpinSource != null)
                        {
                            m_SpinSource.Stop();
                        }
                    }
                }
                // Once the reels have stopped, the stop button is disabled, because SpinEnd makes
                // a stop request pointless.
                if (m_CanStop == true)
                {
                    m_CanStop = false;
                    SpinBoxCanSpin = false;
                    SpinBox2.enabled = false;
                    SpinBox3.enabled = true;
                    SpinBG.spriteName = m_NotSpin;
                    SpinObj.SetActive(true);
                    StopObj.SetActive(false);
                    AutoObj.SetActive(false);
					Debug.Log("m_CanStop = false");
                }
                // Sets the win pause length: 8 s for gold rewards with no diamond collected, or
                // with no jackpot and no reveal, 5 s when there is no reward, and 8 s whenever
                // V_NoWin is not "0".
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NoWin == "0")
				{
					if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
					{
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond == false)
                        {
                            m_DelayPause = true;
                            m_DelayPause3 = true;
                            m_DelayPauseGo = 0f;
                            m_DelayPauseAll = 8f;
                        }
                    }
                    else
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue == false)
                        {
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal == false)
                            {
                                m_DelayPause = true;
                                m_DelayPause3 = true;
                                m_DelayPauseGo = 0f;
                                m_DelayPauseAll = 8f;
                            }
                        }
                    }
				}
				else
				{
					m_DelayPause = true;
					m_DelayPause3 =true;
					m_DelayPauseGo = 0f;
					if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin )
						{
					m_DelayPauseAll = 5;
						}
						else
						{
							m_DelayPauseAll = 5;
						}
				}
                }
                else
                {
                    m_DelayPause = true;
                    m_DelayPause3 = true;
                    m_DelayPauseGo = 0f;
                    m_DelayPauseAll = 8f;
                }
                break;

            case EM_GAMEEVENT.slotsResultOk:
                // A spin refused for lack of money ends any auto run at once and silences the spin
                // audio.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney == true)
                {
                    MoneyNotEnoughInAutoSpin();
                    StopSpinEff();
                }
                else
                {
                    // When stopping is allowed, the spin button turns into a stop button as soon
                    // as the result arrives.
                    if (m_CanStop)
                    {
                        SpinBoxCanSpin = true;
                        SpinBox2.enabled = true;
                        SpinBox3.enabled = false;
                        SpinBG.spriteName = m_SpinStop;
                        SpinObj.SetActive(false);
                        StopObj.SetActive(true);
                    }
                }
                break;

            case EM_GAMEEVENT.CheckPay:
                break;

            case EM_GAMEEVENT.GoldChangeSpec:

                // Same win update as the CanSpin case, but without a speed change or any button
                // logic.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                    {
                        m_NewWinNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                        if (m_NewWinNum != m_winNum)
                        {
                            m_winNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
                            ShowWinNum();
                        }
                    }
                    else
                    {
                        WinNumChange();
                    }
                }
                break;

            // Parameter1 "1" stops both the free-spin background and the spin loops;
            // EndFreeSpinStart always does.
            case EM_GAMEEVENT.EndFreeSpin:
                if (Parameter1 == "1")
                {
                    StopFreeSpinBGEff();
                    StopSpinEff();
                }
                break;

			case EM_GAMEEVENT.EndFreeSpinStart:
			
				StopFreeSpinBGEff();
				StopSpinEff();
			
				break;

            case EM_GAMEEVENT.LevelUpAddCoinAinm:
                // "0" counts the level-up bonus and sends AddCoinAnimEnd after m_addCoinAnim
                // seconds, "1" counts it with the floating text only, and "2" adds the bonus and
                // the last win together after a 0.1 s Invoke of BigWinAndLvUp.
                if (Parameter1 == "0")
                {
                    // 升级动画
                    m_ifAddCoinAnimStart = true;
                    m_IsNeedAddCoinAnim = true;
                    ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
                    StartGoldChange(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
					// The speed is replaced after StartGoldChange so the whole bonus counts in
					// about 2 s; for example, a 50,000 bonus runs at 25,000 coins per second.
					m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                    WinNumChange2(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                }
                else if (Parameter1 == "1")
                {
                    // 只加币
                    m_ifAddCoinAnimStart = false;
                    m_IsNeedAddCoinAnim = true;
                    ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;

                    StartGoldChange(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
					m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                    WinNumChange2(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
                }
                else if (Parameter1 == "2")
                {
                    // 炫境胜利+升级
                    Invoke("BigWinAndLvUp", 0.1f);
                }
                break;

            case EM_GAMEEVENT.RaceEndAddCoinAinm:
                m_IsNeedAddCoinAnim = true;
                // 玩家奖励相关
                ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;

                // The race payout is the VIP extra plus the reward, both parsed as long integers;
                // a non-numeric value throws FormatException.
                long tempCoins = long.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + long.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
                StartGoldChange(tempCoins);
				m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(tempCoins);
                m_ifAddCoinAnimStart = true;
                WinNumChange2(tempCoins);
                break;

            // Parameter1 is the amount to count; Parameter2 "true" also shows the coin effect and
            // the floating "+amount".
            case EM_GAMEEVENT.OnlyAddCoinAdmin:
                if (Parameter2 == "true")
                {
                    m_IsNeedAddCoinAnim = true;
                }
                StartGoldChange(long.Parse(Parameter1));
				m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1));               
                break;

            // Always shows the coin effect; when Parameter2 is "false", the win label also counts
            // to the amount, which is how EndDoubleGame shows a doubled win.
            case EM_GAMEEVENT.OnlyAddCoinAdmin2:
                m_IsNeedAddCoinAnim = true;
                StartGoldChange(long.Parse(Parameter1));
				m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1));
                if (Parameter2 == "false")
                {
                    WinNumChange2(long.Parse(Parameter1));
                }
                break;
            // Same as OnlyAddCoinAdmin with the effect always on and no win-label change.
            case EM_GAMEEVENT.OnlyAddCoinAdminFloat:
                m_IsNeedAddCoinAnim = true;
                StartGoldChange(long.Parse(Parameter1));
				m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1));
                break;

            case EM_GAMEEVENT.Respin:
                if (Parameter1 == "1")
                {
                    StopSpinEff();
                }
                break;

            // Re-times both counts to finish in Parameter1 seconds from their totals; for example,
            // a 6,000 coin change with "3" runs at 2,000 per second, and "0" throws
            // DivideByZeroException.
            case EM_GAMEEVENT.DelayCoinsAdd:
                m_GoldChangeSpeed = m_ChangeGoldNum / int.Parse(Parameter1);
                m_WinChangeSpeed = m_NewWinNum / int.Parse(Parameter1);
                break;

            // The diamond collection value is counted onto the coins and the win label, and
            // m_IfStartDiaBonus makes Update send DiamondBonusEnd 4 s later.
            case EM_GAMEEVENT.DiamondBonus:
                m_IsNeedAddCoinAnim = true;
                m_IfStartDiaBonus = true;
                StartGoldChange(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                WinNumChange2(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
                break;

            // Sets the win label at once, with no count animation.
            case EM_GAMEEVENT.AddCoin:
                m_winNum = long.Parse(Parameter1);
                m_NewWinNum = m_winNum;
                ShowWinNum();
                break;


            case EM_GAMEEVENT.StopWinSound:
                if (m_SpinSource != null)
                {
                    m_SpinSource.Stop();
                }
                break;

            case EM_GAMEEVENT.PlayTableInfo:
                break;

            // Switches the spin button between usable (free-spin sprite) and locked, with the auto
            // and stop icons hidden either way.
            case EM_GAMEEVENT.FreeSpinShowSpin:
                if (Parameter1 == " true")
                {
                    SpinBoxCanSpin = true;
                    SpinBox2.enabled = true;
                    SpinBox3.enabled = false;
                    SpinBG.spriteName = m_FreeSpinCanSpin;
                    SpinObj.SetActive(true);
                    StopObj.SetActive(false);
                    AutoObj.SetActive(false);
                }
                else
                {
                    SpinBoxCanSpin = false;
                    SpinBox2.enabled = false;
                    SpinBox3.enabled = true;
                    SpinBG.spriteName = m_NotSpin;
                    SpinObj.SetActive(true);
                    StopObj.SetActive(false);
                    AutoObj.SetActive(false);
                }
                break;

            // Switches the spin loop to the respin background clip.
            case EM_GAMEEVENT.ReSpinNewBGM:
                ChangeReSpinSound();
                break;
			
			// Restores the normal spin clip, then starts the win count for the bonus result.
			case EM_GAMEEVENT.ReSpinNewBouns:
				ChangeSpinSound();	
				WinNumChange();
			    break;

            case EM_GAMEEVENT.MedusaReSpinEnd:
                ChangeSpinSound();
                break;

            // "0" stops both the free-spin background and the spin loops, and "1" restarts the
            // spin audio through PlaySpinEff.
            case EM_GAMEEVENT.ChangeSound:
                if (Parameter1 == "0")
                {
                    StopFreeSpinBGEff();
                    StopSpinEff();
                }
                else if (Parameter1 == "1")
                {
                    PlaySpinEff();
                }
                break;
        }

    }
    #endregion
    #region 出现中奖项目后，一系列操作
    // 转完显示赢题响，此函数添加赢取音效（主要存放于赢取框那边）
    public void SpinEndShowWinRule2()
    {
        // 特殊情况放最前面
        if (SlotsWinLineMgr.CheckSpecEvent2())
        {
             // Only runs when CheckSpecEvent2 returns true. During auto spin it either keeps the
             // bar locked because a free spin or respin comes next, or schedules the next auto
             // spin through m_AutoSpinTime. Outside auto it hides the counter and reapplies
             // ChangeBtnState.
             if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
            {
                // A pending free spin or respin takes priority: the auto counter is hidden and
                // ChangeBtnState shows the normal locked button, so the automatic free-spin timer
                // drives play instead of the auto loop.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
                {
                    ChangeBtnState();
                    if (AutoSpinNum.enabled == true)
                    {
                        AutoSpinNum.enabled = false;
                    }
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
                    {
                        ChangeBtnState();
                        if (AutoSpinNum.enabled == true)
                        {
                            AutoSpinNum.enabled = false;
                        }
                    }
                    else
                    {
                        // Back from free spins or respins to a running auto loop, the auto counter
                        // and auto icon are restored.
                        if (m_IfAutoSpinGoing && AutoSpinNum.enabled == false)
                        {
                            SpinBoxCanSpin = true;
                            AutoSpinNum.enabled = true;
                            SpinBox2.enabled = true;
                            SpinBox3.enabled = false;
                            SpinBG.spriteName = m_CanAutoSpin;
                            SpinObj.SetActive(false);
                            StopObj.SetActive(false);
                            AutoObj.SetActive(true);
                        }
                        // The wait before the next auto spin depends on the win tier, so the win
                        // display can finish; for example, a 2 s small-win time gives 2.12 s, no
                        // tier gives 1 s, and non-gold results or the first spin after free spins
                        // end give 0.12 s.
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
                        {
							if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2 == false)
							{
                            switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
                            {
                                case EM_WinRewardAudioStyle.tinyWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.tinytinyWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.smallsmallWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.midmidWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.midWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.smallWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + m_AutoSpinCoolTime;
                                    break;
                                default:
                                    m_AutoSpinTime = m_AutoSpinCoolTimeLong;
                                    break;
                            }
							}
							else
							{
								m_AutoSpinTime = m_AutoSpinCoolTime;
							}
                            m_IfAutoSpinGo = true;
                        }
                        else
                        {
                            m_AutoSpinTime = m_AutoSpinCoolTime;
                            m_IfAutoSpinGo = true;
                        }
                    }
                }
                else
                {
                    // Outside pending bonuses, the auto display is put back if it was hidden, then
                    // the next auto spin is timed the same way.
                    if (AutoSpinNum.enabled == false)
                    {
                        SpinBoxCanSpin = true;
                        AutoSpinNum.enabled = true;
                        SpinBox2.enabled = true;
                        SpinBox3.enabled = false;
                        SpinBG.spriteName = m_CanAutoSpin;
                        SpinObj.SetActive(false);
                        StopObj.SetActive(false);
                        AutoObj.SetActive(true);
                    }
                    if (m_IfAutoSpinGoing)
                    {
                        // 如果不是免费游戏或者是重转
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
                        {
							if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2 == false)
							{
                            switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
                            {
                                case EM_WinRewardAudioStyle.tinyWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.tinytinyWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.smallsmallWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.midmidWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.midWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + m_AutoSpinCoolTime;
                                    break;
                                case EM_WinRewardAudioStyle.smallWin:
                                    m_AutoSpinTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + m_AutoSpinCoolTime;
                                    break;
                                default:
                                    m_AutoSpinTime = m_AutoSpinCoolTimeLong;
                                    break;
                            }
							}
							else
							{
								m_AutoSpinTime = m_AutoSpinCoolTime;
							}
                            m_IfAutoSpinGo = true;
                        }
                        else
                        {
                            m_AutoSpinTime = m_AutoSpinCoolTime;
                            m_IfAutoSpinGo = true;
                        }
                    }
                    else if (m_IfAutoSpinLastTime)
                    {
                        // When this is the last spin of a stopped auto run, a zero wait lets the
                        // next Update restore the normal controls.
                        m_AutoSpinTime = 0f;
                        m_IfAutoSpinGo = true;
                    }
                }
            }
            else
            {
                // Manual play: the auto counter is hidden and the buttons follow m_isSpinRoll;
                // respin missions with IfRespin keep the bar locked.
                if (AutoSpinNum.enabled == true)
                {
                    AutoSpinNum.enabled = false;
                }
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
                {
                    m_isSpinRoll = true;
                }
                ChangeBtnState();

            }

        }
    }

    /// <summary>
    /// Invoked 0.1 s after the level-up case with "2": the level-up bonus and the last win are
    /// counted as one amount, with the floating text and the win label.
    /// </summary>
    void BigWinAndLvUp()
    {
        m_ifAddCoinAnimStart = false;
        m_IsNeedAddCoinAnim = true;
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
        StartGoldChange(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
        m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
        WinNumChange2(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
    }
    #endregion
    #region UPDATE
    void InitTime()
    {
        // FirstBuy_remainder is read as seconds; for example, 93,784 becomes 26 hours, 3 minutes
        // and 4 seconds.
        ts = new TimeSpan(0, 0, int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder.ToString()));
    }
    /// <summary>
    /// Last formatted countdown; it starts at zero and is shown in FirstBuyLable.
    /// </summary>
    string lastTime = "00:00:00";
    /// <summary>
    /// Runs all the frame timers in a fixed order. A long press with a spin sprite other than
    /// m_CanSpin returns early and skips every later block for that frame, including the coin and
    /// win counts.
    /// </summary>
    void Update()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid != string.Empty && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder != 0)
        {
            FirstBuyObj.SetActive(true);
            InitTime();
            // TotalHours is used rather than Hours so countdowns over a day keep counting, for
            // example 26:03:04 instead of 02:03:04.
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + (ts.Minutes).ToString().PadLeft(2, '0') + ":" + (ts.Seconds).ToString().PadLeft(2, '0');
            FirstBuyLable.text = lastTime;
        }
        else
        {
            FirstBuyObj.SetActive(false);
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
        {
            ActivityBuyButton.SetActive(true);
            NotActivityBuyButton.SetActive(false);
        }
        else
        {
            ActivityBuyButton.SetActive(false);
            NotActivityBuyButton.SetActive(true);
        }
        // Compares the displayed total rather than the stored one; for example, at a 200 bet the
        // warning shows below 1,000 coins.
        if (m_GoldNum < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5)
        {
            noMoneyRed.SetActive(true);
        }
        else
        {
            noMoneyRed.SetActive(false);
        }
        // 收益图标延迟
        if (m_IfDelayoldNum == true)
        {
            // Once the short delay has passed, the coin count for V_LastWin starts, five times
            // faster after a big win.
            m_IfDelayoldNumGo += Time.deltaTime;
            if (m_IfDelayoldNumGo >= m_IfDelayoldNumTime)
            {
                m_IfDelayoldNum = false;
                m_IfDelayoldNumGo = 0;
                StartGoldChange(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
                {
                    m_GoldChangeSpeed *= 5;
                }
            }
        }
        // 自动按钮等待时间
        if (m_IfAutoSpinGo == true)
        {
            // When the auto wait expires, a running auto loop queues the next spin for later in
            // this frame; a last-spin state instead turns into the end signal handled just below.
            m_AutoSpinGo += Time.deltaTime;
            if (m_AutoSpinGo > m_AutoSpinTime)
            {
                m_AutoSpinGo = 0.0f;
                m_IfAutoSpinGo = false;
                // 如果还在进行自动旋转
                if (m_IfAutoSpinGoing == true)
                {
                    m_IfStartNextAutoSpin = true;
                }
                else if (m_IfAutoSpinLastTime == true)
                {
                    m_IfAutoSpinLastTime = false;
                    m_IfAutoSpinLastTimeEnd = true;
                }
            }
        }
        // 如果最后一次转 停掉自动转动

        if (m_IfAutoSpinLastTimeEnd == true)
        {
            // Restores all controls once a stopped auto run has fully finished.
            m_IfAutoSpinLastTimeEnd = false;            
            ChangeStopAutoSpinState();
        }


        // 一定时间不进行操作则开始提示 
        if (m_StartNotClickSpin == true)
        {
            // The idle toggle only advances until the first spin press clears m_StartNotClickSpin.
            m_NotClickSpinGo += Time.deltaTime;
            if (m_NotClickSpinGo >= m_NotClickSpinAll)
            {
                m_NotClickSpinGo = 0;
                m_StartNotClickBool = !m_StartNotClickBool;
            }
        }
        // 中奖停顿时间
        if (m_DelayPause == true)
        {
            // The volume drops to 0.3 two seconds before the pause ends; at the end the volume
            // returns to 1.0 and the spin loop is paused, not stopped, so PlaySpinEff can resume
            // it.
            m_DelayPauseGo += Time.deltaTime;
            if (m_DelayPause3 == true && m_DelayPauseGo > m_DelayPauseAll - 2f)
            {
                m_DelayPause3 = false;
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3", null);
            }
            if (m_DelayPauseGo > m_DelayPauseAll)
            {
                m_DelayPauseGo = 0f;
                m_DelayPause = false;
                m_DelayPause3 = false;
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "10", null);
                PauseSpinEff();
            }
        }
        // 关于背景音乐是否播放
        if (m_DelayPause2 == true)
        {
            // Runs once, m_DelayPauseAll2 seconds after Start.
            m_DelayPauseGo2 += Time.deltaTime;
            if (m_DelayPauseGo2 > m_DelayPauseAll2)
            {
                m_DelayPauseGo2 = 0f;
                m_DelayPause2 = false;
                PlayBGMusicWhenEnterGame();
            }
        }

        // 免费游戏动画是否打完的表现
        if (m_IfFreeSpinCool == true)
        {
            // The end of the free-spin or respin wait hands over to the V_WaitFreeSpinTime wait
            // further down.
            m_FreeSpinCoolGo += Time.deltaTime;
            if (m_FreeSpinCoolGo > m_FreeSpinCoolTime)
            {
                m_IfFreeSpinCool = false;
                m_FreeSpinCoolGo = 0f;
                m_ISCanNextFreeSpin = true;
            }
        }
        // 短按开始
        if (m_IfStartNextAutoSpin == true)
        {
            // The auto-running flag is checked again because StopAutoSpin may have cleared it
            // between scheduling and now.
            m_IfStartNextAutoSpin = false;
            if (m_IfAutoSpinGoing == true)
            {
                StartNextAutoSpin();
            }
        }
        // 长按开始
        if (m_IfStartPressSpin == true)
        {
            // Long-press handling only counts while the spin sprite is m_CanSpin; reaching
            // m_StartPressSpinTime sets m_IfAutoSpin and calls OnClickSpinRelease, which clears
            // m_IfStartPressSpin, so the later finger release does nothing more.
            if (SpinBG.spriteName == m_CanSpin)
            {
                GameViewObj.V_CanSyncSpinR = false;
				
                // 长按两帧之后出特效
                m_StartPressSpinTimeGo += Time.deltaTime;
                // 特效

                if (m_StartPressSpinTimeGo >= m_StartPressSpinTime2 && !AutoSpinEff.activeSelf)
                {
                    AutoSpinEff.SetActive(true);
                }
                if (m_StartPressSpinTimeGo >= m_StartPressSpinTime)
                {
                    m_StartPressSpinTimeGo = 0f;
                    m_IfAutoSpin = true;
                    OnClickSpinRelease();

                }
            }
            else
            {
                return;
            }
            
        }

        // 钻石活动
        if (m_IfStartDiaBonus == true)
        {
            // Sends DiamondBonusEnd once, m_StartDiaBonusTime seconds after the diamond bonus
            // started.
            m_StartDiaBonusTimeGo += Time.deltaTime;
            if (m_StartDiaBonusTimeGo > m_StartDiaBonusTime)
            {
                m_StartDiaBonusTimeGo = 0f;
                m_IfStartDiaBonus = false;
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonusEnd, null, null);
            }
        }
        // 新手转动点击提示时间
        if (m_noviceTipsStart == true)
        {
            // m_noviceTipsTime is not refilled here, so after the first expiry later tutorial
            // spins see a negative value and request their result on the next frame.
            m_noviceTipsTime -= Time.deltaTime;
            if (m_noviceTipsTime < 0)
            {
                
                m_noviceTipsStart = false;
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
                GameViewObj.V_CanSyncSpinR = false;
            }
        }
        // 新手教程spin停止等待
		if (m_onSpinOK == true && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            // Only runs while the tutorial is still active.
            m_onSpinOKTimeGo += Time.deltaTime;
            if (m_onSpinOKTimeGo > m_onSpinOKTime)
            {
                m_onSpinOK = false;
                m_onSpinOKTimeGo = 0f;
                NoviceTipScr.OnSpinOK();
            }
        }
        // 防止while卡死
        if (m_ifSpining == true && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying == false && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag == false)
        {
            // The result request waits while either jackpot flag is set and fires 0.12 s after the
            // spin otherwise.
            m_spiningTimeGo += Time.deltaTime;
            if (m_spiningTimeGo > m_spiningTime)
            {
                m_ifSpining = false;
                m_spiningTimeGo = 0f;
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
                GameViewObj.V_CanSyncSpinR = false;
            }
        }

        // 收益
        if (m_StartChange == true)
        {
            // Coin counter step for this frame. The step is at least 1 in the direction of the
            // change so a zero or tiny speed still ends; for a decreasing change the speed is
            // negative, so the cast result is added and the value moves down. Example: speed 600/s
            // at 0.016 s per frame adds 9 per frame.
            double tempGoldChange = Time.deltaTime * m_GoldChangeSpeed;
            // The minimum step of 1 per frame in the direction of travel ensures the count
            // finishes even when the speed is 0.
            if (m_NewGoldAddNum && tempGoldChange < 1)
            {
                tempGoldChange = 1;
            }
            else if (!m_NewGoldAddNum && tempGoldChange > -1)
            {
                tempGoldChange = -1;
            }
            m_ChangeingGold += (long)tempGoldChange;
            m_GoldNum = m_ChangeingGold;
            // 如果增金币
            if (m_NewGoldAddNum == true)
            {
                if (m_GoldNum >= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                }
            }
            // 如果减去金币
            else
            {
                if (m_GoldNum <= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                }
            }
            ShowGoldChange();
        }
        // 赢取
        if (m_IsWinChange == true)
        {
            // The win count only rises: it adds at least 1 per frame, clamps at m_NewWinNum and
            // then stops the label animation.
            double tempGoldChange = Time.deltaTime * m_WinChangeSpeed;
            if (tempGoldChange < 1)
            {
                tempGoldChange = 1;
            }
            m_ChangeWinNum += (long)tempGoldChange;
            if (m_ChangeWinNum >= m_NewWinNum)
            {
                m_ChangeWinNum = m_NewWinNum;
                m_IsWinChange = false;
                // 动画停止
                WinNumFather.StopWinNumAnim();
            }
            // A zero count leaves the label text empty instead of showing "$0".
            if (m_ChangeWinNum > 0)
            {
                m_winNum = m_ChangeWinNum;
                WinNum.text = "$" + m_winNum.ToString("n0");
                WinNumFather.PlayAnim();//效果
                if (ShowFreeSpin.m_isPanelShow)
                {
                    ShowFreeSpin.FreeBonusAllLab.text = (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusOld + m_winNum).ToString("n0");
                }
                
            }
            else
            {
                WinNum.text = string.Empty;
            }
        }
        // 免费转开始等待
        if (m_ISCanNextFreeSpin == true)
        {
            // After V_WaitFreeSpinTime, the next free spin starts without any player input.
            m_WaitFreeSpinTimeGo += Time.deltaTime;
            if (m_WaitFreeSpinTimeGo >= V_WaitFreeSpinTime)
            {
                m_WaitFreeSpinTimeGo = 0;
                m_ISCanNextFreeSpin = false;
                StartFreeSpin();
            }
        }
        // 展示应有的收益
        if (m_ShowAllWinNum == true)
        {
            // Clears the previous win 0.5 s into the next spin, and StartGoldChange(0) lines the
            // displayed coins up with the stored total.
            m_WinTimeCount += Time.deltaTime;
            if (m_WinTimeCount >= m_WinStayCount)
            {
                m_WinTimeCount = 0f;
                m_ShowAllWinNum = false;
                m_winNum = 0;
                ShowWinNum();
                StartGoldChange(0);
            }
        }
        // 开始升级动画
        if (m_ifAddCoinAnimStart == true)
        {
            // Sends AddCoinAnimEnd m_addCoinAnim seconds after a level-up or race coin animation
            // started.
            m_addCoinAnimCount += Time.deltaTime;
            if (m_addCoinAnimCount >= m_addCoinAnim)
            {
                m_addCoinAnimCount = 0;
                m_ifAddCoinAnimStart = false;
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoinAnimEnd, null, null);
            }
        }

    }

    /// <summary>
    /// Hides the floating "+amount" group.
    /// </summary>
    void AlphaEnd()
    {
        GoleNumFather.SetActive(false);
    }

    void ShowGoldChange()
    {
        // Negative totals are shown as "$0"; otherwise group separators are used, for example
        // "$1,234,567" in a culture that uses commas.
        if (m_GoldNum < 0)
        {
            GoldNum.text = "$0";
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }
    }

    // 得到原来金币的数量，那么需要改变的金币数量，如果需要人的提示的话则通知bonus界面进行变换加币
    public void StartGoldChange(long Bonus = 0)
    {
        // Bonus 0 resyncs to the stored total, with the change being stored minus displayed. A
        // nonzero Bonus first snaps a running count to its target, then counts Bonus on top of it.
        // For example, with 10,000 displayed and a 3,000 bonus, the target becomes 13,000.
        if (Bonus == 0)
        {
            m_newGoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
            m_ChangeGoldNum = m_newGoldNum - m_GoldNum;
        }
        else
        {
            // Snapping to the previous target before adding makes overlapping bonuses add up
            // instead of restarting from a value that was still counting.
            if (m_StartChange == true)
            {
                m_GoldNum = m_newGoldNum;
            }
            m_newGoldNum = Bonus + m_GoldNum;
            m_ChangeGoldNum = Bonus;
        }
        // A zero change leaves everything as it is, including m_IsNeedAddCoinAnim.
        if (m_ChangeGoldNum != 0)
        {
            if (m_ChangeGoldNum > 0)
            {
                m_NewGoldAddNum = true;
                // The speed is the change divided by the tier's display time; the event cases that
                // need a fixed duration overwrite it after this call returns.
                m_GoldChangeSpeed = ChangeGoldSpeedByValue(m_ChangeGoldNum);
                m_ChangeingGold = m_GoldNum;
                m_StartChange = true;
                // The coin effect and the floating text show at most once per request, because the
                // flag is cleared here.
                if (m_IsNeedAddCoinAnim == true)
                {
                    m_IsNeedAddCoinAnim = false;
                        // 金币特效
                        AddCoinAnim.F_StartPlay();
                        EffPreAlpha.Reset();
                        EffPreAlpha.enabled = true;
                        if (m_ChangeGoldNum - (int)m_ChangeGoldNum > 0)
                        {
                            MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n2");
                        }
                        else
                        {
                            MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n0");
                        }
                        GoleNumFather.SetActive(true);
                }
            }
            else
            {
                // A drop jumps straight to the lower value when nothing is counting; during a
                // running count it counts down instead, with a negative speed.
                m_NewGoldAddNum = false;
                m_GoldChangeSpeed = -1 * ChangeGoldSpeedByValue(m_ChangeGoldNum);
                if (m_StartChange == false)
                {

                    m_GoldNum = m_newGoldNum;
                    ShowGoldChange();

                }
                else
                {
                    m_ChangeingGold = m_GoldNum;
                    m_StartChange = true;
                }
            }
        }
    }

    // 根据不同金币总数确定跳币的速度
    long ChangeGoldSpeedByValue(long ChangeNum)
    {
        // Returns the absolute change divided by a duration chosen from V_LastWin rather than from
        // ChangeNum: at least 5 bets uses V_MidWinTime (3 s when 0), more than 1 and under 5 bets
        // uses V_SmallWinTime (2 s when 0), and anything else uses V_TinyWinTime (1 s when 0).
        long Num = 0;
        long CountTime = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        // For example, with a 100 bet, a 700 last win and V_MidWinTime at 0, a 600 change gives
        // 600 / 3 = 200 coins per second.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f <= ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime != 0)
            {
                CountTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
            }
            else
            {
                CountTime = 3;
            }
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f > ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime != 0)
            {
                CountTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
            }
            else
            {
                CountTime = 2;
            }
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime != 0)
            {
                CountTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
            }
            else
            {
                CountTime = 1;
            }
        }
        // A zero change returns 0; Update's minimum step of 1 still moves the count.
        if (ChangeNum != 0 && CountTime != 0)
        {
            Num = ChangeNum / CountTime;
        }
        return Num;
    }

    /// <summary>
    /// A finer six-tier version used for the win label: at least 7.5, 5, 2.5, 1 or 0.5 bets, or
    /// below, each tier using its own win time, with 3, 3, 2, 2, 1 or 1 s when that time is 0.
    /// </summary>
    long ChangeGoldSpeedByValueFloat(long ChangeNum)
    {
        long Num = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        // For example, with a 100 bet and a 300 last win, the 2.5-bet tier applies; with
        // V_SmallWinTime at 0, a 300 count runs at 150 per second.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 7.5f <= ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime != 0)
            {
                Num = ChangeNum / ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
            }
            else
            {
                Num = ChangeNum / 3;
            }
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f <= ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime != 0)
            {
                Num = ChangeNum / ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime;
            }
            else
            {
                Num = ChangeNum / 3;
            }
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 2.5f <= ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime != 0)
            {
                Num = ChangeNum / ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
            }
            else
            {
                Num = ChangeNum / 2;
            }
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1f <= ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime != 0)
            {
                Num = ChangeNum / ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime;
            }
            else
            {
                Num = ChangeNum / 2;
            }
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 0.5f <= ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime != 0)
            {
                Num = ChangeNum / ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
            }
            else
            {
                Num = ChangeNum;
            }
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime != 0)
            {
                Num = ChangeNum / ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime;
            }
            else
            {
                Num = ChangeNum;
            }
        }
        return Num;
    }

    /// <summary>
    /// Returns half the absolute amount, so a count at this speed takes about 2 s whatever its
    /// size; for example, 50,000 gives 25,000 per second.
    /// </summary>
    long ChangeGoldSpeedByValueFloat2(long ChangeNum)
    {
        long Num = 0;
        if (ChangeNum < 0)
        {
            ChangeNum = -ChangeNum;
        }

        Num = ChangeNum / 2;

        return Num;
    }

    void ShowAllInfo(bool isLvUp = false)
    {
        // A level-up refresh keeps the coin label as it is so a running count is not overwritten.
        if (isLvUp == false)
        {
            m_GoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
            if (m_GoldNum < 0)
            {
                GoldNum.text = "$0";
            }
            else
            {
                GoldNum.text = "$" + m_GoldNum.ToString("n0");
            }
        }

        // Bets with a fractional part show two decimals and whole bets none; for example, 12.5
        // shows "12.50" and 100 shows "100".
        float tempFloat = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        if (tempFloat > 0)
        {
            TotalBet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
        }
        else
        {
            TotalBet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
        }
        tempFloat = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        if (tempFloat > 0)
        {
            Bet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
        }
        else
        {
            Bet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
        }

        // The win label is always redrawn here; a level-up refresh stops after this and skips the
        // collect-wild pass.
        ShowWinNum();
        if (isLvUp == true)
        {
            return;
        }
        // 金币打钱相关
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectWildTwo") || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("OnlyWildTwo"))
        {
            // For each collect-wild slot, a lock only stays valid at the bet it was earned with: a
            // different current bet removes the lock and its bar effects and sets the slot's
            // remaining value to "0".
            for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet.Length; i++)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost != long.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i]))
                {
                    GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().DestoryLockBigWild(i);
                    if (GameObject.Find("CollectWildTwoBar"))
                    {
                        GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, false);

                        // 删除两枚点点
                        GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartTwoDianEff(i * 2, false);
                        GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartTwoDianEff(i * 2 + 1, false);
                    }
                    if (GameObject.Find("OnlyWildTwoBar"))
                    {
                        GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, false);
                    }
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = "0";
                    }
                }
                else
                {
                    // At the matching bet, the slot's remaining value is restored from the saved
                    // copy; any value other than "2" recreates the lock, and "2" replays the bar
                    // effect and its two dots, which sit at indices i*2 and i*2+1.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemainingOld[i];
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] != "2")
                        {
                            SlotsRewardMgr.CreateLockBigWild(i);
                        }
                        else
                        {
                            if (GameObject.Find("OnlyWildTwoBar"))
                            {
                                GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, true);
                            }
                            if (GameObject.Find("CollectWildTwoBar"))
                            {
                                // 第一次的金条特效增强
								GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, true);
								
                                // 两枚点点
                                GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartTwoDianEff(i * 2, true);
                                GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartTwoDianEff(i * 2 + 1, true);
                            }


                        }
                    }
                    else
                    {
                        // With no remaining-value array, only the first dot of a slot whose
                        // CollectWildPos is not "0" is lit.
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildPos[i] != "0")
                        {
                            // 已经超级了

                            if (GameObject.Find("CollectWildTwoBar"))
                            {
                                GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartTwoDianEff(i * 2, true);
                            }
                        }
                    }


                }

            }
        }

    }

    void ShowAllInfo2()
    {
        // The displayed total starts 999 below the stored one, with the target equal to it, so a
        // later StartGoldChange(0) counts the 999 up.
        m_GoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - 999;
        m_newGoldNum = m_GoldNum;
        if (m_GoldNum < 0)
        {
            GoldNum.text = "$0";
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }

        float tempFloat = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        if (tempFloat > 0)
        {
            TotalBet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
        }
        else
        {
            TotalBet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
        }
        tempFloat = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
        if (tempFloat > 0)
        {
            Bet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
        }
        else
        {
            Bet.text = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
        }

        ShowWinNum();

        // 金币打钱相关
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectWildTwo") || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("OnlyWildTwo"))
        {
            for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet.Length; i++)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost != long.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i]))
                {
                    GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().DestoryLockBigWild(i);
                    if (GameObject.Find("CollectWildTwoBar"))
                    {
                        GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, false);
                    }
                    if (GameObject.Find("OnlyWildTwoBar"))
                    {
                        GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, false);
                    }
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = "0";
                    }
                }
                else
                {
                    // Same bet check as ShowAllInfo, except that a slot in state "2" has its bar
                    // effects cleared instead of replayed.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemainingOld[i];
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] != "2")
                        {
                            SlotsRewardMgr.CreateLockBigWild(i);
                        }
                        else
                        {
                            // 删除之前的动画
                            if (GameObject.Find("CollectWildTwoBar"))
                            {
                                GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, false);
                            }
                            if (GameObject.Find("OnlyWildTwoBar"))
                            {
                                GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, false);
                            }


                        }
                    }
                }

            }
        }

    }

    // 开始购买金币
    void OnClickBuy()
    {
        // An open info notice is destroyed on the first buy, bet or spin tap, so it only appears
        // until the player acts.
        if (InfoNotice)
        {
			if(InfoNotice.gameObject.activeSelf)
			{
				Destroy(InfoNotice.gameObject);
			}
        }
        ViewBase.m_ControlMgr.m_PhoneHelper.F_GooglePlayPay(3);
    }

    // 开始每日挑战
    void OnClickMission()
    {
        // The daily-tasks alert only opens when at least one task exists.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Count != 0)
        {
            // 每日多任务
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, string.Empty, null, string.Empty, false);
        }
    }
    // 开始设置
    void OnClickSetting()
    {
        // Opens the settings alert and logs the tap for analytics.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SettingGame, string.Empty, null, string.Empty, false);
        ViewBase.m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T06", "01");
    }


    // 金币币值减少
    void OnClickMinus()
    {
        // Lowers the bet one step while no spin is in progress; the click sound is chosen first,
        // so PlayChangeBet sees the bet as it was before F_SetSlotsMult runs.
        if (InfoNotice)
        {
			if(InfoNotice.gameObject.activeSelf)
			{
				Destroy(InfoNotice.gameObject);
			}
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipScr.OnMinusOK();
        }
        if (m_isSpinRoll == false)
        {
            PlayChangeBet(false);
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(false);
        }
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_minus_bet", "CLICK", "UI", 1);
        // The title and button checks run even when the bet did not change, so the controls always
        // match the bet label.
        CheckMaxBetTitle();
        CheckMaxBetBG();
        CheckMinBetTitle();
    }

    //  金币币值增加
    void OnClickAdd()
    {
        // Raises the bet one step, with the same order and guards as OnClickMinus.
        if (InfoNotice)
        {
			if(InfoNotice.gameObject.activeSelf)
			{
				Destroy(InfoNotice.gameObject);
			}
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            NoviceTipScr.OnAddOK();
        }
        if (m_isSpinRoll == false)
        {
            PlayChangeBet(true);
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(true);
        }
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_add_bet", "CLICK", "UI", 1);

        CheckMaxBetTitle();
        CheckMaxBetBG();
        CheckMinBetTitle();
    }
    // 金币MAX值
    void OnClickMaxBet()
    {
        // Jumps to the max bet while no spin is in progress; the plus sound is played when the bet
        // is not already at the max.
        if (m_isSpinRoll == false)
        {
            PlayChangeBet(true);
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_SetMaxBet();
        }
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_Max_bet", "CLICK", "UI", 1);

        CheckMaxBetTitle();
        CheckMinBetTitle();
    }

    // 金币MAX值长按检测
    void OnReleaseMaxBet()
    {

        // Press and release handlers that only swap button sprites; the bet itself changes in the
        // click handlers.
        MaxBetBG.spriteName = m_CanMaxBet;
    }

    void OnPressMaxBet()
    {
        MaxBetBG.spriteName = m_NotMaxBet;
    }
    // 鼠标放下
    void OnReleaseAdd()
    {
        AddBG.spriteName = m_CanAdd;
    }
    // 鼠标按下
    void OnPressAdd()
    {
        AddBG.spriteName = PressAdd;
    }
    // 鼠标放下
    void OnReleaseMinus()
    {
        MinBG.spriteName = m_CanMin;
    }
    // 鼠标按下
    void OnPressMinus()
    {
        MinBG.spriteName = PressMin;
    }
    // 检测Max按键是否点亮
    void CheckMaxBetBG()
    {
    }
    #endregion
    #region Other OnClick
    // 快速加速的样式
    void OnClickFast()
    {
        // Flips fast mode and announces it to other listeners as FastMode "1" or "0".
        m_ClickFast = !m_ClickFast;

        if (m_ClickFast == true)
        {
            FastClick.enabled = true;
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, "1", null);
        }
        else
        {
            FastClick.enabled = false;
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, "0", null);
        }
        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_fast", "CLICK", "UI", 1);
    }

    void CheckMaxBetTitle()
    {
        // The check compares label text, so it only matches when both sides use the same "n0"
        // format; for example, a 5,000 max bet matches a label reading "5,000".
        if (Bet.text == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0"))
        {
            BetTitle.text = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60060);//"MAX";
            MaxClick.enabled = true;
            AddBG.spriteName = m_NotAdd;
            AddBox.enabled = false;
            MaxBetEff.SetActive(true);
        }
        else
        {
            BetTitle.text = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60059);//"BET";
            // While auto spin runs, the add button and max highlight are left disabled even below
            // the max.
            if (!m_IfAutoSpinGoing)
            {
                MaxClick.enabled = false;
                AddBG.spriteName = m_CanAdd;
                AddBox.enabled = true;
            }
            MaxBetEff.SetActive(false);
        }


    }

    void CheckMinBetTitle()
    {
        // Same text comparison against the min bet; at the min, the minus button is disabled.
        if (Bet.text == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_MinBet.ToString("n0"))
        {
            MinBG.spriteName = m_NotMin;
            MinBox.enabled = false;
        }
        else
        {
            if (!m_IfAutoSpinGoing)
            {
                MinBG.spriteName = m_CanMin;
                MinBox.enabled = true;
            }
        }
    }

    // 点击开始
    public void OnClickSpin()
    {
        // The press only marks that holding has begun; Update's long-press timer or the release
        // handler decides whether it becomes a spin, a stop or an auto run.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.ScenceType == "2")
        {
            SpinSprite.SetActive(true);
        }

        if (SpinBoxCanSpin == false)
        {
            return;
        }
        if (m_StartNotClickSpin == true)
        {
            m_StartNotClickSpin = false;
        }
        if (InfoNotice)
        {
			if(InfoNotice.gameObject.activeSelf)
			{
				Destroy(InfoNotice.gameObject);
			}
        }
        m_IfStartPressSpin = true;
    }

    // 点击开始长按释放
    public void OnClickedSpinRelease()
    {
        // Releasing before the long-press threshold resets the hold timer and handles the press as
        // a short tap; after a long press, OnClickSpinRelease has already cleared the press state.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.ScenceType == "2")
        {
            SpinSprite.SetActive(false);
        }
        if (SpinBoxCanSpin == false)
        {
            return;
        }
        if (m_IfAutoSpin == false)
        {
            m_StartPressSpinTimeGo = 0;
            OnClickSpinRelease();
        }
    }

    /// <summary>
    /// Stops a running auto loop so that the spin in progress finishes as the last one.
    /// </summary>
    void StopAutoSpinOutSide()
    {
        if (m_IfAutoSpinGoing == true)
        {
            StopAutoSpin();
        }
    }

	/// <summary>
	/// Reapplies collect-wild effects at reel end: every slot in state "2" takes the current bet as
	/// its lock bet and lights its bar effect.
	/// </summary>
	void PlayStartChWildEff(){
		
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("OnlyWildTwo"))
		{
			if (GameObject.Find("OnlyWildTwoBar"))
			{
				OnlyWildTwoBar = GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>();
			}
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
			{
				// Walks five slots, so CollectRemaining and CollectWildBet need at least five
				// entries here.
				for (int i = 0; i < 5; i++)
				{
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "2"){
						
						if (OnlyWildTwoBar != null)
						{   
							ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
							OnlyWildTwoBar.StartEff(i, true);
						}
					}
				}
			}
			// A pending shared multiplier is drawn at each listed position once, then reset to 1
			// and null so it is not drawn again.
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMult != 1)
			{
				for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMultPos.Length;i++ )
				{
					OnlyWildTwoBar.CreatMult(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMult,ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMultPos[i]);
				}
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMult = 1;
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMultPos = null;
			}
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectWildTwo"))
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
			{
                if (GameObject.Find("CollectWildTwoBar"))
                {
                    CollectWildTwoBarObj = GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>();
                }
				for (int i = 0; i < 5; i++)
				{
					if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "2"){
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();  						
						CollectWildTwoBarObj.StartEff(i, true);
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Runs at every spin start: it clears per-spin mission data, then settles each collect-wild
	/// slot for the coming spin by its remaining value.
	/// </summary>
	void CollectClean()
{
    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RagingBuffaloData = null;
    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.StopIconLableDic.Clear();
    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectWildTwo") && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
    {
        if (GameObject.Find("CollectWildTwoBar"))
        {
            CollectWildTwoBarObj = GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>();
        }

        for (int i = 0; i < 5; i++)
        {
            CollectWildTwoBarObj.StartEff(i, false);
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "0")
            {
                // A slot at "0" loses its lock and has its lock bet reset to "0"; its first dot is
                // only hidden when the second one was still visible.
                if (CollectWildTwoBarObj.SpriteCollects[i * 2 + 1].activeSelf)
                {
                    CollectWildTwoBarObj.SpriteCollects[i * 2].SetActive(false);
                }
                CollectWildTwoBarObj.SpriteCollects[i * 2 + 1].SetActive(false);
                SlotsRewardMgr.DestoryLockBigWild(i);
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = "0";
            }
            else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "2")
            {

                // A slot at "2" takes the current bet as its lock bet and gets its lock back.
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();

                SlotsRewardMgr.CreateLockBigWild(i);
            }

        }
    }
    // The OnlyWildTwo bar gets the same settling as CollectWildTwo but has no dots to clear.
    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("OnlyWildTwo") && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
    {
        if (GameObject.Find("OnlyWildTwoBar"))
        {
            OnlyWildTwoBar = GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>();
        }
        for (int i = 0; i < 5; i++)
        {

            if (OnlyWildTwoBar != null)
            {
                OnlyWildTwoBar.StartEff(i, false);
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "0")
            {
                SlotsRewardMgr.DestoryLockBigWild(i);
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = "0";
            }
            else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "2")
            {

                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
				SlotsRewardMgr.CreateLockBigWild(i);
            }

        }
    }
}
	/// <summary>
	/// Decides what a completed press does, in order: a free spin or respin in progress, a running
	/// auto loop, a long press, a stop request, or else a normal spin. It does nothing unless
	/// OnClickSpin marked a press first, and it always clears the press state at the end.
	/// </summary>
	public void OnClickSpinRelease()
    {
        if (m_IfStartPressSpin == true)
        {
            // 转号转动
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 ||
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin ||
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1)
            {
                // In a bonus round, a press during spinning sends SpinStop and locks the button
                // until the next spin.
                if (m_CanStop == true)
                {
                    SpinBoxCanSpin = false;
                    m_CanStop = false;
                    SpinBox2.enabled = false;
                    SpinBox3.enabled = true;
                    SpinBG.spriteName = m_NotSpin;
                    SpinObj.SetActive(true);
                    StopObj.SetActive(false);
                    AutoObj.SetActive(false);
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop, null, null);
                }
                else if (SpinBG.spriteName == m_CanAutoSpin)
                {
                    // A press on the auto sprite during a bonus round ends the auto loop after the
                    // current round.
                    if (m_IfAutoSpinGoing == true)
                    {
                        m_IfAutoSpinGoing = false;
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
                        AutoLastTime();
                    }
                }
                else
                {
                    // A free-spin tap sends FreeSpinClickSpin for gold rewards or in the tutorial,
                    // and the tutorial path sends it in every case.
                    if (m_IfFreeSpinClickSpin == true)
                    {
                        m_IfFreeSpinClickSpin = false;
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward 
                            || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward
                            || ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                        {
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin, null, null);
                        }
                    }

                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                    {
                        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin, null, null);
                    }
                }
            }
            // 自动转动停止
            else if (m_IfAutoSpinGoing == true)
            {
                StopAutoSpin();

                // The "stop" interstitial entry is removed before CallstopShow runs, so each entry
                // is shown only once.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains("stop"))
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove("stop");
                    ViewBase.m_ControlMgr.m_PhoneHelper.CallstopShow();
                }
            }
            else if (m_IfAutoSpin == true)
            {
                // In the tutorial a long press is handled as one normal spin; otherwise it starts
                // a 9999-spin auto run, plays its sound and disables the menu buttons.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                {
                    ShortPressSpin();
                    HideAutoSpin();
                }
                else
                {
                    OnClick9999();

                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AutoSpinAudioEff, false);
                    }
                    ChangeBtnWithoutSpin(false);
                }
            }
            else if (m_CanStop == true)
            {
                // A press while the reels turn sends SpinStop and locks the spin button.
                SpinBoxCanSpin = false;
                m_CanStop = false;
                SpinBox2.enabled = false;
                SpinBox3.enabled = true;
                SpinBG.spriteName = m_NotSpin;
                SpinObj.SetActive(true);
                StopObj.SetActive(false);
                AutoObj.SetActive(false);
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop, null, null);
            }
            else
            {
                ShortPressSpin();
                HideAutoSpin();
                
            }
            // Clearing these also stops Update's long-press timer and hides the glow.
            m_IfStartPressSpin = false;
            AutoSpinEff.SetActive(false);
            m_IfAutoSpin = false;
        }
    }

    /// <summary>
    /// Starts a normal spin only when no bonus round is active and no auto run, long press or stop
    /// is pending.
    /// </summary>
    void OnClickSpinRelease2()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1)
        {
        }
        else if (m_IfAutoSpinGoing == false && m_IfAutoSpin == false && m_CanStop == false)
        {
            ShortPressSpin();
            HideAutoSpin();
        }
    }

    /// <summary>
    /// Unlike StopAutoSpin, this clears both last-spin flags and restores the controls at once,
    /// because no spin is under way.
    /// </summary>
    void MoneyNotEnoughInAutoSpin()
    {
        m_IfAutoSpinGoing = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        m_IfAutoSpinLastTime = false;
        m_IfAutoSpinLastTimeEnd = false;
        ChangeStopAutoSpinState();
    }

    /// <summary>
    /// Lets the spin already under way finish: the last-spin flag makes SpinEndShowWinRule2 use a
    /// zero wait, and Update then calls ChangeStopAutoSpinState.
    /// </summary>
    public void StopAutoSpin()
    {
        m_IfAutoSpinGoing = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        m_IfAutoSpinLastTime = true;
        AutoLastTime();
    }

    // 短按开始
    void ShortPressSpin()
    {
        // Starts a paid spin. It does nothing while m_isSpinRoll is true, which blocks double
        // starts. It settles the coin display, deducts the bet outside the tutorial, flags low
        // money and broadcasts StartSpin before starting the reels.
        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }

        if (m_isSpinRoll == false)
        {
            Debug.Log("EM_GAMEEVENT.CanSpinSpin");
            // Stopping is only offered on manual spins outside the tutorial, not during auto runs.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
                {
                    m_CanStop = false;
                }
                else
                {
                    m_CanStop = true;
                }
            }
            else
            {
                m_CanStop = false;
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
            {
                    NoviceTipScr.OnSpin();
                    m_ifNoviceTips = true;
                m_noviceTipsStart = true;
            }
            m_ifNoviceTips2 = true;
			m_isSpinRoll = true;
            
            // During auto runs the auto icon stays in place, so the button state is not reset
            // here.
            if (!m_IfAutoSpinGoing && !m_IfAutoSpinLastTime)
            {
                ChangeBtnState();
            }
            // Any running coin count is ended at its target before the bet is deducted.
            m_NewGoldAddNum = false;
            m_GoldNum = m_newGoldNum;
            m_StartChange = false;
            ShowGoldChange();
				
				// The bet is taken from the stored total only outside the tutorial.
				if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
				{
					ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
				}
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                m_ifSpining = true;
            }
            // 金钱不够
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * testSpinS)
            {
                // The check runs after the deduction, so with testSpinS at 1, a bet of 100 and 50
                // coins left afterwards, V_MoneyNotEnough is set; the StartSpin case then skips
                // the spin audio.
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
            }
            else
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
            }
            // StartSpin is broadcast before the reels start, so the StartSpin case, registered for
            // this same object in Start, has reset per-round flags before the panels move.
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin, null, null);
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew", 1);
                }
            }
            // 新手炫境，返回主页
            if (m_SpinTimes >= 3)
            {
                // The tutorial counter restarts after three spins and the return-home prompt is
                // hidden.
                m_SpinTimes = 0;
                BackHomenObj.SetActive(false);
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
                {
                    m_SpinTimes++;
                }
            }
            // Resets the win pause to 8 s; SpinEnd sets the real length when the reels stop.
            StartSpin();
            if (PlayLine.text != "WIN")
            {
                PlayLine.text = "WIN";
            }

            m_DelayPause = false;
            m_DelayPause3 = false;
            m_DelayPauseGo = 0f;
            m_DelayPauseAll = 8f;
        }
    }

    public void StartSpin()
    {
        // Only one reel panel starts, picked by V_SlotPanel; with any other value no reels start,
        // but the win-line and reward managers still do.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FiveToThree)
        {
            Slots_5_3Pre.StartSpin();
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            Slots_5_4Pre.StartSpin();
        }
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
		{
			Slots_3_4_5Pre.StartSpin();
		}
		else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
		{
			Slots_3_3_3Pre.StartSpin();
		}
        SlotsWinLineMgr.StartSpin();
        SlotsRewardMgr.StartSpin();
		// All four sources go back to full volume, undoing any lowering from SpinSound messages in
		// the last round.
		if(m_SpinSource != null)
        {
			m_SpinSource.volume = 1;
        }
        if (m_FreeSpinSource != null)
        {
			m_FreeSpinSource.volume = 1;
        }
        if (m_BGSoundSource != null)
        {
			m_BGSoundSource.volume = 1;
        }
        if (m_BGFreeSource != null)
        {
			m_BGFreeSource.volume = 1;
        }
    }

    // 免费游戏开始展示转动
    void StartFreeSpin()
    {
        // Starts a free spin with no bet deduction and no m_isSpinRoll guard. Apart from that it
        // repeats ShortPressSpin's steps, except that stopping is offered outside the tutorial
        // even during auto runs.
        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }
        // 重置快速
        if (m_IfFreeSpinClickSpin == true)
        {
            m_IfFreeSpinClickSpin = false;
        }
        Debug.Log("EM_GAMEEVENT.CanSpinFree");
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
        {
            m_CanStop = true;
        }
        else
        {
            m_CanStop = false;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {

            NoviceTipScr.OnSpin();
            m_ifNoviceTips = true;
            m_noviceTipsStart = true;
        }
        m_ifNoviceTips2 = true;
        // Any running coin count is ended at its target so the spin starts from a settled total.
        m_NewGoldAddNum = false;
        m_StartChange = false;
        m_GoldNum = m_newGoldNum;
        ShowGoldChange();

        Debug.Log("StartSpin");
        // 金钱不够
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * testSpinS)
        {
            // The low-money flag is recomputed even though no bet is deducted, so the StartSpin
            // case can decide about audio.
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
        }
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin, null, null);
        // 新手教程
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew", 1);
            }
        }
        // 新手炫境，返回主页
        if (m_SpinTimes >= 3)
        {
            m_SpinTimes = 0;
            BackHomenObj.SetActive(false);
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
            {
                m_SpinTimes++;
            }
        }

        if (m_StartNotClickSpin == true)
        {
            m_StartNotClickSpin = false;
        }
        StartSpin();



        m_DelayPause = false;
        m_DelayPause3 = false;
        m_DelayPauseGo = 0f;
        m_DelayPauseAll = 8f;

        if (PlayLine.text != "WIN")
        {
            PlayLine.text = "WIN";
        }

        // Outside the tutorial this arms the 0.12 s result request in Update.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
        {
            m_ifSpining = true;
        }
    }

    /// <summary>
    /// Closes the auto-spin count panel.
    /// </summary>
    void HideAutoSpin()
    {
        AutoSpinPlane.SetActive(false);
    }

    // 转动之后的样式
    void ChangeBtnState()
    {
        // 按钮开关
        {
            // Every input follows m_isSpinRoll: it is usable when false and locked when true, and
            // SpinBox3 takes the opposite state from SpinBox2.
            SpinBoxCanSpin = !m_isSpinRoll;
            SpinBox2.enabled = !m_isSpinRoll;
            SpinBox3.enabled = m_isSpinRoll;
            MaxBetBox.enabled = !m_isSpinRoll;
            AddBox.enabled = !m_isSpinRoll;
            MinBox.enabled = !m_isSpinRoll;
            BuyFristBox.enabled = !m_isSpinRoll;
            BuyBox.enabled = !m_isSpinRoll;
            PigBox.enabled = !m_isSpinRoll;
            SettingBox.enabled = !m_isSpinRoll;
            MissionBox.enabled = !m_isSpinRoll;
        }
        // Menu-adjacent visuals such as the double button and buy highlight follow the same rule.
        SetDoubleGameBtn(m_isSpinRoll == false);
        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(m_isSpinRoll == false);
        }
        // Unlocking resets the spin and bet sprites and then lets the max and min checks disable
        // whichever bet button is already at its limit.
        if (m_isSpinRoll == false)
        {
            SpinBG.spriteName = m_CanSpin;
            SpinObj.SetActive(true);
            StopObj.SetActive(false);
            AutoObj.SetActive(false);
            GameViewObj.V_CanSyncSpinR = true;
            MaxBetBG.spriteName = m_CanMaxBet;
            AddBG.spriteName = m_CanAdd;
            MinBG.spriteName = m_CanMin;
            CheckMaxBetTitle();
            CheckMinBetTitle();
        }
        else
        {
            SpinBG.spriteName = m_NotSpin;
            SpinObj.SetActive(true);
            StopObj.SetActive(false);
            AutoObj.SetActive(false);
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
        // 新手炫境
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            // Tutorial missions with isNew 4 or 6 keep the bet controls locked whatever the spin
            // state.
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }
    // 关闭 转动按钮 变之后的样式
    public void ChangeBtnStateAfterPlayTable(bool CanUseState)
    {
        // Same locking rule as ChangeBtnState but only for the spin and bet controls, driven by
        // the given flag instead of m_isSpinRoll.
        SpinBoxCanSpin = CanUseState;
        SpinBox2.enabled = CanUseState;
        SpinBox3.enabled = !CanUseState;
        MaxBetBox.enabled = CanUseState;
        AddBox.enabled = CanUseState;
        MinBox.enabled = CanUseState;
        if (CanUseState == true)
        {
            MaxBetBG.spriteName = m_CanMaxBet;
            AddBG.spriteName = m_CanAdd;
            MinBG.spriteName = m_CanMin;
            CheckMaxBetTitle();
            CheckMinBetTitle();
        }
        else
        {
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
        // 新手炫境
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    // 关闭 转动按钮 变之后的样式
    public void ChangeBtnWithoutSpin(bool CanUseState)
    {
        // Switches only the menu buttons, the double button and the buy highlight, leaving the
        // spin and bet controls as they are.
        MissionBox.enabled = CanUseState;
        BuyFristBox.enabled = CanUseState;
        SettingBox.enabled = CanUseState;
        PigBox.enabled = CanUseState;
        BuyBox.enabled = CanUseState;
        SetDoubleGameBtn(CanUseState);

        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(CanUseState);
        }
    }

    // 赢得逻辑
    void WinNumChange()
    {

        // Starts counting the win label from 0 up to V_LastWin, but only for a positive result
        // that differs from what is shown.
        m_NewWinNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        if (m_NewWinNum > 0 && m_NewWinNum != m_winNum)
        {
            m_winNum = 0;
            m_ChangeWinNum = m_winNum;
            // The cast to int means results above 2,147,483,647 wrap before the speed is computed.
            m_WinChangeSpeed = ChangeGoldSpeedByValueFloat((int)m_NewWinNum);
            m_IsWinChange = true;
            // A double-coin result also plays its sound, if effects are on, and spawns the
            // double-prop effect.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_UseDoubleCoinResult > 0)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudioEff, false);
                }
                GameObject tempPropDoubleEff = Instantiate(PropDoubleEff) as GameObject;
                tempPropDoubleEff.transform.parent = PropDoubleFather.transform;
                tempPropDoubleEff.transform.localPosition = Vector3.zero;
                tempPropDoubleEff.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Multiply > 1)
            {
                Eff.SetActive(false);
                Eff.SetActive(true);
            }
        }
    }

    void WinNumChange2(long NewWinNum)
    {
        // Same restart from 0 as WinNumChange, for a given amount counted at the fixed 2 s speed.
        m_NewWinNum = NewWinNum;
        if (m_NewWinNum > 0 && m_NewWinNum != m_winNum)
        {
            m_winNum = 0;
            m_ChangeWinNum = m_winNum;
            m_WinChangeSpeed = ChangeGoldSpeedByValueFloat2((int)m_NewWinNum);
            m_IsWinChange = true;
        }

    }

    // 改变赢取上的数额
    void ShowWinNum()
    {
        // A positive value is written with separators and mirrored into the free-spin total; zero
        // or less plays the label's TweenAlpha instead of changing the text.
        if (m_winNum > 0)
        {
            WinNum.text = "$" + m_winNum.ToString("n0");
            if (ShowFreeSpin.m_isPanelShow)
            {
                ShowFreeSpin.FreeBonusAllLab.text = (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusOld + m_winNum).ToString("n0");
            }
            

        }
        else
        {
            WinNumClearLate();
        }
    }
    /// <summary>
    /// Plays the win label's TweenAlpha forward.
    /// </summary>
    void WinNumClearLate()
    {
        WinNum.GetComponent<TweenAlpha>().Play(true);
    }
    // 清除全部赢取数字
    void WinNumClear()
    {
        // Empties the win label and plays its TweenAlpha in reverse.
        WinNum.text = string.Empty;
        WinNum.GetComponent<TweenAlpha>().Play(false);
    }
    // 结束转动
    void OnChangeEnd()
    {
        // Stops the win count where it is, without snapping it to the target.
        m_IsWinChange = false;
    }

    /// <summary>
    /// Switches the spin loop to "RespinNewBg" when the pack has it; the old source is stopped and
    /// dropped so PlaySpinEff creates a new one, and PlaySpinEff runs even when the clip is
    /// missing.
    /// </summary>
    void ChangeReSpinSound()
    {
        if (m_SpinAudio == null)
        {
            return;
        }
        if (m_SpinAudio.name != "RespinNewBg")
        {
            string missionName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinNewBg"))
            {
                if (m_SpinSource != null)
                {
                    m_SpinSource.Stop();
                }
                m_SpinAudio = null;
                m_SpinSource = null;
                m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinNewBg");
            }
            PlaySpinEff();
        }
    }

    /// <summary>
    /// Reverts to "SpcSpeedUp" while respins remain, otherwise to "Spin"; it only swaps the clip,
    /// and the next PlaySpinEff starts it.
    /// </summary>
    void ChangeSpinSound()
    {
        if (m_SpinAudio == null)
        {
            return;
        }
        if (m_SpinAudio.name != "Spin")
        {
            if (m_SpinSource != null)
            {
                m_SpinSource.Stop();
            }
            m_SpinAudio = null;
            m_SpinSource = null;
            string missionName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
            {
                m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcSpeedUp");
            }
            else
            {
                m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "Spin");
            }

        }
    }

    public void InitScenceSpinEff()
    {
        // 加减号音效
        m_PlusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickPlus");
        // UI click clips come from shared resources, while the spin, free-spin and background
        // clips come from the current mission's resource pack.
        m_MinusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickMinus");
        // 旋转音效
        string missionName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
        {
            m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpcSpeedUp");
        }
        else
        {
            m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "Spin");
        }
        // 免费游戏旋转音效
        m_FreeSpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "FreeSpin");
        // Background clips are only looked up when the mission names one; otherwise they stay
        // null.
        string name = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound;
        if (name != string.Empty)
        {
            m_BGSoundAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, name);
        }
        // 背景音乐
        name = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound;
        if (name != string.Empty)
        {
            m_BGFreeAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, name);
        }
    }

    /// <summary>
    /// Starts background music on entry: during free spins outside the tutorial it swaps the base
    /// track for the free-spin track, and otherwise it starts the base track if one is set. It does
    /// nothing when sound effects are off or turntable free spins are running.
    /// </summary>
    void PlayBGMusicWhenEnterGame()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin == true)
        {
            // 新功能转盘免费游戏额外放音乐
            return;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if ((ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                        {
                            if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio) && m_BGSoundSource != null)
                            {
                                m_BGSoundSource.Stop();
                            }
                        }

                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                        {
                            m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
                        }
                    }
            }
            else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
            {
                if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                {
                    m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                }
            }
        }
    }
    /// <summary>
    /// Chooses which loops run for the current state, only when sound effects are on. Free spins
    /// outside the tutorial use the free-spin background and either the free-spin or the spin loop.
    /// Normal play uses the base background, plus the spin loop when V_BGAndSpinMusic is set, or
    /// the spin loop alone. A cached source is resumed with Play; otherwise a new one is created.
    /// </summary>
    void PlaySpinEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Each branch checks whether its clip is already playing before starting it, so
            // repeated calls do not stack sources.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
                    {
                        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio) && m_BGSoundSource != null)
                        {
                            m_BGSoundSource.Stop();
                        }
                    }
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                    {
                        m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
                    }
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty)
                    {
                        if (m_FreeSpinAudio)
                        {
                            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
                            {
                                StopSpinEff();
                                if (m_FreeSpinSource == null)
                                {
                                    m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
                                }
                                else
                                {
                                    m_FreeSpinSource.Play();
                                }
                            }
                        }
                        else
                        {
                            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                            {
                                StopFreeSpinBGEff();
                                if (m_SpinSource == null)
                                {
                                    m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                                }
                                else
                                {
                                    m_SpinSource.Play();
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (m_FreeSpinAudio)
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
                        {
                            StopSpinEff();
                            if (m_FreeSpinSource == null)
                            {
                                m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
                            }
                            else
                            {
                                m_FreeSpinSource.Play();
                            }
                        }
                    }
                    else
                    {
                        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                        {
                            StopFreeSpinBGEff();
                            if (m_SpinSource == null)
                            {
                                m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                            }
                            else
                            {
                                m_SpinSource.Play();
                            }
                        }
                    }
                }

            }
            else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
            {
                // With a base background configured, the spin loop is only added when
                // V_BGAndSpinMusic is set.
                if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
                {
                    m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
                }
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty)
                {
                    if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                    {
                        StopFreeSpinBGEff();
                        if (m_SpinSource == null)
                        {
                            m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                        }
                        else
                        {
                            m_SpinSource.Play();
                        }
                    }
                }
            }
            else
            {
                // Missions without a background track only get the spin loop, after any free-spin
                // background has been stopped.
                if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
                {
                    StopFreeSpinBGEff();
                    if (m_SpinSource == null)
                    {
                        m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
                    }
                    else
                    {
                        m_SpinSource.Play();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Stops the spin and free-spin loops but keeps their sources, so PlaySpinEff can restart them
    /// with Play.
    /// </summary>
    void StopSpinEff()
    {
        if (m_FreeSpinSource != null)
        {
            m_FreeSpinSource.Stop();
        }
        if (m_SpinSource != null)
        {
            m_SpinSource.Stop();
        }
    }
    /// <summary>
    /// Pauses the spin loop only when it is currently playing.
    /// </summary>
    void PauseSpinEff()
    {
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio) && m_SpinSource != null)
        {
            m_SpinSource.Pause();
        }

    }
    // 点击加币值的时候
    void PlayChangeBet(bool isAddBet)
    {
        // At the max bet the add button plays the minus sound, and at the min bet the minus button
        // plays the plus sound, so a tap at the limit sounds different.
        float still = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UseBet;

        if (isAddBet)
        {
            if (still == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
            }
            else
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
            }
        }
        else
        {
            if (still == ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_MinBet)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
            }
            else
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
            }
        }
    }
    /// <summary>
    /// The free-spin background is only stopped once no free spins remain.
    /// </summary>
    void StopFreeSpinBGEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
            {
                if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
                {
                    m_BGFreeSource.Stop();
                }
            }
        }
    }
    #endregion
    // 自动转动页面的
    #region Auto Spin here
    void OnPress100()
    {
        Auto100Pic.enabled = true;
    }
    void OnRelease100()
    {
        Auto100Pic.enabled = false;
    }

    /// <summary>
    /// Each count button starts an auto run of that many spins; the press and release handlers only
    /// toggle its highlight.
    /// </summary>
    void OnClick100()
    {
        StartAutoSpin(100);
    }
    void OnClickDouble()
    {
        // Finishes the win count and resyncs the coin label to the stored total before the double
        // game opens.
        m_winNum = m_NewWinNum;
        if (m_IsWinChange)
        {
            m_IsWinChange = false;
        }
        ShowWinNum();
        m_NewGoldAddNum = false;
        m_StartChange = false;
        m_newGoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        m_GoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        ShowGoldChange();
        // The amount at stake is the last win; the alert calls EndDoubleGame on this object when
        // it closes.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        BtnDouble.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DoubleGame, string.Empty, this.gameObject, "EndDoubleGame", false);
    }

    void EndDoubleGame()
    {
        // A forgone double game changes nothing.
        if (ViewBase.m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.forgo)
        {
            return;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue > 0)
        {
            // On a double-game win, the display starts at the stored total minus the last win, the
            // stored total changes by the doubled value minus the last win, and the doubled value
            // is counted up. For example, with 10,000 stored including a 500 win and a doubled
            // value of 1,000, the display goes from 9,500 to 10,500.
            m_newGoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            m_GoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            ShowGoldChange();
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue - ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue.ToString(), "false");
        }
        else
        {
            // On a loss, the win is cleared and both the display and the stored total drop by the
            // last win, for example from 10,000 to 9,500.
            m_winNum = 0;
            ShowWinNum();
            m_newGoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            m_GoldNum = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
            ShowGoldChange();
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
        }
    }
    void OnPress50()
    {
        Auto50Pic.enabled = true;
    }
    void OnRelease50()
    {
        Auto50Pic.enabled = false;
    }

    void OnClick50()
    {
        StartAutoSpin(50);
    }

    void OnPress500()
    {
        Auto500Pic.enabled = true;
    }
    void OnRelease500()
    {
        Auto500Pic.enabled = false;
    }

    void OnClick500()
    {
        StartAutoSpin(500);
    }

    void OnPress10()
    {
        Auto10Pic.enabled = true;
    }
    void OnRelease10()
    {
        Auto10Pic.enabled = false;
    }

    void OnClick10()
    {
        StartAutoSpin(10);
    }

    void OnPress5()
    {
        Auto5Pic.enabled = true;
    }
    void OnRelease5()
    {
        Auto5Pic.enabled = false;
    }

    void OnClick1000()
    {
        StartAutoSpin(1000);
    }

    void OnClick9999()
    {
        StartAutoSpin(9999);
    }

    /// <summary>
    /// Sets the counter, switches the bar to auto mode and spends one count on the first spin
    /// straight away; for example, 10 leaves 9 after the first spin.
    /// </summary>
    void StartAutoSpin(int SpinNum)
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = SpinNum;
        HideAutoSpin();
        ChangeStartAutoSpinState();
        m_IfAutoSpinGoing = true;
        ShowAutoLab();


        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
        ShortPressSpin();
    }

    /// <summary>
    /// Clears the auto counter label's text.
    /// </summary>
    void ShowAutoLab()
    {
        AutoSpinNum.text = string.Empty;
    }

    // 改变自动转动开始的状态
    void ChangeStartAutoSpinState()
    {
        // 画面初始化
        ShowAutoLab();
        // Auto mode locks the bet and menu buttons and shows the auto icon, while the spin button
        // stays tappable so it can end the run.
        AutoSpinNum.enabled = true;
        SpinBoxCanSpin = true;
        SpinBox3.enabled = false;
        SettingBox.enabled = false;
        MaxBetBox.enabled = false;
        MissionBox.enabled = false;
        AddBox.enabled = false;
        MinBox.enabled = false;
        PigBox.enabled = false;
        BuyFristBox.enabled = false;
        BuyBox.enabled = false;
        SetDoubleGameBtn(false);
        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(false);
        }

        SpinBG.spriteName = m_CanAutoSpin;
        SpinObj.SetActive(false);
        StopObj.SetActive(false);
        AutoObj.SetActive(true);
        AddBG.spriteName = m_NotAdd;
        MinBG.spriteName = m_NotMin;
    }

    // 改变自动转动开始的状态
    void AutoLastTime()
    {

        // Locks the spin button on the auto sprite while the last auto spin finishes.
        SpinBoxCanSpin = false;
        SpinBox2.enabled = false;
        SpinBox3.enabled = true;
        SpinBG.spriteName = m_NotAutoSpin;
        SpinObj.SetActive(false);
        StopObj.SetActive(false);
        AutoObj.SetActive(true);
    }

    void ChangeStopAutoSpinState()
    {
        // Ends auto mode: the counter is zeroed and hidden, every control is unlocked, and the max
        // and min checks then disable any bet button already at its limit.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
        AutoSpinNum.enabled = false;
        SpinBoxCanSpin = true;
        SpinBox2.enabled = true;
        SpinBox3.enabled = false;
        SettingBox.enabled = true;
        MaxBetBox.enabled = true;
        MissionBox.enabled = true;
        AddBox.enabled = true;
        MinBox.enabled = true;
        PigBox.enabled = true;
        BuyFristBox.enabled = true;
        BuyBox.enabled = true;
        SetDoubleGameBtn(true);
        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(true);
        }
        SpinObj.SetActive(true);
        StopObj.SetActive(false);
        AutoObj.SetActive(false);
        SpinBG.spriteName = m_CanSpin;
        GameViewObj.V_CanSyncSpinR = true;
        MaxBetBG.spriteName = m_CanMaxBet;
        AddBG.spriteName = m_CanAdd;
        MinBG.spriteName = m_CanMin;
        CheckMaxBetTitle();
        CheckMinBetTitle();
        // 新手炫境
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
        {
            // Tutorial missions with isNew 4 or 6 keep the bet controls locked after auto mode
            // ends.
            MaxBetBox.enabled = false;
            AddBox.enabled = false;
            MinBox.enabled = false;
            AddBG.spriteName = m_NotAdd;
            MinBG.spriteName = m_NotMin;
        }
    }

    void StartNextAutoSpin()
    {
        ShowAutoLab();

        // One count is spent per spin; when it reaches 0, StopAutoSpin marks this spin as the
        // last, and it still starts below. For example, StartAutoSpin(10) gives exactly 10 spins.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum == 0)
        {
            StopAutoSpin();
        }

        ShortPressSpin();
    }
    #endregion
}
