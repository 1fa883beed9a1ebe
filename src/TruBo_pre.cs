/*
 * Shows a limited-time activity badge whose info comes from F_GetDouble(8), read on Start and
 * again on each ActiveOk event. Each frame, Update hides the badge when the info is null or its
 * CountTime is not positive. Otherwise it re-renders the countdown once a second and, every
 * m_checkPicTime seconds, shows the badge only if the activity image is found in resources. While
 * shown, the title and countdown labels take turns every m_ChangeTime seconds, and a click opens
 * the activity info alert.
 */
using UnityEngine;

public class TruBo_pre : ViewBase, EventHandler
{
    public GameObject Father;
    public UILabel Title;
    public UILabel CoolDown;
    public BoxCollider CollBox;
    public GameObject Eff;
    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh = 0;
    private bool m_IfStartChange = false;
    private float m_ChangeTimeGo = 0;
    /// <summary>
    /// Starts equal to m_checkPicTime, so the strict &gt; check passes on the first frame with a
    /// nonzero delta and the image check runs at once.
    /// </summary>
    private float m_checkPicTimeGo = 10; 
    private float m_checkPicTime = 10; 
    private string m_BackImg = string.Empty;
    //变换间隔
    private float m_ChangeTime = 3;
    // Use this for initialization
    void Start()
    {
        safeUseDB(); 
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(8);
    }

    // Update is called once per frame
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
            if (m_LimitInfo.CountTime > 0 )
            {
                m_Refresh += Time.deltaTime;
                if(m_Refresh>=1)
                {
                    // Subtracting 1 instead of zeroing keeps the overshoot, so 1.02 leaves 0.02
                    // and the label stays on a steady one-second beat.
                    m_Refresh-=1;
                    SetInfoStr();
                }
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    // The local path is built from an MD5 hash of ActiveImgAdd, and the badge is
                    // turned on only once that file exists.
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);

                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(8);
        }
    }
    void SetInfoStr()
    {
        // CountTime is passed as seconds and normalized: 3800 gives 01:03:20, while 93600 is 1 day
        // 2 hours and shows as 26:00:00 because days are folded into hours.
        System.TimeSpan diff = new System.TimeSpan(0, 0, m_LimitInfo.CountTime);
        //剩1:03:20
        if (diff.Days > 0)
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", diff.Days * 24 + diff.Hours, diff.Minutes, diff.Seconds);
        }
        else
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", diff.Hours, diff.Minutes, diff.Seconds);
        }
    }
    public void SetInfoOn()
    {
        m_IfStartChange = true;
        m_ChangeTimeGo = 0;
        Father.SetActive(true);
        Eff.SetActive(true);
        // After SetInfoOff both labels are hidden, so the title comes back first; otherwise the
        // current alternation is kept.
        if(!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
        {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }
        CollBox.enabled = true;
    }
    public void SetInfoOff()
    {
        m_IfStartChange = false;
        Father.SetActive(false);
        Eff.SetActive(false);
        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);
        CollBox.enabled = false;
    }
    void OnClick()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(8), null, string.Empty, false);
    }
}
