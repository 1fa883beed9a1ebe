/*
 * Builds the exit confirmation alert. It fills two labels with session totals from the level DB
 * and shows either a plain or an ad variant of the buttons. The setup runs in Start because
 * F_ShowAlert is empty. The ad variant is chosen only when HasFirstNoOffersYesAD is true and
 * IsADExit is the string "true". OnClickAd checks that same condition again before opening the
 * BackToLobbyAd alert. Yes quits the app through the phone helper. Close and Esc both unregister
 * and report forgo.
 */
using UnityEngine;
using System;

public class QuitConfirm_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject Quit;
    public GameObject ADQuit;
    public GameObject QuitMini;
    public GameObject FreeCoins;
    public Transform LabelMainTf;
    public UILabel YouWon;
    public UILabel YouCashBack;
    
    public void F_ShowAlert(string Parameter)
    {
        
    }

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // Shows four session counters in one line, filled in order: free spins, big wins, badges
        // and VIP points.
        YouWon.text = String.Format("Free Spin: {0}   Big Wins: {1}   Badges: {2}   VIP Points: {3}", m_ControlMgr.m_DBMgr.m_LvDB.ExitFreespin, m_ControlMgr.m_DBMgr.m_LvDB.ExitBigWin, m_ControlMgr.m_DBMgr.m_LvDB.ExitBadges, m_ControlMgr.m_DBMgr.m_LvDB.ExitVp);
        // The amount uses "n0" formatting, so 1500 becomes "$1,500" inside the label's colour
        // markup.
        YouCashBack.text = String.Format("Cash Back Earned [ffee00]  ${0}  [-]", m_ControlMgr.m_DBMgr.m_LvDB.ExitCashBack.ToString("n0"));
        // IsADExit is compared as a string, so only the exact value "true" selects the ad layout.
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADExit == "true")
        {
            // The ad layout raises the main label to y = 5. The plain layout below sets it to y =
            // -25.
            LabelMainTf.localPosition = new Vector3(0, 5, 0);
            Quit.SetActive(false);
            ADQuit.SetActive(true);
            QuitMini.SetActive(true);
            FreeCoins.SetActive(true);
        }
        else
        {
            LabelMainTf.localPosition = new Vector3(0, -25, 0);
            Quit.SetActive(true);
            ADQuit.SetActive(false);
            QuitMini.SetActive(false);
            FreeCoins.SetActive(false);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void OnClickYes()
    {
        m_ControlMgr.m_PhoneHelper.OutApp();
    }
    void OnClickAd()
    {
        this.UnregisterObjEvent(this);
        // The same test as in Start. The BackToLobbyAd alert opens only if it still holds, and
        // forgo is reported either way.
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADExit == "true")
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobbyAd, "exit", null, string.Empty, false);
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

     void OnClickClose()
    {
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
}
