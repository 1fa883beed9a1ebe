using UnityEngine;

/// <summary>
/// Base of the game's views and data classes: reaches the control manager and its parts through
/// the static m_ControlMgr, which safeUseDB sets.
/// </summary>
public class ViewBase : MonoBehaviour
{
    public static ControlMgr m_ControlMgr;

    public void safeUseDB()
    {
        if (m_ControlMgr == null)
        {
            m_ControlMgr = ControlMgr.Instance;
        }
    }

    public void RegisterEventHandle(EM_GAMEEVENT EventId, EventHandler Handler)
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.RegisterEvent(EventId, Handler);
    }

    /// <summary>
    /// Removes the handler from every event it was registered for.
    /// </summary>
    public void UnregisterObjEvent(object Handler)
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.UnregisterObjEvent(Handler);
    }
}
