// Stand-in for NGUI's controls: UISlider and UIScrollBar (a value from 0 to 1 with change
// notifications), UIDraggablePanel (its scroll bars and the end-of-drag delegate), the button helpers
// UIButtonMessage / UIButtonSound / UIButtonScale (they act on the OnClick / OnPress / OnHover
// messages a touch sends), and UISpriteAnimation (cycles an atlas's sprite names on its sprite).
// Written from the game's calls; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A value from 0 to 1 shown by its foreground: a filled sprite's fill, else the foreground widget's length.</summary>
public class UISlider : MonoBehaviour
{
    public enum Direction { Horizontal, Vertical }
    public delegate void OnValueChange(float val);

    [SerializeField] float rawValue = 1f;
    public Transform foreground;
    public Transform thumb;
    public Direction direction = Direction.Horizontal;
    /// <summary>More than 1: the value snaps to that many even steps.</summary>
    public int numberOfSteps;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;
    /// <summary>The foreground widget's full size (value 1); taken from the widget the first time it is needed.</summary>
    public Vector2 fullSize = Vector2.zero;

    public float sliderValue { get { return Stepped(rawValue); } set { Set(value); } }
    public float value { get { return sliderValue; } set { Set(value); } }

    float Stepped(float v)
    {
        if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
        return v;
    }

    void Set(float v)
    {
        float before = sliderValue;
        rawValue = Mathf.Clamp01(v);
        float after = sliderValue;
        UpdateForeground();
        if (Mathf.Abs(after - before) < 1e-6f) return;
        if (onValueChange != null) onValueChange(after);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, after, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Shows the value: a filled sprite's fillAmount, else the foreground widget's width (or height).</summary>
    public void ForceUpdate() { UpdateForeground(); }

    void UpdateForeground()
    {
        if (foreground == null) return;
        UIWidget w = foreground.GetComponent<UIWidget>();
        if (w == null) return;
        float v = sliderValue;
        if (w is UISprite s && s.type == UISprite.Type.Filled) { s.fillAmount = v; return; }
        if (fullSize == Vector2.zero) fullSize = new Vector2(w.width, w.height);
        if (direction == Direction.Horizontal) w.width = Mathf.RoundToInt(fullSize.x * v);
        else w.height = Mathf.RoundToInt(fullSize.y * v);
    }
}

/// <summary>A scroll position from 0 to 1 and the share of the content in view.</summary>
public class UIScrollBar : MonoBehaviour
{
    public enum Direction { Horizontal, Vertical }
    public delegate void OnScrollBarChange(UIScrollBar sb);

    [SerializeField] float mScroll;
    [SerializeField] float mSize = 1f;
    public UISprite background;
    public UISprite foreground;
    public Direction direction = Direction.Horizontal;
    public bool inverted;
    public OnScrollBarChange onChange;

    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (Mathf.Abs(v - mScroll) < 1e-6f) return;
            mScroll = v;
            if (onChange != null) onChange(this);
        }
    }
    public float value { get { return scrollValue; } set { scrollValue = value; } }
    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
    public float alpha { get; set; } = 1f;
    public void ForceUpdate() { }
}

/// <summary>
/// A panel whose content is dragged. Keeps its scroll bars (a blank one is made, as a child, the
/// first time a missing bar is asked for) and calls onDragFinished when a drag ends (Press(false)).
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }
    public delegate void OnDragFinished();

    [SerializeField] UIScrollBar m_HorizontalScrollBar;
    [SerializeField] UIScrollBar m_VerticalScrollBar;
    bool m_Pressed;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits;
    public Vector3 scale = new Vector3(1f, 0f, 0f);
    public Vector2 relativePositionOnReset = Vector2.zero;
    public OnDragFinished onDragFinished;

    public UIScrollBar horizontalScrollBar
    {
        get { if (m_HorizontalScrollBar == null) m_HorizontalScrollBar = MakeBar("HorizontalScrollBar", UIScrollBar.Direction.Horizontal); return m_HorizontalScrollBar; }
        set { m_HorizontalScrollBar = value; }
    }
    public UIScrollBar verticalScrollBar
    {
        get { if (m_VerticalScrollBar == null) m_VerticalScrollBar = MakeBar("VerticalScrollBar", UIScrollBar.Direction.Vertical); return m_VerticalScrollBar; }
        set { m_VerticalScrollBar = value; }
    }
    UIScrollBar MakeBar(string name, UIScrollBar.Direction direction)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform);
        UIScrollBar bar = go.AddComponent<UIScrollBar>();
        bar.direction = direction;
        return bar;
    }

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public bool isDragging { get { return m_Pressed; } }

    /// <summary>Scrolls to the given relative position (0 to 1 on each axis).</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (m_HorizontalScrollBar != null) m_HorizontalScrollBar.scrollValue = x;
        if (m_VerticalScrollBar != null) m_VerticalScrollBar.scrollValue = y;
    }
    /// <summary>Back to the start of the content.</summary>
    public void ResetPosition() { SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true); }
    public void UpdateScrollbars(bool recalculateBounds) { }
    public void RestrictWithinBounds(bool instant) { }
    public void DisableSpring() { }
    public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }

    /// <summary>A finger goes down on (true) or up from (false) the content; lifting it ends the drag.</summary>
    public void Press(bool pressed)
    {
        bool was = m_Pressed;
        m_Pressed = pressed;
        if (was && !pressed && onDragFinished != null) onDragFinished();
    }
    /// <summary>Drags the content by delta along the panel's scale.</summary>
    public void Drag(Vector2 delta)
    {
        m_Pressed = true;
        MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
    }
}

/// <summary>On the touch the trigger names, sends functionName to target (itself when none), with the button as argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    void OnHover(bool isOver)
    {
        if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
    }
    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }
    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject to = target != null ? target : gameObject;
        if (includeChildren)
        {
            foreach (Transform t in to.GetComponentsInChildren<Transform>(true))
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Plays audioClip through NGUITools.PlaySound on the touch the trigger names.</summary>
public class UIButtonSound : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    void OnHover(bool isOver)
    {
        if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Play();
    }
    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Play();
    }
    void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(); }
    void Play() { NGUITools.PlaySound(audioClip, volume, pitch); }
}

/// <summary>Scales tweenTarget (itself when none) up while hovered or pressed, with a TweenScale.</summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
    Vector3 m_Scale;
    bool m_Started, m_Pressed, m_Hovered;

    void Start() { Init(); }
    void Init()
    {
        if (m_Started) return;
        m_Started = true;
        if (tweenTarget == null) tweenTarget = transform;
        m_Scale = tweenTarget.localScale;
    }
    void OnDisable()
    {
        if (!m_Started || tweenTarget == null) return;
        TweenScale tc = tweenTarget.GetComponent<TweenScale>();
        if (tc != null) { tc.value = m_Scale; tc.enabled = false; }
    }
    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Init();
        m_Pressed = isPressed;
        Apply();
    }
    void OnHover(bool isOver)
    {
        if (!enabled) return;
        Init();
        m_Hovered = isOver;
        Apply();
    }
    void Apply()
    {
        Vector3 to = m_Pressed ? Vector3.Scale(m_Scale, pressed) : m_Hovered ? Vector3.Scale(m_Scale, hover) : m_Scale;
        TweenScale.Begin(tweenTarget.gameObject, duration, to).method = UITweener.Method.EaseInOut;
    }
}

/// <summary>
/// Cycles the sprite on its object through the atlas's sprite names that start with namePrefix, in name
/// order, at framesPerSecond; loops, or stops on the last frame when loop is off.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] int mFPS = 30;
    [SerializeField] string mPrefix = "";
    [SerializeField] bool mLoop = true;
    UISprite m_Sprite;
    UIAtlas m_Atlas;
    int m_AtlasCount = -1;
    readonly List<string> m_Names = new List<string>();
    float m_Delta;
    int m_Index;
    bool m_Active = true;

    public int frames { get { Rebuild(); return m_Names.Count; } }
    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
    public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value ?? ""; m_AtlasCount = -1; Rebuild(); } } }
    public bool loop { get { return mLoop; } set { mLoop = value; } }
    public bool isPlaying { get { return m_Active; } }
    /// <summary>The frame shown, from 0.</summary>
    public int frameIndex { get { return m_Index; } }

    /// <summary>Goes on from the sprite's own frame when it is one of the animation's.</summary>
    void Start()
    {
        Rebuild();
        int at = m_Sprite != null ? m_Names.IndexOf(m_Sprite.spriteName) : -1;
        if (at >= 0) m_Index = at;
    }

    void Update()
    {
        Rebuild();
        if (!m_Active || m_Names.Count == 0 || mFPS <= 0 || m_Sprite == null) return;
        m_Delta += Time.deltaTime;
        float rate = 1f / mFPS;
        while (m_Active && m_Delta >= rate)
        {
            m_Delta -= rate;
            if (m_Index + 1 >= m_Names.Count)
            {
                if (mLoop) m_Index = 0;
                else { m_Active = false; break; }
            }
            else m_Index++;
            Show();
        }
    }

    void Show()
    {
        if (m_Sprite == null || m_Names.Count == 0) return;
        m_Sprite.spriteName = m_Names[Mathf.Clamp(m_Index, 0, m_Names.Count - 1)];
        m_Sprite.MakePixelPerfect();
    }

    /// <summary>Reads the frames again when the sprite, its atlas or the atlas's sprites changed.</summary>
    public void RebuildSpriteList() { m_AtlasCount = -1; Rebuild(); }
    void Rebuild()
    {
        if (m_Sprite == null) m_Sprite = GetComponent<UISprite>();
        UIAtlas atlas = m_Sprite != null ? m_Sprite.atlas : null;
        int count = atlas != null ? atlas.spriteList.Count : 0;
        if (ReferenceEquals(atlas, m_Atlas) && count == m_AtlasCount) return;
        m_Atlas = atlas;
        m_AtlasCount = count;
        m_Names.Clear();
        if (atlas != null) m_Names.AddRange(atlas.GetListOfSprites().Where(n => n.StartsWith(mPrefix, System.StringComparison.Ordinal)));
        m_Names.Sort(System.StringComparer.Ordinal);
        if (m_Index >= m_Names.Count) m_Index = 0;
    }

    /// <summary>Back to the first frame, playing.</summary>
    public void Reset()
    {
        Rebuild();
        m_Active = true;
        m_Index = 0;
        m_Delta = 0f;
        Show();
    }
    public void Play() { m_Active = true; }
    public void Pause() { m_Active = false; }
}
