/*
 * Shows the Father object and its effect while the activity record from SettingDB.F_GetDouble(6)
 * has CountTime above zero and its image exists in the resources. The image is looked up every ten
 * seconds by the MD5 hash of its address under "active/". Otherwise both objects are hidden on
 * each frame. ActiveOk events reload the record.
 */
using UnityEngine;

public class DoubleVip_pre : ViewBase,EventHandler
{
    public GameObject Father;
    public GameObject Eff;

    SettingDB.ActivityInfo m_LimitInfo;
    float m_Refresh = 0;
    /// <summary>
    /// Starts at the limit so the image check runs on the first Update rather than ten seconds
    /// later.
    /// </summary>
    float m_checkPicTimeGo = 10;
    float m_checkPicTime = 10;
    string m_BackImg = string.Empty;
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(6);
    }

    void Update()
    {
        m_checkPicTimeGo += Time.deltaTime;
        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;
                if (m_Refresh >= 1)
                {
                    m_Refresh--;
                }
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);

                    // The path is rebuilt from the current record on each check, so a record
                    // replaced by ActiveOk is picked up.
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(6);
        }
    }

    public void SetInfoOn()
    {
        Father.SetActive(true);
        Eff.SetActive(true);
    }

    public void SetInfoOff()
    {
        Father.SetActive(false);
        Eff.SetActive(false);
    }

}
