/*
 * Shows the free-spin win quest reward with its bonus amount and a background chosen by the
 * quest's resource string. Any close pays out: it sends the bonus through an OnlyAddCoinAdmin
 * event, posts "getMHFBonus", resets the stored free-spin quest fields and reports forgo. This
 * includes Esc and a missing image file. There is no timer. The alert stays up until one of those
 * close paths runs.
 */
using UnityEngine;

public class QuestBonus_FreeSpinWin_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject Main;
    public UILabel BonusLabel;
    public UISprite ProgressUI;
    public AudioClip BonusSoundEff;
    
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // The image path is "quest/" plus the CalculateMD5Hash result for the resource string. A
        // missing file closes the alert straight away.
        string BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin);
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
        // "n0" shows 25000 as "25,000" under a culture that groups with commas.
        BonusLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_FreeSpinWin.ToString("n0");
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSoundEff, false);
        }
    }

    void OnClickClose()
    {
        // The payout reads the bonus before it is zeroed further down, so this line must stay
        // first.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_FreeSpinWin.ToString(), "true");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMHFBonus", null, null, false);
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_FreeSpinWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin = string.Empty;
        // The status is set to "0" here. The math-up quest's close sets its own status to "1".
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_FreeSpinWin = "0";
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_FreeSpinWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_FreeSpinWin = 0;
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
