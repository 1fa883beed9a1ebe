/*
 * Shows a welcome-back popup with the coin amount, the total welcome money and the day count. It
 * closes after eight seconds or on Esc, and closing credits the coins through an event and logs
 * the grant.
 */
using UnityEngine;

public class WelcomeBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel CoinLab1;
    public UILabel CoinLab2;
    public UILabel CoinLab3;

    long NewCoins;
    // Use this for initialization

    void Start()
    {
        safeUseDB();
        // Registering here lets Esc close the popup before the timer fires.
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitLab();
        Invoke("OnClickClose", 8.0f);
    }

    void InitLab()
    {
        // The point value is cast to int before widening to long, so the shown, sent and logged
        // amounts are that int value.
        NewCoins = (int)m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        CoinLab1.text = "$ " + NewCoins.ToString("n0");
        CoinLab2.text = "$ " + m_ControlMgr.m_DBMgr.m_LvDB.V_WelcomeBonueAllMoney.ToString("n0");
        CoinLab3.text = m_ControlMgr.m_DBMgr.m_LvDB.V_WelcomeBonueDay.ToString();
    }




    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// This popup ignores alert parameters and the alert manager's close notice; it closes only
    /// through OnClickClose.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {

    }

    /// <summary>
    /// Closes once, by timer or by Esc (the other is then cancelled). The player is marked not new after the
    /// coins are sent, and the welcome-back coins as shown.
    /// </summary>
    void OnClickClose()
    {
        CancelInvoke("OnClickClose");
        UnregisterObjEvent(this);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, NewCoins.ToString(), "true");

		// The log reports mission 0 when no mission is active.
		int missionId = 0;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null) {
			missionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
		}
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0G",
			"U:"+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId+"|M:"+ 0 +"|G:"+missionId+"|E:5|I:"+ 0 +"|C:"+ NewCoins +"|A:"+ NewCoins +"|O:"+0);
		
        m_ControlMgr.m_DBMgr.m_LvDB.V_isNew = false;
        m_ControlMgr.m_DBMgr.m_LvDB.V_WelcomeBonueAllMoney = 0;

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
}
