// The game's server stand-in: the player state it keeps in memory (one guest player), with the few rules the
// replies need: levels and experience, bet tiers by level, the hourly claim, the daily wheel, daily tasks, gifts
// and a tournament. Plain values, not the real game's economy.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Machine
    {
        public int Id;
        public string Name;
        public int UnlockLevel;
        public int Reels = 5;
        public int Rows = 3;
        /// <summary>Icons are drawn from 1..Icons.</summary>
        public int Icons = 8;
        /// <summary>Lines played when the spin request does not say.</summary>
        public int Lines = 20;
        public long LastBet;
    }

    public class DailyTask
    {
        public int Index;
        public string Content;
        /// <summary>"1" counts spins, "2" coins won, "3" coins bet.</summary>
        public string Type;
        public long Target;
        public long Finish;
        public long Bonus;
        public bool Collected;
        public bool Finished { get { return Finish >= Target; } }
    }

    public class Gift
    {
        public int Id;
        public string From = "Slots";
        public string Msg = "A gift for you";
        public long Coins;
        public DateTime Time = DateTime.Now;
    }

    public class NewsItem
    {
        public int Index;
        public string Title;
        public string Msg;
    }

    public class Tournament
    {
        public string Id = "1";
        public bool Open = true;
        public int LengthSeconds = 24 * 3600;
        public DateTime EndsAt = DateTime.Now.AddHours(12);
        public long Pool = 1000000;
        public int Players = 1;
        /// <summary>The player's points: coins won while the tournament runs.</summary>
        public long Points;
        public int SecondsLeft { get { return Math.Max(0, (int)(EndsAt - DateTime.Now).TotalSeconds); } }
    }

    public class Player
    {
        public string UserId = "100001";
        public string Uuid = string.Empty;
        public string Name = "Guest";
        public string Avatar = "0";
        /// <summary>True until the first loading2 has been answered (its player@isnew).</summary>
        public bool IsNew = true;
        /// <summary>The game version the client last sent with loading2 ("v"); loading2 and getVersion answer
        /// with it, so no forced update is asked for.</summary>
        public string GameVersion = "0";
        /// <summary>The newest version the server offers (loading2 and getVersion); null offers the client's own.</summary>
        public string NewestVersion;
        /// <summary>When true, loading2's root/game carries guide="1", which the client takes as the tutorial
        /// being switched off (SettingDB.V_NoviceTips = 1), so spins go to the server.</summary>
        public bool GuideOff = true;

        public long Coins = 100000;
        public int Diamonds = 0;
        public int Level = 1;
        /// <summary>Total experience.</summary>
        public long Exp = 0;
        public int VipLevel = 0;
        public int VipPoints = 0;
        /// <summary>VIP level n needs VipThresholds[n] points. The client keeps at most seven levels.</summary>
        public List<int> VipThresholds = new List<int> { 0, 100, 500, 2000, 10000, 50000, 200000 };

        /// <summary>All bet tiers; the player may use the first 4 + Level of them.</summary>
        public List<long> BetTiers = new List<long> { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000 };
        /// <summary>Coins given when a level is reached: LevelUpBonusPerLevel * new level.</summary>
        public long LevelUpBonusPerLevel = 1000;
        public long LastLevelUpBonus = 0;

        public List<Machine> Machines = new List<Machine>
        {
            new Machine { Id = 101, Name = "ClassicSevens", UnlockLevel = 1 },
            new Machine { Id = 102, Name = "FruitParty", UnlockLevel = 1 },
            new Machine { Id = 103, Name = "GoldRush", UnlockLevel = 3 },
            new Machine { Id = 104, Name = "WildWest", UnlockLevel = 5, Rows = 4 },
        };

        /// <summary>Hourly claim: ClaimCoins every ClaimIntervalSeconds. Claimable at the start.</summary>
        public long ClaimCoins = 1000;
        public int ClaimIntervalSeconds = 3600;
        public DateTime LastClaim = DateTime.Now.AddHours(-1);

        /// <summary>The daily wheel's prizes; one spin a day.</summary>
        public List<long> WheelPrizes = new List<long> { 5000, 10000, 20000, 8000, 50000, 15000, 30000, 100000 };
        public DateTime LastWheelDay = DateTime.MinValue;

        public long FbLikeBonus = 5000;
        public bool FbLiked;
        public long PiggyCoins = 0;
        public long HighestWin;
        public long HighestWinRatio;

        public List<DailyTask> Tasks = NewTasks();
        public long TasksTotalBonus = 10000;
        public bool TasksTotalCollected;

        public List<Gift> Gifts = new List<Gift> { new Gift { Id = 1, Msg = "Welcome gift", Coins = 1000 } };
        public List<NewsItem> News = new List<NewsItem> { new NewsItem { Index = 1, Title = "Welcome", Msg = "Welcome to the slots!" } };
        public Tournament Tournament = new Tournament();

        /// <summary>Draws the reels; set a seeded one for repeatable spins.</summary>
        public Random Random = new Random();

        public static List<DailyTask> NewTasks()
        {
            return new List<DailyTask>
            {
                new DailyTask { Index = 1, Content = "Spin 50 times", Type = "1", Target = 50, Bonus = 2000 },
                new DailyTask { Index = 2, Content = "Win 20,000 coins", Type = "2", Target = 20000, Bonus = 3000 },
                new DailyTask { Index = 3, Content = "Bet 100,000 coins", Type = "3", Target = 100000, Bonus = 5000 },
            };
        }

        // ---- levels and experience ----

        /// <summary>Level n to n + 1 takes LevelStepExp * n experience; a spin gives one per coin bet.</summary>
        public long LevelStepExp = 20000;

        public long LevelSpan(int level) { return LevelStepExp * level; }

        /// <summary>Total experience at which level n starts.</summary>
        public long ExpAtLevel(int level) { return LevelStepExp * level * (level - 1) / 2; }

        public long CutExp { get { return Exp - ExpAtLevel(Level); } }
        public long ExpUp { get { return LevelSpan(Level); } }
        public long CutExpUp { get { return Math.Max(0, ExpUp - CutExp); } }

        /// <summary>Adds experience, takes every level it reaches and pays each level's bonus.</summary>
        public int AddExp(long exp)
        {
            Exp += exp;
            int gained = 0;
            while (Exp >= ExpAtLevel(Level + 1))
            {
                Level++;
                gained++;
                LastLevelUpBonus = LevelUpBonusPerLevel * Level;
                Coins += LastLevelUpBonus;
            }
            return gained;
        }

        public List<long> Bets
        {
            get { return BetTiers.GetRange(0, Math.Min(BetTiers.Count, 4 + Level)); }
        }

        /// <summary>The top bet the next level opens, or the current top bet when none is left.</summary>
        public long NextLevelBet
        {
            get { int n = Math.Min(BetTiers.Count, 4 + Level + 1); return BetTiers[n - 1]; }
        }

        public Machine FindMachine(int id)
        {
            foreach (Machine m in Machines) if (m.Id == id) return m;
            return null;
        }

        // ---- hourly claim ----

        public int ClaimSecondsPassed { get { return Math.Max(0, (int)(DateTime.Now - LastClaim).TotalSeconds); } }
        public int ClaimSecondsLeft { get { return Math.Max(0, ClaimIntervalSeconds - ClaimSecondsPassed); } }

        /// <summary>Pays the claim if its interval has passed; returns the coins paid (0 if not yet).</summary>
        public long Claim()
        {
            if (ClaimSecondsLeft > 0) return 0;
            LastClaim = DateTime.Now;
            Coins += ClaimCoins;
            return ClaimCoins;
        }

        // ---- daily tasks ----

        public int TasksLeft
        {
            get { int n = 0; foreach (DailyTask t in Tasks) if (!t.Finished) n++; return n; }
        }

        public void CountTasks(long bet, long win)
        {
            foreach (DailyTask t in Tasks)
            {
                long add = t.Type == "1" ? 1 : t.Type == "2" ? win : bet;
                t.Finish = Math.Min(t.Target, t.Finish + add);
            }
        }

        /// <summary>Collects a finished task's bonus, or with index 100 the all-tasks bonus; returns the coins.</summary>
        public long CollectTask(int index)
        {
            if (index == 100)
            {
                if (TasksLeft > 0 || TasksTotalCollected) return 0;
                TasksTotalCollected = true;
                Coins += TasksTotalBonus;
                return TasksTotalBonus;
            }
            foreach (DailyTask t in Tasks)
            {
                if (t.Index != index || !t.Finished || t.Collected) continue;
                t.Collected = true;
                Coins += t.Bonus;
                return t.Bonus;
            }
            return 0;
        }

        public void ResetTasks()
        {
            Tasks = NewTasks();
            TasksTotalCollected = false;
        }
    }
}
