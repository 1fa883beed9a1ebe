using UnityEngine;

/// <summary>
/// The login panel ("InitPanel"): starts the version check that logs the player in, starts the
/// Facebook SDK when the version reply comes back, and goes to the lobby once the version is
/// accepted (CheckVerOk).
/// </summary>
public class UserInitMgr : ViewBase, EventHandler
{
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckVerOk, this);
        m_ControlMgr.m_PhoneHelper.F_CheckNewVersion();
    }

    public void CallFBInit()
    {
        safeUseDB();
        m_ControlMgr.m_FbHelper.FB_CallFBInit(null);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckVerOk)
        {
            UnregisterObjEvent(this);
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
        }
    }
}
