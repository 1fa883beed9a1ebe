// The game's server stand-in: replies for SettingDB (ranking, daily tasks, statistics, avatar) and RaceDB (the
// tournament).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    internal static partial class Replies
    {
        // ---- SettingDB ----

        /// <summary>SettingDB.AllPlayerRank_CallBack1: root/week@type (must equal the posted type) and leftTime,
        /// root/month@leftTime, and r rows (rank, fb, score, p_name, avatar, bonus) under all, month and week: the
        /// race's rivals and the player by score (a rival's week score its race points, its month 4 and all-time 20
        /// times that; the player's its coins), the week's and month's paid ranks with the race's rewards, and last the
        /// player's own row again, which carries "myself".</summary>
        private static string Ranking(Server s, ReceivedRequest req, Player p)
        {
            DateTime now = DateTime.Now;
            DateTime monthEnd = new DateTime(now.Year, now.Month, 1).AddMonths(1);
            DateTime weekEnd = now.Date.AddDays(7 - (int)now.DayOfWeek);
            return Root(E("all", RankRows(p, 20, false)),
                E("month", A("leftTime", (int)(monthEnd - now).TotalSeconds), RankRows(p, 4, true)),
                E("week", A("type", Int(req, "type", 0)), A("leftTime", (int)(weekEnd - now).TotalSeconds), RankRows(p, 1, true)));
        }

        private static List<XElement> RankRows(Player p, long times, bool paid)
        {
            List<Tournament.Rival> all = p.Tournament.Rivals.ConvertAll(r => new Tournament.Rival { Name = r.Name, FbId = r.FbId, Avatar = r.Avatar, Points = r.Points * times });
            all.Add(new Tournament.Rival { Name = p.Name, FbId = "", Avatar = p.Avatar, Points = p.Coins, UserId = p.UserId });
            all.Sort((a, b) => b.Points.CompareTo(a.Points));
            List<XElement> rows = new List<XElement>();
            for (int i = 0; i < all.Count; i++)
                rows.Add(RankRow(all[i], i + 1, paid && i < p.Tournament.Rewards.Count ? p.Tournament.Rewards[i].ToString() : "", false));
            int me = all.FindIndex(r => r.UserId == p.UserId);
            rows.Add(RankRow(all[me], me + 1, "", true));
            return rows;
        }

        private static XElement RankRow(Tournament.Rival r, int rank, string bonus, bool myself)
        {
            return E("r", myself ? A("myself", 1) : null, A("rank", rank), A("fb", r.FbId), A("score", r.Points), A("p_name", r.Name),
                A("avatar", r.Avatar), A("bonus", bonus));
        }

        /// <summary>SettingDB.DailyTasks_CallBack: root/dailyTasks@left (tasks not finished), bonus (the all-tasks
        /// bonus), isCollect, leftTime (whole seconds: DailyTasks_pre int.Parses it), pop, reset, and one task per
        /// task.</summary>
        private static XElement DailyTasksNode(Player p)
        {
            XElement e = E("dailyTasks", A("left", p.TasksLeft), A("bonus", p.TasksTotalBonus), A("isCollect", TF(p.TasksTotalCollected)),
                A("leftTime", (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds), A("pop", "false"), A("reset", "false"));
            foreach (DailyTask t in p.Tasks)
                e.Add(E("task", A("index", t.Index), A("icon", t.Type), A("content", t.Content), A("target", t.Target),
                    A("finish", t.Finish), A("bonus", t.Bonus), A("isFinish", TF(t.Finished)), A("isCollect", TF(t.Collected)),
                    A("pop", TF(t.Pop)), A("type", t.Type), t.Type == "13" ? A("rateBonus", p.RateBonus) : null));
            return e;
        }

        private static string Tasks(Server s, ReceivedRequest req, Player p) { return Root(DailyTasksNode(p)); }

        /// <summary>collectTaskBonus: index of a finished task pays its bonus; 100 pays the all-tasks bonus.</summary>
        private static string CollectTask(Server s, ReceivedRequest req, Player p)
        {
            p.CollectTask(Int(req, "index", 0));
            return Root(DailyTasksNode(p));
        }

        private static string ResetTasks(Server s, ReceivedRequest req, Player p)
        {
            p.ResetTasks();
            return Root(DailyTasksNode(p));
        }

        /// <summary>SettingDB.SelfLog_CallBack reads a top-level player@highwin, ration, freespin, game, t_win,
        /// expup, ntlvlbonus, ntlvlbet and t_history, and level if present: "lv;titleLevel,title;nextTitleLevel,
        /// nextTitle" (LvExpShow_pre's level ranking panel). spins and lv are not read; they are there for a look.</summary>
        private static string PlayerWins(Server s, ReceivedRequest req, Player p)
        {
            KeyValuePair<int, string> at = p.LevelTitle(false), next = p.LevelTitle(true);
            return Xml(E("player", A("highwin", p.HighestWin), A("ration", p.HighestWinRatio), A("freespin", p.FreeSpinsWon),
                A("game", p.MiniGamesPlayed), A("t_win", p.Tournament.Points), A("expup", p.CutExpUp),
                A("ntlvlbonus", p.LevelUpBonusPerLevel * (p.Level + 1)), A("ntlvlbet", p.NextLevelBet), A("t_history", string.Join("|", p.Tournament.History)),
                A("level", p.Level + ";" + at.Key + "," + at.Value + ";" + next.Key + "," + next.Value),
                A("lv", p.Level), A("spins", p.Spins)));
        }

        private static string UpdateAvatar(Server s, ReceivedRequest req, Player p)
        {
            string avatar = req.Get("avatar");
            if (!string.IsNullOrEmpty(avatar)) p.Avatar = avatar;
            return Root();
        }

        // ---- RaceDB ----

        /// <summary>RaceDB.RaceOpen_CallBack reads a top-level result@isopen, and a finished race's result once: rank,
        /// score, bonus, level, vipbonus, plg (the coins after its reward) and topRank rows
        /// "fbId,rank,points,reward,nick,userId,vipLevel" (rank and the rest only when the player's rank was paid). A race
        /// whose time is up ends here.</summary>
        private static string IsTournament(Server s, ReceivedRequest req, Player p)
        {
            if (p.Tournament.Open && p.Tournament.SecondsLeft == 0) p.Tournament.End(p);
            XElement e = E("result", A("isopen", p.Tournament.Open ? 1 : 0));
            if (p.Tournament.Result != null)
                foreach (KeyValuePair<string, string> a in p.Tournament.Result) e.Add(A(a.Key, a.Value));
            p.Tournament.Result = null;
            return Xml(e);
        }

        /// <summary>RaceDB.SpinR_CallBack hands the reply to LevelDB.JWJ_CallBack (root/cocktail),
        /// RaceInfo_CallBack3 (root/tournament), SettingDB.SpinMission (no target) and LevelDB.UserCollect_CallBack
        /// (root/box, root/playerclaim).</summary>
        private static string SpinR(Server s, ReceivedRequest req, Player p)
        {
            // The tournament runs in the tournament machines (category "1") only.
            Machine m = p.FindMachine(Int(req, "sid", 0));
            return Root(m != null && m.Category == "1" ? TournamentNode(p) : E("tournament", A("tid", "0")), Box(), PlayerClaim(p, 0, 0), TargetNode(m), CocktailNode(p));
        }

        /// <summary>LevelDB.JWJ_CallBack: root/cocktail@left (seconds until it is due), @bonus.</summary>
        private static XElement CocktailNode(Player p) { return E("cocktail", A("left", p.CocktailSecondsLeft), A("bonus", p.CocktailBonus)); }

        /// <summary>getCocktailBonus: pays a due cocktail and sends the next one; one not due yet gets an empty
        /// root, which the client leaves as it is.</summary>
        private static string Cocktail(Server s, ReceivedRequest req, Player p)
        {
            return p.Cocktail() ? Root(CocktailNode(p)) : Root();
        }

        /// <summary>root/tournament@tid ("0" = none); with a race also times (length), time (seconds left),
        /// players, pool, rank rows "fbId,rank,points,nick,userId,vipLevel,avatar" (the three around the player) and
        /// winplayers, the paid ranks "fbId,rank,points,reward,nick,userId,vipLevel,avatar".</summary>
        private static XElement TournamentNode(Player p, string name = "tournament")
        {
            Tournament t = p.Tournament;
            if (!t.Open) return E(name, A("tid", "0"));
            List<string[]> st = t.Standings(p);
            List<string> rank = new List<string>(), win = new List<string>();
            int me = st.FindIndex(r => r[3] == p.UserId), from = Math.Max(0, Math.Min(me - 1, st.Count - 3));
            for (int i = 0; i < st.Count; i++)
            {
                if (i >= from && i < from + 3) rank.Add(st[i][0] + "," + (i + 1) + "," + st[i][1] + "," + st[i][2] + "," + st[i][3] + "," + st[i][4] + "," + st[i][5]);
                if (i < t.Rewards.Count)
                    win.Add(st[i][0] + "," + (i + 1) + "," + st[i][1] + "," + Tournament.Short(t.Rewards[i]) + "," + st[i][2] + "," + st[i][3] + "," + st[i][4] + "," + st[i][5]);
            }
            return E(name, A("tid", t.Id), A("times", t.LengthSeconds), A("time", t.SecondsLeft), A("players", t.Players),
                A("pool", t.Pool), A("rank", string.Join("|", rank)), A("winplayers", string.Join("|", win)), A("range", t.Level));
        }

        /// <summary>RaceDB.RaceInfo_CallBack2: a top-level result, the same as spinr's tournament node.</summary>
        private static string TournamentInfo(Server s, ReceivedRequest req, Player p)
        {
            return Xml(TournamentNode(p, "result"));
        }

        /// <summary>RaceDB.RaceReward_CallBack: root/hasMallFreeCoins@value; no finished tournament, no ranking.</summary>
        private static string Personal(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("hasMallFreeCoins", A("value", "false")));
        }

        /// <summary>RaceDB.RaceMore_CallBack reads a top-level result@winplayers (the paid ranks
        /// "fbId,rank,points,reward,nick,userId,vipLevel"), history and range, all three without a null check.</summary>
        private static string TournamentMore(Server s, ReceivedRequest req, Player p)
        {
            XElement e = TournamentNode(p, "result");
            return Xml(E("result", A("winplayers", e.Attribute("winplayers") != null ? e.Attribute("winplayers").Value : ""), A("history", string.Join("|", p.Tournament.History)),
                A("range", e.Attribute("range") != null ? e.Attribute("range").Value : "")));
        }

        /// <summary>SettingDB.StartFacebookBonus_CallBackEff: root/result@coins, bid, desc while the bonus is due
        /// (event "0"); none left gives an empty root (event "1", expired).</summary>
        private static string FacebookBonus(Server s, ReceivedRequest req, Player p)
        {
            if (p.FacebookBonus <= 0 || p.FacebookBonusCollected) return Root();
            return Root(E("result", A("coins", p.FacebookBonus), A("bid", p.FacebookBonusBid), A("desc", "Facebook Bonus")));
        }

        /// <summary>SettingDB.GetFacebookBonus_CallBackEff: root/result@suc "true", gold (the bonus) and plg (the coins
        /// after it), paid once for its bid; else suc "false" (event "3").</summary>
        private static string GetFacebookBonus(Server s, ReceivedRequest req, Player p)
        {
            if (p.FacebookBonus <= 0 || p.FacebookBonusCollected || req.Get("bid") != p.FacebookBonusBid)
                return Root(E("result", A("suc", "false")));
            p.FacebookBonusCollected = true;
            p.Coins += p.FacebookBonus;
            p.TrackCoins("Facebook Bonus", p.FacebookBonus);
            return Root(E("result", A("suc", "true"), A("gold", p.FacebookBonus), A("plg", p.Coins)));
        }

        /// <summary>LevelDB.FBFriend_CallBack: root/player@sort, vipid, aid, lvl, exp, acc, one for each Facebook friend who
        /// plays, ranked by level.</summary>
        private static string FriendsList(Server s, ReceivedRequest req, Player p)
        {
            XElement root = E("root");
            int sort = 1;
            foreach (FacebookFriend f in p.FacebookFriends.OrderByDescending(f => f.Level))
                root.Add(E("player", A("sort", sort++), A("vipid", f.VipLevel), A("aid", f.Aid), A("lvl", f.Level), A("exp", f.Exp), A("acc", f.Name)));
            return Xml(root);
        }
    }
}
