/*
 * Login prompt that shows a bonus amount and starts Facebook login through the FB helper; Escape,
 * closing the alert or the close button each unregister it and return Cancel.
 */
using UnityEngine;

public class FacebookLogin_pre : ViewBase,AlertHandler,EventHandler
{
    public UILabel FBNum1;
	// Use this for initialization
	void Start ()
	{
        safeUseDB();
	    RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // V_fbShowBonus is parsed as an int and shown with digit grouping, e.g. "5000" shows as
        // "5,000"; non-numeric text makes int.Parse throw.
        FBNum1.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void F_ShowAlert(string Parameter)
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
    }

    public void F_ClosedAlert()
    {
        safeUseDB();        
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }

    private void OnClickFacebook()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);        
    }

}
