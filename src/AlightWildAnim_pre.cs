/*
 * Sets the wild animation background's atlas on startup, reusing a cached atlas or else building
 * one from a texture in the current mission's resource pack, then resizes the sprite to its pixel
 * size.
 */
using UnityEngine;

public class AlightWildAnim_pre : ViewBase
{
	public UISprite AlightWildBg ;
	public UIAtlas WildAtlas ;
	
	void Start()
	{
		safeUseDB();
		string strAnimName = "WildAnim";
		// Passes ifDel as false, so an atlas built here gets an empty string as the last argument
		// instead of "line".
		AlightWildBg.atlas = InitWildAnimRes(strAnimName , WildAtlas,false , false);
		AlightWildBg.MakePixelPerfect();
	}
	
	/// <summary>
	/// 根据读取的资源确定是否赋值
	/// </summary>
	/// <param name="resName">资源名称</param>
	/// <param name="modelAtlas">克隆资源</param>
	/// <param name="ifDel">是否删除</param>
	/// <param name="ifBox">是否box标题图</param>
	/// <returns></returns>
	private UIAtlas InitWildAnimRes(string resName , UIAtlas modelAtlas , bool ifDel , bool ifBox = false)
	{
		// The atlas manager's cache is checked first; on a hit the cached atlas is returned and
		// the resource pack is not read.
		UIAtlas tempRes = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if(tempRes == null)
		{
			string tempGId = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D temp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempGId , resName);
			// If the pack has no such texture either, tempRes stays null and that null becomes the
			// sprite's atlas.
			if(temp != null)
			{
				if(ifDel == true )
				{
					tempRes = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(temp , resName , modelAtlas,"line");
				}
				else 
				{
					tempRes = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(temp , resName , modelAtlas,string.Empty);
				}
				
			}
		}
		return tempRes ;
	}
}
