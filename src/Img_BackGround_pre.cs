/*
 * Swaps its sprite's image at runtime using a texture loaded by name through the resource helper
 * and passed to the atlas manager, and it can destroy its own game object.
 */
using UnityEngine;

public class Img_BackGround_pre : ViewBase {
    public UISprite ddd;
	// Use this for initialization
	void Start () {
        safeUseDB();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   public void destroysprite(string m_BackImg)
    {
        Texture2D PicData = null;
        PicData = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ddd, m_BackImg, PicData, "AllPngWH", "active");
        
    }

   public void DEs() {
       Destroy(gameObject);
   }
}
