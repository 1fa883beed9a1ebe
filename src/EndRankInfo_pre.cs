using UnityEngine;

/// <summary>
/// One row of the top ranks of the race that just ended, filled from RaceDB by 0-based index;
/// the end panel also uses one as the pinned row of the player's own rank.
/// </summary>
public class EndRankInfo_pre : ViewBase
{
    public UILabel RankNum;
    public UILabel NickName;
    public UILabel ScoreNum;
    public UILabel RewardNum;
    public UISprite VipFlag;
    public GameObject SelfFlag;

    RaceDB.RankInfo m_Rank;

    public void F_InitRankBox(int index)
    {
        safeUseDB();
        m_Rank = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRankRewardInfo(index);
        if (m_Rank != null)
        {
            SetRankInfo();
        }
    }

    void SetRankInfo()
    {
        RankNum.text = m_Rank.rank;
        NickName.text = m_Rank.Nick;
        RewardNum.text = m_Rank.reward;

        // Points are shown scaled as on the race panel; a positive score shows at least 1.
        long pts = long.Parse(m_Rank.pts);
        long shown = m_ControlMgr.m_PhoneHelper.IfBigNum ? pts / 10000 : pts / 100;
        if (pts > 0 && shown == 0)
        {
            shown = 1;
        }
        ScoreNum.text = shown.ToString("n0");

        VipFlag.enabled = m_Rank.VipLv > 0;
        SelfFlag.SetActive(m_Rank.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId);
    }
}
