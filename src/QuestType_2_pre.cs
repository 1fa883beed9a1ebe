/*
 * Shows the slot-2 quest as a finished/target count with two progress bars kept in step.
 * InitQusetData reads progress at start and on each Quest_2InfoOver event, and Update eases the
 * first bar toward that value and copies it to the second. The countdown is re-read every frame;
 * this view writes it to no label, but a zero reading clears the slot-2 fields and calls
 * QuestMgr.InitQuest. After 30 idle seconds OnClickIcon1 slides the frame in, and OnClickIcon2
 * opens the slot-2 quest alert.
 */
using UnityEngine;
using System;

public class QuestType_2_pre : ViewBase, EventHandler
{
    public GameObject Scence, Game;
    public UISprite QuestSlider1,QuestSlider2;
    public UILabel QuestLabel1,QuestLabel2;
    public BoxCollider IconBottom;
    public TweenPosition KuangTP;
    /// <summary>
    /// True when Start finds an object named Camera that carries a ScenceView.
    /// </summary>
    bool IfScence;
    private TimeSpan ts;
    private string lastTime = "00:00:00";
    private float progressNow;
    private float m_PassTime;
    private float m_GoTime=30;
    private bool CanClick;
    private bool Canfill;
    private float speed;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.Quest_2InfoOver, this);
        if(GameObject.Find("Camera")&&GameObject.Find("Camera").GetComponent<ScenceView>())
        {
            IfScence = true;
        }
        InitQusetData();
    }
   public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.Quest_2InfoOver)
        {
            InitQusetData();
        }
    }
    private void InitQusetData()
    {
        // A zero target means no quest, so nothing is shown and neither flag is set.
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_2 == 0)
        {
            return;
        }
        if (IfScence)
        {
            Game.SetActive(true);
        }
        else
        {
            Game.SetActive(true);
        }
        // For example, 3 of 5 gives 0.6 and the label 3/5. 7 of 5 is capped to 1 while the label
        // still reads 7/5, and speed uses the uncapped gap.
        progressNow = (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_2 / (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_2;
        speed = Time.deltaTime / 2 * (progressNow - QuestSlider1.fillAmount);
        if (progressNow >= 1)
        {
            progressNow = 1;
        }
        QuestLabel2.text = QuestLabel1.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_2 + "/" + m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_2;
        Canfill = true;
        CanClick = true;
    }
    private void InitTime()
    {
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2.ToString()));
    }

    void Update()
    {       
        if (Canfill)
        {
            // The fill steps by speed until within 0.01 of the target, then snaps and stops.
            if (progressNow > QuestSlider1.fillAmount + 0.01f)
            {
                QuestSlider1.fillAmount = QuestSlider1.fillAmount + speed;               
            }
            else
            {
                QuestSlider1.fillAmount = progressNow;               
                Canfill = false;
            }
             // The second bar copies the first each frame the fill is animating.
             QuestSlider2.fillAmount = QuestSlider1.fillAmount;
        }
       
        if (CanClick)
        {
            // The remaining seconds come from QuestInfo_LeftTime_2 each frame; reaching 00:00:00
            // ends the quest once, since QuestEnd clears CanClick.
            InitTime();

            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') +
               ":" +
                ts.Minutes.ToString().PadLeft(2, '0') +
                 ":" +
               ts.Seconds.ToString().PadLeft(2, '0');
            if (lastTime == "00:00:00")
            {
                QuestEnd();
            }
            m_PassTime += Time.deltaTime;
           
            // After 30 idle seconds the frame slides in, and OnClickIcon1 restarts the timer.
            if (m_PassTime >=m_GoTime)
            {
                OnClickIcon1();
            }
        }
        else
        {
            m_PassTime = 0;
        }
    }
    /// <summary>
    /// Zeroes the slot-2 id, target, progress, time and bonus and empties the resource. Then it
    /// calls InitQuest on QuestMgr if that object exists.
    /// </summary>
    private void QuestEnd()
    {
        Canfill = false;
        CanClick = false;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_2 = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_2 = 0;
        if (GameObject.Find("QuestMgr"))
        {
            GameObject.Find("QuestMgr").GetComponent<QuestMgr>().InitQuest();
        }
    }
    private void OnClickIcon1()
    {
        // Cancels any pending return, disables the collider during the slide, and plays the tween
        // forward.
        CancelInvoke("IconPlayEndLate");
        IconBottom.enabled = false;
        m_PassTime = 0;
        KuangTP.Play(true);
    }
    private void OnClickIcon2()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuestAlert_2, string.Empty, null, string.Empty, false);
    }
    private void IconPlayEnd()
    {
        // Returns the frame after 5 s unless OnClickIcon1 cancels it first.
        Invoke("IconPlayEndLate", 5f);
    }
    private void IconPlayEndLate()
    {
        IconBottom.enabled = true;
        KuangTP.Play(false);
    }
    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
   
}
