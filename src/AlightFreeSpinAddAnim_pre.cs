/*
 * Loads the "FreeSpinAdd" image from the current mission's resource pack and applies it to the
 * background sprite through the atlas manager.
 */
using UnityEngine;

public class AlightFreeSpinAddAnim_pre : ViewBase {
	public UISprite AlightIconBg;
	public UILabel AlightIconLabel;

	// Use this for initialization
	void Start () {
		safeUseDB();
		string pngName = "FreeSpinAdd";
		string pName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pName,pngName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(AlightIconBg,pngName,tex,"AllPngWH",string.Empty);
	}
}
