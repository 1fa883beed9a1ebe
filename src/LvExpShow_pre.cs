/*
 * Shows the player's level and an experience bar, animates the bar when experience grows, and
 * opens a level-ranking panel on click. Start registers for player, spin, result and related
 * events. showInfo then sets the label and either starts a fill animation, run by Update, that
 * takes about one second, or snaps the bar when experience did not rise. A click asks the settings
 * data for the player's log, and the SelfLog event then spawns the ranking panel from
 * CountLevelPre. OnClickClose removes the panel and allows clicks again, and a few flags track a
 * history panel's open and close steps.
 */
using UnityEngine;

public class LvExpShow_pre : ViewBase, EventHandler
{
    public bool IfScence = true;
    public UILabel LvNum;
    public UISlider ExpSlider;
    public GameObject ExpAddEff;
    public GameObject CountLevelPre;

    private GameObject m_CountLevelObj;


    /// <summary>
    /// Last stored fill ratio of current to needed experience; showInfo only ever lowers it, and
    /// Start seeds it without clamping.
    /// </summary>
    private float m_UpLevelPercent = 0;

    /// <summary>
    /// Latest fill ratio, capped at 1 when current experience exceeds the amount needed.
    /// </summary>
    private float m_NeedUpInfo;

    private bool m_CountShow;

    private bool m_AnimPlayValue = false;       // 动画是否开始

    /// <summary>
    /// Experience value the bar currently draws. It starts at 0, so the first showInfo animates up
    /// from empty whenever there is any experience.
    /// </summary>
    private double m_nowExp;

    /// <summary>
    /// Experience per second for the fill, set to the whole remaining gap so the fill takes about
    /// one second.
    /// </summary>
    private double m_Speed;

    private bool m_IfShowHistory = false;
    private bool m_IfHistoryCloseCall = false;      // 当前是否要关闭
    private bool m_CloseAfterHistory = false;

    bool m_IfDelete = false;
    float m_DeleteGo = 0;
    float m_DeletaTime = 4.0f;
    bool HasClick = false;
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.PlayerInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.SelfLog, this);

        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.PropCoinDiamEff, this);
        RegisterEventHandle(EM_GAMEEVENT.VipInfoOk, this);

        // If V_NowNeedExpNum is 0, this float division gives infinity or NaN rather than throwing.
        m_UpLevelPercent = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;

        showInfo();

    }

    void Update()
    {

        if (m_AnimPlayValue)
        {
            // Example: with 400 shown and 1000 current, m_Speed is 600, so after 0.5 s the bar
            // reads 700; it reaches 1000 near the 1 s mark, where it is clamped and the animation
            // stops.
            m_nowExp += m_Speed * Time.deltaTime;
            if (m_nowExp >= m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum)
            {
                m_nowExp = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum;
                m_AnimPlayValue = false;
            }
            // The slider is written every frame while animating, so this overrides any direct
            // slider value that showInfo sets.
            ExpSlider.sliderValue = (float)m_nowExp / m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
        }

    }

    #region HandleEventMsg(event处理)

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.SelfLog)
        {
            // SelfLog arrives after OnClick has requested the log, so the panel is built from that
            // fresh data.
            InstantiateCountLevel();
        }

        if (EventId == EM_GAMEEVENT.PlayerInfoChange)
        {
            showInfo();
        }

        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // When free spins remain or V_FirstEndFreeSpin is set and novice tips are on, the
            // ratio is refreshed only if V_NewFreeSpin is one more than V_FreeSpinNum (e.g. 10 and
            // 9) or a free spin was selected; otherwise this handler returns without changes.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin == (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1) || m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin)
                    {
                        m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
                        if (m_NeedUpInfo > 1)
                        {
                            m_NeedUpInfo = 1;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
                    if (m_NeedUpInfo > 1)
                    {
                        m_NeedUpInfo = 1;
                    }
                }
            }
            else
            {
                m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
                if (m_NeedUpInfo > 1)
                {
                    m_NeedUpInfo = 1;
                }
            }

        }
    }

    #endregion

    #region CloseExpAddEff(查看Eff)

    void CloseExpAddEff()
    {
        if (ExpAddEff != null)
        {
            ExpAddEff.SetActive(false);
        }
    }

    #endregion

    #region showInfo(显示数据)

    void showInfo()
    {
        LvNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();

        // Rising experience animates the bar; equal or lower experience snaps it straight to the
        // new value.
        if (m_nowExp < m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum)
        {
            m_Speed = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum - m_nowExp;
            m_AnimPlayValue = true;
            if (ExpAddEff != null)
            {
                ExpAddEff.SetActive(true);
                // The gain effect is hidden again 1.5 seconds later by CloseExpAddEff.
                Invoke("CloseExpAddEff", 1.5f);
            }
        }
        else
        {
            m_nowExp = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum;
            ExpSlider.sliderValue = (float)m_nowExp / m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
        }



        m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
        if (m_NeedUpInfo > 1)
        {
            m_NeedUpInfo = 1;
        }
        // A higher ratio returns here, leaving the bar to the animation; an equal or lower ratio
        // is stored and written straight to the slider.
        if (m_NeedUpInfo > m_UpLevelPercent)
        {
            return;
        }

        m_UpLevelPercent = m_NeedUpInfo;

        if (IfScence)
        {
            ExpSlider.sliderValue = m_UpLevelPercent;
        }
        else
        {
            ExpSlider.sliderValue = m_UpLevelPercent;
        }
    }

    #endregion

    #region InstantiateCountLevel(生成CountLevel)

    void InstantiateCountLevel()
    {
        SettingDB.WinsLog temLevel = m_ControlMgr.m_DBMgr.m_SettingDB.V_SelfLog;
        // Any panel still open is destroyed first, so at most one CountLevel child exists at a
        // time.
        if (m_CountLevelObj)
        {
            Destroy(m_CountLevelObj.gameObject);
        }
        m_CountLevelObj = Instantiate(CountLevelPre) as GameObject;
        m_CountLevelObj.name = "CountLevel";

        m_CountLevelObj.transform.parent = this.transform;
        m_CountLevelObj.transform.localScale = new Vector3(1, 1, 1);
        if (IfScence)
        {
            // The panel sits just below the bar in scene mode and far to the left otherwise.
            m_CountLevelObj.transform.localPosition = new Vector3(20, -50, -130);
        }
        else
        {
            m_CountLevelObj.transform.localPosition = new Vector3(-490, 24, -130);
        }
        CountLevel_pre pre = m_CountLevelObj.GetComponent<CountLevel_pre>();


        if (pre != null)
        {
            // The log's own level, the neighbouring levels and names, and the next-level
            // experience, bonus and bet all feed the panel.
            pre.InitCountLevel(temLevel.MyLevel, temLevel.LeftLevel, temLevel.RightLevel, temLevel.LeftName, temLevel.RightName, temLevel.NextLevelExp, temLevel.NextLevelBonus, temLevel.NextLevelBet, false);
        }
    }

    #endregion


    #region CountInfoMoveEnd(伸缩结束)

    void CountInfoMoveEnd()
    {

    }

    #endregion

    #region OnClick(搜索)

    void OnClick()
    {
        // HasClick blocks repeat requests until OnClickClose clears it, so rapid clicks send a
        // single F_GetSelfLog.
        if (HasClick)
        {
            return;
        }
        else
        {
            HasClick = true;
        }
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetSelfLog();
    }

    #endregion

    #region OnClickClose(点击关闭搜索)

    void OnClickClose()
    {
        if (m_CountLevelObj)
        {
            Destroy(m_CountLevelObj.gameObject);
            m_CountLevelObj = null;
        }
        HasClick = false;
    }

    #endregion

    #region ShowCountNum(调用显示弹板)

    void ShowCountNum()
    {

    }

    #endregion

    #region OnClickHistory(点击查看历史)

    void OnClickHistory()
    {
        // A second click while the history is shown only requests a close; the visible flag clears
        // when OnHistoryEnd runs.
        if (m_IfShowHistory)
        {
            OnClickHistoryEnd();
        }
        else
        {
            m_IfShowHistory = true;
            m_IfHistoryCloseCall = false;
        }
    }

    #endregion

    #region OnClickHistoryEnd(点击关闭历史)

    void OnClickHistoryEnd()
    {
        m_IfHistoryCloseCall = true;
    }

    #endregion


    #region OnHistoryEnd(历史隐藏动画结束)

    void OnHistoryEnd()
    {
        // Only a pending close request hides the history; an end without one leaves the flags
        // unchanged.
        if (m_IfHistoryCloseCall)
        {
            m_IfHistoryCloseCall = false;
            m_IfShowHistory = false;
            if (m_CloseAfterHistory)
            {
                m_CloseAfterHistory = false;
            }
        }
        else
        {

        }
    }

    #endregion

}
