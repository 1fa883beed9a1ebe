/*
 * Runs the win presentation of a slot spin. After the reels stop, it works through a priority
 * chain of pending pop-ups and feature animations. When nothing is left pending, it lights the
 * winning lines and cell boxes, plays a win-tier sound and sends CanSpin so the next spin can
 * start. Events come in through HandleEventMsg, and Update runs frame timers that pace the display
 * in ticks. SpinEndShowWinRule is the hub: most pop-ups and animations it starts get a callback
 * that calls it again, so CheckSpecEvent moves forward one item per round. State is shared with
 * the slots database, whose flags are cleared as items are used, and with reward widgets and cell
 * boxes built here and reused across spins.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 控制中奖图示赢钱显示 特效显示
/// </summary>
public class SlotsWinLineMgr : ViewBase, EventHandler {

    #region 属性

    /// <summary>
    /// Atlas whose material texture Start replaces. It takes the mission pack's NewBoxAnim texture
    /// when that texture exists and is at least 1024 pixels wide, and BonusLineTexture otherwise.
    /// </summary>
    public UIAtlas BonusLineAtlas;
    public Texture2D BonusLineTexture;
    /// <summary>
    /// These four arrays are indexed by int.Parse(V_FreeSpinResNameEffAfter). StartEffAfterTime
    /// sets MyGameConsole.V_WaitFreeSpinTime while the free-spin start after-effect plays.
    /// StartEffAfterTime2 is the delay before RealCloseFreeSpin runs, and a 0 entry skips the
    /// effect. The End pair does the same for CloseGetFreeReward and RealFreeSpinEnd.
    /// </summary>
    public float[] StartEffAfterTime;
    public float[] StartEffAfterTime2;
    public float[] EndEffAfterTime;
    public float[] EndEffAfterTime2;
    /// <summary>
    /// Prefab of the small daily-task notice. CheckDailyBarBonus creates one under
    /// DailyTaskMiniFather for each task flagged for pop-up.
    /// </summary>
    public GameObject DailyTaskMiniObj;
    public Transform DailyTaskMiniFather;
    /// <summary>
    /// 赢钱数字主节点
    /// </summary>
    public GameObject WinNumFather;
    /// <summary>
    /// Spin console used here to delay spins, set the wait before free spins resume, add mini-game
    /// coins, restart auto spin and change button state after a respin series.
    /// </summary>
    public GameConsole_pre MyGameConsole;
    /// <summary>
    /// Prefab placed on one reel cell by CreatOnceWILDAmin. Its sprite atlas is swapped for the one
    /// built from the mission pack.
    /// </summary>
    public GameObject WildAnim;
    /// <summary>
    /// 当前详细展示数据
    /// </summary>
    public GameObject RewardFather;
    /// <summary>
    /// Prefab of one reward widget. An instance is added to m_showListNew only if its children
    /// carry ShowRewardRuleNew_pre.
    /// </summary>
    public GameObject showNewRewardPre;
    /// <summary>
    /// Feature animation player. Most of its calls here receive this GameObject and the name of a
    /// method in this class, such as StandWildPlayFirstEnd, that resumes the chain.
    /// </summary>
    public SlotsRewardMgr SlotsReward;
    /// <summary>
    /// Label that ShowAllBoxAnim fills for each line step. ResetAllValue restores the plain WIN
    /// text that ShowAllBoxAnim tests for.
    /// </summary>
    public UILabel SlotLineIdLab;
    /// <summary>
    /// Shown by CloseLvUp at level 2, only on the first level-up pass.
    /// </summary>
    public GameObject BackHome;
    /// <summary>
    /// Shown by StartClickFast while a special-reward hold runs. Update hides it after
    /// m_showBoxAnimTimeAll seconds, and OnClickFast hides it when used.
    /// </summary>
    public GameObject ClickFast;
    /// <summary>
    /// Box prefab. When it is not assigned, CreateEveryBox loads one from Resources by panel layout
    /// for the first box and keeps it for the rest.
    /// </summary>
    public GameObject BoxEffList;
    /// <summary>
    /// Guard shared by ShowAllAnim and ShowAllBoxAnim. While it is false, the next tick is the
    /// first of a display step and does the step's one-time set-up. Each step sets it false again
    /// when it ends or hands over.
    /// </summary>
    public bool m_once;
    /// <summary>
    /// One-shot guards set when the icon-to-wild, second icon-to-wild and big-rank-wild animations
    /// start. Their end methods resume the chain only while the guard is set, so a repeated end
    /// call does nothing.
    /// </summary>
    public bool IconToWildOnce;
    private bool m_IconToWildOnce2;
    private bool m_BigRankWild;
    #endregion

    #region 变量

    /// <summary>
    /// One box per reel cell, indexed by cell number in the order CreateRewardBox walks
    /// V_IconEachRow. It stays empty when V_KillTBbiankuang is set.
    /// </summary>
    private List<GameObject> m_RewardBoxList = new List<GameObject>();
    /// <summary>
    /// Emptied on SpinEnd together with the reward tree.
    /// </summary>
    private List<GameObject> m_PropWildAnimList = new List<GameObject>();
    /// <summary>
    /// Countdown state Update uses to hide ClickFast.
    /// </summary>
    private bool m_StartClickFast;
    private float m_StartClickFastGo;
    /// <summary>
    /// 奖励列数
    /// </summary>
    private List<ShowRewardRule_pre> m_showList = new List<ShowRewardRule_pre>();
    /// <summary>
    /// Reward widget pool, reused across spins and only ever grown. Entries 0 to
    /// m_NeedShowLineNum-1 show normal win lines, and the next m_NeedShowSpeLine entries show
    /// special wins. Example: 3 lines and 2 special wins use entries 0-2 and 3-4, and any extra
    /// widgets stay closed.
    /// </summary>
    private List<ShowRewardRuleNew_pre> m_showListNew = new List<ShowRewardRuleNew_pre>();
    /// <summary>
    /// 当前奖励index方便循环调用
    /// </summary>
    private int m_ShowLineIndex;
    /// <summary>
    /// Both counts are copied from the slots DB at the start of every SpinEndShowWinRule run. Their
    /// sum is the number of widgets the display walks.
    /// </summary>
    private int m_NeedShowLineNum;
    private int m_NeedShowSpeLine;
    private int m_showCount;
    /// <summary>
    /// 循环次数
    /// </summary>
    private int m_MaxShowCount;
    /// <summary>
    /// 播放计时
    /// </summary>
    public float m_DelayCount;
    /// <summary>
    /// 是否开始在显示
    /// </summary>
    public bool m_IsStartShowReward;
    /// <summary>
    /// 是否需要显示全部
    /// </summary>
    public bool m_NeedShowAllLine;
    public bool m_NeedShowBox;
    /// <summary>
    /// While set, SpinEndShowWinRule skips rebuilding and closing the widgets. The StartSpin event
    /// clears it.
    /// </summary>
    public bool m_WinLineDontShowAgain;
    /// <summary>
    /// 是否处于闪烁状态
    /// </summary>
    private bool m_RewardShowState = true;
    /// <summary>
    /// Set once a big-win alert or big-win sound has played this spin. IsPlayWinRewardAnim does
    /// nothing while it is set, and ResetAllValue clears it on the next spin.
    /// </summary>
    private bool m_IsShowWinAnim;
    /// <summary>
    /// Set by CheckIsSpecWinShowIndex when a mini-game is pending. It sends the end of the box hold
    /// into the mini-game branch.
    /// </summary>
    private bool m_IsThisWinLineIsMiniGame;
    private float m_ChangeShowCount = 0.12f;
    private float m_ChangeHideCount = 0.12f;
    /// <summary>
    /// Delay, in seconds, after which Update sends CanSpin once m_IfCanSendFinshDelay is set.
    /// </summary>
    private float m_CanSendFinshTime = 0.12f;
    // 每个滚轴停止时间
    private float m_WaitMaxCount = 0.12f;
    /// <summary>
    /// Starts equal to m_CheckAnim, and the StartSpin event sets it back there. So the first
    /// display tick fires in the first frame the display starts, and later ticks follow every 0.5
    /// seconds.
    /// </summary>
    private float m_CheckAnimGo = 0.5f;
    private float m_CheckAnim = 0.5f;
    private float m_FreeSpinEndTime = 0.12f;
    /// <summary>
    /// Delay before the free-spin end alert when the last free spin paid nothing.
    /// </summary>
    private float m_FreeNoRewardTime = 0.12f;
    /// <summary>
    /// 所有滚轴停止后给前端发命令开始检查
    /// </summary>
    private bool m_StartCheckFinsh;
    /// <summary>
    /// One-shot request that Update reads on the next frame. It may schedule CanSpin and then runs
    /// SpinEndShowWinRule.
    /// </summary>
    private bool m_IsCanSendFinsh;
    /// <summary>
    /// Arms the short CanSpin delay in Update.
    /// </summary>
    private bool m_IfCanSendFinshDelay;
    /// <summary>
    /// Set by SpinEnd. Update then waits m_WaitMaxCount before evaluating the spin.
    /// </summary>
    private bool m_waitIconStop;
    private float m_CheckCount;

    /// <summary>
    /// Set by CheckIsEndFreeSpin while a free-spin end is held back until the line display ends.
    /// While it is set, no-reward and gold results do not send CanSpin, and ShowAllAnim waits out
    /// its hold before calling CheckIsEndFreeSpin again. Every CheckIsEndFreeSpin call clears it
    /// first.
    /// </summary>
    private bool m_WaitFreeSpinBox;
    #endregion

    #region 声音变量
    public AudioClip m_TinyWinAudio;
    public AudioClip m_SmallWinAudio;
    public AudioClip m_TinyTinyWinAudio;
    public AudioClip m_SmallSmallWinAudio;
    public AudioClip m_MidWinAudio;
    public AudioClip m_MidMidWinAudio;
    /// <summary>
    /// Sources returned by the sound manager, kept so the stop methods can end a clip that is still
    /// playing.
    /// </summary>
    private AudioSource m_TinyTinyWinSource;
    private AudioSource m_SmallSmallWinSource;
    private AudioSource m_TinyWinSource;
    private AudioSource m_SmallWinSource;
    private AudioSource m_MidWinSource;
    private AudioSource m_MidMidWinSource;
    /// <summary>
    /// Seconds ShowAllAnim keeps the all-lines view during free spins, or while a free-spin end
    /// waits, chosen by win tier. initSoundEff replaces the tier values with the clip length plus
    /// 0.12.
    /// </summary>
    private float m_freeSpinNoneAnimTime = 1f;
    private float m_freeSpinNoneAnimTime2 = 1f;
    private float m_freeSpinTinyAnimTime = 1f;
    private float m_freeSpinTinyTinyAnimTime = 1f;
    private float m_freeSpinSmallAnimTime = 1f;
    private float m_freeSpinSmallSmallAnimTime = 1f;
    private float m_freeSpinMidAnimTime = 1f;
    private float m_freeSpinMidMidAnimTime = 1f;
    /// <summary>
    /// Per-tier guards so each win-tier clip starts at most once per spin. ResetAllValue clears
    /// them.
    /// </summary>
    private bool m_IsPlayedTinyWinEff;
    private bool m_IsPlayedSmallWinEff;
    private bool m_IsPlayedMidWinEff;
    private bool m_IsPlayedMidMidWinEff;
    private bool m_IsPlayedTinyTinyWinEff;
    private bool m_IsPlayedSmallSmallWinEff;

    //间隔时间
    public float m_showBoxAnimTimeAll = 5;
    /// <summary>
    /// Hold used by the current box step: m_showBoxAnimTimeAll for special rewards, or 1 second per
    /// line for line wins.
    /// </summary>
    private float m_showBoxAnimTime = 1f;
    /// <summary>
    /// FreeSpinEnd
    /// </summary>
    private bool m_ifFreeSpinEnd;
    private float m_FreeSpinEndTimeGo;
    /// <summary>
    /// Mult
    /// </summary>
    private AudioClip m_MultiWildSound;
    private AudioClip m_RespinBonusSound;
    private AudioClip m_RespinJieSuanSound;
    private AudioSource m_RespinBonusAudio;
    private bool m_ifFirstMultiWild;

    /// <summary>
    ///  FreeSpinNoBoxShow
    /// </summary>
    private bool m_FreeSpinEndNoReward;
    /// <summary>
    /// Accumulator shared by two Update delays: the CanSpin delay and the no-reward free-spin end
    /// delay.
    /// </summary>
    private float m_FreeNoRewardTimeGo;

    /// <summary>
    /// m_NoSpecShowOnece lets CheckIsSpecRuleNeedShow set m_NoSpecShow only on its first pass.
    /// m_OnceHigh and m_OnceCheckIsJackPotBet limit the high-roller alert and the jackpot bet
    /// set-up to once per component.
    /// </summary>
    private bool m_NoSpecShowOnece = true;
    private bool m_OnceHigh = true;
    private bool m_OnceCheckIsJackPotBet = true;

    /// <summary>
    /// Bouns
    /// </summary>
    private AudioClip m_BounsAudio;
    private AudioClip m_ScatterAudio;
    private AudioClip m_OnceWildAnimSource;
    private AudioSource m_BounsSource;
    private AudioSource m_ScatterSource;
    private AudioClip m_AudioFreeSpinAfterStart;
    private AudioClip m_AudioFreeSpinAfterEnd;

    #endregion

    #region Event

    /// <summary>
    /// Set while a big-win alert with the CloseWinAnim callback is open. SpinEndShowWinRule returns
    /// at once until CloseWinAnim clears it.
    /// </summary>
    private bool m_IfBigWin;

    #endregion

    /// <summary>
    /// m_EndSpinBOnus is set when the spin-bonus alert closes. m_EndFreeSpinEvent marks a free-spin
    /// end held back for a special reward, and it stops CloseSpinBonus from sending CanSpin.
    /// </summary>
    private bool m_EndSpinBOnus;
    private bool m_EndFreeSpinEvent;

    #region 计时器

    /// <summary>
    /// Hold chosen by ShowAllAnim from the win tier.
    /// </summary>
    private float m_freeSpinTime = 0f;

    #endregion

    #region

    /// <summary>
    /// Live parent of the reward widgets. SpinEnd may destroy it, and CreateRewardFather then
    /// builds a new one on the next evaluation.
    /// </summary>
    private GameObject m_RewardFather;

    #endregion

    /// <summary>
    /// Stays true only when the scene-start chain finished without showing anything. The first
    /// SpinEnd wait then skips the display if there are fewer than two special wins.
    /// </summary>
    private bool m_NoSpecShow;
    private bool HasClickQuest_1;

    void Start() {
        safeUseDB();
        m_waitIconStop = false;
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.AddCoinAnimEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.DiamondPointEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.DiamondBonusEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.MultiWildSound, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.PropWildEndAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StopAutoSpinOutSide, this);

        // CheckSpecInStart may show alerts at once, but the evaluation it requests through
        // m_IsCanSendFinsh runs from Update. So the boxes created below exist before the first
        // display.
        CheckSpecInStart();
        initSoundEff();

        InitGetAudio();
        InitInStart();
        CreateRewardBox();

        // The pack texture is used only when it is at least 1024 pixels wide. A smaller or missing
        // texture falls back to BonusLineTexture. Each InitWildAnimRes call repeats the pack
        // lookup.
        string resName = "NewBoxAnim";
        if (InitWildAnimRes(resName) != null) {
            if (InitWildAnimRes(resName).width >= 1024) {
                BonusLineAtlas.spriteMaterial.mainTexture = InitWildAnimRes(resName);
            } else {
                BonusLineAtlas.spriteMaterial.mainTexture = BonusLineTexture;
            }
        } else {
            BonusLineAtlas.spriteMaterial.mainTexture = BonusLineTexture;
        }
    }

    /// <summary>
    /// Looks up a texture by name in the resource pack named after the current mission.
    /// </summary>
    private Texture2D InitWildAnimRes(string resName) {
        string respackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        return m_ControlMgr.m_ResHelper.F_GetTextureInResPack(respackName, resName);
    }

    void InitInStart() {
    }

    /// <summary>
    /// Effect prefabs for the respin bonus. CreatRespinBonusEff picks one by mission name.
    /// </summary>
    public GameObject[] RespinBonusEff;
    private int RespinBonusEffIndex;
    //新RespinBonus动画
    private int ReSpinNewPosGo;
    private int ReSpinNewPosAll = 14;
    /// <summary>
    /// Update steps the sweep when this timer reaches m_PlayReSpinNewTimeAll seconds.
    /// </summary>
    private float m_PlayReSpinNewTimeGo;
    private float m_PlayReSpinNewTimeAll = 0.5f;
    /// <summary>
    /// GetReSpinNewBouns sets this flag to start the sweep. fristRespinNew makes only the first
    /// round of a new-respin series play the ready sound and wait ReadyRespinlength seconds.
    /// </summary>
    private bool canPlayReSpinNewBounsAnim;
    private bool fristRespinNew = true;
    private AudioClip m_ReadyAudio;
    private float ReadyRespinlength = 3;

    private AudioSource m_Source;

    // Update is called once per frame
    void Update() {
        // Steps one lock position per tick. The timer resets only when the position holds a locked
        // icon, so empty positions are passed in consecutive frames. Example: with icons at 3 and
        // 7, after 0.5 s positions 0-2 pass in three frames and 3 plays, then is destroyed 0.5 s
        // later. After the next 0.5 s, 4-6 pass in three frames and 7 plays.
        if (canPlayReSpinNewBounsAnim) {
            m_PlayReSpinNewTimeGo += UnityEngine.Time.deltaTime;
            if (m_PlayReSpinNewTimeGo >= m_PlayReSpinNewTimeAll) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList.ContainsKey(ReSpinNewPosGo)) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList[ReSpinNewPosGo].GetComponent<ReSpinIconLable_pre>().PlayBonusAnim();
                    Destroy(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList[ReSpinNewPosGo], m_PlayReSpinNewTimeAll);
                    m_PlayReSpinNewTimeGo = 0;
                }
                ReSpinNewPosGo++;
                // After the last position, the sweep stops, the settlement clip is cut and
                // DelayCoinsAdd "1" is sent. RespinNewAnimOK resumes the chain 2 seconds later.
                if (ReSpinNewPosGo > ReSpinNewPosAll) {
                    canPlayReSpinNewBounsAnim = false;
                    ReSpinNewPosGo = 0;
                    m_PlayReSpinNewTimeGo = 0;
                    if (m_RespinBonusAudio != null && m_RespinBonusAudio.isPlaying) {
                        m_RespinBonusAudio.Stop();
                    }
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DelayCoinsAdd, "1");
                    Invoke("RespinNewAnimOK", 2);
                }
            }
        }
        // Hides ClickFast after m_showBoxAnimTimeAll seconds if the player did not use it.
        if (m_StartClickFast) {
            m_StartClickFastGo += Time.deltaTime;
            if (m_StartClickFastGo >= m_showBoxAnimTimeAll) {
                m_StartClickFast = false;
                m_StartClickFastGo = 0;
                ClickFast.SetActive(false);
            }
        }
        // Sends CanSpin 0.12 s after a special-reward spin is evaluated. A non-zero
        // StartRewardTopCollectNum blocks it, and only an error is logged.
        if (m_IfCanSendFinshDelay) {
            m_FreeNoRewardTimeGo += Time.deltaTime;
            if (m_FreeNoRewardTimeGo > m_CanSendFinshTime) {
                m_FreeNoRewardTimeGo = 0;
                m_IfCanSendFinshDelay = false;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0) {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
                } else {
                    Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                }
            }
        }
        // Last free spin with no reward: after m_FreeNoRewardTime, shows the end alert, whose
        // CloseGetFreeReward callback credits the free-spin total.
        if (m_FreeSpinEndNoReward) {
            m_FreeNoRewardTimeGo += Time.deltaTime;
            if (m_FreeNoRewardTimeGo > m_FreeNoRewardTime) {
                m_FreeSpinEndNoReward = false;
                m_ifFirstMultiWild = false;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", false);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart);
                SlotsReward.F_DesFreeSpinAniAnim();
            }
        }

        // Display clock: every m_CheckAnim seconds, runs the step whose flag is set. ShowAllAnim
        // runs first, so if it hands over to the box step, ShowAllBoxAnim also runs in the same
        // pass.
        if (m_IsStartShowReward) {
            m_CheckAnimGo += Time.deltaTime;
            if (m_CheckAnimGo >= m_CheckAnim) {
                m_CheckAnimGo = 0;
                if (m_NeedShowAllLine) {
                    ShowAllAnim();
                }
                if (m_NeedShowBox) {
                    ShowAllBoxAnim();
                }
            }
            // m_DelayCount grows once for each set flag.
            if (m_NeedShowAllLine) {
                m_DelayCount += Time.deltaTime;
            }
            if (m_NeedShowBox) {
                m_DelayCount += Time.deltaTime;
            }
        }
        // Requested by CheckSpecInStart. For special rewards without a pending second free-spin
        // start, CanSpin is scheduled through m_IfCanSendFinshDelay before the spin is evaluated.
        if (m_IsCanSendFinsh) {
            m_IsCanSendFinsh = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward) {
                if (IsFreeSpinToPlay2()) {
                    Debug.Log("IsFreeSpinToPlay0");
                } else {
                    m_IfCanSendFinshDelay = true;
                    Debug.Log("IsFreeSpinToPlay1");
                }
                Debug.Log("EM_GAMEEVENT.CanSpin1");
            } else {
                Debug.Log("m_IsCanSendFinsh");
            }
            SpinEndShowWinRule();
        }
        // Evaluation wait after SpinEnd. If the scene-start chain showed nothing and fewer than
        // two special wins exist, this wait only clears the flags and no display runs. Otherwise
        // SpinEndShowWinRule evaluates the spin. m_NoSpecShow is cleared either way, so this
        // applies to the first wait only.
        if (m_waitIconStop) {
            m_CheckCount += Time.deltaTime;
            if (m_CheckCount >= m_WaitMaxCount) {
                if (m_NoSpecShow && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum < 2) {
                    Debug.Log("m_NoSpecShow0");
                    m_waitIconStop = false;
                    m_NoSpecShow = false;
                } else {
                    if (m_NoSpecShow) {
                        m_NoSpecShow = false;
                    }
                    Debug.Log("m_NoSpecShow1");
                    m_waitIconStop = false;
                    SpinEndShowWinRule();
                }
            }
        }

        if (m_ifFreeSpinEnd) {
            m_FreeSpinEndTimeGo += Time.deltaTime;
            if (m_FreeSpinEndTimeGo >= m_FreeSpinEndTime) {
                m_FreeSpinEndTimeGo = 0;
                m_ifFreeSpinEnd = false;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", false);
                SlotsReward.F_DesFreeSpinAniAnim();
            }
        }
    }

    #region 公开方法

    /// <summary>
    /// Prepares for a new spin. It hides the widgets and boxes but keeps them for reuse, clears
    /// display state and per-spin guards, and stops the tiny, small and mid win clips.
    /// </summary>
    public void StartSpin() {
        CleanAllLine();
        ResetAllValue();
        StopTinyWinEff();
        StopSmallWinEff();
        StopMidWinEff();
    }

    #endregion

    #region 事件处理

    /// <summary>
    /// 转动结束
    /// </summary>
    /// <param name="EventId"></param>
    /// <param name="Parameter1"></param>
    /// <param name="Parameter2"></param>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        switch (EventId) {
            case EM_GAMEEVENT.SpinEnd:
                // Parameter1 "1" keeps the current reward widgets. Any other value throws away the
                // whole reward tree and its line map, so CheckNeedCreateReward rebuilds them on
                // the next evaluation, which restarts the display that showed them (the scene's
                // first SpinEnd comes as the display of a spin shown again starts).
                if (Parameter1 != "1" && m_RewardFather != null) {
                    m_IsStartShowReward = false;
                    Destroy(m_RewardFather);
                    if (m_showListNew.Count > 0) {
                        m_showListNew.Clear();
                        m_LineInfo.Clear();
                    }
                    if (m_PropWildAnimList.Count > 0) {
                        m_PropWildAnimList.Clear();
                    }
                }
                // SpinEnd starts the wait that leads to SpinEndShowWinRule only after the
                // scene-start chain has completed. Resetting m_CheckCount makes each wait a full
                // m_WaitMaxCount long.
                if (m_StartCheckFinsh) {
                    m_waitIconStop = true;
                    m_CheckCount = 0;
                }
                break;
            case EM_GAMEEVENT.AddCoinAnimEnd:
                AddCoinAnimAlertEnd();
                break;

            case EM_GAMEEVENT.PropWildEndAnim:
                break;
            // Diamond points finished: cuts the win sound if the spin paid, then resumes the
            // chain. DiamondBonusEnd resumes it directly.
            case EM_GAMEEVENT.DiamondPointEnd:
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
                }
                SpinEndShowWinRule();
                break;
            case EM_GAMEEVENT.DiamondBonusEnd:
                SpinEndShowWinRule();
                break;
            case EM_GAMEEVENT.MultiWildSound:
                break;
            // Tapping spin during free spins ends the current line display at once.
            case EM_GAMEEVENT.FreeSpinClickSpin:
                FreeSpinStopWinShow();
                break;
            case EM_GAMEEVENT.StartSpin:
                // Sets the tick timer to its threshold so the next display starts with an
                // immediate tick.
                m_CheckAnimGo = 0.5f;
                m_WinLineDontShowAgain = false;
                break;
        }
    }

    /// <summary>
    /// Hub of the spin's presentation, re-entered by most callbacks in this class. It refreshes the
    /// widgets and runs CheckSpecEvent. Only when nothing is pending does it start the display for
    /// the reward style and fill the widgets. It does nothing while a big-win alert is open or
    /// UockSpin is set.
    /// </summary>
    private void SpinEndShowWinRule() {
        if (m_IfBigWin || m_ControlMgr.m_DBMgr.m_slotsDB.UockSpin) {
            return;
        }
        m_NeedShowLineNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum;
        m_NeedShowSpeLine = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum;
        // Makes sure there is a widget for every line and special win and closes them all.
        // ShowWinLineInfo refills them after the chain clears.
        if (!m_WinLineDontShowAgain)
            CheckNeedCreateReward();
        m_IsStartShowReward = false;
        m_ShowLineIndex = 0;
        // A false result means CheckSpecEvent started something whose callback runs this method
        // again, so the display waits for that round.
        if (CheckSpecEvent()) {
            m_once = false;
            switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle) {
                case EM_RewardStyle.noReward:
                    // This call may start the free-spin end timer. Its result is not used because
                    // V_FirstEndFreeSpin and m_WaitFreeSpinBox are tested right after it.
                    if (CheckIsEndFreeSpin(true)) {
                    }
                    if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin && !m_WaitFreeSpinBox) {
                        Debug.Log("EM_GAMEEVENT.CanSpin2");

                        // A non-zero StartRewardTopCollectNum blocks spinning: StopCanSpin is sent
                        // and the value is logged. The same gate appears wherever CanSpin is sent
                        // below.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0) {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
                        } else {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin);
                            Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                        }
                    }
                    break;
                case EM_RewardStyle.goldReward:
                case EM_RewardStyle.multiGoldReward:
                    // Line wins start the all-lines step. With V_NoviceTips 0, spinning is
                    // released at once. Otherwise, free spins announce the spin button, and normal
                    // spins release spinning unless a free-spin end is held back or the unicorn
                    // game data exists.
                    m_IsStartShowReward = true;
                    m_NeedShowAllLine = true;

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0) {
                        Debug.Log("EM_GAMEEVENT.CanSpin3");
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0) {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
                        } else {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin);
                            Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                        }
                    } else {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin) {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "true");
                        } else if (!m_WaitFreeSpinBox && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.UnicornMagicMiniGame == null) {
                            // The unicorn game holds the spin: its pop-ups send CanSpin, which counts the win.
                            Debug.Log("EM_GAMEEVENT.CanSpin4");
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0) {
                                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
                            } else {
                                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin);
                                Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                            }
                        }
                        break;
                    }
                    break;
                case EM_RewardStyle.goldAndSpecial:
                    // When V_FreeSpinSelectEffType is 2, PandaAnim is shown with argument 1 if the
                    // parent is moved off x = 0, and 0 otherwise.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 2) {
                        if (transform.parent.localPosition.x != 0) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "1");
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "0");
                        }
                    }
                    // Special wins skip the all-lines step and go straight to the box step. Its
                    // first tick shows every widget for m_showBoxAnimTimeAll.
                    m_IsStartShowReward = true;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
                    CheckIsSpecWinShowIndex();
                    break;
                case EM_RewardStyle.SpecialReward:
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 2) {
                        if (transform.parent.localPosition.x != 0) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "1");
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "0");
                        }
                    }
                    m_IsStartShowReward = true;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                    CheckIsSpecWinShowIndex();
                    break;
            }
            // These run for every reward style once the chain is clear: play a pending free-spin
            // icon animation, fill the widgets and the widget-to-cell map, and start any
            // block-icon animation.
            CheckFreeFpinAniNeedPlay();
            ShowWinLineInfo();
            ShowBlockIcon();
        }
    }

    #endregion

    #region 显示获奖信息

    /// <summary>
    /// Fills widget i from win line i and records the cells it covers. Special wins follow the
    /// lines at index m_NeedShowLineNum + j. The Count guards skip any win that has no widget.
    /// </summary>
    public void ShowWinLineInfo() {
        for (int i = 0; i < m_NeedShowLineNum; i++) {
            if (m_showListNew.Count > i) {
                int LineIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(i);
                int iconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetWinIconNumByLine(i);
                string lineIdList = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdListByIndex(i);
                string lineBonus = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineBonusByIndex(i);
                m_showListNew[i].F_InitNewReward(LineIndex, iconNum, lineIdList, lineBonus);
                InitLineInfo(i, LineIndex, lineIdList, iconNum);
            }
        }
        for (int j = 0; j < m_NeedShowSpeLine; j++) {
            if (m_showListNew.Count > m_NeedShowLineNum + j) {
                int LineIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinLineIdByIndex(j);
                string lineIdList = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(j);
                int IconId = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconIdByIndex(j);
                m_showListNew[m_NeedShowLineNum + j].F_InitSpecReward(LineIndex, lineIdList, IconId);
                InitLineInfoSpec(m_NeedShowLineNum + j, 0, lineIdList);
            }
        }
    }

    /// <summary>
    /// Special-win positions arrive as underscore-separated cell indices, so "2_7_12" gives [2, 7,
    /// 12]. An existing key is left unchanged; the map is emptied with the widgets on SpinEnd.
    /// </summary>
    private void InitLineInfoSpec(int BoxIndex, int LineIndex, string lineIdList) {
        List<int> id_list = new List<int>();
        string[] lineIdList1 = lineIdList.Split('_');
        for (int j = 0; j < lineIdList1.Length; j++) {
            id_list.Add(int.Parse(lineIdList1[j]));
        }
        if (!m_LineInfo.ContainsKey(BoxIndex)) {
            m_LineInfo.Add(BoxIndex, id_list);
        }
    }

    /// <summary>
    /// 初始化线路对应位置
    /// </summary>
    private void InitLineInfo(int BoxIndex, int LineIndex, string lineIdList, int iconNum) {
        List<int> list = new List<int>();
        string[] idList;
        // Line id 0 means the cells come in lineIdList itself. Any other id reads the comma list
        // from the rule config. Only the first iconNum entries are kept: a rule "0,6,12,8,4" with
        // 3 matching icons gives [0, 6, 12].
        if (LineIndex == 0) {
            idList = lineIdList.Split(',');
        } else {
            idList = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(LineIndex).Split(',');
        }

        for (int i = 0; i < iconNum; i++) {
            list.Add(int.Parse(idList[i]));
        }
        if (!m_LineInfo.ContainsKey(BoxIndex)) {
            m_LineInfo.Add(BoxIndex, list);
        }
    }

    #endregion

    #region 检查是否要创建赢钱展示控件

    /// <summary>
    /// Grows the widget pool to the number of wins and never shrinks it, so extra widgets just stay
    /// closed. Any exception while creating or closing widgets is caught, and the method returns
    /// quietly.
    /// </summary>
    private void CheckNeedCreateReward() {
        try {
            int allNum = m_NeedShowLineNum + m_NeedShowSpeLine;
            CreateRewardFather();
            if (allNum > m_showListNew.Count) {
                int needCreateNum = allNum - m_showListNew.Count;
                for (int i = 0; i < needCreateNum; i++) {
                    CreateReward();
                }
            }
            for (int i = 0; i < m_showListNew.Count; i++) {
                m_showListNew[i].F_Close();
            }
        } catch {

        }
    }

    #endregion


    #region 创建赢钱主界面

    /// <summary>
    /// Builds the widget parent only once. It stays until SpinEnd destroys it.
    /// </summary>
    private void CreateRewardFather() {
        if (m_RewardFather != null) {
            return;
        }
        m_RewardFather = GameObject.Instantiate(RewardFather) as GameObject;
        m_RewardFather.name = "RewardFather";
        m_RewardFather.transform.parent = transform;
        m_RewardFather.transform.localPosition = Vector3.zero;
        m_RewardFather.transform.localScale = Vector3.one;
    }
    #endregion
    #region 创建赢钱详细界面
    /// <summary>
    /// 创建赢钱详细界面
    /// </summary>
    private void CreateReward() {
        // Names follow the pool position (reward_0, reward_1, ...). Widgets sit at z -1 under
        // m_RewardFather.
        GameObject go = GameObject.Instantiate(showNewRewardPre) as GameObject;
        go.name = "reward_" + m_showListNew.Count;
        go.transform.parent = m_RewardFather.transform;
        go.transform.localPosition = new Vector3(0, 0, -1);
        go.transform.localScale = new Vector3(1, 1, 1);
        ShowRewardRuleNew_pre showRewardRule = go.GetComponentInChildren<ShowRewardRuleNew_pre>();
        if (showRewardRule != null) {
            m_showListNew.Add(showRewardRule);
        }
    }
    #endregion



    #region 中奖Box

    /// <summary>
    /// Numbers cells row by row from V_IconEachRow. Counts [3,4,5,4,3] give boxes 0-18, the same
    /// indices used by m_LineInfo and F_GetPosByIconIndex.
    /// </summary>
    private void CreateRewardBox() {
        int Index = 0;
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow.Count; i++) {
            for (int j = 0; j < m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[i]; j++) {
                CreateEveryBox(Index);
                Index++;
            }
        }
    }

    private void CreateEveryBox(int index) {
        // With V_KillTBbiankuang set, no boxes exist, and ShowBoxAnim skips activation because the
        // list is empty.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_KillTBbiankuang) {
            return;
        }
        GameObject GoBox;
        // The prefab depends on the panel layout and is loaded only once.
        if (BoxEffList == null) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FiveThree) {
                string boxPath = "3_5TBbiankuang";
                BoxEffList = Resources.Load("TBbiankuang/" + boxPath) as GameObject;
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree) {
                string boxPath = "5_5TBbiankuang";
                BoxEffList = Resources.Load("TBbiankuang/" + boxPath) as GameObject;
            } else {
                string boxPath = "4_5TBbiankuang";
                BoxEffList = Resources.Load("TBbiankuang/" + boxPath) as GameObject;
            }
        }

        GoBox = GameObject.Instantiate(BoxEffList) as GameObject;
        GoBox.transform.parent = transform;
        GoBox.transform.localScale = new Vector3(1f, 1f, 1f);
        // Box position is the cell position shifted by (-175, -51), placed in front at z -5.
        GoBox.transform.localPosition = new Vector3(-175 + m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index).x, -51 + m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index).y, -5);
        // Boxes are created in index order, so Insert(index) appends.
        m_RewardBoxList.Insert(index, GoBox);
    }

    public void CreateBoxNew() {
        for (int i = 0; i < m_RewardBoxList.Count; i++) {
            if (m_RewardBoxList[i] != null) {
                if (!m_RewardBoxList[i].activeSelf) {
                    if (m_RewardBoxList[i] == null) {
                        CreateEveryBox(i);
                    }
                }
            }
        }
    }

    public void CreateBoxNew2() {
        for (int i = 0; i < m_RewardBoxList.Count; i++) {
            if (m_RewardBoxList[i] != null) {
                if (m_RewardBoxList[i] == null) {
                    CreateEveryBox(i);
                }
            }
        }
    }

    /// <summary>
    /// Hides every box. The objects are kept for the next spin.
    /// </summary>
    private void CloseBox(int allLineNum = 0) {
        for (int i = 0; i < m_RewardBoxList.Count; i++) {
            if (m_RewardBoxList[i] != null) {
                m_RewardBoxList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides every box whose cell is not in V_RewardBoxAnim, so only the current line's cells stay
    /// visible.
    /// </summary>
    private void CloseBox2() {
        for (int i = 0; i < m_RewardBoxList.Count; i++) {
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(i)) {
                if (m_RewardBoxList[i] != null) {
                    m_RewardBoxList[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Lights the cells of widget index. V_RewardBoxAnim is the shared set of lit cells: a cell
    /// already in it is skipped, so lines that share a cell light it once. isShowAll is passed on
    /// to the event sent when the top-collect names contain the checked name.
    /// </summary>
    private void ShowBoxAnim(int index, string isShowAll) {
        if (m_LineInfo.ContainsKey(index)) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("VampireMoney")) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VampireMoneyShowLine, m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(index).ToString(), isShowAll);
            }
            for (int i = 0; i < m_LineInfo[index].Count; i++) {
                int boxIndex = m_LineInfo[index][i];
                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(boxIndex)) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Add(boxIndex);
                    if (m_RewardBoxList.Count > 0 && m_RewardBoxList[boxIndex] != null) {
                        m_RewardBoxList[boxIndex].SetActive(true);
                    }
                }
            }
        }
    }

    #endregion    

    #region 展示所有奖励

    /// <summary>
    /// All-lines step. Its first tick clears the shared animation lists, starts every widget's full
    /// animation, lights the boxes of normal lines and plays the win-tier sound. Each later tick
    /// decides when to leave the step.
    /// </summary>
    public void ShowAllAnim() {
        int count = m_NeedShowLineNum + m_NeedShowSpeLine;

        if (!m_once) {
            m_once = true;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Clear();
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Clear();
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Clear();
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();

            for (int i = 0; i < count; i++) {
                m_showListNew[i].F_ShowAllAnim();
                // Only normal lines light boxes here. The free-spin start event is sent when free
                // spins remain or an end is held back and the top-collect names include the
                // checked name.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1) {
                    if (i < m_NeedShowLineNum) {
                        ShowBoxAnim(i, "true");
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_WaitFreeSpinBox) {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew")) {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpinStart);
                        }
                    }
                }
            }
            if (m_WaitFreeSpinBox) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
            }

            // The tier sets both the clip and the hold. Example: with bet 100 and a win of 300 the
            // tier is smallWin, so PlaySmallWinEff runs and the hold is V_SmallWinTime + 0.12. A
            // win of 0, or of at least 10 times the bet, gives none.
            EM_WinRewardAudioStyle EM_WinAudio = CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
            switch (EM_WinAudio) {
                case EM_WinRewardAudioStyle.smallWin:
                    PlaySmallWinEff();
                    m_freeSpinTime = m_freeSpinSmallAnimTime;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
                    break;
                case EM_WinRewardAudioStyle.midWin:
                    PlayMidWinEff();
                    m_freeSpinTime = m_freeSpinMidAnimTime;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
                    break;
                case EM_WinRewardAudioStyle.midmidWin:
                    PlayMidMidWinEff();
                    m_freeSpinTime = m_freeSpinMidMidAnimTime;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
                    break;
                case EM_WinRewardAudioStyle.tinyWin:
                    PlayTinyWinEff();
                    m_freeSpinTime = m_freeSpinTinyAnimTime;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
                    break;
                case EM_WinRewardAudioStyle.tinytinyWin:
                    PlayTinyTinyWinEff();
                    m_freeSpinTime = m_freeSpinTinyTinyAnimTime;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
                    break;
                case EM_WinRewardAudioStyle.smallsmallWin:
                    PlaySmallSmallWinEff();
                    m_freeSpinTime = m_freeSpinSmallSmallAnimTime;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
                    break;
                case EM_WinRewardAudioStyle.none:
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin == 0) {
                        m_freeSpinTime = m_freeSpinNoneAnimTime;
                    } else {
                        m_freeSpinTime = m_freeSpinNoneAnimTime2;
                    }
                    break;
            }
        }
        // During free spins the view holds for m_freeSpinTime. The next free spin is then
        // requested unless a BigWinNew clone exists or the reward is goldAndSpecial.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1) {
            if (m_DelayCount >= m_freeSpinTime) {
                m_DelayCount = 0;
                m_ShowLineIndex = 0;
                m_NeedShowAllLine = false;
                m_NeedShowBox = false;
                m_once = false;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && !GameObject.Find("BigWinNew(Clone)")) {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial) {
                        Debug.Log("EM_GAMEEVENT.CanSpin11");
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin);
                    }
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "false");
            }
        } else {
            // A held-back free-spin end waits out the hold, then CheckIsEndFreeSpin(true) handles
            // the end. The display stops only when that call returns true.
            if (m_WaitFreeSpinBox && !GameObject.Find("BigWinNew(Clone)")) {
                if (m_DelayCount >= m_freeSpinTime) {
                    if (CheckIsEndFreeSpin(true)) {
                        m_NeedShowBox = false;
                        m_NeedShowAllLine = false;
                        m_IsStartShowReward = false;
                        m_DelayCount = 0;
                        m_ShowLineIndex = 0;

                        m_once = false;
                    }
                }
            } else {
                // Otherwise, as soon as no BigWinNew clone is present, it hands over to the box
                // cycle at index 0 in the same tick.
                if (!GameObject.Find("BigWinNew(Clone)")) {
                    m_DelayCount = 0;
                    m_ShowLineIndex = 0;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;

                    m_once = false;
                }
            }
        }
    }

    /// <summary>
    /// Stops both display steps and starts the next free spin, as ShowAllAnim does after its hold.
    /// </summary>
    private void FreeSpinStopWinShow() {
        m_DelayCount = 0;
        m_ShowLineIndex = 0;
        m_NeedShowAllLine = false;
        m_NeedShowBox = false;
        m_once = false;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial) {
                Debug.Log("EM_GAMEEVENT.CanSpin10");
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin);
            }
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "false");
    }

    /// <summary>
    /// Pushes m_DelayCount to the full hold, so the next tick ends the special-reward hold at once.
    /// </summary>
    private void OnClickFast() {
        m_StartClickFast = false;
        m_StartClickFastGo = 0;
        ClickFast.SetActive(false);
        m_DelayCount = m_showBoxAnimTimeAll;
    }

    /// <summary>
    /// ClickFast is offered once for each time V_Speconce is set.
    /// </summary>
    private void StartClickFast() {
        m_StartClickFast = true;
        ClickFast.SetActive(true);
    }

    /// <summary>
    /// Box step. For special rewards, one step shows every widget and normal-line box for
    /// m_showBoxAnimTimeAll. For line wins, each step shows one widget for 1 second and cycles
    /// through them. At the end of a hold it picks the follow-up: mini-game, feature game, spin
    /// bonus, free-spin start or free-spin end.
    /// </summary>
    public void ShowAllBoxAnim() {
        int count = m_NeedShowLineNum + m_NeedShowSpeLine;

        if (!m_once) {
            m_once = true;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward) {
                m_showBoxAnimTime = m_showBoxAnimTimeAll;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Clear();
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Clear();
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Clear();
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
	            for (int i = 0; i < count; i++){
                    m_showListNew[i].F_ShowAllAnim();
                    if (i < m_NeedShowLineNum){
                        ShowBoxAnim(i, "true");
                    }
                }
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_Speconce) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_Speconce = false;
                    StartClickFast();
                }
            } else {
                // Label rule: the first step of the first cycle turns the plain WIN set by
                // ResetAllValue into a padded " WIN ". Every later step whose bonus parses above 0
                // shows string 10203 formatted with the line id and bonus. Steps with no positive
                // bonus show " WIN ".
                if (m_showListNew.Count >= m_ShowLineIndex + 1 && float.Parse(m_showListNew[m_ShowLineIndex].F_GetLineBonus()) > 0){
                    if (m_ShowLineIndex == 0 && SlotLineIdLab.text == "WIN") {
                        SlotLineIdLab.text = " WIN ";
                    } else {
                        SlotLineIdLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10203), m_showListNew[m_ShowLineIndex].F_GetLineId(), m_showListNew[m_ShowLineIndex].F_GetLineBonus());
                    }
                } else {
                    SlotLineIdLab.text = " WIN ";
                }
                m_showBoxAnimTime = 1f;
                // Only this line's cells stay lit: the shared set is cleared, ShowBoxAnim refills
                // it, and CloseBox2 hides the rest.
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
                ShowBoxAnim(m_ShowLineIndex, "false");
                CloseBox2();
            }
        }

        // End of a hold. Scatter and bonus clips stop, and with V_NoviceTips 1 the first matching
        // branch takes over. Most branches end the display.
        if (m_DelayCount >= m_showBoxAnimTime) {
            m_DelayCount = 0;
            StopSoundScattar();
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1) {
                bool ifHasLeftMiniGame = IsNewMiniGameToPlay();
                // A mini-game is resumed on the alight bar only for the alight name checked here.
                // Other mini-games go to the branch further down.
                if ((m_IsThisWinLineIsMiniGame || ifHasLeftMiniGame) && m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix") {
                    ifHasLeftMiniGame = false;
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
                } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.UnicornMagicMiniGame != null) {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin);
                } else if ((m_IsThisWinLineIsMiniGame || ifHasLeftMiniGame)) {
                    ifHasLeftMiniGame = false;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = false;
                    m_IsStartShowReward = false;
                    // When V_MiniGameNameEffOnce is set, an intro alert plays first. CloseMiniGame
                    // then changes scene.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != string.Empty) {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, "", gameObject, "CloseMiniGame", false);
                    } else {
                        CloseMiniGame();
                    }
                } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MedusaGameBouns != null) {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MedusaGamePlay);
                } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllPoseidonMiniGame != null) {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    // These mini-game alerts open 1 second later through Invoke.
                    int delayTime = 1;
                    Invoke("HasPoseidonMiniGame", delayTime);
                } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GloriousPlayMiniGameAll != null) {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    int delayTime = 1;
                    Invoke("HasGloriousMiniGame", delayTime);
                } else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count >= 1) {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty) {
                        m_NeedShowAllLine = false;
                        m_NeedShowBox = false;
                        m_IsStartShowReward = false;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonusNum != 0) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonusNew, "", gameObject, "CloseSpinBonus", false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonus, "", gameObject, "CloseSpinBonus", false);
                        }
                    } else if (IsFreeSpinToPlay()) {
                        m_NeedShowAllLine = false;
                        m_NeedShowBox = false;
                        m_IsStartShowReward = false;
                        ShowNewFreeSpin();
                        m_showBoxAnimTimeAll = 2f;
                    } else {
                        Debug.Log("EM_GAMEEVENT.CanSpin5");
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0) {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
                        } else {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin);
                            Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                        }
                    }
                } else if (IsFreeSpinToPlay()) {
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = false;
                    m_IsStartShowReward = false;
                    ShowNewFreeSpin();
                } else if (CheckIsEndFreeSpin(false)) {
                    m_ShowLineIndex = 0;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                }
            }

            // The index advances even after a branch above has ended the display. Past the last
            // widget it wraps to 0, and the cycle keeps going. Example: with 2 lines and 1 special
            // win the steps go 0, 1, 2, 0, and so on.
            m_ShowLineIndex++;
            m_once = false;
            if (m_ShowLineIndex >= count) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum == 0 && !m_ControlMgr.m_DBMgr.m_slotsDB.F_IsAllSpeWinLineHasId()) {
                    m_ShowLineIndex = 0;
                    m_NeedShowBox = true;
                    m_NeedShowAllLine = false;
                    return;
                }
                m_ShowLineIndex = 0;
                m_NeedShowAllLine = false;
                m_NeedShowBox = true;
            }
        }
    }


    /// <summary>
    /// Opened 1 second after the box hold ends, through Invoke from ShowAllBoxAnim.
    /// HasGloriousMiniGame below works the same way.
    /// </summary>
    private void HasPoseidonMiniGame() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PoseidonMiniGame);
    }

    private void HasGloriousMiniGame() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GloriousPlayMiniGame);
    }


    private void ShowAllRewardLine() {
        int count = m_NeedShowLineNum + m_NeedShowSpeLine;
        for (int i = 0; i < count; i++) {
            m_showList[i].F_OnlyShowLine(m_RewardShowState);
        }
        if (m_RewardShowState) {
            if (m_DelayCount >= m_ChangeShowCount) {
                m_RewardShowState = false;
                m_DelayCount = 0;
            }
        } else {
            if (m_DelayCount >= m_ChangeHideCount) {
                m_RewardShowState = true;
                m_DelayCount = 0;
                m_showCount++;
                if (m_MaxShowCount <= m_showCount) {
                    m_ShowLineIndex = 0;
                    m_showCount = 0;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0) {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial) {
                            Debug.Log("EM_GAMEEVENT.CanSpin9");
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin);
                        }
                    } else {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial) {
                            if (CheckIsEndFreeSpin(true)) {
                                m_NeedShowBox = false;
                                m_NeedShowAllLine = false;
                                m_IsStartShowReward = false;
                            }
                        } else {
                            if (m_EndSpinBOnus) {
                                m_EndSpinBOnus = false;
                                if (CheckIsEndFreeSpin(true)) {
                                    m_NeedShowBox = false;
                                    m_NeedShowAllLine = false;
                                    m_IsStartShowReward = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void ShowRewardBox() {
        int count = m_NeedShowLineNum + m_NeedShowSpeLine;

        for (int i = 0; i < count; i++) {
            if (i == m_ShowLineIndex) {
                m_showList[i].F_ShowDetailedInfo(true);
            } else {
                m_showList[i].F_Close();
            }
        }
        m_showList[m_ShowLineIndex].F_ShowDetailedInfo(m_RewardShowState);
        if (m_RewardShowState) {

            if (m_DelayCount >= m_ChangeShowCount) {
                m_RewardShowState = false;
                m_DelayCount = 0;
            }
        } else {
            if (m_DelayCount >= m_ChangeHideCount) {
                m_RewardShowState = true;
                m_DelayCount = 0;
                m_showCount++;
                if (m_MaxShowCount <= m_showCount) {
                    m_showCount = 0;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndPlayIconAnim);

                    bool ifHasLeftMiniGame = IsNewMiniGameToPlay();
                    if ((m_IsThisWinLineIsMiniGame || ifHasLeftMiniGame) && m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix") {
                        ifHasLeftMiniGame = false;
                        m_NeedShowAllLine = false;
                        m_IsStartShowReward = false;
                        m_NeedShowBox = false;
                        GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
                    } else if (m_IsThisWinLineIsMiniGame || ifHasLeftMiniGame) {
                        ifHasLeftMiniGame = false;
                        m_NeedShowAllLine = false;
                        m_NeedShowBox = false;
                        m_IsStartShowReward = false;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != string.Empty) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, "", gameObject, "CloseMiniGame", false);
                        } else {
                            CloseMiniGame();
                        }
                    } else if (IsFreeSpinToPlay()) {
                        m_NeedShowAllLine = false;
                        m_NeedShowBox = false;
                        m_IsStartShowReward = false;
                        ShowNewFreeSpin();
                    } else if (m_WaitFreeSpinBox) {
                        m_IsStartShowReward = false;
                    }
                    m_ShowLineIndex++;
                    if (m_ShowLineIndex >= count) {
                        HideLine();
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum == 0 && !m_ControlMgr.m_DBMgr.m_slotsDB.F_IsAllSpeWinLineHasId()) {
                            m_ShowLineIndex = 0;
                            m_NeedShowBox = true;
                            m_NeedShowAllLine = false;
                            return;
                        }
                        m_NeedShowAllLine = true;
                        m_NeedShowBox = false;
                    }
                }
            }
        }
    }

    #endregion

    #region 私有方法

    /// <summary>
    /// Per-spin reset called from StartSpin. ShowAllBoxAnim tests for the plain WIN label to pad
    /// its first line.
    /// </summary>
    private void ResetAllValue() {
        m_NeedShowLineNum = 0;
        m_IsShowWinAnim = false;
        m_IsStartShowReward = false;
        m_NeedShowAllLine = false;
        m_NeedShowBox = false;
        m_showCount = 0;
        m_DelayCount = 0;
        m_IsPlayedTinyTinyWinEff = false;
        m_IsPlayedSmallSmallWinEff = false;
        m_IsPlayedTinyWinEff = false;
        m_IsPlayedSmallWinEff = false;
        m_IsPlayedMidWinEff = false;
        m_IsPlayedMidMidWinEff = false;
        m_ifFirstMultiWild = false;
        SlotLineIdLab.text = "WIN";

    }

    private void HideLine() {
        for (int i = 0; i < m_showListNew.Count; i++) {
            m_showListNew[i].F_Close();
        }
    }

    private void HideLineBox() {
        CloseBox(0);
    }

    /// <summary>
    /// With two or more special wins and no mini-game pending, this starts the box step's counter
    /// at 1 instead of 0. The special-reward view shows every widget whatever the counter.
    /// </summary>
    private void CheckIsSpecWinShowIndex() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum >= 2) {
            m_IsThisWinLineIsMiniGame = IsNewMiniGameToPlay();
            if (!m_IsThisWinLineIsMiniGame) {
                m_NeedShowAllLine = false;
                m_NeedShowBox = true;
                m_ShowLineIndex = 1;
            }
        }
    }

    /// <summary>
    /// Each stop method checks for a live, playing source, so calling it when nothing plays does
    /// nothing.
    /// </summary>
    private void StopTinyWinEff() {
        if (m_TinyWinSource != null && m_TinyWinSource.isPlaying) {
            m_TinyWinSource.Stop();
        }
    }

    private void StopSmallWinEff() {
        if (m_SmallWinSource != null && m_SmallWinSource.isPlaying) {
            m_SmallWinSource.Stop();
        }
    }

    private void StopMidWinEff() {
        if (m_MidWinSource != null && m_MidWinSource.isPlaying) {
            m_MidWinSource.Stop();
        }
    }

    #endregion

    #region 清除数据

    /// <summary>
    /// Hides the widget parent rather than destroying it, so the widgets are reused on the next
    /// spin.
    /// </summary>
    private void CleanAllLine() {
        if (m_RewardFather != null) {
            m_RewardFather.SetActive(false);
        }
        CloseBox(0);
    }

    /// <summary>
    /// Maps a widget index to the cell indices it covers. ShowWinLineInfo fills it and ShowBoxAnim
    /// reads it. The first value written for a key stays, and the map is cleared with the widgets
    /// on SpinEnd.
    /// </summary>
    private Dictionary<int, List<int>> m_LineInfo = new Dictionary<int, List<int>>();
    #endregion
    #region 使用新的Free Spin界面
    /// <summary>
    /// 使用新的Free Spin界面
    /// </summary>
    public void ShowNewFreeSpin() {
        // Picks the alert that opens free spins, in this order: free-spin selection; turntable,
        // with spins delayed through the console; free-spin turn, once per set flag; no alert for
        // collect values 2 and 4; the diamond fly alert when the mini-game data's first entry is
        // "0"; otherwise FreeSpinStart. CloseFreeSpin2 chains the turntable, turn and fly alerts
        // into FreeSpinStart.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinSelect, "", gameObject, "CloseFreeSpin", false);
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin) {
            MyGameConsole.DelaySpin(15);
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin = false;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, "", gameObject, "CloseFreeSpin2", false);
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinTurn != "") {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinTurn) {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinTurn = false;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinTurn, "", gameObject, "CloseFreeSpin2", false);
            }
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 2 || m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 4) {//翻倍收集显示
            Debug.Log("移动条中freespin奖励");
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.DiamondMiniGameAll != null) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.DiamondMiniGameAll[0] == "0") {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigIconFly2MiniGame, "", gameObject, "CloseFreeSpin2", false);
            } else {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinStart, "", gameObject, "CloseFreeSpin", false);
            }
        } else {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinStart, "", gameObject, "CloseFreeSpin", false);
        }
    }

    #endregion

    #region 播放特效

    /// <summary>
    /// For each win tier, the mission pack's clip replaces the Inspector clip when present. The
    /// length is stored in the slots DB as whole seconds, raised to 1 when it truncates to 0, and
    /// ShowAllAnim's hold is that value plus 0.12. Example: a 2.7 s clip stores 2 and holds 2.12 s,
    /// and a 0.6 s clip stores 1 and holds 1.12 s.
    /// </summary>
    private void initSoundEff() {
        string respackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The clip is tested through UnityEngine.Object's bool conversion, which is true for a
        // clip that exists.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "tinyWin")) {
            m_TinyWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "tinyWin");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = (long)m_TinyWinAudio.length;
        }
        else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = (long)m_TinyWinAudio.length;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "SmallWin")) {
            m_SmallWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "SmallWin");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = (long)m_SmallWinAudio.length;
        }
        else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = (long)m_SmallWinAudio.length;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "MidWin")) {
            m_MidWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "MidWin");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = (long)m_MidWinAudio.length;
        }
        else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = (long)m_MidWinAudio.length;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "MidMidWin")) {
            m_MidMidWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "MidMidWin");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime = (long)m_MidMidWinAudio.length;
        }
        else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime = (long)m_MidMidWinAudio.length;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "SmallSmallWin")) {
            m_SmallSmallWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "SmallSmallWin");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime = (long)m_SmallSmallWinAudio.length;
        }
        else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime = (long)m_SmallSmallWinAudio.length;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "tinytinyWin")) {
            m_TinyTinyWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "tinytinyWin");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime = (long)m_TinyTinyWinAudio.length;
        }
        else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime = (long)m_TinyTinyWinAudio.length;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime == 0) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime = 1;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime == 0) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = 1;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime == 0) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime = 1;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime == 0) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = 1;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime == 0) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = 1;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime == 0) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime = 1;
        }
        m_freeSpinTinyAnimTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 0.12f;
        m_freeSpinSmallAnimTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 0.12f;
        m_freeSpinMidAnimTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 0.12f;
        m_freeSpinMidMidAnimTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + 0.12f;
        m_freeSpinTinyTinyAnimTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + 0.12f;
        m_freeSpinSmallSmallAnimTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + 0.12f;
    }

    /// <summary>
    /// Each tier plays only when sound effects are on, and at most once per spin. The source is
    /// kept so it can be stopped.
    /// </summary>
    private void PlaySmallWinEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if (!m_IsPlayedSmallWinEff) {
                m_IsPlayedSmallWinEff = true;
                m_SmallWinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SmallWinAudio, false);
            }
        }
    }

    private void PlayTinyWinEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if (!m_IsPlayedTinyWinEff) {
                m_IsPlayedTinyWinEff = true;
                m_TinyWinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TinyWinAudio, false);
            }
        }
    }


    private void PlaySmallSmallWinEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if (!m_IsPlayedSmallSmallWinEff) {
                m_IsPlayedSmallSmallWinEff = true;
                m_SmallSmallWinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SmallSmallWinAudio, false);
            }
        }
    }

    private void PlayTinyTinyWinEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if (!m_IsPlayedTinyTinyWinEff) {
                m_IsPlayedTinyTinyWinEff = true;
                m_TinyTinyWinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TinyTinyWinAudio, false);
            }
        }
    }

    private void PlayMidWinEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if (!m_IsPlayedMidWinEff) {
                m_IsPlayedMidWinEff = true;
                m_MidWinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MidWinAudio, false);
            }
        }
    }

    private void PlayMidMidWinEff() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if (!m_IsPlayedMidMidWinEff) {
                m_IsPlayedMidMidWinEff = true;
                m_MidMidWinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MidMidWinAudio, false);
            }
        }
    }

    #endregion

    #region 检查是否有特殊事件，这是给上面的一些奖励请求专用（上面的是不保存到DB的）

    /// <summary>
    /// 检查是否有特殊事件，这是给上面的一些奖励请求专用（上面的是不保存到DB的）
    /// </summary>
    /// <returns></returns>
    private bool CheckSpecEvent() {

        // Priority chain. The first pending item found starts its alert, event or animation and
        // returns false, and that item's completion calls SpinEndShowWinRule, which runs the chain
        // again. Most items clear their trigger before returning, so the next run moves past them.
        // True means nothing is pending. With V_NoviceTips 0, only the items before that test run.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.hasExpanding) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.hasExpanding = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.ExpandingRowArr != null) {
                GameObject.Find("MedusaRespinGameObj").GetComponent<MedusaRespinGame_pre>().OpenLongIcon();
                return false;
            }
        }

        // Bonus flag from the phone helper, consumed once. FreeSpinAniPlayFirstEnd resumes the
        // chain after the alert.
        if (m_ControlMgr.m_PhoneHelper.IfFacebookBonus) {
            m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FaceBookBonus, "1", gameObject, "FreeSpinAniPlayFirstEnd");
            return false;
        }

        // Race-end bonus alert. Its condition is not cleared here, and CloseRaceInfoWin resumes
        // the chain.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_HasRankBonus() && m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.EndHasBonus, "1", gameObject, "CloseRaceInfoWin", false);
            return false;
        }

        // Jackpot reward, shown when AllJackPotType is positive. A set V_AllJackPotBonusType first
        // shows the variant with argument 0, and its AllJackPotRewardA callback then opens the
        // plain one.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != -1) {
            int type = 0;
            type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotType;
            if (type > 0) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != string.Empty) {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "0", gameObject, "AllJackPotRewardA", false);
                }
                else {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "", gameObject, "CloseOneJackPotBonus", false);
                }
                return false;
            }
        }

        // Each collect item clears its one-shot flag first. So it is consumed even when its event
        // is skipped because the title, value or name does not match.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite) {
            m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectSprite, m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle.ToString());
                return false;
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect) {
            m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen != 0) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectSprite, m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen.ToString());
                return false;
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect) {
            m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ALLTopCollect")) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMoveIcon);
                return false;
            }
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild) {
            m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectWildTwo")) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectTwoWild);
                return false;
            }
        }


        if (m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot) {
            m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectIconJackPot")) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectIconJackPot);
                return false;
            }
        }

        // From here on, each Check method returns true when it started something. Its own end
        // method, callback or event handler resumes the chain.
        if (CheckHasRhinoThunderPlay()) {
            return false;
        }

        if (CheckOnceWILDAminPlay()) {
            return false;
        }

        //单个图标消除wild;
        if (CheckOnceSingleWILDAminPlay()) {
            return false;
        }

        if (CheckWildRosePlay()) {
            return false;
        }

        if (CheckVampireMoneyPlay()) {
            return false;
        }

        // 雄鹰
        if (CheckSoaringEaglePlay()) {
            return false;
        }

        if (CheckCollectMis()) {
            return false;
        }

        if (CheckCollectMisBonus()) {
            return false;
        }

        if (CheckSendCoin()) {
            return false;
        }

        if (CheckRespinPlay()) {
            return false;
        }

        if (CheckRespinNewPlay()) {
            return false;
        }

        if (CheckTwoBirdWildPlay()) {
            return false;
        }

        if (CheckHotSymbolPlay()) {
            return false;
        }

        if (CheckCompassWildPlay()) {
            return false;
        }

        if (CheckNtoNWildPlay()) {
            return false;
        }

        if (CheckMiddleBigIconPlay()) {
            return false;
        }

        if (CheckRevealPlay()) {
            return false;
        }

        if (CheckJackPotPlay()) {
            return false;
        }
        if (CheckDragonsPlay()) {
            return false;
        }

        if (CheckBigAnim345Play()) {
            return false;
        }

        // With V_NoviceTips 0, the chain ends here and the spin is shown.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0) {
            return true;
        }
        else {

            if (CheckHasCollectThree()) {
                return false;
            }
            if (CheckChangeIconToWild()) {
                return false;
            }

            if (CheckCircleWildEnd()) {
                return false;
            }

            if (CheckFredsMisWalker()) {
                return false;
            }

            if (CheckBigRankWild()) {
                return false;
            }

            //MovieBigIcon 大动画
            if (CheckMovieNeedPlay()) {
                return false;
            }

            // The big-icon animation runs only when V_BigIconVideo is 1. It clears
            // V_BigIconAdminType and resumes through MoviePlayEnd.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconVideo == 1) {
                if (BigIconAdminPlay()) {
                    return false;
                }
            }

            //站立动画
            if (CheckStandIconNeedPlay()) {
                return false;
            }

            if (CheckHasMultIconFly()) {
                return false;
            }

            // Turntable result 3 puts the turntable and second diamond bonus before the
            // icon-to-wild and diamond-bar items. Other results check the diamond bar first and
            // the icon-to-wild last. Each flag is cleared as it is consumed.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult == 3) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty) {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar) {
                        MyGameConsole.DelaySpin(15);
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar = false;
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, "", gameObject, "CloseTurntableScattar", false);
                        return false;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2) {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2 = false;
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", false);
                        return false;
                    }
                }
                if (CheckChangeIconToWild2()) {
                    return false;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != "") {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond) {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond = false;
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint, "-1");
                        return false;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus) {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus = false;
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", false);
                        return false;
                    }
                }
            } else {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != "") {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond) {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond = false;
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint, "-1");
                        return false;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus) {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus = false;
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", false);
                        return false;
                    }
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != "") {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar) {
                        MyGameConsole.DelaySpin(15);
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar = false;
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, "", gameObject, "CloseTurntableScattar", false);
                        return false;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2) {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2 = false;
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", false);
                        return false;
                    }
                }

                if (CheckChangeIconToWild2()) {
                    return false;
                }
            }


            if (CheckPositionBonus()) {
                return false;
            }

            if (CheckComJackpotWin()) {
                return false;
            }

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot") {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotCollect) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotCollect = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot, "0");
                    return false;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus = false;
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != string.Empty) {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "0", gameObject, "AllJackPotRewardB", false);
                    }
                    else {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.OneJackPotBonus, "", gameObject, "CloseOneJackPotBonus", false);
                    }
                    return false;
                }
            }

            // A multiplier other than 1 creates its effect, and the chain resumes 2.5 s later.
            if (CheckComMutilPlay()) {
                CreatMutil();
                return false;
            }

            if (CheckWildPropPlay()) {
                return false;
            }

            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsMaxIconShow) {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FiveInARow, "", gameObject, "CloseMaxIconShow", false);
                return false;
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet > 1) {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeBet, "", gameObject, "CloseFreeBet", false);
                return false;
            }
            if (CheckCuddlyPlay()) {
                return false;
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Count > 0) {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TwoScatterSelect, "", gameObject, "SpinEndShowWinRule", false);
                return false;
            }
            // Big-win alert. With the CloseWinAnim callback it sets m_IfBigWin, which blocks
            // SpinEndShowWinRule until CloseWinAnim clears it. m_IsShowWinAnim stays set, so later
            // runs pass this item.
            if (IsPlayWinRewardAnim(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin, "CloseWinAnim")) {
                return false;
            }
            if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Active != "0" && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Type == "win" && m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum != 1) {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinTurntable2, "", gameObject, "CloseRateWin", false);
                return false;
            }

            //Free Spin Complete
            if (CheckIsEndFreeSpin(true, true)) {
                return false;
            }
            if (CheckAddProp()) {
                return false;
            }
            if (CheckTimeBarBonus()) {
                return false;
            }

            //Quest task 2
            if (CheckIsQuestBonusNeedShow()) {
                return false;
            }

            //Quest 特殊任务
            if (CheckIsQuestMegaWinBonusNeedShow()) {
                return false;
            }
            //MachUpWin
            if (CheckQuestBonus_MathUpWin()) {
                return false;
            }
            if (CheckQuestBonus_FreeSpinWin()) {
                return false;
            }
            if (CheckQuestBonus_Battle()) {
                return false;
            }

            //Surf And Cash Turntable
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SurfCashTurntableAll != null) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasSurfCashTurntable);
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SurfCashTurntable, "", gameObject, "SpinEndShowWinRule", false);
                return false;
            }

            //Daily Mission
            if (CheckDailyBarBonus()) {
                return false;
            }
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsLvUped) {
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsLvUped = false;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayerLevelUpNew, "", gameObject, "CloseLvUp", false);
                return false;
            }

            if (m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList.Count > 0) {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BadgeGet, "", gameObject, "SpinEndShowWinRule", false);
                return false;
            }
            if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLvUp) {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, "1", gameObject, "SpinEndShowWinRule", false);
                return false;
            }
        }

        return true;
    }

    public bool CheckSpecEvent2() {
        // Offers rating, spin turntable and random-activity alerts only when no special round is
        // pending: no saved respin bets, free-spin selection, free time, mini-game, respin or
        // mission mini-game data. Otherwise the random activity and V_RateCoins are dropped. The
        // callback CloseRateWin sends CanSpin2.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SaveRespinBet.Count == 0 &&
            !m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel &&
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FreeTime == 0 &&
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MiniGame == 0 &&
            !m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin &&
            !m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin &&
            !m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HasMedusaRespin &&
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GloriousPlayMiniGameAll == null &&
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllPoseidonMiniGame == null) {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins != 0 && m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0) {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate, "", gameObject, "CloseRateWin", false);
                return false;
            }
            if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base != "0") {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinTurntable, "", gameObject, "CloseRateWin", false);
                return false;
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce && m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0) {
                m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = false;
                // The random activity's parameters go through the phone helper's waitPar.
                // RandomActivityOnce limits it to once.
                Hashtable par = new Hashtable();
                par.Add("type", m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType);
                par.Add("from", (int)2);//0为slot  1为rate  2为beforeEnd
                m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
                m_ControlMgr.m_PhoneHelper.waitPar = par;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RandomActiveInfoBox, "", gameObject, "CloseRateWin", false);
                return false;
            }
        } else {
            m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = string.Empty;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
        }

        return true;
    }


    #endregion
    #region 检测显示Win动画
    /// <summary>
    /// Returns the big-win class from the win as a multiple of the bet, and as a side effect plays
    /// a sound. From 5 up to 10 times the bet it plays a random big-win clip and the win-number
    /// effect but returns smallWin. From 10 times up it plays a random bigger clip. Classes: bigWin
    /// up to 20, megaWin up to 50, surperWin up to 100, and supersuperWin from 100. Example: bet
    /// 100 and win 2500 gives megaWin.
    /// </summary>
    private EM_WinRewardAnimStyle CheckWinRewardNumUseAnim(float winNum) {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 > winNum) {
            PlayBigWinRandomSound();
            WinNumFather.GetComponent<WinNumFather_pre>().SetPlayEff();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 <= winNum) {
            PlayBigBigWinRandomSound();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 20 > winNum) {
            return EM_WinRewardAnimStyle.bigWin;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 20 <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 50 > winNum) {
            return EM_WinRewardAnimStyle.megaWin;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 50 <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 100 > winNum) {
            return EM_WinRewardAnimStyle.surperWin;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 100 <= winNum) {
            return EM_WinRewardAnimStyle.supersuperWin;
        } else {
            return EM_WinRewardAnimStyle.smallWin;
        }
    }
    /// <summary>
    /// Sound tier from the win as a multiple of the bet. midWin is 7.5 up to 10, midmidWin 5 up to
    /// 7.5, smallWin 2.5 up to 5, smallsmallWin 1 up to 2.5, tinyWin 0.5 up to 1, and tinytinyWin
    /// above 0 and below 0.5. A win of 0 or less, or of 10 or more, gives none.
    /// </summary>
    public EM_WinRewardAudioStyle CheckWinRewardNumUseAudio(float winNum) {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 7.5f <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 > winNum) {
            return EM_WinRewardAudioStyle.midWin;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 7.5f > winNum) {
            return EM_WinRewardAudioStyle.midmidWin;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 2.5f <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 > winNum) {
            return EM_WinRewardAudioStyle.smallWin;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1.0f <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 2.5f > winNum) {
            return EM_WinRewardAudioStyle.smallsmallWin;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 0.5f <= winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1.0f > winNum) {
            return EM_WinRewardAudioStyle.tinyWin;
        } else if (0f < winNum && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 0.5f > winNum) {
            return EM_WinRewardAudioStyle.tinytinyWin;
        } else {
            return EM_WinRewardAudioStyle.none;
        }
    }
    /// <summary>
    /// Shows the big-win alert for the class, once per spin through m_IsShowWinAnim. type 0 uses
    /// BigWinNew codes 0-3 for big, mega, super and supersuper, and type 1 uses 4-7. When
    /// V_BeforeBigWinEff is not -1, a BeforeBigWin alert comes first, and its end method opens
    /// BigWinNew with the same code and CloseWinAnim. Smaller wins return false.
    /// </summary>
    private bool IsPlayWinRewardAnim(float WinNum, string CallBack, int type = 0) {
        if (!m_IsShowWinAnim) {
            EM_WinRewardAnimStyle EM_WinAnim = CheckWinRewardNumUseAnim(WinNum);
            switch (EM_WinAnim) {
                case EM_WinRewardAnimStyle.supersuperWin:
                    if (CallBack == "CloseWinAnim" && !m_IfBigWin) {
                        m_IfBigWin = true;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1) {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff4", false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff4", false);
                        }
                    }
                    else {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "7", gameObject, CallBack, false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "3", gameObject, CallBack, false);
                        }
                    }
                    m_IsShowWinAnim = true;
                    switch (m_ControlMgr.PlatformType) {
                        case EM_PlatformType.Amazon:
                            m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
                            break;
                    }
                    return true;
                case EM_WinRewardAnimStyle.bigWin:
                    if (CallBack == "CloseWinAnim" && !m_IfBigWin) {
                        m_IfBigWin = true;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1) {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff1", false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff1", false);
                        }
                    }
                    else {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "4", gameObject, CallBack, false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "0", gameObject, CallBack, false);
                        }
                    }

                    m_IsShowWinAnim = true;
                    switch (m_ControlMgr.PlatformType) {
                        case EM_PlatformType.Amazon:
                            m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.bigWin5);
                            break;
                    }
                    return true;
                case EM_WinRewardAnimStyle.megaWin:
                    if (CallBack == "CloseWinAnim" && !m_IfBigWin) {
                        m_IfBigWin = true;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1) {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff2", false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff2", false);
                        }
                    }
                    else {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "5", gameObject, CallBack, false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "1", gameObject, CallBack, false);
                        }
                    }
                    m_IsShowWinAnim = true;
                    switch (m_ControlMgr.PlatformType) {
                        case EM_PlatformType.Amazon:
                            m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
                            break;
                    }
                    return true;
                case EM_WinRewardAnimStyle.surperWin:
                    if (CallBack == "CloseWinAnim" && !m_IfBigWin) {
                        m_IfBigWin = true;
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1) {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff3", false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff3", false);
                        }
                    }
                    else {
                        if (type == 1) {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "6", gameObject, CallBack, false);
                        } else {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "2", gameObject, CallBack, false);
                        }
                    }
                    m_IsShowWinAnim = true;
                    switch (m_ControlMgr.PlatformType) {
                        case EM_PlatformType.Amazon:
                            m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
                            break;
                    }
                    return true;
                default:
                    break;
            }
        }
        return false;
    }
    #endregion
    #region 检查Freespin结束
    /// <summary>
    /// Handles the free-spin end when V_FirstEndFreeSpin is set and returns true. With isCheckSpec,
    /// it only holds the end back and returns false. Otherwise a no-reward spin with isLineShowEnd
    /// starts the Update timer. A gold spin with isLineShowEnd, or a special spin without it,
    /// reruns SpinEndShowWinRule, clears the flag and shows the end alert. Other combinations
    /// return true without acting.
    /// </summary>
    private bool CheckIsEndFreeSpin(bool isLineShowEnd, bool isCheckSpec = false) {
        // Cleared on every call, so a hold lasts only until the next check.
        m_WaitFreeSpinBox = false;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin) {
            switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle) {
                case EM_RewardStyle.noReward:
                    if (isCheckSpec) {
                        m_WaitFreeSpinBox = true;
                        return false;
                    } else {
                        if (isLineShowEnd) {
                            m_FreeSpinEndNoReward = true;
                        }
                    }
                    break;
                case EM_RewardStyle.goldReward:
                case EM_RewardStyle.multiGoldReward:
                    if (isCheckSpec) {
                        m_WaitFreeSpinBox = true;
                        return false;
                    } else {
                        if (isLineShowEnd) {
                            // The nested run still sees V_FirstEndFreeSpin set, because the flag
                            // is cleared only after it.
                            SpinEndShowWinRule();
                            m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", false);
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart);
                            SlotsReward.F_DesFreeSpinAniAnim();
                        }
                    }
                    break;
                case EM_RewardStyle.SpecialReward:
                case EM_RewardStyle.goldAndSpecial:
                    if (isCheckSpec) {
                        m_EndFreeSpinEvent = true;
                        m_WaitFreeSpinBox = true;
                        return false;
                    } else {
                        if (!isLineShowEnd) {
                            SpinEndShowWinRule();
                            m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", false);
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart);
                            SlotsReward.F_DesFreeSpinAniAnim();
                        }
                    }
                    break;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Close callback of the free-spin end alert. A spin turntable for free spins comes first and
    /// calls back here. Then the free-spin total is credited, and an end after-effect may play
    /// before RealFreeSpinEnd.
    /// </summary>
    private void CloseGetFreeReward() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Active != "0" && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Type == "freespin" && m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum != 1) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinTurntable2, "", gameObject, "CloseGetFreeReward", false);
            return;
        }
        // The total is zeroed after crediting so a later call does not credit it again.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll != 0) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll.ToString(), "true");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll = 0;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter != string.Empty) {
            // A 0 in EndEffAfterTime2 skips the effect. Otherwise the console waits
            // EndEffAfterTime, and RealFreeSpinEnd is invoked after the EndEffAfterTime2 delay.
            if (EndEffAfterTime2[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)] != 0) {
                MyGameConsole.V_WaitFreeSpinTime = EndEffAfterTime[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)];
                CreatEndAfterEff();
                Invoke("RealFreeSpinEnd", EndEffAfterTime2[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)]);
            } else {
                RealFreeSpinEnd();
            }
        } else {
            RealFreeSpinEnd();
        }
    }

    /// <summary>
    /// Resets the console wait to 0.3 s. It stops auto spin when respin bets are saved, or releases
    /// spinning otherwise, then resumes the chain.
    /// </summary>
    private void RealFreeSpinEnd() {
        if (m_EndFreeSpinEvent) {
            m_EndFreeSpinEvent = false;
        }
        MyGameConsole.V_WaitFreeSpinTime = 0.3f;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SaveRespinBet.Count > 0) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);
            MyGameConsole.ChangeBtnStateAfterPlayTable(false);
        } else {
            Debug.Log("EM_GAMEEVENT.CanSpin6");
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
        }
        SpinEndShowWinRule();
    }

    #endregion
    #region 升级增加金币接口
    private void PlayLevelAddCoinAnim() {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "0");
    }
    #endregion
    #region 比赛加钱接口
    private void PlayRaceAddCoinAnim() {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceEndAddCoinAinm);
    }
    #endregion
    #region 通用AlertEnd

    /// <summary>
    /// Answers the open alert with forgo once the coin animation ends.
    /// </summary>
    private void AddCoinAnimAlertEnd() {
        m_ControlMgr.m_AlertMgr.F_AfterSetAlertRetVal(EM_AlertRetVal.forgo);
    }

    /// <summary>
    /// 升级
    /// </summary>
    private void CloseLvUp() {
        // First level-up pass only. At level 2, BackHome appears and two tutorial tracking events
        // are sent. V_NoviceTipsSecond then becomes 1 so this part never repeats.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0) {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 2) {
                BackHome.SetActive(true);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobby", "TutorialStep", "Tutorial", 1);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobbyCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond = 1;
        }

        // A level shop alert calls back into CloseLvUp, a mission unlock goes to
        // CloseOpenNewMission, and otherwise the chain resumes.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_LevelShop != null) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", gameObject, "CloseLvUp", false);
        } else if (m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission != string.Empty) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnLockNewMissionNew, "", gameObject, "CloseOpenNewMission", false);
        } else {
            SpinEndShowWinRule();
        }
    }

    /// <summary>
    /// Same as CloseLvUp without the shop step. It ends by sending CanSpin2 instead of resuming the
    /// chain.
    /// </summary>
    private void CloseLvUp2() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0) {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 2) {
                BackHome.SetActive(true);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobby", "TutorialStep", "Tutorial", 1);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobbyCoins", "TutorialCoins", "Tutorial", m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond = 1;
        }

        if (m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission != string.Empty) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnLockNewMissionNew, "", gameObject, "CloseOpenNewMission2", false);
        } else {
            SpinEndShowWinRule2();
        }
    }

    private void CloseOpenNewMission() {
        SpinEndShowWinRule();
    }

    private void CloseOpenNewMission2() {
        SpinEndShowWinRule2();
    }

    /// <summary>
    /// 关闭免费旋转界面
    /// </summary>
    private void CloseFreeSpin() {
        // The after-effect plays only for a free-spin selection or when V_FreeSpinNum is below
        // V_NewFreeSpin. Otherwise, or when the delay in StartEffAfterTime2 is 0,
        // RealCloseFreeSpin is called at once.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter != string.Empty) {
            if (StartEffAfterTime2[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)] != 0) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum - m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin < 0) {
                    // The console waits StartEffAfterTime while the effect prefab plays, and
                    // RealCloseFreeSpin is invoked after the StartEffAfterTime2 delay.
                    MyGameConsole.V_WaitFreeSpinTime = StartEffAfterTime[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)];
                    CreatAfterEff();
                    Invoke("RealCloseFreeSpin", StartEffAfterTime2[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)]);
                } else {
                    RealCloseFreeSpin();
                }
            } else {
                RealCloseFreeSpin();
            }
        } else {
            RealCloseFreeSpin();
        }
        // Cleared on every path, including the delayed one.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = false;
    }

    /// <summary>
    /// After a respin that also ended free spins, the free-spin end is handled and the box cycle
    /// restarts. Otherwise V_LastWin is zeroed before spinning is released.
    /// </summary>
    private void RealCloseFreeSpin() {
        MyGameConsole.V_WaitFreeSpinTime = 0.3f;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RespinAndFreeSpinEnd) {
            m_ControlMgr.m_DBMgr.m_slotsDB.RespinAndFreeSpinEnd = false;
            if (CheckIsEndFreeSpin(false)) {
                m_ShowLineIndex = 0;
                m_NeedShowAllLine = false;
                m_NeedShowBox = true;
            }
        } else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin = 0;

            Debug.Log("EM_GAMEEVENT.CanSpin7");
            if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
            } else {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin);
                Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
            }
        }
    }

    private void CloseFreeSpin2() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinStart, "", gameObject, "CloseFreeSpin", false);
    }

    /// <summary>
    /// The prefab name comes from the parsed index, so "01" and "1" load the same prefab. It is
    /// destroyed after 6 seconds, and its start clip plays when loaded.
    /// </summary>
    private void CreatAfterEff() {
        string EffName = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter) + "_FreeSpinAfterPrefab";
        GameObject FreeSpinAfterPre = Instantiate(Resources.Load("FreeSpinResources/FreeSpinAfterPrefab/" + EffName)) as GameObject;
        FreeSpinAfterPre.transform.SetParent(transform);
        FreeSpinAfterPre.transform.localPosition = new Vector3(0f, 0f, -600f);
        FreeSpinAfterPre.transform.localScale = Vector3.one;
        Destroy(FreeSpinAfterPre, 6);
        if (m_AudioFreeSpinAfterStart != null) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFreeSpinAfterStart);
        }
    }
    private void CreatEndAfterEff() {
        string EffName = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter) + "_FreeSpinEndAfterPrefab";
        GameObject FreeSpinAfterPre = Instantiate(Resources.Load("FreeSpinResources/FreeSpinAfterPrefab/" + EffName)) as GameObject;
        FreeSpinAfterPre.transform.SetParent(transform);
        FreeSpinAfterPre.transform.localPosition = new Vector3(0f, 0f, -600f);
        FreeSpinAfterPre.transform.localScale = Vector3.one;
        Destroy(FreeSpinAfterPre, 6);
        if (m_AudioFreeSpinAfterEnd != null) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFreeSpinAfterEnd);
        }
    }

    /// <summary>
    /// 关闭小游戏
    /// </summary>
    private void CloseMiniGame() {
        // Resets the redouble data, then loads a scene. Missions with IsUseMiniGame go to
        // MiniGame. Otherwise GameType 1 to 4 picks one of four double scenes, and any other value
        // goes to MiniGame.
        m_ControlMgr.m_DBMgr.m_RedoubleDB.F_InitMiniGame();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IsUseMiniGame) {
            m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame");
        } else {
            int type = (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GameType;
            if (type == 2) {
                m_ControlMgr.m_DBMgr.F_ChangeScence("SameDouble");
            } else if (type == 1) {
                m_ControlMgr.m_DBMgr.F_ChangeScence("Redouble");
            } else if (type == 3) {
                m_ControlMgr.m_DBMgr.F_ChangeScence("PicksDouble");
            } else if (type == 4) {
                m_ControlMgr.m_DBMgr.F_ChangeScence("PicksMutli");
            } else {
                m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame");
            }
        }
    }


    #region BigWin

    /// <summary>
    /// 播放Bigwin前的金币增加效果timer
    /// </summary>
    private void EndBeforeBigWinEff1() {
        // Callbacks of the BeforeBigWin alert. Each opens BigWinNew with the code
        // IsPlayWinRewardAnim assigns to its class, closing through CloseWinAnim.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "0", gameObject, "CloseWinAnim", false);
    }

    private void EndBeforeBigWinEff2() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "1", gameObject, "CloseWinAnim", false);
    }

    private void EndBeforeBigWinEff3() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "2", gameObject, "CloseWinAnim", false);
    }

    private void EndBeforeBigWinEff4() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "3", gameObject, "CloseWinAnim", false);
    }

    private void NewEndBeforeBigWinEff1() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "4", gameObject, "CloseWinAnim", false);
    }
    private void NewEndBeforeBigWinEff2() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "5", gameObject, "CloseWinAnim", false);
    }

    private void NewEndBeforeBigWinEff3() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "6", gameObject, "CloseWinAnim", false);
    }

    private void NewEndBeforeBigWinEff4() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "7", gameObject, "CloseWinAnim", false);
    }

    private void CloseWinAnim() {
        if (m_IfBigWin) {
            m_IfBigWin = false;
        }
        // Random.Range(0, 99) returns 0-98, so values below 10 give a 10 in 99 chance to request
        // the rating prompt. This happens only above level 5 and while V_IfRate is not "1".
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1") {
            int IfRateNum = UnityEngine.Random.Range(0, 99);
            if (IfRateNum < 10 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 5) {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_NeedShowRate = true;
            }
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial) {
            SpinEndShowWinRule();
        } else {
            SpinEndShowWinRule();
        }
    }

    #endregion

    private void CloseMaxIconShow() {
        SpinEndShowWinRule();
    }

    private bool IsNewMiniGameToPlay() {
        // These read slots DB flags for the display branches.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsLeftMiniGame) {
            return true;
        } else {
            return false;
        }
    }

    private bool IsFreeSpinToPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin) {
            return true;
        } else {
            return false;
        }
    }
    private bool IsFreeSpinToPlay2() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2) {
            return true;
        } else {
            return false;
        }
    }

    private void CloseRaceInfoWin() {
        SpinEndShowWinRule();
    }

    private void CloseRateWin() {
        SpinEndShowWinRule2();
    }

    private void CloseDiamondBonus() {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonus);
    }

    private void CloseTurntableScattar() {
        SpinEndShowWinRule();
    }

    private void AllJackPotRewardA() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "", gameObject, "CloseOneJackPotBonus", false);
    }
    private void AllJackPotRewardB() {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "", gameObject, "CloseOneJackPotBonus", false);
    }


    private void CloseOneJackPotBonus() {
        SpinEndShowWinRule();
    }


    private void CloseFreeBet() {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Clears the spin-bonus list so the box step stops offering it, and sets m_EndSpinBOnus. It
    /// releases spinning unless a free-spin end is held back, then resumes the chain.
    /// </summary>
    private void CloseSpinBonus() {
        m_EndSpinBOnus = true;
        m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Clear();
        if (!m_EndFreeSpinEvent) {
            Debug.Log("EM_GAMEEVENT.CanSpin8");
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
        }
        SpinEndShowWinRule();
    }

    #region 特殊游戏显示
    private void CheckSpecInStart() {
        // Scene-start chain, re-entered by each alert's callback. With V_NoviceTips 0 it completes
        // at once. Otherwise the checks below run left to right, and the first one that returns
        // false stops the chain until its callback.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0) {
            m_IsCanSendFinsh = true;
            m_StartCheckFinsh = true;
            return;
        }
        // When all checks pass, SpinEnd events start the evaluation wait. With fewer than two
        // special wins and no free-spin end, Update also evaluates the spin on the next frame.
        if (CheckIsSpecRuleNeedShow() && CheckIsQuestNeedShow() && CheckIsJackPotBet() && CheckIsHighRoller() && CheckIsDoubleJackPot() && CheckIsFinshLastMiniGame() && CheckIsStandWildInStart() && CheckIsFreeSpinAniInStart() && CheckLastMiniGameCanPlayAnim()) {
            m_StartCheckFinsh = true;
            //Free Spin Complete
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum < 2) {
                if (!CheckIsEndFreeSpin(false)) {
                    m_IsCanSendFinsh = true;
                }
            }
        }
    }

    private bool CheckIsFinshLastMiniGame() {
        // A positive V_PlayMiniGameGetSpc means the player has come back from a mini-game that
        // paid specials. It is consumed here; the spin's special display runs again, so the first
        // SpinEnd of the scene, which drops its widgets, must not skip building them anew.
        if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGetSpc > 0) {
            m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGetSpc = 0;
            m_NoSpecShow = false;
            return true;
        } else {
            // Handles a mini-game the player left unfinished. For the alight name checked, it
            // resumes on the alight bar. Otherwise an error alert leads to CloseMiniGame, and the
            // reward style is upgraded to include special.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsLeftMiniGame) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix") {
                    GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
                    return true;
                }
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "20002", gameObject, "CloseMiniGame", false);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.noReward) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.SpecialReward;
                } else {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.goldAndSpecial;
                }
                if (m_NoSpecShow) {
                    m_NoSpecShow = false;
                }
                return false;
            } else {
                return true;
            }
        }
    }

    private bool CheckLastMiniGameCanPlayAnim() {
        // Handles a mini-game payout carried into this scene. V_GetAllReward is zeroed on every
        // pass, so only the first pass sees it, while V_GetScoreNumTemp keeps it. Example: a 5000
        // payout large enough for a big win shows the alert with CheckSpecInStart as callback. On
        // re-entry the reward reads 0, m_IsShowWinAnim makes the check return false, and
        // AddCoins(5000) credits it. During free spins nothing is credited here.
        int rehardTemp = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward;
        if (rehardTemp != 0) {
            m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp = rehardTemp;
        }
        if (rehardTemp == 0) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice, "0");
        } else {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDoubleGame = false;
            // Auto spin restarts only when spins remain and the turntable result is 0.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult == 0) {
                MyGameConsole.StartAutoSpin();
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice, "1");
        }
        m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0) {
            return true;
        } else {
            bool IfBigAnimShow = IsPlayWinRewardAnim(rehardTemp, "CheckSpecInStart", 1);
            if (IfBigAnimShow) {
                if (m_NoSpecShow) {
                    m_NoSpecShow = false;
                }
                return false;
            } else {
                MyGameConsole.AddCoins(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp);
                return true;
            }
        }

    }

    private bool CheckIsQuestNeedShow() {

        return true;
    }

    /// <summary>
    /// The rule alert shows while V_SpecShowImg is set and either tips flag is 1, and it calls back
    /// into CheckSpecInStart; that path never sets m_NoSpecShow. On the passing path, both tips
    /// flags at 0 set V_NewIfNoviceTips_11 to 1. The first pass sets m_NoSpecShow, and any later
    /// alert in the chain clears it.
    /// </summary>
    private bool CheckIsSpecRuleNeedShow() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg != string.Empty) {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 1 || m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 == 1) {
                if (m_NoSpecShowOnece) {
                    m_NoSpecShowOnece = false;
                }
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShowSpecRule, "", gameObject, "CheckSpecInStart", false);
                return false;
            }
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 == 0) {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 = 1;
        }
        if (m_NoSpecShowOnece) {
            m_NoSpecShowOnece = false;
            m_NoSpecShow = true;
        }
        return true;
    }

    /// <summary>
    /// A double jackpot waits for a choice. Bonus type "1" selects 0 itself and reruns
    /// CheckSpecInStart at once; otherwise the choice alert calls it back. Either way this run
    /// stops.
    /// </summary>
    private bool CheckIsDoubleJackPot() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleJackPotIconList.Count > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot == -1) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1") {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot = 0;
                CheckSpecInStart();
            } else {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DoubleJackPot, "", gameObject, "CheckSpecInStart", false);
            }
            if (m_NoSpecShow) {
                m_NoSpecShow = false;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// High-roller alert for missions with isNew 4, once per component and only while
    /// HighRollerOnce is false.
    /// </summary>
    private bool CheckIsHighRoller() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 && !m_ControlMgr.m_DBMgr.m_slotsDB.HighRollerOnce && m_OnceHigh) {
            m_OnceHigh = false;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.HighRoller, "", gameObject, "CheckSpecInStart", false);
            if (m_NoSpecShow) {
                m_NoSpecShow = false;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// On the first pass, BetOld runs and each JackpotBet value is added through AddBet. Missions
    /// with isNew 4 or 6, free time or a respin pass without the alert.
    /// </summary>
    private bool CheckIsJackPotBet() {
        if (m_OnceCheckIsJackPotBet) {
            m_ControlMgr.m_DBMgr.m_LvDB.BetOld();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet.Count > 0 && m_OnceCheckIsJackPotBet) {
            m_OnceCheckIsJackPotBet = false;
            foreach (long item in m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet) {
                m_ControlMgr.m_DBMgr.m_LvDB.AddBet(item);
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FreeTime > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin) {
                return true;
            }
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.JackPotBet, "", gameObject, "CheckSpecInStart", false);
            if (m_NoSpecShow) {
                m_NoSpecShow = false;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Plays the stand-wild animation for the start positions by copying them into V_StandWildPos
    /// for the call and clearing it right after.
    /// </summary>
    private bool CheckIsStandWildInStart() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos != string.Empty) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos;
            SlotsReward.F_PlayStandWildAnim(gameObject, "CheckSpecInStart");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = string.Empty;
            if (m_NoSpecShow) {
                m_NoSpecShow = false;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// A pending free-spin selection is consumed and its alert shown, and
    /// CheckSelectFreeSpinInStart reruns the chain. V_IsSellectFreeSpin ends false.
    /// </summary>
    private bool CheckIsFreeSpinAniInStart() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel = false;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = true;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin) {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = false;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinSelect, "", gameObject, "CheckSelectFreeSpinInStart", false);
                if (m_NoSpecShow) {
                    m_NoSpecShow = false;
                }
                return false;
            }
            return true;
        }
        return true;
    }

    private void CheckSelectFreeSpinInStart() {
        CheckSpecInStart();
    }

    #endregion


    #region 检查并播放特比游戏结束动画

    /// <summary>
    /// Counts of entries equal to 11 in WILDAminSlotsIcon per group of four. Indices 0-3 go to
    /// row1, 4-7 to row2, and so on up to 16-19 in row5. CleanOnceWILDAminAll zeroes them.
    /// </summary>
    private int row1;
    private int row2;
    private int row3;
    private int row4;
    private int row5;

    /// <summary>
    /// Animation items follow one pattern. They set a one-shot guard, start the animation with an
    /// end method and clear the DB trigger. The end method resumes the chain only while the guard
    /// is set.
    /// </summary>
    private bool CheckChangeIconToWild() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild) {
            IconToWildOnce = true;
            SlotsReward.F_StartChangeWildAnim(gameObject, "PlayEndChangeAnim");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs only when CircleAnim is 1.
    /// </summary>
    private bool CheckCircleWildEnd() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWild && m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1) {
            SlotsReward.F_StartCircleWildStop(gameObject, "CheckCircleWildOver");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWild = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// These items send an event and report the item as started. The data they test is not cleared
    /// here.
    /// </summary>
    private bool CheckFredsMisWalker() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FredsMisWalkerInfo != null) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasFredsMisWalker);
            return true;
        }
        return false;
    }
    private bool CheckHasRhinoThunderPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RhinoThunderData != null) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasRhinoThunderPlay);
            return true;
        }
        return false;
    }
    private bool CheckComJackpotWin() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.ComJackpotBonus != 0) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ComJackpotWin);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fires when the diamond mini-game data's first entry is "1" and its third entry is not empty.
    /// </summary>
    private bool CheckHasMultIconFly() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.DiamondMiniGameAll != null) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.DiamondMiniGameAll[0] == "1") {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.DiamondMiniGameAll[2] != string.Empty) {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasMultIconFly);
                    return true;
                }
            }
        }
        return false;
    }

    private void PlayEndChangeAnim() {
        if (IconToWildOnce) {
            IconToWildOnce = false;
            SpinEndShowWinRule();
        }
    }

    private void CheckCircleWildOver() {
        SpinEndShowWinRule();
    }

    private bool CheckChangeIconToWild2() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild2) {
            m_IconToWildOnce2 = true;
            SlotsReward.F_CreateIconWildMain(gameObject, "PlayEndChangeAnim2");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild2 = false;
            return true;
        }
        return false;
    }

    private void PlayEndChangeAnim2() {
        if (m_IconToWildOnce2) {
            m_IconToWildOnce2 = false;
            SpinEndShowWinRule();
        }
    }

    private bool CheckBigRankWild() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedBigRankWild) {
            m_BigRankWild = true;
            SlotsReward.F_CreateBigRankWildMain(gameObject, "PlayEndBigRankWild");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedBigRankWild = false;
            return true;
        }
        return false;
    }

    private void PlayEndBigRankWild() {
        if (m_BigRankWild) {
            m_BigRankWild = false;
            SpinEndShowWinRule();
        }
    }

    /// <summary>
    /// Sends the jackpot event when the top-collect names include the checked name and
    /// OnceRewardNum is positive. The matching PlayOK method zeroes OnceRewardNum and resumes the
    /// chain 3 seconds later.
    /// </summary>
    private bool CheckWildRosePlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WildRose")) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum > 0) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.WildRoseJackPot);
                return true;
            }
        }
        return false;
    }

    public void CheckWildRosePlayOK() {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum = 0;
        Invoke("SpinEndShowWinRule", 3);
    }
    private bool CheckVampireMoneyPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("VampireMoney")) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum > 0) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VampireMoneyJackPot);
                return true;
            }
        }
        return false;
    }

    public void CheckVampireMoneyPlayOK() {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum = 0;
        Invoke("SpinEndShowWinRule", 3);
    }

    /// <summary>
    /// WILDAminSlotsIcon is cleared whether or not it holds an 11. When it does, the chain resumes
    /// after 0.1 s.
    /// </summary>
    private bool CheckOnceSingleWILDAminPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OnceSingleWILD) {
            if (CheckSlotsWILDSingle()) {
                Invoke("CheckOnceSingleWILDAminPlayOK", 0.1f);
                m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Clear();
                return true;
            }
            m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Clear();
            return false;
        }
        return false;
    }

    public bool CheckSlotsWILDSingle() {
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Contains(11)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Animates entries equal to 11 whose index lies in [row, row + 3). Example: row 3 covers
    /// indices 3, 4 and 5. It returns false without animating when no entry is 11.
    /// </summary>
    public bool CheckSlotsWILDSingleOneByOne(int row) {
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Contains(11)) {
            return false;
        }
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Count; i++) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon[i] == 11) {
                if (i < row + 3 && i >= row) {
                    CreatOnceWILDAmin(i);
                    PlaymOnceWildAnimSound();
                }
            }
        }
        return true;
    }



    public void CheckOnceSingleWILDAminPlayOK() {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// When any group of four is full, it animates those cells, clears the counts and the list, and
    /// resumes the chain after 2.1 s. Otherwise it only clears them.
    /// </summary>
    private bool CheckOnceWILDAminPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WildRose")) {
            if (CheckSlotsWILD4()) {
                CreatOnceWILDAminAll();
                Invoke("CheckOnceWILDAminPlayOK", 2.1f);
                CleanOnceWILDAminAll();
                return true;
            }
            CleanOnceWILDAminAll();
            return false;
        }
        return false;
    }

    /// <summary>
    /// Example: entries 4-7 all equal to 11 make row2 reach 4, so it returns true.
    /// </summary>
    public bool CheckSlotsWILD4() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Count == 0) {
            return false;
        }
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Count; i++) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon[i] == 11) {
                if (i < 4) {
                    row1 += 1;
                } else if (i < 8) {
                    row2 += 1;
                } else if (i < 12) {
                    row3 += 1;
                } else if (i < 16) {
                    row4 += 1;
                } else if (i < 20) {
                    row5 += 1;
                }
            }
        }
        if (row1 == 4) {
            return true;
        }
        if (row2 == 4) {
            return true;
        }
        if (row3 == 4) {
            return true;
        }
        if (row4 == 4) {
            return true;
        }
        if (row5 == 4) {
            return true;
        }

        return false;
    }

    public void CleanOnceWILDAminAll() {
        row1 = 0;
        row2 = 0;
        row3 = 0;
        row4 = 0;
        row5 = 0;
        m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Clear();
    }

    /// <summary>
    /// Animates all four cells of every full group, then plays the animation clip once.
    /// </summary>
    public void CreatOnceWILDAminAll() {
        if (row1 == 4) {
            CreatOnceWILDAmin(0);
            CreatOnceWILDAmin(1);
            CreatOnceWILDAmin(2);
            CreatOnceWILDAmin(3);
        }
        if (row2 == 4) {
            CreatOnceWILDAmin(4);
            CreatOnceWILDAmin(5);
            CreatOnceWILDAmin(6);
            CreatOnceWILDAmin(7);
        }
        if (row3 == 4) {
            CreatOnceWILDAmin(8);
            CreatOnceWILDAmin(9);
            CreatOnceWILDAmin(10);
            CreatOnceWILDAmin(11);
        }
        if (row4 == 4) {
            CreatOnceWILDAmin(12);
            CreatOnceWILDAmin(13);
            CreatOnceWILDAmin(14);
            CreatOnceWILDAmin(15);
        }
        if (row5 == 4) {
            CreatOnceWILDAmin(16);
            CreatOnceWILDAmin(17);
            CreatOnceWILDAmin(18);
            CreatOnceWILDAmin(19);
        }
        PlaymOnceWildAnimSound();
    }

    public void CreatOnceWILDAmin(int index) {
        GameObject GoWildAmin = GameObject.Instantiate(WildAnim) as GameObject;
        GoWildAmin.transform.SetParent(transform);
        GoWildAmin.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GoWildAmin.transform.localScale = Vector3.one;
        // For one mission name with AllJackPotPanelType 2, cells above index 8 use the alternate
        // atlas name. The atlas comes back null when there is neither a cached atlas nor a pack
        // texture.
        string name = "WildAnim";
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah") {
            if (index > 8) {
                name = "WildAnim_FUWAH";
            }
        }
        UISprite IconItem = GoWildAmin.GetComponent<UISprite>();
        IconItem.atlas = InitWildAnimRes(name, IconItem.atlas);
        IconItem.MakePixelPerfect();
    }
    public void CheckOnceWILDAminPlayOK() {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Reuses an atlas cached under resName. Otherwise it builds one from the mission pack texture,
    /// using modelAtlas as the template. It returns null when neither exists.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas) {
        UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (atlas == null) {
            string respackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D texture2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(respackName, resName);
            if (texture2D != null) {
                atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture2D, resName, modelAtlas);
            }
        }
        return atlas;
    }

    /// <summary>
    /// A multiplier other than 1 sends the event. CheckSoaringEaglePlayOK resets it to 1 and
    /// resumes the chain.
    /// </summary>
    private bool CheckSoaringEaglePlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("SoaringEagle")) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum != 1) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SoaringEagleMutil);
                return true;
            }
        }
        return false;
    }

    public void CheckSoaringEaglePlayOK() {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum = 1;
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Paired with CreatMutil, which resets V_MutilNum2 to 1 so the item fires once.
    /// </summary>
    private bool CheckComMutilPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum2 != 1) {
            return true;
        }
        return false;
    }
    private void ShowBlockIcon() {
        EM_IconBlockType style = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBlock;

        if (style != EM_IconBlockType.None) {
            SlotsReward.F_StartBlockIconAnim(style);
        }
    }
    /// <summary>
    /// Clears the style before the animation starts. MoviePlayEnd resumes the chain.
    /// </summary>
    private bool BigIconAdminPlay() {
        EM_BigAdminType style = m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminType;

        if (style != EM_BigAdminType.None) {
            m_BigIconAdminOnce = true;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminType = EM_BigAdminType.None;
            SlotsReward.F_StartBigIconAnim(style, gameObject, "MoviePlayEnd");
            return true;
        }
        return false;
    }

    private bool m_BigIconAdminOnce;

    private void BigIconAdminEnd() {
        if (m_BigIconAdminOnce) {
            m_BigIconAdminOnce = false;
            SpinEndShowWinRule();
        }
    }
    private bool CheckMovieNeedPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCombMovie) {
            SlotsReward.F_StartMoviePlay(gameObject, "MoviePlayEnd");
            return true;
        }
        return false;
    }

    private void MoviePlayEnd() {
        SpinEndShowWinRule();
    }

    private bool m_StandWildOnce;
    /// <summary>
    /// 检查站立wild是否需要播放
    /// </summary>
    private bool CheckStandIconNeedPlay() {
        // The guard m_StandWildOnce makes StandWildPlayFirstEnd resume the chain once per start.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos != string.Empty) {
            m_StandWildOnce = true;
            SlotsReward.F_PlayStandWildAnim(gameObject, "StandWildPlayFirstEnd");
            return true;
        }
        return false;
    }

    private void StandWildPlayFirstEnd() {
        if (m_StandWildOnce) {
            m_StandWildOnce = false;
            SpinEndShowWinRule();
        }
    }

    private bool m_JackPotOnce;
    /// <summary>
    /// 播放JackPot
    /// </summary>
    private bool CheckJackPotPlay() {
        // The jackpot and dragons animations clear their trigger. Their end methods stop the win
        // sound when the spin paid, then resume the chain.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue) {
            m_JackPotOnce = true;
            SlotsReward.F_PlayJackPot(gameObject, "JackPotEnd");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue = false;
            return true;
        }
        return false;
    }

    private bool m_DragonsOnce;
    /// <summary>
    /// 播放Dragons
    /// </summary>
    private bool CheckDragonsPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsValue) {
            m_DragonsOnce = true;
            SlotsReward.F_PlayDragons(gameObject, "DragonsEnd");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsValue = false;
            return true;
        }
        return false;
    }

    private void JackPotEnd() {
        if (m_JackPotOnce) {
            m_JackPotOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            SpinEndShowWinRule();
        }
    }
    private void DragonsEnd() {
        if (m_DragonsOnce) {
            m_DragonsOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            SpinEndShowWinRule();
        }
    }
    private bool CheckJumpEffPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild" && m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count != 0) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.hasJumpWild);
            return true;
        }
        return false;
    }

    public void JumpWildOK() {
    }

    /// <summary>
    /// Fires when V_FlyWildRankNum is 2 and positions are listed. TwoBirdWildOK resumes the chain.
    /// </summary>
    private bool CheckTwoBirdWildPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum == 2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum.Count != 0) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.hasTwoBirdWild);
            return true;
        }
        return false;
    }


    public void TwoBirdWildOK() {
        SpinEndShowWinRule();
    }

    private bool CheckRespinNewPlay() {
        // New-respin rounds with spins left: the first round plays the ready clip and sends
        // ReSpinNewReset after ReadyRespinlength seconds, and later rounds send it at once. A
        // respin bonus without spins left plays the bonus effect, and 3 seconds later
        // GetReSpinNewBouns starts the lock-position sweep.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0) {
            if (fristRespinNew) {
                PlayReadyAudioSound();
                Invoke("LateReSpinNewReset", ReadyRespinlength);
                fristRespinNew = false;
            } else {
                LateReSpinNewReset();
            }
            return true;
        } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus != 0) {
            CreatRespinBonusEff();
            Invoke("GetReSpinNewBouns", 3.0f);
            return true;
        }
        return false;
    }

    private void CreatRespinBonusEff() {
        // Four mission names pick effect indices 0-3. Any other name keeps the previous index,
        // which starts at 0.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name) {
            case "SantasGift":
                RespinBonusEffIndex = 0;
                break;
            case "ThunderMoon":
                RespinBonusEffIndex = 1;
                break;
            case "FestiveLanterns":
                RespinBonusEffIndex = 2;
                break;
            case "LuckyValentine":
                RespinBonusEffIndex = 3;
                break;
        }
        GameObject go = GameObject.Instantiate(RespinBonusEff[RespinBonusEffIndex]) as GameObject;
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        if (m_RespinBonusSound != null) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinBonusSound, false);
        }
        Destroy(go, 3f);
    }

    /// <summary>
    /// Marks the win animation as shown, so the spin's big-win check passes. It keeps the
    /// settlement clip's source so Update can stop it when the sweep ends.
    /// </summary>
    private void GetReSpinNewBouns() {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewBouns);
        canPlayReSpinNewBounsAnim = true;
        m_IsShowWinAnim = true;
        WinNumFather.GetComponent<WinNumFather_pre>().SetPlayEff();
        fristRespinNew = true;

        if (m_RespinJieSuanSound != null) {
            m_RespinBonusAudio = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinJieSuanSound, false);
        }

    }


    private void LateReSpinNewReset() {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewReset);
    }

    /// <summary>
    /// Ends the new-respin feature by clearing its flags, so the chain moves past
    /// CheckRespinNewPlay.
    /// </summary>
    public void RespinNewAnimOK() {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin = false;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus = 0;
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Stops any earlier ready clip before playing. The pack clip is loaded only if present, and
    /// playback needs effects on.
    /// </summary>
    public void PlayReadyAudioSound() {
        string respackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_Source != null && m_Source.isPlaying) {
            m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "ReadyRespin") != null) {
            m_ReadyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "ReadyRespin");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ReadyAudio);
        }
    }

    public bool CheckHasCollectThree() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectThreeWildPos != null) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectThreesStart);
            return true;
        }
        return false;
    }

    private bool m_RespinOnce;

    private bool CheckRespinPlay() {
        // A mission respin is consumed and played without the Respin event. For a DB respin, a
        // count of 0 ends the series (StopWinSound if paid, count -1, respin visuals cleared) and
        // lets the chain continue. Otherwise Respin "2" is sent and the round plays. RespinEnd
        // resumes the chain.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin = false;
            m_RespinOnce = true;
            SlotsReward.F_PlayRespin(gameObject, "RespinEnd", false);
            return true;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin) {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 0) {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin = false;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
                }
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = -1;
                SlotsReward.CleanAllRespin();
                return false;
            }
            m_RespinOnce = true;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "2");
            SlotsReward.F_PlayRespin(gameObject, "RespinEnd", true);
            return true;
        }
        return false;
    }

    private void RespinEnd() {
        if (m_RespinOnce) {
            m_RespinOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            // The chain resumes before the final-round cleanup, after the notice of the respins to
            // come (its first view as the series starts). A series whose count reaches 0 is
            // cleared after the next presentation starts.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0) {
                // Example: with V_RespinAll 5, a count of 4 passes "" and counts 3 down to 1 pass
                // "1".
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ReSpinStart, m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1 ? "" : "1", gameObject, "SpinEndShowWinRule", false);
            } else {
                SpinEndShowWinRule();
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 0) {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = -1;
                SlotsReward.CleanAllRespin();
            }
        }
    }

    private bool CheckCollectMis() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDropCollect) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDropCollect = false;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AddCollectMis, "", gameObject, "CheckCollectMisEnd", false);
            return true;
        }
        return false;
    }

    private void CheckCollectMisEnd() {
        SpinEndShowWinRule();
    }

    private bool CheckCollectMisBonus() {
        return false;
    }

    private void CheckCollectMisBonusEnd() {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// 检查送金币
    /// </summary>
    /// <returns></returns>
    private bool CheckSendCoin() {
        // Free-coin alert, consumed once. SendCoinEnd resumes the chain.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SendCoinWithoutBuy) {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SendCoinWithoutBuy = false;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SendCoins, "", gameObject, "SendCoinEnd", false);
            return true;
        }
        return false;
    }

    private void SendCoinEnd() {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Prop alert for one platform type only, consumed once. AddPropEnd resumes the chain.
    /// </summary>
    private bool CheckAddProp() {
        switch (m_ControlMgr.PlatformType) {
            case EM_PlatformType.Amazon:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfStartAddProp) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfStartAddProp = false;
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AddProp, "", gameObject, "AddPropEnd", false);
                    return true;
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// 检查时间条奖励
    /// </summary>
    /// <returns></returns>
    private bool CheckTimeBarBonus() {
        // These bonus alerts use SpinEndShowWinRule as their callback. Their values are not reset
        // here.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll != 0) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TimeBarBonus, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        }
        return false;
    }
    private bool CheckIsQuestBonusNeedShow() {
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_2 != 0) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestBonus_2, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        }
        return false;
    }
    private bool CheckQuestBonus_MathUpWin() {
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin == "2" && m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin != 0) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestBonus_MathUpWin, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        }
        return false;
    }
    private bool CheckQuestBonus_FreeSpinWin() {
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_FreeSpinWin == "2" && m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_FreeSpinWin != 0) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestBonus_FreeSpinWin, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        }
        return false;
    }
    private bool CheckQuestBonus_Battle() {
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_Battle != null && m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle != 0) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestBonus_Battle, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        }
        return false;
    }

    private bool CheckIsQuestMegaWinBonusNeedShow() {
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MegaWin != 0) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestBonus_MegaWin, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        }
        return false;
    }

    private bool CheckDailyBarBonus() {
        // The daily bar's bonus, then the full daily-task pop-up. Otherwise every task marked for pop-up gets a
        // small notice, and the flow continues without waiting.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll > 0) {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyBarBonus, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        } else if (m_ControlMgr.m_DBMgr.m_SettingDB.pop == "true") {
            m_ControlMgr.m_DBMgr.m_SettingDB.pop = "false";
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, "", gameObject, "SpinEndShowWinRule", false);
            return true;
        } else {
            // Only each task's pop field changes during the loop, not the dictionary, so
            // enumerating its keys stays valid. Each flagged task gets one notice and is
            // unflagged.
            foreach (int item in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys) {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[item].pop == "true") {
                    m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[item].pop = "false";
                    GameObject daiylTaskObj = GameObject.Instantiate(DailyTaskMiniObj) as GameObject;
                    daiylTaskObj.transform.parent = DailyTaskMiniFather;
                    daiylTaskObj.transform.localScale = Vector3.one;
                    daiylTaskObj.GetComponent<DailyTaskMini_pre>().F_InitDailyTaskMini(item);
                }
            }
            return false;
        }
    }
    private void AddPropEnd() {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Sends CanSpin2 instead of resuming the chain.
    /// </summary>
    private void SpinEndShowWinRule2() {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin2);
    }
    #region 热点物体处理
    /// <summary>
    /// 热点物体宝石播放完毕处理
    /// </summary>
    private bool CheckHotSymbolPlay() {
        // Same pattern for the position bonus, compass wild, N to N wild, reveal and middle
        // big-icon items. The item needs both its name string and its one-shot flag. The flag is
        // cleared so it plays once, and the guarded end method resumes the chain.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol != "") {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbolOnce) {
                m_HotSymbolOnce = true;
                SlotsReward.F_PlayHotSymbol(gameObject, "HotSymbolEnd");
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbolOnce = false;
                return true;
            }
            return false;
        }
        return false;
    }
    private bool m_HotSymbolOnce = false;
    private void HotSymbolEnd() {
        if (m_HotSymbolOnce) {
            m_HotSymbolOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            SpinEndShowWinRule();
        }
    }
    #endregion


    #region 检查英雄卡BonusEnd
    private bool CheckPositionBonus() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != "") {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfPositionBonusOnce) {
                m_PositionBonusOnce = true;
                SlotsReward.F_PlayPositionBonus(gameObject, "PositionBonusEnd");
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfPositionBonusOnce = false;
                return true;
            }
            return false;
        }
        return false;
    }
    private bool m_PositionBonusOnce = false;
    private void PositionBonusEnd() {
        if (m_PositionBonusOnce) {
            m_PositionBonusOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            SpinEndShowWinRule();
        }
    }
    #endregion

    #region 罗盘Wild
    private bool CheckCompassWildPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWild != "") {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfCompassWild) {
                m_CompassWildOnce = true;
                SlotsReward.F_PlayCompassWild(gameObject, "CompassWildEnd");
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfCompassWild = false;
                return true;
            }
            return false;
        }
        return false;
    }
    private bool m_CompassWildOnce = false;
    private void CompassWildEnd() {
        if (m_CompassWildOnce) {
            m_CompassWildOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            SpinEndShowWinRule();
        }
    }
    #endregion

    #region N to N WIld
    private bool CheckNtoNWildPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWild != "") {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfNtoNWild) {
                m_NtoNWildOnce = true;
                SlotsReward.F_PlayNtoNWild(gameObject, "NtoNWildEnd");
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfNtoNWild = false;
                return true;
            }
            return false;
        }
        return false;
    }
    private bool m_NtoNWildOnce = false;
    private void NtoNWildEnd() {
        if (m_NtoNWildOnce) {
            m_NtoNWildOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            SpinEndShowWinRule();
        }
    }
    #endregion

    #region Reveal

    private bool CheckRevealPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Reveal != "") {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal) {
                m_RevealOnce = true;
                SlotsReward.F_PlayReveal(gameObject, "RevealEnd");
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal = false;
                return true;
            }
            return false;
        }
        return false;
    }
    private bool m_RevealOnce = false;
    private void RevealEnd() {
        if (m_RevealOnce) {
            m_RevealOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            // Reveal also sends RevealEnd before resuming the chain.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RevealEnd);
            SpinEndShowWinRule();
        }
    }
    #endregion
    #region 大动画
    private bool CheckBigAnim345Play() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.BigAnim345AllDate != null) {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasBigAnim345);
            return true;
        }
        return false;
    }

    private bool CheckCuddlyPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate != null) {
            // Data of 7 entries fires the event when entry 2 differs from the stored
            // CuddlyPlayOldLv. Data of any other length stores entry 2 as the new reference.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate.Length == 7) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[2] != m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv) {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasCuddlyPlay);
                    return true;
                }
            } else {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[2];
            }
        }
        return false;
    }
    #endregion
    #region wildProp
    /// <summary>
    /// Plays once for each time the flag is set. WildPropEnd resumes the chain.
    /// </summary>
    private bool CheckWildPropPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfWildProp) {
            m_WildPropOnce = true;
            SlotsReward.F_PlayWildProp(gameObject, "WildPropEnd");
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfWildProp = false;
            return true;
        }
        return false;
    }
    private bool m_WildPropOnce = false;
    private void WildPropEnd() {
        if (m_WildPropOnce) {
            m_WildPropOnce = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward) {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound);
            }
            SpinEndShowWinRule();
        }
    }
    #endregion
    #region MiddleBigIcon
    private bool CheckMiddleBigIconPlay() {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != "") {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIcon) {
                m_MiddleBigIconOnce = true;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIcon = false;
                SlotsReward.F_PlayMiddleBigIconEff(gameObject, "MiddleBigIconEnd");
                return true;
            }
            return false;
        }
        return false;
    }
    private bool m_MiddleBigIconOnce = false;
    private void MiddleBigIconEnd() {
        if (m_MiddleBigIconOnce) {
            m_MiddleBigIconOnce = false;
            SpinEndShowWinRule();
        }
    }
    #endregion

    #region 检查freespin对应动画
    private void CheckFreeFpinAniNeedPlay() {
        // Plays the free-spin icon animation once and clears the positions.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos != string.Empty) {
            SlotsReward.F_PlayFreeSpinAniAnim();
            m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos = string.Empty;
        }
    }

    private void FreeSpinAniPlayFirstEnd() {
        SpinEndShowWinRule();
    }
    #endregion

    #region Mult
    public GameObject[] MutilPre;
    private int MutilNum;
    private GameObject MutilObj;
    /// <summary>
    /// 产生mutil倍率
    /// </summary>
    private void CreatMutil() {
        // Multiplier values 2, 3, 5, 7, 10 and 20 pick MutilPre 0-5, and other values reuse the
        // last index. Example: 7 picks MutilPre[3]. The value is reset to 1 so the chain passes
        // this item next time, and the chain resumes after 2.5 s.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum2) {
            case 2:
                MutilNum = 0;
                break;
            case 3:
                MutilNum = 1;
                break;
            case 5:
                MutilNum = 2;
                break;
            case 7:
                MutilNum = 3;
                break;
            case 10:
                MutilNum = 4;
                break;
            case 20:
                MutilNum = 5;
                break;
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum2 = 1;
        MutilObj = Instantiate(MutilPre[MutilNum]);
        MutilObj.transform.SetParent(transform);
        MutilObj.transform.localPosition = new Vector3(0, 0, -50);
        MutilObj.transform.localScale = new Vector3(1, 1, 1);
        Invoke("SpinEndShowWinRule", 2.5f);

        if (m_MultiWildSound != null) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MultiWildSound, false);
        }
    }
    #endregion

    #region 静态资源 声音

    /// <summary>
    /// Loads optional clips from the mission pack and keeps the current values when a clip is
    /// missing.
    /// </summary>
    private void InitGetAudio() {
        string respackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "CreatMutilSound") != null) {
            m_MultiWildSound = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "CreatMutilSound");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "RespinBounsEffSound") != null) {
            m_RespinBonusSound = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "RespinBounsEffSound");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "RespinBonus") != null) {
            m_RespinJieSuanSound = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "RespinBonus");
        }
        // A scatter clip longer than 5 s stretches the special-reward hold to its length plus
        // 0.12, so 6.5 s gives 6.62.
        if (m_ScatterAudio == null) {
            m_ScatterAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "RandScatter");
            if (m_ScatterAudio != null) {
                if (m_ScatterAudio.length > 5) {
                    m_showBoxAnimTimeAll = m_ScatterAudio.length + 0.12f;
                }
            }
        }

        // Loads the bonus clip only when V_NoBonus is empty.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == "" && m_BounsAudio == null) {
            m_BounsAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "RandBonus");
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "OnceWILDAminBG") != null) {
            m_OnceWildAnimSource = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "OnceWILDAminBG");
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "AudioFreeSpinAfterStart") != null) {
            m_AudioFreeSpinAfterStart = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "AudioFreeSpinAfterStart");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "AudioFreeSpinAfterEnd") != null) {
            m_AudioFreeSpinAfterEnd = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(respackName, "AudioFreeSpinAfterEnd");
        }

    }

    /// <summary>
    /// Called at the end of each box hold to cut a scatter or bonus clip that is still playing.
    /// </summary>
    private void StopSoundScattar() {
        if (m_BounsSource != null) {
            if (m_BounsSource.isPlaying) {
                m_BounsSource.Stop();
            }
        }
        if (m_ScatterSource != null) {
            if (m_ScatterSource.isPlaying) {
                m_ScatterSource.Stop();
            }
        }
    }

    private void PlaymOnceWildAnimSound() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            if (m_OnceWildAnimSource != null) {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_OnceWildAnimSource);
            }
        }
    }

    /// <summary>
    /// The sources are kept for StopSoundScattar. SpinSound "3" is sent even with effects off.
    /// </summary>
    public void PlayBonusSound() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_BounsSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BounsAudio, false);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
    }

    public void PlayScatterSound() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
            m_ScatterSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ScatterAudio, false);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
    }

    #endregion
    #region 可能需要写 BigWin
    public AudioClip[] BigWinRandomAudio;
    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so any clip in the array can
    /// play. m_IsShowWinAnim is set only when effects are on.
    /// </summary>
    public void PlayBigWinRandomSound() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {

            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinRandomAudio[UnityEngine.Random.Range(0, BigWinRandomAudio.Length)], false);
            m_IsShowWinAnim = true;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
    }

    /// <summary>
    /// Same as PlayBigWinRandomSound with the bigger clips, but sends SpinSound "1" instead of "3".
    /// </summary>
    public void PlayBigBigWinRandomSound() {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {

            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigBigWinRandomAudio[UnityEngine.Random.Range(0, BigBigWinRandomAudio.Length)], false);
            m_IsShowWinAnim = true;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "1");
    }
    public AudioClip[] BigBigWinRandomAudio;

    #endregion

    #endregion

    #endregion
}
