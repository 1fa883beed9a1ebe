/*
 * Gives a wild-animation sprite its atlas at startup: the "WildAnim" atlas comes from the atlas
 * manager's cache or is built from the current mission's texture, and the sprite is then sized
 * pixel-perfect.
 */
using UnityEngine;

public class JumpWildAnim_pre : ViewBase  {
    public UISprite JumpWildBg;
    public UIAtlas WildAtlas;
	// Use this for initialization
	private void Start () {
        safeUseDB();
        string url = "WildAnim";
        JumpWildBg.atlas = InitWildAnimRes(url, WildAtlas, false, false);
        JumpWildBg.MakePixelPerfect();
	}

    /// <summary>
    /// Returns the cached atlas if present; otherwise it builds one from the mission texture with
    /// modelAtlas, passing "line" only when ifDel is true. It returns null when neither the cache
    /// nor the pack has resName.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
        UIAtlas tmp = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tmp == null)
        {
            string usingMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D pic = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(usingMissionName, resName);
            if (pic != null)
            {
                if (ifDel)
                {
                    tmp = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(pic, resName, modelAtlas, "line");
                }
                else
                {
                    tmp = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(pic, resName, modelAtlas, string.Empty);
                }
            }
        }
        return tmp;
    }

}
