/*
 * Fills a friend row with a name and a level, then shows the avatar. It uses the atlas image when
 * one is cached, and otherwise fetches it once through the Graph API and caches the result.
 */
using UnityEngine;
using Facebook.Unity;

public class GameFriendInfo_pre : ViewBase {

    public UISprite GiftsIcon;
    public UILabel GiftsName;
    public UILabel GiftsLv;
    private bool m_IsDownLoadIcon = false;
    private string m_FBID = string.Empty;
    /// <summary>
    /// Stores the ID that F_StartGetIcon relies on, so this must run first.
    /// </summary>
    public void F_initGiftsInfo(int level, string FBID, string name, GameObject parent) {
        safeUseDB();

        m_FBID = FBID;
        GiftsName.text = name;
        GiftsLv.text = level.ToString();
    }
    public void F_StartGetIcon() {
        // An ID of "0" means no avatar is fetched.
        if (m_FBID != "0") {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_FBID, "AllPngWH")) {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(GiftsIcon, m_FBID, "AllPngWH", string.Empty);
            }
            else
            {
                // The flag blocks a second request while one is pending or after one finished. It
                // is not reset on error, so this row never retries a failed fetch.
                if (!m_IsDownLoadIcon)
                {
                    m_IsDownLoadIcon = true;

                    FB.API(FBHelper.GetPictureURL(m_FBID, 64, 64), HttpMethod.GET, Picture_Callback);
                }
            }
        }
    }
    void Picture_Callback(IGraphResult result) {
        if (result.Error != null) {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        Debug.Log("排行头像加载完成");

        if (GiftsIcon != null)
        {
            // Caches the texture under the ID in "AllPngWH" so later rows find it through
            // F_IsImgInResDic; the scale shows it at 76 by 76 units.
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(GiftsIcon, result.Texture, m_FBID, "AllPngWH", "FBHead");
            GiftsIcon.transform.localScale = new Vector3(76, 76, 1);

        }
    }
    void Start() {
    
    }
}
