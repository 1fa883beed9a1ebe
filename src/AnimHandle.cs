using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame animation on a sprite: the frames are the sprites of the added atlases, in name order,
/// shown AnimPlaySpeed frames a second while F_Update is called each frame. After each frame
/// change the callback method is called on the callback object; a looping animation wraps to the
/// first frame, another stops on the last.
/// </summary>
public class AnimHandle
{
    private List<string> m_Frames = new List<string>();
    private List<UIAtlas> m_FrameAtlases = new List<UIAtlas>();
    private UISprite m_Sprite;
    private bool m_IsLoop;
    private GameObject m_CallBackObj;
    private string m_CallBackFun;
    private float m_Time;

    public int AnimPlaySpeed = 10;
    public int AnimPlayIndex;
    public bool IsPlayingAnim;

    public void F_AddAnimAtlas(UIAtlas Atlas)
    {
        if (Atlas == null)
        {
            return;
        }
        List<string> names = Atlas.GetListOfSprites();
        names.Sort(System.StringComparer.Ordinal);
        foreach (string name in names)
        {
            m_Frames.Add(name);
            m_FrameAtlases.Add(Atlas);
        }
    }

    public void F_SetPlayAnimObj(UISprite Sprite)
    {
        m_Sprite = Sprite;
    }

    /// <summary>
    /// FromStart begins at the first frame, otherwise at AnimPlayIndex.
    /// </summary>
    public void F_StartPlayAnim(bool FromStart, bool IsLoop, GameObject CallBackObj = null, string CallBackFun = "")
    {
        if (FromStart)
        {
            AnimPlayIndex = 0;
        }
        m_IsLoop = IsLoop;
        m_CallBackObj = CallBackObj;
        m_CallBackFun = CallBackFun;
        m_Time = 0f;
        IsPlayingAnim = true;
        ShowFrame();
    }

    public void F_Update()
    {
        if (!IsPlayingAnim || m_Frames.Count == 0 || AnimPlaySpeed <= 0)
        {
            return;
        }
        m_Time += Time.deltaTime;
        float frameTime = 1f / AnimPlaySpeed;
        while (m_Time >= frameTime && IsPlayingAnim)
        {
            m_Time -= frameTime;
            AnimPlayIndex++;
            if (AnimPlayIndex >= m_Frames.Count)
            {
                if (m_IsLoop)
                {
                    AnimPlayIndex = 0;
                }
                else
                {
                    AnimPlayIndex = m_Frames.Count - 1;
                    IsPlayingAnim = false;
                }
            }
            ShowFrame();
            if (m_CallBackObj != null && !string.IsNullOrEmpty(m_CallBackFun))
            {
                m_CallBackObj.SendMessage(m_CallBackFun, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void ShowFrame()
    {
        if (m_Sprite == null || m_Frames.Count == 0)
        {
            return;
        }
        int index = Mathf.Clamp(AnimPlayIndex, 0, m_Frames.Count - 1);
        m_Sprite.atlas = m_FrameAtlases[index];
        m_Sprite.spriteName = m_Frames[index];
    }

    public void F_StopPlayAnim()
    {
        IsPlayingAnim = false;
    }

    public void F_ReSet()
    {
        IsPlayingAnim = false;
        AnimPlayIndex = 0;
        m_Time = 0f;
        m_Frames.Clear();
        m_FrameAtlases.Clear();
    }
}
