using UnityEngine;

/// <summary>
/// The login panel ("InitPanel"): starts the version check that logs the player in, starts the
/// Facebook SDK when the version reply comes back (a Facebook player then gets the profile), and goes to the lobby once the version is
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
        m_ControlMgr.m_FbHelper.FB_CallFBInit(FBInit_CallBack);
    }

    /// <summary>
    /// A player signed in with Facebook (F_FBUserLogin) plays that account: its name and picture come
    /// from the profile (PhoneHelper.GetFBInfo), which the server is told of.
    /// </summary>
    void FBInit_CallBack(string json)
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook && Facebook.Unity.FB.IsLoggedIn)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
            m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId;
            m_ControlMgr.m_PhoneHelper.GetFBInfo();
        }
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
