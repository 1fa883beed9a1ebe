/*
 * Drives a five-reel slot panel: it builds each reel's icon strip, starts the reels one by one on
 * a short timer, stops them one at a time once the server result arrives, and sends SpinEnd when
 * every reel has landed. HandleEventMsg is the entry point for game events. Spin-stop, clone,
 * icon-change and wild-prop events set shared flags that StopRollRow and StopRowRun read when the
 * next reel is told to stop. Update polls those flags each frame, so start delays, delayed clone
 * cleanup and the end-of-spin message all happen on a later frame than the call that raised them.
 * m_RecvCount counts reels ordered to stop and m_StopRowNum counts reels that have landed;
 * together they decide when the spin is over, and both go back to zero when it closes. Speed-up
 * animations and sounds follow per-reel bonus and scatter counts taken from the result, plus reel
 * lists in the slots database.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//  声音优化
//  1、当当前元素出现bonus或者scatter的的时候，由滚动循环变成逐个滚动；
//  2、声音相应变化；

public class Slots_5_4Pre : ViewBase , EventHandler
{
    //图片行
    public GameObject RowImgPreObj;
    public SlotsRewardMgr SlotsReward = null;
    public Transform Row_1;
    public Transform Row_2;
    public Transform Row_3;
    public Transform Row_4;
    public Transform Row_5;
    /// <summary>
    /// Row_1..Row_5 in reel order, built in Start. StopRollRow and the five-by-three branch of
    /// GetRowBySlotsIconIndex index it by reel number 0..4, so it stays null until Start has run.
    /// </summary>
    private Transform[] RowLists;

    /// <summary>
    /// StopRollRow and RowInEnd compare against this value. StartRollRow's switch, RowInEnd's
    /// m_RecvCount &gt;= 5 test and Update's m_StartRow == 5 use a literal five, so the two must
    /// agree.
    /// </summary>
    public int RowCount = 5;//行数
    /// <summary>
    /// Overwritten in Start from V_IconEachRow[0]. The result counters use it as the stride of the
    /// flat result index, reel * IconInRowCount + cell.
    /// </summary>
    public int IconInRowCount = 4;//单行图标数目

    public GameObject SlotClone;//一个克隆列
    /// <summary>
    /// Filled by CreateClone; CleanAllCloneObj destroys each entry's game object and empties the
    /// list.
    /// </summary>
    private List<Slots_Clone> m_CloneScr = new List<Slots_Clone>();//一个克隆列脚本

    //**********************开始、结束滚轮动作顺序控制 Start**********************
    private int m_StartRow = 0;//开始滚动轮子控制标记
    /// <summary>
    /// Index of the reel StopRollRow stops next. RowStartEnd raises it before each further stop, so
    /// once it equals RowCount every reel has been ordered to stop.
    /// </summary>
    private int m_RecvCount = 0;//停止滚动轮子控制标记
    /// <summary>
    /// Seconds between reel starts, and also the wait before the first SpinEnd after start-up. At a
    /// steady 60 fps the timer fires every second frame (0.0167 &lt; 0.02, then 0.033 ≥ 0.02), so
    /// the five starts span about ten frames.
    /// </summary>
    private float m_DelayTime = 0.02f;//轮子开始滚动时间延迟
    private Slots_RowPre m_RowPre_1;//轮子pre
    /// <summary>
    /// Raised by RowInEnd once the last reel has landed and consumed by Update on the next frame.
    /// </summary>
    private bool m_IsSendEndMsg = false;//发送wheel stop消息是否成功
    private bool m_IsStartRollRow = false;//开始滚动标记
    /// <summary>
    /// Set once by the m_IfFirst timer, so that Update sends a single SpinEnd after the strips are
    /// first built.
    /// </summary>
    private bool m_IsFirstOk = false;

    /// <summary>
    /// Per-reel bonus counts, per-reel scatter counts and flat scatter positions of the current
    /// result. initScatterBonusCount and initClone rebuild them; the animation helpers zero reel
    /// entries they have already used.
    /// </summary>
    private List<int> m_bonusList = new List<int>();
    private List<int> m_scatterList = new List<int>();
    private List<int> m_scatterPos = new List<int>();
    //***********************开始、结束滚轮动作顺序控制 End**********************
    private bool m_IsMoneyNotSpin = false;//钱不够的情况下是否放下
    /// <summary>
    /// m_IfWait keeps the repeating start timer running; m_IfFirst is the one-shot start-up timer.
    /// m_WaitGo and m_FirstGo hold their elapsed seconds.
    /// </summary>
    private bool m_IfWait = false;
    private bool m_IfFirst = false;
    private float m_WaitGo = 0;
    private float m_FirstGo = 0;
    //特殊动画添加 start
    private int m_bounsGOing = 0;//记录当前bouns图标个数
    private int m_scatterGOing = 0;//记录当前scatter所在列个数
    private int m_scatterNumGOing = 0;//记录当前scatter图标数量
    //添加进度条 start
    private bool m_ifStartBounsScatterEvent = false;//是否是bouns或者scatter加速事件
    private bool m_ifStartBounsEvent = false;//是否是bouns事件
    private bool m_ifStartScatterEvent = false;//是否是Scatter事件
    private bool m_ifStartBounsSoundEvent = false;//播放Bouns声音
    private bool m_ifStartScatterSoundEvent = false;//播放Scatter声音
    private bool m_ifStartScatterSoundEvent2 = false;//特殊Scatter声音
    private bool m_ifStartScatterAdminEvent = false;//是否是Scatter事件
    private bool m_ifEndBounsSoundEvent = false;//是否播放完bouns声音
    private bool m_ifEndScatterSoundEvent = false;//是否播放完scatter声音
    public AudioClip SpeedSoundDelayDef;
    public AudioClip SpeedSoundStopDef;
    private AudioClip m_BonusScatterDelayAudio;
    private AudioSource m_BonusScatterDelaySource;

    private AudioClip m_NewSpeedAudio;
    private AudioSource m_NewSpeedSource;

    /// <summary>
    /// One-shot flag for the next StopRowRun: the first strip of that reel gets F_RecvEndDelay.
    /// </summary>
    private bool m_CloneDelayStop = false;
    /// <summary>
    /// Together with m_CloneChangeIconID, makes the next stopped reel's first strip run
    /// F_EndChangeIcon.
    /// </summary>
    private bool m_CloneChangeIcon = false;
    private int m_CloneChangeIconID;
    /// <summary>
    /// Set when the last reel is a clone reel. Update then holds back SpinEnd until
    /// IconStopChangeClone arrives.
    /// </summary>
    private bool m_Clone5To4 = false;
    /// <summary>
    /// 1-based number of the reel whose clone RowInEnd must build when it lands; 0 means none.
    /// </summary>
    private int m_CloneHide = 0;

    private AudioClip m_LockWildAudio;
    private AudioClip m_FreeSpinWildAudio;
    /// <summary>
    /// Makes the next stopped reel's first strip use a plain F_RecvEnd(false, false, false) in
    /// place of its usual stop.
    /// </summary>
    private bool m_AfterClone = false;
    private bool m_SpeedFiveSound2 = false;//特殊加速声音2

    /// <summary>
    /// Delayed clone cleanup: Update destroys the clones once m_CloneDelayGo passes
    /// m_CloneDelayTime, which is half a second.
    /// </summary>
    private bool m_CleanAllCloneObjDelay = false;
    private float m_CloneDelayTime = 0.5f;
    private float m_CloneDelayGo = 0f;

    private AudioClip m_RespinAudio;

    private bool m_RespinRow2 = false;
    private bool m_RespinRow3 = false;
    private bool m_RespinRow4 = false;
    private bool m_RespinRow5 = false;

    //添加进度条 end
    //特殊动画添加 end
    private bool m_IfSpinStop = false;
    private bool m_ifFirstAnim = true;
    private bool m_ifSecondAnim = true;
    public GameObject speedUpAnim_pre;
    public GameObject FirstSpeedUpAnim_pre;
    /// <summary>
    /// Speed-up animation objects created by CreateFreeSpinAniObj, kept so that the CleanAll
    /// methods can destroy them.
    /// </summary>
    private List<GameObject> BonusspeedUpList = new List<GameObject>();
    private List<GameObject> ScatterspeedUpList = new List<GameObject>();

    private void initRespinSound()
    {
        // Loads the clip only once. The resource helper is queried twice, once to test for the
        // clip and once to store it.
        if (m_RespinAudio == null)
        {
            string strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            //判断是否加载资源
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, "RespinTrigger") != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, "RespinTrigger");
            }
        }
    }

    private void PlayRespinSound()
    {
        // Plays nothing while V_Effect is 0.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio);
        }
    }

    private void Start()
    {
        // Each id registered here is one of the ids HandleEventMsg branches on.
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);             //服务器返回结果
        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);         //开始播放图标动画
        RegisterEventHandle(EM_GAMEEVENT.EndPlayIconAnim, this);           //图标动画结束
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);               //免费次数转盘的结束
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);                   //转盘的结束
        RegisterEventHandle(EM_GAMEEVENT.IconStopChangeClone, this);       //克隆图标
        RegisterEventHandle(EM_GAMEEVENT.StartClone, this);                //开始克降
        RegisterEventHandle(EM_GAMEEVENT.ChangeIconPic, this);             //切换图标指定摸一个位置的图片
        RegisterEventHandle(EM_GAMEEVENT.ChangeIconPicAlpha, this);        //图片透明隐藏
        RegisterEventHandle(EM_GAMEEVENT.PropWildAnim, this);              //道具判断显示
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);                  //旋转停止
        // Standing for each panel type, the panel counts the cells a reel of the machine shows
        // (initClone and initScatterBonusCount read past a five-by-three result with four).
        IconInRowCount = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[0];
        // Builds the first strip of every reel and arms the m_IfFirst timer, which leads Update to
        // send one SpinEnd shortly after start-up.
        initAllRow();
        RowLists = new Transform[] { Row_1, Row_2, Row_3, Row_4, Row_5 };
        // Both speed-up clips load if either the speed-up animation name or the speed-up sound
        // name is set.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != ""
           || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")
        {
            initSoundEff();
            initNewSpeedSoundEff();
        }
        // Each optional sound loads only when its name is configured; otherwise its clip field
        // stays null.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != "")
        {
            InitLockWildSoundEff();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != "")
        {
            InitFreeSpinWildSoundEff();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != "")
        {
            initRespinSound();
        }
    }
    public void StartSpin()
    {
        // The reels actually begin on later frames, through Update's start timer.
        StartRun();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
        {
            // For these two reward styles the speed-up objects are cleared at spin start; the
            // SpinEnd branch of HandleEventMsg clears them for the other styles.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial ||
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward)
            {
                F_DesSpeedUpAnim();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.slotsResultOk == EventId)
        {
            // A new result cancels any earlier spin-stop request. It then either stops all reels
            // at once when money is short, or begins the one-by-one stop.
            m_IfSpinStop = false;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney)
            {
                m_IsMoneyNotSpin = true;
                StopAllRowRun();
            }
            else
            {
                m_IsMoneyNotSpin = false;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != "")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIconListCount > 0)
                    {
                        // The stop sequence does not start in this branch. MiddleBigIconShowEnd,
                        // whose name is passed here along with this object, runs StopRowRunCommon.
                        SlotsReward.F_PlayMiddleBigIcon(this.gameObject, "MiddleBigIconShowEnd");
                    }
                    else
                    {
                        StopRowRunCommon();
                    }
                }
                else
                {
                    StopRowRunCommon();
                }
            }
        }
        else if (EM_GAMEEVENT.SpinStop == EventId)
        {
            // Reels stopped after this go through StopRowRun type 3, which skips the clone and
            // speed-up handling; the speed-up delay sound stops at once.
            m_IfSpinStop = true;
            StopBonusScatterEff();
        }
        else if (EM_GAMEEVENT.PropWildAnim == EventId)
        {
            // A Parameter1 of 0 is ignored. int.Parse throws FormatException when a parameter is
            // not an integer, and the same holds for the other parsing branches.
            if (int.Parse(Parameter1) != 0)
            {
                //更换图片
                PropWildAnim(int.Parse(Parameter1), int.Parse(Parameter2));
            }
        }
        else if (EM_GAMEEVENT.StartPlayIconAnim == EventId)
        {
            //隐藏特定位置图标
            HideIcon(int.Parse(Parameter1));
        }
        else if (EM_GAMEEVENT.EndPlayIconAnim == EventId)
        {
            //显示特定位置图标
            ShowIcon();
        }
        else if (EM_GAMEEVENT.EndFreeSpin == EventId || EM_GAMEEVENT.SpinEnd == EventId)
        {
            // Only one branch runs. With a speed-up animation name, the counters reset and the
            // speed-up objects clear unless StartSpin clears them. A speed-up sound alone only
            // resets the counters. A non-empty SpeedUpReelShanRow resets the counters and clears
            // the objects.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != "")
            {
                //添加清理bouns、scatter图标数量
                CleanAllBounsScatterValue();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial &&
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.SpecialReward)
                {
                    F_DesSpeedUpAnim();
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")
            {
                CleanAllBounsScatterValue();
            }
            else if(m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShanRow.Count > 0)
            {
                CleanAllBounsScatterValue();
                F_DesSpeedUpAnim();
            }
        }
        else if (EM_GAMEEVENT.IconStopChangeClone == EventId)
        {
            // Kept for StopRow_4Run or for F_EndChangeIcon on the next stopped reel.
            m_CloneChangeIconID = int.Parse(Parameter1);
            // Fifth-reel clone: the stop is counted, reel 4's icons are swapped for real, and the
            // spin is closed here because Update skips SpinEnd while m_Clone5To4 is set; the reels
            // landed are counted afresh, as RowInEnd does when it closes a spin.
            if (m_Clone5To4)
            {

                RowStartEnd();
                StopRow_4Run();
                m_RecvCount = 0;
                m_StopRowNum = 0;
                m_Clone5To4 = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd);
            }
            else
            {
                // Non-final clone reel: the two flags shape the next reel's first strip, and
                // RowStartEnd stops that next reel right away.
                m_AfterClone = true;
                m_CloneChangeIcon = true;
                RowStartEnd();
            }
        }
        else if (EM_GAMEEVENT.StartClone == EventId)
        {
            initClone();
        }
        else if (EM_GAMEEVENT.ChangeIconPic == EventId)
        {
            ChangeIcon(int.Parse(Parameter1), int.Parse(Parameter2));
        }
        else if (EM_GAMEEVENT.ChangeIconPicAlpha == EventId)
        {
            ChangeIconAlpha(int.Parse(Parameter1), int.Parse(Parameter2));
        }
    }

    void Update()
    {
        // Each time m_WaitGo reaches m_DelayTime, one reel start is requested. The timer keeps
        // running until the fifth start clears m_IfWait.
        if (m_IfWait)
        {
            m_WaitGo += Time.deltaTime;
            if (m_WaitGo >= m_DelayTime)
            {
                m_WaitGo = 0F;
                m_IsStartRollRow = true;
            }
        }

        if (m_IfFirst)
        {
            m_FirstGo += Time.deltaTime;
            if (m_FirstGo >= m_DelayTime)
            {
                m_FirstGo = 0F;
                m_IfFirst = false;
                m_IsFirstOk = true;                
            }
        }

        // Fires once, m_CloneDelayTime after StopRollRow has handled the last reel, and then
        // disarms itself.
        if (m_CleanAllCloneObjDelay)
        {
            m_CloneDelayGo += Time.deltaTime;
            if (m_CloneDelayGo > m_CloneDelayTime)
            {
                m_CloneDelayGo = 0F;
                m_CleanAllCloneObjDelay = false;
                CleanAllCloneObj();
            }
        }

        //从停止滚动轮子发送成功标记：开始换起图标下落动画
        if (m_IsSendEndMsg == true)
        {
            m_IsSendEndMsg = false;
            // The speed-up delay sound stops whether or not SpinEnd is sent.
            StopBonusScatterEff();
            if (!m_Clone5To4)
            {
                // Resetting m_RecvCount readies StopRollRow to start from reel 0 on the next
                // result.
                m_RecvCount = 0;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd);
            }
        }

        //首次进去
        if (m_IsFirstOk == true)
        {
            m_IsFirstOk = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd);
        }

        //开启老虎机轮子旋转
        if (m_IsStartRollRow == true)
        {
            // Starts reel m_StartRow, then advances the counter. Each request starts exactly one
            // reel.
            m_IsStartRollRow = false;
            StartRollRow();
            m_StartRow++;

            //如果已经完成五个轮子开始动作（从第一个开始有一定的延时），就完成开始任务
            //第二个轮子开始滚动，第一个轮子需要在接收第二个轮子stop时候才能滚动，以此类推
            if (m_StartRow == 5)    //保持在最后一个轮子开始滚动，直到剩余时间达到设定值
            {
                m_IfWait = false;
                m_StartRow = 0;
            }
        }
    }
    private void MiddleBigIconShowEnd()
    {
        StopRowRunCommon();
    }
    //初始化Scatter Bonus初始值，每次转动一次重新初始化，放在StopRoll方法，在轮子结束之前调用。
    private void initScatterBonusCount()
    {
        // Clears every speed-up event flag before counting, so that flags from the previous spin
        // cannot leak into this one.
        m_ifStartBounsScatterEvent = false;
        m_ifStartBounsEvent = false;
        m_ifStartScatterEvent = false;
        m_ifStartBounsSoundEvent = false;
        m_ifStartScatterSoundEvent = false;
        m_ifStartScatterSoundEvent2 = false;
        m_ifStartScatterAdminEvent = false;
        m_ifEndBounsSoundEvent = false;
        m_ifEndScatterSoundEvent = false;
        m_bonusList.Clear();
        m_scatterList.Clear();
        m_scatterPos.Clear();
        m_ifFirstAnim = true;
        m_ifSecondAnim = true;
        // Counts, for each reel, the cells whose value is 12 or 17 into m_bonusList, and the cells
        // whose value is 13 into m_scatterList, keeping each scatter cell's flat index. With
        // IconInRowCount 4, reel 2 cell 1 reads flat index 9. Both lists end with five entries,
        // one per reel.
        for (int row = 0; row < 5; row++)
        {
            m_bonusList.Add(0);
            m_scatterList.Add(0);
            for (int icon = 0; icon < IconInRowCount; icon++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(row * IconInRowCount + icon) == 12 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(row * IconInRowCount + icon) == 17)
                {
                    m_bonusList[row]++;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(row * IconInRowCount + icon) == 13)
                {
                    m_scatterList[row]++;
                    m_scatterPos.Add(row * IconInRowCount + icon);
                }
            }
        }
    }

    //Scatter Bonus计数
    private void initClone()
    {
        // Same counting as initScatterBonusCount, but the event and animation flags are left
        // untouched. It runs on the StartClone event.
        m_bonusList.Clear();
        m_scatterList.Clear();
        m_scatterPos.Clear();
        for (int row = 0; row < 5; row++)
        {
            m_bonusList.Add(0);
            m_scatterList.Add(0);
            for (int icon = 0; icon < IconInRowCount; icon++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(row * IconInRowCount + icon) == 12 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(row * IconInRowCount + icon) == 17)
                {
                    m_bonusList[row]++;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(row * IconInRowCount + icon) == 13)
                {
                    m_scatterList[row]++;
                    m_scatterPos.Add(row * IconInRowCount + icon);
                }
            }
        }
    }
    //清除Bonus、scatter数量
    private void CleanAllBounsScatterValue()
    {
        // Also drops the m_SpeedFiveSound2 flag. It runs from the SpinEnd and EndFreeSpin branches
        // of HandleEventMsg.
        m_bounsGOing = 0;
        m_scatterGOing = 0;
        m_scatterNumGOing = 0;
        m_SpeedFiveSound2 = false;
    }

    private void initAllRow()
    {
        CreateRowImg(Row_1, 0, true);   	 //初始化轮子1的图文
        CreateRowImg(Row_2, 1, true);   	 //初始化轮子2的图文
        CreateRowImg(Row_3, 2, true);   	 //初始化轮子3的图文
        CreateRowImg(Row_4, 3, true);   	 //初始化轮子4的图文
        CreateRowImg(Row_5, 4, true);   	 //初始化轮子5的图文
        // Arms the start-up timer that ends in Update's single SpinEnd.
        m_IfFirst = true;
    }

    //创建一个单行图片组
    private void CreateRowImg(Transform PanelObj, int rowNum, bool isFirst = false)
    {
        // Start-up strips (isFirst) sit at y -207, and replacement strips from RowLevelOutEnd sit
        // at y 621; both use z -1 and unit scale. A prefab without Slots_RowPre only logs an error
        // and stays in the scene.
        float posY = -207;
        if (!isFirst)
        {
            posY = 621;
        }
        GameObject NewRowImg = Instantiate(RowImgPreObj) as GameObject;
        NewRowImg.name = "rowImg_" + rowNum;
        NewRowImg.transform.parent = PanelObj;
        NewRowImg.transform.localPosition = new Vector3(0, posY, -1);
        NewRowImg.transform.localScale = new Vector3(1, 1, 1);

        Slots_RowPre mslots_rowPre = NewRowImg.GetComponent<Slots_RowPre>();
        if (mslots_rowPre != null)
        {
            // The strip is handed this game object as recvObj before F_InitImg runs.
            mslots_rowPre.recvObj = this.gameObject;
            mslots_rowPre.F_InitImg(rowNum, isFirst);
        }
        else
        {
            Debug.LogError("创建单行图标元素时无法找到指定脚本！");
        }
    }

    private void StartRun()
    {
        // Shows again any icons that earlier animations hid, then arms the start timer. No reel
        // moves until Update fires that timer.
        ShowAllRowIcon();
        m_IfWait = true;
    }


    //开始轮子动作
    void StartRollRow()
    {
        // A value outside 0..4 starts nothing.
        switch (m_StartRow)
        {
            case 0:
                RunRowImg(Row_1);
                break;
            case 1:
                RunRowImg(Row_2);
                break;
            case 2:
                RunRowImg(Row_3);
                break;
            case 3:
                RunRowImg(Row_4);
                break;
            case 4:
                RunRowImg(Row_5);
                break;
        }
    }

    private void RunRowImg(Transform PanelObj)
    {
        // Every strip under the reel is run out. true is passed only while free spins remain and
        // V_NoviceTips is 1.
        Slots_RowPre[] tempImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        //设置循环
        for (int i = 0; i < tempImgPre.Length; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                tempImgPre[i].F_RunOut(true);
            }
            else
            {
                tempImgPre[i].F_RunOut(false);
            }
        }
    }

    void CreateClone(int index)
    {
        // The clone is parented to this object and placed at the reel's local position.
        GameObject NewClone = Instantiate(SlotClone) as GameObject;
        NewClone.name = "Clone_" + index;
        NewClone.transform.parent = this.transform;
        NewClone.transform.localScale = new Vector3(1, 1, 1);

        // V_ChangeIcon is indexed by reel. RowInEnd calls this only for the reel that StopRollRow
        // marked after its ContainsKey check. Reel 4 gets -184 where the others get 184.
        switch (index)
        {
            case 0:
                NewClone.transform.localPosition = Row_1.localPosition;
                Slots_Clone mClone = NewClone.GetComponent<Slots_Clone>();
                if (mClone != null)
                {
                    mClone.F_Init(184.0f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[0].ToString(), 1);
                    m_CloneScr.Add(mClone);
                }
                break;
            case 1:
                NewClone.transform.localPosition = Row_2.localPosition;
                Slots_Clone mClone2 = NewClone.GetComponent<Slots_Clone>();
                if (mClone2 != null)
                {
                    mClone2.F_Init(184.0f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[1].ToString(), 2);
                    m_CloneScr.Add(mClone2);
                }
                break;
            case 2:
                NewClone.transform.localPosition = Row_3.localPosition;
                Slots_Clone mClone3 = NewClone.GetComponent<Slots_Clone>();
                if (mClone3 != null)
                {
                    mClone3.F_Init(184.0f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[2].ToString(), 3);
                    m_CloneScr.Add(mClone3);
                }
                break;
            case 3:
                NewClone.transform.localPosition = Row_4.localPosition;
                Slots_Clone mClone4 = NewClone.GetComponent<Slots_Clone>();
                if (mClone4 != null)
                {
                    mClone4.F_Init(184.0f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[3].ToString(), 4);
                    m_CloneScr.Add(mClone4);
                }
                break;
            case 4:
                NewClone.transform.localPosition = Row_5.localPosition;
                Slots_Clone mClone5 = NewClone.GetComponent<Slots_Clone>();
                if (mClone5 != null)
                {
                    mClone5.F_Init(-184.0f, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[4].ToString(), 3);
                    m_CloneScr.Add(mClone5);
                }
                break;
        }
    }

    void CleanAllCloneObj()
    {
        // Destroy in Unity takes effect at the end of the frame; the list itself is emptied at
        // once.
        for (int i = 0; i < m_CloneScr.Count; i++)
        {
            Destroy(m_CloneScr[i].gameObject);
        }
        m_CloneScr.Clear();
    }
    //停止轮子动作
    void StopRollRow()
    {
        // Below RowCount it stops reel m_RecvCount. Once every reel has been ordered to stop, it
        // finishes the clone handling and the spin-stop request.
        if (m_RecvCount < RowCount)
        {
            if (m_IfSpinStop)
            {
				// A spin-stop request bypasses the clone and speed-up set-up for this reel
				// entirely.
				StopRowRun (RowLists [m_RecvCount], 3);

            }
            else
            {
                // A reel listed in V_ChangeIcon gets a delayed stop and is stored 1-based in
                // m_CloneHide; for example, key 2 gives m_CloneHide 3. The last reel also sets
                // m_Clone5To4.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(m_RecvCount))
                {
                    m_CloneDelayStop = true;
                    if (m_RecvCount == RowCount - 1)
                    {
                        m_Clone5To4 = true;
                    }
                    m_CloneHide = m_RecvCount + 1;
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelJiaSuRow.Count > 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelJiaSuRow.Contains(m_RecvCount.ToString()))
                    {
                        m_ifStartBounsScatterEvent = true;
                        // k is a position in SpeedUpReelShanRow, not a reel number. For reel 2 the
                        // first two entries each get a bonus-list animation for the reel they
                        // name.
                        for (int k = 0; k < m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShanRow.Count; k++)
                        {
                            if (k < m_RecvCount)
                            {
                                CreateFreeSpinAniObj(int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShanRow[k]), false);
                            }
                        }
                    }
                    else
                    {
                        m_ifStartBounsScatterEvent = false;
                    }
                }
                else
                {
                    m_ifStartBounsScatterEvent = false;
                }
                // m_RecvCount 0 is skipped, which also keeps the division below from dividing by
                // zero.
                if (m_RecvCount != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShan.Count > 0)
                {
                    for (int j = 0; j < m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShan.Count; j++)
                    {
                        // Integer division: an entry of 6 passes at reel 2 (6 / 2 = 3). An entry
                        // of 13 fails at reel 2 (6) and passes at reel 4 (3).
                        if ((int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShan[j]) / m_RecvCount) < 4)
                        {
                            CreateFirstFreeSpinAniObj(int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShan[j]));
                            // Writing "100" retires the entry: 100 / m_RecvCount is at least 25
                            // for reels 1..4, so it never passes the test again.
                            m_ControlMgr.m_DBMgr.m_slotsDB.SpeedUpReelShan[j] = "100";
                        }
                    }
                }

                StopRowRun(RowLists[m_RecvCount], 1);
            }

        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone != "" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.Count > 0)
            {
                // Clearing m_CloneHide means no late RowInEnd builds another clone. The clones
                // themselves are destroyed half a second later by Update.
                m_CloneHide = 0;
                m_CleanAllCloneObjDelay = true;
                ShowIcon();
                if (m_IfSpinStop)
                {
                    // With a spin-stop request, the fifth-reel clone change is raised here, using
                    // the icon from V_ChangeIcon[4].
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(4))
                    {
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.IconStopChangeClone, m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon[4].ToString());
                    }
                }
            }
            if (m_IfSpinStop)
            {
                m_IfSpinStop = false;
                return;
            }
        }
    }
    //统计每行的Bonus、scatter数量,缺省值
    private void EveryRowBonusScatterCount(int index)
    {
        // A non-empty V_NoBonusSpeed skips bonus counting. Any reel with a scatter raises
        // m_scatterGOing, and a non-empty V_SpeedScattarNum also adds that reel's scatter total.
        // An index past the list end is ignored.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonusSpeed != "")
        {
        }
        else
        {
            if (m_bonusList.Count > index)
            {
                if (m_bonusList[index] > 0)
                {
                    m_bounsGOing++;
                }
            }
        }
        if (m_scatterList.Count > index)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedScattarNum != "")
            {
                m_scatterNumGOing += m_scatterList[index];
                if (m_scatterList[index] > 0)
                {
                    m_scatterGOing++;
                }
            }
            else
            {
                if (m_scatterList[index] > 0)
                {
                    m_scatterGOing++;
                }
            }
        }
    }

    void StopRow_4Run()
    {
        // Applies the clone icon id through F_RealEndChangeIcon to every active strip of Row_4
        // only.
        Slots_RowPre[] tempImgPre = Row_4.GetComponentsInChildren<Slots_RowPre>();
        for (int i = 0; i < tempImgPre.Length; i++)
        {
            tempImgPre[i].F_RealEndChangeIcon(m_CloneChangeIconID);
        }
    }

	private void StopRowRun (Transform PanelObj, int Type,bool ifDelay=false)
	{
		// Type 0 is the short-money stop of StopAllRowRun; type 3 is the spin-stop request. Any
		// other type takes the per-strip path below.
		if (Type == 0)
		{
			Slots_RowPre[] tempImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
			for (int i = 0; i < tempImgPre.Length; i++) 
			{
				tempImgPre[i].F_RecvEnd (false, false, false);
			}
		}
		else if (Type == 3)
		{
			Slots_RowPre[] tempImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
			for (int i = 0; i < tempImgPre.Length; i++)
			{
				tempImgPre[i].F_RecvEnd (false, true, false);
			}
		} 
		else 
		{
			Slots_RowPre[] tempImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
			for (int i = 0; i < tempImgPre.Length; i++) 
			{
                // The three one-shot flags are cleared on the first strip, so only the first strip
                // in the array receives these calls. A delayed strip still gets a regular
                // F_RecvEnd afterwards unless m_AfterClone is set.
                if (m_CloneDelayStop)
                {
                    m_CloneDelayStop = false;
                    tempImgPre[i].F_RecvEndDelay();
                }
                if (m_CloneChangeIcon)
                {
                    m_CloneChangeIcon = false;
                    tempImgPre[i].F_EndChangeIcon(m_CloneChangeIconID);
                }

                // m_AfterClone replaces the normal stop for that strip; the remaining strips fall
                // through to the type and ifDelay branches.
                if (m_AfterClone)
                {
                    m_AfterClone = false;
                    tempImgPre[i].F_RecvEnd(false, false, false);
                }
				else if (Type == 2)    //给出快速滚动设计需求
				{
					tempImgPre [i].F_RecvEnd (true, false, false);
				}
				else if (ifDelay==true)    //朝上可调速度方式
				{
					tempImgPre [i].F_RecvEnd (m_ifStartBounsScatterEvent, false, true);

				}
				else
				{
					tempImgPre [i].F_RecvEnd (m_ifStartBounsScatterEvent, false, false);
				}
			}
		}
	}
    //变声音
    void StopRowRunSound(Transform PanelObj)
    {
        // Calls F_ChangeSpeedSound on every active strip under the given reel.
        Slots_RowPre[] tempImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        for (int i = 0; i < tempImgPre.Length; i++)
        {
            tempImgPre[i].F_ChangeSpeedSound();
        }
    }

    //当单行图标出界后,重新创建图标
    void RowLevelOutEnd(int rowNum)
    {
        // Puts a fresh strip, with isFirst false, on the reel whose strip has left. An unknown row
        // number creates nothing.
        switch (rowNum)
        {
            case 0:
                CreateRowImg(Row_1, rowNum, false);   //初始化轮子1 的图文
                break;
            case 1:
                CreateRowImg(Row_2, rowNum, false);  //初始化轮子2 的图文
                break;
            case 2:
                CreateRowImg(Row_3, rowNum, false);  //初始化轮子3 的图文
                break;
            case 3:
                CreateRowImg(Row_4, rowNum, false);   //初始化轮子4 的图文
                break;
            case 4:
                CreateRowImg(Row_5, rowNum, false);   //初始化轮子5 的图文
                break;
        }
    }

    //添加动画bonus 和 scatter
    void StartAllBeforeBounsAnim(int index)
    {
        // Covers reels 0 through index inclusive. Zeroing each count after use means a later call
        // with a higher index does not repeat earlier animations. The list is empty until
        // initScatterBonusCount or initClone fills it.
        for (int i = 0; i <= index; i++)
        {
            if (m_bonusList[i] > 0)
            {
                m_bonusList[i] = 0;
                CreateFreeSpinAniObj(i);
            }
        }
    }
    void StartAllBeforeScatterAnim(int index)
    {
        for (int i = 0; i <= index; i++)
        {
            if (m_scatterList[i] > 0)
            {
                m_scatterList[i] = 0;
                CreateFreeSpinAniObj(i, true);
            }
        }
    }
    void StartBeforeBounsScatterAnim(int index)
    {
        // Handles one reel; each list is zeroed only for the kind it animates.
        if (m_bonusList[index] > 0)
        {
            m_bonusList[index] = 0;
            CreateFreeSpinAniObj(index);
        }
        if (m_scatterList[index] > 0)
        {
            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }
    void EndBeforeBounsAnim(int index)
    {
        // Unlike EndBeforeScatterAnim, the bonus count is not zeroed, so each call for the same
        // reel adds another animation.
        if (m_bonusList[index] > 0)
        {
            CreateFreeSpinAniObj(index);
        }
    }

    void EndBeforeScatterAnim(int index)
    {
        if (m_scatterList[index] > 0)
        {
            //已经使用不要再使用
            m_scatterList[index] = 0;
            CreateFreeSpinAniObj(index, true);
        }
    }

    public void F_DesSpeedUpAnim()
    {
        // Destroys the bonus and scatter speed-up objects alike.
        CleanAllSpeedUpObj();        
    }
    void CreateFreeSpinAniObj(int rowNum ,bool ifScatter = false)
    {
        // The object is placed at the origin of this transform with unit scale, and then stored in
        // the scatter or bonus list according to ifScatter.
        GameObject tempObj = Instantiate(speedUpAnim_pre) as GameObject;
        tempObj.name = "speedUpLine" + rowNum;
        tempObj.transform.parent = this.transform;
        tempObj.transform.localPosition = new Vector3(0, 0.0f, 0.0f);
        tempObj.transform.localScale = new Vector3(1, 1, 1);

        SpeedUpAnim_pre mspeedUpObj = tempObj.GetComponent<SpeedUpAnim_pre>();
        if (mspeedUpObj != null)
        {
            mspeedUpObj.F_Init(rowNum);
        }
        else
        {
            Debug.LogError("没有找到FreeSpinAni动画");
        }
        if (ifScatter)
        {
            ScatterspeedUpList.Add(tempObj);
        }
        else
        {
            BonusspeedUpList.Add(tempObj);
        }
    }

    void CreateFirstFreeSpinAniObj(int pos)
    {
        // Placed at z -10 and started at once. It is not added to either list, so
        // CleanAllSpeedUpObj does not remove it.
        GameObject tempObj = Instantiate(FirstSpeedUpAnim_pre) as GameObject;
        tempObj.name = "speedUp" + pos;
        tempObj.transform.parent = this.transform;
        tempObj.transform.localPosition = new Vector3(0, 0.0f, -10.0f);
        tempObj.transform.localScale = new Vector3(1, 1, 1);

        firstSpeedUpAnim_pre mspeedUpObj = tempObj.GetComponent<firstSpeedUpAnim_pre>();
        if (mspeedUpObj != null)
        {
            mspeedUpObj.F_Init(pos);
            mspeedUpObj.StartAnim(pos);
        }
    }

    void CleanAllScatterSpeedUpObj()
    {
        // Only scatter objects are destroyed; bonus objects stay until CleanAllSpeedUpObj runs.
        if (ScatterspeedUpList.Count > 0)
        {
            for (int i = 0; i < ScatterspeedUpList.Count; i++)    //关闭的逻辑
            {
                Destroy(ScatterspeedUpList[i]);
            }
            ScatterspeedUpList.Clear();
        }
    }

    void CleanAllSpeedUpObj()
    {
        if (ScatterspeedUpList.Count > 0)
        {
            for (int i = 0; i < ScatterspeedUpList.Count; i++)
            {
                Destroy(ScatterspeedUpList[i]);
            }
            ScatterspeedUpList.Clear();
        }
        if (BonusspeedUpList.Count > 0)
        {
            for (int i = 0; i < BonusspeedUpList.Count; i++)
            {
                Destroy(BonusspeedUpList[i]);
            }
            BonusspeedUpList.Clear();
        }
    }

    // **************停止滚动通用轮子 Start**************
    void StopRowRunCommon()
    {
        //相关的列进行规则申明
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName != ""
            || m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpSoundName != "")
        {
            // The bonus and scatter counts are rebuilt only when a speed-up animation or sound is
            // configured, before the first reel stops.
            initScatterBonusCount();
        }
        StopRollRow();
    }
    private void StopAllRowRun()
    {
		// m_RecvCount is not advanced here. RowStartEnd keeps counting, but m_IsMoneyNotSpin stops
		// it from stopping any reel again.
		StopRowRun (Row_1,0);
		StopRowRun (Row_2,0);
		StopRowRun (Row_3,0);
		StopRowRun (Row_4,0);
		StopRowRun (Row_5,0);
    }
    // **************停止滚动通用轮子 End**************

    private int m_StopRowNum = 0;
    //单行图标全部图标下落动画结束
    void RowInEnd(int rowNum)
    {
        // m_StopRowNum counts landed reels, independently of m_RecvCount.
        m_StopRowNum++;
        // Builds the clone when the reel StopRollRow marked lands. Reel k hides flat indices 3k
        // through 3k+2; reel 1, for example, hides 3, 4 and 5 through GetRowBySlotsIconIndex.
        if (m_CloneHide == rowNum + 1 && m_CloneHide != 0)
        {
            if (m_CloneHide == 1)
            {
                CreateClone(0);
                HideIconSpec(0);
                HideIconSpec(1);
                HideIconSpec(2);
            }
            else if (m_CloneHide == 2)
            {
                CreateClone(1);
                HideIconSpec(3);
                HideIconSpec(4);
                HideIconSpec(5);
            }
            else if (m_CloneHide == 3)
            {
                //提前清除掉scatter滚动效果前戏音效
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedFiveSoundName != "") {
                    m_ifStartBounsScatterEvent = false;
                    if (m_ifStartScatterEvent)
                    {
                        CleanAllScatterSpeedUpObj();
                    }
                }
                CreateClone(2);
                HideIconSpec(6);
                HideIconSpec(7);
                HideIconSpec(8);
            }
            else if (m_CloneHide == 4)
            {
                CreateClone(3);
                HideIconSpec(9);
                HideIconSpec(10);
                HideIconSpec(11);
            }
            else if (m_CloneHide == 5)
            {
                CreateClone(4);
                HideIconSpec(12);
                HideIconSpec(13);
                HideIconSpec(14);
            }
            m_CloneHide = 0;
        }
        // A new strip is created for every landed reel, clone or not.
        RowLevelOutEnd(rowNum);    //重新创建出界单行图标
        // The spin ends only after all five reels were ordered to stop and RowCount landings were
        // counted; m_StopRowNum then returns to 0.
        if (m_RecvCount >= 5 && rowNum == 4 && m_StopRowNum >= RowCount)
        {
            m_IsSendEndMsg = true;
            m_StopRowNum = 0;
        }
        else if (m_RecvCount >= 5 && m_StopRowNum >= RowCount)   //m_RecvCount是开始轮子总个数，以此判断执行停止滚轮方法
        {
            m_IsSendEndMsg = true;
            m_StopRowNum = 0;
        }
    }
    //启动五大转轮相关设置
    void RowStartEnd()
    {
        // Each call advances to the next reel before stopping it, so the reels stop strictly in
        // order, 0 to 4.
        m_RecvCount++;    //已经开始转动的轮子个数
        if (!m_IsMoneyNotSpin)
        {
            StopRollRow();    //结束转动轮子方法
        }
    }
    public void F_RefrushAllIcon()
    {
        // Asks every active strip of all five reels to refresh its icons.
        RefrushIcon(Row_1);
        RefrushIcon(Row_2);
        RefrushIcon(Row_3);
        RefrushIcon(Row_4);
        RefrushIcon(Row_5);
    }
    private void RefrushIcon(Transform PanelObj) 
    {
        Slots_RowPre[] tempImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        for (int i = 0; i < tempImgPre.Length; i++)
        {
            tempImgPre[i].F_RefrushIcon();
        }
    }

    //隐藏图标
    private void HideIconSpec(int IconIndex)
    {
        // Same mapping as HideIcon, but it uses the strips' special hide call.
        int tmp_iRowIconIndex = 0;
        Transform tmp_pParent = GetRowBySlotsIconIndex(IconIndex, out tmp_iRowIconIndex);
        SetSlotsIconStateSpec(tmp_pParent, tmp_iRowIconIndex);
    }
    //隐藏图标
    private void HideIcon(int IconIndex)
    {
        int tmp_iRowIconIndex = 0;
        Transform tmp_pParent = GetRowBySlotsIconIndex(IconIndex, out tmp_iRowIconIndex);
        SetSlotsIconState(tmp_pParent, tmp_iRowIconIndex);
    }
    //切换图标对应图片
    private void ChangeIcon(int IconIndex, int Result)
    {
        int tmp_iRowIconIndex = 0;
        Transform tmp_pParent = GetRowBySlotsIconIndex(IconIndex, out tmp_iRowIconIndex);
        ChangeSlotsIconPic(tmp_pParent, tmp_iRowIconIndex, Result);
    }
    /// <summary>
    /// 道具wild 在收到服务器结果发生消息，仅红羊这个游戏
    /// </summary>
    /// <param name="TimesIndex"></param>
    /// <param name="IconIndex"></param>
    private void PropWildAnim(int TimesIndex, int IconIndex)
    {
        int tmp_iRowIconIndex = 0;
        Transform tmp_pParent = GetRowBySlotsIconIndex(IconIndex, out tmp_iRowIconIndex);
        StartPropWildAnim(tmp_pParent, tmp_iRowIconIndex, TimesIndex);
    }
    //切换图标对应图片透明度
    private void ChangeIconAlpha(int IconIndex, int Result)
    {
        int tmp_iRowIconIndex = 0;
        Transform tmp_pParent = GetRowBySlotsIconIndex(IconIndex, out tmp_iRowIconIndex);
        ChangeSlotsIconPicAlpha(tmp_pParent, tmp_iRowIconIndex, Result);
    }
    //显示全部图标
    private void ShowIcon()
    {
        // Undoes both HideIcon and HideIconSpec on every reel.
        ShowAllRowIcon();
    }
    //显示全部行的全部图标
    private void ShowAllRowIcon()
    {
        // -1 selects the show-all branch of SetSlotsIconState.
        SetSlotsIconState(Row_1, -1);
        SetSlotsIconState(Row_2, -1);
        SetSlotsIconState(Row_3, -1);
        SetSlotsIconState(Row_4, -1);
        SetSlotsIconState(Row_5, -1);
    }
    //设置轮子图标的显隐状态（仅红羊项目5列，共17图标情况，因为scatter为第一列的中间，所以特殊化，如果有变化需要全面修改怎么设计）
    private void SetSlotsIconStateSpec(Transform PanelObj, int IconIndex)
    {
        // Acts on every active strip under the reel; -1 shows the strips' hidden icons instead of
        // hiding one.
        Slots_RowPre[] tempRowImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        int tempImgPreLen = tempRowImgPre.Length;
        for (int j = 0; j < tempImgPreLen; j++)
        {
            if (IconIndex != -1)
            {
                tempRowImgPre[j].F_HideIconByIndexSpec(IconIndex);
            }
            else
            {
                tempRowImgPre[j].F_ShowHideIcon();
            }
        }
    }
    //设置轮子图标的显隐状态
    private void SetSlotsIconState(Transform PanelObj, int IconIndex)
    {
        Slots_RowPre[] tempRowImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        int tempImgPreLen = tempRowImgPre.Length;
        for (int j = 0; j < tempImgPreLen; j++)
        {
            if (IconIndex != -1)
            {
                tempRowImgPre[j].F_HideIconByIndex(IconIndex);
            }
            else
            {
                tempRowImgPre[j].F_ShowHideIcon();
            }
        }
    }
    //切换对应图标的对应图片
    private void ChangeSlotsIconPic(Transform PanelObj, int IconIndex, int Result)
    {
        // An index of -1 changes nothing.
        Slots_RowPre[] tempRowImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        int tempImgPreLen = tempRowImgPre.Length;
        for (int j = 0; j < tempImgPreLen; j++)
        {
            if (IconIndex != -1)
            {
                tempRowImgPre[j].F_ChangeIconPicByIndex(IconIndex, Result);
            }
            else
            {
            }
        }
    }
    /// <summary>
    /// 道具wild 在收到服务器结果发生消息，仅红羊这个游戏
    /// </summary>
    /// <param name="PanelObj"></param>
    /// <param name="IconIndex"></param>
    /// <param name="Result"></param>
    private void StartPropWildAnim(Transform PanelObj, int IconIndex, int Result)
    {
        Slots_RowPre[] tempRowImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        int tempImgPreLen = tempRowImgPre.Length;
        for (int j = 0; j < tempImgPreLen; j++)
        {
            if (IconIndex != -1)
            {
                tempRowImgPre[j].F_StartPropWildAnim(IconIndex, Result);
            }
            else
            {
            }
        }
    }
    //切换对应图标的对应图片的透明度
    private void ChangeSlotsIconPicAlpha(Transform PanelObj, int IconIndex, int Result)
    {
        Slots_RowPre[] tempRowImgPre = PanelObj.GetComponentsInChildren<Slots_RowPre>();
        int tempImgPreLen = tempRowImgPre.Length;
        for (int j = 0; j < tempImgPreLen; j++)
        {
            if (IconIndex != -1)
            {
                tempRowImgPre[j].F_ChangeIconPicByIndexAlpha(IconIndex, Result);
            }
            else
            {
            }
        }
    }
    //根据图标位置判断所在行，并返回行位置和图标在行内位置
    private Transform GetRowBySlotsIconIndex(int iconIndex, out int rowIconIndex)
    {
        // Maps a flat icon index (0..19, four per reel) to its reel and the position inside it;
        // e.g. 13 fails "13-15>0", passes "13-11>0", so it returns Row_4 with rowIconIndex 1.
        // Index 16 and up goes to Row_5, so 19 gives position 3. Standing for the five-by-three
        // panel, it counts the cells as the reels show them (V_AddIconEachRow).
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FiveThree)
        {
            // F_GetRowNum picks the reel, and V_AddIconEachRow[reel] is subtracted to give the
            // position within it.
            int reel = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(iconIndex);
            rowIconIndex = iconIndex - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[reel];
            return RowLists[reel];
        }
        // Outside the five-by-three panel, any index of 3 or less, negatives included, goes to
        // Row_1 unchanged. So -1 reaches the callers' show-all branch for Row_1 only.
        if (iconIndex - 15 > 0)
        {
            rowIconIndex = iconIndex - 16;
            return Row_5;
        }
        else if (iconIndex - 11 > 0)
        {
            rowIconIndex = iconIndex - 12;
            return Row_4;
        }
        else if (iconIndex - 7 > 0)
        {
            rowIconIndex = iconIndex - 8;
            return Row_3;
        }
        else if (iconIndex - 3 > 0)
        {
            rowIconIndex = iconIndex - 4;
            return Row_2;
        }
        else
        {
            rowIconIndex = iconIndex;
            return Row_1;
        }
    }

    private void InitLockWildSoundEff()
    {
        string strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Loaded once in Start. The play methods pass whatever the resource helper returned.
        m_LockWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound);
    }

    private void InitFreeSpinWildSoundEff()
    {
        string strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_FreeSpinWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound);
    }

    public void PlayLockWildEff()
    {
        // The lock-wild clip plays only while V_Effect is not 0; PlayFreeSpinWildEff follows the
        // same rule.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_LockWildAudio);
        }
    }

    public void PlayFreeSpinWildEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinWildAudio);
        }
    }

    //播放老虎机速度变化声音
    private void initSoundEff()
    {
        string strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // A UnityEngine.Object converts to false when null or destroyed, so a missing "SpcSpeedUp"
        // clip falls back to the inspector default.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, "SpcSpeedUp"))
        {
            m_BonusScatterDelayAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, "SpcSpeedUp");
        }
        else
        {
            m_BonusScatterDelayAudio = SpeedSoundDelayDef;
        }
    }

    public void PlayBonusScatterEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // If the clip is already playing, the held source is stopped first and replaced by the
            // new one; true is passed as the second argument on both paths.
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BonusScatterDelayAudio))
            {
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio, true);
            }
            else
            {
                if (m_BonusScatterDelaySource)
                {
                    m_BonusScatterDelaySource.Stop();   //强行设置为停止声音
                }
                m_BonusScatterDelaySource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusScatterDelayAudio, true);
            }
        }
    }
    //停止播放
    public void StopBonusScatterEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Stops only the source kept from the last PlayBonusScatterEff, and does nothing while
            // V_Effect is 0.
            if (m_BonusScatterDelaySource)
            {
                m_BonusScatterDelaySource.Stop();
            }
        }
    }

    //播放钱足够spin声音
    private void initNewSpeedSoundEff()
    {
        string strMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Falls back to SpeedSoundStopDef when the pack has no "SpcStop" clip.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, "SpcStop"))
        {
            m_NewSpeedAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strMissionName, "SpcStop");
        }
        else
        {
            m_NewSpeedAudio = SpeedSoundStopDef;
        }
    }

    public void PlayNewSpeedEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Same restart pattern as PlayBonusScatterEff, but without the second argument.
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_NewSpeedAudio))
            {
                m_NewSpeedSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudio);
            }
            else
            {
                if (m_NewSpeedSource)
                {
                    m_NewSpeedSource.Stop();   //强行设置为停止声音
                }
                m_NewSpeedSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NewSpeedAudio);
            }
        }
    }
}
