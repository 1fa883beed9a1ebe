/*
 * Shows the result of a two-team battle quest: the player's team, whether it won, and the bonus.
 * F_ShowAlert builds the image path from the quest's resource string and retries once through
 * CheckLate after 0.5 s if the file is missing. InitQusetData also starts the countdown that
 * Update watches. At zero time, QuestEnd wipes the battle fields and the alert closes without a
 * payout. OnClickCollect is the path that pays: it adds the bonus, posts "getVBBonus" and then
 * clears the same fields.
 */
using UnityEngine;
using System;

public class QuestBonus_Battle_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject Main;
    public UISprite UIProgress;
    public UILabel BonusLabel;
    public GameObject CatTeam;
    public GameObject DogTeam;
    public GameObject WinTeam;
    public GameObject LoseTeam;
    public AudioClip BonusSoundEff;

    TimeSpan ts;
    float speed;
    private bool CanClick;
    private string m_BackImg = string.Empty;

    /// <summary>
    /// Team id of the winning side as a string, compared with QuestInfo_Team_Battle. It is "1" when
    /// team B scored more, otherwise "0".
    /// </summary>
    private string Winner = "0";

    private string lastTime = "00:00:00";
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D bgTex = null;
            bgTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(UIProgress, bgTex);        
            Main.SetActive(true);
        }
        else
        {
            // Invoke uses the method name as a string, so CheckLate must keep that name.
            Invoke("CheckLate",0.5f);          
        }
    }

    /// <summary>
    /// If the file is still absent, the alert closes without paying the bonus and without clearing
    /// quest data.
    /// </summary>
    void CheckLate()
    {
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D bgTex = null;
            bgTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(UIProgress, bgTex);
            Main.SetActive(true);
        }
        else
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// No event is handled here, so an EscCloseAlert event does not close this alert even though
    /// F_ShowAlert registers for it.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

    }

    void InitQusetData()
    {
        
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSoundEff, false);
        }
        CanClick = true;
        BonusLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle.ToString("n0");
        // "0" shows DogTeam. Any other value, including null after QuestEnd, shows CatTeam.
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle == "0")
        {
            DogTeam.SetActive(true);   
        }
        else
        {
            CatTeam.SetActive(true);
        }
        // A tie goes to "0". Example: TeamA 10 and TeamB 20 give Winner "1", while 15 and 15 give
        // "0".
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle < m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle)
        {
            Winner = "1";
        }
        else
        {
            Winner = "0";
        }
        // Example: with Team_Battle "1" and Winner "1", WinTeam is shown. With Team_Battle "0",
        // LoseTeam is shown.
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle == Winner)
        {
            WinTeam.SetActive(true);
        }
        else
        {
            LoseTeam.SetActive(true);
        }

        Main.SetActive(true);
    }

    void InitTime()
    {
        // The stored seconds value is parsed through its string form. For example, 7200 gives a
        // span of 2 hours.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle.ToString()));
    }

    void Update()
    {
        if (CanClick)
        {
            InitTime();
            // Example: 7200 s gives "02:00:00". The quest ends only when every part reads zero.
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2,'0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            
            if (lastTime == "00:00:00")
            {
                // Cleared so the end-and-close sequence runs once.
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
    }

    void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle = 0;
        // Status and team are set to null rather than empty strings. Code that reads them later
        // has to allow for null.
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_Battle = null;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle = null;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle = 0;
    }

    void OnClickCollect()
    {
        // The bonus is read here before QuestEnd sets it to 0, so this call must stay ahead of
        // QuestEnd.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle.ToString(), "true");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getVBBonus", null, null, false);
        QuestEnd();
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    /// <summary>
    /// Closes without paying the bonus or clearing quest data. Both the timer path and the failed
    /// retry use it.
    /// </summary>
    void OnClickClose()
    {
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
