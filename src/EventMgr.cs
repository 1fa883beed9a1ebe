using System.Collections.Generic;

/// <summary>
/// Hands each game event to the handlers registered for it, in the order they registered.
/// </summary>
public class EventMgr
{
    private Dictionary<EM_GAMEEVENT, List<EventHandler>> m_Handlers = new Dictionary<EM_GAMEEVENT, List<EventHandler>>();

    public void RegisterEvent(EM_GAMEEVENT EventId, EventHandler Handler)
    {
        List<EventHandler> handlers;
        if (!m_Handlers.TryGetValue(EventId, out handlers))
        {
            handlers = new List<EventHandler>();
            m_Handlers.Add(EventId, handlers);
        }
        if (!handlers.Contains(Handler))
        {
            handlers.Add(Handler);
        }
    }

    public void UnregisterObjEvent(object Handler)
    {
        foreach (List<EventHandler> handlers in m_Handlers.Values)
        {
            handlers.RemoveAll(h => ReferenceEquals(h, Handler));
        }
    }

    /// <summary>
    /// A handler removed while the event is being handed out does not get it; handlers whose
    /// object was destroyed are dropped.
    /// </summary>
    public void SendEvent(EM_GAMEEVENT EventId, string Parameter1 = null, string Parameter2 = null)
    {
        List<EventHandler> handlers;
        if (!m_Handlers.TryGetValue(EventId, out handlers))
        {
            return;
        }
        foreach (EventHandler handler in handlers.ToArray())
        {
            if (!handlers.Contains(handler))
            {
                continue;
            }
            UnityEngine.Object obj = handler as UnityEngine.Object;
            if (!ReferenceEquals(obj, null) && obj == null)
            {
                handlers.Remove(handler);
                continue;
            }
            handler.HandleEventMsg(EventId, Parameter1, Parameter2);
        }
    }
}
