using UnityEngine;

/// <summary>
/// Looping block animation laid over the cells a combined block covers; the reward panel removes
/// it again.
/// </summary>
public class CombBlockAnim_pre : ViewBase
{
    public UISprite AnimSprite;
    public UIAtlas ModelAtlas;

    private AnimHandle m_Anim = new AnimHandle();
    private bool m_PlayAnim = false;

    public void Init(EM_IconBlockType type)
    {
        safeUseDB();
        // The pack holds the block's frames under the type's own name.
        string resName = type.ToString();
        UIAtlas animAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (animAtlas == null)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
            if (tex != null)
            {
                animAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, ModelAtlas, "CombBlock");
            }
        }
        if (animAtlas == null)
        {
            return;
        }
        AnimSprite.atlas = animAtlas;
        m_Anim.F_AddAnimAtlas(animAtlas);
        m_Anim.F_SetPlayAnimObj(AnimSprite);
        m_Anim.F_StartPlayAnim(true, true);
        m_PlayAnim = true;
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_Anim.F_Update();
        }
    }
}
