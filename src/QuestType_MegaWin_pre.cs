/*
 * Shows the mega-win quest's progress bar, count and remaining time. Start registers for
 * Quest_MegaWinInfoOver and loads the data. Each reload recomputes the target progress and
 * re-enables filling and the timer. Update eases the bar toward the target and rebuilds the time
 * text every frame from the stored seconds. When the time reads zero, QuestEnd clears the quest
 * fields and asks QuestMgr to rebuild the quests.
 */
using UnityEngine;

public class QuestType_MegaWin_pre : ViewBase, EventHandler
{
    public GameObject Main;

    public UISprite QuestSlider;
    public UILabel QuestLabel;
    public UILabel TimeToUnLock;
    float progressNow;
    System.TimeSpan ts;
    bool CanClick;
    bool Canfill;
    float speed;

    string lastTime = "00:00:00";

    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.Quest_MegaWinInfoOver, this);

        InitQusetData();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if(EventId == EM_GAMEEVENT.Quest_MegaWinInfoOver)
        {
            InitQusetData();
        }
    }

    void InitQusetData()
    {
        // A zero target means there is no quest. Returning here leaves the panel as it is and
        // avoids dividing by zero.
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_MegaWin == 0)
        {
            return;
        }

        Main.SetActive(true);

        progressNow = (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_MegaWin * 1.0f) / (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_MegaWin * 1.0f);
        // The step size is fixed here from this frame's delta and is not recomputed later. For
        // example, a gap of 0.5 at 0.02 s per frame gives 0.005 per frame.
        speed = (Time.deltaTime / 2) * (progressNow - QuestSlider.fillAmount);

        // The clamp comes after speed is set. A result of 6/5 fills the bar fully, while the label
        // still reads "6/5".
        if (progressNow >= 1)
        {
            progressNow = 1;
        }

        QuestLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_MegaWin + "/" + m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_MegaWin;

        Canfill = true;
        CanClick = true;
    }

    //获取时间
    void InitTime()
    {
        // The field passes through ToString and int.Parse to become whole seconds. It is reread
        // every frame, so the display follows whatever updates that field.
        ts = new System.TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin.ToString()));
    }

    void Update()
    {
        if (Canfill)
        {
            // Once the bar is within 0.01 of the target, it snaps to the target and filling stops.
            if (progressNow > QuestSlider.fillAmount + 0.01f)
            {
                QuestSlider.fillAmount = QuestSlider.fillAmount + speed;
            }
            else
            {
                QuestSlider.fillAmount = progressNow;
                Canfill = false;
            }
        }


        if (CanClick)
        {
            InitTime();

            // TotalHours keeps whole days counted as hours. For example, 90061 seconds shows
            // "25:01:01".
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            TimeToUnLock.text = lastTime;

            // The quest ends when the text reads zero, which also covers any value under one
            // second.
            if (lastTime == "00:00:00")
            {
                QuestEnd();
            }
        }
    }

    void QuestEnd()
    {
        Canfill = false;
        CanClick = false;

        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MegaWin = 0;

        // QuestMgr is rebuilt only if an object with that name exists in the scene.
        if (GameObject.Find("QuestMgr"))
        {
            GameObject.Find("QuestMgr").GetComponent<QuestMgr>().InitQuest();
        }
    }

    void OnClickIcon()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestAlert_MegaWin, string.Empty, null, string.Empty, false);
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
