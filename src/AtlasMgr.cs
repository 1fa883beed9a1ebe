using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds and keeps the atlases made at run time from textures: animation atlases copied from a
/// model atlas with a pack's texture (by resource name), and image atlases named after a template
/// that collect one sprite per image name.
/// </summary>
public class AtlasMgr : MonoBehaviour
{
    private Dictionary<string, UIAtlas> m_ResDic = new Dictionary<string, UIAtlas>();
    private Dictionary<string, UIAtlas> m_ImgDic = new Dictionary<string, UIAtlas>();

    UIAtlas NewAtlas(string AtlasName)
    {
        GameObject obj = new GameObject(AtlasName);
        obj.transform.parent = transform;
        UIAtlas atlas = obj.AddComponent<UIAtlas>();
        atlas.spriteMaterial = new Material();
        return atlas;
    }

    static void SetSprite(UIAtlas Atlas, string SpriteName, Texture2D Tex)
    {
        UISpriteData data = Atlas.GetSprite(SpriteName);
        if (data == null)
        {
            data = new UISpriteData();
            data.name = SpriteName;
            Atlas.spriteList.Add(data);
        }
        if (Tex != null)
        {
            data.width = Tex.width;
            data.height = Tex.height;
        }
    }

    UIAtlas ImgAtlas(string Template)
    {
        UIAtlas atlas;
        if (!m_ImgDic.TryGetValue(Template, out atlas) || atlas == null)
        {
            atlas = NewAtlas(Template);
            m_ImgDic[Template] = atlas;
        }
        return atlas;
    }

    /// <summary>
    /// A copy of the model atlas, named ResName, drawing from Tex; kept for F_IsResInResDic.
    /// </summary>
    public UIAtlas F_ChangeAnimFromTexture2d(Texture2D Tex, string ResName, UIAtlas ModelAtlas, string Group = "")
    {
        UIAtlas atlas = ModelAtlas != null ? Instantiate(ModelAtlas.gameObject, transform).GetComponent<UIAtlas>() : NewAtlas(ResName);
        atlas.gameObject.name = ResName;
        atlas.spriteMaterial = new Material();
        atlas.spriteMaterial.mainTexture = Tex;
        m_ResDic[ResName] = atlas;
        return atlas;
    }

    public UIAtlas F_IsResInResDic(string ResName)
    {
        UIAtlas atlas;
        return m_ResDic.TryGetValue(ResName, out atlas) ? atlas : null;
    }

    public bool F_IsImgInResDic(string ImgName, string Template)
    {
        UIAtlas atlas;
        return m_ImgDic.TryGetValue(Template, out atlas) && atlas != null && atlas.GetSprite(ImgName) != null;
    }

    public void F_ChangeImageAtlas(UISprite Sprite, string ImgName, string Template, string Group)
    {
        Sprite.atlas = ImgAtlas(Template);
        Sprite.spriteName = ImgName;
    }

    public void F_ChangeImageFromTexture2d(UISprite Sprite, Texture2D Tex, string ImgName, string Template, string Group)
    {
        SetSprite(ImgAtlas(Template), ImgName, Tex);
        F_ChangeImageAtlas(Sprite, ImgName, Template, Group);
    }

    public void F_ChangeImageAtlasFromResPack(UISprite Sprite, string ResName, Texture2D Tex, string Template, string Group = "")
    {
        F_ChangeImageFromTexture2d(Sprite, Tex, ResName, Template, Group);
    }

    /// <summary>
    /// Shows the whole texture on the sprite, through an atlas of the texture's own name.
    /// </summary>
    public void F_ChangeImageTexture(UISprite Sprite, Texture2D Tex)
    {
        if (Tex == null)
        {
            return;
        }
        F_ChangeImageFromTexture2d(Sprite, Tex, Tex.name, Tex.name, string.Empty);
    }
}
