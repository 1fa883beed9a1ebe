/*
 * Drives a timed bar with a countdown, a progress slider and a title chosen by type, all read from
 * slotsDB. InitScr registers for slotsResultOk, CanSpin and TimeBar, loads the textures and then
 * shows or hides the bar by free-spin state through SetTimeBarOnOff. The countdown runs in Update
 * once a spin result or a TimeBar "1" event starts it, lowering V_TimeBarTime each whole second
 * and redrawing the label. CheckLoading turns V_TimeBarGo / V_TimeBarAll into a slider target that
 * Update reaches over two seconds, and TimeBar "2" stops and clears the bar.
 */
using System;
using UnityEngine;

public class TimeBar_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Index 0 is the pair in use, one shown when time remains and the other when not; InitBG
    /// copies index 1 over it for JungleRaiders.
    /// </summary>
    public GameObject[] TimeTrue;
    public GameObject[] TimeFalse;
    public GameObject MainObj;

    public UISprite TimeBarBg;
    public UISprite TimeBarLoad;
    public UILabel TimeBarTimeLab, TimeBarTypeLab1, TimeBarTypeLab2, TimeBarTypeLab3;
    public UISlider DiamondSlide;

    public GameObject TimeBarType1, TimeBarType2, TimeBarType3;
    public UISprite TimeBarTypeSpr3;
    public TweenPosition TweenPositionAnim;
    public UIAtlas[] slotsAtlas;
    /// <summary>
    /// While true, Update gathers m_PassTime into whole seconds and lowers V_TimeBarTime.
    /// </summary>
    bool m_StartPassTime;
    float m_PassTime;
    GameObject m_Father;

    //Jackpot展示
    float m_JackPotValue4;
    /// <summary>
    /// Slider animation: m_JackPotValue4 is the value shown, m_JackPotValue4All the 0 to 1 target,
    /// and the speed covers the gap in m_StartJackPotTime4 seconds.
    /// </summary>
    float m_JackPotValue4All;
    float m_JackPotValueSpeed4;
    float m_StartJackPotTime4 = 2.0f;
    bool m_IfStartJackPot4 = false;
    float m_StartJackPotGo4;

    SlotsAndRewardMgr slotsAndRewardMgr;
    void Start()
    {
        // Finds the manager by its scene object name.
        slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
    }

    public void InitScr(GameObject father)
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.TimeBar, this);

        InitBG();

        // m_Father is set after InitBG, which reaches SetTimeBarOnOff, CheckTitle and
        // CheckLoading; none of them reads it.
        m_Father = father;
    }

    void Update()
    {
        if (m_StartPassTime)
        {
            m_PassTime += Time.deltaTime;
            // Subtracting 1 rather than zeroing keeps the remainder, e.g. 1.02 leaves 0.02, so
            // whole seconds keep pace with real time. ReflushTime shows the no-time state once the
            // value reaches 0 or below.
            if (m_PassTime >= 1.0f)
            {
                m_PassTime -= 1.0f;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime--;

                ReflushTime();
            }
        }

        if (m_IfStartJackPot4)
        {
            m_StartJackPotGo4 += Time.deltaTime;
            // Linear approach to the target, e.g. 0.25 to 0.75 moves 0.25 per second; at the
            // two-second mark the value is set exactly to the target.
            m_JackPotValue4 += (Time.deltaTime * m_JackPotValueSpeed4);
            if (m_StartJackPotGo4 >= m_StartJackPotTime4)
            {
                m_JackPotValue4 = m_JackPotValue4All;

                m_IfStartJackPot4 = false;
                m_StartJackPotGo4 = 0f;
            }

            DiamondSlide.sliderValue = m_JackPotValue4;
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // Three cases: an active but hidden bar is shown, started and announced to m_Father
            // through TimeBarStart; a bar already showing restarts its second count; an inactive
            // bar is switched back on only when V_FirstEndFreeSpin is set.
            if (this.gameObject.activeSelf == true)
            {
                if (MainObj.activeSelf == false)
                {
                    MainObj.SetActive(true);
                    CheckTitle();
                    CheckLoading();
                    m_StartPassTime = true;
                    m_PassTime = 0;
                    ReflushTime();
                    // DontRequireReceiver keeps SendMessage from raising an error when m_Father
                    // has no TimeBarStart method.
                    m_Father.SendMessage("TimeBarStart", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_StartPassTime = true;
                    // A full slider is reset to 0; this branch does not call CheckLoading, the
                    // CanSpin handler does.
                    if (DiamondSlide.sliderValue == 1)
                        DiamondSlide.sliderValue = 0;
                    CheckTitle();
                    ReflushTime();
                    m_PassTime = 0;
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
            {
                // This path turns the object on and starts the countdown but leaves MainObj, the
                // title and the slider as they were.
                this.gameObject.SetActive(true);
                m_StartPassTime = true;
                m_PassTime = 0;
                ReflushTime();
            }
        }
        else if (EventId == EM_GAMEEVENT.CanSpin)
        {
            if (this.gameObject.activeSelf)
            {
                CheckLoading();
            }
        }
        else if (EventId == EM_GAMEEVENT.TimeBar)
        {
            // Parameter1 selects the action: "0" refreshes the slider, "1" shows and starts the
            // bar, "2" stops it and clears its progress.
            if (Parameter1 == "0")
            {
                if (this.gameObject.activeSelf)
                {
                    CheckLoading();
                }
            }
            else if (Parameter1 == "1")
            {
                // The server's bar is taken even when SetTimeBarOnOff already shows MainObj, as it does on entering.
                if (this.gameObject.activeSelf)
                {
                    MainObj.SetActive(true);

                    CheckTitle();
                    CheckLoading();
                    m_StartPassTime = true;
                    m_PassTime = 0;
                    ReflushTime();
                    m_Father.SendMessage("TimeBarStart", SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (Parameter1 == "2")
            {
                if (this.gameObject.activeSelf)
                {
                    m_StartPassTime = false;
                    TimeTrue[0].SetActive(false);
                    TimeFalse[0].SetActive(true);
                    // Also zeroes V_TimeBarGo in slotsDB, so a later CheckLoading computes a
                    // target of 0.
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarGo = 0;
                    DiamondSlide.sliderValue = 0;
                    TimeBarTimeLab.text = "";
                    TimeBarType1.SetActive(false);
                    TimeBarType2.SetActive(false);
                    TimeBarType3.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 开启时间广告条
    /// </summary>
    public void SetTimeBarOnOff(bool result)
    {
        // Looks the manager up again so the call works even if Start has not run yet, as when
        // InitBG calls it during InitScr.
        slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
        if (result == false)//关闭
        {
            // Off hides the whole object, sets minify to "max", plays the tween backwards and
            // stops the countdown.
            this.gameObject.SetActive(false);
            slotsAndRewardMgr.minify = "max";
            MainObj.SetActive(false);
            TweenPositionAnim.Play(false);
            m_StartPassTime = false;
        }
        else
        {
            // On shows the bar, sets minify to "min" and refreshes title and slider, but does not
            // start the countdown; slotsResultOk or TimeBar "1" does that.
            this.gameObject.SetActive(true);
            slotsAndRewardMgr.minify = "min";
            MainObj.SetActive(true);
            TweenPositionAnim.Play(true);
            CheckTitle();
            CheckLoading();
        }
    }

    /// <summary>
    /// 检测时间广告条数值变化
    /// </summary>
    void CheckLoading()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll == 0)//增加一个判断，如果TimeBarAll为0，则直接返回，避免除以0的错误
            return;
        //计算钻石显示比例
        m_JackPotValue4All = (float)(m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarGo) / (float)(m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
        // The ratio is capped at 1: V_TimeBarGo 30 of 40 gives 0.75, and 50 of 40 gives 1.
        if (m_JackPotValue4All > 1) m_JackPotValue4All = 1;

        //计算结束跳上去的速度
        if (m_JackPotValue4 >= m_JackPotValue4All)
        {
            // A target at or below the shown value is taken at once, so the slider only animates
            // upward.
            m_JackPotValue4 = m_JackPotValue4All;
        }
        else
        {
            // Restarts the two-second animation from the current value; e.g. 0.2 to 0.6 gives 0.2
            // per second.
            m_IfStartJackPot4 = true;
            m_StartJackPotGo4 = 0f;
            m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
        }

        // Shows the current value now; Update carries it on to the target.
        DiamondSlide.sliderValue = m_JackPotValue4;
    }

    /// <summary>
    /// 重新设置广告条上的时间
    /// </summary>
    void ReflushTime()
    {
        // Values of 0 or less clear the label and show the TimeFalse state.
        int time = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime;
        if (time > 0)
        {
            // Seconds are shown as hh:mm:ss with the total hours, e.g. 90061 s shows as 25:01:01.
            TimeSpan t = new TimeSpan(0, 0, m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime);
            TimeBarTimeLab.text = string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
            TimeFalse[0].SetActive(false);
            TimeTrue[0].SetActive(true);
        }
        else
        {
            TimeTrue[0].SetActive(false);
            TimeFalse[0].SetActive(true);
            TimeBarTimeLab.text = "";
        }
    }

    /// <summary>
    /// 改变时间条文字
    /// </summary>
    void CheckTitle()
    {
        // Type 0 hides every title; 21 and 22 show titles 1 and 2 with strings 10332 and 10331;
        // any other type shows title 3 with string 10333 and a sprite named after the type number,
        // e.g. type 35 uses sprite "35". Each string is formatted with V_TimeBarAll.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 0)
        {
            TimeBarType1.SetActive(false);
            TimeBarType2.SetActive(false);
            TimeBarType3.SetActive(false);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 21)
        {
            TimeBarType1.SetActive(true);
            TimeBarType2.SetActive(false);
            TimeBarType3.SetActive(false);
            TimeBarTypeLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10332), m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 22)
        {
            TimeBarType1.SetActive(false);
            TimeBarType2.SetActive(true);
            TimeBarType3.SetActive(false);
            TimeBarTypeLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10331), m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
        }
        else
        {
            TimeBarType1.SetActive(false);
            TimeBarType2.SetActive(false);
            TimeBarType3.SetActive(true);
            TimeBarTypeLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10333), m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
            // The sprite's atlas switches to slotsAtlas[2] when V_SlotIcon contains "1"; otherwise
            // it keeps its current atlas.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                TimeBarTypeSpr3.atlas = slotsAtlas[2];
            }
            TimeBarTypeSpr3.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType + "";
        }
    }

    /// <summary>
    /// 时间广告条三部分图片，背景，loading
    /// </summary>
    private void InitBG()
    {
        // Both textures are named after the mission and taken from the TimeBar and TimeBarLoad
        // packs; the sprites are then sized by localScale to 935 by 88 and 770 by 14.
        string ResPackName = "TimeBar";
        string BgResPath = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        //创建背景图
        //TimeBarBg背景
        var TimeBarBgTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(BgResPath, ResPackName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TimeBarBg, ResPackName, TimeBarBgTex, "AllPngWH", string.Empty);
        TimeBarBg.transform.localScale = new Vector3(935, 88, 1);

        //Loading背景
        ResPackName = "TimeBarLoad";
        TimeBarBgTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(BgResPath, ResPackName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TimeBarLoad, ResPackName, TimeBarBgTex, "AllPngWH", string.Empty);
        TimeBarLoad.transform.localScale = new Vector3(770, 14, 1);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "JungleRaiders")
        {
            // Overwrites slot 0 so every later use of TimeTrue[0] and TimeFalse[0] reaches the
            // JungleRaiders variant.
            TimeTrue[0] = TimeTrue[1];
            TimeFalse[0] = TimeFalse[1];
        }
        TimeTrue[0].SetActive(true);
        // With free spins left the bar starts hidden; otherwise it is shown, without a running
        // countdown.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            //只有在消息free状态下，刚开始进入时需要判断，而且这样写，在刚进入时，会触发真正开始时间条的操作
            SetTimeBarOnOff(false);
        }
        else
        {
            SetTimeBarOnOff(true);
        }
    }
}
