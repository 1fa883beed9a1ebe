/*
 * Shows the VIP quest's remaining time, rebuilt every frame from QuestInfo_LeftTime_VIP. When the
 * time reads "00:00:00", it clears the VIP quest fields and asks QuestMgr to rebuild the quests. A
 * click opens the VIP quest alert.
 */
using UnityEngine;

public class QuestType_VIP : ViewBase
{
    //显示
    public UILabel TimeToUnLock;

    //读取
    System.TimeSpan ts;
    float progressNow;
    float speed;
    bool CanClick;
    string lastTime = "00:00:00";

    void Start()
    {
        InitQusetData();
    }

    void InitQusetData()
    {
        CanClick = true;
    }

    //获取时间
    void InitTime()
    {
        ts = new System.TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP.ToString()));
    }

    void Update()
    {
        if (CanClick)
        {
            InitTime();

            // Hours are not wrapped into days. For example, 3661 seconds shows "01:01:01".
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            TimeToUnLock.text = lastTime;

            if (lastTime == "00:00:00")
            {
                QuestEnd();
            }
        }
    }

    void QuestEnd()
    {
        // Clearing the flag stops the Update block, so QuestEnd runs only once.
        CanClick = false;

        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_VIP = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_VIP = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP = 0;

        if (GameObject.Find("QuestMgr"))
        {
            GameObject.Find("QuestMgr").GetComponent<QuestMgr>().InitQuest();
        }
    }

    void OnClickPlay()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestAlert_VIP, string.Empty, null, string.Empty, false);
    }
}
