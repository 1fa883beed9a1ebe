/*
 * Shows an ad prompt when leaving. F_ShowAlert records the placement and hides any "SenceAd"
 * object. For "exit" or "lobby", it hides the main panel and, half a second later, closes itself
 * and opens the MoneyNotEnoughAd alert for that placement. Esc or F_ClosedAlert closes it with
 * forgo.
 */
using UnityEngine;

public class BackToLobbyAd_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject main;

    /// <summary>
    /// The default placement, replaced by the alert parameter in F_ShowAlert.
    /// </summary>
    string placementId = "backToLobby";

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;
     
            default:
                break;
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }

    public void F_ShowAlert(string Parameter)
    {
        placementId = Parameter;
        if (GameObject.Find("SenceAd") != null)
        {
            GameObject.Find("SenceAd").SetActive(false);
        }
        if (placementId == "exit" || placementId == "lobby")
        {
            // Any other placement leaves the main panel visible until it is closed.
            Invoke("OnClickAd", 0.5f);
            main.SetActive(false);
        }
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }

    public void OnClickAd()
    {
        // This popup is closed first, then the ad alert is opened with click type "1".
        OnClickClose();
        m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
        m_ControlMgr.m_PhoneHelper.PlacementId = placementId;
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1");               
    }
}
