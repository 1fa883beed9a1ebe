/*
 * Shows one animation, loaded by name, over a reel cell. InitRewardAnim uses the cached atlas for
 * that name, or builds one from the same-named texture in the current machine's resource pack. It
 * then shows frame "01" at 256 by 256 and starts a looping AnimHandle at speed 10. Update steps
 * the handle only after a successful init. If the texture is missing, it logs an error and
 * returns, so the sprite is left as it was and Update does nothing.
 */
using UnityEngine;

/// <summary>
/// A standing symbol animation on the 256 frame sheet: loops the named animation from the level's
/// resource pack over its reel cell until SlotsRewardMgr removes it.
/// </summary>
public class RewardAnim256_pre : ViewBase
{
    public UISprite AnimSpr;
    public UIAtlas AnimAtlas256;

    private AnimHandle m_Anim = new AnimHandle();
    private bool m_PlayAnim = false;
    private string m_AnimName = string.Empty;

    public void InitRewardAnim(string AnimName)
    {
        safeUseDB();
        m_AnimName = AnimName;
        // A null atlas means this name is not cached yet.
        UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(m_AnimName);
        if (atlas == null)
        {
            string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(misName, m_AnimName);
            if (texture == null)
            {
                Debug.LogError("no animation " + m_AnimName);
                return;
            }
            atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture, m_AnimName, AnimAtlas256, m_AnimName);
        }
        AnimSpr.atlas = atlas;
        AnimSpr.spriteName = "01";
        AnimSpr.transform.localScale = new Vector3(256, 256, 1);
        AnimSpr.enabled = true;

        m_Anim.F_AddAnimAtlas(atlas);
        m_Anim.F_SetPlayAnimObj(AnimSpr);
        m_Anim.AnimPlaySpeed = 10;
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
