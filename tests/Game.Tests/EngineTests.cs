/*
 * Checks the frame and time handling that the game relies on. The Timed component logs the frame
 * or time at which Start, an invoked Tick and each step of a nested coroutine run, and each test
 * drives whole frames with TestGame.Frames before comparing that log. Other tests check that saved
 * PlayerPrefs outlive a restart from the same data folder, and that Instantiate copies a
 * component's object tree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The engine stand-in's timing, which the game's coroutines, Invoke calls and settings rest on.</summary>
public class EngineTests
{
    public class Timed : MonoBehaviour
    {
        public List<string> Log = new List<string>();
        // The game's own scene change (its start goes on by itself) must not take the test's object with it.
        void Awake() { DontDestroyOnLoad(gameObject); }
        void Start() { Log.Add("Start@" + Time.frameCount); }
        void Tick() { Log.Add("Tick@" + Time.time.ToString("0.00")); }
        public IEnumerator Waits()
        {
            Log.Add("begin");
            yield return null;
            Log.Add("next frame@" + Time.frameCount);
            yield return new WaitForSeconds(0.1f);
            Log.Add("after 0.1@" + Time.time.ToString("0.00"));
            // Yielding a started coroutine resumes this one only after Inner has finished.
            yield return StartCoroutine(Inner());
            Log.Add("after inner");
        }
        IEnumerator Inner()
        {
            yield return new WaitForSeconds(0.05f);
            Log.Add("inner@" + Time.time.ToString("0.00"));
        }
    }

    [Fact]
    public void CoroutinesResumeOnTheFrameTheirWaitEnds()
    {
        TestGame.Start();
        Timed t = new GameObject("t").AddComponent<Timed>();
        int frame = Time.frameCount;
        t.StartCoroutine(t.Waits());
        Assert.Equal(new[] { "begin" }, t.Log);
        TestGame.Frames(1);
        // Start runs on the frame after the component was added, and before the coroutine resumes
        // from its yield null on that same frame.
        Assert.Equal("Start@" + (frame + 1), t.Log[1]);
        Assert.Equal("next frame@" + (frame + 1), t.Log[2]);
        TestGame.Frames(10);
        // Times advance in whole frames, and a wait ends on the first frame whose time has reached
        // its delay. So the 0.05 wait begun at 0.14 logs at 0.20 rather than 0.19.
        Assert.Contains("after 0.1@0.14", t.Log);
        Assert.Contains("inner@0.20", t.Log);
        Assert.Equal("after inner", t.Log[t.Log.Count - 1]);
    }

    [Fact]
    public void InvokeFiresAfterItsDelayRepeatsAndCancels()
    {
        TestGame.Start();
        Timed t = new GameObject("t").AddComponent<Timed>();
        t.Invoke("Tick", 0.05f);
        t.InvokeRepeating("Tick", 0.1f, 0.1f);
        TestGame.Frames(2);
        Assert.DoesNotContain(t.Log, l => l.StartsWith("Tick"));
        TestGame.Frames(6);
        // The times are rounded to frames as above: the 0.05 Invoke fires at 0.08 and the first
        // repeat at 0.12, and the eight frames run end before the next repeat is due.
        Assert.Equal(new[] { "Tick@0.08", "Tick@0.12" }, t.Log.FindAll(l => l.StartsWith("Tick")));
        t.CancelInvoke("Tick");
        Assert.False(t.IsInvoking("Tick"));
        TestGame.Frames(10);
        Assert.Equal(2, t.Log.FindAll(l => l.StartsWith("Tick")).Count);
    }

    [Fact]
    public void ACoroutineStopsWhenItsObjectIsDeactivatedOrDestroyedAndDestroyWaitsForTheFrameEnd()
    {
        TestGame.Start();
        Timed t = new GameObject("t").AddComponent<Timed>();
        t.StartCoroutine(t.Waits());
        t.gameObject.SetActive(false);
        TestGame.Frames(20);
        // A deactivated object runs neither its coroutine nor Start, so only the line logged
        // before deactivation is there.
        Assert.Equal(new[] { "begin" }, t.Log);

        Object.Destroy(t.gameObject);
        // Destroy only marks the object, which still compares true until the frame ends.
        Assert.True(t.gameObject);
        TestGame.Frames(1);
        Assert.False(t);
        Assert.Null(GameObject.Find("t"));
    }

    [Fact]
    public void PlayerPrefsSurviveARestartOnlyWhenSaved()
    {
        string data = TestGame.Start();
        PlayerPrefs.SetInt("soundOpen", 0);
        PlayerPrefs.SetString("name", "guest");
        PlayerPrefs.Save();
        PlayerPrefs.SetFloat("unsaved", 2f);

        // Restarting on the same data folder keeps what Save wrote and drops the value set after
        // it.
        Host.Start(data);
        Assert.Equal(0, PlayerPrefs.GetInt("soundOpen", 1));
        Assert.Equal("guest", PlayerPrefs.GetString("name"));
        Assert.False(PlayerPrefs.HasKey("unsaved"));
        Assert.Equal(1, PlayerPrefs.GetInt("missing", 1));
    }

    public class Holder : MonoBehaviour
    {
        public GameObject Child;
        public UILabel Label;
        public List<int> Numbers = new List<int>();
    }

    [Fact]
    public void InstantiateCopiesTheTreeAndPointsReferencesIntoTheCopy()
    {
        TestGame.Start();
        Holder h = new GameObject("h").AddComponent<Holder>();
        h.Child = new GameObject("child");
        h.Child.transform.parent = h.transform;
        h.Label = h.Child.AddComponent<UILabel>();
        h.Label.text = "x";
        h.Numbers.Add(3);

        Holder copy = Object.Instantiate(h);
        // References to objects inside the copied tree are rewired to their copies, while the list
        // field gets a new list with the same items.
        Assert.NotSame(h.Child, copy.Child);
        Assert.Same(copy.transform, copy.Child.transform.parent);
        Assert.Same(copy.Child.GetComponent<UILabel>(), copy.Label);
        Assert.Equal("x", copy.Label.text);
        Assert.NotSame(h.Numbers, copy.Numbers);
        Assert.Equal(new[] { 3 }, copy.Numbers);
    }
}
