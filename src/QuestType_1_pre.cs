/*
 * Shows one timed quest tile. At start it reads the quest's progress, status and remaining seconds
 * from the level database and finds the mission whose Id matches the stored level id. It then
 * checks whether that mission's icon is in one of three scene atlases or already saved as a file,
 * and downloads it if not. Update eases the progress bar toward its target, redraws the countdown,
 * and slides a frame tween in after 40 idle seconds. A zero countdown makes QuestEnd clear the
 * quest fields, and tapping play stores the mission and its bets and schedules the Loading scene.
 */
using UnityEngine;
using System;

public class QuestType_1_pre : ViewBase, EventHandler
{
    public GameObject Main;
    public UISprite Title2;
    public TweenPosition KuangTP;
    public BoxCollider IconBottom;
    public UILabel TimeToUnLock;
    public UILabel ProgressLable;
    public UISprite ProgressUI;
    public UISprite LockUI;
    public GameObject PlayBottom;
    /// <summary>
    /// Set once any loaded atlas holds the icon sprite. Nothing here resets it, so a later
    /// InitQuestMission call keeps an earlier true.
    /// </summary>
    private bool HasBaseIconAtlas = false;
    /// <summary>
    /// Mission whose Id text equals QuestInfo_LevelId_1. It stays null when none matches, which
    /// stops InitQuestMission early and makes OnClickPlay do nothing.
    /// </summary>
    public MissionDB.MissionInfo m_missionInfo;
    /// <summary>
    /// Rebuilt every frame from QuestInfo_LeftTime_1. Hours are not wrapped at 24, so 90061 seconds
    /// reads 25:01:01.
    /// </summary>
    private TimeSpan ts;
    private string lastTime = "00:00:00";
    /// <summary>
    /// Target fill from 0 to 1. It is capped at 0.99 while status is "0", so the bar never reads
    /// full before the status changes.
    /// </summary>
    private float progressNow;
    /// <summary>
    /// Seconds counted while CanClick is true. At m_GoTime the frame tween plays and OnClickIcon
    /// puts this back to 0.
    /// </summary>
    private float m_PassTime;
    private float m_GoTime = 40;
    private bool CanClick;
    private bool Canfill;
    /// <summary>
    /// Fill added per frame, fixed once per InitQusetData as half that frame's deltaTime times the
    /// gap. With deltaTime 0.02 and a gap of 0.5 it is 0.005, so the bar snaps to its target after
    /// about 100 frames.
    /// </summary>
    private float speed;
    UIAtlas[] PrefabIconAtlas = new UIAtlas[3];

    void Start()
    {
        // safeUseDB is called before m_ControlMgr is first used here. The handler is registered so
        // later Quest_1InfoOver events refresh progress.
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.Quest_1InfoOver, this);
        InitQusetData();
        InitQuestMission();
    }
   /// <summary>
   /// Only progress and status are re-read on the event; the mission lookup and icon check run
   /// once, from Start.
   /// </summary>
   public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.Quest_1InfoOver)
        {
            InitQusetData();
        }
    }
    private void InitQuestMission()
    {
        if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic4.Count >= 0)
        {

            // Linear scan comparing each mission Id as text. If several missions match, the last
            // one wins.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic4.Count; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LevelId_1 == m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic4[i].Id.ToString())
                {
                    m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic4[i];
                }
            }
        }
        else
        {
            return;
        }
        if (m_missionInfo == null)
        {
            return;
        }
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            // Loads the atlases ending NewIcon1, NewIcon2 and NewIcon3 under the current scene
            // type's prefix.
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/新UI/" + m_ControlMgr.m_PhoneHelper.ScenceType + "NewIcon" + (i + 1));
        }
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            // The sprite name is the mission name, an underscore, then IconType; for example, name
            // slotA with IconType 2 looks for slotA_2.
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name + "_" + m_missionInfo.IconType))
            {
                HasBaseIconAtlas = true;
            }
        }
        // A download starts only when no atlas has the sprite and no icon/name_IconType.png file
        // exists. The source name keeps IconUrl up to its first underscore, so "abc_1" with
        // IconType 3 fetches "abc_3.png".
        if (!HasBaseIconAtlas && !m_ControlMgr.m_ResHelper.F_IsExitsFileInRes("icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png"))
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl.Split('_')[0] + "_" + m_missionInfo.IconType + ".png", "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png", null);
        }
        else
        {
            Debug.LogError("已经存在QUEST的GAMEICON");
        }
    }

    private void InitQusetData()
    {
        // A zero target means no active quest. Main stays hidden and the flags keep whatever
        // values they had.
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_1 == 0)
        { 
            return;
        }
        else
        {
            Main.SetActive(true);
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_1 == "0")
        {
            // For example, 30 of 40 finished gives 0.75. 40 of 40 with status still "0" gives 1.0,
            // which is capped to 0.99.
            progressNow = (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_1/ (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_1;
            // speed uses the gap before the 0.99 cap is applied.
            speed = Time.deltaTime / 2 * (progressNow - ProgressUI.fillAmount);
            if (progressNow > 0.99f)
            {
                progressNow = 0.99f;
            }
        }
        else
        {
           
            // Any status other than "0" counts as complete. The bar fills fully, the percent label
            // hides, and the unlock sprites and play button appear.
            progressNow = 1;
            speed = Time.deltaTime / 2 * (progressNow - ProgressUI.fillAmount);
            ProgressLable.gameObject.SetActive(false);
            LockUI.spriteName = "UnLock";
            Title2.spriteName = "UnLockTitle";
            PlayBottom.SetActive(true);
           
        }
        CanClick = true;
        Canfill = true;
    }
    private void InitTime()
    {
        // Converts the stored seconds through their text form. TimeSpan splits them into hours,
        // minutes and seconds.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1.ToString()));
    }

    void Update()
    {
        if(Canfill)
        {
            // The bar grows by speed until it is within 0.01 of the target, then snaps exactly and
            // stops. The label truncates the fill, so 0.756 reads 75%.
            if (progressNow > ProgressUI.fillAmount + 0.01f)
            {
                ProgressUI.fillAmount = ProgressUI.fillAmount + speed;
                ProgressLable.text =(int)(ProgressUI.fillAmount*100) + "%";
            }
            else
            {
                ProgressUI.fillAmount = progressNow;
                ProgressLable.text = (int)(ProgressUI.fillAmount * 100) + "%";
                Canfill = false;
               
            }
        }
        if (CanClick)
        {
            // The countdown is re-read from the database each frame rather than counted here. It
            // moves only when the stored seconds change.
            InitTime();

            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') +
               ":" +
                ts.Minutes.ToString().PadLeft(2, '0') +
                 ":" +
               ts.Seconds.ToString().PadLeft(2, '0');
            TimeToUnLock.text = lastTime;
            if (lastTime == "00:00:00")
            {
                // QuestEnd clears CanClick, so this runs once per activation.
                QuestEnd();
            }
            // The idle timer is held at 0 while CanClick is false.
            m_PassTime += Time.deltaTime;

            if (m_PassTime >= m_GoTime)
            {
                OnClickIcon();
            }
        }
        else
        {
            m_PassTime = 0;
        }
    }
    /// <summary>
    /// Resets the slot-1 quest fields to zeros, empty resource, status "0" and level id "0". Then
    /// it calls InitQuest on the QuestMgr object if one exists.
    /// </summary>
    private void QuestEnd()
    {
      
        Canfill = false;
        CanClick = false;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_1 = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_1 = "0";
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LevelId_1 = "0";
        if (GameObject.Find("QuestMgr"))
        {
            GameObject.Find("QuestMgr").GetComponent<QuestMgr>().InitQuest();
        }
    }
    /// <summary>
    /// Cancels any pending return of the frame and disables the icon collider during the slide. It
    /// also restarts the idle timer and plays the tween forward.
    /// </summary>
    private void OnClickIcon()
    {
        
        CancelInvoke("IconPlayEndLate");
        IconBottom.enabled = false;
        m_PassTime = 0;
        KuangTP.Play(true);
    }
    private void OnClickPlay()
    {
        // A shared flag blocks repeated taps; it is set before the mission loads, and the lobby
        // clears it as it starts again (ScenceView).
        if (m_ControlMgr.m_PhoneHelper.OnlyClickMission)
            return;
        // With no mission the shared flag is left clear, so a later tap can still try again.
        if (m_missionInfo == null)
            return;

        // The flag is set before loading is scheduled, so another tap in the 0.1 s before
        // LoadMission is ignored.
        m_ControlMgr.m_PhoneHelper.OnlyClickMission = true;
        m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission = m_missionInfo;
        SetMissionBet();
        string path = "ms2/" + m_missionInfo.name + ".ab";
        // The pack fields are filled and the scene change scheduled only when no mission entry is
        // pending (-1). Otherwise the flag stays set and nothing loads from here.
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission == -1)
        {
            m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = m_missionInfo.Index;//想要进入的MISSIONid
            m_ControlMgr.m_DBMgr.Packindex = m_missionInfo.Index;
            m_ControlMgr.m_DBMgr.PackName = m_missionInfo.name;
            m_ControlMgr.m_DBMgr.PackNameRes = m_missionInfo.name + "_" + m_missionInfo.IconType;
            m_ControlMgr.m_DBMgr.PackPath = path;
            // Invoke finds the method by name, so renaming LoadMission silently stops the load.
            Invoke("LoadMission", 0.1f);
        }
    }

    void LoadMission()
    {
        // Runs 0.1 s after OnClickPlay. The scene change comes last, after the timing call and the
        // ChangeSound event.
        m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoadingStart();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
        m_ControlMgr.m_DBMgr.F_ChangeScence("Loading");
    }
    void SetMissionBet()//根据任务规定要改变的下注金额
    {
        // A non-empty NewBet is a comma list: "100,500,1000" fills both lists with 100, 500 and
        // 1000. Both lists are cleared first so no earlier bets remain.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != "")
        {
            m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            string[] sArray = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet.Split(',');
            for (int j = 0; j < sArray.Length; j++)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(long.Parse(sArray[j]));
                m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(long.Parse(sArray[j]));
            }
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            // The loop is bounded by m_Multiple2's count but also indexes m_MultipleOld2, so that
            // list needs at least as many entries.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Count; i++)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2[i]);
                m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2[i]);
            }
        }
        // CountUseBet runs on the rebuilt lists in either branch.
        m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
    }

    private void IconPlayEnd()
    {
        // Returns the frame after 5 s unless OnClickIcon cancels it first.
        Invoke("IconPlayEndLate", 5f);
    }
    private void IconPlayEndLate()
    {
        // Re-enables the icon collider and plays the tween backward.
        IconBottom.enabled = true;
        KuangTP.Play(false);
    }
    void OnDestroy()
    {
        // Stops events from reaching this view after it is destroyed.
        UnregisterObjEvent(this);
    }
}
