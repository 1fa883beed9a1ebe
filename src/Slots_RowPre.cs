/*
 * Drives one reel column of a slot machine as a vertical strip of recycled sprite icons, whose Y
 * position Update scrolls every frame. A spin runs in a fixed order: F_InitImg sets sizes and
 * speeds, Start builds the strip, F_RunOut starts a short upward wind-up, and BeginRoll scrolls
 * downward while icons from the bottom are recycled to the top. F_RecvEnd or a stop event then
 * runs CountStopIconPos, which writes the result and moves the threshold m_NextCheckPos. Passing
 * that threshold triggers an overshoot and an upward bounce, after which OnBounceInEnd rebases
 * coordinates and marks the strip as the outgoing one, which destroys itself during the next spin.
 * Icon names live in a shared string list from m_slotsDB.F_GetImg that is kept index-aligned with
 * m_ImgObj, while the grandparent Slots_5_4Pre and recvObj receive effects and the RowStartEnd and
 * RowInEnd messages.
 */
using UnityEngine;
using System.Collections.Generic;
using static MissionDB;
//滚轮属性
public class Slots_RowPre : ViewBase,EventHandler {
    public UIAtlas IconAtlas;
    public GameObject WildCircle;
    public GameObject ReSpinIconLable;
    public GameObject WildRoseCylinder;
    public GameObject WildEffCylinder;
    public GameObject IconAdnimWormAnim;
    public GameObject ScattarExtra;
    public GameObject SlotsPic_pre;
    public GameObject recvObj;
    public AudioClip SlotsStopSoundEffDef;
    private AudioClip SlotsStopSoundEff;
    /// <summary>
    /// Sprites of the strip ordered bottom to top; slot i is created at local y = i * m_IconH, and
    /// recycling moves entries of this list and of the F_GetImg(m_RowNum) name list together, so
    /// one index names the same icon in both.
    /// </summary>
    private List<UISprite> m_ImgObj = new List<UISprite>();
    /// <summary>
    /// Overlay objects (cylinders, position bonus labels, scatter extras) created on result cells
    /// by splitImgList; OnBounceInEnd shifts them with the icons, and ClearPositionLab destroys
    /// them when the next roll begins.
    /// </summary>
    private List<GameObject> m_PosBonusObj = new List<GameObject>();
    private MissionInfo m_myMission;
    /// <summary>
    /// Base icon count for the strip; InitStartRoll rounds it up to m_StartIconNum, a multiple of
    /// the visible row count, e.g. 12 with 3 rows gives 15 and with 5 rows also gives 15.
    /// </summary>
    private int StartIconNum = 12;
    private int m_RowNum = 0;
    private int m_StartIconNum = 40;
    private int AddIconNum = 0;
    /// <summary>
    /// Icons recycled each time the strip passes m_NextCheckPos; InitStartRoll derives it from
    /// AddIconNum, so with AddIconNum 0 it equals the visible row count.
    /// </summary>
    private int m_AddIconNum = 12;
    private int m_AddIndex = 0;//图标附加图片索引开始位置（row对应的index）
    /// <summary>
    /// Roll speeds in icon heights per second: BeginRoll multiplies the chosen one by m_IconH, e.g.
    /// 13 * 138 = 1794 local units per second. F_RunOut picks the No set for normal spins and the
    /// Free set for accelerated ones, with the Fast variants in fast mode, and F_InitImg copies the
    /// 4- or 5-suffixed sets over them for some slot types.
    /// </summary>
    private int SpeedNo = 13;
    private int SpeedFree = 14;
    private int SpeedNoFast = 20;
    private int SpeedFreeFast = 20;
    private int SpeedNo4 = 14;
    private int SpeedFree4 = 15;
    private int SpeedNoFast4 = 20;
    private int SpeedFreeFast4 = 20;
    private int SpeedNo5 = 14;
    private int SpeedFree5 = 15;
    private int SpeedNoFast5 = 20;
    private int SpeedFreeFast5 = 20;
    /// <summary>
    /// Speed of the current spin; the stop events and SpinStop in F_RecvEnd set it to 25.
    /// </summary>
    private int m_RollSpeed = 15;
    /// <summary>
    /// Speed44 is read in Update as a distance in icon heights above the stop threshold at which
    /// RowStartEnd is sent early; F_InitImg adds Speed44Add or Speed55Add to it, which gives 3 or
    /// 2.
    /// </summary>
    private float Speed55Add = 1f;
    private float Speed44 = 1f; //stop回弹速度
    private float Speed44Add = 2f; //stop回弹速度开始速度
    private float m_SpeedAddBack = 0;
    /// <summary>
    /// Rate multiplier on the Lerp parameter for both the wind-up and the bounce, so at 5 each Lerp
    /// reaches its end value after about 0.2 s.
    /// </summary>
    private float speed55 = 5f;
    private float StopDelayTime = 0.02f;
    /// <summary>
    /// Current scroll velocity in local units per second; positive values move the strip down, and
    /// negative values move it up during the wind-up and the bounce.
    /// </summary>
    private float m_movePos = 0f;
    /// <summary>
    /// Y value the strip must pass before Update acts on it, by recycling more icons, beginning the
    /// stop or reversing into the bounce.
    /// </summary>
    private float m_NextCheckPos = 0f;
    /// <summary>
    /// Y the strip takes this frame, computed from transform.localPosition before it is written
    /// back.
    /// </summary>
    private float m_nowRollPos = 0f;

    /// <summary>
    /// m_isRecv marks that the result is placed and that the next threshold crossing starts the
    /// stop; m_isRecv2 lets RowStartEnd be sent once per stop.
    /// </summary>
    private bool m_isRecv = false;
    private bool m_isRecv2 = false;
    private bool m_BeforRoll = false;
    private bool m_isRoll = false;
    private bool m_IfRollStart = false;
    /// <summary>
    /// Seconds a roll may last before the watchdog in Update unloads resource packs and switches to
    /// the UserLogin scene; m_RollStartGo counts up to it.
    /// </summary>
    private float m_RollStartTime = 60f;
    private float m_RollStartGo = 0;
    /// <summary>
    /// Set once the strip has landed; from then on it is the outgoing strip, which skips stop
    /// handling and is destroyed the next time it crosses its threshold.
    /// </summary>
    private bool m_IsDestroy = false;
    /// <summary>
    /// True for the strip built at scene start, which shows the row info at once and accepts the
    /// per-icon calls such as F_HideIconByIndex before it has landed.
    /// </summary>
    private bool m_IsFirstNew = false;
    private bool m_IsEndAnimStart = false;
    private bool m_IsRollEndNeedAnim = false;
    private bool m_IsSlowDown = false; //判断是否需要减速滑动
    private bool m_IsSlowDownStart = false; //开始减速

    private int m_RollUpSpeed = 10;
    private int m_RollSlowSpeed = 30;
    private float m_RollSlowLevel = 5f; //减速滑动的速度系数
    /// <summary>
    /// Overshoot past the stop point, stored as a negative value; Start sets it to -0.6 of an icon,
    /// e.g. an icon height of 138 gives -82.
    /// </summary>
    private int m_RollBackHeight; //起始图标的高度
    private int m_RollFixPosY = -69; //矫正Y坐标

    private int m_IconH = 138;   //图标每个的高度
    private int m_IconHPic = 184;   //图标长度
    private int m_IconW = 184;
    private int m_IconStart = -138; //开始图标位置
    /// <summary>
    /// Twice the visible row count; the index maths treat the top m_IconSlotIndex entries of
    /// m_ImgObj as the window, with the result cells in its lower half.
    /// </summary>
    private int m_IconSlotIndex;
    private int m_IconSlotRow;
    /// <summary>
    /// Slot index that the next recycled icon takes; its y is m_IconStart + index * m_IconH, and
    /// OnBounceInEnd resets it to m_StartIconNum.
    /// </summary>
    private int m_nowIconPos = 0;
    /// <summary>
    /// Icons of travel that CountStopIconPos keeps before landing; FastMode events set it to
    /// m_IconSlotIndex in both cases.
    /// </summary>
    private int m_fastMode = 0;

    private float slowDownTime = 2f;
    private float slowDownTimeGo = 0f;
    private bool m_IfFase = false;
    private bool m_ifFreeSpin = false;
    private bool m_IfBonusScatterDelay = false;
    private float m_BonusScatterDelayTime = 2f;
    private float m_BonusScatterDelayLongTime = 2f;
    /// <summary>
    /// Countdown for a bonus or scatter delay; F_RecvEnd sets it, and Update stops the column when
    /// it reaches zero.
    /// </summary>
    private float m_BonusScatterDelayTimeGo = 10f;
    private bool m_SlowUpFrist = false;
    private bool m_SlowDownFirst = false;
    private bool m_IfScattarBonusSpeed = false;
    /// //////////////////////////////新老虎机新添
    [HideInInspector]
    public GameObject[] CircleObjArr = new GameObject[30]; //自动Spin时的圈圈.
    /// <summary>
    /// Per-icon arrays indexed like m_ImgObj, so they cover strips of at most 30 icons;
    /// ReSpinObjArr holds the respin labels that splitImgList places.
    /// </summary>
    private GameObject[] ReSpinObjArr = new GameObject[30];
    private GameObject[] ReSpinObjArr2 = new GameObject[30];
    private float m_SlowDownTimeAdd = 0;
    private float m_SlowUpTimeAdd = 0;
    private float m_RespinTime = 0.02f;
    private bool m_NewStopVoice = false;
    private int StopSoundType;
    private float m_RespinnewGo = 0;
    //////////////////////////////////////////////////
    /////滚动停止添加音效
    private bool m_DelayNext = false; //根据这个确定播放音效时机
    //////**************bonus延迟滚动******************////
    //检测IconListbonus的个数是否两个，是则减速，且播放音效
    List<int> m_IconBonusList = new List<int>(); //假数据在单个列中的位置
    /// <summary>
    /// Flat icon indexes of the first bonus and scatter cells found in earlier columns; F_RecvEnd
    /// clears a list once it holds exactly two.
    /// </summary>
    List<int> m_IconScatteeList = new List<int>();
    //确定滚轮减速时有几个Bonus
    private int m_SlowIconNum = 0;
    //////////////////////////////改变每行最后结束时的图标值
    private bool m_EndChangeIcon = false; //判断是否需要改变
    private int m_EndChangeIconIndex = 0; //改变的图片Id
    //检测停止时的音效是否播放
    private bool m_checkOnceEnd = false;
    //cylinder
    List<string> WildRoseCylinderNum = new List<string>();
    /// <summary>
    /// Optional clip played when a run-row cylinder appears; initSoundEff loads it from the
    /// mission's resource pack.
    /// </summary>
    private AudioClip m_AudioEffCylinder = null; //声音
    /// <summary>
    /// Must run before Start, because InitStartRoll divides by the visible row count set here.
    /// Reads icon sizes and this column's visible rows from m_slotsDB, empties the column's shared
    /// name list, picks a speed table by SlotType, and lets non-zero database speeds and delays
    /// override that table.
    /// </summary>
    public void F_InitImg(int rowNum, bool isFirst,int SlotType = 0,float StartY = 0) {
		safeUseDB ();
        m_RowNum = rowNum;
        m_IsFirstNew = isFirst;

        m_IconH = m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW;
        m_IconHPic = m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexL;
        m_IconStart = 0;
        // Visible icons in this column; m_IconSlotIndex and m_fastMode both start at twice this
        // number.
        m_IconSlotRow = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum];
        m_IconSlotIndex = m_IconSlotRow * 2;
        m_fastMode = m_IconSlotIndex;
        // Centres the visible rows at minus half of (rows - 1) icon heights, e.g. 3 rows of 138
        // give -138 and 4 rows give -207.
        m_RollFixPosY = (int)(-((m_IconSlotRow - 1) * 1.0f / 2) * m_IconH);
        m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Clear();
        // Types 1 and 2 copy the 4-suffixed speeds and raise Speed44 to 3; type 3 also raises
        // StartIconNum to 20, copies the 5-suffixed speeds and raises Speed44 to 2; all other
        // types keep the defaults.
        switch (SlotType) {
            case 0:
                break;
            case 1: //4
                SpeedNo = SpeedNo4;
                SpeedFree = SpeedFree4;
                SpeedNoFast = SpeedNoFast4;
                SpeedFreeFast = SpeedFreeFast4;
                Speed44 = Speed44 + Speed44Add;
                speed55 = 5;
                break;
            case 2: //14
                SpeedNo = SpeedNo4;
                SpeedFree = SpeedFree4;
                SpeedNoFast = SpeedNoFast4;
                SpeedFreeFast = SpeedFreeFast4;
                Speed44 = Speed44 + Speed44Add;
                speed55 = 5;
                break;
            case 3: //5
                StartIconNum = 20;
                SpeedNo = SpeedNo5;
                SpeedFree = SpeedFree5;
                SpeedNoFast = SpeedNoFast5;
                SpeedFreeFast = SpeedFreeFast5;
                Speed44 = Speed44 + Speed55Add;
                speed55 = 5;
                break;
            case 4: //31
                break;
            default:
                break;
        }
        // A zero in the database counts as unset, so only non-zero values replace the table
        // values.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowSpeed != 0) {
            SpeedNo = m_ControlMgr.m_DBMgr.m_slotsDB.RowSpeed;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowFreeSpeed != 0) {
            SpeedFree = m_ControlMgr.m_DBMgr.m_slotsDB.RowFreeSpeed;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowStopDelayTime != 0) {
            StopDelayTime = m_ControlMgr.m_DBMgr.m_slotsDB.RowStopDelayTime;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowUpSpeed != 0) {
            m_RollUpSpeed = m_ControlMgr.m_DBMgr.m_slotsDB.RowUpSpeed;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowSlowSpeed != 0) {
            m_RollSlowSpeed = m_ControlMgr.m_DBMgr.m_slotsDB.RowSlowSpeed;
        }
    }
    /// <summary>
    /// Registers for the four spin events and then builds the strip; m_RollBackHeight is derived
    /// from m_IconH, which F_InitImg must already have set. initSoundEff runs before
    /// initNewSpeedSoundEff, so the default stop clip already reflects the pack override.
    /// </summary>
    void Start() {
		safeUseDB ();
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.FastMode, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        initSoundEff();
        InitStartRoll();
        m_RollBackHeight = (int)(-m_IconH * 0.6f);
        initNewSpeedSoundEff();
    }
    /// <summary>
    /// Uses the mission pack's SlotsStop clip when present, otherwise the default stop clip.
    /// </summary>
    void initNewSpeedSoundEff() {
       string Name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(Name, "SlotsStop"))
        {
            SlotsStopSoundEff = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(Name, "SlotsStop");
        } else  {
			SlotsStopSoundEff = SlotsStopSoundEffDef;
		}
    }
    /// <summary>
    /// Each forced stop here sets speed 25, resets m_movePos to 25 icon heights per second, sets
    /// both receive flags and calls CountStopIconPos; the outgoing strip skips this.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.SpinStop) {
            // A pending bonus or scatter delay is cut short; without one, SpinStop only sets
            // m_RollSpeed to 25, which later speed resets read.
            if (m_IfBonusScatterDelay) {
                m_IfBonusScatterDelay = false;
                m_IfScattarBonusSpeed = false;
                m_RollSpeed = 25;
                m_movePos = m_RollSpeed * m_IconH;
                //判定当前轴是否停止
                if (!m_IsDestroy) {
                    m_isRecv = true;
                    m_isRecv2 = true;
                    CountStopIconPos();
                }
            } else {
                m_RollSpeed = 25;
            }
        } else if (EventId == EM_GAMEEVENT.SpinEnd) {
            m_EndChangeIcon = false;
            if (m_isRoll) {
                //判定当前轴是否停止
                if (!m_IsDestroy) {
                    m_RollSpeed = 25;
                    m_movePos = m_RollSpeed * m_IconH;
                    m_isRecv = true;
                    m_isRecv2 = true;
                    CountStopIconPos();
                }
            }
        } else if (EventId == EM_GAMEEVENT.CanSpin) {
            if (m_isRoll) {
                //判定当前轴是否停止
                if (!m_IsDestroy) {
                    m_RollSpeed = 25;
                    m_movePos = m_RollSpeed * m_IconH;
                    m_isRecv = true;
                    m_isRecv2 = true;
                    CountStopIconPos();
                }
            }
            // While respins remain or a respin bonus is active, the labels are handed over to
            // LinePanel so that BeginRoll does not destroy them; otherwise the locked-position
            // list is emptied.
            if (m_myMission.RespinSpinNumNow > 0 || m_myMission.RespinBonus > 0) {
                ReMoveReSpinObjArr();
            } else {
                m_myMission.RespinLockPosList.Clear();
            }
        } else if (EventId == EM_GAMEEVENT.FastMode) {
            if (Parameter1 == "0") {
                m_fastMode = m_IconSlotIndex;
                m_IfFase = false;
            } else {
                m_fastMode = m_IconSlotIndex;
                m_IfFase = true;
            }
        }
    }
    /// <summary>
    /// In ReSpinNew mode, keeps each respin label on its icon's world position at z -0.03 once
    /// m_RespinnewGo exceeds m_RespinTime; m_RespinnewGo grows by the frame time for each label
    /// present.
    /// </summary>
    void LateUpdate() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.RollPanel) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew")) //新ReSpin
            {
                for (int i = 0, max = m_ImgObj.Count; i < max; i++) {
                    if (ReSpinObjArr[i] != null) {
                        m_RespinnewGo = m_RespinnewGo + Time.deltaTime;
                        if (m_RespinnewGo > m_RespinTime) {
                            ReSpinObjArr[i].transform.position = new Vector3(m_ImgObj[i].transform.position.x, m_ImgObj[i].transform.position.y, -0.03f);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs in this order each frame: wild circle overlays, the roll watchdog, the bonus or scatter
    /// delay countdown, the wind-up, and then the roll itself, which handles the bounce, threshold
    /// crossings and landing.
    /// </summary>
    void Update() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.RollPanel) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1) //自动Spin圈圈
            {
                // With CircleAnim 1, each icon showing sprite "11" gets a WildCircle child that
                // tracks its local y at z -1, and the circle is destroyed once the icon shows
                // anything else.
                for (int i = 0, max = m_ImgObj.Count; i < max; i++) {
                    if (m_ImgObj[i].spriteName == "11") //Wild圈圈
                    {
                        if (CircleObjArr[i] == null) {
                            CircleObjArr[i] = (GameObject)Instantiate(WildCircle);
                            CircleObjArr[i].transform.SetParent(this.transform);
                            CircleObjArr[i].transform.localScale = new Vector3(1, 1, 1);
                        }
                        CircleObjArr[i].transform.localPosition = new Vector3(0, m_ImgObj[i].transform.localPosition.y, -1);
                    } else {
                        if (CircleObjArr[i] != null) {
                            Destroy(CircleObjArr[i]);
                            CircleObjArr[i] = null;
                        }
                    }
                }
            }
        }
        // m_IfRollStart is set by BeginRoll and cleared on landing, so a roll that lasts past
        // m_RollStartTime seconds while V_IfChangeing is false logs the accumulated totals, zeroes
        // them, unloads resource packs and loads UserLogin.
        if (m_IfRollStart) {
            m_RollStartGo += Time.deltaTime;
            if (m_RollStartGo > m_RollStartTime) {
                m_IfRollStart = false;
                m_RollStartGo = 0;
                if (m_ControlMgr.m_DBMgr.V_IfChangeing == false) {
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T09", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + (int)MissionDB.EM_SlotKind.Slots + "|G:" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id + "|D:" + (long)m_ControlMgr.m_PhoneHelper.AllPlayTime +
                                                                                                                                                       "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "|R:" + m_ControlMgr.m_PhoneHelper.AllSpinWin + "|C:" + m_ControlMgr.m_PhoneHelper.AllSpinBet + "|P:" + (int)-1 + "|S:" + m_ControlMgr.m_PhoneHelper.AllSpinNum);
                    m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
                    m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
                    m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
                    m_ControlMgr.m_PhoneHelper.AllPlayTime = 0;
                    m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                    m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin");
                }
            }
        }

        // When the delay runs out, the column stops at its current m_RollSpeed instead of the 25
        // that SpinStop forces.
        if (m_IfBonusScatterDelay) {
            m_BonusScatterDelayTimeGo = m_BonusScatterDelayTimeGo - Time.deltaTime;
            if (m_BonusScatterDelayTimeGo <= 0) {
                m_IfBonusScatterDelay = false;
                m_IfScattarBonusSpeed = false;
                m_movePos = m_RollSpeed * m_IconH;
                //判定当前轴是否停止
                if (!m_IsDestroy) {
                    m_isRecv = true;
                    m_isRecv2 = true;
                    CountStopIconPos();
                }
            }
        }
        // Wind-up: m_movePos is negative, so the strip rises. With m_RollUpSpeed 10, the upward
        // speed eases from 1000 to 50 units per second, and once it falls to 60 or less, about 0.2
        // s in at speed55 5, BeginRoll switches to the downward roll.
        if (m_BeforRoll) {
            if (m_SlowUpFrist) {
                m_SlowUpTimeAdd = m_SlowUpTimeAdd + Time.deltaTime * speed55;
                m_movePos = Mathf.Lerp(-m_RollUpSpeed * 100, -m_RollUpSpeed * 5, m_SlowUpTimeAdd);
                if (m_movePos >= -m_RollUpSpeed * 6) {
                    m_SlowUpFrist = false;
                    m_BeforRoll = false;
                    BeginRoll();
                }
            }
            m_nowRollPos = transform.localPosition.y - m_movePos * Time.deltaTime;
            transform.localPosition = new Vector3(transform.localPosition.x, m_nowRollPos,
                transform.localPosition.z);
        }
        if (m_isRoll) {
            m_nowRollPos = transform.localPosition.y - m_movePos * Time.deltaTime;
            // Two seconds after the bounce starts, any remaining motion is reset to full roll
            // speed in its current direction.
            if (m_IsSlowDown) {
                slowDownTimeGo = slowDownTimeGo + Time.deltaTime;
                if (slowDownTimeGo > slowDownTime) {
                    if (m_movePos > 0) {
                        m_movePos = m_RollSpeed * m_IconH;
                    }
                    if (m_movePos < 0) {
                        m_movePos = -m_RollSpeed * m_IconH;
                    }
                    m_IsSlowDown = false;
                }
            }

            // Bounce phase: the strip moves up from the overshoot point toward m_NextCheckPos,
            // which is now the final stop position.
            if (m_IsSlowDownStart) {
                if (m_checkOnceEnd) {
                    // Plays the stop sound once per stop when the remaining distance falls under
                    // 82 * m_RollSpeed * clip length (for m_RollBackHeight -82), e.g. 82 * 25 *
                    // 0.5 s = 1025 units. That is more than the 82-unit bounce, so with such
                    // values the sound fires on the first bounce frame. Nothing plays while
                    // m_DelayNext is set.
                    if ((m_NextCheckPos - m_nowRollPos) <= (-m_RollBackHeight * m_RollSpeed * SlotsStopSoundEff.length) && m_DelayNext == false) {
                        m_checkOnceEnd = false;
                        if (m_NewStopVoice) //新的停止音效
                        {
                            m_NewStopVoice = false;
                            PlayNewSpeedEff(StopSoundType);
                        } else {
                            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
                                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SlotsStopSoundEff, false);
                            }
                        }
                        // Extra sounds: a lock-wild sound when this column is listed, and a
                        // free-spin wild sound when the cell at index m_RowNum * 3 holds icon 11
                        // during or right after free spins.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != "") {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundList.Contains(m_RowNum)) {
                                PlayLockWildEff();
                            }
                        }
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != "") {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin == true) {
                                if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_RowNum * 3)) == 11) {
                                    PlayFreeSpinWildEff();
                                }
                            }
                        }
                    }
                }

                // The bounce speed eases upward from m_RollSlowSpeed to ten times that value, e.g.
                // from 30 to 300 units per second over about 0.2 s.
                if (m_SlowDownFirst) {
                    if (m_IsEndAnimStart) {
                        m_IsEndAnimStart = false;
                    }
                    m_SlowDownTimeAdd = m_SlowDownTimeAdd + Time.deltaTime * speed55;
                    m_movePos = Mathf.Lerp(-m_RollSlowSpeed, -m_RollSlowSpeed * 10, m_SlowDownTimeAdd);
                }
                //判断如果已到达则处理
                if (m_nowRollPos >= m_NextCheckPos) {
                    m_nowRollPos = m_NextCheckPos;
                    m_IsSlowDownStart = false;
                    slowDownTimeGo = 0;
                    m_IsSlowDown = false;
                    m_isRoll = false;
                    m_IfRollStart = false;
                    m_movePos = m_RollSpeed * m_IconH;
                    m_SlowDownFirst = false;
                    m_SlowDownFirst = false;
                    m_SlowDownTimeAdd = 0;
                    m_SlowUpTimeAdd = 0;
                    OnBounceInEnd();
                    if (m_EndChangeIcon) {
                        m_EndChangeIcon = false;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(m_RowNum)) {
                            F_RealEndChangeIcon(m_EndChangeIconIndex);
                        }
                    }
                    return;
                }
            } else if (m_IfFase) {
                if (m_nowRollPos <= m_NextCheckPos) {
                    if (m_IsDestroy) {
                        CanEndAnim();
                    }
                    else if (m_isRecv) {
                        m_isRecv = false;
                        if (m_isRecv2) { //防止重复计算
                            m_isRecv2 = false;
                            if (m_DelayNext == false) {
                                m_DelayNext = false;
                                recvObj.SendMessage("RowStartEnd");
                            }
                        }
                        InitStartAnim();
                    }else if (m_IsRollEndNeedAnim) {
                        m_checkOnceEnd = true;
                        m_nowRollPos = m_NextCheckPos;
                        m_IsRollEndNeedAnim = false;
                        m_NextCheckPos -= m_RollBackHeight;
                        m_movePos = -m_RollSpeed * m_IconH * 0.8f;
                        m_IsSlowDown = true;
                        m_IsSlowDownStart = true;
                        m_IsEndAnimStart = true;
                        m_SlowDownFirst = true;
                    } else {
                        AddRollIcon(m_AddIconNum, false);
                        m_NextCheckPos += -m_IconH * m_AddIconNum;
                    }
                } else if (m_nowRollPos <= m_NextCheckPos + m_IconH * (Speed44 + 2 )) { //+2 添加一个缓冲区域
                    if (m_isRecv2) { //防止重复计算
                        m_isRecv2 = false;
                        if (m_DelayNext == false) {
                            m_DelayNext = false;
                            recvObj.SendMessage("RowStartEnd");
                        }
                    }
                }
            } else {
                // Each crossing runs one action, in this priority: destroy the outgoing strip; if
                // the result is placed, send RowStartEnd if still due and push the threshold down
                // by the overshoot; if that overshoot is reached, reverse into the bounce;
                // otherwise recycle m_AddIconNum icons and move the threshold one batch lower.
                if (m_nowRollPos <= m_NextCheckPos) {
                    if (m_IsDestroy) {
                        CanEndAnim();
                    }
					else if (m_isRecv) {//STOP
                        m_isRecv = false;
                        if (m_isRecv2) { //防止重复计算                                      
                            m_isRecv2 = false;
                            if (m_DelayNext == false) {
                                m_DelayNext = false;
                                recvObj.SendMessage("RowStartEnd");
                            }
                        }
                        InitStartAnim();
                    } else if (m_IsRollEndNeedAnim) {//handle when receive end message
                        // Raising the threshold back by the overshoot makes it the final stop
                        // position; the strip moves up at 0.8 of roll speed for one frame before
                        // the bounce easing replaces that speed.
                        m_checkOnceEnd = true;
                        m_nowRollPos = m_NextCheckPos;
                        m_nowRollPos += m_IconH * m_SpeedAddBack;
                        m_IsRollEndNeedAnim = false;
                        m_NextCheckPos -= m_RollBackHeight;
                        m_movePos = -m_RollSpeed * m_IconH * 0.8f;
                        m_IsSlowDown = true;
                        m_IsSlowDownStart = true;
                        m_IsEndAnimStart = true;
                        m_SlowDownFirst = true;
                    } else {
                        AddRollIcon(m_AddIconNum, false);
                        m_NextCheckPos += -m_IconH * m_AddIconNum;
                    }
                } else if (m_nowRollPos <= m_NextCheckPos + m_IconH * Speed44) {
                    if (m_isRecv2) { //防止重复计算
                        m_isRecv2 = false;
                        if (m_DelayNext == false) {
                            m_DelayNext = false;
                            recvObj.SendMessage("RowStartEnd");
                        }
                    }
                }
            }

            transform.localPosition = new Vector3(transform.localPosition.x, m_nowRollPos,
                transform.localPosition.z);
        }
    }
    /// <summary>
    /// Invoke target used by F_RecvEnd to stop after StopDelayTime; it cancels any other pending
    /// call, marks the stop and places the result.
    /// </summary>
    void StopLate() {
        CancelInvoke("StopLate");
        m_isRecv = true;
        m_isRecv2 = true;
        CountStopIconPos();
    }
    /// <summary>
    /// Makes the next stop play the parent's new-speed effect once instead of the stop clip.
    /// </summary>
    public void F_ChangeSpeedSound(int type = 0) {
        m_NewStopVoice = true;
        StopSoundType = type;
    }
    /// <summary>
    /// Starts a spin: picks the free or normal speed, using the fast variant when fast mode is on,
    /// clears a previous end delay and enters the wind-up that Update handles.
    /// </summary>
    public void F_RunOut(bool isAccelerate = false) { //isAccelerate是否进行了Free加速
        m_DelayNext = false;
        if (isAccelerate) {
            m_RollSpeed = SpeedFree;
            if (m_IfFase) {
                m_RollSpeed = SpeedFreeFast;
            }
        } else {
            m_RollSpeed = SpeedNo;
            if (m_IfFase) {
                m_RollSpeed = SpeedNoFast;
            }
        }
        m_ifFreeSpin = isAccelerate;
        m_BeforRoll = true;
        m_SlowUpFrist = true;
    }
    /// <summary>
    /// Called from Update when the wind-up ends; starts the downward roll and the watchdog, and
    /// removes the last spin's overlays and respin labels.
    /// </summary>
    public void BeginRoll() {
        m_isRoll = true;
        m_RollStartGo = 0;
        m_IfRollStart = true;
        m_movePos = m_RollSpeed * m_IconH;
        ClearPositionLab();
        DestoryReSpinObjArr();
    }
    //改变每行最后停止时的图片值
    public void F_EndChangeIcon(int index) {
        m_EndChangeIcon = true;
        m_EndChangeIconIndex = index;
    }
    /// <summary>
    /// Writes the sprite into the result cells, indices Count - 2 * rows up to Count - rows - 1,
    /// e.g. 9 to 11 for 15 icons and 3 rows.
    /// </summary>
    public void F_RealEndChangeIcon(int index) {
        int findId = m_ImgObj.Count - m_IconSlotIndex;
        for (int j = 0; j < m_IconSlotRow; j++) {
            m_ImgObj[findId + j].spriteName = index + "";
        }
    }
	/// <summary>
	/// Suppresses RowStartEnd and the stop sound for the rest of this spin; F_RunOut clears it.
	/// </summary>
	public void F_RecvEndDelay() {
		m_DelayNext = true;
	}
    /// <summary>
    /// Requests the stop. SpinStop forces an immediate stop at speed 25. ifDelay keeps the column
    /// rolling for a bonus or scatter delay that Update or a SpinStop event ends. Otherwise the
    /// stop runs now, or after StopDelayTime through StopLate. The outgoing strip ignores the
    /// SpinStop and immediate paths.
    /// </summary>
    public void F_RecvEnd(bool ifDelay, bool SpinStop=false,bool SpinResult = false, bool ScattarBonus = false) {
        // A pending free spin title change forces the delay path with 2.1 s and no long scatter
        // delay.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyPos != null) {
            if(GameObject.Find("FreeSpinChangeObj"))
            {
                bool ifNeedChange = GameObject.Find("FreeSpinChangeObj").GetComponent<FreeSpinChangeBar_Pre>().HasFreeSpinChange();
                if(ifNeedChange)
                {
                    ifDelay = true;
                    ScattarBonus = false;
                    m_BonusScatterDelayTime = 2.1f;
                }
            }
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.runRowName.Count > 0) {
            m_BonusScatterDelayLongTime = 2f;
        } else {
            m_BonusScatterDelayLongTime = 2f;
        }
        if (SpinStop) {
            if (!m_IsDestroy) {
                m_RollSpeed = 25;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                m_isRecv2 = true;
                CountStopIconPos();
            }
        } else {
            if (ifDelay) {
                //bonus个数检测
                int colNumIcon = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum];
                // Scans earlier columns only: for each one, the first colNumIcon cells from its
                // start index V_AddIconEachRow[i] are checked, and at most one bonus cell (12 or
                // 17) and one scatter cell are recorded per column. A scatter is 9 or 13 when a
                // turntable is configured, otherwise 13.
                for (int i = 0; i < m_RowNum; i++) {
                    int addNumIcon = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[i];
                    for (int j = 0; j < colNumIcon; j++) {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(addNumIcon + j) == 12
                            || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(addNumIcon + j) == 17) {
                            m_IconBonusList.Add(addNumIcon + j);
                            break;
                        }
                    }
                    for (int j = 0; j < colNumIcon; j++) {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != "") {
                            //转盘，转盘会出现Scatter，但是不会特别延迟
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(addNumIcon + j) == 9
                                || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(addNumIcon + j) == 13) {
                                m_IconScatteeList.Add(addNumIcon + j);
                                break;
                            }
                        } else { //正常高级老虎机
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(addNumIcon + j) == 13) {
                                m_IconScatteeList.Add(addNumIcon + j);
                                break;
                            }
                        }
                    }
                }
                // Exactly two earlier columns with a bonus take precedence over two with a
                // scatter; the matching icon id goes to m_SlowIconNum.
                if (m_IconBonusList.Count == 2) {
                    m_SlowIconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_IconBonusList[0]);
                    m_IconBonusList.Clear();
                } else if (m_IconScatteeList.Count == 2) {
                    m_SlowIconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_IconScatteeList[0]);
                    m_IconScatteeList.Clear();
                }
                PlayBonusScatterEff();
                m_IfBonusScatterDelay = true;
                m_IfScattarBonusSpeed = ScattarBonus;
                m_movePos = m_RollSpeed * m_IconH;
                // SpinResult or ScattarBonus select the long delay, otherwise the short one is
                // used, e.g. 2.1 s after a title change.
                if (SpinResult) {
                        m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
                } else if (ScattarBonus) {
                    m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
                } else {
                    m_BonusScatterDelayTimeGo = m_BonusScatterDelayTime;
                }
            }else if (!m_IsDestroy) {
                // Delays above the 0.02 s default go through Invoke, so CountStopIconPos can
                // cancel the pending StopLate if another stop path runs first.
                if (StopDelayTime > 0.02) {
                    Invoke("StopLate", StopDelayTime);
                } else {
                    StopLate();
                }
            }
        }
    }
    /// <summary>
    /// These effect helpers forward to the Slots_5_4Pre component two levels up, so the column must
    /// be a grandchild of that object.
    /// </summary>
    void PlayBonusScatterEff() {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayBonusScatterEff();
    }
    void StopBonusScatterEff() {
        if (transform != null) {
            transform.parent.parent.GetComponent<Slots_5_4Pre>().StopBonusScatterEff();
        }
    }
    void PlayNewSpeedEff(int type) {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayNewSpeedEff();
    }
    void PlayLockWildEff() {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayLockWildEff();
    }
    void PlayFreeSpinWildEff() {
        transform.parent.parent.GetComponent<Slots_5_4Pre>().PlayFreeSpinWildEff();
    }
    /// <summary>
    /// Start mode creates NeedNum new icons on top. Roll mode drops the first name, appends a new
    /// random one and recycles the bottom sprite to the top, which keeps both lists at their
    /// length. Random names come from F_GetRandomSlotsIcon with the loop index.
    /// </summary>
    private void AddRollIcon(int NeedNum, bool Start) {
        int iconIndex = 0;
        if (Start) { //开始滚动
            for (int i = 0; i < NeedNum; i++) {
                iconIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(m_RowNum, i);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Add(iconIndex + "");
                CreateIcon(m_nowIconPos);
                m_nowIconPos++;
            }
        } else {
            for (int i = 0; i < NeedNum; i++) {
                iconIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(m_RowNum, i);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).RemoveAt(0);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Add(iconIndex + "");
                MoveIcon(m_nowIconPos);
                m_nowIconPos++;
            }
        }
    }
    /// <summary>
    /// Builds the initial strip, e.g. 3 rows of 138 with 15 icons put the first threshold at -138 *
    /// (15 - 6) - 138 = -1380. The first strip shows the row info at once, and a long-icon check
    /// follows.
    /// </summary>
    private void InitStartRoll() {
        m_AddIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum];
        // Rounds up to the next multiple of the row count and adds a full row count when the value
        // is already a multiple, e.g. 0 becomes 3 and 12 becomes 15 for 3 rows.
        m_AddIconNum = AddIconNum + (m_IconSlotRow - AddIconNum % m_IconSlotRow);
        m_StartIconNum = StartIconNum + (m_IconSlotRow - StartIconNum % m_IconSlotRow);
        AddRollIcon(m_StartIconNum, true);
        m_movePos = m_StartIconNum * m_IconH;
        m_NextCheckPos = -m_IconH * (m_StartIconNum - m_IconSlotIndex) + m_RollFixPosY;
        if (m_IsFirstNew) {
            ChangeIconInStart();
        }
        CheckLongIconNeedChange();
    }
    //检测是否需要改变wild图标
    void ChangeWildIcon(UISprite WildIcon) {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2) { //水果2
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah") {
                if (m_RowNum == 3) {
                    if (WildIcon.spriteName == "11") {
                        WildIcon.spriteName = "21";
                    }
                }
            }
        }
    }
    /// <summary>
    /// Writes the comma-separated row info into the lowest icons from index 0, and applies depth
    /// overrides, the CircleAnim swap of 11 to 1 and the wild swap.
    /// </summary>
    private void ChangeIconInStart() {
        string SlotsInfo = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
        string[] SlotsInfoList = SlotsInfo.Split(',');
        for (int i = 0; i < SlotsInfoList.Length; i++) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList.ContainsKey(m_AddIndex + i)) {
                    m_ImgObj[i].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_AddIndex + i];
                }
            }
            m_ImgObj[i].spriteName = SlotsInfoList[i];
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1) {
                if (m_ImgObj[i].spriteName == "11") {
                    m_ImgObj[i].spriteName = "1";
                }
            }
            ChangeWildIcon(m_ImgObj[i]);
        }
    }

    /// <summary>
    /// Moves the bottom sprite to the given slot and names it from index m_StartIconNum - 1, which
    /// is the newest name because the list holds m_StartIconNum names after AddRollIcon appends
    /// one; the sprite then moves to the end of m_ImgObj.
    /// </summary>
    private void MoveIcon(int index) {
        int y = m_IconStart + index * m_IconH;
        UISprite tempSprte = m_ImgObj[0].GetComponentInChildren<UISprite>();
        if (tempSprte != null) {
            tempSprte.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[m_StartIconNum - 1];
            tempSprte.transform.localPosition = new Vector3(0, y, 0);
            m_ImgObj.RemoveAt(0);
            m_ImgObj.Add(tempSprte);
            ChangeWildIcon(tempSprte);
        }
    }
    /// <summary>
    /// Instantiates the icon prefab at the given slot, names it after column and slot, and scales
    /// it to icon width and picture height; if the prefab or its sprite is missing, it returns
    /// false and adds nothing to m_ImgObj.
    /// </summary>
    private bool CreateIcon(int index) {
        if (SlotsPic_pre != null) {
            GameObject Itemx = (GameObject)Instantiate(SlotsPic_pre);
            if (Itemx != null) {
                Itemx.name = "SlotsIcon_" + m_RowNum + "_" + index;
                Itemx.transform.parent = transform;
                int y = m_IconStart + index * m_IconH;
                Itemx.transform.localPosition = new Vector3(0, y, 0);
                Itemx.transform.localScale = new Vector3(m_IconW, m_IconHPic, 1);
                UISprite imgUi = Itemx.GetComponentInChildren<UISprite>();
                if (imgUi != null) {
                    imgUi.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[index];
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1) {
                        if (imgUi.spriteName == "11") {
                            imgUi.spriteName = "1";
                        }
                    }
                    ChangeWildIcon(imgUi);
                    m_ImgObj.Add(imgUi);
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Destroys the last spin's overlay objects.
    /// </summary>
    private void ClearPositionLab() {
        if (m_PosBonusObj.Count > 0) {
            for (int i = 0; i < m_PosBonusObj.Count; i++) {
                Destroy(m_PosBonusObj[i]);
            }
            m_PosBonusObj.Clear();
        }
    }
    /// <summary>
    /// Each RespinNewInfo entry holds position, number and type separated by '-'; a label
    /// registered for that position is filled, locked into RespinLockPosList during respins and
    /// then unregistered.
    /// </summary>
    private void ChangeIconLable() {
        if (m_myMission.RespinNewInfo == null) {
            return;
        }
        foreach (string s in m_myMission.RespinNewInfo) {
            string Pos = s.Split('-')[0];
            string Num = s.Split('-')[1];
            string Type = s.Split('-')[2];
            if (m_myMission.StopIconLableDic.ContainsKey(int.Parse(Pos)))
            {
                string LabelName = m_myMission.StopIconLableDic[int.Parse(Pos)];
                if (GameObject.Find(LabelName)) {
                    if (m_myMission.RespinSpinNumNow > 0 || m_myMission.RespinBonus > 0) {
                        m_myMission.RespinLockPosList.Add(int.Parse(Pos), GameObject.Find(LabelName));
                    }
                    GameObject.Find(LabelName).GetComponent<ReSpinIconLable_pre>().SetIconLable(Num, Type);
                    m_myMission.StopIconLableDic.Remove(int.Parse(Pos));
                }
            }
        }
    }
    /// <summary>
    /// Hands the labels over to LinePanel under the name OK and drops the references, so
    /// DestoryReSpinObjArr leaves them alive.
    /// </summary>
    private void ReMoveReSpinObjArr() {
        Transform trans = GameObject.Find("LinePanel").transform;
        for (int i = 0; i < ReSpinObjArr.Length; i++) {
            if (ReSpinObjArr[i] != null) {
                ReSpinObjArr[i].name = "OK";
                ReSpinObjArr[i].transform.SetParent(trans);
                ReSpinObjArr[i] = null;
            }
        }
    }
    /// <summary>
    /// Destroys the labels still held, meaning those not handed over by ReMoveReSpinObjArr.
    /// </summary>
    private void DestoryReSpinObjArr() {
        for (int i = 0; i < ReSpinObjArr.Length; i++) {
            if (ReSpinObjArr[i] != null) {
                Destroy(ReSpinObjArr[i]);
                ReSpinObjArr[i] = null;
            }
        }
    }
    /// <summary>
    /// Writes the row result into the strip as the stop begins, starting from the last result name,
    /// into name and sprite index Count - len - 1 and below, e.g. 11, 10, 9 for 15 icons and 3
    /// names. Each cell then gets its mode-specific overlays, sprite swaps and depth.
    /// </summary>
    private void splitImgList() {
        string SlotsInfo = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
        string[] SlotsInfoList = SlotsInfo.Split(',');
        if (SlotsInfoList.Length == 0) {
            Debug.LogError("当前老虎机图标信息数目不足！");
        } else {
            // The indexes stop decreasing at 0, so any names left after that point all land on
            // index 0.
            int nextIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - SlotsInfoList.Length - 1;
            int findId = m_ImgObj.Count - SlotsInfoList.Length - 1;
            for (int i = SlotsInfoList.Length - 1; i >= 0; i--) {
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[nextIndex] = SlotsInfoList[i];
                m_ImgObj[findId].spriteName = SlotsInfoList[i];
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew")) //新ReSpin
                {
                    // A respin label is created off-screen at 2000, 2000 and keyed by m_RowNum * 3
                    // + i unless that position is already locked; LateUpdate then moves it onto
                    // the icon.
                    if (m_ImgObj[findId].spriteName == "20")
                    {
                        if (!m_myMission.RespinLockPosList.ContainsKey(m_RowNum * 3 + i))
                        {
                            ReSpinObjArr[findId] = (GameObject)Instantiate(ReSpinIconLable);
                            ReSpinObjArr[findId].name = "Lable" + m_ImgObj[findId].name;
                            ReSpinObjArr[findId].transform.SetParent(this.transform.parent);
                            ReSpinObjArr[findId].transform.localPosition = new Vector3(2000, 2000, 0);
                            ReSpinObjArr[findId].transform.localScale = new Vector3(1, 1, 1);
                            m_myMission.StopIconLableDic.Add(m_RowNum * 3 + i,"Lable" + m_ImgObj[findId].name);
                            ChangeIconLable();
                        }
                    }
                }
                // Wild rose entries map to cell keys entry * 4 and are matched against m_RowNum *
                // 4 + i; the key list is rebuilt and cleared for every cell.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WildRose")) {
                    if (m_myMission.WildRoseCollect != "" && m_myMission.WildRoseCollect != null) {
                        string[] WildRoseCollectArr = m_myMission.WildRoseCollect.Split(',');
                        foreach (string s in WildRoseCollectArr) {
                            WildRoseCylinderNum.Add((int.Parse(s) * 4) + "");
                        }
                    }
                    if (WildRoseCylinderNum.Contains((m_RowNum * 4 + i) + "")) {
                        GameObject Itemx2 = (GameObject)Instantiate(WildRoseCylinder);
                        Itemx2.transform.parent = transform;
                        Itemx2.transform.localPosition = new Vector3(m_ImgObj[findId].transform.localPosition.x, m_ImgObj[findId].transform.localPosition.y, 2);
                        Itemx2.transform.localScale = new Vector3(1, 1, 1);
                        m_PosBonusObj.Add(Itemx2);
                    }
                    WildRoseCylinderNum.Clear();
                }
                // Run-row entries use the key entry * 3 against m_RowNum * 3 + i, and they also
                // play the cylinder clip when one is loaded.
                if (m_myMission.runRowEffArr != null) {
                    foreach (string s in m_myMission.runRowEffArr)
                    {
                        WildRoseCylinderNum.Add(int.Parse(s) * 3 + "");
                    }
                    if (WildRoseCylinderNum.Contains((m_RowNum * 3 + i)+ "")) {
                        GameObject Itemx2 = (GameObject)Instantiate(WildEffCylinder);
                        Itemx2.transform.parent = transform;
                        Itemx2.transform.localPosition = new Vector3(m_ImgObj[findId].transform.localPosition.x, m_ImgObj[findId].transform.localPosition.y, 2);
                        Itemx2.transform.localScale = new Vector3(1, 1, 1);
                        m_PosBonusObj.Add(Itemx2);
                        if (m_AudioEffCylinder != null) {
                            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioEffCylinder, false);
                        }
                    }
                    WildRoseCylinderNum.Clear();
                }
                // Selected gold cells that show 13 are redrawn as 20.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Count > 0) {
                    if (m_ImgObj[findId].spriteName == "13") { //高亮显示的是数字7
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains((m_RowNum * 3 + i) + "")) {
                            m_ImgObj[findId].spriteName = "20";
                        }
                    }
                }
                ChangeWildIcon(m_ImgObj[findId]);
                // Position bonus labels sit 37 units below the icon and show the amount with two
                // decimals when it is fractional, e.g. 1.5 shows $1.50 and 3 shows $3.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != "2") {
                    if (SlotsInfoList[i] == "18") {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusPos.Contains(m_RowNum * m_IconSlotRow + i)) {
                            GameObject Itemx = (GameObject)Instantiate(IconAdnimWormAnim);
                            Itemx.transform.parent = transform;
                            Itemx.transform.localPosition = new Vector3(m_ImgObj[findId].transform.localPosition.x, m_ImgObj[findId].transform.localPosition.y - 37, m_ImgObj[findId].transform.localPosition.z - 1);
                            Itemx.transform.localScale = new Vector3(34, 34, 1);
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne > 0) {
                                Itemx.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n2");
                            } else {
                                Itemx.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n0");
                            }
                            m_PosBonusObj.Add(Itemx);
                        }
                    }
                }
                //ScattarExtra
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtra != "") {
                    string findRowStr = (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum] + i) + "";
                    if (SlotsInfoList[i] == "13") {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtraPos.Contains(findRowStr)) {
                            GameObject Itemx3 = (GameObject)Instantiate(ScattarExtra);
                            Itemx3.transform.parent = transform;
                            Itemx3.transform.localPosition = new Vector3(m_ImgObj[findId].transform.localPosition.x - 56, m_ImgObj[findId].transform.localPosition.y - 20, m_ImgObj[findId].transform.localPosition.z - 21);
                            Itemx3.transform.localScale = new Vector3(1, 1, 1);
                            ScattarExtra_pre tempScript = Itemx3.GetComponent<ScattarExtra_pre>();
                            if (tempScript != null) {
                                tempScript.InitScatarExtra(m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtra, m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtraNum[findRowStr]);
                            }
                            m_PosBonusObj.Add(Itemx3);
                        }
                    }
                }
                // Depth overrides are looked up by m_AddIndex + i, the same start index used at
                // scene start.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0) {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList.ContainsKey(m_AddIndex + i)) {
                        m_ImgObj[findId].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_AddIndex + i];
                    }
                }
                if (nextIndex > 0) {
                    nextIndex--;
                    findId--;
                }
            }
        }
    }
    //根据停止的图标列已到达的最低点计算出具体处于第几个图标,如果不到则执行ADD操作（StopChangeHasIcon2）
    //如果已经到达则对已经下滚的图标进行跳转到上方操作（StopAddNoneIcon）
    private void CountStopIconPos() {
        CancelInvoke("StopLate");
        //   当前位置比当前判定位置（多下滚了几个格子）
        if ((m_nowRollPos - m_NextCheckPos) >= m_fastMode * m_IconH) {

            StopChangeHasIcon2();
        } else {
            StopAddNoneIcon();
        }
        splitImgList();
        CheckLongIconNeedChange();
        // A strip that is already below the threshold at this point only gets a log entry.
        if (m_nowRollPos < m_NextCheckPos) {
            Debug.Log("当前位置:" + m_nowRollPos + "\n停下位置:" + m_NextCheckPos + "\n有异常");
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.BeginStop, null, null);
    }

    /// <summary>
    /// Example with m_fastMode 6 and 8.3 icons of travel: ceil gives 9, so three top icons and
    /// names move under the bottom, m_nowIconPos drops by 3, and the threshold rises 3 icons, which
    /// leaves 5.3.
    /// </summary>
    private void StopChangeHasIcon2() {
        float needNum = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        int needNumDeal = Mathf.CeilToInt(needNum);
        int num = 0;
        if (needNumDeal > m_fastMode) {
            num = needNumDeal - m_fastMode;
            for (int i = 0; i < num; i++) {
                string rmImg = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - 1];
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).RemoveAt(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - 1);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Insert(0, rmImg);
                float y = m_ImgObj[0].transform.localPosition.y - m_IconH;
                UISprite tempSprte = m_ImgObj[m_ImgObj.Count - 1].GetComponentInChildren<UISprite>();
                if (tempSprte != null) {
                    tempSprte.transform.localPosition = new Vector3(0, y, 0);
                    m_ImgObj.RemoveAt(m_ImgObj.Count - 1);
                    m_ImgObj.Insert(0, tempSprte);
                }
                m_nowIconPos--;
            }
        }
        m_NextCheckPos += num * m_IconH;//重新定义停止区域
    }
    /// <summary>
    /// Example with 2.4 icons of travel and m_fastMode 6: ceil gives 3, so three icons are recycled
    /// to the top and the threshold drops 3 icons, which leaves 5.4.
    /// </summary>
    private void StopAddNoneIcon() {
        float needNum = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        int needNumDeal = Mathf.CeilToInt(needNum);
        int num = m_fastMode - needNumDeal;
        AddRollIcon(num, false);
        m_NextCheckPos -= num * m_IconH;//重新定义停止区域
    }
    //隐藏某个关键的图标
    public void F_HideIconByIndexSpec(int index) {
            int nowShowIndex = m_ImgObj.Count - m_IconSlotIndex;
            nowShowIndex = nowShowIndex + index;
            if (nowShowIndex >= 0 && nowShowIndex < m_ImgObj.Count) {
                m_ImgObj[nowShowIndex].enabled = false;
            } else {
                Debug.Log("需要显示的图标超出了控制范围");
            }
    }
    //开启道具buff
    public void F_StartPropWildAnim(int index,int Result) {
        if (m_IsDestroy || m_IsFirstNew) {
            int nowShowIndex = m_ImgObj.Count - m_IconSlotIndex;
            nowShowIndex = nowShowIndex + index;
            if (nowShowIndex >= 0 && nowShowIndex < m_ImgObj.Count) {
                m_ImgObj[nowShowIndex].GetComponent<SlotsIcon_pre>().StartPropWildAnim(Result);
            } else {
                Debug.Log("F_StartPropWildAnim需要显示的图标超出了控制范围:" + nowShowIndex+"_"+index+"_"+Result+"_"+ m_ImgObj.Count+"_"+ m_IconSlotIndex);
            }
        }
    }
    //隐藏某个关键的图标
    public void F_HideIconByIndex(int index) {
        if(m_IsDestroy || m_IsFirstNew)
        {
		        int nowShowIndex = m_ImgObj.Count - m_IconSlotIndex;
		        nowShowIndex = nowShowIndex + index;
		        if (nowShowIndex >= 0 && nowShowIndex < m_ImgObj.Count) {
		            m_ImgObj[nowShowIndex].enabled = false;
		        } else {
		            Debug.Log("需要显示的图标超出了控制范围");
		        }
		    } 
    }
    //改变某个关键的图标的图片
    public void F_ChangeIconPicByIndex(int index, int Result) {
        if (m_IsDestroy || m_IsFirstNew) {
            int nowShowIndex = m_ImgObj.Count - m_IconSlotIndex;
            nowShowIndex = nowShowIndex + index;
            if (nowShowIndex >= 0 && nowShowIndex < m_ImgObj.Count) {
                m_ImgObj[nowShowIndex].spriteName = Result + "";
            } else {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        } 
    }
    //改变某个关键的图标的图片透明渐变
    public void F_ChangeIconPicByIndexAlpha(int index, int Result) {
        if (m_IsDestroy || m_IsFirstNew) {
            int nowShowIndex = m_ImgObj.Count - m_IconSlotIndex;
            nowShowIndex = nowShowIndex + index;
            if (nowShowIndex >= 0 && nowShowIndex < m_ImgObj.Count) {
                m_ImgObj[nowShowIndex].spriteName = Result + "";
                m_ImgObj[nowShowIndex].GetComponent<TweenAlpha>().Reset();
                m_ImgObj[nowShowIndex].GetComponent<TweenAlpha>().enabled = true;
            } else {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        } 
    }
    //显示所有隐藏的图标
    public void F_ShowHideIcon() {
        for (int i = 0; i < m_IconSlotIndex - m_IconSlotRow; i++) {
            int hideIndex = m_ImgObj.Count - i - m_IconSlotRow - 1;
            m_ImgObj[hideIndex].GetComponent<SlotsIcon_pre>().ResetPropWildAnim();
            m_ImgObj[hideIndex].enabled = true;
        }
    }
    //刷新当前负责的图标
    public void F_RefrushIcon() {
        for (int i = m_ImgObj.Count - 1; i >= 0; i--) {
            m_ImgObj[i].MarkAsChangedLite();
        }
    }
    //此处播放动画
    private void InitStartAnim() {
        m_IsRollEndNeedAnim = true;
        m_NextCheckPos = m_NextCheckPos + m_RollBackHeight; ;
    }
    /// <summary>
    /// Rebases coordinates after landing, e.g. with 45 recycled slots, 15 icons and height 138,
    /// difPos is 4140. Icons and overlays drop by that amount and the transform rises by it, so
    /// nothing moves on screen, while slot indexes restart at m_StartIconNum and later y values
    /// stay small.
    /// </summary>
    private void OnBounceInEnd() {
        m_isRoll = false;
        // A landed strip is the old one from now on: the next spin rolls it out and removes it
        // while the strip RowInEnd creates above rolls in.
        m_IsDestroy = true;
        m_IfRollStart = false;
		recvObj.SendMessage("RowInEnd", m_RowNum, SendMessageOptions.DontRequireReceiver);
        int difPos = m_IconH * (m_nowIconPos - m_StartIconNum);
        for (int i = 0; i < m_StartIconNum; i++) { //只需要修改屏幕内的坐标值
            m_ImgObj[i].transform.localPosition = new Vector3(0, m_ImgObj[i].transform.localPosition.y - difPos, 0);
        }
        if (m_PosBonusObj.Count > 0) {
            for (int i = 0; i < m_PosBonusObj.Count; i++) {
                m_PosBonusObj[i].transform.localPosition = new Vector3(m_PosBonusObj[i].transform.localPosition.x, m_PosBonusObj[i].transform.localPosition.y - difPos, m_PosBonusObj[i].transform.localPosition.z);
            }
        }
        // The transform's x and z are reset to 0 here.
        transform.localPosition = new Vector3(0, m_NextCheckPos, 0);
        m_nowIconPos = m_StartIconNum;
        m_NextCheckPos = m_NextCheckPos + difPos;
        m_nowRollPos = m_nowRollPos + difPos;
        transform.localPosition = new Vector3(0, transform.localPosition.y + difPos, 0);
    }
    /// <summary>
    /// Destroys the outgoing strip once it has scrolled past its threshold.
    /// </summary>
    private void CanEndAnim() {
        OnLevelQuit();
    }

    /// <summary>
    /// Unregisters event handlers before the object is destroyed, so no spin event reaches it
    /// afterwards.
    /// </summary>
    public void OnLevelQuit() {
        UnregisterObjEvent(this);
        CleanAllRes();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Extends tall icons beyond the result: for 3 rows and 15 icons, offsets -2 and -1 write
    /// indices 7 and 8 below the result cells, and offsets 3 and 4 write indices 12 and 13 above
    /// them; "-1" from F_IsNeedChangeForBigIcon means the cell is left unchanged.
    /// </summary>
    private void LongIconNeedChange() {
        string tempStrBig = "";
        int findDId = -1;
        for (int i = 0; i < m_IconSlotRow - 1; i++) {
            tempStrBig = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -m_IconSlotRow + 1 + i);
            findDId = m_ImgObj.Count - 3 * m_IconSlotRow + 1 + i;
            if (tempStrBig != "-1") {
                m_ImgObj[findDId].spriteName = tempStrBig;
            }
            tempStrBig = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, m_IconSlotRow + i);
            findDId = m_ImgObj.Count - m_IconSlotRow + i;
            if (tempStrBig != "-1") {
                m_ImgObj[findDId].spriteName = tempStrBig;
            }
        }
    }
    /// <summary>
    /// Runs only for the LongIcon style; with V_FreeNotLongIcon set, it is skipped while a free
    /// spin run is under way or on the first end of free spins.
    /// </summary>
    private void CheckLongIconNeedChange() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon)) { //高级bigIcon
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != "") {
                if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2 == false && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin) || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin) {
                    return;
                }
                LongIconNeedChange();
            } else {
                LongIconNeedChange();
            }

        }
    }
    /// <summary>
    /// Only drops the references; the icon objects are children of this transform and go with
    /// Destroy(gameObject) in OnLevelQuit.
    /// </summary>
    private void CleanAllRes() {
        m_ImgObj.Clear();
    }
    /// <summary>
    /// Loads optional clips from the mission pack; RowStopSound replaces the default stop clip.
    /// </summary>
    private void initSoundEff() {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioEffCylinder") != null) {
            m_AudioEffCylinder = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioEffCylinder");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "RowStopSound") != null) {
            SlotsStopSoundEffDef = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "RowStopSound");
        }
    }
}
