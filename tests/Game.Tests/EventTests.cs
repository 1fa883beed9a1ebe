/*
 * Checks how the event manager delivers events. Listener records each event it handles as
 * "id:param1:param2", and when Other is set it unregisters Other from inside its own handler. This
 * lets the tests see which handlers are reached, in what order, and after which registration
 * changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventTests
{
    public class Listener : ViewBase, EventHandler
    {
        public List<string> Got = new List<string>();
        public Listener Other;
        public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
        {
            Got.Add(EventId + ":" + Parameter1 + ":" + Parameter2);
            if (Other != null) UnregisterObjEvent(Other);
        }
    }

    static Listener NewListener(string name) { return new GameObject(name).AddComponent<Listener>(); }

    [Fact]
    public void AnEventReachesEveryRegisteredHandlerAndNoneAfterItUnregisters()
    {
        TestGame.Start();
        Listener a = NewListener("a"), b = NewListener("b");
        a.RegisterEventHandle(EM_GAMEEVENT.CanSpin, a);
        a.RegisterEventHandle(EM_GAMEEVENT.AddCoin, a);
        b.RegisterEventHandle(EM_GAMEEVENT.CanSpin, b);
        EventMgr events = ControlMgr.Instance.m_EventMgr;

        events.SendEvent(EM_GAMEEVENT.CanSpin, "1", "2");
        Assert.Equal(new[] { "CanSpin:1:2" }, a.Got);
        Assert.Equal(new[] { "CanSpin:1:2" }, b.Got);

        // Unregistering an object drops all of its registrations, AddCoin as well as CanSpin. b is
        // still registered, so it gets the second CanSpin.
        a.UnregisterObjEvent(a);
        events.SendEvent(EM_GAMEEVENT.CanSpin);
        events.SendEvent(EM_GAMEEVENT.AddCoin);
        Assert.Single(a.Got);
        Assert.Equal(2, b.Got.Count);
    }

    [Fact]
    public void RegisteringTwiceDeliversOnceAndAHandlerRemovedMidEventOrDestroyedGetsNothing()
    {
        TestGame.Start();
        Listener first = NewListener("first"), second = NewListener("second"), gone = NewListener("gone");
        first.Other = second;
        first.RegisterEventHandle(EM_GAMEEVENT.CanSpin, first);
        first.RegisterEventHandle(EM_GAMEEVENT.CanSpin, first);
        second.RegisterEventHandle(EM_GAMEEVENT.CanSpin, second);
        gone.RegisterEventHandle(EM_GAMEEVENT.CanSpin, gone);
        Object.DestroyImmediate(gone.gameObject);

        ControlMgr.Instance.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, "p", null);
        // There is one entry despite two registrations, and the null second parameter prints as
        // empty. second registered after first, so first's handler removes it before its turn
        // comes.
        Assert.Equal(new[] { "CanSpin:p:" }, first.Got);
        Assert.Empty(second.Got);
        Assert.Empty(gone.Got);
    }
}
