using UnityEngine;
using Facebook.Unity;

/// <summary>
/// One received gift in the gift panel, filled from BagDB by index; its button claims the gift
/// through the father GiftSystem_pre, its second button (btn2) every gift at once.
/// </summary>
public class FriendInfo_pre : ViewBase
{
    public UISprite FriendIcon;
    public UILabel SendName;
    public UILabel Msg;
    public UILabel BonusNum;
    public UILabel TimeLab;
    public UILabel BtnLab;
    public UILabel BtnLab2;
    public BoxCollider BtnBox;

    private GiftSystem_pre m_parentScr;
    private BagDB.BagBonus m_BagInfo;
    private bool m_IsDownLoadIcon = false;

    public void F_initBagInfo(int index, GameObject father)
    {
        safeUseDB();
        m_parentScr = father.GetComponent<GiftSystem_pre>();
        m_BagInfo = m_ControlMgr.m_DBMgr.m_BagDB.F_GetRankByIndex(index);
        if (m_BagInfo == null)
        {
            return;
        }
        SendName.text = m_BagInfo.SendName;
        Msg.text = m_BagInfo.Msg;
        // "coins" is optional in the reply; without it the "bonus" value is shown.
        if (m_BagInfo.Msg2 != string.Empty)
        {
            BonusNum.text = m_BagInfo.Msg2;
        }
        else
        {
            BonusNum.text = m_BagInfo.Value;
        }
        TimeLab.text = m_BagInfo.Time;
        BtnLab.text = m_BagInfo.Btn;
        BtnLab2.text = m_BagInfo.Btn2;
    }

    /// <summary>
    /// Turns the claim button off, so a gift cannot be claimed again while a claim is pending.
    /// </summary>
    public void F_SetOffBagInfo()
    {
        BtnBox.enabled = false;
    }

    public void F_StartGetIcon()
    {
        if (m_BagInfo == null || m_BagInfo.FBId == "0" || m_BagInfo.FBId == string.Empty)
        {
            return;
        }
        if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_BagInfo.FBId, "AllPngWH"))
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(FriendIcon, m_BagInfo.FBId, "AllPngWH", string.Empty);
        }
        else if (!m_IsDownLoadIcon)
        {
            m_IsDownLoadIcon = true;
            FB.API(FBHelper.GetPictureURL(m_BagInfo.FBId, 64, 64), HttpMethod.GET, Picture_Callback);
        }
    }

    void Picture_Callback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("Friend picture failed: " + result.Error);
            return;
        }
        if (FriendIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(FriendIcon, result.Texture, m_BagInfo.FBId, "AllPngWH", "FBHead");
        }
    }

    private void OnClickButton()
    {
        if (m_BagInfo == null)
        {
            return;
        }
        m_parentScr.GetBouns(m_BagInfo.Id, 0);
    }

    /// <summary>
    /// Claims every gift in the bag (op 1).
    /// </summary>
    private void OnClickButton2()
    {
        if (m_BagInfo == null)
        {
            return;
        }
        m_parentScr.GetBouns(m_BagInfo.Id, 1);
    }
}
