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
        /// root/dailyTasks is missing, so the tasks come along. Levels are taken when the experience arrives
        /// (Player.AddExp, on a spin); this reports them.</summary>
        private static string LevelUp(Server s, ReceivedRequest req, Player p)
        {
            // openLevel: the name of the machine this level opens (UnLockNewMission_pre looks it up by name).
            string opened = string.Empty;
            foreach (Machine m in p.Machines)
                if (m.UnlockLevel == p.Level && p.Level > 1 && opened == string.Empty) opened = m.Name;
            return Root(
                E("player", A("addVp", 0), A("lv", p.Level), A("exp", p.Exp), A("cutexp", p.CutExp), A("expup", p.ExpUp),
                    A("cutexpup", p.CutExpUp), A("pay", p.ClaimCoins), A("shareBonus", 0), A("vipMul", 1),
                    A("lvbonus", p.LastLevelUpBonus), A("openLevel", opened),
                    A("ntlvlbonus", p.LevelUpBonusPerLevel * (p.Level + 1)), A("ntlvlbet", p.NextLevelBet), A("bet", Join(p.Bets))),
                DailyTasksNode(p));
        }

        /// <summary>LevelDB.SendCoin_CallBack: root/result@plg, the coins.</summary>
        private static string SendCoin(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("result", A("plg", p.Coins)));
        }

        /// <summary>getSlotClaim (stu=1 collects, stu=0 asks): root/box@canCollect and root/playerclaim as
        /// LevelDB.UserCollect_CallBack(22) read it. bonus is what this call paid; stu=1 with bonus 0 is the
        /// client's "already collected" (alert 30004).</summary>
        private static string Claim(Server s, ReceivedRequest req, Player p)
        {
            int stu = Int(req, "stu", 0);
            long paid = stu == 1 ? p.Claim() : 0;
            return Root(Box(), PlayerClaim(p, stu, paid));
        }

        private static XElement Box() { return E("box", A("canCollect", 0)); }

        /// <summary>claimtime = seconds until the claim, lasttime = seconds since the last one (capped at the
        /// interval, so CollectBox_pre's lasttime / onetime is 1 when it is due), onetime = the interval.</summary>
        private static XElement PlayerClaim(Player p, int stu, long paid)
        {
            return E("playerclaim", A("claimtime", p.ClaimSecondsLeft),
                A("lasttime", Math.Min(p.ClaimSecondsPassed, p.ClaimIntervalSeconds)), A("onetime", p.ClaimIntervalSeconds),
                A("claimgold", p.ClaimCoins), A("onegold", p.ClaimCoins), A("bonus", paid), A("stu", stu), A("gold", p.Coins),
                A("megagold", Join(p.WheelPrizes)), A("vipBonus", 1), A("progress", 0), A("isAd", 0));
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

        /// <summary>MissionDB.SlotsInfo_CallBack: one root/slots@type per lobby tab ("0" regular, "1" tournament,
        /// "2" jackpot, "3" VIP) with one s per machine. sid, f, fn, fb, g, d, io, itm and sv are read without a
        /// null check; i must run 0..n-1 within each tab (the layout loop reads by position); io=1 is open
        /// (islcok = io == 0); rq=0 a=level or rq=2 a=VIP level is the unlock rule; it=1 is a full-column icon;
        /// ic is the icon's name. Tournament machines (itm=1) need tdt (length), tt (seconds left), tty (race
        /// type), tp (pool, a number) and tps (players). A jackpot machine's pool is pl="28:poolId_v1,v2,v3,v4"
        /// (EM_NewPlayType.IndiaAllJackPot, lowest tier first), which getJackpot's root/pool then updates by
        /// position; a machine with a jackpot panel adds "9:" + Machine.OneJackPot (EM_NewPlayType.OneJackPot2),
        /// one with dragon counters "27:" + Machine.Dragons (EM_NewPlayType.DragonsBar), one with a top collect
        /// bar "23:" + Machine.TopCollect (EM_NewPlayType.TopCollectMove), one that saves respins "14:" + its saved
        /// bets (EM_NewPlayType.SaveRespinBar), one with a collect bar "30:" + Machine.CollectSprite
        /// (EM_NewPlayType.CollectSprite), one with thunder jackpots "2:" + Machine.RhinoThunder
        /// (EM_NewPlayType.RhinoThunder), one with surf-cash jackpots "1:" + Machine.SurfCash
        /// (EM_NewPlayType.SurfCashTurntable), joined by ';'. VIP machines carry mb (the least bet) and bets (the
        /// bets from it up). A coming-soon placeholder is is_c=1 with ci and nothing else read.</summary>
        private static List<XElement> Slots(Player p)
        {
            List<XElement> tabs = new List<XElement>();
            foreach (string category in new[] { "0", "1", "2", "3" })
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
            e.Add(A("res", m.Name + ".zip"), A("si", icon + ".png"), A("f", 0), A("fn", 0), A("fb", 0), A("g", 0),
                A("rq", m.UnlockVip > 0 ? 2 : 0), A("a", m.UnlockVip > 0 ? m.UnlockVip : m.UnlockLevel), A("d", m.LastBet),
                A("io", m.IsOpenFor(p) ? 1 : 0), A("sv", m.NeedVersion), A("in", 0), A("r", m.Lines));
            if (m.BetTiers != null) e.Add(A("btc", m.BetTiers));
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
            if (plays.Count > 0) e.Add(A("pl", string.Join(";", plays)));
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
        /// paid), with signVip, signFriends and signDays; after that no signMega (event "0").</summary>
        private static string DailyWheel(Server s, ReceivedRequest req, Player p)
        {
            if (p.LastWheelDay.Date == DateTime.Today) return Root();
            p.LastWheelDay = DateTime.Today;
            long bonus = p.WheelPrizes[p.Random.Next(p.WheelPrizes.Count)];
            p.Coins += bonus;
            p.TrackCoins("Daily Wheel", bonus);
            return Root(E("signMega", A("bonus", bonus), A("megagold", Join(p.WheelPrizes))),
                E("signVip", A("rule", "1,1.1,1.2,1.3,1.5,2,3"), A("mul", 1), A("vip", p.VipLevel), A("bonus", 0)),
                E("signFriends", A("rule", "1,1.1,1.2,1.5"), A("mul", 1), A("friends", 0), A("bonus", 0)),
                E("signDays", A("rule", "1,1.1,1.2,1.3,1.4,1.5,2"), A("mul", 1), A("days", 1), A("bonus", 0)));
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
        /// root/result@icons (one icon per cell, reel by reel, top to bottom - the order SlotsWinLineMgr numbers
        /// its cells), win, line ("lineId,icon,count,win" joined by '|'), special, plg (coins after), exp and cutexp
        /// (total and in-level experience), plus lv, and the machine's plays as play entries joined by ';': a
        /// respin, a jackpot of its panel "9:tier_coins" (coins in plg), its dragon counters "27:" + Machine.Dragons,
        /// top collect bar "23:" + Machine.TopCollect, saved respin bets "14:bet,bet" and collect bar
        /// "30:count_pos,pos" after the spin, and a thunder jackpot "2:1:tier:coins" (tier 0 mini .. 3 grand,
        /// coins in plg); hot, a hot symbol's start (Machine.HotSymbol); usewild, the cells a wild prop turns
        /// wild (its lines do not count them). The bet is per line: the spin costs bet * line. A posted "icons"
        /// (the admin test value) is used instead of a draw.
        /// Short of coins: error 20003 with the coins, as WebHelper.checkErrXml and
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
            bool freeSpin = m.FreeLeft > 0, respin = m.RespinLeft > 0;
            if (freeSpin || respin) bet = m.LastBet;
            long cost = freeSpin || respin ? 0 : bet * lines;
            if (p.Coins < cost)
                return Root(E("error", A("id", 20003), A("msg", p.Coins)), E("event", A("flag", 1), A("isAd", 0)));

            int[] icons = DrawIcons(req, m, p);
            // Two scatters (13) with a pick of three boxes, the picked one first; finding the third
            // scatter starts the free spins.
            string special = "";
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
            if (!freeSpin && (p.NextFreeSpins > 0 || pickFindsScatter || pick == null && p.FreeSpinChance > 0 && p.Random.Next(p.FreeSpinChance) == 0))
            {
                won = p.NextFreeSpins > 0 ? p.NextFreeSpins : p.FreeSpins;
                p.NextFreeSpins = 0;
                // A machine with choices starts one free spin, which carries the choice (selFree).
                m.Choosing = m.FreeSpinChoices;
                if (m.Choosing != null) won = 1;
                m.FreeLeft = m.FreeAll = won;
                m.FreeWin = 0;
                int[] scatters = { Cell(m, 0, 1), Cell(m, 2, 1), Cell(m, 4, 1) };
                foreach (int c in scatters) icons[c] = 13;
                special = (LineRows.Length + 1) + ",13," + string.Join("_", scatters);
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
            // A jackpot of the machine's panel, and a thunder jackpot, each credited with the spin.
            long jackpotWin = 0, thunderWin = 0;
            int jackpot = freeSpin || respin || m.OneJackPot == null ? 0 : DrawJackpot(p, ref p.NextOneJackPot, p.OneJackPotChance, m.OneJackPot, 2, cost, out jackpotWin);
            int thunder = freeSpin || respin || m.RhinoThunder == null ? 0 : DrawJackpot(p, ref p.NextRhinoThunder, p.RhinoThunderChance, m.RhinoThunder, 0, cost, out thunderWin);
            long credit = win + jackpotWin + thunderWin, freeWin = m.FreeWin;
            bool hot = !freeSpin && !respin && m.HotSymbol != null && (p.NextHotSymbol || p.HotSymbolChance > 0 && p.Random.Next(p.HotSymbolChance) == 0);
            if (hot) p.NextHotSymbol = false;
            string useWild = freeSpin || respin || m.WildProp == 0 ? null : p.NextWildProp ?? (p.WildPropChance > 0 && p.Random.Next(p.WildPropChance) == 0 ? DrawCells(p, m, m.WildProp) : null);
            if (useWild != null) p.NextWildProp = null;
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

            p.Coins += credit - cost;
            p.CountSpin(m, cost, win);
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
            if (m.Choosing != null) result.Add(A("selfree", m.Choosing));
            if (hot) result.Add(A("hot", m.HotSymbol));
            if (useWild != null) result.Add(A("usewild", useWild));
            List<string> plays = new List<string>();
            if (m.RespinCells != null) plays.Add("26:" + m.RespinLeft + "_" + (m.Respins + 1) + "_" + m.RespinIcon + "-" + string.Join(",", m.RespinCells));
            if (m.RespinLeft == 0) m.RespinCells = null;
            if (jackpot > 0) plays.Add("9:" + jackpot + "_" + jackpotWin);
            if (thunder > 0) plays.Add("2:1:" + (thunder - 1) + ":" + thunderWin);
            if (m.Dragons != null) plays.Add("27:" + CollectDragons(m, icons));
            if (m.TopCollect != null) plays.Add("23:" + CollectTop(m, icons));
            if (m.SavedRespins != null) plays.Add("14:" + Join(m.SavedRespins));
            if (m.CollectSprite != null) plays.Add("30:" + CollectSprites(m, icons, freeSpin));
            if (plays.Count > 0) result.Add(A("play", string.Join(";", plays)));
            if (freeSpin || won > 0)
            {
                result.Add(A("free", m.FreeLeft + "," + m.FreeAll + "," + won), A("freeWin", freeWin));
            }
            return Root(result, TargetNode(m));
        }

        /// <summary>A jackpot won one paid spin in chance, or the tier next forces (then cleared): its tier (1 up,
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

        /// <summary>SettingDB.SpinMission: root/target with the machine's spin mission; none without one.</summary>
        private static XElement TargetNode(Machine m)
        {
            if (m == null || m.SpinTargetCount == 0) return null;
            return E("target", A("targetCount", m.SpinTargetCount), A("spinCount", m.SpinCount), A("bonus", m.SpinTargetBonus),
                A("win", m.SpinWin), A("targetWin", m.SpinTargetWin), A("canCollect", m.SpinWin >= m.SpinTargetWin ? "true" : "false"));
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

        /// <summary>The top collect bar after a spin: each cell that shows TopCollectIcon adds one, up to all.</summary>
        private static string CollectTop(Machine m, int[] icons)
        {
            string[] top = m.TopCollect.Split('_');
            int all = int.Parse(top[0]);
            top[1] = Math.Min(all, int.Parse(top[1]) + icons.Count(i => i == m.TopCollectIcon)).ToString(CultureInfo.InvariantCulture);
            return m.TopCollect = string.Join("_", top);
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

        /// <summary>count different cells of the reels, at random, "pos,pos,...".</summary>
        private static string DrawCells(Player p, Machine m, int count)
        {
            return string.Join(",", Enumerable.Range(0, m.Reels * m.Rows).OrderBy(c => p.Random.Next()).Take(count));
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
            int[] icons = new int[n];
            for (int i = 0; i < n; i++) icons[i] = p.Random.Next(1, m.Icons + 1);
            return icons;
        }

        // ---- RedoubleDB / AlightBonus_pre: the pick mini game ----

        /// <summary>speacial: a top-level result@num (the picks' values in reveal order), endFlag (index of the last
        /// scoring pick, RedoubleDB), numFlag (picks, AlightBonus_pre), win (the total, paid) and gold (coins
        /// after).</summary>
        private static string MiniGame(Server s, ReceivedRequest req, Player p)
        {
            Machine m = p.FindMachine(Int(req, "sid", 0));
            long bet = m != null && m.LastBet > 0 ? m.LastBet : p.Bets[0];
            long[] picks = { bet * 2, bet * 5, bet * 3, bet * 1, bet * 4 };
            long win = picks[0] + picks[1] + picks[2];
            p.Coins += win;
            p.MiniGamesPlayed++;
            p.TrackCoins("Bonus Game", win);
            return Xml(E("result", A("num", Join(picks)), A("endFlag", 2), A("numFlag", 3), A("win", win), A("gold", p.Coins)));
        }
    }
}
