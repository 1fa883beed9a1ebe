/*
 * Shows the math-up win quest reward with its bonus amount and a background chosen by the quest's
 * resource string. Every way of closing goes through OnClickClose. That method pays the bonus with
 * an OnlyAddCoinAdmin event, posts "getMHWBonus", resets the stored math-up quest fields and
 * reports forgo. If the image file is missing, the close runs immediately, so the reward is still
 * granted without the panel appearing. There is no countdown.
 */
using UnityEngine;

public class QuestBonus_MathUpWin_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject Main;
    public UILabel BonusLabel;
    public UISprite ProgressUI;
    public AudioClip BonusSoundEff;
    
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // The path is checked once, with no delayed retry.
        string BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MathUpWin);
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
        // Whole-number formatting with group separators, for example 9000 as "9,000" under a
        // culture that groups with commas.
        BonusLabel.text = m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin.ToString("n0");
        // The sound plays only when the effect setting is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSoundEff, false);
        }
    }

    void OnClickClose()
    {
        // The bonus has to be sent while QuestInfo_Bonus_MathUpWin still holds it, before the
        // reset below.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin.ToString(), "true");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMHWBonus", null, null, false);
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_MathUpWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MathUpWin = string.Empty;
        // Status ends as "1" here, where the free-spin quest's close writes "0".
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin = "1";
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MathUpWin = 0;
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
