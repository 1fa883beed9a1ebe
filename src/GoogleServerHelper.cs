/*
 * Keeps a table from each EM_AchievementsId value to an achievement id string and an integer
 * addVal. InitAchievement fills m_AchievementId with one entry per enum value, fourteen in all.
 * Start, GoogleShowAchievementsUI and GoogleShowLeaderboardUI have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoogleServerHelper:ViewBase
{
    //成就
    private Dictionary<EM_AchievementsId, AchievementAddValueInfo> m_AchievementId = new Dictionary<EM_AchievementsId, AchievementAddValueInfo>();

    public enum EM_AchievementsId
    {
        Level10,//玩家等级10
        Level50,//玩家等级50
        Level100,//玩家等级100
        VipLevel1,//玩家vip等级1
        VipLevel10,//玩家vip等级10
        Spin100,//玩家spin100次
        bigWin5,//玩家5次bigWin
        megaWin5,//玩家5次megaWin
        freeSpin10,//10次bonus金额>0
        bonusGame10,//玩家bonusgame达到10次
        BestWin,//历史最佳slot
        BestWinRatio,//历史最好下注比
        BestTournamentWin,//玩家最佳排行榜奖励
        HighestLevel//玩家最高VIP等级
    }

	/// <summary>
	/// Pairs an achievement id string with its addVal; private to this class.
	/// </summary>
	class AchievementAddValueInfo
	{
		public string id = string.Empty;
		public int addVal;
	}

    void Start()
    {

    }

    /// <summary>
    /// Both Show methods have empty bodies, so calling them does nothing.
    /// </summary>
    public void GoogleShowAchievementsUI()
    {
        
    }

    public void GoogleShowLeaderboardUI()
	{
        
	}


    /// <summary>
    /// Creates a new info object for each entry, so no two keys share one instance. Dictionary.Add
    /// throws on a key already present, so a second call on the same component throws at the first
    /// entry. The three Level and two VipLevel entries get addVal 100, Spin100 gets 5, bigWin5 and
    /// megaWin5 get 20, and the rest get 10.
    /// </summary>
    void InitAchievement()
    {
        AchievementAddValueInfo Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_LEVEL10";
        Info.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.Level10, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_LEVEL50";
        Info.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.Level50, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_LEVEL100";
        Info.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.Level100, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_VIPLEVEL1";
        Info.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.VipLevel1, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_VIPLEVEL10";
        Info.addVal = 100;
        m_AchievementId.Add(EM_AchievementsId.VipLevel10, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_SPIN100";
        Info.addVal = 5;
        m_AchievementId.Add(EM_AchievementsId.Spin100, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_BIGWIN5";
        Info.addVal = 20;
        m_AchievementId.Add(EM_AchievementsId.bigWin5, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_MEGAWIN5";
        Info.addVal = 20;
        m_AchievementId.Add(EM_AchievementsId.megaWin5, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_FREESPIN10";
        Info.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.freeSpin10, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_BONUSGAME10";
        Info.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.bonusGame10, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_BESTWIN";
        Info.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.BestWin, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_BESTWINRATIO";
        Info.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.BestWinRatio, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_BESTTOURNAMENTWIN";
        Info.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.BestTournamentWin, Info);

        Info = new AchievementAddValueInfo();
        Info.id = "YOUR_ACHIEVEMENT_ID_HIGHESTLEVEL";
        Info.addVal = 10;
        m_AchievementId.Add(EM_AchievementsId.HighestLevel, Info);
    }

}
