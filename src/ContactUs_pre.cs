/*
 * Contact alert whose buttons start an email or call the phone helper's F_LikeUs. It closes with
 * forgo on Esc, on the close button or through F_ClosedAlert.
 */
using UnityEngine;

public class ContactUs_pre : ViewBase, AlertHandler ,EventHandler
{
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
            return;
        }
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickEmail()
    {
        m_ControlMgr.m_PhoneHelper.F_SendEmail();

        // Each press of the email button is also tracked as a click_help event with value 1.
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_help", "CLICK", "UI", 1);
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
   
    void OnClickFB()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
    }


    void OnEnable()
    {
        Debug.Log("查询fb状态");
    }

    

}
