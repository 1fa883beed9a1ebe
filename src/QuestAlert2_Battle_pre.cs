/*
 * Shows a team battle quest panel. It resolves a background image under "quest/" by hashing the
 * resource name, and activates Main only after that image is found, either at once or on one retry
 * after half a second. InitQusetData fills the team marker, score bars and labels. Update then
 * watches the stored remaining seconds, and at zero it resets the battle fields and closes the
 * alert.
 */
using System;
using UnityEngine;

public class QuestAlert2_Battle_pre : ViewBase,AlertHandler,EventHandler
{
    public GameObject Main;
    public GameObject CatTeam;
    public GameObject DogTeam;
    public UILabel CatTeamLabel;
    public UILabel DogTeamLabel;
    public UISprite Bg;
    public UISlider DogTeamProgress;
    public UISlider CatTeamProgress;

    private TimeSpan ts; 
    private int spinNum;
    private float speed ;
    /// <summary>
    /// Set by InitQusetData to turn on the countdown check in Update. It is cleared at zero so
    /// QuestEnd and the close run only once.
    /// </summary>
    private bool CanClick;
    private string m_BackImg = string.Empty; 
    private string lastTime = "00:00:00";
    /// <summary>
    /// Show Alert
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // A null team means no battle is active, so the alert closes itself after 0.5 seconds and
        // Main is never shown.
        if(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle==null)
        {
            Invoke("OnClickClose",0.5f);
            return;
        }
        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D newtexture = null;
            newtexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(Bg, newtexture);
            Main.SetActive(true);
        }
        else
        {
            // The image is not there yet. CheckLate looks exactly once more after 0.5 seconds and
            // closes the alert if the image is still missing.
            Invoke("CheckLate", 0.5f);
        }
    }
    private void CheckLate()
    {
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D newtexture = null;
            newtexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(Bg, newtexture);
            Main.SetActive(true);
        }
        else
        {
            OnClickClose();
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    private void InitQusetData()
    {
        CanClick = true;
        // Team "0" shows the dog team marker; any other non-null value shows the cat team.
        if(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle=="0")
        {
            DogTeam.SetActive(true);
        }else
        {
            CatTeam.SetActive(true);
        }
        // The leading team's bar is full and the other is scaled by the ratio of scores. For
        // example, TeamA 300 and TeamB 150 give dog 1 and cat 0.5. Equal scores fill both bars.
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle > m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle)
        {
            DogTeamProgress.sliderValue = 1;
            CatTeamProgress.sliderValue =   (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle / (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle;
        }
        else if(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle < m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle)
        {
            CatTeamProgress.sliderValue = 1;
            DogTeamProgress.sliderValue = (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle / (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle;
        }else{
            DogTeamProgress.sliderValue = 1;
            CatTeamProgress.sliderValue = 1;
        }
        DogTeamLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle.ToString("n0");
        CatTeamLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle.ToString("n0");
    }
    private void InitTime()
    {
        ts = new TimeSpan(0,0,int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle.ToString()));
    }
    void Update()
    {
        if (CanClick)
        {
            InitTime();
            // TotalHours is used so spans longer than a day keep counting in hours: 90000 seconds
            // gives 25:00:00, and 3725 seconds gives 01:02:05.
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            if (lastTime == "00:00:00")
            {
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
    }
    /// <summary>
    /// Clears every battle field in the level data. Because the team becomes null, a later
    /// F_ShowAlert closes immediately at its null check.
    /// </summary>
    private void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_Battle = null;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle = null;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle = 0;
    }
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    private void OnDestroy()
    {
        UnregisterObjEvent(this);
    } 
}
