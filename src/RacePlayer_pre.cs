/*
 * Draws one row of the in-race leaderboard around the player. F_InitRacePlayer fetches a near-rank
 * entry by index from RaceDB, and SetInfo fills the row: background, reward label, self highlight,
 * scaled score and avatar. The avatar comes from a local Resources texture, a cached atlas image,
 * or a Facebook Graph picture answered in Picture_Callback. For the player's own row, the rank is
 * written to RaceDB.V_RaceRankNum, so the next refresh can tell whether the rank improved.
 * F_HideEff clears the highlights and sets m_IfNotEff, which keeps SelfImg off until a caller
 * resets the flag.
 */
using System;
using UnityEngine;
using Facebook.Unity;

public class RacePlayer_pre : ViewBase
{
    public GameObject RewardObj;
    public UILabel ReawrdLab;
    public GameObject RewardEff;

    public UISprite HeadIcon;
    public UISprite BackImg;
    public GameObject SelfImg;
    public UISprite VipFlag;
    public UISprite RankBack;
    public UILabel WinToRank;
    public UILabel RankNum;
    public UILabel ScoreNum;

    public UIAtlas NorImgAtlas;

    int m_index;
    RaceDB.RankInfo m_PlayerRankInfo;

    public GameObject Eff;
    /// <summary>
    /// While true, SetInfo does not turn SelfImg on for the player's own row.
    /// </summary>
    public Boolean m_IfNotEff;
    private string m_BKIsMe = "MyBg";
    private string m_BKNotVip = "OtherBg";
    private string m_BKIsMeReward = "MyBg";
    private string m_BKNotVipReward = "OtherBg";

    public GameObject RaceEff;

    GameObject m_RaceEff;

    string odlInfo = string.Empty;
    string odlFBInfo = string.Empty;

    public void F_InitRacePlayer(int index)
    {
        safeUseDB();
        m_index = index;
        m_PlayerRankInfo = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_index);
        if (m_PlayerRankInfo != null)
        {
            SetInfo();
        }
    }

    public void F_HideEff()
    {
        if (m_RaceEff != null)
        {
            Destroy(m_RaceEff.gameObject);
        }
        SelfImg.SetActive(false);
        RewardObj.SetActive(false);
        BackImg.spriteName = m_BKNotVip;
        m_IfNotEff = true;
    }

    void SetInfo()
    {
        // long.Parse throws if pts is not a whole-number string.
        long pts = long.Parse(m_PlayerRankInfo.pts);
        if (m_PlayerRankInfo.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
        {
            if (m_IfNotEff == false)
            {
                SelfImg.SetActive(true);
            }
            // Rank is 1-based and the all-rank list is 0-based, so rank 3 reads index 2. A
            // non-null entry there means this rank carries a reward.
            if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank) - 1) != null)
            {
                ReawrdLab.text = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank) - 1).reward;
                RewardObj.SetActive(true);
                // V_RaceRankNum still holds the rank from the previous refresh. A drop such as 5
                // to 3 means the player moved up, and turning RewardEff off and on restarts it.
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceRankNum > int.Parse(m_PlayerRankInfo.rank))
                {
                    RewardEff.SetActive(false);
                    RewardEff.SetActive(true);
                }
                BackImg.spriteName = m_BKIsMeReward;
            }
            else
            {
                RewardObj.SetActive(false);
                BackImg.spriteName = m_BKIsMe;
            }
            m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceRankNum = int.Parse(m_PlayerRankInfo.rank);
            // With zero points, the own row shows the WinToRank label in place of a rank number.
            if (pts == 0)
            {
                if (m_RaceEff != null)
                {
                    Destroy(m_RaceEff.gameObject);
                }
                WinToRank.enabled = true;
                RankNum.enabled = false;
                RankBack.enabled = false;
            }
            else
            {
                // RankNum still shows the previous rank because it is overwritten further down. A
                // difference therefore means the rank changed, and the rank effect is spawned.
                if (RankNum.text != m_PlayerRankInfo.rank)
                {
                    CreateEff();
                }
                WinToRank.enabled = false;
                RankNum.enabled = true;
                RankBack.enabled = true;
                if (m_PlayerRankInfo.Multiply > 1)
                {
                    if (ScoreNum.text != pts.ToString("n0"))
                    {
                        Eff.SetActive(false);
                        Eff.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (m_RaceEff != null)
            {
                Destroy(m_RaceEff.gameObject);
            }
            SelfImg.SetActive(false);
            if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank) - 1) != null)
            {
                ReawrdLab.text = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(m_PlayerRankInfo.rank) - 1).reward;
                RewardObj.SetActive(true);
                BackImg.spriteName = m_BKNotVipReward;
            }
            else
            {
                RewardObj.SetActive(false);
                BackImg.spriteName = m_BKNotVip;
            }
            WinToRank.enabled = false;
            RankNum.enabled = true;
            RankBack.enabled = true;
        }

        RankNum.text = m_PlayerRankInfo.rank;

        BackImg.transform.localScale = new Vector3(150, 105, 1);

     
        // The score is divided by 10000 when IfBigNum is set and by 100 otherwise. A positive
        // score below the divisor shows as 1, and zero or negative shows as 0. For example, 12345
        // shows 123 with the divisor 100 and 1 with 10000.
        if (m_ControlMgr.m_PhoneHelper.IfBigNum)
        {
            if (pts > 0)
            {
                pts = pts / 10000;
                if (pts == 0)
                {
                    pts = 1;
                }
            }
            else
            {
                pts = 0;
            }
        }
        else
        {
            if (pts > 0)
            {
                pts = pts / 100;
                if (pts == 0)
                {
                    pts = 1;
                }
            }
            else
            {
                pts = 0;
            }
        }
        ScoreNum.text = pts.ToString("n0");


        // Avatar order: a non-"0" avatar id with a texture under Icon/ comes first. Next is a
        // non-"0" FBID, using the cached atlas image or a 128x128 Graph request. Otherwise the
        // default sprite is used.
        if (m_PlayerRankInfo.avatar != "0" && Resources.Load("Icon/" + m_PlayerRankInfo.avatar) != null)
        {
            odlInfo = m_PlayerRankInfo.avatar;
            HeadIcon.atlas = NorImgAtlas;
            Texture2D temp = Resources.Load("Icon/" + m_PlayerRankInfo.avatar) as Texture2D;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, temp, "FBICON" + m_PlayerRankInfo.avatar, "AllPngWH", "FBHead");
            HeadIcon.transform.localScale = new Vector3(50, 50, 1);
        }
        else if (m_PlayerRankInfo.FBID != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_PlayerRankInfo.FBID, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon, m_PlayerRankInfo.FBID, "AllPngWH", string.Empty);
                HeadIcon.transform.localScale = new Vector3(50, 50, 1);
            }
            else
            {
                HeadIcon.atlas = NorImgAtlas;
                // The request is asynchronous. The row keeps the plain atlas until
                // Picture_Callback fills the image.
                FB.API((FBHelper.GetPictureURL(m_PlayerRankInfo.FBID, 128, 128)), HttpMethod.GET, Picture_Callback);
            }
            odlFBInfo = m_PlayerRankInfo.FBID;
        }
        else
        {
            HeadIcon.atlas = NorImgAtlas;
            HeadIcon.spriteName = "NotFBHead";
        }
    }
    /// <summary>
    /// On error it only logs and leaves the placeholder. On success it reads m_PlayerRankInfo.FBID
    /// as it stands when the reply arrives.
    /// </summary>
    void Picture_Callback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
        }
        else
        {
            // Unity compares a destroyed sprite equal to null, so a reply that arrives after the
            // row is gone is dropped.
            if (HeadIcon == null)
            {
                return;
            }
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, result.Texture, m_PlayerRankInfo.FBID, "AllPngWH", "FBHead");
            HeadIcon.transform.localScale = new Vector3(50, 50, 1);
            Debug.Log("头像加载完成");
        }
    }

    /// <summary>
    /// Spawns a copy of RaceEff at this row's local origin and keeps it in m_RaceEff, so later
    /// refreshes and F_HideEff can destroy it.
    /// </summary>
    void CreateEff()
    {
        m_RaceEff = Instantiate(RaceEff) as GameObject;
        m_RaceEff.name = "RaceEff";
        m_RaceEff.transform.parent = transform;
        m_RaceEff.transform.localScale = new Vector3(1,1,1);
        m_RaceEff.transform.localPosition = new Vector3(0,0,0);
    }
}
