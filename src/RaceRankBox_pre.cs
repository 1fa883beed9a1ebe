/*
 * Draws one entry of the full leaderboard list. F_InitRankBox reads the entry at the given index
 * from RaceDB's all-rank list, and SetRankInfo shows the rank, rank background, VIP flag, scaled
 * score, nickname, self flag and avatar. The avatar follows the same order as the in-race player
 * row. A failed Facebook picture fetch sets the entry's FBID to "0", so later redraws of that
 * entry go straight to the default picture.
 */
using UnityEngine;
using Facebook.Unity;

public class RaceRankBox_pre : ViewBase
{
    public UISprite TopNumIcon;
    public UISprite HeadIcon;
    public UISprite VipFlag;
    public UISprite RankBack;
    public GameObject SelfFlag;
    public UILabel NickName;
    public UILabel ScoreNum;
    public UILabel RankNum;

    public UIAtlas NorImgAtlas;

    RaceDB.RankInfo m_Rank;

    string m_Top1Str = "OtherLeveBg";
    string m_Top2Str = "OtherLeveBg";
    string m_Top3Str = "OtherLeveBg";
    string m_TopOtherStr = "MyLeveBg";

    string m_RankTop = "TopRankOther";
    string m_RankNotTop = "RankOther";
    string m_RankVip = "RankVip";

    public void F_InitRankBox(int index)
    {
        safeUseDB();
        m_Rank = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(index);
        if (m_Rank != null)
        {
            SetRankInfo();
        }
    }

    void SetRankInfo()
    {
        int rank = int.Parse(m_Rank.rank);

        // Ranks 1 to 3 each name their own sprite and anything above 3 uses the other one. A rank
        // of 0 or below falls to the default case and leaves the sprite unchanged.
        if (rank > 3)
        {
            TopNumIcon.spriteName = m_TopOtherStr;
        }
        else
        {
            switch (rank)
            {
                case 1:
                    TopNumIcon.spriteName = m_Top1Str;
                    break;
                case 2:
                    TopNumIcon.spriteName = m_Top2Str;
                    break;
                case 3:
                    TopNumIcon.spriteName = m_Top3Str;
                    break;
                default:
                    break;
            }
        }

        RankNum.enabled = true;
        RankNum.text = m_Rank.rank;
        TopNumIcon.enabled = true;
        

        if (m_Rank.VipLv > 0)
        {
            VipFlag.enabled = true;
        }
        else
        {
            VipFlag.enabled = false;
        }

        // long.Parse throws if pts is not a whole-number string.
        long pts = long.Parse(m_Rank.pts);

        // Same scaling as the player row: a positive score below the divisor shows 1, zero shows 0.
        if (m_ControlMgr.m_PhoneHelper.IfBigNum)
        {
            // The zero test checks the raw string, not the value. For example, "50" gives 50 / 100
            // = 0 and becomes 1, while "-250" gives -2 and stays negative.
            pts = pts / 10000;
            if (pts == 0 && m_Rank.pts != "0")
            {
                pts = 1;
            }
        }
        else
        {
            pts = pts / 100;
            if (pts == 0 && m_Rank.pts != "0")
            {
                pts = 1;
            }
        }

        ScoreNum.text = pts.ToString("n0");

        NickName.text = m_Rank.Nick;


        // The self flag appears only on the entry whose UserId matches the logged-in user.
        if (m_Rank.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
        {
            SelfFlag.SetActive(true);
        }
        else
        {
            SelfFlag.SetActive(false);
        }

        // A local Icon/ texture wins over the Facebook picture. The default sprite is set first,
        // so the icon has a valid sprite before the texture swap.
        if (m_Rank.avatar != "0" && Resources.Load("Icon/" + m_Rank.avatar) != null)
        {
            HeadIcon.atlas = NorImgAtlas;
            HeadIcon.spriteName = "NotFBHead";
            Texture2D temp = Resources.Load("Icon/" + m_Rank.avatar) as Texture2D;
              m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, temp, "FBICON" + m_Rank.avatar, "AllPngWH", "FBHead");
            HeadIcon.transform.localScale = new Vector3(50, 50, 1);
        }
        else if(m_Rank.FBID != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_Rank.FBID, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon, m_Rank.FBID, "AllPngWH", string.Empty);
                HeadIcon.transform.localScale = new Vector3(50, 50, 1);
            }
            else
            {
                // A placeholder is shown until Picture_Callback replaces it with the downloaded
                // picture.
                HeadIcon.atlas = NorImgAtlas;
                HeadIcon.spriteName = "RankNotPic";
                FB.API((FBHelper.GetPictureURL(m_Rank.FBID, 128, 128)), HttpMethod.GET, Picture_Callback);
            }
        }
        else
        {
            HeadIcon.atlas = NorImgAtlas;
            HeadIcon.spriteName = "RankNotPic";
        }
    }
    void Picture_Callback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            // Clearing FBID makes the next SetRankInfo for this entry skip the Graph request and
            // use the default picture.
            m_Rank.FBID = "0";
        }
        else
        {
            if (HeadIcon == null)
            {
                return;
            }
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, result.Texture, m_Rank.FBID, "AllPngWH", "FBHead");
            HeadIcon.transform.localScale = new Vector3(50, 50, 1);
            Debug.Log("头像加载完成");
        }
    }
}
