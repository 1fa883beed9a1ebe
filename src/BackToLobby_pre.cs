/*
 * A yes/no popup: OnClickYes returns OK, and Esc or F_ClosedAlert return forgo, each unregistering
 * its events first.
 */
using UnityEngine;

public class BackToLobby_pre : ViewBase, AlertHandler, EventHandler
{

    /// <summary>
    /// The alert parameter is not used.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {

    }
    void Start()
    {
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
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickYes()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
    }
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }
}
