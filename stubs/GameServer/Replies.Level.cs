// The game's server stand-in: replies for LevelDB (level-up, claim, daily wheel, fund, cards ...), MissionDB
// (the machine list, shared with getLobbyInfo), SlotsMachineDB (the spin) and RedoubleDB (the pick mini game).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    internal static partial class Replies
    {
        // ---- LevelDB ----

        /// <summary>LevelDB.CanLevelUp_CallBack: root/player@lv and, when lv differs from the client's, every
        /// attribute it reads (cutexp, exp, expup, cutexpup, pay, vipMul, lvbonus, openLevel, ntlvlbonus, ntlvlbet,
        /// bet). The same reply goes through SettingDB.DailyTasks_CallBack, which clears its task list when
        /// root/dailyTasks is missing, so the tasks come along. A spin adds experience and pays the bonus of the levels
        /// it reaches (Player.AddExp); this takes those levels (Player.TakeLevels), which the client asks for once the
        /// spin's cutexp (into the level it knows) is what the level needs.</summary>
        private static string LevelUp(Server s, ReceivedRequest req, Player p)
        {
            p.TakeLevels();
            p.SharesOffered++;
            // openLevel: the name of the machine this level opens (UnLockNewMission_pre looks it up by name).
            string opened = string.Empty;
            foreach (Machine m in p.Machines)
                if (m.UnlockLevel == p.Level && p.Level > 1 && opened == string.Empty) opened = m.Name;
            return Root(
                E("player", A("addVp", 0), A("lv", p.Level), A("exp", p.Exp), A("cutexp", p.CutExp), A("expup", p.ExpUp),
                    A("cutexpup", p.CutExpUp), A("pay", p.ClaimCoins), A("shareBonus", p.ShareBonus), A("vipMul", 1),
                    A("lvbonus", p.LastLevelUpBonus), A("openLevel", opened),
                    A("ntlvlbonus", p.LevelUpBonusPerLevel * (p.Level + 1)), A("ntlvlbet", p.NextLevelBet), A("bet", Join(p.Bets))),
                DailyTasksNode(p));
        }

        /// <summary>LevelDB.SendCoin_CallBack: root/result@plg, the coins, with the offered gift paid; none offered
        /// (or paid already) is refused (30004).</summary>
        private static string SendCoin(Server s, ReceivedRequest req, Player p)
        {
            return p.SendCoin() ? Root(E("result", A("plg", p.Coins))) : Error(30004, "no coin gift offered");
        }

        /// <summary>getSlotClaim (stu=1 collects, stu=0 asks): root/box@canCollect and root/playerclaim as
        /// LevelDB.UserCollect_CallBack(22) read it. bonus is what this call paid; stu=1 with bonus 0 is the
        /// client's "already collected" (alert 30004).</summary>
        private static string Claim(Server s, ReceivedRequest req, Player p)
        {
            int stu = Int(req, "stu", 0);
            long paid = stu == 1 ? p.Claim() : 0;
            return Root(Box(), PlayerClaim(p, stu, paid), RactNode(p, paid));
        }

        private static XElement Box() { return E("box", A("canCollect", 0)); }

        /// <summary>claimtime = seconds until the claim, lasttime = seconds since the last one (capped at the
        /// interval, so CollectBox_pre's lasttime / onetime is 1 when it is due), onetime = the interval; progress 0.8
        /// when the due claim is the day's five-day bonus (CollectBox_pre offers SPIN), day = the days of the run
        /// collected, megagold its days' bonuses (LevelDB's V_PlayerDayPayBonus.dayBonus), extraprice the extra spin's
        /// product.</summary>
        private static XElement PlayerClaim(Player p, int stu, long paid)
        {
            return E("playerclaim", A("claimtime", p.ClaimSecondsLeft),
                A("lasttime", Math.Min(p.ClaimSecondsPassed, p.ClaimIntervalSeconds)), A("onetime", p.ClaimIntervalSeconds),
                A("claimgold", p.ClaimCoins), A("onegold", p.ClaimCoins), A("bonus", paid), A("stu", stu), A("gold", p.Coins),
                A("megagold", Join(p.DayBonus)), A("vipBonus", 1),
                A("progress", p.ClaimSecondsLeft == 0 && p.DayBonusDue ? "0.8" : "0"), A("day", p.DayBonusDays),
                A("extraprice", p.ExtraSpin), A("isAd", 0));
        }

        /// <summary>getSlotDynamicInfo: the claim state for LevelDB.UserCollect_CallBack, plus the machine list in
        /// the shape MissionDB.SlotsInfo_CallBack reads (root/base, root/maxBet, root/slots/s), the same as
        /// getLobbyInfo's.</summary>
        private static string DynamicInfo(Server s, ReceivedRequest req, Player p)
        {
            return Root(BaseNode(s), MaxBetNode(p), Slots(p), Box(), PlayerClaim(p, 0, 0));
        }

        /// <summary>MissionDB.SlotsInfo_CallBack: root/base@rs is put before each machine's res (its pack's
        /// download url, /res/Name.zip, which Packs builds from Packs/Name/), @is before its si (its icon's url;
        /// the client turns ".png" into "_{layout}.png" and downloads it; an empty icon url throws in
        /// ResHelper.F_DownLoadFile).</summary>
        private static XElement BaseNode(Server s)
        {
            return E("base", A("rs", "http://" + s.Host + Packs.UrlPath), A("is", "http://" + s.Host + "/icon/"));
        }

        /// <summary>MissionDB.SlotsInfo_CallBack: root/maxBet@value, the player's bets (LevelDB.m_Multiple2).</summary>
        private static XElement MaxBetNode(Player p) { return E("maxBet", A("value", Join(p.Bets))); }

        /// <summary>MissionDB.SlotsInfo_CallBack: one root/slots@type per lobby tab ("0" regular, "1" tournament, "2"
        /// jackpot, "3" VIP) with one s per machine. sid, f, fn, fb, g, d, io, itm and sv are read without a null
        /// check; i must run 0..n-1 within each tab (the layout loop reads by position); io=1 is open (islcok = io ==
        /// 0); rq=0 a=level or rq=2 a=VIP level is the unlock rule; it=1 is a full-column icon; ic is the icon's name.
        /// Tournament machines (itm=1) need tdt (length), tt (seconds left), tty (race type), tp (pool, a number) and
        /// tps (players). A jackpot machine's pool is pl="28:poolId_v1,v2,v3,v4" (EM_NewPlayType.IndiaAllJackPot,
        /// lowest tier first), which getJackpot's root/pool then updates by position; a machine with a jackpot panel
        /// adds "9:" + Machine.OneJackPot (EM_NewPlayType.OneJackPot2), one with dragon counters "27:" +
        /// Machine.Dragons (EM_NewPlayType.DragonsBar), one with a top collect bar "23:" + Machine.TopCollect
        /// (EM_NewPlayType.TopCollectMove), one that saves respins "14:" + its saved bets
        /// (EM_NewPlayType.SaveRespinBar), one with a collect bar "30:" + Machine.CollectSprite
        /// (EM_NewPlayType.CollectSprite), one with thunder jackpots "2:" + Machine.RhinoThunder
        /// (EM_NewPlayType.RhinoThunder), one with surf-cash jackpots "1:" + Machine.SurfCash
        /// (EM_NewPlayType.SurfCashTurntable), one with four jackpots "7:" + Machine.GloriousPlay
        /// (EM_NewPlayType.GloriousPlay), one with win-lock respins "4:" + Machine.WinLockRespin + "_lv_cells" (the
        /// series under way, EM_NewPlayType.WinLockRespin), one with a wheel panel "6:" + Machine.CuddlyPlay + "_0"
        /// (wheel level 0, EM_NewPlayType.CuddlyPlay), one with two-wild collect bars "19:pos_bet" and "20:left_bet"
        /// from Machine.CollectWilds (EM_NewPlayType.CollectWildTwo and CollectWildSame), one with Fred's walkers "5:"
        /// + Machine.FredsMis + "__" + its green cells (EM_NewPlayType.FredsMis, no walkers), one with a top bar's
        /// jackpots "17:" + Machine.WildRose (EM_NewPlayType.WildRosePlayer) or "16:" + Machine.VampireMoney
        /// (EM_NewPlayType.VampireMoneyJackPot), one with a once-jackpot bar "22:" + Machine.OnceJackPot
        /// (EM_NewPlayType.OnceJackPot), one with a collect-icon jackpot bar "21:_" + Machine.CollectIcon
        /// (EM_NewPlayType.CollectIconJackPot), one with Medusa respins "13:" + the series under way
        /// (EM_NewPlayType.MedusaRespin, "true_cells_icon" or "false"), one with new respins "18:" + Machine.ReSpinNew
        /// + "_left_all_cells" (the series under way, EM_NewPlayType.ReSpinNew), one with the miners' cart "12:" +
        /// Machine.MinersGold + "_broken_count_stage" (the stage's broken covers, EM_NewPlayType.MinersGoldTurntable),
        /// joined by ';'; jt
        /// (Machine.UnionJackpot) shows the four jackpots on the lobby tile; bj (Machine.JackpotBets) lists the
        /// machine's jackpot bets. A machine with a diamond bar carries its count i_n, full count i_ns and bonus ic_b
        /// (Machine.Diamond), one with a jackpot bar its counts i_j (Machine.JackPot). VIP machines carry mb (the least
        /// bet) and bets (the bets from it up). A coming-soon placeholder is is_c=1 with ci and nothing else
        /// read.</summary>
        private static List<XElement> Slots(Player p)
        {
            List<XElement> tabs = new List<XElement>();
            foreach (string category in new[] { "0", "1", "2", "3", "4" })
            {
                List<Machine> machines = p.MachinesIn(category);
                if (machines.Count == 0) continue;
                XElement slots = E("slots", A("type", category));
                for (int i = 0; i < machines.Count; i++) slots.Add(SlotNode(p, machines[i], i));
                tabs.Add(slots);
            }
            return tabs;
        }

        private static XElement SlotNode(Player p, Machine m, int index)
        {
            string icon = string.IsNullOrEmpty(m.Icon) ? m.Name : m.Icon;
            XElement e = E("s", A("sid", m.Id), A("n", m.Name), A("i", index), A("it", 1), A("ic", icon));
            if (m.ComingSoon)
            {
                e.Add(A("is_c", 1), A("ci", icon));
                return e;
            }
            e.Add(A("res", m.Name + ".zip"), A("si", icon + ".png"), A("f", 0), A("fn", 0), A("fb", 0), A("g", m.MiniGamesLeft),
                A("rq", m.UnlockVip > 0 ? 2 : 0), A("a", m.UnlockVip > 0 ? m.UnlockVip : m.UnlockLevel), A("d", m.LastBet),
                A("io", m.IsOpenFor(p) ? 1 : 0), A("sv", m.NeedVersion), A("in", m.HighRoller ? 4 : 0), A("r", m.Lines));
            if (m.BetTiers != null) e.Add(A("btc", string.Join(",", m.BetTiers.Split(',').Select(t => t.Split('-')[0] + "-" + p.BetTiers[int.Parse(t.Split('-')[1])]))));
            if (m.MiniGameScene) e.Add(A("sh", "0,0,0,0,1"));
            if (m.MiniGameType > 0) e.Add(A("gt", m.MiniGameType));
            Tournament t = p.Tournament;
            bool race = m.Category == "1" && t.Open && t.SecondsLeft > 0;
            e.Add(A("itm", race ? 1 : 0));
            if (race)
                e.Add(A("tdt", t.LengthSeconds), A("tt", t.SecondsLeft), A("tty", m.RaceType), A("tp", t.Pool), A("tps", t.Players));
            JackpotPool pool = p.FindPool(m.JackpotPoolId);
            List<string> plays = new List<string>();
            if (pool != null && pool.Values.Count > 0)
                plays.Add("28:" + pool.Id + "_" + Join(pool.Values));
            if (m.OneJackPot != null) plays.Add("9:" + m.OneJackPot);
            if (m.Dragons != null) plays.Add("27:" + m.Dragons);
            if (m.TopCollect != null) plays.Add("23:" + m.TopCollect);
            if (m.SavedRespins != null) plays.Add("14:" + Join(m.SavedRespins));
            if (m.CollectSprite != null) plays.Add("30:" + m.CollectSprite);
            if (m.RhinoThunder != null) plays.Add("2:" + m.RhinoThunder);
            if (m.SurfCash != null) plays.Add("1:" + m.SurfCash);
            if (m.GloriousPlay != null) plays.Add("7:" + m.GloriousPlay);
            if (m.WinLockRespin != null) plays.Add("4:" + m.WinLockRespin + "_" + LockRespinCells(m));
            if (m.CuddlyPlay != null) plays.Add("6:" + m.CuddlyPlay + "_0");
            if (m.CollectWilds != null) plays.AddRange(CollectWildPlays(m));
            if (m.FredsMis != null) plays.Add("5:" + m.FredsMis + "__" + string.Join(",", m.FredsMisGreen));
            if (m.WildRose != null) plays.Add("17:" + m.WildRose);
            if (m.VampireMoney != null) plays.Add("16:" + m.VampireMoney);
            if (m.OnceJackPot != null) plays.Add("22:" + m.OnceJackPot);
            if (m.CollectIcon != null) plays.Add("21:_" + m.CollectIcon);
            if (m.MedusaRespin > 0) plays.Add("13:" + MedusaCells(m));
            if (m.ReSpinNew != null) plays.Add("18:" + ReSpinNewCells(m));
            if (m.MinersGold != null) plays.Add("12:" + m.MinersGold + "_" + string.Join(",", m.MinersBroken) + "_" + m.MinersBroken.Count + "_" + m.MinersStage);
            if (plays.Count > 0) e.Add(A("pl", string.Join(";", plays)));
            if (m.UnionJackpot != null) e.Add(A("jt", m.UnionJackpot));
            if (m.JackpotBets != null) e.Add(A("bj", m.JackpotBets));
            if (m.Diamond != null)
            {
                string[] bar = m.Diamond.Split('_');
                e.Add(A("i_n", bar[0]), A("i_ns", bar[1]), A("ic_b", bar[2]));
            }
            if (m.JackPot != null) e.Add(A("i_j", m.JackPot));
            if (m.MinBet > 0)
            {
                e.Add(A("mb", m.MinBet));
                List<long> bets = p.Bets.FindAll(b => b >= m.MinBet);
                if (bets.Count > 0) e.Add(A("bets", Join(bets)));
            }
            return e;
        }

        /// <summary>LevelDB.UserCollect_CallBack2: root/result@gold. Only asked for after a random activity of type
        /// 3 or 5, which rAct never offers.</summary>
        private static string Rw(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("result", A("gold", 0)));
        }

        /// <summary>LevelDB.GetPiggyInfo_CallBack: root/piggy@pid,price,coins,multiply.</summary>
        private static string Piggy(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("piggy", A("pid", p.PiggyPid), A("price", p.PiggyPrice), A("coins", p.PiggyCoins), A("multiply", p.PiggyMultiply)));
        }

        /// <summary>LevelDB.GetDailyTruetable_CallBackFirst: once a day root/signMega@bonus,megagold (the prize is
        /// paid), with signVip, signFriends and signDays (rules "count_mul", seven, six and six as DailyTurntable_pre
        /// shows them; the days of the five-day run add their part of the prize, paid too); after that no signMega
        /// (event "0").</summary>
        private static string DailyWheel(Server s, ReceivedRequest req, Player p)
        {
            if (p.LastWheelDay.Date == DateTime.Today) return Root();
            p.LastWheelDay = DateTime.Today;
            long bonus = p.WheelPrizes[p.Random.Next(p.WheelPrizes.Count)];
            double[] dayMuls = { 1, 1.1, 1.2, 1.3, 1.5, 2 };
            double mul = dayMuls[Math.Max(0, Math.Min(p.DayBonusDays, 6) - 1)];
            long days = (long)Math.Round(bonus * (mul - 1));
            p.Coins += bonus + days;
            p.TrackCoins("Daily Wheel", bonus + days);
            return Root(E("signMega", A("bonus", bonus), A("megagold", Join(p.WheelPrizes))),
                E("signVip", A("rule", "0_1,1_1.1,2_1.2,3_1.3,4_1.5,5_2,6_3"), A("mul", 1), A("vip", p.VipLevel), A("bonus", 0)),
                E("signFriends", A("rule", "0_1,5_1.1,10_1.2,20_1.3,50_1.5,100_2"), A("mul", 1), A("friends", 0), A("bonus", 0)),
                E("signDays", A("rule", "1_1,2_1.1,3_1.2,4_1.3,5_1.5,6_2"), A("mul", mul), A("days", p.DayBonusDays), A("bonus", days)));
        }

        /// <summary>LevelDB.FBLikeBonus_CallBack reads a top-level player@bonus,gold; the first like pays.</summary>
        private static string FbLike(Server s, ReceivedRequest req, Player p)
        {
            long bonus = 0;
            if (!p.FbLiked)
            {
                p.FbLiked = true;
                bonus = p.FbLikeBonus;
                p.Coins += bonus;
                p.TrackCoins("Facebook Like Bonus", bonus);
            }
            return Xml(E("player", A("bonus", bonus), A("gold", p.Coins)));
        }

        /// <summary>getFund without "action" is parsed whole by LevelDB.FundInfo_CallBackFalse (document element
        /// "fund": no fund owned, none offered, event "3"); with an action by FundInfo_CallBackFirst (root/fund),
        /// and with no fund to buy the answer has none (event "0").</summary>
        private static string Fund(Server s, ReceivedRequest req, Player p)
        {
            return req.Get("action") == null ? Xml(E("fund")) : Root();
        }

        /// <summary>LevelDB.CardInfo_CallBackFirst: root/player@diam,bonus,gold and root/cards (none offered).</summary>
        private static string Card(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("player", A("diam", p.Diamonds), A("bonus", 0), A("gold", p.Coins)), E("cards"));
        }

        // ---- SlotsMachineDB: the spin ----

        /// <summary>Row of each reel for lines 1..20 (0 = top): the same pay lines as the client's
        /// src/Resources/Config/RuleConfig.txt, which maps a line id to its cells.</summary>
        private static readonly int[][] LineRows =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 },
            new[] { 2, 1, 0, 1, 2 }, new[] { 0, 0, 1, 0, 0 }, new[] { 2, 2, 1, 2, 2 }, new[] { 1, 2, 2, 2, 1 },
            new[] { 1, 0, 0, 0, 1 }, new[] { 1, 0, 1, 0, 1 }, new[] { 1, 2, 1, 2, 1 }, new[] { 0, 1, 0, 1, 0 },
            new[] { 2, 1, 2, 1, 2 }, new[] { 1, 1, 0, 1, 1 }, new[] { 1, 1, 2, 1, 1 }, new[] { 0, 1, 1, 1, 0 },
            new[] { 2, 1, 1, 1, 2 }, new[] { 0, 2, 0, 2, 0 }, new[] { 2, 0, 2, 0, 2 }, new[] { 0, 2, 2, 2, 0 },
        };

        /// <summary>Pays per line bet for 3, 4 and 5 equal icons from the left.</summary>
        private static long LinePay(int count) { return count >= 5 ? 100 : count == 4 ? 20 : 5; }

        /// <summary>spin: the reply in the shape of the client's own tutorial result (SlotsMachineDB.F_RandFromServer):
        /// root/result@icons (one icon per cell, reel by reel, top to bottom - the order SlotsWinLineMgr numbers its
        /// cells), win, line ("lineId,icon,count,win" joined by '|'), special, plg (coins after), exp and cutexp (total
        /// and in-level experience), plus lv, and the machine's plays as play entries joined by ';': a respin, a
        /// jackpot panel "9:" + Machine.OneJackPot + "_pickups_tier_coins" after the spin (pickups "pos-num,pos-num" the
        /// cells whose pickups fly to its collect bar and what each carries; tier 0 none, 1 minor .. 3 grand, coins in
        /// plg), its dragon counters "27:" + Machine.Dragons, top collect
        /// bar "23:" + Machine.TopCollect (with the pick of a full bar, its coins in plg), saved respin bets "14:bet,bet" and collect bar "30:count_pos,pos" after the
        /// spin, a thunder jackpot "2:1:tier:coins" (tier 0 mini .. 3 grand, coins in plg), a win-lock respin
        /// "4:lv_cells_jackpot_coins" (jackpot -1 none, 0 minor .. 2 grand, coins in plg), a wheel jackpot "6:" +
        /// Machine.CuddlyPlay + "_1_" + CuddlyWheels + "_2_tier_coins" (the wheel of level 0 turns, level 1 after it;
        /// tier 0 minor .. 2 grand, coins in plg), and in a free spin the buffalo's change "32:icon,icon" (the icons
        /// whose cells show the buffalo's icon instead), and the two-wild collect bars "19:pos_bet" and "20:left_bet"
        /// after the spin, and Fred's walkers "5:" + Machine.FredsMis + "_walkers_green_jackpot_coins" (walkers
        /// "from-count" joined by ',', the round's green cells, a jackpot -1 none, 0 minor .. 2 grand, coins in plg),
        /// the diamond bar "24:now_full_bonus_coins" (coins a bar that filled pays, in plg), a top bar's jackpot
        /// "17:coins" or "16:coins" (in plg), a paid spin's once-jackpot row "22:count_pos,pos_coins" (coins in plg)
        /// and collect-icon jackpot bar "21:cells_counts_tier_now", a Medusa respin "13:true_cells_icon" as a series
        /// starts and with each respin ("13:false" with its last), a new respin "18:" + Machine.ReSpinNew +
        /// "_left_all_cells_coins" as a series starts and with each respin (coins, in plg, with its last), the unicorn
        /// game "11:prize_" + Machine.UnicornMagic with a paid spin that wins a line (the client turns its wheel as the
        /// win's display ends; prize 0 wild, 1 girl, 2 man, 3 the multiplier game, whose multiplier x the cost is in
        /// plg; the others pay nothing here), the surf-cash wheel "1:1_cells_tier_slots_stops_coins" (DrawSurfCash, coins
        /// in plg; its cells show 19, not counted by the lines), the miners'
        /// cart "12:" + Machine.MinersGold + "_broken_count_stage" with every spin there (the covers a win broke) and
        /// "_" + Machine.MinersWheel + "_stops_coins" when it fills (coins in plg); poseidon, Poseidon's tiles with a
        /// paid spin that wins a line, Machine.Poseidon + "_order_picks_mult_coins" (coins in plg); hot, a hot
        /// symbol's start (Machine.HotSymbol); changewild, the cells turned wild with the effect's tnt, wolfwild or
        /// buffalo (Machine.ChangeWild; the lines do not count them); usewild, the cells a wild prop turns wild (its lines do not count them);
        /// i_j, the jackpot bar's counts after the spin (Machine.JackPot, as in the lobby entry), and jackpot, the coins of its jackpot (part of win); posbonus, a position bonus "coins_pos,pos" (the cells show
        /// PositionBonusIcon and each pays coins, the spin's cost, part of win, Machine.PositionBonus); block, a combined
        /// block "type_cell" (type 1 two by two, 2 three by three, Machine.CombBlock; its cells show the top left cell's
        /// icon); bigadmin, a big animation "1_cell" (Machine.BigIconAdmin; its three by three cells show the top left
        /// cell's icon); alight, the cells the
        /// phoenix ignites, and flyrank, the reels the two wild birds turn wild (neither counted by the lines either);
        /// jumpwild, a jump wild's start cell and stops "start-pos_change,pos_change" (change 0 nothing, 1 a wild, 2 a
        /// moving wild; its lines do not count them); compass, a compass wild "cell_direction_pos,pos" (the cells it
        /// turns wild, Machine.CompassWild); bigrank, the cells of the reels a big-rank wild covers "pos,pos"
        /// (Machine.BigRankWild; the lines count neither); clone, the reels cloned and the icon their clones write
        /// "reel-icon,reel-icon" (Machine.Clone; the lines do not count it); standwild, the cells of the spin's stand wilds "pos,pos"
        /// (Machine.StandWild; the lines do not count them); bigicon, a big icon flying onto the reels "size-pos,pos"
        /// (the cell it lands on first; the lines do not count it) with bigiconok "true" (it lands); a multiplier flight
        /// "3:1__reel-cell-mult,..._coins" (Machine.MultIconFly, the labels' sum x the cost, in plg); the gem game
        /// "3:0_rows__coins" with a paid spin that starts free spins (Machine.GemGame; its picks' coins, their values x
        /// the cost, start the round's freeWin); the bonus game of the four jackpots "7:" + Machine.GloriousPlay +
        /// "_100_ladders_tiers_picks_3,4,5_coins_jackpot_win" with a paid spin that wins a line (its win in plg); iconwild, the cells an icon wild turns wild "pos,pos"
        /// (Machine.IconWild; the lines do not count them); ntonwild "1", the reels showing the wild turn wild
        /// (Machine.NtoNWild; the lines do not count them); reveal "1", the cells showing the mystery icon open
        /// (Machine.Reveal); changewild, the cells a wild on the reels shoots wild "pos,pos" (Machine.ShootWild; the
        /// lines do not count them); middlebig, with every spin of a machine with a middle big icon, "1" when its effect
        /// plays, else "0" (Machine.MiddleBigIcon); g, the mini games won and not played (Machine.MiniGamesLeft; a
        /// mini game is won with the special line of three bonus icons 12 on the middle row and played through speacial);
        /// alljackpot, a pool jackpot of a machine with a pool "tier_coins_gems_values" (coins in plg, DrawAllJackPot);
        /// medusa, a Medusa pick "prizes_coins_picks" with a paid spin that wins a line (the prizes of symbols 1 to 4, the
        /// coins of the first revealed three times, in plg, and the symbols in pick order, Machine.MedusaGame); scattarextra, the
        /// extra free spins the scatters of a spin that starts them carry, "pos-num,pos-num" (Machine.ScatterExtra, added to
        /// the round's count); a paid spin in a
        /// machine with a time bar adds root/timeBar
        /// (its bonus in plg), and one that wins in a machine with the wheels may add the win-multiplier wheel's offer
        /// root/multiplier (MultiplierNode) or the lucky wheel's root/lucky@type,pop,price,pid,value,wheel,vippo
        /// (SettingDB.SpinTurntable2; value the spin's win). A posted selJackpot (the double jackpot chosen) is kept as Machine.SelectedJackpot. The
        /// bet is per line: the spin costs bet * line. A posted "icons" (the admin test value) is used instead of a
        /// draw. Short of coins: error 20003 with the coins, as WebHelper.checkErrXml and
        /// SettingDB.NotEnoughCoinsInfo_CallBack read it.</summary>
        private static string Spin(Server s, ReceivedRequest req, Player p)
        {
            Machine m = p.FindMachine(Int(req, "sid", 0));
            if (m == null) return Error(10001, "no machine " + req.Get("sid"));
            if (!m.IsOpenFor(p))
                return Error(20004, "machine " + m.Id + (m.ComingSoon ? " is coming soon" : " opens at level " + m.UnlockLevel + ", VIP " + m.UnlockVip));
            long bet = Math.Max(1, Long(req, "bet", p.Bets[0]));
            int lines = Int(req, "line", 0);
            if (lines <= 0) lines = m.Lines;
            // A free spin costs nothing and plays the bet that started the round.
            bool freeSpin = m.FreeLeft > 0, respin = m.RespinLeft > 0 || m.LockRespinLeft > 0 || m.MedusaLeft > 0 || m.ReSpinNewLeft > 0;
            if (freeSpin || respin) bet = m.LastBet;
            long cost = freeSpin || respin ? 0 : bet * lines;
            if (p.Coins < cost)
                return Root(E("error", A("id", 20003), A("msg", p.Coins)), E("event", A("flag", p.NotEnoughFlag), A("isAd", p.NotEnoughAd ? 1 : 0)),
                    PackNodes().Take(1));

            // The double jackpot chosen on entering (selJackpot, the icon's index) is kept for the session.
            m.SelectedJackpot = Int(req, "selJackpot", m.SelectedJackpot);
            int[] icons = DrawIcons(req, m, p);
            // Two scatters (13) with a pick of three boxes, the picked one first; finding the third
            // scatter starts the free spins.
            string special = "", scatterExtra = "";
            int won = 0;
            string pick = null;
            if (!freeSpin && (p.NextScatterPick != null || p.ScatterPickChance > 0 && p.Random.Next(p.ScatterPickChance) == 0))
            {
                pick = p.NextScatterPick;
                p.NextScatterPick = null;
                if (pick == null)
                {
                    string[] boxes = { "5", "7", "9" };
                    boxes[p.Random.Next(3)] = "13";
                    pick = string.Join(",", boxes);
                }
                icons[Cell(m, 0, 1)] = icons[Cell(m, 2, 1)] = 13;
            }
            // Three scatters on reels 1, 3 and 5 start a round of free spins; its wins are kept and
            // credited with the last one.
            bool pickFindsScatter = pick != null && pick.StartsWith("13,");
            // The gem game comes with free spins, its picks' coins starting the round's win.
            string gemGame = freeSpin || respin || !m.GemGame ? null : p.NextGemGame ?? (p.GemGameChance > 0 && p.Random.Next(p.GemGameChance) == 0 ? DrawGemGame(p) : null);
            long gemWin = gemGame == null ? 0 : gemGame.Split('|').Sum(r => long.Parse(r.Split('-')[2])) * cost;
            if (gemGame != null) p.NextGemGame = null;
            if (!freeSpin && (gemGame != null || p.NextFreeSpins > 0 || pickFindsScatter || pick == null && p.FreeSpinChance > 0 && p.Random.Next(p.FreeSpinChance) == 0))
            {
                won = p.NextFreeSpins > 0 ? p.NextFreeSpins : p.FreeSpins;
                p.NextFreeSpins = 0;
                // A machine with choices starts one free spin, which carries the choice (selFree).
                m.Choosing = m.FreeSpinChoices;
                if (m.Choosing != null) won = 1;
                m.FreeLeft = m.FreeAll = won;
                m.FreeWin = gemWin;
                int[] scatters = { Cell(m, 0, 1), Cell(m, 2, 1), Cell(m, 4, 1) };
                foreach (int c in scatters) icons[c] = 13;
                special = (LineRows.Length + 1) + ",13," + string.Join("_", scatters);
                // Scatters carrying extra free spins add them to the round; each labels its cell ("pos-num").
                string extras = m.ScatterExtra == 0 || m.Choosing != null ? null : p.NextScatterExtra ?? (p.ScatterExtraChance > 0 && p.Random.Next(p.ScatterExtraChance) == 0 ? string.Join(",", scatters.Select(c => 1 + p.Random.Next(m.ScatterExtra))) : null);
                if (extras != null)
                {
                    p.NextScatterExtra = null;
                    m.FreeLeft = m.FreeAll = won += extras.Split(',').Sum(int.Parse);
                    scatterExtra = string.Join(",", scatters.Zip(extras.Split(','), (c, n) => c + "-" + n).Where(e => !e.EndsWith("-0")));
                }
            }
            // Three bonus icons (12) on reels 1, 3 and 5 start the machine's mini game (g), played through speacial.
            bool miniGame = !freeSpin && !respin && pick == null && won == 0 && m.MiniGame && (p.NextMiniGame || p.MiniGameChance > 0 && p.Random.Next(p.MiniGameChance) == 0);
            if (miniGame)
            {
                p.NextMiniGame = false;
                m.MiniGamesLeft++;
                int[] bonuses = { Cell(m, 0, 1), Cell(m, 2, 1), Cell(m, 4, 1) };
                foreach (int c in bonuses) icons[c] = 12;
                special = (LineRows.Length + 1) + ",12," + string.Join("_", bonuses);
            }
            // A respin series holds three equal icons on the middle row while the other cells spin.
            if (!freeSpin && !respin && pick == null && won == 0 && m.Respins > 0 && (p.NextRespin || p.RespinChance > 0 && p.Random.Next(p.RespinChance) == 0))
            {
                p.NextRespin = false;
                m.RespinLeft = m.Respins + 1;
                m.RespinIcon = p.Random.Next(1, m.Icons + 1);
                m.RespinCells = new[] { Cell(m, 0, 1), Cell(m, 1, 1), Cell(m, 2, 1) };
            }
            if (m.RespinLeft > 0)
            {
                foreach (int c in m.RespinCells) icons[c] = m.RespinIcon;
                m.RespinLeft--;
            }
            // A win-lock respin series: a won paid spin locks two cells of the middle row, each respin keeps them and
            // locks the next, and the last respin pays the jackpot won, credited with it.
            string lockRespin = null;
            long lockRespinWin = 0;
            if (m.LockRespinLeft > 0)
            {
                m.LockRespinLeft--;
                foreach (string c in m.LockRespinCells) icons[int.Parse(c.Split('-')[0])] = int.Parse(c.Split('-')[1]);
                if (m.LockRespinLeft > 0)
                {
                    int next = Cell(m, m.LockRespinCells.Count, 1);
                    m.LockRespinCells.Add(next + "-" + icons[next]);
                    lockRespin = LockRespinCells(m) + "_-1_0";
                }
                else
                {
                    lockRespinWin = m.LockRespinCoins;
                    lockRespin = "0__" + (m.LockRespinTier - 1) + "_" + lockRespinWin;
                    m.LockRespinCells = null;
                }
            }
            else if (!freeSpin && !respin && m.WinLockRespin != null)
            {
                m.LockRespinTier = DrawJackpot(p, ref p.NextWinLockRespin, p.WinLockRespinChance, m.WinLockRespin, 0, cost, out m.LockRespinCoins);
                if (m.LockRespinTier > 0)
                {
                    m.LockRespinLeft = LockRespins;
                    m.LockRespinCells = new List<string> { Cell(m, 0, 1) + "-" + icons[Cell(m, 0, 1)], Cell(m, 1, 1) + "-" + icons[Cell(m, 1, 1)] };
                    lockRespin = LockRespinCells(m) + "_-1_0";
                }
            }
            // A Medusa respin series: a won paid spin holds two cells of the middle row showing the machine's Medusa icon,
            // each respin keeps them and holds the next, and after the last one the series is over.
            string medusa = null;
            if (m.MedusaLeft > 0)
            {
                m.MedusaLeft--;
                foreach (int c in m.MedusaCells) icons[c] = m.MedusaRespin;
                if (m.MedusaLeft > 0)
                {
                    m.MedusaCells.Add(Cell(m, m.MedusaCells.Count, 1));
                    icons[m.MedusaCells[m.MedusaCells.Count - 1]] = m.MedusaRespin;
                }
                else
                {
                    m.MedusaCells.Clear();
                }
                medusa = MedusaCells(m);
            }
            else if (!freeSpin && !respin && m.MedusaRespin > 0 && (p.NextMedusaRespin || p.MedusaRespinChance > 0 && p.Random.Next(p.MedusaRespinChance) == 0))
            {
                p.NextMedusaRespin = false;
                m.MedusaLeft = MedusaRespins;
                m.MedusaCells.AddRange(new[] { Cell(m, 0, 1), Cell(m, 1, 1) });
                foreach (int c in m.MedusaCells) icons[c] = m.MedusaRespin;
                medusa = MedusaCells(m);
            }
            // A new respin series: a won paid spin holds the middle cells of reels 1, 3 and 5 showing the money icon (20),
            // each worth its order x the spin's cost; each respin keeps them, the first holds the top cell of reel 4
            // too, and the last pays their values, credited with it.
            string reSpinNew = null;
            long reSpinNewWin = 0;
            if (m.ReSpinNewLeft > 0)
            {
                m.ReSpinNewLeft--;
                if (m.ReSpinNewLeft == ReSpinNews - 1)
                    m.ReSpinNewCells.Add(Cell(m, 3, 0) + "-0-" + (m.ReSpinNewCells.Count + 1) * long.Parse(m.ReSpinNewCells[0].Split('-')[2]));
                foreach (string c in m.ReSpinNewCells) icons[int.Parse(c.Split('-')[0])] = ReSpinNewIcon;
                if (m.ReSpinNewLeft == 0) reSpinNewWin = m.ReSpinNewCells.Sum(c => long.Parse(c.Split('-')[2]));
                reSpinNew = ReSpinNewCells(m) + "_" + reSpinNewWin;
                if (m.ReSpinNewLeft == 0) m.ReSpinNewCells.Clear();
            }
            else if (!freeSpin && !respin && m.ReSpinNew != null && (p.NextReSpinNew || p.ReSpinNewChance > 0 && p.Random.Next(p.ReSpinNewChance) == 0))
            {
                p.NextReSpinNew = false;
                m.ReSpinNewLeft = ReSpinNews;
                for (int r = 0; r < 3; r++) m.ReSpinNewCells.Add(Cell(m, 2 * r, 1) + "-0-" + (r + 1) * cost);
                foreach (string c in m.ReSpinNewCells) icons[int.Parse(c.Split('-')[0])] = ReSpinNewIcon;
                reSpinNew = ReSpinNewCells(m) + "_0";
            }
            // In a free spin the buffalo changes every cell of two other icons into its own.
            string buffalo = null;
            if (freeSpin && m.RagingBuffalo > 0 && (p.NextRagingBuffalo != null || p.RagingBuffaloChance > 0 && p.Random.Next(p.RagingBuffaloChance) == 0))
            {
                buffalo = p.NextRagingBuffalo ?? string.Join(",", Enumerable.Range(1, m.Icons).Where(i => i != m.RagingBuffalo).OrderBy(i => p.Random.Next()).Take(2));
                p.NextRagingBuffalo = null;
                string[] changed = buffalo.Split(',');
                for (int c = 0; c < icons.Length; c++)
                    if (changed.Contains(icons[c].ToString(CultureInfo.InvariantCulture))) icons[c] = m.RagingBuffalo;
            }
            if (m.CollectWilds != null) CollectWildsAfter(m, icons, bet * lines);
            string walkers = freeSpin && m.FredsMis != null ? WalkFredsMis(m, icons) : "";
            // A position bonus: its cells show PositionBonusIcon and each pays the spin's cost, part of its win.
            string positionBonus = freeSpin || respin || m.PositionBonus == 0 ? null : p.NextPositionBonus ?? (p.PositionBonusChance > 0 && p.Random.Next(p.PositionBonusChance) == 0 ? DrawCells(p, m, m.PositionBonus) : null);
            if (positionBonus != null)
            {
                p.NextPositionBonus = null;
                foreach (string c in positionBonus.Split(',')) icons[int.Parse(c)] = PositionBonusIcon;
            }
            // A combined block: its cells show its top left cell's icon.
            string combBlock = freeSpin || respin || m.CombBlock == 0 ? null : p.NextCombBlock ?? (p.CombBlockChance > 0 && p.Random.Next(p.CombBlockChance) == 0 ? Cell(m, p.Random.Next(m.Reels - m.CombBlock + 1), p.Random.Next(m.Rows - m.CombBlock + 1)).ToString(CultureInfo.InvariantCulture) : null);
            if (combBlock != null)
            {
                p.NextCombBlock = null;
                int start = int.Parse(combBlock);
                for (int r = 0; r < m.CombBlock; r++)
                    for (int row = 0; row < m.CombBlock; row++) icons[start + r * m.Rows + row] = icons[start];
            }
            // A big animation: its three by three cells show its top left cell's icon.
            string bigAdmin = freeSpin || respin || !m.BigIconAdmin ? null : p.NextBigIconAdmin ?? (p.BigIconAdminChance > 0 && p.Random.Next(p.BigIconAdminChance) == 0 ? Cell(m, p.Random.Next(m.Reels - 2), p.Random.Next(m.Rows - 2)).ToString(CultureInfo.InvariantCulture) : null);
            if (bigAdmin != null)
            {
                p.NextBigIconAdmin = null;
                int start = int.Parse(bigAdmin);
                for (int r = 0; r < 3; r++)
                    for (int row = 0; row < 3; row++) icons[start + r * m.Rows + row] = icons[start];
            }
            // Stand wilds: their cells show the wild.
            string standWild = freeSpin || respin || m.StandWild == 0 ? null : p.NextStandWild ?? (p.StandWildChance > 0 && p.Random.Next(p.StandWildChance) == 0 ? DrawCells(p, m, m.StandWild) : null);
            if (standWild != null)
            {
                p.NextStandWild = null;
                foreach (string c in standWild.Split(',')) icons[int.Parse(c)] = StandWildIcon;
            }
            long win = 0;
            List<string> wins = new List<string>();
            for (int l = 0; l < lines && l < LineRows.Length; l++)
            {
                int[] rows = LineRows[l];
                int first = icons[Cell(m, 0, rows[0])];
                int count = 1;
                while (count < m.Reels && icons[Cell(m, count, rows[count % rows.Length])] == first) count++;
                if (count < 3 || first == 13) continue;
                long w = bet * LinePay(count);
                win += w;
                wins.Add((l + 1) + "," + first + "," + count + "," + w.ToString(CultureInfo.InvariantCulture));
            }
            if (positionBonus != null) win += positionBonus.Split(',').Length * cost;
            // The jackpot of a jackpot bar, part of the spin's win.
            long jackPotWin = freeSpin || respin || m.JackPot == null || !(p.NextJackPot || p.JackPotChance > 0 && p.Random.Next(p.JackPotChance) == 0) ? 0 : m.JackPotPrize * cost;
            if (jackPotWin > 0) p.NextJackPot = false;
            win += jackPotWin;
            // A jackpot of the machine's panel, a thunder jackpot and a wheel jackpot, each credited with the spin.
            long jackpotWin = 0, thunderWin = 0, cuddlyWin = 0;
            int jackpot = freeSpin || respin || m.OneJackPot == null ? 0 : DrawJackpot(p, ref p.NextOneJackPot, p.OneJackPotChance, m.OneJackPot, 2, cost, out jackpotWin);
            string oneJackPotCollect = freeSpin || respin || m.OneJackPot == null ? "" : CollectOneJackPot(p, m);
            int thunder = freeSpin || respin || m.RhinoThunder == null ? 0 : DrawJackpot(p, ref p.NextRhinoThunder, p.RhinoThunderChance, m.RhinoThunder, 0, cost, out thunderWin);
            int cuddly = freeSpin || respin || m.CuddlyPlay == null ? 0 : DrawJackpot(p, ref p.NextCuddlyPlay, p.CuddlyPlayChance, m.CuddlyPlay, 0, cost, out cuddlyWin);
            // A jackpot of a top bar (WildRose, VampireMoney), credited with the spin.
            long wildRoseWin = 0, vampireMoneyWin = 0;
            int wildRose = freeSpin || respin || m.WildRose == null ? 0 : DrawJackpot(p, ref p.NextWildRose, p.WildRoseChance, m.WildRose, 0, cost, out wildRoseWin);
            int vampireMoney = freeSpin || respin || m.VampireMoney == null ? 0 : DrawJackpot(p, ref p.NextVampireMoney, p.VampireMoneyChance, m.VampireMoney, 0, cost, out vampireMoneyWin);
            // A paid spin moves the time bar; the one that fills it pays its bonus, credited with the spin.
            long timeBarC = 0, timeBarT = 0;
            int timeBarLeft = m.TimeBarAll > 0 && cost > 0 ? CountTimeBar(m, out timeBarC, out timeBarT) : 0;
            long credit = win + jackpotWin + thunderWin + cuddlyWin + wildRoseWin + vampireMoneyWin + lockRespinWin + reSpinNewWin + timeBarC + timeBarT, freeWin = m.FreeWin;
            bool hot = !freeSpin && !respin && m.HotSymbol != null && (p.NextHotSymbol || p.HotSymbolChance > 0 && p.Random.Next(p.HotSymbolChance) == 0);
            if (hot) p.NextHotSymbol = false;
            string useWild = freeSpin || respin || m.WildProp == 0 ? null : p.NextWildProp ?? (p.WildPropChance > 0 && p.Random.Next(p.WildPropChance) == 0 ? DrawCells(p, m, m.WildProp) : null);
            if (useWild != null) p.NextWildProp = null;
            string alight = freeSpin || respin || m.Alight == 0 ? null : p.NextAlight ?? (p.AlightChance > 0 && p.Random.Next(p.AlightChance) == 0 ? DrawCells(p, m, m.Alight) : null);
            if (alight != null) p.NextAlight = null;
            string flyRank = freeSpin || respin || !m.TwoBirdWild ? null : p.NextTwoBirdWild ?? (p.TwoBirdWildChance > 0 && p.Random.Next(p.TwoBirdWildChance) == 0 ? string.Join(",", Enumerable.Range(0, m.Reels).OrderBy(r => p.Random.Next()).Take(2)) : null);
            if (flyRank != null) p.NextTwoBirdWild = null;
            string unicorn = freeSpin || respin || win == 0 || m.UnicornMagic == null ? null : p.NextUnicornMagic ?? (p.UnicornMagicChance > 0 && p.Random.Next(p.UnicornMagicChance) == 0 ? p.Random.Next(4).ToString(CultureInfo.InvariantCulture) : null);
            if (unicorn != null) p.NextUnicornMagic = null;
            // The Medusa pick: the prize of the first symbol its tiles reveal three times, credited with the spin.
            string medusaGame = freeSpin || respin || medusa != null || win == 0 || m.MedusaGame == null ? null : p.NextMedusaGame ?? (p.MedusaGameChance > 0 && p.Random.Next(p.MedusaGameChance) == 0 ? string.Join(",", "111222333444".Select(c => c.ToString()).OrderBy(c => p.Random.Next())) : null);
            long medusaGameWin = 0;
            if (medusaGame != null)
            {
                p.NextMedusaGame = null;
                string[] picks = medusaGame.Split(',');
                string third = picks.Where((c, i) => picks.Take(i + 1).Count(x => x == c) == 3).First();
                medusaGameWin = long.Parse(m.MedusaGame.Split(',')[int.Parse(third) - 1]) * cost;
                credit += medusaGameWin;
            }
            // The multiplier game (prize 3) pays its multiplier x the spin's cost, credited with the spin.
            credit += unicorn == "3" ? long.Parse(m.UnicornMagic.Split('_')[2]) * cost : 0;
            // The surf-cash wheel ("icons_tier_stop"), what it pays credited with the spin.
            string surfCash = freeSpin || respin || m.SurfCash == null ? null : p.NextSurfCash ?? (p.SurfCashChance > 0 && p.Random.Next(p.SurfCashChance) == 0 ? (1 + p.Random.Next(3)) + "_" + p.Random.Next(5) + "_" + p.Random.Next(10) : null);
            if (surfCash != null)
            {
                p.NextSurfCash = null;
                surfCash = DrawSurfCash(p, m, icons, surfCash, cost);
                credit += long.Parse(surfCash.Substring(surfCash.LastIndexOf('_') + 1));
            }
            string jumpWild = freeSpin || respin || m.JumpWild == 0 ? null : p.NextJumpWild ?? (p.JumpWildChance > 0 && p.Random.Next(p.JumpWildChance) == 0 ? DrawJump(p, m) : null);
            if (jumpWild != null) p.NextJumpWild = null;
            string compass = freeSpin || respin || !m.CompassWild ? null : p.NextCompassWild ?? (p.CompassWildChance > 0 && p.Random.Next(p.CompassWildChance) == 0 ? DrawCompass(p, m) : null);
            if (compass != null) p.NextCompassWild = null;
            string bigRank = freeSpin || respin || m.BigRankWild == 0 ? null : p.NextBigRankWild ?? (p.BigRankWildChance > 0 && p.Random.Next(p.BigRankWildChance) == 0 ? string.Join(",", Enumerable.Range(0, m.Reels).OrderBy(r => p.Random.Next()).Take(m.BigRankWild).OrderBy(r => r)) : null);
            if (bigRank != null) p.NextBigRankWild = null;
            string bigIcon = freeSpin || respin || !m.BigIcon ? null : p.NextBigIcon ?? (p.BigIconChance > 0 && p.Random.Next(p.BigIconChance) == 0 ? DrawBigIcon(p, m) : null);
            if (bigIcon != null) p.NextBigIcon = null;
            // Multiplier labels, their sum x the spin's cost credited with the spin.
            string multIconFly = freeSpin || respin || !m.MultIconFly || gemGame != null ? null : p.NextMultIconFly ?? (p.MultIconFlyChance > 0 && p.Random.Next(p.MultIconFlyChance) == 0 ? DrawMultIconFly(p, m) : null);
            if (multIconFly != null) p.NextMultIconFly = null;
            long multIconWin = multIconFly == null ? 0 : multIconFly.Split(',').Sum(l => long.Parse(l.Split('-')[2])) * cost;
            credit += multIconWin;
            // The bonus game of the four jackpots, what it pays credited with the spin.
            string glorious = freeSpin || respin || win == 0 || m.GloriousPlay == null ? null : p.NextGloriousPlay ?? (p.GloriousPlayChance > 0 && p.Random.Next(p.GloriousPlayChance) == 0 ? string.Join(",", Enumerable.Range(0, 3 + p.Random.Next(3)).Select(i => p.Random.Next(4))) : null);
            if (glorious != null) p.NextGloriousPlay = null;
            long gloriousWin = 0;
            if (glorious != null) glorious = GloriousPlayGame(m, glorious, cost, out gloriousWin);
            credit += gloriousWin;
            string changeWild = freeSpin || respin || m.ChangeWild == 0 ? null : p.NextChangeWild ?? (p.ChangeWildChance > 0 && p.Random.Next(p.ChangeWildChance) == 0 ? DrawCells(p, m, 3) : null);
            if (changeWild != null) p.NextChangeWild = null;
            string clone = freeSpin || respin || m.Clone == 0 ? null : p.NextClone ?? (p.CloneChance > 0 && p.Random.Next(p.CloneChance) == 0 ? p.Random.Next(m.Reels).ToString(CultureInfo.InvariantCulture) : null);
            if (clone != null) p.NextClone = null;
            string iconWild = freeSpin || respin || m.IconWild == 0 ? null : p.NextIconWild ?? (p.IconWildChance > 0 && p.Random.Next(p.IconWildChance) == 0 ? DrawCells(p, m, m.IconWild) : null);
            if (iconWild != null) p.NextIconWild = null;
            bool ntonWild = !freeSpin && !respin && m.NtoNWild && icons.Contains(11) && (p.NextNtoNWild || p.NtoNWildChance > 0 && p.Random.Next(p.NtoNWildChance) == 0);
            if (ntonWild) p.NextNtoNWild = false;
            bool reveal = !freeSpin && !respin && m.Reveal != 0 && icons.Contains(m.Reveal) && (p.NextReveal || p.RevealChance > 0 && p.Random.Next(p.RevealChance) == 0);
            if (reveal) p.NextReveal = false;
            string shootWild = freeSpin || respin || m.ShootWild == 0 || !icons.Contains(11) ? null : p.NextShootWild ?? (p.ShootWildChance > 0 && p.Random.Next(p.ShootWildChance) == 0 ? string.Join(",", Enumerable.Range(0, icons.Length).Where(c => icons[c] != 11).OrderBy(c => p.Random.Next()).Take(m.ShootWild)) : null);
            if (shootWild != null) p.NextShootWild = null;
            bool middleBigIconEffect = !freeSpin && !respin && m.MiddleBigIcon && (p.NextMiddleBigIcon || p.MiddleBigIconChance > 0 && p.Random.Next(p.MiddleBigIconChance) == 0);
            if (middleBigIconEffect) p.NextMiddleBigIcon = false;
            if (freeSpin && m.Choosing != null)
            {
                string[] choices = m.Choosing.Split(',');
                string chosen = choices.FirstOrDefault(c => c.Split('_')[0] == req.Get("selFree")) ?? choices[0];
                m.FreeLeft = m.FreeAll = int.Parse(chosen.Split('_')[2]);
                p.Coins += long.Parse(chosen.Split('_')[1]);
                m.Choosing = null;
            }
            if (freeSpin && m.SavedRespins != null && (p.NextSaveRespin || p.SaveRespinChance > 0 && p.Random.Next(p.SaveRespinChance) == 0))
            {
                p.NextSaveRespin = false;
                m.SavedRespins.Add(bet);
            }
            if (freeSpin)
            {
                m.FreeLeft--;
                freeWin = m.FreeWin += win;
                credit = m.FreeLeft == 0 ? freeWin : 0;
                if (m.FreeLeft == 0) m.FreeWin = 0;
            }
            // A jackpot of Fred's walkers, fixed part + base x the round's bet cost, credited with the spin.
            long fredsMisWin = 0;
            int fredsMis = walkers == "" ? 0 : DrawJackpot(p, ref p.NextFredsMis, p.FredsMisChance, m.FredsMis, 0, bet * lines, out fredsMisWin);
            credit += fredsMisWin;

            // The diamond bar's count; the bonus of a bar that fills is credited with the spin.
            long diamondWin = 0;
            string diamond = m.Diamond == null ? null : CollectDiamonds(m, icons, bet * lines, out diamondWin);
            credit += diamondWin;
            // The once-jackpot bar's row; a jackpot it wins is credited with the spin.
            long onceWin = 0;
            string once = freeSpin || respin || m.OnceJackPot == null ? null : CollectOnce(p, m, icons, cost, out onceWin);
            credit += onceWin;
            // A pool jackpot of a machine with a pool, credited with the spin.
            long allJackPotWin = 0;
            string allJackPot = freeSpin || respin || p.FindPool(m.JackpotPoolId) == null ? null : DrawAllJackPot(p, p.FindPool(m.JackpotPoolId), out allJackPotWin);
            credit += allJackPotWin;
            string collectIcon = freeSpin || respin || m.CollectIcon == null ? null : CollectIcons(p, m, icons);
            // Poseidon's tiles after a paid spin that wins a line, and the miners' cart (its wheel when full), each paid
            // with the spin.
            long poseidonWin = 0, minersWin = 0;
            string poseidon = freeSpin || respin || win == 0 || m.Poseidon == null ? null : p.NextPoseidon ?? (p.PoseidonChance > 0 && p.Random.Next(p.PoseidonChance) == 0 ? "" : null);
            if (poseidon != null)
            {
                p.NextPoseidon = null;
                poseidon = PlayPoseidon(p, m, poseidon, out poseidonWin);
            }
            string miners = m.MinersGold == null ? null : BreakMiners(p, m, wins, freeSpin || respin ? 0 : win, cost, out minersWin);
            credit += poseidonWin + minersWin;
            // The top collect bar; the pick of a bar that fills is credited with the spin.
            long topCollectWin = 0;
            string topCollect = m.TopCollect == null ? null : CollectTop(p, m, icons, cost, bet * lines, out topCollectWin);
            credit += topCollectWin;
            // A granted prop (addprop "id_count") and an earned badge, its bonus credited with the spin.
            string addProp = p.GrantProp();
            Player.Medal badge = p.EarnBadge();
            // The daily bar bonus the login announced.
            credit += p.DailyBarDue;
            p.DailyBarDue = 0;
            p.Coins += credit - cost;
            string sendCoin = cost > 0 ? p.OfferSendCoin() : null;
            p.CountSpin(m, cost, win, freeSpin && m.FreeLeft == 0 ? freeWin : 0);
            m.CountTarget(win);
            m.LastBet = bet;
            p.AddExp(cost);
            p.CountTasks(cost, win);
            if (p.Tournament.Open) p.Tournament.Points += win;
            p.HighestWin = Math.Max(p.HighestWin, win);
            p.HighestWinRatio = Math.Max(p.HighestWinRatio, cost > 0 ? win / cost : 0);

            List<string> cells = new List<string>();
            foreach (int i in icons) cells.Add(i.ToString(CultureInfo.InvariantCulture));
            XElement result = E("result", A("icons", string.Join(",", cells)), A("win", win), A("line", string.Join("|", wins)),
                A("special", special), A("plg", p.Coins), A("exp", p.Exp), A("cutexp", p.CutExp), A("lv", p.Level));
            if (pick != null) result.Add(A("pick", pick));
            if (scatterExtra != "") result.Add(A("scattarextra", scatterExtra));
            if (m.MiniGamesLeft > 0) result.Add(A("g", m.MiniGamesLeft));
            if (addProp != null) result.Add(A("addprop", addProp));
            if (sendCoin != null) result.Add(A("sendcoin", sendCoin));
            if (m.Choosing != null) result.Add(A("selfree", m.Choosing));
            if (hot) result.Add(A("hot", m.HotSymbol));
            if (useWild != null) result.Add(A("usewild", useWild));
            if (alight != null) result.Add(A("alight", alight));
            if (flyRank != null) result.Add(A("flyrank", flyRank));
            if (jumpWild != null) result.Add(A("jumpwild", jumpWild));
            if (compass != null) result.Add(A("compass", compass + "_" + string.Join(",", CompassCells(m, compass))));
            if (bigRank != null) result.Add(A("bigrank", string.Join(",", bigRank.Split(',').SelectMany(r => Enumerable.Range(0, m.Rows).Select(row => Cell(m, int.Parse(r), row))))));
            if (bigIcon != null) result.Add(A("bigicon", bigIcon), A("bigiconok", "true"));
            if (changeWild != null) AddChangeWild(result, m, icons, changeWild);
            if (clone != null) result.Add(A("clone", string.Join(",", clone.Split(',').Select(r => r + "-" + m.Clone))));
            if (iconWild != null) result.Add(A("iconwild", iconWild));
            if (ntonWild) result.Add(A("ntonwild", "1"));
            if (reveal) result.Add(A("reveal", "1"));
            if (shootWild != null) result.Add(A("changewild", shootWild));
            if (m.MiddleBigIcon) result.Add(A("middlebig", middleBigIconEffect ? "1" : "0"));
            if (m.JackPot != null) result.Add(A("i_j", CollectJackPot(m, icons)));
            if (jackPotWin > 0) result.Add(A("jackpot", jackPotWin));
            if (positionBonus != null) result.Add(A("posbonus", cost + "_" + positionBonus));
            if (standWild != null) result.Add(A("standwild", standWild));
            if (combBlock != null) result.Add(A("block", (m.CombBlock - 1) + "_" + combBlock));
            if (bigAdmin != null) result.Add(A("bigadmin", "1_" + bigAdmin));
            if (allJackPot != null) result.Add(A("alljackpot", allJackPot));
            if (poseidon != null) result.Add(A("poseidon", poseidon));
            if (medusaGame != null) result.Add(A("medusa", string.Join(",", m.MedusaGame.Split(',').Select(x => long.Parse(x) * cost)) + "_" + medusaGameWin + "_" + medusaGame));
            List<string> plays = new List<string>();
            if (m.RespinCells != null) plays.Add("26:" + m.RespinLeft + "_" + (m.Respins + 1) + "_" + m.RespinIcon + "-" + string.Join(",", m.RespinCells));
            if (m.RespinLeft == 0) m.RespinCells = null;
            if (m.OneJackPot != null) plays.Add("9:" + m.OneJackPot + "_" + oneJackPotCollect + "_" + jackpot + "_" + jackpotWin);
            if (thunder > 0) plays.Add("2:1:" + (thunder - 1) + ":" + thunderWin);
            if (lockRespin != null) plays.Add("4:" + lockRespin);
            if (medusa != null) plays.Add("13:" + medusa);
            if (reSpinNew != null) plays.Add("18:" + reSpinNew);
            if (cuddly > 0) plays.Add("6:" + m.CuddlyPlay + "_1_" + CuddlyWheels + "_2_" + (cuddly - 1) + "_" + cuddlyWin);
            if (buffalo != null) plays.Add("32:" + buffalo);
            if (m.Dragons != null) plays.Add("27:" + CollectDragons(m, icons));
            if (topCollect != null) plays.Add("23:" + topCollect);
            if (m.SavedRespins != null) plays.Add("14:" + Join(m.SavedRespins));
            if (m.CollectSprite != null) plays.Add("30:" + CollectSprites(m, icons, freeSpin));
            if (m.CollectWilds != null) plays.AddRange(CollectWildPlays(m));
            if (m.FredsMis != null) plays.Add("5:" + m.FredsMis + "_" + walkers + "_" + string.Join(",", m.FredsMisGreen) + "_" + (fredsMis - 1) + "_" + fredsMisWin);
            if (m.FredsMis != null && m.FreeLeft == 0)
            {
                m.FredsMisWalkers.Clear();
                m.FredsMisGreen.Clear();
            }
            if (diamond != null) plays.Add("24:" + diamond);
            if (wildRose > 0) plays.Add("17:" + wildRoseWin);
            if (vampireMoney > 0) plays.Add("16:" + vampireMoneyWin);
            if (once != null) plays.Add("22:" + once);
            if (collectIcon != null) plays.Add("21:" + collectIcon);
            if (multIconFly != null) plays.Add("3:1__" + multIconFly + "_" + multIconWin);
            if (gemGame != null) plays.Add("3:0_" + gemGame + "__" + gemWin);
            if (glorious != null) plays.Add("7:" + m.GloriousPlay + "_" + glorious);
            if (unicorn != null) plays.Add("11:" + unicorn + "_" + m.UnicornMagic);
            if (miners != null) plays.Add("12:" + miners);
            if (surfCash != null) plays.Add("1:" + surfCash);
            if (plays.Count > 0) result.Add(A("play", string.Join(";", plays)));
            if (freeSpin || won > 0)
            {
                result.Add(A("free", m.FreeLeft + "," + m.FreeAll + "," + won), A("freeWin", freeWin));
            }
            XElement wheel = null;
            if (cost > 0 && win > 0 && m.WinMultiply && (p.NextWinMultiply != null || p.WinMultiplyChance > 0 && p.Random.Next(p.WinMultiplyChance) == 0))
            {
                p.WinMultiplyBase = win;
                p.WinMultiplyM = "1";
                p.WinMultiplyTurns = 1;
                p.WinMultiplySpun = 0;
                p.WinMultiplyStop = p.NextWinMultiply;
                p.NextWinMultiply = null;
                wheel = MultiplierNode(p);
            }
            else if (cost > 0 && win > 0 && m.LuckySpin && (p.NextLuckySpin || p.LuckySpinChance > 0 && p.Random.Next(p.LuckySpinChance) == 0))
            {
                p.NextLuckySpin = false;
                wheel = E("lucky", A("type", "win"), A("pop", 1), A("price", "4.99"), A("pid", "lucky_spin"), A("value", win),
                    A("wheel", "2,3,4,5,6,7,8,9,10"), A("vippo", 5));
            }
            return Root(result, TargetNode(m), m.TimeBarAll > 0 && cost > 0 ? TimeBarNode(m, timeBarLeft, timeBarC, timeBarT) : null, DailyTasksNode(p), wheel,
                badge == null ? null : E("medalBonus", E("mb", A("lvl", badge.Level), A("type", badge.Type), A("bonus", badge.Bonus * badge.Level), A("vp", p.BadgeVip))),
                MedalsNode(p));
        }

        /// <summary>The win-multiplier wheel's segments, one a wheel label (SpinTurntable_pre shows sixteen).</summary>
        private const string WinMultiplyValues = "2,3,2,5,2,3,2,10,2,3,2,5,2,3,2,4";

        /// <summary>SettingDB.SpinTurntable: root/multiplier with the offered wheel, base (the spin's win), value, pid and
        /// price of a bought turn, m (the multiplier won), collect "turns played_3" (its gold wheel's progress, never
        /// full here), maxCount, buyCount (the turns given), spinCount (played), goldValue and goldSpinCount.</summary>
        private static XElement MultiplierNode(Player p)
        {
            return E("multiplier", A("base", p.WinMultiplyBase), A("value", WinMultiplyValues), A("pid", "win_multiply"), A("price", "1.99"),
                A("m", p.WinMultiplyM), A("collect", p.WinMultiplySpun + "_3"), A("maxCount", 10), A("buyCount", p.WinMultiplyTurns),
                A("spinCount", p.WinMultiplySpun), A("goldValue", WinMultiplyValues), A("goldSpinCount", 0));
        }

        /// <summary>winMultiplySpin (SpinTurntable_pre.OnClickSpinCallBack): a turn given and not played stops on
        /// WinMultiplyStop or a random segment, whose value is the multiplier won, sent as root/multiplier and
        /// root/result@type,index; without one, an error (the client gets "&lt;root&gt;&lt;/root&gt;" and leaves the wheel).</summary>
        private static string WinMultiplySpin(Server s, ReceivedRequest req, Player p)
        {
            if (p.WinMultiplyBase == 0 || p.WinMultiplySpun >= p.WinMultiplyTurns) return Error(10001, "no turn of the win-multiplier wheel");
            string[] values = WinMultiplyValues.Split(',');
            int index = p.WinMultiplyStop != null ? int.Parse(p.WinMultiplyStop) : p.Random.Next(values.Length);
            p.WinMultiplyStop = null;
            p.WinMultiplySpun++;
            p.WinMultiplyM = values[index];
            return Root(MultiplierNode(p), E("result", A("type", 0), A("index", index)));
        }

        /// <summary>getWinMultiplyBonus (no callback): credits the wheel's base x the multiplier won, once, and ends the offer.</summary>
        private static string WinMultiplyBonus(Server s, ReceivedRequest req, Player p)
        {
            long coins = p.WinMultiplyBase * long.Parse(p.WinMultiplyM);
            if (coins == 0) return Root();
            p.WinMultiplyBase = 0;
            p.Coins += coins;
            p.TrackCoins("Win multiplier wheel", coins);
            return Root(E("result", A("coins", coins), A("plg", p.Coins)));
        }

        /// <summary>The ten slots of the surf-cash wheel (SurfCashTurntable), -1 a jackpot.</summary>
        private const string SurfCashWheel = "2,3,-1,5,8,10,-1,15,20,50";

        /// <summary>The surf-cash wheel of "icons_tier_stop" (icons 1 to 3, tier 0 mini .. 4 mega, stop 0 to 9):
        /// "1_cells_tier_slots_stops_coins", its icons on random cells (they show 19), the wheel's slots, the slots under
        /// its pointers from the stop on, and what they pay: their multipliers x the cost and, for a jackpot slot among
        /// them, the tier's jackpot, fixed part + base x the cost (Machine.SurfCash).</summary>
        private static string DrawSurfCash(Player p, Machine m, int[] icons, string draw, long cost)
        {
            string[] d = draw.Split('_'), slots = SurfCashWheel.Split(','), jackpots = m.SurfCash.Split('_');
            int count = int.Parse(d[0]), tier = int.Parse(d[1]);
            string cells = DrawCells(p, m, count);
            foreach (string c in cells.Split(',')) icons[int.Parse(c)] = 19;
            int[] stops = Enumerable.Range(int.Parse(d[2]), count).Select(s => s % slots.Length).ToArray();
            long coins = stops.Where(s => slots[s] != "-1").Sum(s => long.Parse(slots[s])) * cost;
            if (stops.Any(s => slots[s] == "-1")) coins += long.Parse(jackpots[0].Split(',')[tier]) + long.Parse(jackpots[1].Split(',')[tier]) * cost;
            return "1_" + cells + "_" + tier + "_" + SurfCashWheel + "_" + string.Join(",", stops) + "_" + coins;
        }

        /// <summary>LevelDB.GetBadge_CallBack: root/medals/medal@type, lvl, point, nextPoint, bonus (the next level's).</summary>
        private static XElement MedalsNode(Player p)
        {
            return E("medals", p.Medals.Select(x => E("medal", A("type", x.Type), A("lvl", x.Level), A("point", x.Point), A("nextPoint", x.NextPoint), A("bonus", x.Bonus * (x.Level + 1)))));
        }

        /// <summary>The respins of a new respin series and the money icon its held cells show.</summary>
        private const int ReSpinNews = 2, ReSpinNewIcon = 20;

        /// <summary>The icon a position bonus's cells show: Slots_RowPre labels a bonus cell only where it shows 18.</summary>
        private const int PositionBonusIcon = 18;

        /// <summary>The icon a stand wild's cells show, the wild.</summary>
        private const int StandWildIcon = 11;

        /// <summary>Poseidon's tiles as the client plays them: they open in the prize order first gives (prize indexes,
        /// the rest at random), each adding its prize; a pick reaching the next level (one a pick, as SetLevelUp) adds its
        /// picks and takes its multiplier, and the game ends when no pick is left. It pays the prizes x the last
        /// multiplier: Machine.Poseidon + "_order_picks_mult_coins".</summary>
        private static string PlayPoseidon(Player p, Machine m, string first, out long coins)
        {
            string[] parts = m.Poseidon.Split('_');
            string[] levels = parts[0].Split(',');
            long[] prizes = parts[1].Split(',').Select(long.Parse).ToArray();
            List<int> order = first == "" ? new List<int>() : first.Split(',').Select(int.Parse).ToList();
            order.AddRange(Enumerable.Range(0, prizes.Length).Where(i => !order.Contains(i)).OrderBy(i => p.Random.Next()).ToList());
            int picks = int.Parse(parts[2]), used = 0, level = 0, mult = 1;
            long won = 0;
            while (picks > 0 && used < prizes.Length)
            {
                picks--;
                won += prizes[order[used++]];
                if (level < levels.Length && won >= long.Parse(levels[level].Split('-')[0]))
                {
                    picks += int.Parse(levels[level].Split('-')[2]);
                    mult = int.Parse(levels[level++].Split('-')[1]);
                }
            }
            coins = won * mult;
            return m.Poseidon + "_" + string.Join(",", order.Take(used)) + "_" + used + "_" + mult + "_" + coins;
        }

        /// <summary>The miners' cart after a spin that won win at cost: a paid one that wins breaks the covers left on its
        /// winning lines' cells (one in MinersGoldChance, or NextMinersGold, every cover left), each adding one to the
        /// cart, Machine.MinersGold + "_broken_count_stage". A full cart (a cover a cell) turns the stage's wheel on to
        /// NextMinersGold's stops or random ones (multipliers until a coins or jackpot segment), paying that segment's
        /// coins (the jackpot: the stage's tier, fixed part + base x cost) x the multipliers' sum, credited with the
        /// spin, "_" + Machine.MinersWheel + "_stops_coins"; the next stage starts.</summary>
        private static string BreakMiners(Player p, Machine m, List<string> wins, long win, long cost, out long coins)
        {
            coins = 0;
            bool full = win > 0 && cost > 0 && (p.NextMinersGold != null || p.MinersGoldChance > 0 && p.Random.Next(p.MinersGoldChance) == 0);
            List<int> broken = full ? Enumerable.Range(0, m.Reels * m.Rows).ToList() : new List<int>();
            if (win > 0 && cost > 0)
                foreach (string[] line in wins.Select(w => w.Split(',')))
                    for (int r = 0; r < int.Parse(line[2]); r++)
                        broken.Add(Cell(m, r, LineRows[int.Parse(line[0]) - 1][r]));
            broken = broken.Distinct().Where(c => !m.MinersBroken.Contains(c)).ToList();
            m.MinersBroken.AddRange(broken);
            string cart = m.MinersGold + "_" + string.Join(",", broken) + "_" + m.MinersBroken.Count + "_" + m.MinersStage;
            if (m.MinersBroken.Count < m.Reels * m.Rows) return cart;
            string[] segments = m.MinersWheel.Split(',');
            List<int> stops = p.NextMinersGold == null || p.NextMinersGold == "" ? new List<int>() : p.NextMinersGold.Split(',').Select(int.Parse).ToList();
            p.NextMinersGold = null;
            while (stops.Count == 0 || segments[stops[stops.Count - 1]].StartsWith("1-")) stops.Add(p.Random.Next(segments.Length));
            string[] jackpots = m.MinersGold.Split('_');
            long mult = 0, value = 0;
            foreach (string[] segment in stops.Select(i => segments[i].Split('-')))
            {
                if (segment[0] == "1") mult += long.Parse(segment[1]);
                else value = segment[0] == "2" ? long.Parse(segment[1]) : long.Parse(jackpots[0].Split(',')[m.MinersStage]) + long.Parse(jackpots[1].Split(',')[m.MinersStage]) * cost;
            }
            coins = value * Math.Max(mult, 1);
            m.MinersBroken.Clear();
            m.MinersStage = (m.MinersStage + 1) % 3;
            return cart + "_" + m.MinersWheel + "_" + string.Join(",", stops) + "_" + coins;
        }

        /// <summary>A new respin series' state: Machine.ReSpinNew + "_left_all_cells", the held cells "cell-0-coins"
        /// joined by ',' (none when empty).</summary>
        private static string ReSpinNewCells(Machine m)
        {
            return m.ReSpinNew + "_" + m.ReSpinNewLeft + "_" + ReSpinNews + "_" + string.Join(",", m.ReSpinNewCells);
        }

        /// <summary>The respins of a Medusa respin series.</summary>
        private const int MedusaRespins = 2;

        /// <summary>A Medusa respin series' state: "true_cells_icon" while it goes on (the held cells joined by ','),
        /// "false" when there is none.</summary>
        private static string MedusaCells(Machine m)
        {
            return m.MedusaCells.Count == 0 ? "false" : "true_" + string.Join(",", m.MedusaCells) + "_" + m.MedusaRespin;
        }

        /// <summary>The respins of a win-lock respin series.</summary>
        private const int LockRespins = 2;

        /// <summary>A win-lock respin series' "lv_cells": the reels lit (one for each spin of the series played) and the
        /// locked cells "cell-icon" joined by ','; "0_" for none.</summary>
        private static string LockRespinCells(Machine m)
        {
            return m.LockRespinCells == null ? "0_" : (m.LockRespinCells.Count - 1) + "_" + string.Join(",", m.LockRespinCells);
        }

        /// <summary>The values of the wheel panel's wheels, one '|'-entry a level (CuddlyPlay_pre reads the turning
        /// wheel's first value).</summary>
        private const string CuddlyWheels = "2,3,5|3,5,8|5,8,20";

        /// <summary>A jackpot won one spin in chance, or the tier next forces (then cleared): its tier (1 up,
        /// 0 for none) and coins, fixed part + base x the spin's cost, from the "_"-parts at and at + 1 of values,
        /// one ','-entry a tier.</summary>
        private static int DrawJackpot(Player p, ref int next, int chance, string values, int at, long cost, out long coins)
        {
            coins = 0;
            if (next <= 0 && (chance <= 0 || p.Random.Next(chance) != 0)) return 0;
            string[] parts = values.Split('_');
            int tier = next > 0 ? next : p.Random.Next(1, parts[at].Split(',').Length + 1);
            next = 0;
            coins = long.Parse(parts[at].Split(',')[tier - 1]) + long.Parse(parts[at + 1].Split(',')[tier - 1]) * cost;
            return tier;
        }

        /// <summary>The jackpot panel's pickups of a paid spin, "pos-num,pos-num" ("" for none; NextOneJackPotCollect, else
        /// one time in OneJackPotCollectChance 1 to 3 random cells carrying 1 to 3 each), their sum added to what its
        /// collect bar holds (Machine.OneJackPot's go), which past all starts again from what is over.</summary>
        private static string CollectOneJackPot(Player p, Machine m)
        {
            string pickups = p.NextOneJackPotCollect ?? (p.OneJackPotCollectChance > 0 && p.Random.Next(p.OneJackPotCollectChance) == 0 ? string.Join(",", DrawCells(p, m, 1 + p.Random.Next(3)).Split(',').Select(c => c + "-" + (1 + p.Random.Next(3)))) : "");
            p.NextOneJackPotCollect = null;
            string[] parts = m.OneJackPot.Split('_');
            int go = int.Parse(parts[0]) + pickups.Split(',').Where(c => c != "").Sum(c => int.Parse(c.Split('-')[1])), all = int.Parse(parts[1]);
            parts[0] = (go > all ? go - all : go).ToString(CultureInfo.InvariantCulture);
            m.OneJackPot = string.Join("_", parts);
            return pickups;
        }

        /// <summary>A pool jackpot won one paid spin in AllJackPotChance, or the tier NextAllJackPot forces (then cleared):
        /// "tier_coins_gems_values", the tier (1 the lowest), its coins (the tier's value, which starts again from its
        /// seed), the sixteen gems of the pick (tiers, in the order the picks reveal them: the third of the won tier comes
        /// before a third of any other) and the pool's values it was won from, lowest first.</summary>
        private static string DrawAllJackPot(Player p, JackpotPool pool, out long coins)
        {
            coins = 0;
            if (p.NextAllJackPot <= 0 && (p.AllJackPotChance <= 0 || p.Random.Next(p.AllJackPotChance) != 0)) return null;
            int tiers = pool.Values.Count;
            int tier = p.NextAllJackPot > 0 ? p.NextAllJackPot : p.Random.Next(1, tiers + 1);
            p.NextAllJackPot = 0;
            string values = Join(pool.Values);
            coins = pool.Values[tier - 1];
            if (pool.Seeds != null) pool.Values[tier - 1] = pool.Seeds[tier - 1];
            // Two of the won tier and up to two of each other in a random order, its third, then any tiers.
            List<int> gems = Enumerable.Range(1, tiers).SelectMany(t => Enumerable.Repeat(t, t == tier ? 2 : p.Random.Next(3))).OrderBy(g => p.Random.Next()).ToList();
            gems.Add(tier);
            while (gems.Count < 16) gems.Add(p.Random.Next(1, tiers + 1));
            return tier + "_" + coins + "_" + string.Join(",", gems) + "_" + values;
        }

        /// <summary>SettingDB.SpinMission: root/target with the machine's spin mission; none without one.</summary>
        private static XElement TargetNode(Machine m)
        {
            if (m == null || m.SpinTargetCount == 0) return null;
            return E("target", A("targetCount", m.SpinTargetCount), A("spinCount", m.SpinCount), A("bonus", m.SpinTargetBonus),
                A("win", m.SpinWin), A("targetWin", m.SpinTargetWin), A("canCollect", m.SpinWin >= m.SpinTargetWin ? "true" : "false"));
        }

        /// <summary>timeBar (SlotsMachineDB.TimeBar_CallBack): the machine's time bar, a new one when the last is
        /// filled or out of time.</summary>
        private static string TimeBar(Server s, ReceivedRequest req, Player p)
        {
            Machine m = p.FindMachine(Int(req, "sid", 0));
            if (m == null || m.TimeBarAll == 0) return Error(10001, "no time bar in machine " + req.Get("sid"));
            return Root(TimeBarNode(m, TimeBarLeft(m), 0, 0));
        }

        /// <summary>The seconds left of the machine's time bar; a bar filled or out of time makes way for a new one.</summary>
        private static int TimeBarLeft(Machine m)
        {
            if (m.TimeBarEnds <= DateTime.Now || m.TimeBarGo >= m.TimeBarAll)
            {
                m.TimeBarGo = 0;
                m.TimeBarEnds = DateTime.Now.AddSeconds(m.TimeBarSeconds);
            }
            return (int)(m.TimeBarEnds - DateTime.Now).TotalSeconds;
        }

        /// <summary>Counts a paid spin on the time bar: the one that fills it wins the prize (bonusC) and
        /// TimeBarPerSecond for each second left (bonusT). Returns the seconds left.</summary>
        private static int CountTimeBar(Machine m, out long bonusC, out long bonusT)
        {
            int left = TimeBarLeft(m);
            m.TimeBarGo++;
            bonusC = m.TimeBarGo >= m.TimeBarAll ? m.TimeBarPrize : 0;
            bonusT = m.TimeBarGo >= m.TimeBarAll ? m.TimeBarPerSecond * left : 0;
            return left;
        }

        /// <summary>root/timeBar as TimeBar_CallBack reads it: all, go, time (seconds left), type 22 (TimeBar_pre's
        /// "Spin {0} times") and the bonus of a spin that filled it, bonus = bonusC + bonusT (0 otherwise).</summary>
        private static XElement TimeBarNode(Machine m, int left, long bonusC, long bonusT)
        {
            return E("timeBar", A("all", m.TimeBarAll), A("go", m.TimeBarGo), A("time", left), A("type", 22),
                A("bonus", bonusC + bonusT), A("bonusC", bonusC), A("bonusT", bonusT));
        }

        /// <summary>getTargetBonus (SpinMission_pre): pays a reached target and starts a new round.</summary>
        private static string TargetBonus(Server s, ReceivedRequest req, Player p)
        {
            Machine m = p.FindMachine(Int(req, "sid", 0));
            if (m == null || m.SpinTargetCount == 0 || m.SpinWin < m.SpinTargetWin) return Root(TargetNode(m));
            p.Coins += m.SpinTargetBonus;
            p.TrackCoins("Spin mission", m.SpinTargetBonus);
            m.SpinCount = 0;
            m.SpinWin = 0;
            return Root(TargetNode(m));
        }

        /// <summary>checkRespinSave: a saved respin bet (SlotsMachineDB.CheckRespinSave_CallBack) offers the
        /// free-spin choices, played at that bet by the next spin, which carries the choice; the bet leaves the
        /// machine's saved respin bets.</summary>
        private static string CheckRespinSave(Server s, ReceivedRequest req, Player p)
        {
            Machine m = p.FindMachine(Int(req, "sid", 0));
            if (m == null) return Error(10001, "no machine " + req.Get("sid"));
            m.LastBet = Math.Max(1, Long(req, "bet", p.Bets[0]));
            if (m.SavedRespins != null) m.SavedRespins.Remove(m.LastBet);
            m.FreeLeft = m.FreeAll = 1;
            m.FreeWin = 0;
            m.Choosing = m.FreeSpinChoices ?? "1_0_8,2_0_12,3_0_20";
            return Root(E("result", A("selfree", m.Choosing)));
        }

        /// <summary>The dragon counters after a spin: each cell of a counter's reel that shows its icon adds one,
        /// up to the counter's all.</summary>
        private static string CollectDragons(Machine m, int[] icons)
        {
            string[] counters = m.Dragons.Split(',');
            for (int i = 0; i < counters.Length; i++)
            {
                string[] c = counters[i].Split('_');
                int reel = c[1] == "0" ? 0 : m.Reels - 1, go = int.Parse(c[2]), all = int.Parse(c[3]);
                for (int row = 0; row < m.Rows; row++)
                    if (icons[Cell(m, reel, row)] == int.Parse(c[0])) go = Math.Min(all, go + 1);
                c[2] = go.ToString(CultureInfo.InvariantCulture);
                counters[i] = string.Join("_", c);
            }
            return m.Dragons = string.Join(",", counters);
        }

        /// <summary>The top collect bar after a spin: each cell that shows TopCollectIcon adds one, up to all (a paid spin in
        /// MoveBarGameChance, or NextMoveBarGame, fills a bar that pays the pick). A full bar with the pick is sent as
        /// "all_all_1_base_coins_mults": the base prize (MoveBarGame x the bet's cost), the coins of the first multiplier
        /// picked three times and the multipliers in pick order; the bar starts again.</summary>
        private static string CollectTop(Player p, Machine m, int[] icons, long cost, long betCost, out long coins)
        {
            coins = 0;
            string[] top = m.TopCollect.Split('_');
            int all = int.Parse(top[0]);
            top[1] = Math.Min(all, int.Parse(top[1]) + icons.Count(i => i == m.TopCollectIcon)).ToString(CultureInfo.InvariantCulture);
            if (top[2] == "1" && cost > 0 && (p.NextMoveBarGame != null || p.MoveBarGameChance > 0 && p.Random.Next(p.MoveBarGameChance) == 0)) top[1] = top[0];
            m.TopCollect = string.Join("_", top);
            if (top[2] != "1" || top[1] != top[0]) return m.TopCollect;
            string mults = p.NextMoveBarGame ?? string.Join(",", "222333555".Select(c => c.ToString()).OrderBy(c => p.Random.Next()));
            p.NextMoveBarGame = null;
            string[] picks = mults.Split(',');
            long prize = m.MoveBarGame * betCost;
            coins = prize * long.Parse(picks.Where((c, i) => picks.Take(i + 1).Count(x => x == c) == 3).First());
            top[1] = "0";
            m.TopCollect = string.Join("_", top);
            return all + "_" + all + "_1_" + prize + "_" + coins + "_" + mults;
        }

        /// <summary>The collect bar after a spin, "count_pos,pos": in a free spin each cell that shows
        /// CollectSpriteIcon adds one, up to 9, and is a pickup; after the round's last spin the count starts again.</summary>
        private static string CollectSprites(Machine m, int[] icons, bool freeSpin)
        {
            int count = int.Parse(m.CollectSprite);
            List<string> cells = new List<string>();
            for (int i = 0; freeSpin && i < icons.Length; i++)
            {
                if (icons[i] != m.CollectSpriteIcon) continue;
                cells.Add(i.ToString(CultureInfo.InvariantCulture));
                count = Math.Min(9, count + 1);
            }
            m.CollectSprite = freeSpin && m.FreeLeft == 0 ? "0" : count.ToString(CultureInfo.InvariantCulture);
            return count.ToString(CultureInfo.InvariantCulture) + "_" + string.Join(",", cells);
        }

        /// <summary>The cells a once-jackpot row holds.</summary>
        private const int OnceCollectFull = 5;

        /// <summary>The once-jackpot bar after a paid spin, "count_pos,pos_coins": each cell showing OnceCollectIcon is a
        /// pickup adding one to the row, up to OnceCollectFull; a spin that collects wins a jackpot when it fills the row,
        /// else one time in OnceJackPotChance, and its coins start the row again.</summary>
        private static string CollectOnce(Player p, Machine m, int[] icons, long cost, out long coins)
        {
            coins = 0;
            List<string> cells = new List<string>();
            for (int i = 0; i < icons.Length; i++)
                if (icons[i] == m.OnceCollectIcon) cells.Add(i.ToString(CultureInfo.InvariantCulture));
            int count = Math.Min(OnceCollectFull, m.OnceCollect + cells.Count);
            if (cells.Count > 0) DrawJackpot(p, ref p.NextOnceJackPot, count == OnceCollectFull ? 1 : p.OnceJackPotChance, m.OnceJackPot, 0, cost, out coins);
            m.OnceCollect = coins > 0 ? 0 : count;
            return count.ToString(CultureInfo.InvariantCulture) + "_" + string.Join(",", cells) + "_" + coins.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The most a collect-icon jackpot tier counts.</summary>
        private const int CollectIconFull = 5;

        /// <summary>The collect-icon jackpot bar after a paid spin, "cells_counts_tier_now": the cells showing
        /// CollectIconIcon ('|'-joined) add to one tier (0 mini .. 3 grand, drawn or NextCollectIcon; -1 for none), up to
        /// CollectIconFull, a full tier starting again; counts are the four tiers', now the tier's "count/full".</summary>
        private static string CollectIcons(Player p, Machine m, int[] icons)
        {
            List<string> cells = new List<string>();
            for (int i = 0; i < icons.Length; i++)
                if (icons[i] == m.CollectIconIcon) cells.Add(i.ToString(CultureInfo.InvariantCulture));
            string[] counts = m.CollectIcon.Split(',');
            if (cells.Count == 0) return "_" + m.CollectIcon + "_-1_";
            int tier = p.NextCollectIcon > 0 ? p.NextCollectIcon - 1 : p.Random.Next(counts.Length);
            p.NextCollectIcon = 0;
            int was = int.Parse(counts[tier]);
            int now = Math.Min(CollectIconFull, (was == CollectIconFull ? 0 : was) + cells.Count);
            counts[tier] = now.ToString(CultureInfo.InvariantCulture);
            m.CollectIcon = string.Join(",", counts);
            return string.Join("|", cells) + "_" + m.CollectIcon + "_" + tier + "_" + now + "/" + CollectIconFull;
        }

        /// <summary>The two-wild collect bars after a spin at cost: a reel held at another cost starts over; a locked
        /// reel shows CollectWildIcon on all its cells and counts one spin down; another reel showing the icon collects
        /// it, the first lighting its dot and the second locking the reel for two spins.</summary>
        private static void CollectWildsAfter(Machine m, int[] icons, long cost)
        {
            string[] parts = m.CollectWilds.Split('_');
            string[] pos = parts[0].Split(','), left = parts[1].Split(','), bets = parts[2].Split(',');
            string at = cost.ToString(CultureInfo.InvariantCulture);
            for (int reel = 0; reel < pos.Length; reel++)
            {
                if (bets[reel] != "0" && bets[reel] != at) pos[reel] = left[reel] = bets[reel] = "0";
                if (left[reel] != "0")
                {
                    for (int row = 0; row < m.Rows; row++) icons[Cell(m, reel, row)] = m.CollectWildIcon;
                    left[reel] = (int.Parse(left[reel]) - 1).ToString(CultureInfo.InvariantCulture);
                    if (left[reel] == "0") bets[reel] = "0";
                    continue;
                }
                bool wild = false;
                for (int row = 0; row < m.Rows; row++) wild |= icons[Cell(m, reel, row)] == m.CollectWildIcon;
                if (!wild) continue;
                if (pos[reel] == "0")
                {
                    pos[reel] = "1";
                    bets[reel] = at;
                }
                else
                {
                    pos[reel] = "0";
                    left[reel] = "2";
                }
            }
            m.CollectWilds = string.Join(",", pos) + "_" + string.Join(",", left) + "_" + string.Join(",", bets);
        }

        /// <summary>Machine.CollectWilds as the entries 19 "pos_bet" and 20 "left_bet".</summary>
        private static string[] CollectWildPlays(Machine m)
        {
            string[] parts = m.CollectWilds.Split('_');
            return new[] { "19:" + parts[0] + "_" + parts[2], "20:" + parts[1] + "_" + parts[2] };
        }

        /// <summary>Fred's walkers in a free spin: the cells walkers reached in the last free spin show the wild; each
        /// cell showing it holds a walker that walks one reel left (none on the first reel); the cells reached turn
        /// green and the walkers that moved carry on. Returns the walkers "from-count" joined by ','.</summary>
        private static string WalkFredsMis(Machine m, int[] icons)
        {
            foreach (int c in m.FredsMisWalkers) icons[c] = 11;
            m.FredsMisWalkers.Clear();
            List<string> walkers = new List<string>();
            for (int c = 0; c < icons.Length; c++)
            {
                if (icons[c] != 11) continue;
                int steps = c >= m.Rows ? 1 : 0, reached = c - steps * m.Rows;
                walkers.Add(c + "-" + steps);
                if (!m.FredsMisGreen.Contains(reached)) m.FredsMisGreen.Add(reached);
                if (steps > 0) m.FredsMisWalkers.Add(reached);
            }
            return string.Join(",", walkers);
        }

        /// <summary>The diamond bar after a spin, "now_full_bonus_coins": each cell that shows DiamondIcon adds one, up
        /// to full; a bar that fills pays coins, bonus x cost, and starts again from 0.</summary>
        private static string CollectDiamonds(Machine m, int[] icons, long cost, out long coins)
        {
            string[] bar = m.Diamond.Split('_');
            int full = int.Parse(bar[1]);
            int now = Math.Min(full, int.Parse(bar[0]) + icons.Count(i => i == m.DiamondIcon));
            coins = now == full ? long.Parse(bar[2]) * cost : 0;
            m.Diamond = (now == full ? 0 : now).ToString(CultureInfo.InvariantCulture) + "_" + bar[1] + "_" + bar[2];
            return now.ToString(CultureInfo.InvariantCulture) + "_" + bar[1] + "_" + bar[2] + "_" + coins.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>count different cells of the reels, at random, "pos,pos,...".</summary>
        private static string DrawCells(Player p, Machine m, int count)
        {
            return string.Join(",", Enumerable.Range(0, m.Reels * m.Rows).OrderBy(c => p.Random.Next()).Take(count));
        }

        /// <summary>A big icon of a random size (columns*rows) on a random block of cells that fits the reels,
        /// "size-pos,pos,...", its middle cell (a 2*2's top left) first, the cell it lands on.</summary>
        private static string DrawBigIcon(Player p, Machine m)
        {
            string[] sizes = { "1*1", "1*3", "2*2", "3*3" };
            string size = sizes[p.Random.Next(sizes.Length)];
            int columns = int.Parse(size.Split('*')[0]), rows = Math.Min(m.Rows, int.Parse(size.Split('*')[1]));
            int reel = p.Random.Next(m.Reels - columns + 1), row = p.Random.Next(m.Rows - rows + 1);
            List<int> cells = new List<int> { Cell(m, reel + (columns - 1) / 2, row + (rows - 1) / 2) };
            for (int c = 0; c < columns; c++)
                for (int r = 0; r < rows; r++)
                    if (!cells.Contains(Cell(m, reel + c, row + r))) cells.Add(Cell(m, reel + c, row + r));
            return size + "-" + string.Join(",", cells);
        }

        /// <summary>The gem game's five rows "row-v,v,v-picked" joined by '|', three values a row (x the spin's cost) and the
        /// one its pick reveals.</summary>
        private static string DrawGemGame(Player p)
        {
            return string.Join("|", Enumerable.Range(1, 5).Select(r => (r - 1) + "-" + r + "," + 2 * r + "," + 5 * r + "-" + new[] { r, 2 * r, 5 * r }[p.Random.Next(3)]));
        }

        /// <summary>The bonus game of the four jackpots after Machine.GloriousPlay, "100_ladders_tiers_picks_3,4,5_coins_jackpot_win":
        /// the collect bar full, each tier's ladder "at-bk-coins" joined by ',' and the ladders by '|' (1, 2 and 3 of its
        /// tiles pay tier + 1 times that many x the cost, 4 or more its jackpot, fixed part + base x the cost), the tiers
        /// its tiles reveal in pick order, the picks, the pick counts its cards offer, and the coins, jackpots and
        /// their sum it pays.</summary>
        private static string GloriousPlayGame(Machine m, string tiers, long cost, out long win)
        {
            string[] parts = m.GloriousPlay.Split('_');
            int[] picked = tiers.Split(',').Select(int.Parse).ToArray();
            long coins = 0, jackpot = 0;
            List<string> ladders = new List<string>();
            for (int t = 0; t < 4; t++)
            {
                long[] ladder = { (t + 1) * cost, 2 * (t + 1) * cost, 3 * (t + 1) * cost, long.Parse(parts[0].Split(',')[t]) + long.Parse(parts[1].Split(',')[t]) * cost };
                ladders.Add(string.Join(",", ladder.Select((v, k) => "a" + t + "-b" + k + "-" + v)));
                int hits = Math.Min(picked.Count(x => x == t), 4);
                if (hits == 4) jackpot += ladder[3];
                else if (hits > 0) coins += ladder[hits - 1];
            }
            win = coins + jackpot;
            return "100_" + string.Join("|", ladders) + "_" + tiers + "_" + picked.Length + "_3,4,5_" + coins + "_" + jackpot + "_" + win;
        }

        /// <summary>Multiplier labels x2 to x5 on two random cells of different reels, "reel-cell-mult,...", by reel.</summary>
        private static string DrawMultIconFly(Player p, Machine m)
        {
            return string.Join(",", Enumerable.Range(0, m.Reels).OrderBy(r => p.Random.Next()).Take(2).OrderBy(r => r)
                .Select(r => r + "-" + Cell(m, r, p.Random.Next(m.Rows)) + "-" + (2 + p.Random.Next(4))));
        }

        /// <summary>Cells turned wild "pos,pos,..." (changewild) with the effect's data: TNT on the cells showing 19 or 20
        /// "pos_icon,..." (tnt, none without such cells), a wolf for each of the first four cells "symbol-time,..." (symbols
        /// 19 down to 16, 2, 4, 6 and 8 seconds; wolfwild), or the cells and the icons they showed "pos,.._icon,.."
        /// (buffalo).</summary>
        private static void AddChangeWild(XElement result, Machine m, int[] icons, string changeWild)
        {
            int[] cells = changeWild.Split(',').Select(int.Parse).ToArray();
            result.Add(A("changewild", changeWild));
            List<int> tnt = Enumerable.Range(0, icons.Length).Where(c => icons[c] == 19 || icons[c] == 20).ToList();
            if (m.ChangeWild == 8 && tnt.Count > 0) result.Add(A("tnt", string.Join(",", tnt.Select(c => c + "_" + icons[c]))));
            if (m.ChangeWild == 12) result.Add(A("wolfwild", string.Join(",", cells.Take(4).Select((c, i) => (19 - i) + "-" + 2 * (i + 1)))));
            if (m.ChangeWild == 13) result.Add(A("buffalo", changeWild + "_" + string.Join(",", cells.Select(c => icons[c]).Distinct())));
        }

        /// <summary>A jump wild from a random cell over Machine.JumpWild other random cells, each stop leaving nothing (0),
        /// a wild (1) or a moving wild (2): "start-pos_change,pos_change,...".</summary>
        private static string DrawJump(Player p, Machine m)
        {
            int[] cells = Enumerable.Range(0, m.Reels * m.Rows).OrderBy(c => p.Random.Next()).Take(m.JumpWild + 1).ToArray();
            return cells[0] + "-" + string.Join(",", cells.Skip(1).Select(c => c + "_" + p.Random.Next(3)));
        }

        /// <summary>A compass on a random cell turned a random way that has cells ahead of it, "cell_direction".</summary>
        private static string DrawCompass(Player p, Machine m)
        {
            int[] directions = { 1, 4, 3, 2, -1, -4, -3, -2 };
            while (true)
            {
                string compass = p.Random.Next(m.Reels * m.Rows) + "_" + directions[p.Random.Next(directions.Length)];
                if (CompassCells(m, compass).Count > 0) return compass;
            }
        }

        /// <summary>The cells a compass "cell_direction" points at, from the next one to the edge of the reels; a
        /// direction is 3 x the reel step + the row step.</summary>
        private static List<int> CompassCells(Machine m, string compass)
        {
            string[] parts = compass.Split('_');
            int cell = int.Parse(parts[0]), direction = int.Parse(parts[1]);
            int reelStep = (int)Math.Round(direction / 3.0), rowStep = direction - 3 * reelStep;
            List<int> cells = new List<int>();
            for (int reel = cell / m.Rows + reelStep, row = cell % m.Rows + rowStep; reel >= 0 && reel < m.Reels && row >= 0 && row < m.Rows; reel += reelStep, row += rowStep)
            {
                cells.Add(Cell(m, reel, row));
            }
            return cells;
        }

        /// <summary>The jackpot bar after a spin, "count_target,...": each cell that shows JackPotIcon + an entry's index
        /// adds one to that entry's count, up to its target.</summary>
        private static string CollectJackPot(Machine m, int[] icons)
        {
            string[] entries = m.JackPot.Split(',');
            for (int i = 0; i < entries.Length; i++)
            {
                string[] entry = entries[i].Split('_');
                int count = Math.Min(int.Parse(entry[1]), int.Parse(entry[0]) + icons.Count(c => c == m.JackPotIcon + i));
                entries[i] = count.ToString(CultureInfo.InvariantCulture) + "_" + entry[1];
            }
            m.JackPot = string.Join(",", entries);
            return m.JackPot;
        }

        private static int Cell(Machine m, int reel, int row) { return reel * m.Rows + Math.Min(row, m.Rows - 1); }

        private static int[] DrawIcons(ReceivedRequest req, Machine m, Player p)
        {
            int n = m.Reels * m.Rows;
            string posted = req.Get("icons");
            if (!string.IsNullOrEmpty(posted))
            {
                string[] parts = posted.Split(',');
                int[] given = new int[parts.Length];
                bool ok = parts.Length == n;
                for (int i = 0; ok && i < parts.Length; i++) ok = int.TryParse(parts[i].Trim(), out given[i]);
                if (ok) return given;
            }
            int[] icons = new int[n], drawn = Enumerable.Range(1, m.Icons).Union(BarIcons(m)).ToArray();
            for (int i = 0; i < n; i++) icons[i] = drawn[p.Random.Next(drawn.Length)];
            return icons;
        }

        /// <summary>The icons the machine's bars count beyond 1..Icons: the collect bar's pickup and the dragon counters'
        /// icons; the reels draw them too.</summary>
        private static IEnumerable<int> BarIcons(Machine m)
        {
            if (m.CollectSprite != null) yield return m.CollectSpriteIcon;
            if (m.Dragons != null) foreach (string d in m.Dragons.Split(',')) yield return int.Parse(d.Split('_')[0]);
        }

        // ---- RedoubleDB / AlightBonus_pre: the pick mini game ----

        /// <summary>speacial: a top-level result@num (the picks' values in reveal order: coins, "M_n" the coins picked
        /// times n, "P_n" picks on to index n), endFlag (index of the last scoring pick, RedoubleDB), numFlag (picks,
        /// AlightBonus_pre), win (the total as RedoubleDB plays them, paid) and gold (coins after); it plays one of the
        /// machine's MiniGamesLeft. The picks are Player.NextMiniGamePicks, else drawn (DrawPicks); the phoenix's (a
        /// machine with Machine.Alight) are its eggs, where "P_n" is n more picks. A double-up game (Machine.MiniGameType
        /// 1 to 3, played by RedoubleDB.F_GetShowScore) has coins and misses (0) only and ends at its second miss
        /// (DrawDoubles).</summary>
        private static string MiniGame(Server s, ReceivedRequest req, Player p)
        {
            Machine m = p.FindMachine(Int(req, "sid", 0));
            long bet = m != null && m.LastBet > 0 ? m.LastBet : p.Bets[0];
            string num;
            long win;
            int endFlag, numFlag;
            if (m != null && m.Alight > 0)
            {
                // The phoenix's eggs: three picks, the second adding two more and the fourth doubling the coins picked.
                long[] coins = { bet * 2, bet * 5, bet * 3 };
                num = coins[0] + ",P_2," + coins[1] + ",M_2," + coins[2];
                win = (coins[0] + coins[1] + coins[2]) * 2;
                endFlag = 2;
                numFlag = 3;
            }
            else
            {
                bool doubles = m != null && m.MiniGameType > 0 && m.MiniGameType < 4;
                string[] picks = p.NextMiniGamePicks != null ? p.NextMiniGamePicks.Split(',') : doubles ? DrawDoubles(p, bet) : DrawPicks(p, bet);
                p.NextMiniGamePicks = null;
                endFlag = doubles ? SecondMiss(picks) : picks.Length - 1;
                numFlag = picks.Length;
                win = PicksWin(picks, endFlag);
                num = string.Join(",", picks);
            }
            if (m != null && m.MiniGamesLeft > 0) m.MiniGamesLeft--;
            p.Coins += win;
            p.MiniGamesPlayed++;
            p.TrackCoins("Bonus Game", win);
            return Xml(E("result", A("num", num), A("endFlag", endFlag), A("numFlag", numFlag), A("win", win), A("gold", p.Coins)));
        }

        /// <summary>Five picks of one to five bets, one of them a multiplier x2 or x3.</summary>
        private static string[] DrawPicks(Player p, long bet)
        {
            string[] picks = new string[5];
            for (int i = 0; i < picks.Length; i++) picks[i] = (bet * p.Random.Next(1, 6)).ToString(CultureInfo.InvariantCulture);
            picks[p.Random.Next(picks.Length)] = "M_" + p.Random.Next(2, 4);
            return picks;
        }

        /// <summary>A double-up game's picks: one to five bets each, one in three a miss (0), up to the second miss or
        /// five picks.</summary>
        private static string[] DrawDoubles(Player p, long bet)
        {
            List<string> picks = new List<string>();
            int misses = 0;
            while (misses < 2 && picks.Count < 5)
            {
                long coins = p.Random.Next(3) == 0 ? 0 : bet * p.Random.Next(1, 6);
                if (coins == 0) misses++;
                picks.Add(coins.ToString(CultureInfo.InvariantCulture));
            }
            return picks.ToArray();
        }

        /// <summary>The index of a double-up game's second miss, where it ends (GameErr_pre shows two), else its last.</summary>
        private static int SecondMiss(string[] picks)
        {
            int misses = 0;
            for (int i = 0; i < picks.Length; i++)
                if (picks[i] == "0" && ++misses == 2) return i;
            return picks.Length - 1;
        }

        /// <summary>What the picks pay as RedoubleDB.F_GetGameSelNum plays them: the coins of the picks up to endFlag (a
        /// "P_n" moves it to n), times the last multiplier among them.</summary>
        private static long PicksWin(string[] picks, int endFlag)
        {
            long coins = 0, times = 1;
            for (int i = 0; i <= endFlag && i < picks.Length; i++)
            {
                string[] pick = picks[i].Split('_');
                if (pick[0] == "M") times = long.Parse(pick[1]);
                else if (pick[0] == "P") endFlag = int.Parse(pick[1]);
                else coins += long.Parse(pick[0]);
            }
            return coins * times;
        }
    }
}
