using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievements and leaderboards of the Amazon build. The Amazon game service is not part of this
/// program, so the helper keeps what it would report: the progress of each achievement and the
/// last value of each leaderboard.
/// </summary>
public class AmazonHelper : ViewBase
{
    public enum EM_AchievementsId
    {
        bigWin5,
        megaWin5,
    }

    public enum EM_LeaderBoardsId
    {
        levelLeader,
    }

    public Dictionary<EM_AchievementsId, int> m_Achievements = new Dictionary<EM_AchievementsId, int>();
    public Dictionary<EM_LeaderBoardsId, long> m_LeaderBoards = new Dictionary<EM_LeaderBoardsId, long>();

    public void F_AddAchievement(EM_AchievementsId Id)
    {
        int count;
        m_Achievements.TryGetValue(Id, out count);
        m_Achievements[Id] = count + 1;
        Debug.Log("Achievement " + Id + ": " + m_Achievements[Id]);
    }

    public void F_SetLeaderBoardsValue(EM_LeaderBoardsId Id, long Value)
    {
        m_LeaderBoards[Id] = Value;
        Debug.Log("LeaderBoard " + Id + ": " + Value);
    }
}
