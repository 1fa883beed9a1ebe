// Stand-in for the NGUI interface kit: widgets keep their values and draw nothing; UIGrid lays its
// children out on Reposition; UIEventListener hands NGUI's messages to its delegates. Written from the
// game's calls, with only the members it uses. The controls (sliders, scroll bars, buttons, sprite
// animation) are in Controls.cs, the tweens in Tweens.cs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Something drawn on the interface: keeps its colour, depth and size; draws nothing.</summary>
public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;

    public float alpha { get { return color.a; } set { color.a = value; } }
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }
    /// <summary>Enabled, in an active object and not fully transparent.</summary>
    public bool isVisible { get { return isActiveAndEnabled && color.a > 0.001f; } }
    public virtual Material material { get { return null; } }

    public virtual void MarkAsChanged() { }
    /// <summary>Sizes the widget to its picture where it has one; a plain widget keeps its size.</summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>A text widget. The text is kept, not laid out: a line is taken to hold lineWidth / (fontSize / 2) characters.</summary>
public class UILabel : UIWidget
{
    string m_Text = "";
    public int fontSize = 20;
    /// <summary>Width in pixels past which lines wrap; 0 for no wrapping.</summary>
    public int lineWidth;
    /// <summary>Most lines shown; 0 for no limit.</summary>
    public int maxLineCount;
    public bool multiLine = true;
    public bool supportEncoding = true;

    public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

    /// <summary>The printed text's size in units of the font size: x the longest line's characters at half a unit each, y the number of lines.</summary>
    public Vector2 relativeSize
    {
        get
        {
            List<string> lines = PrintedLines();
            int longest = lines.Count == 0 ? 0 : lines.Max(l => l.Length);
            return new Vector2(longest * 0.5f, Mathf.Max(1, lines.Count));
        }
    }

    /// <summary>The text broken into the lines it would print on.</summary>
    public List<string> PrintedLines()
    {
        var lines = new List<string>();
        int perLine = lineWidth > 0 ? Mathf.Max(1, lineWidth * 2 / Mathf.Max(1, fontSize)) : int.MaxValue;
        foreach (string raw in (multiLine ? m_Text.Split('\n') : new[] { m_Text.Replace("\n", " ") }))
        {
            string rest = raw;
            do
            {
                int take = Mathf.Min(perLine, rest.Length);
                lines.Add(rest.Substring(0, take));
                rest = rest.Substring(take);
            } while (rest.Length > 0);
        }
        if (maxLineCount > 0 && lines.Count > maxLineCount) lines.RemoveRange(maxLineCount, lines.Count - maxLineCount);
        return lines;
    }

    public override void MakePixelPerfect()
    {
        Vector2 size = relativeSize;
        width = Mathf.RoundToInt(size.x * fontSize);
        height = Mathf.RoundToInt(size.y * fontSize);
    }
}

public class UISpriteData
{
    public string name = "";
    public int width, height;
}

/// <summary>Named sprites on a texture; draws nothing.</summary>
public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial = new Material();
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }
    public UISpriteData GetSprite(string name) { return spriteList.FirstOrDefault(s => s.name == name); }
    public List<string> GetListOfSprites() { return spriteList.Select(s => s.name).ToList(); }
    /// <summary>The names that contain match, in name order.</summary>
    public List<string> GetListOfSprites(string match)
    {
        if (string.IsNullOrEmpty(match)) return GetListOfSprites();
        return spriteList.Select(s => s.name).Where(n => n.Contains(match)).OrderBy(n => n, System.StringComparer.Ordinal).ToList();
    }
    public void MarkAsChanged() { }
}

/// <summary>A picture from an atlas by name; filled sprites keep how much of them shows.</summary>
public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    string m_SpriteName = "";
    float m_FillAmount = 1f;
    public UIAtlas atlas;
    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public bool invert;

    public string spriteName { get { return m_SpriteName; } set { m_SpriteName = value ?? ""; } }
    /// <summary>How much of a filled sprite shows, 0 to 1.</summary>
    public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    public override Material material { get { return atlas != null ? atlas.spriteMaterial : null; } }
    public UISpriteData GetAtlasSprite() { return atlas != null ? atlas.GetSprite(m_SpriteName) : null; }

    /// <summary>Takes the size of its sprite in the atlas, when the atlas knows it.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData data = GetAtlasSprite();
        if (data == null || data.width <= 0 || data.height <= 0) return;
        width = data.width;
        height = data.height;
    }
    public void MarkAsChangedLite() { }
}

/// <summary>A widget showing a whole texture through its material.</summary>
public class UITexture : UIWidget
{
    [SerializeField] Material m_Material;

    public override Material material
    {
        get { if (m_Material == null) m_Material = new Material { name = name }; return m_Material; }
    }
    public void SetMaterial(Material value) { m_Material = value; }
    public Texture mainTexture { get { return material.mainTexture; } set { material.mainTexture = value; } }

    /// <summary>Takes the size of its texture.</summary>
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex == null || tex.width <= 0 || tex.height <= 0) return;
        width = tex.width;
        height = tex.height;
    }
}

/// <summary>A group of widgets with a shared alpha and a clipping rectangle (centre x, y and size).</summary>
public class UIPanel : MonoBehaviour
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }

    float m_Alpha = 1f;
    public int depth;
    public Clipping clipping = Clipping.None;
    /// <summary>Centre x, centre y, width, height of the clipped area.</summary>
    public Vector4 clipRange = Vector4.zero;
    public Vector2 clipSoftness = new Vector2(4, 4);

    public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    public UIWidget[] widgets { get { return GetComponentsInChildren<UIWidget>(true); } }
    public void Refresh() { }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Puts the children on the grid's cells, in order (by name when sorted).</summary>
    public void Reposition()
    {
        var children = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf);
        if (sorted) children = children.OrderBy(t => t.name, System.StringComparer.Ordinal);
        int x = 0, y = 0;
        foreach (Transform t in children.ToList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;
    public object parameter;

    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUITools
{
    static AudioSource s_SoundSource;

    /// <summary>Volume of the interface's sounds (PlaySound), 0 to 1.</summary>
    public static float soundVolume { get; set; } = 1f;

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        if (parent != null) { go.transform.parent = parent.transform; go.layer = parent.layer; }
        return go;
    }

    /// <summary>A copy of the prefab as a child of parent, at the parent's origin with scale 1.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, parent != null ? parent.transform : null);
        if (parent != null) go.layer = parent.layer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>A new child object of parent carrying a new T.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    /// <summary>A box collider the size of the object's widget (added if missing).</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        BoxCollider box = AddMissingComponent<BoxCollider>(go);
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null) box.size = new Vector3(w.width, w.height, 0f);
        return box;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static void SetActiveSelf(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    /// <summary>Sets every child's active state; the object itself is left as it is.</summary>
    public static void SetActiveChildren(GameObject go, bool state)
    {
        if (go == null) return;
        foreach (Transform child in go.transform) child.gameObject.SetActive(state);
    }

    /// <summary>The nearest T on the object or one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : go.GetComponentInParent<T>();
    }
    public static T FindInParents<T>(Transform t) where T : Component
    {
        return t == null ? null : t.gameObject.GetComponentInParent<T>();
    }

    /// <summary>The object's path from its root, "a/b/c".</summary>
    public static string GetHierarchy(GameObject go)
    {
        if (go == null) return "";
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    public static void Destroy(Object obj) { if (obj != null) Object.Destroy(obj); }
    public static void DestroyImmediate(Object obj) { if (obj != null) Object.DestroyImmediate(obj); }
    public static void MarkParentAsChanged(GameObject go) { }

    /// <summary>Plays the clip once on the interface's sound source (created and kept on first use).</summary>
    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        volume *= soundVolume;
        if (clip == null || volume <= 0.01f) return null;
        if (s_SoundSource == null)
        {
            AudioListener listener = Object.FindObjectOfType<AudioListener>();
            GameObject host = listener != null ? listener.gameObject : null;
            if (host == null)
            {
                host = new GameObject("NGUISound");
                Object.DontDestroyOnLoad(host);
            }
            s_SoundSource = AddMissingComponent<AudioSource>(host);
        }
        s_SoundSource.volume = volume;
        s_SoundSource.PlayOneShot(clip);
        return s_SoundSource;
    }
}
