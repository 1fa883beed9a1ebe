// Stand-in for NGUI's tweens: UITweener and TweenPosition / TweenScale / TweenRotation / TweenAlpha /
// TweenColor. A tween moves its factor from 0 to 1 (forward) or 1 to 0 (reverse) over duration seconds
// of Time.deltaTime in Update, after delay, and sets its value from `from` to `to` through the easing
// method. A Once tween that reaches its end sets its end value, disables itself and then calls, once,
// onFinished, the SetOnFinished/AddOnFinished callbacks and callWhenFinished on eventReceiver; Loop
// starts over and PingPong turns back, without end. Written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }
    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    /// <summary>Kept for the callers; the stand-in's time has no scale of its own.</summary>
    public bool ignoreTimeScale = true;
    /// <summary>Seconds to wait, each time it starts, before it moves.</summary>
    public float delay;
    public float duration = 1f;
    /// <summary>Applies the ease-in/out curve twice.</summary>
    public bool steeperCurves;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    bool m_Started;
    float m_DelayLeft;
    float m_Factor;
    int m_Direction = 1;
    readonly List<Action> m_OnFinished = new List<Action>();

    /// <summary>Factor change per second: 1 / duration, negative when playing in reverse.</summary>
    public float amountPerDelta
    {
        get { return m_Direction * (duration > 0f ? 1f / duration : 1000f); }
        set { m_Direction = value < 0f ? -1 : 1; }
    }
    /// <summary>Where it is between from (0) and to (1).</summary>
    public float tweenFactor { get { return m_Factor; } set { m_Factor = Mathf.Clamp01(value); Sample(m_Factor, false); } }
    /// <summary>True when playing (or set to play) from `to` back to `from`.</summary>
    public bool isReverse { get { return m_Direction < 0; } }

    void Update()
    {
        float dt = Time.deltaTime;
        if (!m_Started)
        {
            m_Started = true;
            m_DelayLeft = delay;
        }
        if (m_DelayLeft > 0f)
        {
            m_DelayLeft -= dt;
            if (m_DelayLeft > 0f) return;
            dt = -m_DelayLeft;
            m_DelayLeft = 0f;
        }
        m_Factor += amountPerDelta * dt;
        if (style == Style.Loop)
        {
            if (m_Factor > 1f || m_Factor < 0f) m_Factor -= Mathf.Floor(m_Factor);
        }
        else if (style == Style.PingPong)
        {
            if (m_Factor > 1f)
            {
                m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor));
                m_Direction = -m_Direction;
            }
            else if (m_Factor < 0f)
            {
                m_Factor = -m_Factor;
                m_Factor -= Mathf.Floor(m_Factor);
                m_Direction = -m_Direction;
            }
        }
        if (style == Style.Once && (m_Direction > 0 ? m_Factor >= 1f : m_Factor <= 0f))
        {
            m_Factor = m_Direction > 0 ? 1f : 0f;
            Sample(m_Factor, true);
            m_Started = false;
            enabled = false;
            Finished();
        }
        else
        {
            Sample(m_Factor, false);
        }
    }

    void Finished()
    {
        if (onFinished != null) onFinished(this);
        foreach (Action a in m_OnFinished.ToArray()) a();
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Only this callback on finishing (besides onFinished and callWhenFinished).</summary>
    public void SetOnFinished(Action callback)
    {
        m_OnFinished.Clear();
        if (callback != null) m_OnFinished.Add(callback);
    }
    public void AddOnFinished(Action callback) { if (callback != null) m_OnFinished.Add(callback); }
    public void RemoveOnFinished(Action callback) { m_OnFinished.Remove(callback); }

    /// <summary>Sets the value for a factor, through the easing method.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                val = EaseIn(val);
                if (steeperCurves) val = EaseIn(val);
                break;
            case Method.EaseOut:
                val = EaseOut(val);
                if (steeperCurves) val = EaseOut(val);
                break;
            case Method.EaseInOut:
                val = EaseInOut(val);
                if (steeperCurves) val = EaseInOut(val);
                break;
            case Method.BounceIn: val = 1f - BounceOut(1f - val); break;
            case Method.BounceOut: val = BounceOut(val); break;
        }
        OnUpdate(val, isFinished);
    }
    static float EaseIn(float f) { return 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f)); }
    static float EaseOut(float f) { return Mathf.Sin(0.5f * Mathf.PI * f); }
    static float EaseInOut(float f) { return f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI); }
    static float BounceOut(float f)
    {
        if (f < 1f / 2.75f) return 7.5625f * f * f;
        if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
        if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
        f -= 2.625f / 2.75f;
        return 7.5625f * f * f + 0.984375f;
    }

    /// <summary>Sets the value for an eased factor (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Plays toward `to` (forward) or back toward `from`, from where it is.</summary>
    public void Play(bool forward)
    {
        m_Direction = forward ? 1 : -1;
        enabled = true;
    }
    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Turns the way it plays round (forward when it is at the start) and plays.</summary>
    public void Toggle()
    {
        m_Direction = m_Factor > 0f ? -m_Direction : 1;
        enabled = true;
    }

    /// <summary>Back to the start of the way it plays (from, or to when reversed), waiting delay again.</summary>
    public void Reset()
    {
        m_Started = false;
        m_Factor = m_Direction < 0 ? 1f : 0f;
        Sample(m_Factor, false);
    }
    public void ResetToBeginning() { Reset(); }

    /// <summary>The T on go (added if missing), set to play once forward from the start over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.m_Started = false;
        comp.m_Factor = 0f;
        comp.m_Direction = 1;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.m_OnFinished.Clear();
        comp.enabled = true;
        return comp;
    }
    /// <summary>For Begin with no duration: jumps to the end value at once.</summary>
    protected void FinishNow()
    {
        m_Factor = 1f;
        Sample(1f, true);
        enabled = false;
    }
}

/// <summary>Moves the object's localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    public Vector3 position { get { return value; } set { this.value = value; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f) comp.FinishNow();
        return comp;
    }
}

/// <summary>Scales the object (localScale).</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public bool updateTable;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    public Vector3 scale { get { return value; } set { this.value = value; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f) comp.FinishNow();
        return comp;
    }
}

/// <summary>Turns the object (localRotation) through the Euler angles between from and to, so a turn past 360 degrees is kept.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;
    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
    public Quaternion rotation { get { return value; } set { this.value = value; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Euler(from * (1f - factor) + to * factor); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f) comp.FinishNow();
        return comp;
    }
}

/// <summary>Fades the object's widget (else its panel, else the first widget below it).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    UIWidget m_Widget;
    UIPanel m_Panel;
    float m_Own = 1f;

    void Find()
    {
        if (m_Widget != null || m_Panel != null) return;
        m_Widget = GetComponent<UIWidget>();
        if (m_Widget == null) m_Panel = GetComponent<UIPanel>();
        if (m_Widget == null && m_Panel == null) m_Widget = GetComponentInChildren<UIWidget>(true);
    }
    public float value
    {
        get { Find(); return m_Widget != null ? m_Widget.alpha : m_Panel != null ? m_Panel.alpha : m_Own; }
        set
        {
            Find();
            if (m_Widget != null) m_Widget.alpha = value;
            else if (m_Panel != null) m_Panel.alpha = value;
            else m_Own = value;
        }
    }
    public float alpha { get { return value; } set { this.value = value; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) comp.FinishNow();
        return comp;
    }
}

/// <summary>Changes the colour of the object's widget (else the first widget below it).</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    UIWidget m_Widget;
    Color m_Own = Color.white;

    void Find()
    {
        if (m_Widget != null) return;
        m_Widget = GetComponent<UIWidget>();
        if (m_Widget == null) m_Widget = GetComponentInChildren<UIWidget>(true);
    }
    public Color value
    {
        get { Find(); return m_Widget != null ? m_Widget.color : m_Own; }
        set { Find(); if (m_Widget != null) m_Widget.color = value; else m_Own = value; }
    }
    public Color color { get { return value; } set { this.value = value; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f) comp.FinishNow();
        return comp;
    }
}
