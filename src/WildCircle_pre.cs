/*
 * Plays the wild symbol's circle animation. Start loads the "WildAnim" atlas and plays it at 16
 * frames per second. StopCircleAnim switches to the matching stop atlas and plays it once at 8
 * frames per second. InitWildAnimRes reuses an atlas that AtlasMgr already holds under the name.
 * Otherwise it builds one from the pack texture, using WildAtlas as the model, and returns null if
 * neither is found.
 */
using UnityEngine;

public class WildCircle_pre : ViewBase
{
    public UISprite CircleBg;

    public UIAtlas WildAtlas;

	// Use this for initialization
	void Start () {
        safeUseDB();

        string resName = "WildAnim";
        CircleBg.atlas = InitWildAnimRes(resName, WildAtlas);
        CircleBg.MakePixelPerfect();
        GetComponentInChildren<UISpriteAnimation>().framesPerSecond = 16;
	}

    public void StopCircleAnim(string StopNum)
    {
        Debug.LogError("WILD转动停止");

        // For example, "2" loads "StopCircleWild2".
        string resName = "StopCircleWild" + StopNum;
        CircleBg.atlas = InitWildAnimRes(resName, WildAtlas);
        CircleBg.MakePixelPerfect();

        // Reset restarts at the first frame, so the stop animation plays from its beginning.
        GetComponentInChildren<UISpriteAnimation>().Reset();
        GetComponentInChildren<UISpriteAnimation>().framesPerSecond = 8;
        GetComponentInChildren<UISpriteAnimation>().loop = false;
    }

    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // Looks for an already built atlas by name before loading the texture.
        UIAtlas NewAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (NewAtlas == null)
        {
            string resPackageName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPackageName, resName);
            if (tex != null)
            {
                NewAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, modelAtlas, string.Empty);
            }
        }

        return NewAtlas;
    }
}
