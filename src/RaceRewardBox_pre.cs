/*
 * Shows the reward and rank text for the entry at the given index of RaceDB's all-rank list, and
 * leaves the labels unchanged when that index has no entry.
 */
using UnityEngine;

public class RaceRewardBox_pre : ViewBase
{
    public UILabel rewardNum;
    public UILabel RankNum;

    RaceDB.RankInfo m_Rank;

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
        rewardNum.text = m_Rank.reward;
        RankNum.text = m_Rank.rank;
    }
}
