using UnityEngine;

/// <summary>
/// Animation of icon 16 on one reel cell before the one-jackpot pickups fly; it plays once and
/// removes itself, and the last one of a collection starts the pickups on the bar.
/// </summary>
public class Icon_16Anim_pre : ViewBase
{
    public UISprite AnimSprite;
    public UIAtlas ModelAtlas;

    /// <summary>
    /// How long the animation shows when the machine's pack has no frames for it.
    /// </summary>
    public float NoAnimTime = 1f;

    private AnimHandle m_Anim = new AnimHandle();
    private bool m_PlayAnim = false;
    private bool m_IsEnd = false;
    private GameObject m_Father;

    public void F_Init2(GameObject father)
    {
        safeUseDB();
        m_Father = father;

        string resName = "icon_16_Anim";
        UIAtlas animAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (animAtlas == null)
        {
            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, resName);
            if (tex != null)
            {
                animAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, ModelAtlas, "Icon_16Anim");
            }
        }
        if (animAtlas != null && animAtlas.GetListOfSprites().Count > 1)
        {
            AnimSprite.atlas = animAtlas;
            m_Anim.F_AddAnimAtlas(animAtlas);
            m_Anim.F_SetPlayAnimObj(AnimSprite);
            m_Anim.F_StartPlayAnim(true, false, gameObject, "AnimFrame");
            m_PlayAnim = true;
        }
        else
        {
            Invoke("PlayEnd", NoAnimTime);
        }
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_Anim.F_Update();
        }
    }

    private void AnimFrame()
    {
        if (!m_Anim.IsPlayingAnim)
        {
            m_PlayAnim = false;
            PlayEnd();
        }
    }

    /// <summary>
    /// One icon is made per collected cell; only the last to finish calls the bar, so the pickups
    /// start once.
    /// </summary>
    private void PlayEnd()
    {
        if (m_IsEnd)
        {
            return;
        }
        m_IsEnd = true;
        bool isLast = true;
        foreach (Icon_16Anim_pre other in m_Father.GetComponentsInChildren<Icon_16Anim_pre>())
        {
            if (other != this && !other.m_IsEnd)
            {
                isLast = false;
                break;
            }
        }
        if (isLast)
        {
            m_Father.SendMessage("EndIcon16_Anim");
        }
        Destroy(gameObject);
    }
}
