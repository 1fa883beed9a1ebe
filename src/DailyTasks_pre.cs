/*
 * Daily task alert that loads the task list, shows countdowns, pays each task's bonus and the
 * all-tasks bonus, and can reset the list. Start shows a loading panel and asks SettingDB for task
 * data. The callback stores the data, and 0.2 seconds later InitDailyTasks shows either the
 * finished panel or the task list, with one DailyMission cell per DailyTasksDic entry. Each
 * collect credits coins through an OnlyAddCoinAdmin event and the level DB, logs a record and
 * rechecks whether everything is collected.
 */
using UnityEngine;

public class DailyTasks_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel AllBonusLabel;
    public GameObject Adobj1;
    public GameObject Adobj2;
    public GameObject Adobj3;
    public GameObject Adobj4;
    public GameObject FinshedObj;
    public GameObject TasksObj;
    public GameObject DailyMission;
    public UILabel lastTimeLable1, lastTimeLable2;
    public Transform ChildRoot;
    public UILabel TotalBonus;
    public GameObject CollectTotal;
    public GameObject NotCollectTotal;
    public GameObject LoadingObj;
    private System.TimeSpan ts;
    private string lastTime = "00:00:00";

    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        LoadingObj.SetActive(true);
        ActiveTaskList();
    }

    public void ActiveTaskList()
    {
        m_ControlMgr.m_DBMgr.m_SettingDB.F_InfoDailyTasks(ActiveDailyTasks_CallBack);
    }
    /// <summary>
    /// Any exception from storing the data is swallowed. InitDailyTasks is then never scheduled, so
    /// the loading panel stays up.
    /// </summary>
    private void ActiveDailyTasks_CallBack(string xml)
    {
        try
        {
            Debug.LogError("taskList:" + xml);
            m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
            Invoke("InitDailyTasks",0.2f);
        }
        catch
        {
        }
    }
    void Update()
    {
        InitTime();
        // TotalHours is cast to int, so counts over a day keep growing in the hour field: 98130
        // seconds shows as 27:15:30. The text is rebuilt every frame from LeftTimeAllTasks, so it
        // changes only when that field does.
        lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
        lastTimeLable1.text = lastTime;
        lastTimeLable2.text = "End in: " + lastTime;
    }
    void InitTime()
    {
        // The value goes through ToString and int.Parse, so it must print as a whole number of
        // seconds within int range, or this throws every frame.
        ts = new System.TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks.ToString()));
        
    }
    public void OnClickAd()
    {
        OnClickClose();
        m_ControlMgr.m_PhoneHelper.ClickAdType = "4";
        m_ControlMgr.m_PhoneHelper.PlacementId = "daily";
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", null);
    }

    void InitDailyTasks()
    {
        // Ad buttons show only when IsAd is "1" and HasFirstNoOffersYesAD holds. Reset buttons
        // show only when TaskReset is "true".
        if (m_ControlMgr.m_DBMgr.m_SettingDB.IsAd=="1" && m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD)
        {
            Adobj1.SetActive(true);
            Adobj2.SetActive(true);
        }
        else
        {
            Adobj1.SetActive(false);
            Adobj2.SetActive(false);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.TaskReset == "true")
        {
            Adobj3.SetActive(true);
            Adobj4.SetActive(true);
        }
        else
        {
            Adobj3.SetActive(false);
            Adobj4.SetActive(false);
        }
        m_ControlMgr.m_DBMgr.m_SettingDB.pop = "false";

        
        // The finished panel appears only when IsCollectAllTasks is anything other than "false"
        // and no task has isCollectTask "false". A single uncollected task, or an uncollected
        // total, keeps the list.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks == "false")
            InitMission();
        else
        {
            foreach (int index in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].isCollectTask=="false")
                {
                    InitMission();
                    return;
                }
            }
            InitFinshed();
        }
        
    }

    void OnClickResh()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("resetTaskList", null, GetResh_CallBackEff);
        LoadingObj.SetActive(true);
    }

    /// <summary>
    /// The reply is not read. The alert closes and a new DailyTasks alert opens, and its Start
    /// requests the task list again.
    /// </summary>
    void GetResh_CallBackEff(string xml)
    {
        OnClickClose();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, string.Empty, null);
    }

    /// <summary>
    /// Uses the same test as InitDailyTasks, but only switches to the finished panel and never
    /// rebuilds the list.
    /// </summary>
    void CheckCollect()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks == "false")
            return;
        else
        {
            foreach (int index in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].isCollectTask == "false")
                {
                    return;
                }
            }
            InitFinshed();
        }
    }
    void InitFinshed()
    {
        FinshedObj.SetActive(true);
        TasksObj.SetActive(false);
        LoadingObj.SetActive(false);
        

    }

    void InitMission()
    {
        FinshedObj.SetActive(false);
        TasksObj.SetActive(true);
        LoadingObj.SetActive(false);

        // The collect-total button appears only when no tasks are left and the total has not been
        // collected. Otherwise the not-collectable state shows.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.LeftAllTasks == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks == "false")
        {
            CollectTotal.SetActive(true);
            NotCollectTotal.SetActive(false);
        }
        else
        {
            NotCollectTotal.SetActive(true);
            CollectTotal.SetActive(false);
        }
        TotalBonus.text = "$ " + m_ControlMgr.m_DBMgr.m_SettingDB.BonusAllTasks.ToString("n0");
        // The label shows the total bonus plus every task bonus. For example, BonusAllTasks of
        // 1000 with tasks worth 200 and 300 shows 1500.
        long AllBonus = m_ControlMgr.m_DBMgr.m_SettingDB.BonusAllTasks;
        foreach (int index in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
        {
            CreatMission(index);
            AllBonus = AllBonus + m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].bonusTask;
        }
        AllBonusLabel.text = "$ " + AllBonus.ToString("n0");
    }
    void CreatMission(int index)
    {
        GameObject ShopCell = (GameObject)Instantiate(DailyMission);
        ShopCell.transform.parent = ChildRoot;
        DailyMission_pre TableCell = ShopCell.GetComponent<DailyMission_pre>();
        // The cell receives its dictionary key and this alert's GameObject, and the key is also
        // put in the cell's name.
        TableCell.F_InitDailyMission(index, gameObject);
        ShopCell.name = "MissionTask_" + index;
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    public void OnClickCollect(int index)
    {
        // The task is marked collected locally before F_GetDailyTasks, so the CheckCollect at the
        // end sees it.
        m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].isCollectTask = "true";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDailyTasks(index);

        long Bonus = m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].bonusTask;
        print("当前是游戏场景");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, Bonus.ToString(), "true");
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(Bonus);
        int nowgameid = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            nowgameid = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        }
        // Pipe-separated record of user id, game id, bonus and point total after the credit; the
        // other fields are fixed.
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + nowgameid + "|E:" + 8 + "|I:" + 0 + "|C:" + Bonus + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);

        CheckCollect();
    }

    private void OnClickCollectTotal()
    {
        // Both buttons are hidden first, so the total cannot be collected twice from this panel.
        CollectTotal.SetActive(false);
        NotCollectTotal.SetActive(false);

        m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks = "true";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDailyTasks(100);
        long Bonus = m_ControlMgr.m_DBMgr.m_SettingDB.BonusAllTasks;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, Bonus.ToString(), "true");
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(Bonus);
        int nowgameid = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            nowgameid = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        }
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + nowgameid + "|E:" + 8 + "|I:" + 0 + "|C:" + Bonus + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
        CheckCollect();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
            return;
        }
    }
    void OnDestroy()
    {
        // Unregistering again here removes the Esc handler even when the object is destroyed
        // without being closed.
        UnregisterObjEvent(this);
    }
}
