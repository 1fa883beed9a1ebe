/*
 * Shows and times the reward animations drawn over the slot grid: wilds that appear, get locked,
 * spin, are shot in, or stand in a column, plus several bonus overlays and the swap between the
 * free-spin and normal backgrounds. Start registers for game events, and HandleEventMsg reacts to
 * them. Update advances several sequences driven by flags and frame timers, and Invoke runs some
 * delayed steps. Public F_ methods take a callback object and a method name, and SendMessage
 * delivers that name when the sequence ends. The circle-wild, change-wild and stand-wild sequences
 * share one callback pair, so starting one replaces the callback another still has pending. Every
 * spawned object is parented to this transform and kept in a list or dictionary, so StartSpin and
 * the event handlers can destroy it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements EventHandler so HandleEventMsg receives the six events registered in Start; private
/// End* and *End methods have no caller in this class and can be reached by name through
/// SendMessage on this GameObject.
/// </summary>
public class SlotsRewardMgr : ViewBase, EventHandler
{
    /// <summary>
    /// Receives the jackpot panel status toggles that CheckNeedChangeBG turns off when free spins
    /// begin and ResetSlotRes turns back on when they end.
    /// </summary>
    public SlotsAndRewardMgr SlotsAndReward;
    /// <summary>
    /// Start replaces any inspector value with the component found on the "LinePanel" object;
    /// BeginStop and the EndFreeSpin delay lookups rely on it.
    /// </summary>
    public SlotsWinLineMgr slotsWinLineMgr;
    //ChWildDouble动画对象
    public GameObject ChWildDouble_pre;
    /// <summary>
    /// Created only at the end of the fourth change-wild sequence when ChWildNum67 is not 1;
    /// CleanWildObj destroys it at the next spin.
    /// </summary>
    private GameObject ChWildDoubleObj;

    //锁定wild动画预存
    public GameObject LockIcon_pre;

    //wild动画预存
    public GameObject RewardAnim_pre;

    //wild预存
    public GameObject ChangeingAnim_pre;

    //变长狼惊着动画预存
    public GameObject ShootingAnim_pre;

    //切换动画预存
    public GameObject ChangeIconAnim_pre;

    //特效动画预存 
    public GameObject[] CollectEffs;
    /// <summary>
    /// Lifetime in seconds passed to Destroy for each collect effect; several CollectEffNum
    /// branches overwrite it and nothing restores 5.0, so a later branch that does not set it uses
    /// the last value written.
    /// </summary>
    float CollectEffsKillTime = 5.0f;

    //点出格子动画预存
    public GameObject CombBoxAnim_pre;

    //点出格子大动画预存
    public GameObject BigIconAnim_pre;

    //背景特效
    public GameObject[] BackGroundEff;
    public UISprite BackGroundImg;
    public UISprite FontGroundImg;
    public UISprite UpFontImg;
    public UISprite DownFontImg;
    /// <summary>
    /// Its F_RefrushAllIcon is called from RefrushOtherImg after each background texture swap.
    /// </summary>
    public Slots_5_4Pre Slot5_3Obj;

    //change类动画对象列表,记录动画节点，方便退出或回收时删除
    System.Collections.Generic.List<GameObject> m_ChangeWildList = new System.Collections.Generic.List<GameObject>();
    //shoot类动画对象列表,记录动画节点，方便退出或回收时删除
    System.Collections.Generic.List<ShootWild_pre> m_ShootWildList = new System.Collections.Generic.List<ShootWild_pre>();

    /// <summary>
    /// Loaded in InitScenceSpinEff only when the WildChange slot style exists; the matching source
    /// is kept so StopChangeIconEff can stop this clip.
    /// </summary>
    AudioClip m_ChangeIconAudio = null;
    AudioSource m_ChangeIconSource = null;

    /// <summary>
    /// Loaded only when V_ZeroResName is set; the source is kept so StopStandWildEff can cut the
    /// sound when the stand wilds are cleared.
    /// </summary>
    AudioClip m_StandWildAudio = null;
    AudioSource m_StandWildSource = null;

    /// <summary>
    /// Loaded only when CollectEffNum is configured; played fire-and-forget by PlayChangeWildEff,
    /// so no source is stored for it.
    /// </summary>
    AudioClip m_ChangeWildAudio = null;

    /// <summary>
    /// Loaded lazily the first time CreateRespinMain runs with a respin type; played by the
    /// m_IfEndDelay2 timer two seconds later.
    /// </summary>
    AudioClip m_SantaSleighAudio = null;
    AudioSource m_SantaSleighSource = null;

    //切换动画大约结束时间
    public bool m_IfEndDelay = false;
    /// <summary>
    /// Once m_IfEndDelay is set, Update waits until more than 0.5 s has gone by, then sends the
    /// shared callback and stops the change-icon sound; every change, shoot and stand sequence ends
    /// through this timer.
    /// </summary>
    float m_EndDelayTime = 0.5f;
    float m_EndDelayTimeGo = 0.0f;
    //切换动画大约结束时间
    private bool m_IfEndDelay2 = false;
    /// <summary>
    /// Second one-shot timer: CreateRespinMain sets the flag, and after more than 2 s Update plays
    /// the sleigh sound and clears it.
    /// </summary>
    float m_EndDelayTime2 = 2.0f;
    float m_EndDelayTimeGo2 = 0.0f;
    /// <summary>
    /// Shared callback target for the circle-wild, change-wild and stand-wild sequences; the most
    /// recent F_ call to set it wins.
    /// </summary>
    GameObject m_CallBackObj = null;
    string m_CallBackFun = string.Empty;

    //场景宽度
    float m_ScenceWidth = 0.0f;
    //场景高度
    float m_ScenceHigh = 0.0f;

    /// <summary>
    /// Counts BeginStop events during a spin with ChWildPos75 and a positive last win; when it
    /// reads 2 (the third reel stop) the free-spin big wild is created for column 3.
    /// </summary>
    int StopRankNum = 0;//停止的列数
    /// <summary>
    /// Counts BeginStop events while V_OnceSingleWILD is set; times 3 it gives the first icon index
    /// of the reel that just stopped (0, 3, 6, 9, 12).
    /// </summary>
    int StopRankNum2 = 0;
    //Respin变长狼停止音效
    AudioClip m_CircleAminStop = null;
    //Respin变长狼循环音效
    AudioClip m_CircleAminAudio = null;
    /// <summary>
    /// Holds the source of the circle-wild stop sound, which is stopped before the next stop sound
    /// starts; m_SourceStop below holds the looping circle sound, which CircleAminCallBack stops.
    /// </summary>
    AudioSource m_Source = null;
    AudioSource m_SourceStop = null;
    /// <summary>
    /// Both the position in WildCircle read by Update and the count of circle wilds already
    /// handled; the loop ends when it equals CircleAminAllDic.Count.
    /// </summary>
    int CircleAminPlayNum = 0;//动画播放数量
    /// <summary>
    /// Set by PlayCircleAminAudio so that later BeginStop events in the same spin skip the
    /// circle-audio scan; reset on StartSpin.
    /// </summary>
    bool WildCircleAudioisPlay = false;//变长狼的循环音效是否播放
    /// <summary>
    /// Number of BeginStop events counted so far by the circle-audio scan; compared with each
    /// pending wild's column (its cell index divided by 3).
    /// </summary>
    int WildCircleBeginStopColumn = 0;//变长狼的循环音效播放到列数

    #region DouWildAnim数据
    /// <summary>
    /// First change-wild mode: places one column of wilds per tick, counting m_NowRow down from 4
    /// to 0.
    /// </summary>
    bool m_IsStartChangeWild = false;//开始播放动画
    /// <summary>
    /// Tick length in seconds shared by the column-by-column modes; the CollectEffNum branches
    /// overwrite it and do not restore 0.6.
    /// </summary>
    float m_TimeDaly = 0.6f;
    float m_TimeCount = 0;
    /// <summary>
    /// After the first mode ends it is put back to 4, and the ascending modes also use m_NowRow + 1
    /// (5) as their stop value, so it must stay 4 between runs.
    /// </summary>
    int m_NowRow = 4;
    #endregion

    #region DouWildAnim数据
    /// <summary>
    /// Free-spin mode: all columns are placed at once, and the callback follows after a single 4 s
    /// wait.
    /// </summary>
    bool m_IsStartChangeWild2 = false;//开始播放动画
    float m_TimeDaly2 = 4.0f;
    float m_TimeCount2 = 0;
    #endregion

    #region OneWildAnim数据
    /// <summary>
    /// Ascending mode: places columns from m_BackRow upward; m_BackRow is also the cursor for the
    /// descending mode and the fourth mode.
    /// </summary>
    bool m_IsStartChangeWild3 = false;//开始播放动画
    /// <summary>
    /// Warm-up in seconds for the fourth mode before its first column is placed.
    /// </summary>
    float m_TimeDaly3 = 2.0f;
    float m_TimeCount3 = 0;
    int m_BackRow = 0;
    #endregion

    #region ShootWildAnim数据
    /// <summary>
    /// Shoot mode: waits m_ShootTimeDaly once, then launches one projectile for every index in
    /// V_ChangeWildIndex.
    /// </summary>
    bool m_IsStartShootWild = false;//开始射动画
    float m_ShootTimeDaly = 1.2f;//射动画的触发时间
    float m_ShootTimeCount = 0;//射动画的触发时间计算
    /// <summary>
    /// Cell index that projectiles start from; CreateChangeWildAnim sets it, and in shootThree mode
    /// CreatShootWildObj counts it down with each shot.
    /// </summary>
    int m_StartShootIcon = 0;//起始射动画
    int m_ShootNumGo = 0;//已经射击的数量
    /// <summary>
    /// Number of hits expected before the shoot sequence tidies up and ends; set to
    /// V_ChangeWildIndex.Count when shooting starts.
    /// </summary>
    int m_ShootNum = 0;//一次射击的需要数量
    #endregion

    #region ThreeWildAnim数据

    //延迟后进行回调
    private bool m_IsStartChangeWild4 = false;//开始播放3动画
    /// <summary>
    /// Becomes true once the fourth mode's 2 s warm-up has elapsed; after that the columns start to
    /// tick.
    /// </summary>
    private bool m_IsStartChangeWild4EffOk = false;//开始播放3-2动画

    //延迟后进行回调
    private bool m_IsStartChangeWild5 = false;//开始播放动画2

    #endregion

    #region CircleAminData
    //播放当前循环gameObject
    public Dictionary<int, GameObject> CircleAminLockDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Circle wilds gathered for the current stop, keyed by cell index (column times 3 plus 0, 1 or
    /// 2 from bottom to top); cleared when the loop ends.
    /// </summary>
    Dictionary<int, GameObject> CircleAminAllDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Drives the circle-wild loop in Update; set only when F_StartCircleWildStop found at least
    /// one circle wild.
    /// </summary>
    bool CircleAminGo = false;//进行循环播放
    float CircleAminTimeGo = 0.0f;//循环记时
    /// <summary>
    /// Seconds between handling two circle wilds; already-locked entries skip the wait.
    /// </summary>
    float CircleAminDelayTime = 0.3f;//循环延迟
    #endregion
    /// <summary>
    /// Set to 0 or 1 by Random.Range(0, 2) in the CollectEffNum "6" branch; 0 runs the columns
    /// upward from 0, and 1 runs them downward from 4.
    /// </summary>
    public int RffNum = 0;//随机序列

    //点出格子动画变量
    EM_IconBlockType m_BlockType;//动画类型
    /// <summary>
    /// The single block animation; CleanBlockAnim destroys it on StartSpin.
    /// </summary>
    GameObject m_BlockAnim = null;//动画对象
    //点出格子大动画变量
    EM_BigAdminType m_BigIconAnimType;//动画类型
    /// <summary>
    /// The single big icon animation, destroyed in playBigIconAnimEnd after its callback has been
    /// sent.
    /// </summary>
    GameObject m_BigIconAnim = null;//动画对象
    string m_BigIconAnimCallBackFun = string.Empty;
    GameObject m_BigIconAnimCallBackObj = null;

    //播放视频变量
    GameObject m_MovieCallBackObj = null;
    private string m_MovieCallBackFun = string.Empty;
    bool m_IsWaitPlay = false;
    float m_WaitMax = 1;
    float m_WaitCount = 0;


    #region 霸气免费游戏化牌消失变Wild

    public GameObject FreeSpinBigWildPre;//专默认wild预存
    /// <summary>
    /// Only one free-spin big wild is tracked here; a second CreateFreeSpinBigWild replaces the
    /// reference, so DestoryFreeSpinBigWild removes only the latest.
    /// </summary>
    private GameObject FreeSpinBigWildObj;//免费游戏Wild对象

    #endregion

    #region 竖排Wild共享一局
    /// <summary>
    /// Keyed by cell index so the same locked wild is never spawned twice over several spins;
    /// CleanAllLockWild empties it.
    /// </summary>
    Dictionary<int, GameObject> m_LockWildObj = new Dictionary<int, GameObject>();//记录当前局应该锁定的wild数据
    /// <summary>
    /// Locked icon overlays keyed by cell index, kept across spins until V_LockIconIndex comes back
    /// empty.
    /// </summary>
    Dictionary<int, GameObject> m_LockIconObj = new Dictionary<int, GameObject>();//记录当前局应该锁定的icon数据

    /// <summary>
    /// Big column wilds keyed by column, added by CreateLockBigWild and removed one at a time by
    /// DestoryLockBigWild.
    /// </summary>
    public Dictionary<int, GameObject> BigWildObjDic = new Dictionary<int, GameObject>();//记录当前局应该锁定的大wild数据
    #endregion

    #region 站着的Wild
    //专用Wild预存
    public GameObject StandWildAnim_pre;
    /// <summary>
    /// Prefab for standing icons created by CreateIconStand, as opposed to StandWildAnim_pre for
    /// standing wilds.
    /// </summary>
    public GameObject StandIconAnim_pre;
    //下标，第一列1下标0
    List<int> StandWildLock = new List<int>();
    /// <summary>
    /// Cleared by CleanAllStandAnimObj on StartSpin, except while locked stand wilds are kept
    /// through the remaining free spins.
    /// </summary>
    List<GameObject> StandWildList = new List<GameObject>();//记录站着wild的数量
    List<GameObject> StandIconList = new List<GameObject>();//记录站着icon的数量
    #endregion

    #region JackPotMain
    /// <summary>
    /// This region and the ones that follow share one pattern: a prefab, the component found on its
    /// instance, and a callback pair that the region's End method sends.
    /// </summary>
    public GameObject JackPotMainPre;
    JackPotMain_pre JackPotScp;
    GameObject m_JackPotCallBackObj = null;
    string m_JackPotCallBackFun = string.Empty;
    #endregion

    #region DragonsMain
    public GameObject DragonsMainPre;
    DragonsMain_pre DragonsScp;
    GameObject m_DragonsCallBackObj = null;
    string m_DragonsCallBackFun = string.Empty;
    #endregion

    #region Respin
    /// <summary>
    /// Respin counter labels; FirstEndRespin shows one of them, and EndRespin hides both.
    /// </summary>
    public GameObject ReSpinLabObj1;
    public GameObject ReSpinLabObj2;
    public GameObject RespinMainPre;
    public GameObject[] RespinMainPreEff;
    /// <summary>
    /// Respin overlays keyed by cell index; CleanAllRespin destroys them and sends the Respin "0"
    /// event.
    /// </summary>
    Dictionary<int, GameObject> m_RespinObj = new Dictionary<int, GameObject>();//记录当前局应该锁定的respin数据
    GameObject m_RespinCallBackObj = null;
    string m_RespinCallBackFun = string.Empty;
    /// <summary>
    /// One-shot guards set by CreateRespinMain so that EndRespin and FirstEndRespin each act only
    /// once per respin start.
    /// </summary>
    bool m_OnceEnd = false;
    bool m_OnceEnd2 = false;
    /// <summary>
    /// Chooses the overlay data source: the database's V_RespinAnim on a real spin, the mission's
    /// RespinAnim otherwise.
    /// </summary>
    bool m_IfSpin = false;

    AudioClip m_RespinAudio = null;
    AudioSource m_RespinSource = null;
    #endregion

    #region HotSymbol
    /// <summary>
    /// HotSymbol, PositionBonus, CompassWild, NtoNWild, Reveal and WildProp overlays are created
    /// centred at z -1 and destroyed by their End method after the callback.
    /// </summary>
    public GameObject HotSymbolMainPre;
    HotSymbolMain_pre HotSymbolScp;
    GameObject m_HotSymbolCallBackObj = null;
    string m_HotSymbolCallBackFun = string.Empty;
    #endregion

    #region PositionBonus
    public GameObject PositionBonusMainPre;
    PositionBonusMain_pre PositionBonusScp;
    GameObject m_PositionBonusCallBackObj = null;
    string m_PositionBonusCallBackFun = string.Empty;
    #endregion

    #region CompassWild
    public GameObject CompassWildMainPre;
    CompassWildMain_pre CompassWildScp;
    GameObject m_CompassWildCallBackObj = null;
    string m_CompassWildCallBackFun = string.Empty;
    #endregion

    #region NtoNWild
    public GameObject NtoNWildMainPre;
    NtoNWildMain_pre NtoNWildScp;
    GameObject m_NtoNWildCallBackObj = null;
    string m_NtoNWildCallBackFun = string.Empty;
    #endregion

    #region IconWild
    /// <summary>
    /// IconWild and BigRankWild overlays are not destroyed by their End method; StartSpin removes
    /// them through CleanIconWild and CleanBigRankWild.
    /// </summary>
    public GameObject IconWildMainPre;
    IconWildMain_pre IconWildScp;
    GameObject m_IconWildCallBackObj = null;
    string m_IconWildCallBackFun = string.Empty;
    #endregion

    #region BigRankWild
    public GameObject BigRankWildMainPre;
    BigRankWildMain_pre BigRankWildScp;
    GameObject m_BigRankWildCallBackObj = null;
    string m_BigRankWildCallBackFun = string.Empty;
    #endregion

    #region Reveal
    public GameObject RevealMainPre;
    RevealMain_pre RevealScp;
    GameObject m_RevealCallBackObj = null;
    string m_RevealCallBackFun = string.Empty;
    #endregion

    #region WildProp
    public GameObject WildPropMainPre;
    WildPropMain_pre WildPropScp;
    GameObject m_WildPropCallBackObj = null;
    string m_WildPropCallBackFun = string.Empty;
    #endregion

    #region MiddleBigIcon
    /// <summary>
    /// MiddleBigIcon has two callback stages: one when the main animation ends, and one for an
    /// optional follow-up effect.
    /// </summary>
    public GameObject MiddleBigIconMainPre;
    MiddleBigIconMain_pre MiddleBigIconScp;
    GameObject m_MiddleBigIconCallBackObj = null;
    string m_MiddleBigIconCallBackFun = string.Empty;
    /// <summary>
    /// Callback for the follow-up effect, kept only while V_IfMiddleBigIconEvent is set.
    /// </summary>
    GameObject m_MiddleBigIconEventCallBackObj = null;
    string m_MiddleBigIconEventCallBackFun = string.Empty;
    #endregion
    #region FreeSpinAniAnim
    /// <summary>
    /// Two prefabs chosen per position by whether the column contains a big icon; every instance
    /// goes into freeSpinAniList for cleanup.
    /// </summary>
    public GameObject FreeSpinAniAnim_pre;//普通图标和大图标时两个动画
    public GameObject FreeSpinAniAnim_pre2;//当前是大图标，做大图标
    List<GameObject> freeSpinAniList = new List<GameObject>();//记录站着wild的数量
    #endregion

    /// <summary>
    /// Unity start-up: reads the screen size, registers for the events that HandleEventMsg handles,
    /// loads the wild sounds and applies the free-spin background when the scene opens during free
    /// spins.
    /// </summary>
    void Start()
    {
        // Called before any m_ControlMgr.m_DBMgr read here, as the other entry points that touch
        // the database do.
        safeUseDB();
        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.BeginStop, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);

        RegisterEventHandle(EM_GAMEEVENT.NetWorkError, this);

        InitScenceSpinEff();

        //切换游戏背景
        CheckNeedChangeBG();
        // GameObject.Find returns null when no "LinePanel" exists, and GetComponent would then
        // throw, so the scene must contain it.
        slotsWinLineMgr = UnityEngine.GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>(); 

    }
    //播放结束音效
    public void PlayCircleAminStopSound()
    {
        // Stops the previous stop sound first so that rapid circle stops do not stack; when the
        // resource pack has no "WildCircleStop" clip, the clip loaded earlier stays.
        string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "WildCircleStop") != null)
        {
            m_CircleAminStop = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "WildCircleStop");
        }
        //进度人声
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CircleAminStop, false);
        }
    }
    //播放结束音效
    public void PlayCircleAminAudioSound()
    {
        // Starts the looping circle-wild sound (second argument true) at half volume, only when
        // sound effects are enabled; CircleAminCallBack stops it.
        string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "CircleAminAudio") != null)
        {
            m_CircleAminAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "CircleAminAudio");
        }
        //进度人声
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_SourceStop = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CircleAminAudio, true);
            m_SourceStop.volume = 0.5f;
        }
    }
    /// <summary>
    /// Runs 0.5 s after the last circle wild has stopped: it ends the looping sound and then sends
    /// the shared callback.
    /// </summary>
    void CircleAminCallBack()
    {
        if (m_SourceStop != null && m_SourceStop.isPlaying)
        {
            m_SourceStop.Stop();
        }

        if (m_CallBackObj != null)
        {
            m_CallBackObj.SendMessage(m_CallBackFun);
        }
    }
    /// <summary>
    /// Frame loop: the circle-wild sequence, the two end-delay timers, then the change-wild and
    /// shoot-wild checks, all driven by the flags that the F_ methods set.
    /// </summary>
    void Update()
    {
        //循环动画
        if (CircleAminGo)
        {
            // Accumulates time until the next circle wild may be handled; one wild is processed
            // per pass.
            CircleAminTimeGo += Time.deltaTime;
            if (CircleAminTimeGo > CircleAminDelayTime)
            {
                // WildCircle entries have the form index_direction; the index must be a key in
                // CircleAminAllDic, and WildCircle needs at least as many entries as that
                // dictionary, or the lookups throw.
                int playIndex = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle[CircleAminPlayNum].Split('_')[0]);
                string direction = m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle[CircleAminPlayNum].Split('_')[1];
                // With locking on, a newly stopped wild is moved out of its reel into this manager
                // and remembered so that later spins leave it alone.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWildLock)//需要锁定
                {
                    // An already-locked wild is stopped without a sound, and the timer is set to
                    // the delay so the next entry runs on the next frame instead of waiting 0.3 s.
                    if (CircleAminLockDic.ContainsKey(playIndex))//已经锁定
                    {
                        CircleAminAllDic[playIndex].GetComponent<WildCircle_pre>().StopCircleAnim(direction);
                        CircleAminPlayNum++;
                        CircleAminTimeGo = CircleAminDelayTime;
                    }
                    else//没有锁定
                    {
                        CircleAminAllDic[playIndex].GetComponent<WildCircle_pre>().StopCircleAnim(direction);
                        // Reparenting to this transform, scaling to 1.1 and zeroing local z keep
                        // the locked wild on screen at a fixed depth; recording it in
                        // CircleAminLockDic lets later passes skip it.
                        CircleAminAllDic[playIndex].transform.parent = transform;
                        CircleAminAllDic[playIndex].transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
                        CircleAminAllDic[playIndex].transform.localPosition = new Vector3(CircleAminAllDic[playIndex].transform.localPosition.x, CircleAminAllDic[playIndex].transform.localPosition.y, 0.0f);
                        CircleAminPlayNum++;
                        CircleAminTimeGo = 0;
                        CircleAminLockDic.Add(playIndex, CircleAminAllDic[playIndex]);
                        PlayCircleAminStopSound();
                    }
                }
                else//不需要锁定
                {
                    //播放wild  
                    CircleAminAllDic[playIndex].GetComponent<WildCircle_pre>().StopCircleAnim(direction);
                    // Without locking, every wild just plays its stop direction with a sound and a
                    // full delay before the next one.
                    CircleAminPlayNum++;
                    CircleAminTimeGo = 0;
                    PlayCircleAminStopSound();
                }
                // Every gathered wild has been processed: the loop stops and the dictionary is
                // emptied, and the callback is invoked after 0.5 s so the final stop animation can
                // play.
                if (CircleAminPlayNum == CircleAminAllDic.Count)//循环结束
                {
                    CircleAminGo = false;
                    CircleAminPlayNum = 0;
                    CircleAminAllDic.Clear();
                    Invoke("CircleAminCallBack", 0.5f);
                }
            }
        }

        // Respin sleigh timer: fires once, 2 s after CreateRespinMain set the flag.
        if (m_IfEndDelay2)
        {
            m_EndDelayTimeGo2 += Time.deltaTime;
            if (m_EndDelayTimeGo2 > m_EndDelayTime2)
            {
                m_EndDelayTimeGo2 = 0;
                m_IfEndDelay2 = false;
                PlaySantaSleighEff();
            }
        }


        // Shared end delay: the change, shoot and stand sequences set m_IfEndDelay instead of
        // calling back directly, so the callback always arrives 0.5 s later.
        if (m_IfEndDelay)
        {
            m_EndDelayTimeGo += Time.deltaTime;
            if (m_EndDelayTimeGo > m_EndDelayTime)
            {
                m_EndDelayTimeGo = 0;
                m_IfEndDelay = false;

                //切换动画结束，回调
                if (m_CallBackObj != null)
                {
                    m_CallBackObj.SendMessage(m_CallBackFun);
                }

                StopChangeIconEff();
            }
        }

        //播放wild动画
        CheckChangeWildAnim();

        //播放shootWild动画
        CheckShootWildAnim();
    }


    /// <summary>
    /// Per-spin cleanup: clears block, change-wild, IconWild, BigRankWild and free-spin animation
    /// objects; stand wilds survive only while V_StandWildLock is set and free spins remain.
    /// </summary>
    public void StartSpin()
    {
        CleanBlockAnim();

        //站着的wild
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildLock)//站着的wild不能刷新
        {
            // Locked stand wilds persist between free spins; once V_FreeSpinNum reaches 0 they are
            // destroyed and the lock list is emptied so the next free-spin round starts fresh.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)//免费游戏结束了
            {
                CleanAllStandAnimObj();
                StandWildLock.Clear();
            }
        }
        else//没有锁定，或者没有免费游戏
        {
            CleanAllStandAnimObj();
        }

        // Change-wild overlays and any ChWildDouble object last for a single spin.
        CleanWildObj();
        CleanIconWild();
        CleanBigRankWild();

        CleanAllFreeSpinAniObj();

    }
    /// <summary>
    /// Event dispatcher. The EndFreeSpin case is handled twice: once by the standalone if block and
    /// again by the else-if branch of the BeginStop chain, so both run for the same event.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Resets the per-spin counters used by the BeginStop handler before any reel stops.
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            WildCircleAudioisPlay = false;
            WildCircleBeginStopColumn = 0;
            StopRankNum = 0;//初始化停止列数
            StopRankNum2 = 0;
            //清理
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWildLock && CircleAminLockDic.Count > 0)
            {
                // When locking is off, the locked circle wilds from earlier spins are destroyed at
                // the start of the next spin.
                foreach (GameObject danXWild in CircleAminLockDic.Values)
                {
                    if (danXWild != null)
                    {
                        Destroy(danXWild);
                    }
                }
            }

        }
        // When the icon win animations begin, the free-spin big wild created at the third reel
        // stop is removed so the win icons show.
        if (EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {
            // Same condition as the BeginStop big-wild branch (ChWildPos75 set and a positive last
            // win), so only a wild created there is removed here.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null && m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0)
            {
                DestoryFreeSpinBigWild();
            }
        }
        // Parameter1 "1" marks the end of free spins here and "0" their start, as the else-if
        // branch below handles them.
        if (EventId == EM_GAMEEVENT.EndFreeSpin)//Free结束
        {
            // Turning the lock flag off makes the next StartSpin destroy the circle wilds that
            // were locked during free spins.
            if (Parameter1 == "1")
            {
                if (CircleAminLockDic.Count > 0)
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWildLock = false;
            }
            // Locked wilds with the "bg" sound type and no WolfWild entries survive every spin in
            // CheckLockWild, so they are removed only here, when free spins end.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundType == "bg" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WolfWild.Count < 1)
            {
                CleanAllLockWild();
            }
        }
        // A network error in free spins drops every locked wild and empties the index list, so the
        // next SpinEnd rebuilds nothing from stale data.
        if (EventId == EM_GAMEEVENT.NetWorkError)//Free中断
        {
            CleanAllLockWild();
            m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex.Clear();
        }
        // Called once for each reel as it stops, in order, so the counters below equal the index
        // of the reel that stopped.
        if (EventId == EM_GAMEEVENT.BeginStop)
        {     
            // Example: the counter is 0, 1, then 2 on the third stop, and the big wild is created
            // over column 3; the counter still advances on every stop.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null && m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0)
            {
                if (StopRankNum == 2)
                {
                    CreateFreeSpinBigWild(3);
                }
                StopRankNum++;
            }
            // Checks the single-wild wins of the reel that just stopped: the first stop passes
            // icon index 0, the second 3, and so on.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OnceSingleWILD)
            {
                slotsWinLineMgr.CheckSlotsWILDSingleOneByOne(StopRankNum2 * 3);//SilentWildCircle
                StopRankNum2++;
            }
            //变长狼循环动画播放
            if (m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null && !WildCircleAudioisPlay)
            {
                // Pending (not yet locked) circle wilds start the looping sound when the reel
                // before their column stops; the switch maps cell index to column as index divided
                // by 3, so index 7 waits for counter value 2.
                foreach (string playData in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
                {
                    int playIndex = int.Parse(playData.Split('_')[0]);
                    if (CircleAminLockDic.ContainsKey(playIndex))//已经锁定
                    {
                        continue;
                    }
                    switch (playIndex)
                    {
                        case 0:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 1:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 2:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 3:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 4:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 5:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 6:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 7:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 8:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 9:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 10:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 11:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 12:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 13:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 14:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                    }
                }
                // The counter advances only while the audio has not started, because
                // WildCircleAudioisPlay skips this whole block afterwards.
                WildCircleBeginStopColumn++;
            }
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            //锁定wild
            CheckLockWild();

            //锁定icon
            CheckLockIcon();
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            // Free spins are starting; when V_FreeSpinResNameEffAfter holds a number, the
            // background swap waits StartEffAfterTime at that index, so "2" waits
            // StartEffAfterTime[2] seconds.
            if (Parameter1 == "0")
            {
                // int.Parse throws on a non-numeric value, and the number must be a valid index
                // into the delay array.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter != string.Empty)
                {
                    //背景播放延迟
                     Invoke("CheckNeedChangeBG",slotsWinLineMgr.StartEffAfterTime[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)]);
                }
                else
                { 
                //切换游戏背景
                CheckNeedChangeBG();
                }
               
            }
            else//结束
            {


                // Free spins are ending; the normal background returns after EndEffAfterTime at
                // the same configured index, or at once when no index is set.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter != string.Empty)
                {
                    //背景播放延迟
                   Invoke("ResetSlotRes",slotsWinLineMgr.EndEffAfterTime[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)]);
                }
                else
                {
                    // ResetSlotRes acts only when V_FreeSpinNum is 0 or less, so it must run after
                    // the free-spin count has dropped.
                    ResetSlotRes();
                }
               

            }
        }
    }

    //播放变长狼音效
    void PlayCircleAminAudio()
    {
        // Schedules the looping sound 0.3 s later; the flag below is set at once so later
        // BeginStop events skip the scan.
        Invoke("PlayCircleAminAudioSound", 0.3f);
        WildCircleAudioisPlay = true;//不合适的位置，会过早赋值，导致麻烦块特效播放混乱
    }

    /// <summary>
    /// 初始化wild音乐信息
    /// </summary>
    void InitScenceSpinEff()
    {
        // Loads only the clips whose feature is configured for the current mission; the rest stay
        // null, and the play helpers guard or skip on null.
        string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        //改变图标动画声音
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.WildChange))
        {
            // The change-icon sound is needed only in missions with the WildChange style.
            m_ChangeIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "Cracker");
        }

        //站着的wild的声音
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ZeroResName != string.Empty)
        {
            m_StandWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "StandWild");
        }

        //变wild时切换声音
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty)
        {
            // The change-wild sound goes with the collect-effect sequences that PlayChangeWildEff
            // serves.
            m_ChangeWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "ChangeWild");
        }

    }
    #region 动画
    #region 变长狼动画
    //开始变长狼动画
    public void F_StartCircleWildStop(GameObject backObj, string backFun)
    {
        // Sets the shared callback, then rebuilds CircleAminAllDic from the five reels and starts
        // the Update loop.
        safeUseDB();
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        // Restarts the WildCircle cursor so that Update reads the list from its first entry.
        CircleAminPlayNum = 0;

        //在这里进行数据刷新
        CircleAminAllDic.Clear();
        //遍历列
        for (int i = 0; i < 5; i++)
        {
            // Reels are found by the names Row_1 to Row_5, so reel i reads "Row_" + (i + 1); a
            // missing reel makes Find return null and the access throw.
            GameObject[] TestDic = GameObject.Find("Row_" + (i + 1)).GetComponentInChildren<Slots_RowPre>().CircleObjArr;
            for (int j = 0; j < TestDic.Length; j++)
            {
                if (TestDic[j] != null)
                {
                    // A wild's local y selects its cell in the column: 2024 gives +2, 1840 gives
                    // +1 and 1656 gives +0. Example: reel i = 3 at y 1840 gives key 10; wilds at
                    // other heights are ignored.
                    if (TestDic[j].transform.localPosition.y == 2024)//上面的wild
                    {
                        // Two wilds at the same height in one reel would repeat a key, and
                        // Dictionary.Add throws on a duplicate.
                        CircleAminAllDic.Add(2 + i * 3, TestDic[j]);
                        // With locking on, a wild that is not locked yet is cleared from the array
                        // returned by CircleObjArr, while the dictionary keeps the object for the
                        // stop sequence.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWildLock && !CircleAminLockDic.ContainsKey(2 + i * 3))
                            TestDic[j] = null;
                    }
                    else if (TestDic[j].transform.localPosition.y == 1840)//终端的wild
                    {
                        CircleAminAllDic.Add(1 + i * 3, TestDic[j]);
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWildLock && !CircleAminLockDic.ContainsKey(1 + i * 3))
                            TestDic[j] = null;
                    }
                    else if (TestDic[j].transform.localPosition.y == 1656)//下面的wild
                    {
                        CircleAminAllDic.Add(0 + i * 3, TestDic[j]);
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWildLock && !CircleAminLockDic.ContainsKey(0 + i * 3))
                            TestDic[j] = null;
                    }
                    else
                    {

                    }
                }
            }
        }
        // With no circle wilds found, the loop never starts and the stored callback is not sent.
        if (CircleAminAllDic.Count > 0)
            CircleAminGo = true;
    }
    #endregion

    #region changewild动画
    //开始锁定wild动画
    public void F_StartChangeWildAnim(GameObject backObj, string backFun)
    {
        // Spawns the change overlays over current wilds, then chooses how the final wilds appear:
        // column by column in one of several modes, all at once in free spins, or by shooting.
        safeUseDB();
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        // Runs first, so that m_StartShootIcon is set before the shoot branch or CreatShootWildObj
        // reads it.
        CreateChangeWildAnim();

        // A non-empty active switch selects the column-by-column modes; otherwise a configured
        // shoot or shootThree setting selects shooting, and with neither, nothing ends the
        // sequence.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.active != string.Empty)
        {

            // Free-spin variant: every column is placed immediately, and mode 2 sends the callback
            // after its 4 s wait.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FreeSpinWild != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
            {
                PlayChangeIconEff();

                for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_RowCount; i++)
                {
                    CreateWildAnimInRow(i);//添加每行动画
                }
                m_IsStartChangeWild2 = true;
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "15")//sirius大厅特殊2
            {
                // From here each branch picks a start column, direction, first-tick offset and
                // tick length; this one ticks every 0.3 s upward from column 0, with no collect
                // effect.
                m_BackRow = 0;
                m_TimeCount = 0;
                m_TimeDaly = 0.3f;//帧率1/15开始播放

                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();

            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "14")//lockandlove
            {
                // A negative m_TimeCount delays the first column. Example: starting at -4.5 with a
                // tick of 0, column 0 appears after 4.5 s and each following column on the next
                // frame.
                m_BackRow = 0;
                CollectEffsKillTime = 5.5f;
                m_TimeCount = -4.5f;
                m_TimeDaly = 0f;

                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();

            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "13")//lockandlove
            {
                // Descending from column 4: the first column appears after 1.1 + 0.4 = 1.5 s, then
                // one every 0.4 s.
                m_BackRow = 4;
                CollectEffsKillTime = 4.0f;
                m_TimeCount = -1.1f;
                m_TimeDaly = 0.4f;

                m_IsStartChangeWild5 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "5")//BiRchenInTheEnchantedForest
            {
                // Fourth mode: a 2 s warm-up, then upward columns using the current m_TimeCount
                // and m_TimeDaly, which this branch does not set.
                m_IsStartChangeWild4 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "6")//One Wild Bird(硫磺鸟)
            {
                // Random.Range with int bounds excludes the upper bound, so the result is 0 or 1.
                RffNum = UnityEngine.Random.Range(0, 2);

                // Requires a "TwoBirdWildBar" object with TwoBirdWild_pre in the scene; otherwise
                // Find or GetComponent fails.
                GameObject.Find("TwoBirdWildBar").GetComponent<TwoBirdWild_pre>().FlyOneEff();
                if (RffNum == 0)//从bai到hong
                {
                    m_BackRow = 0;
                    m_IsStartChangeWild3 = true;
                }
                else//从hei到hong
                {
                    m_BackRow = 4;
                    m_IsStartChangeWild5 = true;
                }

                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "7")//lockandlove[Dragon&MastiffTeam]
            {
                // Descending: the first column appears after 4.2 + 0.2 = 4.4 s, then one every 0.2
                // s; the collect effect lives 6 s.
                m_BackRow = 4;
                CollectEffsKillTime = 6.0f;
                m_TimeCount = -4.2f;
                m_TimeDaly = 0.2f;

                m_IsStartChangeWild5 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "8")//lockandlove[Dragon&MastiffTeam]
            {
                // Descending with no head start: one column every 0.8 s, so the last of five
                // appears after 4 s.
                m_BackRow = 4;
                CollectEffsKillTime = 6.0f;
                m_TimeCount = 0f;
                m_TimeDaly = 0.8f;

                m_IsStartChangeWild5 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "9")//OceanFantasyTMO
            {
                // Upward: the first column appears after 1 s and the rest on consecutive frames;
                // the collect effect is destroyed after 1.3 s.
                m_BackRow = 0;
                CollectEffsKillTime = 1.3f;
                m_TimeCount = -1f;
                m_TimeDaly = 0.0f;

                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "10")//godofwinds
            {
                // Upward after a 5 s head start, with the rest on consecutive frames; the next
                // branch uses the same timing.
                m_BackRow = 0;
                CollectEffsKillTime = 5.5f;
                m_TimeCount = -5f;
                m_TimeDaly = 0.0f;

                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "11")//godofwinds FreeSpin
            {
                m_BackRow = 0;
                CollectEffsKillTime = 5.5f;
                m_TimeCount = -5f;
                m_TimeDaly = 0.0f;

                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "12")//Vogue fashion
            {
                // Upward after a 3.5 s head start, with the remaining columns on consecutive
                // frames.
                m_BackRow = 0;
                CollectEffsKillTime = 5.5f;
                m_TimeCount = -3.5f;
                m_TimeDaly = 0.0f;

                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty)
            {
                // Any other collect number runs upward, using whatever offset, tick length and
                // start column earlier calls left behind.
                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else
            {
                // Default with no collect number: mode 1 counts down from column 4, and a
                // full-panel appearing animation plays at the same time.
                m_IsStartChangeWild = true;

                //切换动画ation2（中间炸后面）
                CreateChangingAnim();
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shoot != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            // Shooting starts after m_ShootTimeDaly; each hit reported through
            // CleanShootWildObjAndCreatWild counts toward m_ShootNum.
            m_IsStartShootWild = true;
            m_ShootNumGo = 0;
            // Zero indices means no projectile is created, so no hit arrives to finish the
            // sequence.
            m_ShootNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex.Count;
        }
    }

    //验证是否播放玩，进行回调
    void CheckChangeWildAnim()
    {
        // Mode 1: each elapsed tick places one column and moves the cursor down one.
        if (m_IsStartChangeWild)
        {
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0;
                CreateWildAnimInRow(m_NowRow);
                m_NowRow--;

                // After column 0 the cursor returns to 4 for the next run, and the shared 0.5 s
                // end delay delivers the callback.
                if (m_NowRow < 0)
                {
                    m_IsStartChangeWild = false;
                    m_NowRow = 4;
                    m_IfEndDelay = true;//动画完成也要收到回调(最后)
                }
            }
        }

        //切换动画本事
        if (m_IsStartChangeWild2)
        {
            // Mode 2 just waits 4 s after its columns were placed, then calls back directly and
            // stops the change-icon sound.
            m_TimeCount2 += Time.deltaTime;
            if (m_TimeCount2 >= m_TimeDaly2)
            {
                m_TimeCount2 = 0;
                m_IsStartChangeWild2 = false;

                //切换动画结束，回调
                if (m_CallBackObj != null)
                {
                    m_CallBackObj.SendMessage(m_CallBackFun);
                }

                StopChangeIconEff();

            }
        }

        // Mode 3: places columns upward; with m_NowRow at 4 it stops after column 4 (m_BackRow
        // reaches 5) and resets the cursor to 0.
        if (m_IsStartChangeWild3)
        {
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0;
                CreateWildAnimInRow(m_BackRow);
                m_BackRow++;
                if (m_BackRow >= (m_NowRow + 1))
                {
                    m_IsStartChangeWild3 = false;
                    m_BackRow = 0;
                    m_IfEndDelay = true;
                }
            }
        }

        // Mode 5: places columns downward from m_BackRow and ends after column 0, resetting the
        // cursor to 4.
        if (m_IsStartChangeWild5)
        {
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0;
                CreateWildAnimInRow(m_BackRow);
                m_BackRow--;

                if (m_BackRow < 0)
                {
                    m_IsStartChangeWild5 = false;
                    m_BackRow = 4;
                    m_IfEndDelay = true;
                }
            }
        }
        // Mode 4 uses two clocks: m_TimeCount3 for the warm-up, then m_TimeCount for the column
        // ticks once the warm-up is over.
        if (m_IsStartChangeWild4)
        {
            m_TimeCount3 += Time.deltaTime;
            if (!m_IsStartChangeWild4EffOk && m_TimeCount3 >= m_TimeDaly3)
            {
                m_TimeCount3 = 0;
                m_IsStartChangeWild4EffOk = true;
            }
            // After the warm-up the mode proceeds exactly like mode 3.
            if (m_IsStartChangeWild4EffOk)
            {
                m_TimeCount += Time.deltaTime;
                if (m_TimeCount >= m_TimeDaly)
                {
                    m_TimeCount = 0;
                    CreateWildAnimInRow(m_BackRow);
                    m_BackRow++;
                    if (m_BackRow >= (m_NowRow + 1))
                    {
                        m_IsStartChangeWild4 = false;
                        m_BackRow = 0;
                        // When ChWildNum67 is 1 the usual end delay leads to the callback;
                        // otherwise a ChWildDouble object is spawned and m_IfEndDelay is not set
                        // here.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum67 != 1)
                        {
                            ChWildDoubleObj = Instantiate(ChWildDouble_pre) as GameObject;
                            ChWildDoubleObj.name = "ChWildDouble";
                            ChWildDoubleObj.transform.parent = transform;
                            ChWildDoubleObj.transform.localPosition = new Vector3(0, 0, 0);
                            ChWildDoubleObj.transform.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        {
                            m_IfEndDelay = true;
                        }
                        m_IsStartChangeWild4EffOk = false;

                    }
                }
            }
        }
    }
    #endregion

    #region shootWild动画
    void CheckShootWildAnim()
    {
        // One-shot timer: once more than 1.2 s has passed, every projectile is launched together
        // and the flag is cleared.
        if (m_IsStartShootWild)
        {
            m_ShootTimeCount += Time.deltaTime;
            if (m_ShootTimeCount > m_ShootTimeDaly)
            {
                m_ShootTimeCount = 0;
                m_IsStartShootWild = false;
                CreateShootgingAnim();
            }
        }
    }
    #endregion

    #region 创建变wild动画预存
    /// <summary>
    /// 创建变wild的预存
    /// </summary>
    void CreateChangeWildAnim()
    {
        // Spawns a ChangeIconAnim_pre overlay on every cell about to change and leaves
        // m_StartShootIcon at the last cell handled, which is where projectiles start.
        m_StartShootIcon = 0;
        bool IfFind = false;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            // In shootThree mode whole columns change: column c covers cells c*3 to c*3+2, so
            // column 2 creates overlays at 6, 7 and 8.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildRow.Count; i++)
            {
                m_StartShootIcon = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildRow[i];
                m_StartShootIcon *= 3;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
                m_StartShootIcon += 1;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
                m_StartShootIcon += 1;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
            }
            IfFind = true;
        }
        else
        {
            // Otherwise every cell whose icon string equals the WILD enum's integer code gets an
            // overlay; scanning upward leaves m_StartShootIcon at the highest wild index.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(i) == ((int)Slot_SpecialType.WILD).ToString())
                {
                    m_StartShootIcon = i;
                    CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
                    IfFind = true;
                }
            }
        }

        // The change-icon sound plays only when at least one overlay was created.
        if (IfFind)//找到
        {
            PlayChangeIconEff();
        }

    }


    /// <summary>
    /// 创建每行动画
    /// </summary>
    /// <param name="row"></param>
    void CreateWildAnimInRow(int row)
    {
        // Despite its name, the parameter selects a reel: reel r covers cells r*3 to r*3+2, or r*4
        // to r*4+3 on a FourToFive panel. Example: r = 2 gives cells 6 to 8, or 8 to 11.
        int nowstart = row * 3;
        int nowend = nowstart + 3;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            nowstart = row * 4;
            nowend = nowstart + 4;
        }
        int sum = 0;
        System.Collections.Generic.List<int> ChangeIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
        // Only cells listed in V_ChangeWildIndex that fall inside the reel get a RewardAnim_pre
        // wild.
        for (int i = 0; i < ChangeIndex.Count; i++)
        {
            sum = ChangeIndex[i];
            if (sum >= nowstart && sum < nowend)
            {
                CreatWildObj(sum, RewardAnim_pre);
            }
        }

    }
    /// <summary>
    /// 生成动画
    /// </summary>
    /// <param name="index"></param>
    public void CreatWildObj(int index, GameObject preObj, bool ifBoom = false)
    {
        // Plays the lock sound for every object created, so a column with three wilds plays it
        // three times.
        PlayLockWildEffNew();
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject SingleLine = Instantiate(preObj) as GameObject;
        SingleLine.name = "wildAnim_" + index;
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = pos;
        // When the panel has variable icon counts, the z offset is 4 - d*0.001 - 0.2, with d from
        // V_AddIconDList. Example: d = 0 gives +3.8, and d = 100 gives +3.7.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
        {
            float zz = 4.0f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
            SingleLine.transform.localPosition = new Vector3(SingleLine.transform.localPosition.x, SingleLine.transform.localPosition.y, SingleLine.transform.localPosition.z + zz);
        }
        SingleLine.transform.localScale = new Vector3(1, 1, 1);

        // Every wild made here is destroyed by CleanWildObj on the next StartSpin.
        m_ChangeWildList.Add(SingleLine);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FristCollectEffNum != string.Empty)
        {
            SingleLine.GetComponent<RewardAnim_pre>().F_InitFristEff(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FristCollectEffNum, index);
        }

        // The boom effect applies only to wilds created by a projectile hit, and only when
        // shootBoom is configured.
        if (ifBoom && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootBoom != string.Empty)
        {
            SingleLine.GetComponent<RewardAnim_pre>().F_InitBoom(index);
        }
    }
    /// <summary>
    /// A projectile starts at m_StartShootIcon's position and is given the target cell's x and y to
    /// travel to.
    /// </summary>
    void CreatShootWildObj(int index, GameObject preObj)
    {
        Vector3 pos1 = Vector3.zero;
        // In shootThree mode each shot starts one cell lower than the last, clamped at 0. Example:
        // a start of 8 fires from 8, then 7, then 6.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            pos1 = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_StartShootIcon);
            m_StartShootIcon--;
            if (m_StartShootIcon < 0f)
            {
                m_StartShootIcon = 0;
            }
        }
        else
        {
            pos1 = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_StartShootIcon);
        }
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject SingleLine = Instantiate(preObj) as GameObject;
        SingleLine.name = "wildAnimShoot_" + index;
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = pos1;
        SingleLine.transform.localScale = new Vector3(1, 1, 1);

        ShootWild_pre shootWildScp = SingleLine.GetComponent<ShootWild_pre>();
        // Only projectiles that carry ShootWild_pre are tracked, so an instance without it is
        // never destroyed by the shoot cleanup.
        if (shootWildScp)
        {
            shootWildScp.F_Init(index, pos.x, pos.y);
            //目前只锁定，不更新
            m_ShootWildList.Add(shootWildScp);
        }
    }
    /// <summary>
    /// 创建wild凭空出现的动画
    /// </summary>
    void CreateChangingAnim()
    {
        // One panel-wide appearing effect, centred at the origin; it is not tracked in any list.
        GameObject SingleLine = Instantiate(ChangeingAnim_pre) as GameObject;
        SingleLine.name = "ChangingAnim";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, 0);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);

    }
    /// <summary>
    /// 被吸过来的特效
    /// </summary>
    void CreateChangingCollectEffs()
    {
        // "-1" means no collect effect; any other value must be a positive integer, or int.Parse
        // throws.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "-1")
        {
            return;
        }
        // Configured numbers are one-based. Example: "9" uses array slot 8 and, when the slot is
        // empty, loads "AllEff/ChangingCollectEff/8_ChangingCollectEffPrefab" from Resources.
        int num = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum) - 1;
        // The loaded prefab is cached in the array, so Resources.Load runs only the first time
        // each slot is used.
        if (CollectEffs[num] == null)
        {
            string path = num + "_ChangingCollectEffPrefab";
            CollectEffs[num] = Resources.Load("AllEff/ChangingCollectEff/" + path) as GameObject;
        }
        GameObject SingleLine = Instantiate(CollectEffs[num]) as GameObject;
        SingleLine.name = "CollectEffs";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -90f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);

        // The effect destroys itself after CollectEffsKillTime, which the calling branch may have
        // just set.
        Destroy(SingleLine, CollectEffsKillTime);

    }
    /// <summary>
    /// 创建wild射击的动画
    /// </summary>
    void CreateShootgingAnim()
    {
        // One projectile per target index; all are spawned in the same frame.
        int sum = 0;
        System.Collections.Generic.List<int> Chengeinkdex = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
        for (int i = 0; i < Chengeinkdex.Count; i++)
        {
            sum = Chengeinkdex[i];
            CreatShootWildObj(sum, ShootingAnim_pre);
        }
    }

    #endregion

    /// <summary>
    /// 清理射击
    /// </summary>
    void CleanShootWildObjAndCreatWild(int index)
    {
        // Each hit turns its target cell into a wild with the boom option; the last expected hit
        // destroys every projectile and starts the shared end delay.
        m_ShootNumGo++;
        CreatWildObj(index, RewardAnim_pre, true);
        // m_ShootNumGo is reset here, so a new shoot sequence counts from zero.
        if (m_ShootNumGo >= m_ShootNum)
        {
            //全部射击完成，清理
            m_ShootNumGo = 0;
            if (m_ShootWildList.Count > 0)
            {
                for (int i = 0; i < m_ShootWildList.Count; i++)
                {
                    GameObject.Destroy(m_ShootWildList[i].gameObject);
                }
                m_ShootWildList.Clear();
            }

            // Both branches start the same 0.5 s end delay before the callback.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
            {
                //全部射击完成，回调
                m_IfEndDelay = true;
            }
            else
            {
                m_IfEndDelay = true;//0.51秒回调
            }
        }
    }
    /// <summary>
    /// Destroys every change-wild overlay and the ChWildDouble object; it runs at each StartSpin.
    /// </summary>
    void CleanWildObj()
    {
        if (m_ChangeWildList.Count > 0)
        {
            for (int i = 0; i < m_ChangeWildList.Count; i++)
            {
                Destroy(m_ChangeWildList[i]);
            }
            m_ChangeWildList.Clear();
        }
        if (ChWildDoubleObj != null)
        {
            Destroy(ChWildDoubleObj);
            ChWildDoubleObj = null;
        }

    }
    #endregion

    #region 动画音效



    /// <summary>
    /// Skips playing when the clip is already playing, so overlays spawned in quick succession do
    /// not stack the sound.
    /// </summary>
    void PlayChangeIconEff()
    {
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
    }

    void StopChangeIconEff()
    {
        // Stops only when this clip is playing and its source is known; a null source means the
        // clip was never started here.
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio) && m_ChangeIconSource != null)
        {
            m_ChangeIconSource.Stop();
        }
    }

    /// <summary>
    /// The source is not stored, so this sound is never stopped early.
    /// </summary>
    void PlayChangeWildEff()
    {
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeWildAudio))
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeWildAudio, false);
        }
    }

    /// <summary>
    /// The implicit bool on the AudioClip guards against the clip being missing in missions without
    /// stand wilds.
    /// </summary>
    void PlayStandWildEff()
    {
        if (m_StandWildAudio && !m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_StandWildAudio))
        {
            m_StandWildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_StandWildAudio, false);
        }
    }

    void StopStandWildEff()
    {
        if (m_StandWildAudio && m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_StandWildAudio) && m_StandWildSource != null)
        {
            m_StandWildSource.Stop();
        }
    }

    /// <summary>
    /// Called by the respin timer; stays silent until CreateRespinMain has loaded the sleigh clip.
    /// </summary>
    void PlaySantaSleighEff()
    {
        if (m_SantaSleighAudio && !m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SantaSleighAudio))
        {
            m_SantaSleighSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SantaSleighAudio, false);
        }
    }

    void StopSantaSleighEff()
    {
        if (m_SantaSleighAudio && m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SantaSleighAudio) && m_SantaSleighSource != null)
        {
            m_SantaSleighSource.Stop();
        }
    }
    #endregion

    #region 点出格子动画

    /// <summary>
    /// 触发麻将动画
    /// </summary>
    public void F_StartBlockIconAnim(EM_IconBlockType NowType)
    {
        // Stores the block type, which ShowCombBox passes on to the spawned animation's Init.
        m_BlockType = NowType;
        ShowCombBox();
    }

    /// <summary>
    /// 添加麻将动画
    /// </summary>
    void ShowCombBox()
    {
        // The animation is anchored at V_BlockStartIconIndex and then shifted 92 units left and 92
        // up from that cell's position, at a fixed z of -21.
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BlockStartIconIndex);
        pos.x -= 92;
        pos.y += 92;
        Vector3 showTestPosition = new Vector3(pos.x, pos.y, -21.0f);

        // m_BlockAnim tracks one block; StartSpin removes it through CleanBlockAnim.
        m_BlockAnim = Instantiate(CombBoxAnim_pre) as GameObject;
        m_BlockAnim.name = "block";
        m_BlockAnim.transform.parent = transform;
        m_BlockAnim.transform.localPosition = showTestPosition;
        m_BlockAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        CombBlockAnim_pre CombScp = m_BlockAnim.GetComponent<CombBlockAnim_pre>();
        if (CombScp != null)
        {
            CombScp.Init(m_BlockType);
        }
    }

    //添加麻将隐藏
    void CleanBlockAnim()
    {
        if (m_BlockAnim != null)
        {
            Destroy(m_BlockAnim);
            m_BlockAnim = null;
        }
    }
    #endregion

    #region 点出格子大动画
    /// <summary>
    /// 触发麻将大动画
    /// </summary>
    public void F_StartBigIconAnim(EM_BigAdminType NowType, GameObject backObj, string backFun)
    {
        // The callback runs when BigIconAnim_pre reports back through playBigIconAnimEnd, and the
        // animation is destroyed just after.
        m_BigIconAnimCallBackObj = backObj;
        m_BigIconAnimCallBackFun = backFun;
        m_BigIconAnimType = NowType;
        ShowBigIconAnim();
    }

    /// <summary>
    /// 添加麻将大动画
    /// </summary>
    void ShowBigIconAnim()
    {
        // Anchored at V_BigIconAdminIndex, moved left by half of V_RowPexL and up by half of
        // V_RowPexW.
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndex);
        pos.x -= m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexL / 2;
        pos.y += m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW / 2;
        Vector3 showTestPosition = new Vector3(pos.x, pos.y, -10.0f);

        m_BigIconAnim = Instantiate(BigIconAnim_pre) as GameObject;
        m_BigIconAnim.name = "BigIconAnim";
        m_BigIconAnim.transform.parent = transform;
        m_BigIconAnim.transform.localPosition = showTestPosition;
        m_BigIconAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        BigIconAnim_pre CombScp = m_BigIconAnim.GetComponent<BigIconAnim_pre>();
        if (CombScp != null)
        {
            // The animation is given this GameObject and the name "playBigIconAnimEnd" to call
            // when it finishes.
            CombScp.Init(m_BigIconAnimType, this.gameObject, "playBigIconAnimEnd");
        }
    }

    void playBigIconAnimEnd()
    {
        if (m_BigIconAnimCallBackObj != null)
        {
            m_BigIconAnimCallBackObj.SendMessage(m_BigIconAnimCallBackFun);
        }

        CleanBigIconAnim();
    }

    //添加麻将大动画隐藏
    void CleanBigIconAnim()
    {
        if (m_BigIconAnim != null)
        {
            Destroy(m_BigIconAnim);
            m_BigIconAnim = null;
        }
    }
    #endregion

    #region 播放视频动画
    /// <summary>
    /// 开始播放视频
    /// </summary>
    /// <param name="backObj"></param>
    /// <param name="backFun"></param>
    public void F_StartMoviePlay(GameObject backObj, string backFun)
    {
        // Only stores the callback and raises m_IsWaitPlay; CheckPlayMovieInfo is what actually
        // opens the movie alert.
        m_MovieCallBackObj = backObj;
        m_MovieCallBackFun = backFun;
        m_IsWaitPlay = true;
    }

    void CheckPlayMovieInfo()
    {
        // Plays only when the mission lists CombBlock among its movie triggers; the alert calls
        // playMovieEnd when the movie closes.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.requireMovie.Contains(EM_PlayMovieTrigger.CombBlock))
        {
            string url = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayGameMovie, url, this.gameObject, "playMovieEnd");
        }
    }

    void playMovieEnd()
    {
        if (m_MovieCallBackObj != null)
        {
            m_MovieCallBackObj.SendMessage(m_MovieCallBackFun);
        }
    }
    #endregion

    #region 竖排Wild共享一局

    void CheckLockWild()
    {
        // Runs on SpinEnd, and only for missions with the freeLockWild style.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.freeLockWild))
        {
            // Wilds already locked but absent from the new list stay until a spin reports an empty
            // list, because only that path clears them.
            int LockNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex.Count;
            if (LockNum > 0)
            {
                for (int i = 0; i < LockNum; i++)
                {
                    CreatLockWildObj(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex[i], RewardAnim_pre);
                }
            }
            else
            {
                // An empty list keeps the locked wilds in two cases: the CollectWildTwo plus
                // OnlyWildTwo combination, and the "bg" sound type without WolfWild entries;
                // everything else is cleared.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectWildTwo") && m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("OnlyWildTwo"))
                {

                }
                else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundType=="bg"&& m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WolfWild.Count<1)
                {
                    //不清理
                }
                else
                    CleanAllLockWild();
            }
        }
    }

    /// <summary>
    /// The ContainsKey check makes repeated calls for the same cell harmless, which is what allows
    /// CheckLockWild to resend the full list after every spin.
    /// </summary>
    void CreatLockWildObj(int index, GameObject preObj)
    {
        //用于监听icon替换了wild的时候，这个时候替换icon的同事，进行wildlock的刷新
        if (!m_LockWildObj.ContainsKey(index))
        {
            PlayLockWildEffNew();
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            GameObject SingleLine = Instantiate(preObj) as GameObject;
            SingleLine.name = "wildAnim_" + index;
            SingleLine.transform.parent = transform;
            SingleLine.transform.localPosition = pos;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                float zz = 4.0f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                SingleLine.transform.localPosition = new Vector3(SingleLine.transform.localPosition.x, SingleLine.transform.localPosition.y, SingleLine.transform.localPosition.z + zz);
            }
            SingleLine.transform.localScale = new Vector3(1, 1, 1);
            m_LockWildObj.Add(index, SingleLine);

            // In the "bg" mode the wild is told its cell so it can show its background;
            // CleanAllLockWild removes these only at free-spin end or on a network error.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundType == "bg" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WolfWild.Count < 1)
            {
                SingleLine.GetComponent<RewardAnim_pre>().SetWolfBg(index);
            }
        }
    }

    void CleanAllLockWild()
    {
        if (m_LockWildObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> danwild in m_LockWildObj)
            {
                Destroy(danwild.Value);
            }
            m_LockWildObj.Clear();
        }
    }
    #region 站着的Wild
    /// <summary>
    /// Mirrors CheckLockWild for ordinary icons, but for every slot type; an empty V_LockIconIndex
    /// removes all locked icons.
    /// </summary>
    void CheckLockIcon()
    {
        int numLine = m_ControlMgr.m_DBMgr.m_slotsDB.V_LockIconIndex.Count;
        if (numLine > 0)
        {
            for (int i = 0; i < numLine; i++)
            {
                CreatLockIconObj(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockIconIndex[i]);
            }
        }
        else
        {
            CleanAllLockIcon();
        }
    }

    void CreatLockIconObj(int index)
    {
        if (!m_LockIconObj.ContainsKey(index))
        {
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            // Reads the icon shown in the cell now, so the overlay copies whatever symbol the spin
            // landed there.
            string iconStr = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(index);
            GameObject SingleLine = Instantiate(LockIcon_pre) as GameObject;
            SingleLine.name = "IconAnim_" + index;
            SingleLine.transform.parent = transform;
            SingleLine.transform.localPosition = pos;
            LockIcon_pre LockIconScp = SingleLine.GetComponent<LockIcon_pre>();
            if (LockIconScp != null)
            {
                LockIconScp.InitLockIcon(iconStr);
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                float zz = 4.0f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                SingleLine.transform.localPosition = new Vector3(SingleLine.transform.localPosition.x, SingleLine.transform.localPosition.y, SingleLine.transform.localPosition.z + zz);
            }
            SingleLine.transform.localScale = new Vector3(1, 1, 1);
            m_LockIconObj.Add(index, SingleLine);
        }
    }

    void CleanAllLockIcon()
    {
        if (m_LockIconObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> danicon in m_LockIconObj)
            {
                Destroy(danicon.Value);
            }
            m_LockIconObj.Clear();
        }
    }
    #endregion
    #endregion

    #region 免费Wild预存
    /// <summary>
    /// RowNum counts from 1: column 3 reads V_AddIconEachRow[2] to get a cell in that column for
    /// its x position.
    /// </summary>
    public void CreateFreeSpinBigWild(int RowNum)
    {
        int index = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[RowNum - 1];
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        FreeSpinBigWildObj = Instantiate(FreeSpinBigWildPre) as GameObject;
        FreeSpinBigWildObj.transform.parent = transform;
        // Only the x comes from the cell; y is fixed at 59.5 and z at -3, so the wild covers the
        // whole column.
        FreeSpinBigWildObj.transform.localPosition = new Vector3(pos.x, 59.5f, -3f);
        FreeSpinBigWildObj.transform.localScale = new Vector3(1, 1, 1);
        BigRankWildAnim_pre BigwildAnim = FreeSpinBigWildObj.GetComponent<BigRankWildAnim_pre>();
        if (BigwildAnim != null)
        {
            BigwildAnim.InitBigRankWildAnim(1);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    /// <summary>
    /// Called when icon animations start, and from ResetSlotRes after free spins end.
    /// </summary>
    void DestoryFreeSpinBigWild()
    {
        if (FreeSpinBigWildObj != null)
        {
            Destroy(FreeSpinBigWildObj.gameObject);
            FreeSpinBigWildObj = null;
        }
    }
    /// <summary>
    /// Unlike CreateFreeSpinBigWild, indexPos counts from 0 and is the dictionary key, so one big
    /// wild per column can be locked.
    /// </summary>
    public void CreateLockBigWild(int indexPos)
    {
        if (BigWildObjDic.ContainsKey(indexPos))
            return;

        int index = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[indexPos];
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject BigWildObj = Instantiate(FreeSpinBigWildPre) as GameObject;
        BigWildObj.transform.parent = transform;
        BigWildObj.transform.localPosition = new Vector3(pos.x, 59.5f, -3f);
        BigWildObj.transform.localScale = new Vector3(1, 1, 1);
        BigRankWildAnim_pre BigwildAnim = BigWildObj.GetComponent<BigRankWildAnim_pre>();

        // The object is registered before its animation is set up, so DestoryLockBigWild can still
        // find it if no BigRankWildAnim_pre is present.
        BigWildObjDic.Add(indexPos, BigWildObj);

        if (BigwildAnim != null)
        {
            // SetDeep receives the column index before the animation starts.
            BigwildAnim.SetDeep(indexPos);
            BigwildAnim.InitBigRankWildAnim(1);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    /// <summary>
    /// Ignores columns without a big wild, so it may be called for any column.
    /// </summary>
    public void DestoryLockBigWild(int indexPos)
    {
        if (BigWildObjDic.ContainsKey(indexPos))
        {
            Destroy(BigWildObjDic[indexPos]);
            BigWildObjDic.Remove(indexPos);
        }
    }
    #endregion

    #region LockLove换背景
    /// <summary>
    /// Applies the free-spin look; every step requires free spins to remain, so calling it outside
    /// free spins does nothing.
    /// </summary>
    void CheckNeedChangeBG()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            CreateFreeSpinBigWild(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild);
        }

        // Which jackpot status method runs depends on the panel type and V_FlyWildRankNum: types 0
        // or 1 with a fly-wild count other than 2 use the third variant, and all other cases use
        // the second.
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0) && m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum != 2)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus3(false);
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus2(false);
            }
        }

        // && binds tighter than ||, so this holds for OneJackPot alone, or for ALLjackPot when the
        // panel type is 1.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot" || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus(false);
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D jackpotText = null;
            // Prefers the "freeSlot2" texture and falls back to "freeSlot"; both names are looked
            // up in the current mission's resource pack.
            jackpotText = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(NowGameName, "freeSlot2");
            if (jackpotText == null)
            {
                jackpotText = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(NowGameName, "freeSlot");
            }
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, jackpotText);

            RefrushOtherImg();
            // Setting the scale after the texture swap keeps the background at 1560 by 1000.
            BackGroundImg.transform.localScale = new Vector3(1560f, 1000f, 0f);
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            // The configured number is an index into BackGroundEff; the effect is switched on here
            // and off in ResetSlotRes.
            BackGroundEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff)].SetActive(true);
        }
    }

    void ResetSlotRes()
    {
        // Mirrors CheckNeedChangeBG for the end of free spins, with each step conditioned on
        // V_FreeSpinNum being 0 or less.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            DestoryFreeSpinBigWild();
        }

        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0) && m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum != 2)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus3(true);
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus2(true);
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot" || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus(true);
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D jackpotText = null;
            // Texture fallback order: "slots3", then "slots2", then "slots".
            jackpotText = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(NowGameName, "slots3");
            if (jackpotText == null)
            {
                jackpotText = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(NowGameName, "slots2");
                if (jackpotText == null)
                {
                    jackpotText = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(NowGameName, "slots");
                }
            }
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, jackpotText);

            RefrushOtherImg();
            BackGroundImg.transform.localScale = new Vector3(1560f, 1000f, 0f);
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            BackGroundEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff)].SetActive(false);
        }
    }
    //刷新图片
    void RefrushOtherImg()
    {
        // Refreshes the reel icons and marks the three foreground sprites as changed after the
        // background texture has been swapped.
        Slot5_3Obj.F_RefrushAllIcon();
        FontGroundImg.MarkAsChangedLite();
        UpFontImg.MarkAsChangedLite();
        DownFontImg.MarkAsChangedLite();
    }
    #endregion

    #region 站着的wild
    /// <summary>
    /// 开始站着的Wild动画
    /// </summary>
    public void F_PlayStandWildAnim(GameObject backObj, string backFun)
    {
        //站着的wild动画播放完成后进行动画回调退出
        m_CallBackObj = backObj;
        // Sets the shared callback pair; the end delay starts at once, so the callback arrives 0.5
        // s later however long the stand animation runs.
        m_CallBackFun = backFun;
        m_IfEndDelay = true;
        CreateStandWildAnim();
    }

    /// <summary>
    /// 生成站着的wild
    /// </summary>
    void CreateStandWildAnim()
    {
        //玩家播放音效
        PlayStandWildEff();

        // V_StandWildPos is a comma-separated list of cell indices, and int.Parse throws on an
        // empty or non-numeric entry.
        string NowPos = string.Empty;
        string[] LockLovePos = m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos.Split(',');
        //额外条件加到配置表
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon == string.Empty && !m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin == true)
        {
            //lord 基础游戏 standwild重复出现
            for (int i = 0; i < LockLovePos.Length; i++)
            {
                // Base-game path with no V_LoneIconIcon: only the first position is used and the
                // rest is written back. Example: "3,7,12" creates a wild at 3 and leaves "7,12";
                // the next call uses 7.
                if (i > 0)
                {
                    NowPos += LockLovePos[i];
                    if (i < LockLovePos.Length - 1)
                    {
                        NowPos += ",";
                    }
                }
            }
            CreateStandWildObj(int.Parse(LockLovePos[0]));
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos = NowPos;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = NowPos;
        }
        else
        {
            //如果锁定，那么就判断锁定列表中是否存在
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildLock)
            {
                // With stand-wild locking, positions already in StandWildLock are skipped, so
                // wilds carried over from earlier free spins are not duplicated.
                for (int i = 0; i < LockLovePos.Length; i++)
                {
                    int num = int.Parse(LockLovePos[i]);
                    if (!StandWildLock.Contains(num))
                    {
                        CreateStandWildObj(num);
                        StandWildLock.Add(num);
                    }

                }
            }
            else
            {
                for (int i = 0; i < LockLovePos.Length; i++)
                {
                    CreateStandWildObj(int.Parse(LockLovePos[i]));
                }
            }
            // Outside the one-at-a-time path, the whole list is consumed and both position strings
            // are emptied.
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos = string.Empty;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = string.Empty;
        }

    }

    /// <summary>
    /// Places the standing icon at the cell's x and y with a fixed z of -13, then starts the named
    /// animation on it.
    /// </summary>
    public void CreateIconStand(int pos, string AnimName)
    {
        Vector3 pos2 = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
        GameObject SingleLine2 = Instantiate(StandIconAnim_pre) as GameObject;
        SingleLine2.name = "StandIcon_" + pos;
        SingleLine2.transform.parent = transform;
        SingleLine2.transform.localPosition = new Vector3(pos2.x, pos2.y, -13f);
        SingleLine2.transform.localScale = new Vector3(1, 1, 1);

        RewardAnim256_pre RewardAnimScp2 = SingleLine2.GetComponent<RewardAnim256_pre>();
        if (RewardAnimScp2 != null)
        {
            RewardAnimScp2.InitRewardAnim(AnimName);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
        StandIconList.Add(SingleLine2);
    }

    /// <summary>
    /// Creates a standing wild for one cell and gives its script this manager, the column and the
    /// icon number found there.
    /// </summary>
    void CreateStandWildObj(int pos)
    {
        Vector3 pos2 = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
        int iconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos);
        int rowIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(pos);

        GameObject SingleLine2 = Instantiate(StandWildAnim_pre) as GameObject;
        SingleLine2.name = "StandWild_" + pos;
        SingleLine2.transform.parent = transform;
        // With V_LoneIconIcon set, the height comes from the column's added-icon y plus
        // V_RowPexW*(start - 1 + (n % 2 - 1)*0.5), where start is the big-icon start and n the
        // icons per column. Example: n = 4 and start 2 give 0.5*V_RowPexW; n = 5 gives
        // 1*V_RowPexW.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
        {
            int exitsBigIconStartIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(rowIndex);
            float addHight = 0;

            addHight = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[rowIndex]).y + m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW * (exitsBigIconStartIndex - 1 + (m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[rowIndex] % 2 - 1) * 0.5f);

            SingleLine2.transform.localPosition = new Vector3(pos2.x, addHight, -13f);
        }
        else
        {
            // Without that setting, every standing wild sits at a fixed y of 57.
            SingleLine2.transform.localPosition = new Vector3(pos2.x, 57f, -13f);
        }

        SingleLine2.transform.localScale = new Vector3(1, 1, 1);

        StandWildAnim_pre RewardAnimScp2 = SingleLine2.GetComponent<StandWildAnim_pre>();
        if (RewardAnimScp2 != null)
        {
            RewardAnimScp2.F_Init(this, rowIndex, iconNum);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
        StandWildList.Add(SingleLine2);
    }

    /// <summary>
    /// Each list is cleared after destroying its objects; the stand sound stops whenever either
    /// list held something.
    /// </summary>
    void CleanAllStandAnimObj()
    {
        //清理老wild
        if (StandWildList.Count > 0)
        {
            StopStandWildEff();
            for (int i = 0; i < StandWildList.Count; i++)
            {
                Destroy(StandWildList[i]);
            }
            StandWildList.Clear();
        }

        //清理老wild
        if (StandIconList.Count > 0)
        {
            StopStandWildEff();
            for (int i = 0; i < StandIconList.Count; i++)
            {
                Destroy(StandIconList[i]);
            }
            StandIconList.Clear();
        }
    }
    #endregion /////////////

    #region JackPotMain

    /// <summary>
    /// Stores the callback, then builds the jackpot overlay; when V_JackPotBarName is not
    /// "JackPotBar", nothing is created and the callback is never sent.
    /// </summary>
    public void F_PlayJackPot(GameObject backObj, string backFun)
    {
        m_JackPotCallBackObj = backObj;
        m_JackPotCallBackFun = backFun;

        CreateJackPotMain();

    }

    void CreateJackPotMain()
    {
        //全部都是777才会触发jackpot
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
        {
            // The overlay gets this GameObject through Init so that it can report back to
            // EndJackPot.
            GameObject SingleLine = Instantiate(JackPotMainPre) as GameObject;
            SingleLine.name = "JackPot";
            SingleLine.transform.parent = transform;
            SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
            SingleLine.transform.localScale = new Vector3(1, 1, 1);
            JackPotScp = SingleLine.GetComponent<JackPotMain_pre>();
            if (JackPotScp != null)
            {
                JackPotScp.Init(this.gameObject);
            }
            else
            {
                Debug.LogError("没有找到JackPot动画");
            }
        }
    }

    /// <summary>
    /// Acts only when an overlay was created: it sends the callback first and then destroys the
    /// overlay.
    /// </summary>
    void EndJackPot()
    {
        if (JackPotScp != null)
        {
            if (m_JackPotCallBackObj != null)
            {
                m_JackPotCallBackObj.SendMessage(m_JackPotCallBackFun);
            }
            Destroy(JackPotScp.gameObject);
        }
    }
    #endregion

    #region DragonsMain

    /// <summary>
    /// Same pattern as the jackpot, gated on V_DragonsBarName being "DragonsBar".
    /// </summary>
    public void F_PlayDragons(GameObject backObj, string backFun)
    {
        m_DragonsCallBackObj = backObj;
        m_DragonsCallBackFun = backFun;

        CreateDragonsMain();

    }

    void CreateDragonsMain()
    {
        //全部都是777才会触发Dragons
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            GameObject SingleLine = Instantiate(DragonsMainPre) as GameObject;
            SingleLine.name = "Dragons";
            SingleLine.transform.parent = transform;
            SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
            SingleLine.transform.localScale = new Vector3(1, 1, 1);
            DragonsScp = SingleLine.GetComponent<DragonsMain_pre>();
            if (DragonsScp != null)
            {
                DragonsScp.Init(this.gameObject);
            }
            else
            {
                Debug.LogError("没有找到Dragons动画");
            }
        }
    }

    /// <summary>
    /// Guarded by DragonsScp, so it does nothing when CreateDragonsMain did not spawn an overlay.
    /// </summary>
    void EndDragons()
    {
        if (DragonsScp != null)
        {
            if (m_DragonsCallBackObj != null)
            {
                m_DragonsCallBackObj.SendMessage(m_DragonsCallBackFun);
            }
            Destroy(DragonsScp.gameObject);
        }
    }
    #endregion

    #region Respin
    /// <summary>
    /// Loads the "RespinTrigger" clip once and keeps it for later respins; if the pack lacks it,
    /// the clip stays null.
    /// </summary>
    void initRespinSound()
    {
        if (m_RespinAudio == null)
        {
            string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "RespinTrigger") != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "RespinTrigger");
            }
        }
    }
    void PlayRespinSound()
    {
        // Plays only when sound effects are enabled; the source is kept so EndRespin can stop it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_RespinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, false);
        }
    }
    void StopRespinSound()
    {
        if (m_RespinSource != null && m_RespinSource.isPlaying)
        {
            m_RespinSource.Stop();
        }
    }
    /// <summary>
    /// Call order: the overlays and one-shot flags are set up first, then the trigger sound is
    /// loaded and played.
    /// </summary>
    public void F_PlayRespin(GameObject backObj, string backFun, bool IfSpin)
    {
        m_IfSpin = IfSpin;
        m_RespinCallBackObj = backObj;
        m_RespinCallBackFun = backFun;

        CreateRespinMain();

        initRespinSound();
        PlayRespinSound();
    }

    void CreateRespinMain()
    {
        // V_Respin holds the respin type number; a value other than None selects
        // RespinMainPreEff[V_Respin - 1], so "2" uses slot 1, and it also starts the 2 s sleigh
        // timer.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != ((int)Slot_RespinType.None).ToString())
        {
            //结束动画
            GameObject SingleLine2 = Instantiate(RespinMainPreEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin) - 1]) as GameObject;
            SingleLine2.name = "wildAnimEff_";
            SingleLine2.transform.parent = transform;
            SingleLine2.transform.localPosition = Vector3.zero;
            SingleLine2.transform.localScale = new Vector3(1, 1, 1);

            if (m_SantaSleighAudio == null)
            {
                string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                //切换动画声音
                m_SantaSleighAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "SantaSleigh");
            }
            m_IfEndDelay2 = true;

        }
        // Maps an icon id to the list of cells that get a respin overlay with that icon.
        Dictionary<int, List<int>> RespinWildPosType = new Dictionary<int, List<int>>();
        //创建下一次影响的位置
        if (m_IfSpin)//spin的时候
        {
            // A real spin announces the respin with event parameter "1"; CleanAllRespin later
            // sends "0".
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "1");
            RespinWildPosType = m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAnim;
        }
        else
        {
            RespinWildPosType = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAnim;
        }
        // Each listed cell gets one overlay, and cells that already have one trigger a restart
        // instead.
        foreach (int danRespin in RespinWildPosType.Keys)
        {
            foreach (int index in RespinWildPosType[danRespin])
            {
                CreatRespinObj(index, danRespin, RespinMainPre);
            }
        }
        // Arms the one-shot guards so FirstEndRespin and EndRespin each act once per call.
        m_OnceEnd = true;
        m_OnceEnd2 = true;
    }
    /// <summary>
    /// Creates an overlay for a new cell; when the cell already has one, every tracked overlay
    /// restarts its animation.
    /// </summary>
    void CreatRespinObj(int index, int icon, GameObject preObj)
    {
        if (!m_RespinObj.ContainsKey(index))
        {
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            GameObject SingleLine = Instantiate(preObj) as GameObject;
            SingleLine.name = "wildAnim_" + index;
            SingleLine.transform.parent = transform;
            SingleLine.transform.localPosition = pos;
            // Uses the same z offset formula as CreatWildObj when the panel has variable icon
            // counts.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                Debug.Log("wildAnim_" + index);
                float zz = 4.0f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                SingleLine.transform.localPosition = new Vector3(SingleLine.transform.localPosition.x, SingleLine.transform.localPosition.y, SingleLine.transform.localPosition.z + zz);
            }
            SingleLine.transform.localScale = new Vector3(1, 1, 1);
            RespinMain_pre danRes = SingleLine.GetComponent<RespinMain_pre>();
            if (danRes != null)
            {
                danRes.Init(icon, this.gameObject);
            }
            // Keyed by cell so that a second respin round finds the overlay again.
            m_RespinObj.Add(index, SingleLine);
        }
        else//已创建，但是是第一次继续spin
        {
            // Runs once for each repeated cell, so several repeats restart every overlay several
            // times.
            foreach (int danRespin in m_RespinObj.Keys)
            {
                m_RespinObj[danRespin].GetComponent<RespinMain_pre>().StartAdmin();
            }
        }
    }

    /// <summary>
    /// Destroys every respin overlay and always sends the Respin "0" event, even when none existed.
    /// </summary>
    public void CleanAllRespin()
    {
        if (m_RespinObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> danicon in m_RespinObj)
            {
                Destroy(danicon.Value);
            }
            m_RespinObj.Clear();
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "0");
    }

    /// <summary>
    /// Acts only on the first call after CreateRespinMain; outside a real spin it copies the respin
    /// counts from the mission first.
    /// </summary>
    void FirstEndRespin()
    {
        if (m_OnceEnd2)
        {
            if (!m_IfSpin)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinNum;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll;
            }
            m_OnceEnd2 = false;
            // A remaining count of 2 shows the first label and 1 shows the second; any other value
            // shows neither.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 2)
            {
                ReSpinLabObj1.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 1)
            {
                ReSpinLabObj2.SetActive(true);
            }
        }
    }

    void EndRespin()
    {
        // Acts once: it hides both labels, sends the callback and then stops the trigger sound.
        if (m_OnceEnd)
        {
            ReSpinLabObj1.SetActive(false);
            ReSpinLabObj2.SetActive(false);
            m_OnceEnd = false;
            if (m_RespinCallBackObj != null)
            {
                m_RespinCallBackObj.SendMessage(m_RespinCallBackFun);
            }
            StopRespinSound();
        }
    }
    #endregion

    #region HotSymbolMain

    /// <summary>
    /// Builds the HotSymbol overlay; EndHotSymbol sends the callback and destroys it.
    /// </summary>
    public void F_PlayHotSymbol(GameObject backObj, string backFun)
    {
        m_HotSymbolCallBackObj = backObj;
        m_HotSymbolCallBackFun = backFun;

        CreateHotSymbolMain();

    }

    void CreateHotSymbolMain()
    {
        GameObject SingleLine = Instantiate(HotSymbolMainPre) as GameObject;
        SingleLine.name = "HotSymbol";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        HotSymbolScp = SingleLine.GetComponent<HotSymbolMain_pre>();
        if (HotSymbolScp != null)
        {
            HotSymbolScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到HotSymbol动画");
        }
    }

    void EndHotSymbol()
    {
        if (m_HotSymbolCallBackObj != null)
        {
            m_HotSymbolCallBackObj.SendMessage(m_HotSymbolCallBackFun);
        }
        // Assumes CreateHotSymbolMain found HotSymbolMain_pre, because a null HotSymbolScp makes
        // this line throw.
        Destroy(HotSymbolScp.gameObject);
    }
    #endregion

    #region PositionBonus

    /// <summary>
    /// Same create, callback and destroy cycle as HotSymbol, using the PositionBonus prefab.
    /// </summary>
    public void F_PlayPositionBonus(GameObject backObj, string backFun)
    {
        m_PositionBonusCallBackObj = backObj;
        m_PositionBonusCallBackFun = backFun;

        CreatePositionBonusMain();

    }

    void CreatePositionBonusMain()
    {
        GameObject SingleLine = Instantiate(PositionBonusMainPre) as GameObject;
        SingleLine.name = "PositionBonus";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        PositionBonusScp = SingleLine.GetComponent<PositionBonusMain_pre>();
        if (PositionBonusScp != null)
        {
            PositionBonusScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到PositionBonus动画");
        }
    }

    void EndPositionBonus()
    {
        if (m_PositionBonusCallBackObj != null)
        {
            m_PositionBonusCallBackObj.SendMessage(m_PositionBonusCallBackFun);
        }
        // Needs PositionBonusScp set by CreatePositionBonusMain; this destroy has no null guard.
        Destroy(PositionBonusScp.gameObject);
    }
    #endregion

    #region CompassWild

    /// <summary>
    /// Same cycle again with the CompassWild prefab.
    /// </summary>
    public void F_PlayCompassWild(GameObject backObj, string backFun)
    {
        m_CompassWildCallBackObj = backObj;
        m_CompassWildCallBackFun = backFun;

        CreateCompassWildMain();

    }

    void CreateCompassWildMain()
    {
        GameObject SingleLine = Instantiate(CompassWildMainPre) as GameObject;
        SingleLine.name = "CompassWild";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        CompassWildScp = SingleLine.GetComponent<CompassWildMain_pre>();
        if (CompassWildScp != null)
        {
            CompassWildScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到CompassWild动画");
        }
    }

    void EndCompassWild()
    {
        if (m_CompassWildCallBackObj != null)
        {
            m_CompassWildCallBackObj.SendMessage(m_CompassWildCallBackFun);
        }
        // Requires CompassWildScp to be set; there is no null guard here.
        Destroy(CompassWildScp.gameObject);
    }
    #endregion

    #region NtoNWild

    /// <summary>
    /// Same cycle with the NtoNWild prefab.
    /// </summary>
    public void F_PlayNtoNWild(GameObject backObj, string backFun)
    {
        m_NtoNWildCallBackObj = backObj;
        m_NtoNWildCallBackFun = backFun;

        CreateNtoNWildMain();

    }

    void CreateNtoNWildMain()
    {
        GameObject SingleLine = Instantiate(NtoNWildMainPre) as GameObject;
        SingleLine.name = "NtoNWild";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        NtoNWildScp = SingleLine.GetComponent<NtoNWildMain_pre>();
        if (NtoNWildScp != null)
        {
            NtoNWildScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到NtoNWild动画");
        }
    }

    void EndNtoNWild()
    {
        if (m_NtoNWildCallBackObj != null)
        {
            m_NtoNWildCallBackObj.SendMessage(m_NtoNWildCallBackFun);
        }
        // Requires NtoNWildScp to be set; there is no null guard here.
        Destroy(NtoNWildScp.gameObject);
    }
    #endregion

    #region IconWild

    /// <summary>
    /// IconWild overlays stay on screen after their callback; the next StartSpin removes them
    /// through CleanIconWild.
    /// </summary>
    public void F_CreateIconWildMain(GameObject backObj, string backFun)
    {
        m_IconWildCallBackObj = backObj;
        m_IconWildCallBackFun = backFun;
        CreateIconWildMain();
    }

    void CreateIconWildMain()
    {
        GameObject SingleLine = Instantiate(IconWildMainPre) as GameObject;
        SingleLine.name = "IconWild";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        IconWildScp = SingleLine.GetComponent<IconWildMain_pre>();
        if (IconWildScp != null)
        {
            IconWildScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到IconWild动画");
        }
    }

    /// <summary>
    /// Sends the callback only; the overlay is destroyed by CleanIconWild.
    /// </summary>
    void EndIconWild()
    {
        if (m_IconWildCallBackObj != null)
        {
            m_IconWildCallBackObj.SendMessage(m_IconWildCallBackFun);
        }
    }

    /// <summary>
    /// The reference is not cleared, and Unity's overloaded null check treats the destroyed object
    /// as null on later calls.
    /// </summary>
    void CleanIconWild()
    {
        if (IconWildScp != null)
        {
            Destroy(IconWildScp.gameObject);
        }
    }
    #endregion

    #region BigRankWild

    /// <summary>
    /// Like IconWild, the BigRankWild overlay lasts until the next StartSpin.
    /// </summary>
    public void F_CreateBigRankWildMain(GameObject backObj, string backFun)
    {
        m_BigRankWildCallBackObj = backObj;
        m_BigRankWildCallBackFun = backFun;
        CreateBigRankWildMain();
    }

    void CreateBigRankWildMain()
    {
        GameObject SingleLine = Instantiate(BigRankWildMainPre) as GameObject;
        SingleLine.name = "BigRankWild";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        BigRankWildScp = SingleLine.GetComponent<BigRankWildMain_pre>();
        if (BigRankWildScp != null)
        {
            // The overlay receives V_BigRankWild along with this GameObject.
            BigRankWildScp.Init(this.gameObject, m_ControlMgr.m_DBMgr.m_slotsDB.V_BigRankWild);
        }
        else
        {
            Debug.LogError("没有找到BigRankWild动画");
        }
    }

    void EndBigRankWild()
    {
        if (m_BigRankWildCallBackObj != null)
        {
            m_BigRankWildCallBackObj.SendMessage(m_BigRankWildCallBackFun);
        }
    }

    void CleanBigRankWild()
    {
        if (BigRankWildScp != null)
        {
            Destroy(BigRankWildScp.gameObject);
        }
    }
    #endregion

    #region Reveal

    /// <summary>
    /// Same create, callback and destroy cycle with the Reveal prefab.
    /// </summary>
    public void F_PlayReveal(GameObject backObj, string backFun)
    {
        m_RevealCallBackObj = backObj;
        m_RevealCallBackFun = backFun;

        CreateRevealMain();

    }

    void CreateRevealMain()
    {
        GameObject SingleLine = Instantiate(RevealMainPre) as GameObject;
        SingleLine.name = "Reveal";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        RevealScp = SingleLine.GetComponent<RevealMain_pre>();
        if (RevealScp != null)
        {
            RevealScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到JackPot动画");
        }
    }

    void EndReveal()
    {
        if (m_RevealCallBackObj != null)
        {
            m_RevealCallBackObj.SendMessage(m_RevealCallBackFun);
        }
        // Requires RevealScp to be set; there is no null guard here.
        Destroy(RevealScp.gameObject);
    }
    #endregion

    #region WildProp

    /// <summary>
    /// Same cycle with the WildProp prefab.
    /// </summary>
    public void F_PlayWildProp(GameObject backObj, string backFun)
    {
        m_WildPropCallBackObj = backObj;
        m_WildPropCallBackFun = backFun;

        CreateWildPropMain();

    }

    void CreateWildPropMain()
    {
        GameObject SingleLine = Instantiate(WildPropMainPre) as GameObject;
        SingleLine.name = "WildProp";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        WildPropScp = SingleLine.GetComponent<WildPropMain_pre>();
        if (WildPropScp != null)
        {
            WildPropScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到JackPot动画");
        }
    }

    void EndWildProp()
    {
        if (m_WildPropCallBackObj != null)
        {
            m_WildPropCallBackObj.SendMessage(m_WildPropCallBackFun);
        }
        // Requires WildPropScp to be set; there is no null guard here.
        Destroy(WildPropScp.gameObject);
    }
    #endregion

    #region MiddleBigIcon

    /// <summary>
    /// First stage: builds the overlay; EndMiddleBigIcon then sends the first callback.
    /// </summary>
    public void F_PlayMiddleBigIcon(GameObject backObj, string backFun)
    {
        m_MiddleBigIconCallBackObj = backObj;
        m_MiddleBigIconCallBackFun = backFun;

        CreateMiddleBigIconMain();

    }

    void CreateMiddleBigIconMain()
    {
        GameObject SingleLine = Instantiate(MiddleBigIconMainPre) as GameObject;
        SingleLine.name = "MiddleBigIcon";
        SingleLine.transform.parent = transform;
        SingleLine.transform.localPosition = new Vector3(0, 0, -1f);
        SingleLine.transform.localScale = new Vector3(1, 1, 1);
        MiddleBigIconScp = SingleLine.GetComponent<MiddleBigIconMain_pre>();
        if (MiddleBigIconScp != null)
        {
            MiddleBigIconScp.Init(this.gameObject);
        }
        else
        {
            Debug.LogError("没有找到JackPot动画");
        }
    }

    void EndMiddleBigIcon()
    {
        if (m_MiddleBigIconCallBackObj != null)
        {
            m_MiddleBigIconCallBackObj.SendMessage(m_MiddleBigIconCallBackFun);
        }

        // Without the event flag the overlay is hidden rather than destroyed, so
        // F_PlayMiddleBigIconEff can still find and destroy it.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIconEvent)
        {
            MiddleBigIconScp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Second stage, which must follow the first: without the event flag it calls back and destroys
    /// at once; otherwise it starts the effect and waits for EndMiddleBigIconEff.
    /// </summary>
    public void F_PlayMiddleBigIconEff(GameObject backObj, string backFun)
    {
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIconEvent)
        {
            if (backObj != null)
            {
                backObj.SendMessage(backFun);
            }
            Destroy(MiddleBigIconScp.gameObject);
        }
        else
        {
            // The callback pair is stored after StartEff, so an effect that finishes within that
            // same call would find it unset.
            MiddleBigIconScp.StartEff();
            m_MiddleBigIconEventCallBackObj = backObj;
            m_MiddleBigIconEventCallBackFun = backFun;
        }

    }

    /// <summary>
    /// Ends the second stage: it sends the stored callback and destroys the overlay.
    /// </summary>
    void EndMiddleBigIconEff()
    {
        if (m_MiddleBigIconEventCallBackObj != null)
        {
            m_MiddleBigIconEventCallBackObj.SendMessage(m_MiddleBigIconEventCallBackFun);
        }
        Destroy(MiddleBigIconScp.gameObject);
    }
    #endregion

    #region FreeSpinAniAnim
    /// <summary>
    /// 开始freeSpinAniAnim动画
    /// </summary>
    public void F_PlayFreeSpinAniAnim()
    {
        // Creates one animation per position in V_FreeSpinAniPos.
        CreateFreeSpinAniAnim();

    }
    /// <summary>
    /// Public way to remove them early; StartSpin also clears them.
    /// </summary>
    public void F_DesFreeSpinAniAnim()
    {
        CleanAllFreeSpinAniObj();
    }
    /// <summary>
    /// 生成freeSpinAniAnim
    /// </summary>
    void CreateFreeSpinAniAnim()
    {
        // Guards the database read below, as the other entry points do.
        safeUseDB();

        // Comma-separated cell indices; an empty or non-numeric entry makes int.Parse throw.
        string[] LockLovePos = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos.Split(',');
        for (int i = 0; i < LockLovePos.Length; i++)
        {
            CreateFreeSpinAniObj(int.Parse(LockLovePos[i]));
        }


    }

    /// <summary>
    /// Chooses the prefab by whether the column has a big icon: a start index above -1 selects the
    /// big-icon prefab.
    /// </summary>
    void CreateFreeSpinAniObj(int pos)
    {
        int rowIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(pos);
        int exitsBigIconStartIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(rowIndex);

        GameObject SingleLine2;
        if (exitsBigIconStartIndex > -1)
        {
            SingleLine2 = Instantiate(FreeSpinAniAnim_pre2) as GameObject;
        }
        else
        {
            SingleLine2 = Instantiate(FreeSpinAniAnim_pre) as GameObject;
        }

        SingleLine2.name = "FreeSpinAni" + pos;
        SingleLine2.transform.parent = transform;
        // Every instance is placed at the origin with z -2; the cell, column and big-icon start
        // are passed to F_Init for the component to use.
        SingleLine2.transform.localPosition = new Vector3(0, 0, -2f);
        SingleLine2.transform.localScale = new Vector3(1, 1, 1);

        FreeSpinAniAnim_pre FreeSpinAniAnimScp2 = SingleLine2.GetComponent<FreeSpinAniAnim_pre>();
        if (FreeSpinAniAnimScp2 != null)
        {
            FreeSpinAniAnimScp2.F_Init(pos, rowIndex, exitsBigIconStartIndex);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }
        // Tracked so that CleanAllFreeSpinAniObj can destroy it.
        freeSpinAniList.Add(SingleLine2);
    }

    /// <summary>
    /// Destroys every tracked free-spin animation and empties the list.
    /// </summary>
    void CleanAllFreeSpinAniObj()
    {
        //清理老wild
        if (freeSpinAniList.Count > 0)
        {

            for (int i = 0; i < freeSpinAniList.Count; i++)
            {
                Destroy(freeSpinAniList[i]);
            }
            freeSpinAniList.Clear();
        }
    }
    #endregion /////////////

    //锁定特效时间改为2.5秒
    void PlayLockWildEffNew()
    {

        // Looks up the "LockWildEff" clip on every call and plays a new copy; when the pack lacks
        // the clip, nothing plays.
        string NowGameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "LockWildEff") != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(NowGameName, "LockWildEff"), false);

        }
    }
}
