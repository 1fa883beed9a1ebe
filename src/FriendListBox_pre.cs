/*
 * Shows one friend entry. F_CreatFriendBox stores a list index before Start, and Start fetches the
 * sorted friend at that index and, if one is found, fills level, name, VIP badge and head picture.
 * The picture comes from the atlas cache under the friend's FBID when present. Otherwise it comes
 * from a 64 by 64 Facebook Graph request, whose callback adds it to the cache.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;
using Facebook.Unity;

public class FriendListBox_pre : ViewBase {
    public UISprite VipImg;
    public UISprite HeadImg;
    public UILabel LevelStr;
    public UILabel NameStr;
    private int m_Index;
    private LevelDB.FBFriendSort m_info;

    public void F_CreatFriendBox(int index) {
        m_Index = index;
    }

    private void Start() {
        safeUseDB();

        m_info = m_ControlMgr.m_DBMgr.m_LvDB.F_GetFriendSortByIndex(m_Index);
        if (m_info != null) {
            ShowInfo();
        }
    }

    private void ShowInfo() {
        // The level is wrapped in NGUI colour markup and placed in the {0} slot of string 10022.
        string temp = "[f4f627]" + m_info.LV + "[-]";
        string template = m_ControlMgr.m_DBMgr.F_GetStrById(10022);
        string display = string.Format(template, temp);
        LevelStr.text = display;
        NameStr.text = m_info.nick;
        if (m_info.vipLv > 0) {
            VipImg.enabled = true;
        }
        else {
            VipImg.enabled = false;
        }

        if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBID, "AllPngWH")) {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadImg, m_info.FBID, "AllPngWH", string.Empty);
        }
        else {
            FB.API(FBHelper.GetPictureURL(m_info.FBID, 64, 64, null), Facebook.Unity.HttpMethod.GET, Picture_Callback);
        }
    }

    private void Picture_Callback(IGraphResult result) {
        if (result.Error != null) {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }

        // The request can return after this entry is destroyed; in that case the method stops
        // instead of touching a dead sprite.
        if (HeadImg == null) {
            return;
        }

        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadImg, result.Texture, m_info.FBID, "AllPngWH", "FBHead");
        Debug.Log("头像加载完成");
        // The picture is displayed at 80 by 80 whatever size the fetched texture has.
        HeadImg.transform.localScale = new Vector3(80, 80, 1);
    }
}
