// The game's server stand-in: replies for the lobby: getLobbyInfo (the machines, banners, activity products,
// quests and the "off" settings, all in one document that each of ScenceView's parsers reads its own nodes
// from), the tickers' notices (getJackpot, getTourNotice) and the coins tracker.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace GameServer
{
    internal static partial class Replies
    {
        /// <summary>getLobbyInfo, handed whole to each parser in turn; no two read the same path:
        /// root/base, root/maxBet, root/slots/s: MissionDB.SlotsInfo_CallBack (as getSlotDynamicInfo);
        /// root/activities/activity (Replies.Ads.cs), root/ctrls, root/propagandas/propaganda: SettingDB.PreferentialInfo_CallBack2
        /// (the last through Propaganda_CallBack); root/aPurchases/aPurchase: SettingDB.ActivityPurchases_CallBack;
        /// root/simpleQuest, root/megawinQuest, root/earlyAccess, ... (one node per running quest):
        /// LevelDB.QuestInfoAll_CallBack; root/exit: LevelDB.ExitInfo_CallBack (the player's Exit* summary); root/interstitials (no interstitial):
        /// SettingDB.Interstitials_CallBack; root/first@pid,vippo,value,price,remainder until it is bought:
        /// SettingDB.FirstBuy_CallBack (the first-purchase offer);
        /// root/pools/pool and root/pools/notice: MissionDB.JackPot_CallBack2 (the same as getJackpot);
        /// root/signMega@megagold: LevelDB.DayBonus_CallBack (the daily wheel's prizes); root/medals: LevelDB.GetBadge_CallBack
        /// (the badges, as with each spin).</summary>
        private static string LobbyInfo(Server s, ReceivedRequest req, Player p)
        {
            XElement root = E("root", BaseNode(s), MaxBetNode(p), Slots(p), Box(), PlayerClaim(p, 0, 0), DailyTasksNode(p));
            root.Add(Activities(s, p), CtrlsNode(p), Propagandas(s, p));
            root.Add(ActivityPurchases());
            root.Add(QuestNodes(s, p));
            root.Add(E("exit", A("freespin", p.ExitFreeSpins), A("bigwin", p.ExitBigWins), A("badges", p.ExitBadges), A("vp", p.ExitVp), A("cashback", p.ExitCashBack)));
            root.Add(E("interstitials"));
            if (p.FirstBuyPid != "" && !p.FirstBuyBought)
                root.Add(E("first", A("pid", p.FirstBuyPid), A("vippo", p.FirstBuyVip), A("value", p.FirstBuyValue), A("price", p.FirstBuyPrice),
                    A("remainder", p.FirstBuySeconds)));
            root.Add(E("pools", PoolNodes(p), NoticeNodes(p.JackpotNotices)));
            root.Add(E("signMega", A("megagold", Join(p.WheelPrizes))));
            root.Add(MedalsNode(p));
            return Xml(root);
        }

        /// <summary>SettingDB.Propaganda_CallBack (given root/propagandas by PreferentialInfo_CallBack2): propaganda@id,
        /// sort (1..n: F_GetPropagandaByIndex(i) reads sort i + 1), type, image, value, afterLevelId, and for type 12
        /// piggy = "pid_price_saved_total_vipPoints" (ActivityPanel_pre reads fields 1 to 4, the last three as
        /// numbers). image is downloaded by ActivityPanel_pre, which takes only a url ending in ".png". A type 0 value
        /// is a product id the client buys (SettingDB swaps in one of root/aPurchases' when it has them).</summary>
        private static XElement Propagandas(Server s, Player p)
        {
            XElement e = E("propagandas");
            foreach (Propaganda g in p.Propagandas)
            {
                XElement n = E("propaganda", A("id", g.Id), A("sort", g.Sort), A("type", g.Type),
                    A("image", "http://" + s.Host + "/panel/" + g.Image), A("value", g.Value ?? string.Empty), A("afterLevelId", g.AfterLevelId));
                if (g.Type == 12)
                    n.Add(A("piggy", p.PiggyPid + "_" + p.PiggyPrice + "_" + p.PiggyCoins + "_" + p.PiggyCoins * p.PiggyMultiply + "_" + p.PiggyVipPoints));
                e.Add(n);
            }
            return e;
        }

        /// <summary>SettingDB.ActivityPurchases_CallBack: aPurchases/aPurchase@pid, value (long), vippo (int), price
        /// (float): the shop's first three coin packs.</summary>
        private static XElement ActivityPurchases()
        {
            XElement e = E("aPurchases");
            for (int i = 0; i < 3 && i < PackPrices.Length; i++)
                e.Add(E("aPurchase", A("pid", "coins_" + (i + 1)), A("value", PackCoins[i]), A("vippo", PackVip[i]), A("price", PackPrices[i])));
            return e;
        }

        /// <summary>LevelDB.QuestInfoAll_CallBack: one node per running quest, named by its kind. simpleQuest and
        /// megawinQuest read id (int), resource, target, finish, leftTime (seconds, int.Parsed by the views) and
        /// bonus, all required. bonus is 0 while the quest runs: any other value makes the client show the quest's
        /// reward pop-up (and add the coins itself) after the next spin, so it is the reward once the server has
        /// paid it, in one reply only; after that, and after its time, the quest is left out.</summary>
        private static List<XElement> QuestNodes(Server s, Player p)
        {
            List<XElement> list = new List<XElement>();
            HashSet<string> kinds = new HashSet<string>();
            foreach (Quest q in p.Quests)
            {
                if (q.SecondsLeft <= 0 || (q.Paid && q.Reported) || !kinds.Add(q.Kind)) continue;
                list.Add(QuestNode(s, q));
                if (q.Paid && (q.Kind == "simpleQuest" || q.Kind == "megawinQuest")) q.Reported = true;
            }
            return list;
        }

        /// <summary>A quest's node in the attributes its kind's LevelDB.QuestInfo_*_CallBack reads.</summary>
        private static XElement QuestNode(Server s, Quest q)
        {
            XElement e = E(q.Kind, A("id", q.Id), A("resource", "http://" + s.Host + "/quest/" + q.Resource), A("leftTime", q.SecondsLeft));
            switch (q.Kind)
            {
                case "earlyAccess": e.Add(A("status", q.Status), A("target", q.Target), A("finish", q.Finish), A("levelId", q.LevelId)); break;
                case "doubleVipPoints": case "doubleCashBack": e.Add(A("multiple", q.Multiple)); break;
                case "matchUpHighestFreespin": case "matchUpHighestWin": e.Add(A("status", q.Status), A("reward", q.Reward)); break;
                case "vsBattle":
                    if (q.Team != null) e.Add(A("status", 1), A("team", q.Team));
                    e.Add(A("teamA", q.TeamA), A("teamB", q.TeamB), A("bonus", q.Paid ? q.Reward : 0)); break;
                default: e.Add(A("target", q.Target), A("finish", q.Finish), A("bonus", q.Paid ? q.Reward : 0)); break;
            }
            return e;
        }

        /// <summary>chooseVsTeam (activityId, teamId "0" or "1"): the battle's node with the chosen team, read by
        /// LevelDB.QuestInfo_Battle_CallBack; a battle already joined or not running is refused.</summary>
        private static string ChooseVsTeam(Server s, ReceivedRequest req, Player p)
        {
            Quest q = p.Quests.Find(x => x.Kind == "vsBattle" && x.SecondsLeft > 0 && x.Id.ToString() == req.Get("activityId"));
            string team = req.Get("teamId");
            if (q == null || q.Team != null || (team != "0" && team != "1")) return Error(10001, "no battle to join");
            q.Team = team;
            return Root(QuestNode(s, q));
        }

        /// <summary>getMHFBonus, getMHWBonus, getVBBonus (no callback): pay the due reward once, else refused.</summary>
        private static string QuestBonus(Player p, string kind)
        {
            return p.PayQuest(kind) ? Root(E("result", A("gold", p.Coins))) : Error(10001, "no " + kind + " reward due");
        }

        // ---- the tickers ----

        /// <summary>MissionDB.JackPot_CallBack: root/pool@id,value (the pool's values lowest first, written by
        /// position over the machines' pl values), then root/notice@id,type,sid,name,bonus, which the client reads
        /// only when there is a pool. sid is the machine's id % 1000: JackPotMove_pre looks it up in the tab shown
        /// (MissionDB.F_GetChapterInfoById2) and skips, for good, a notice it does not find there.</summary>
        private static string Jackpot(Server s, ReceivedRequest req, Player p)
        {
            return Root(PoolNodes(p), NoticeNodes(p.JackpotNotices));
        }

        /// <summary>MissionDB.Race_CallBack: root/notices/notice@id,type,sid,name,bonus (RaceMove_pre).</summary>
        private static string TourNotice(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("notices", NoticeNodes(p.TournamentNotices)));
        }

        private static List<XElement> PoolNodes(Player p)
        {
            List<XElement> list = new List<XElement>();
            foreach (JackpotPool j in p.JackpotPools)
                if (j.Values.Count > 0) list.Add(E("pool", A("id", j.Id), A("value", Join(j.Values))));
            return list;
        }

        private static List<XElement> NoticeNodes(List<Notice> notices)
        {
            List<XElement> list = new List<XElement>();
            foreach (Notice n in notices)
                list.Add(E("notice", A("id", n.Id), A("type", n.Type), A("sid", n.MachineId % 1000), A("name", n.Name), A("bonus", n.Bonus)));
            return list;
        }

        // ---- the coins tracker ----

        /// <summary>LevelDB.CoinsTrack_CallBackFirst: root/trackers/tracker@title,coins (int.Parsed; CoinsTrack_pre
        /// shows "+coins"), newest first.</summary>
        private static string CoinsTracker(Server s, ReceivedRequest req, Player p)
        {
            XElement e = E("trackers");
            foreach (CoinChange c in p.CoinLog)
                e.Add(E("tracker", A("title", c.Title), A("coins", Math.Min(c.Coins, int.MaxValue))));
            return Root(e);
        }
    }
}
