// Stand-in for the NGUI interface kit: widgets keep their values and draw nothing; UIGrid lays its
// children out on Reposition; UIEventListener hands NGUI's messages to its delegates. Written from the
// game's calls, with only the members it uses.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public virtual void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    string m_Text = "";
    public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
}

public class UISpriteData
{
    public string name = "";
    public int width, height;
}

/// <summary>Named sprites on a texture; draws nothing.</summary>
public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public System.Collections.Generic.List<UISpriteData> spriteList = new System.Collections.Generic.List<UISpriteData>();
    public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }
    public UISpriteData GetSprite(string name) { return spriteList.FirstOrDefault(s => s.name == name); }
    public System.Collections.Generic.List<string> GetListOfSprites() { return spriteList.Select(s => s.name).ToList(); }
}

public class UISprite : UIWidget
{
    string m_SpriteName = "";
    public UIAtlas atlas;
    public string spriteName { get { return m_SpriteName; } set { m_SpriteName = value ?? ""; } }
    public virtual void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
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
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public object parameter;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public static class NGUITools
{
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

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
}
