/*
 * Drives a double-experience activity banner from the activity record loaded in Start and reloaded
 * on the ActiveOk event. Update hides everything each frame while there is no record or its
 * CountTime is not positive. Otherwise it redraws the countdown once per second and periodically
 * checks that the banner image resource exists before calling SetInfoOn. SetInfoOn alternates the
 * title and countdown labels every few seconds and picks the x2 or x3 effects from the configured
 * multiplier. Clicking opens the activity info alert.
 */
using UnityEngine;
using System;

public class ExpDouble_pre : ViewBase, EventHandler
{
    public GameObject X2MainEff;
    public GameObject X3MainEff;
    public GameObject X2Eff;
    public GameObject X3Eff;

    public UILabel CollDown2;
    public UILabel CollDown3;

    private float m_checkPicTime = 7.0f;
    /// <summary>
    /// Starts one second short of m_checkPicTime, so the first image check runs about one second
    /// after the banner appears rather than seven.
    /// </summary>
    private float m_checkPicTimeGo = 6.0f;

    private string m_BackImg = string.Empty;

    public UILabel Title;

    public UILabel CoolDown;

    private SettingDB.ActivityInfo m_LimitInfo;

    private float m_Refresh;

    /// <summary>
    /// Seconds between swaps of the title and countdown labels.
    /// </summary>
    private float m_ChangeTime = 3.0f;
    /// <summary>
    /// Seconds before the one-shot X2Eff/X3Eff burst may play again.
    /// </summary>
    private float m_ChangeTime2 = 120.0f;

    // 已经开始切换
    private bool m_IfStartChange = false;

    // 已经开始切换2
    private bool m_IfStartChange2 = true;

    private float m_ChangeTimeGo = 0.0f;
    private float m_ChangeTimeGo2 = 0.0f;

    // 下方主 框体
    public GameObject Father;

    public GameObject Eff;
    /// <summary>
    /// Lets the burst effect play once: SetInfoOn clears it and Update sets it again after
    /// m_ChangeTime2 seconds.
    /// </summary>
    private bool m_IfEff = true;

    private void Start()
    {
        safeUseDB(); 

        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(1);
    }

    void Update()
    {
        // 特效刷新
        if ( m_IfStartChange2 == true )
        {
            m_ChangeTimeGo2 += Time.deltaTime;

            if ( m_ChangeTimeGo2 > m_ChangeTime2 )
            {
                m_ChangeTimeGo2 = 0;

                if ( m_IfEff == false )
                {
                    m_IfEff = true;
                }
            }
        }

        if ( m_IfStartChange == true )
        {
            m_ChangeTimeGo += Time.deltaTime;

            // Swapping works only because SetInfoOn makes sure one of the two labels is active
            // first.
            if (m_ChangeTimeGo > m_ChangeTime)
            {
                // 重置
                m_ChangeTimeGo = 0;
                // 切换当前内容
                if( Title.gameObject.activeSelf == true )
                {
                    CoolDown.gameObject.SetActive(true);
                    Title.gameObject.SetActive(false);
                }
                else
                {
                    CoolDown.gameObject.SetActive(false);
                    Title.gameObject.SetActive(true);
                }
            }
        }

        m_checkPicTimeGo += Time.deltaTime;

        if ( m_LimitInfo != null )
        {

            // This class only reads CountTime and never changes it, so the labels show whatever
            // value the record currently holds.
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;
                if (m_Refresh >= 1.0f)
                {
                    // Subtracting instead of zeroing keeps the leftover fraction, so redraws
                    // average one per second.
                    m_Refresh -= 1.0f;

                    SetInfoStr();
                }

                if ( m_checkPicTimeGo > m_checkPicTime )
                {
                    m_checkPicTimeGo = 0.0f;

                    // If the resource under this hashed path is not found, the panel stays as it
                    // is and the check repeats after another seven seconds.
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);

                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                    {
                        SetInfoOn();
                    }
                }
            }
            else
            {
               // 没有开启
               SetInfoOff();
            }
        }
        else
        {
            SetInfoOff();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            // Refetches the record, and when the time is positive it shows the panel at once
            // without waiting for the image check.
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(1);

            if (m_LimitInfo != null )
            {
                if (m_LimitInfo.CountTime > 0 )
                {
                    SetInfoOn();
                }
            }
        }
    }

    void SetInfoStr()
    {
        // TimeSpan splits the seconds into days, hours, minutes and seconds. For example, 90061
        // seconds gives 1 day 1:01:01.
        TimeSpan m_time = new TimeSpan(0, 0, m_LimitInfo.CountTime);
        if (m_time.Days > 0)
        {
            // Folds days into the hours field, so 90061 seconds shows as 25:01:01 instead of
            // dropping the day.
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", m_time.Days * 24 + m_time.Hours, m_time.Minutes, m_time.Seconds);
            CollDown2.text = string.Format("{0:00}:{1:00}:{2:00}", m_time.Days * 24 + m_time.Hours, m_time.Minutes, m_time.Seconds);
            CollDown3.text = string.Format("{0:00}:{1:00}:{2:00}", m_time.Days * 24 + m_time.Hours, m_time.Minutes, m_time.Seconds);
        }
        else
        {
            // Under a day, 3725 seconds shows as 01:02:05.
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", m_time.Hours, m_time.Minutes, m_time.Seconds);
            CollDown2.text = string.Format("{0:00}:{1:00}:{2:00}", m_time.Hours, m_time.Minutes, m_time.Seconds);
            CollDown3.text = string.Format("{0:00}:{1:00}:{2:00}", m_time.Hours, m_time.Minutes, m_time.Seconds);
        }
    }

    public void SetInfoOn()
    {
        m_IfStartChange = true;

        // Restarts the swap timer, so after each call the current label stays up for the full
        // three seconds.
        m_ChangeTimeGo = 0.0f;

        Father.SetActive(true);
        Eff.SetActive(true);

        {
            // After SetInfoOff both labels are hidden, so the title is shown to give the swap a
            // starting state.
            if (CoolDown.gameObject.activeSelf == false
            && Title.gameObject.activeSelf == false)
            {
                CoolDown.gameObject.SetActive(false);
                Title.gameObject.SetActive(true);
            }

            float m_Eff = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(1);

            // A multiplier other than 2 or 3 leaves both main effects unchanged.
            if ( m_Eff == 2.0f )
            {
                X2MainEff.SetActive(true);
                X3MainEff.SetActive(false);
            }
            else if (m_Eff == 3.0f)
            {
                X2MainEff.SetActive(false);
                X3MainEff.SetActive(true);
            }

            // Only the first call after re-arming shows the burst; later calls within the
            // 120-second window hide it.
            if (m_IfEff == true)
            {
                m_IfEff = false;

                m_ChangeTimeGo2 = 0.0f;

                if (m_Eff == 2.0f)
                {
                    X2Eff.SetActive(true);
                    X3Eff.SetActive(false);
                }
                else if (m_Eff == 3.0f)
                {
                    X3Eff.SetActive(true);
                    X2Eff.SetActive(false);
                }
                
            }
            else
            {
                X2Eff.SetActive(false);
                X3Eff.SetActive(false);
            }
        }
    }

    public void SetInfoOnBox()
    {

    }

    /// <summary>
    /// Update calls this every frame while the activity is off, so every object is kept
    /// deactivated.
    /// </summary>
    public void SetInfoOff()
    {
        m_IfStartChange = false;

        Father.SetActive(false);
        Eff.SetActive(false);

        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);
        X2MainEff.SetActive(false);
        X3MainEff.SetActive(false);

        X2Eff.SetActive(false);
        X3Eff.SetActive(false);
    }

    void OnClick()
    {
        // Opens the activity info alert for the record index of activity 1.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(1), null, string.Empty, false);
    }
}
