/*
 * Shows the reward for quest 2: the bonus amount, a sound when effects are enabled, and a
 * background chosen by the quest's resource string. Closing the alert pays the bonus out through
 * an OnlyAddCoinAdmin event and then clears every stored quest-2 field. A missing image file
 * closes the alert at once, so the bonus is still paid and cleared without the panel showing.
 * Update reformats the stored time left each frame but does not close anything.
 */
using UnityEngine;
using System;

public class QuestBonus_2_pre : ViewBase , AlertHandler , EventHandler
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
        // The image path is "quest/" plus the CalculateMD5Hash result for QuestInfo_Resource_2. It
        // is checked once, with no retry.
        string BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_2);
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
        // "n0" gives whole numbers with group separators, for example 1234567 as "1,234,567" under
        // a culture that groups with commas.
        BonusLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_2.ToString("n0");
        CanClick = true;
        // The sound plays only when the effect setting is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSoundEff, false);
        }
    }
    void InitTime()
    {
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2.ToString()));
    }

    void Update()
    {
        if (CanClick)
        {
            InitTime();
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            // Reaching zero leaves CanClick true and calls nothing, so the alert stays open until
            // it is closed.
            if (lastTime == "00:00:00")
            {
                CanClick = true;
            }
        }
    }

    void OnClickClose()
    {
        // The bonus is sent before QuestInfo_Bonus_2 is zeroed below. If the order is reversed,
        // the event carries "0".
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_2.ToString(), "true");
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_2 = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_2 = 0;
        // Unregistering comes after the payout and reset, and just before forgo is reported to the
        // alert manager.
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
