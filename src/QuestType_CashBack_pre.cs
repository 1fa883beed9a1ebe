/*
 * Shows the cash-back quest's countdown and opens its alert on tap. Update redraws the hh:mm:ss
 * label each frame from the stored seconds. At zero, QuestEnd clears the cash-back id, resource
 * and time and calls QuestMgr.InitQuest.
 */
using UnityEngine;
using System;

/// <summary>
/// Registers no event handler, so only Update refreshes this view.
/// </summary>
public class QuestType_CashBack_pre : ViewBase
{
    public UILabel TimeToUnLock;

    private TimeSpan ts;
    private string lastTime = "00:00:00";
    private float progressNow;
    private bool CanClick;
    private float speed;

    void Start()
    {      
        InitQusetData();
    }
 
    private void InitQusetData()
    {           
        CanClick = true;
    }
    private void InitTime()
    {
        // For example, 59 stored seconds shows 00:00:59, and 0 seconds ends the quest on that
        // frame.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack.ToString()));
    }

    void Update()
    {      
        if (CanClick)
        {
            InitTime();

            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') +
               ":" +
                ts.Minutes.ToString().PadLeft(2, '0') +
                 ":" +
               ts.Seconds.ToString().PadLeft(2, '0');
            TimeToUnLock.text = lastTime;
            if (lastTime == "00:00:00")
            {
                QuestEnd();
            }           
        }      
    }
    /// <summary>
    /// Once CanClick is false, Update stops, so the label keeps its 00:00:00 text.
    /// </summary>
    private void QuestEnd()
    {
        CanClick = false;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_CashBack = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_CashBack = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack = 0;
        if (GameObject.Find("QuestMgr"))
        {
            GameObject.Find("QuestMgr").GetComponent<QuestMgr>().InitQuest();
        }
    }
    void OnClickPlay()
    {
        // A tap only opens the cash-back alert and changes no quest data.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestAlert_CashBack, string.Empty, null, string.Empty, false);
    }
}
