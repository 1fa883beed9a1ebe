/*
 * Drives a limited-time badge for activity 13. Start and each ActiveOk event reload the activity's
 * info and switch the badge on while time remains. Update then swaps title and countdown every 3
 * seconds and refreshes the countdown once per second. Every 10 seconds it also enables the click
 * box once the activity image is cached. When the info is missing or its time has run out, Update
 * hides everything; a click opens the activity info alert.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class WinDouble_pre : ViewBase, EventHandler{
    public GameObject Father;
    public UILabel Title;
    public UILabel CoolDown;
    public BoxCollider CollBox;
    public GameObject Eff;
    
    private SettingDB.ActivityInfo m_LimitInfo = null;
    private float m_Refresh = 0;
    private bool m_IfStartChange = false;
    private float m_ChangeTimeGo = 0;
    /// <summary>
    /// This starts equal to the 10-second period, so the first image check happens on the first
    /// frame.
    /// </summary>
    private float m_checkPicTimeGo = 10;
    private float m_checkPicTime = 10;
    private string m_BackImg = string.Empty;
    private float m_ChangeTime = 3;

    private void Start() {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(13);
        if (m_LimitInfo != null && m_LimitInfo.CountTime > 0) {
            SetInfoOn();
        }
    }

    private void Update() {
        if (m_IfStartChange == true) {
            m_ChangeTimeGo += Time.deltaTime;
            // Each time more than 3 seconds pass, the title and the countdown swap places.
            if (m_ChangeTimeGo > m_ChangeTime) {
                m_ChangeTimeGo = 0;
                if (Title.gameObject.activeSelf == true) {
                    CoolDown.gameObject.SetActive(true);
                    Title.gameObject.SetActive(false);
                }
                else {
                    CoolDown.gameObject.SetActive(false);
                    Title.gameObject.SetActive(true);
                }
            }
        }

        m_checkPicTimeGo += Time.deltaTime;

        if (m_LimitInfo != null) {
            if (m_LimitInfo.CountTime > 0) {
                m_Refresh += Time.deltaTime;
                if (m_Refresh >= 1) {
                    // Subtracting one second instead of zeroing keeps the leftover fraction, so
                    // the refresh does not drift.
                    m_Refresh--;
                    SetInfoStr();
                }

                if (m_checkPicTimeGo > m_checkPicTime) {
                    m_checkPicTimeGo = 0;

                    // Only the presence of the cached file is checked; once enabled, the box stays
                    // enabled until SetInfoOff.
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);

                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg)) {
                        SetInfoOnBox();
                    }
                }
            }
            else {
                // SetInfoOff runs every frame in this state, so the badge stays hidden until
                // SetInfoOn is called again.
                SetInfoOff();
            }
        }
        else {
            SetInfoOff();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(13);
            if (m_LimitInfo != null)
            {
                if (m_LimitInfo.CountTime > 0)
                {
                    SetInfoOn();
                }
            }
        }
    }

    private void SetInfoStr() {
        // CountTime is in seconds, and days fold into hours. For example, 90061 s is 1 day 1 h 1
        // min 1 s and shows as 25:01:01.
        TimeSpan TS = new TimeSpan(0, 0, m_LimitInfo.CountTime);
        if (TS.Days > 0) {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", TS.Days * 24 + TS.Hours, TS.Minutes, TS.Seconds);
        }
        else {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", TS.Hours, TS.Minutes, TS.Seconds);
        }
    }

    public void SetInfoOn() {
        m_IfStartChange = true;
        m_ChangeTimeGo = 0;

        Father.SetActive(true);
        Eff.SetActive(true);

        // The title is shown only when both labels are hidden, so a toggle already running is not
        // disturbed.
        if (CoolDown.gameObject.activeSelf == false && Title.gameObject.activeSelf == false) {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }  
    }

    public void SetInfoOnBox() {
        CollBox.enabled = true;
    }

    public void SetInfoOff() {
        m_IfStartChange = false;

        Father.SetActive(false);
        Eff.SetActive(false);

        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);

        CollBox.enabled = false;
    }

    private void OnClick() {
        // The info box gets the activity's index from F_GetDoubleIndex(13) and no callback target.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(13), null, string.Empty, false);
    }
}
