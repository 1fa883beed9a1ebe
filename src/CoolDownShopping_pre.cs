/*
 * Shows a limited-time purchase badge driven by the activity record from SettingDB.F_GetDouble(3),
 * which is reloaded on ActiveOk. While CountTime is above zero, Update rewrites the countdown text
 * once per second. Every ten seconds it also turns the badge on if the activity image, named by
 * the MD5 hash of its address under "active/", exists in the resources. Otherwise it hides
 * everything. Once the badge is on, the title and countdown labels take turns, swapping every
 * m_ChangeTime seconds, and a click opens the activity alert.
 */
using UnityEngine;
using System;
public class CoolDownShopping_pre : ViewBase, EventHandler
{
    public UILabel Title;
    public UILabel CoolDown;
    public GameObject CollDownBg;
    public BoxCollider CollBox;

    private bool m_IfStartChange = false;
    float m_ChangeTimeGo = 0;
    SettingDB.ActivityInfo m_LimitInfo;
    float m_Refresh = 0;

    float m_ChangeTime = 3;
    /// <summary>
    /// Starting at the ten-second limit lets the first Update run the image check at once.
    /// </summary>
    float m_checkPicTimeGo = 10;
    float m_checkPicTime = 10;
    string m_BackImg = string.Empty;
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(3);
    }
    void Update()
    {
        if (m_IfStartChange)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo > m_ChangeTime)
            {
                m_ChangeTimeGo = 0;
                if (Title.gameObject.activeSelf)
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
        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;
                if (m_Refresh >= 1)
                {
                    m_Refresh--;
                    SetInfoStr();
                }
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd) ;

                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg) == true)
                    {
                        SetInfoOn();
                    }
                }
            }
            else
            {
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(3);
        }
    }
    void SetInfoStr()
    {
        // The seconds are normalised into days, hours, minutes and seconds, and days are folded
        // back into the hours field. So 90061 seconds (1 day and 1:01:01) shows as "25:01:01".
        TimeSpan timespan = new TimeSpan(0, 0, m_LimitInfo.CountTime);
        if (timespan.Days > 0)
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", timespan.Days * 24 + timespan.Hours, timespan.Minutes, timespan.Seconds);
        }
        else
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", timespan.Hours, timespan.Minutes, timespan.Seconds);
        }
    }

    public void SetInfoOn()
    {
        m_IfStartChange = true;
        // Update calls SetInfoOn again on every ten-second check, so this restarts the swap timer
        // each time.
        m_ChangeTimeGo = 0;
        CollDownBg.SetActive(true);
        // When the badge is first shown neither label is active, so the title comes first. After
        // that, the running alternation is left as it is.
        if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
        {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }
        CollBox.enabled = true;
    }

    public void SetInfoOff()
    {
        m_IfStartChange = false;
        CollDownBg.SetActive(false);
        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);
        CollBox.enabled = false;
    }

    void OnClickColl()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, "TimePurchase", null);
    }
}
