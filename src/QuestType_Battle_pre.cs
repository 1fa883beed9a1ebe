/*
 * Shows the battle quest's countdown and opens one of two alerts on tap. Start shows Main and
 * enables the timer, and Update rewrites TimeToUnLock from the stored battle seconds each frame.
 * At 00:00:00, QuestEnd clears the battle fields, including team data, and calls
 * QuestMgr.InitQuest.
 */
using UnityEngine;
using System;

public class QuestType_Battle_pre : ViewBase, EventHandler
{
    public GameObject Main;
    public UILabel TimeToUnLock;
    private TimeSpan ts;
    private string lastTime = "00:00:00";
    private float progressNow;
    private bool CanClick;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.Quest_2InfoOver, this);
        InitQusetData();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
    }
    private void InitQusetData()
    {
        // There is no target check here, so the tile shows as soon as it starts.
        Main.SetActive(true);      
        CanClick = true;
    }
    private void InitTime()
    {
        // For example, 3725 stored seconds displays as 01:02:05.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle.ToString()));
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
            // QuestEnd clears CanClick, so the end runs once and the label keeps 00:00:00.
            if (lastTime == "00:00:00")
            {
                QuestEnd();
            }           
        }  
    }
    /// <summary>
    /// The status and team go back to null, which OnClickIcon reads as no team yet. Both team
    /// totals and the bonus are zeroed.
    /// </summary>
    private void QuestEnd()
    {
        CanClick = false;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle = 0;
        //当前组队状态
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_Battle =null;
        //组队小队
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle=null;
        //A小队总和
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle=0;
        //B小队总和
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle = 0;      
        //Bonus奖励
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle = 0;
        if (GameObject.Find("QuestMgr"))
        {
            GameObject.Find("QuestMgr").GetComponent<QuestMgr>().InitQuest();
        }
    }
    private void OnClickIcon()
    {
        // A null status opens QuestAlert1_Battle; any other value opens QuestAlert2_Battle.
        if(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_Battle ==null)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestAlert1_Battle, string.Empty, null, string.Empty, false);
        }
        else
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestAlert2_Battle, string.Empty, null, string.Empty, false);
        }
      
    }

    void OnDestroy()
    {
        // Stops events from reaching this view after it is destroyed.
        UnregisterObjEvent(this);
    }
}
