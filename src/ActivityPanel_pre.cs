/*
 * Fills one promotional panel. InitActivityPanel stores which entry it shows, then either finds
 * the background image already cached or downloads it, and both paths end in DownFinsh_CallBack.
 * That callback puts the image on MySprite and, by the stored type, writes purchase figures
 * (looked up by value) or piggy figures (looked up by index) into the labels. PlayTweenAnim fades
 * all seven widgets together, and InitLab sets the amount label on its own.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class ActivityPanel_pre : ViewBase {
    public UISprite MySprite;
    public UILabel MyLab;
    public UILabel VipPoint2;
    public UILabel Coins3;
    public UILabel Coins2;
    public UILabel Price2;
    public GameObject ButtomBg;
    /// <summary>
    /// Position in the propaganda list; only the piggy type reads it.
    /// </summary>
    private int index;
    /// <summary>
    /// Position in m_aPurchases; only the shop type reads it.
    /// </summary>
    private int value;
    private int type;
    private string m_BackImg = string.Empty;

    public void PlayTweenAnim(bool playForward) {
        // Every widget here must carry a TweenAlpha, because GetComponent returns null otherwise
        // and the call throws.
        MySprite.gameObject.GetComponent<TweenAlpha>().Play(playForward);
        MyLab.gameObject.GetComponent<TweenAlpha>().Play(playForward);
        VipPoint2.gameObject.GetComponent<TweenAlpha>().Play(playForward);
        Coins3.gameObject.GetComponent<TweenAlpha>().Play(playForward);
        Coins2.gameObject.GetComponent<TweenAlpha>().Play(playForward);
        Price2.gameObject.GetComponent<TweenAlpha>().Play(playForward);
        ButtomBg.gameObject.GetComponent<TweenAlpha>().Play(playForward);
    }

    public void InitLab(string LabString) {
        // int.Parse throws on non-digit text. The n0 format adds group separators and no decimals,
        // so in an English culture "2500000" becomes "$2,500,000".
        MyLab.text = "$" + (int.Parse(LabString)).ToString("n0");
        MyLab.enabled = true;
    }

    public void InitActivityPanel(int tmpIndex, string Id, int tmpType, string image, int tmpValue) {
        index = tmpIndex;
        value = tmpValue;
        type = tmpType;

        // The cache path is the hash of the image string under panel/, so the same image always
        // maps to the same file.
        m_BackImg = "panel/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(image);

        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg)) {
            // A cached file skips the download but still runs the same callback, so both paths
            // fill the panel in one place.
            DownFinsh_CallBack(string.Empty);
        }
        else {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(image, m_BackImg, new NetManager.RequestCallbackStringTable(DownFinsh_CallBack));
        }
    }

    private void DownFinsh_CallBack(string xml) {
        // The download can finish after this panel's objects are destroyed. Unity's null check on
        // a destroyed label stops the update in that case.
        if (VipPoint2 == null) {
            return;
        }

        Texture2D Pic_PNG = null;
        Pic_PNG = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MySprite, m_BackImg, Pic_PNG, "AllPngWH", string.Empty);
        if (type == (int)ActivityPanelType.Shop) {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count > 0) {
                VipPoint2.text = "Vip Points +" + (m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[value].vippo).ToString("n0");
                Price2.text = "ONLY $" + m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[value].price;
                Coins2.text = "$" + (m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[value].value).ToString("n0");
                ButtomBg.SetActive(true);
            }
        }
        else if (type == (int)ActivityPanelType.Piggy) {
            // The piggy string is split on underscores and fields 1 to 4 are used. For example,
            // "x_4.99_1000_5000_20" gives ONLY $4.99, SAVED $1,000, TOTAL $5,000 and Vip Points
            // +20. Fields 2 to 4 must parse as long.
            Price2.text = "ONLY $" + m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(index).piggy.Split(new char[]{'_'})[1];
            Coins3.text = "SAVED  $" + long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(index).piggy.Split(new char[]{'_'})[2]).ToString("n0");
            Coins2.text = "TOTAL  $" + long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(index).piggy.Split(new char[]{'_'})[3]).ToString("n0");
            VipPoint2.text = "Vip Points +" + long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(index).piggy.Split(new char[]{'_'})[4]).ToString("n0");
            ButtomBg.SetActive(true);
        }
    }
}
