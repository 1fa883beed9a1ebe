/*
 * Shows the MathUpWin quest's bonus total and countdown from the level database.
 * Quest_MathUpWinInfoOver events refresh only the bonus label. Update redraws the countdown each
 * frame and ends the quest at zero, and while the status is "1" it slides the frame in after 40
 * idle seconds. A tap with status "0" opens the quest alert, and status "1" plays the frame.
 */
using UnityEngine;
using System;

public class QuestType_MathUpWin_pre : ViewBase, EventHandler {
    public GameObject Main;
    public TweenPosition KuangTP;
    public BoxCollider IconBottom;
    public UILabel BonusLabel;
    public UILabel TimeToUnLock;

    private TimeSpan ts;
    private string lastTime = "00:00:00";
    private float m_PassTime;
    private float m_GoTime = 40;
    private bool CanClick;
    private bool Canfill;
    private float speed;
    void Start()
    {      
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.Quest_MathUpWinInfoOver, this);
        InitQusetData();
        
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.Quest_MathUpWinInfoOver)
        {
            // "n0" adds group separators and drops decimals, so 2500000 reads 2,500,000 in a
            // culture that groups with commas.
            BonusLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin.ToString("n0");
        }
    }
 
    private void InitQusetData()
    {
        Main.SetActive(true);
        CanClick = true;
        BonusLabel.text =m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin.ToString("n0");
    }
    private void InitTime()
    {
        // For example, 7322 stored seconds shows 02:02:02.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MathUpWin.ToString()));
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
            m_PassTime += Time.deltaTime;

            // With a status other than "1" the timer keeps growing past 40 and fires on the first
            // frame the status becomes "1".
            if (m_PassTime >= m_GoTime && m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin == "1")
            {
                OnClickIcon();
            }
        }
        else
        {
            m_PassTime = 0;
        }
    }
    private void QuestEnd()
    {
        CanClick = false;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_MathUpWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MathUpWin = string.Empty;
        // The status is set to "1", so a tap after the end takes the frame branch, not the alert.
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin = "1";
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MathUpWin = 0;
        if (GameObject.Find("QuestMgr"))
        {
            GameObject.Find("QuestMgr").GetComponent<QuestMgr>().InitQuest();
        }
    }
    private void OnClickIcon()
    {
        // Statuses other than "0" and "1" leave the tap without effect.
        if(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin == "0")
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestAlert_MathUpWin, string.Empty, null, string.Empty, false);
        }
        else if(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin =="1")
        {
            CancelInvoke("IconPlayEndLate");
            IconBottom.enabled = false;
            m_PassTime = 0;
            KuangTP.Play(true);
        }
       
    }
    private void IconPlayEnd()
    {
        // Returns the frame after 5 s unless another slide cancels it first.
        Invoke("IconPlayEndLate", 5f);
    }
    private void IconPlayEndLate()
    {
        IconBottom.enabled = true;
        KuangTP.Play(false);
    }
    void OnDestroy()
    {
        // Stops events from reaching this view after it is destroyed.
        UnregisterObjEvent(this);
    }
}
