/*
 * When no race is running, chooses at Start between the logged-in and not-logged-in child panels
 * using LvDB's Facebook login flag, and offers a Facebook login button. Update's counter wraps
 * every 15 s but triggers nothing.
 */
using UnityEngine;

public class RaceNoRacePanel_pre : ViewBase
{
    public GameObject IsLoginPanel;
    public GameObject NotLoginPanel;

    float m_Refresh;
    int m_RefreshRank;
    int m_IntervalRank = 15;

    void Start()
    {
        safeUseDB();
        CheckRaceShowInfo();
    }

    void Update()
    {
        m_Refresh += Time.deltaTime;
        if (m_Refresh >= 1)
        {
            m_Refresh -= 1;
            m_RefreshRank++;
          
            if (m_RefreshRank >= m_IntervalRank)
            {
                m_RefreshRank = 0;
            }
        }
    }

    void CheckRaceShowInfo()
    {
        // Checked only once in Start, so a later login does not switch the panels here.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            IsLoginPanel.SetActive(true);
            NotLoginPanel.SetActive(false);
        }
        else
        {
            IsLoginPanel.SetActive(false);
            NotLoginPanel.SetActive(true);
        }
    }

    void OnClickFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }
}
