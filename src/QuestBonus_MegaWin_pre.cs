/*
 * Shows the MegaWin quest reward with the bonus amount, a sound when effects are on, and a
 * background chosen by the stored resource string. It reads and clears the same
 * QuestInfo_*_MegaWin fields that the MegaWin quest alert counts down on. Closing pays the bonus
 * through an OnlyAddCoinAdmin event and then resets all of those fields. A missing image file also
 * closes at once and pays. Update only reformats the stored time left.
 */
using UnityEngine;
using System;

public class QuestBonus_MegaWin_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject Main;
    public UILabel BonusLabel;
    public UISprite ProgressUI;
    public AudioClip BonusSoundEff;

    TimeSpan ts;
    float progressNow;
    float speed;
    private bool CanClick;

    private string lastTime = "00:00:00";
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // A missing file leads straight to OnClickClose, so the payout and reset happen without
        // the panel being shown.
        string BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(BackImg))
        {
            InitQusetData();
            Texture2D bgTex = null;
            bgTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, bgTex);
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

    void InitQusetData()
    {
        // For example, a bonus of 500000 shows as "500,000" under a culture that groups with
        // commas.
        BonusLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MegaWin.ToString("n0");
        CanClick = true;
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSoundEff, false);
        }
    }
    void InitTime()
    {
        // The stored seconds are parsed through a string. For example, 61 gives 0 h 1 min 1 s.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin.ToString()));
    }

    void Update()
    {
        if (CanClick)
        {
            InitTime();
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            // At zero, CanClick stays true and the alert remains open.
            if (lastTime == "00:00:00")
            {
                CanClick = true;
            }
        }
    }

    void OnClickClose()
    {
        // The payout reads QuestInfo_Bonus_MegaWin before it is set to 0 below.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MegaWin.ToString(), "true");
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MegaWin = 0;
        // Unregistering happens only after the data reset, and is followed by forgo to the alert
        // manager.
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
