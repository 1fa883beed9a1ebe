using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby's view, on its "Camera" object: asks the server for the lobby's data when the lobby
/// opens and hands the reply to the data classes (and welcomes a returning player back with the login's coins), asks
/// for the video ads' settings (getAds), then asks for the jackpot and tournament notices
/// again each minute the lobby stays open; its gift button opens the gift panel.
/// </summary>
public class ScenceView : ViewBase
{
    /// <summary>
    /// Shown while a machine's information is being checked.
    /// </summary>
    public GameObject CheckMisInfoBg;
    /// <summary>
    /// Shown while a machine's resource pack is being downloaded.
    /// </summary>
    public GameObject CheckMisDownLoadBg;
    /// <summary>
    /// The coins picture shown in the player's corner while no avatar is chosen.
    /// </summary>
    public GameObject CoinsIcon;
    /// <summary>
    /// Cleared while a download is under way.
    /// </summary>
    public bool CanReUpdate = true;
    /// <summary>
    /// Set when the lobby is to look for the activity windows to show again.
    /// </summary>
    public bool m_ifCheckActive;
    /// <summary>
    /// Seconds the lobby has been shown since the notices were last asked for.
    /// </summary>
    public int m_PassTime;
    private int m_NoticeTime = 60;

    void Start()
    {
        safeUseDB();
        // The lobby starts again: a machine's Play may be tapped again.
        m_ControlMgr.m_PhoneHelper.OnlyClickMission = false;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getLobbyInfo", null, LobbyInfo_CallBack, true);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_WelcomeBonueAllMoney > 0)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WelcomeBonus);
        }
        GetNotices();
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
        InvokeRepeating("CountPassTime", 1f, 1f);
    }

    void LobbyInfo_CallBack(string xml)
    {
        // The offers come first: the machine list leaves room for the banner they place.
        m_ControlMgr.m_DBMgr.m_SettingDB.ActivityPurchases_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.PreferentialInfo_CallBack2(xml);
        m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfoAll_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_LvDB.ExitInfo_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.Interstitials_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_MissionDB.JackPot_CallBack2(xml);
        m_ControlMgr.m_DBMgr.m_LvDB.DayBonus_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_LvDB.GetBadge_CallBack(xml);
    }

    void GetNotices()
    {
        m_ControlMgr.m_DBMgr.m_MissionDB.F_GetJackPotInfo();
        m_ControlMgr.m_DBMgr.m_MissionDB.F_GetRaceInfo();
    }

    void CountPassTime()
    {
        m_PassTime++;
        if (m_PassTime >= m_NoticeTime)
        {
            m_PassTime = 0;
            GetNotices();
        }
    }

    public void CoinsIconOpen(bool IsOpen)
    {
        CoinsIcon.SetActive(IsOpen);
    }

    /// <summary>
    /// The lobby's gift button: the gift panel (GiftSystem_pre) on its collect tab.
    /// </summary>
    void OnClickGift()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GiftSystem, "0");
    }

    /// <summary>
    /// Asked each frame after a re-check of the version; the flag says the lobby is to look again
    /// for the activity windows to show.
    /// </summary>
    public void CheckNeedShowOtherWin()
    {
        m_ifCheckActive = false;
    }

    /// <summary>
    /// Asks the server again for the machines' collect state and the player's pay.
    /// </summary>
    public void SyncMissionAndPay()
    {
        safeUseDB();
        Hashtable hashtable = new Hashtable();
        hashtable.Add("box", "1");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo", hashtable, MissionAndPay_CallBack, false);
    }

    void MissionAndPay_CallBack(string xml)
    {
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
    }
}
