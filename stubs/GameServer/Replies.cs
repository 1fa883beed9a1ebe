// The game's server stand-in: the replies. This file holds the action table (action -> reply, with the client
// callback that parses each), the shared pieces, and the start-up replies PhoneHelper and OutLog parse. The
// other Replies.*.cs files hold the replies for the data classes and the lobby. Every reply is built here from the Player,
// with the element and attribute names and value formats the client's callbacks read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace GameServer
{
    internal static partial class Replies
    {
        private delegate string Reply(Server server, ReceivedRequest req, Player p);

        private static readonly Dictionary<string, Reply> Actions = new Dictionary<string, Reply>(StringComparer.Ordinal)
        {
            // PhoneHelper, OutLog
            { "loading2", Loading2 },              // PhoneHelper.NewVersion_CallBack and what it hands on
            { "getVersion", GetVersion },          // PhoneHelper.GetVersion_CallBackFirst
            { "getAdMod", AdMod },                 // PhoneHelper.AdID_CallBack
            { "getGcmRegist", Empty },             // no callback
            { "showIntestitial", Empty },          // no callback
            { "payTrack", Empty },                 // no callback
            { "debug", Debug },                    // OutLog.SendDebug_CallBack
            // LevelDB
            { "getSlotLvlUp", LevelUp },           // LevelDB.CanLevelUp_CallBack (+ SettingDB.DailyTasks_CallBack, FirstPurch_CallBack)
            { "sendCoin", SendCoin },              // LevelDB.SendCoin_CallBack
            { "getSlotClaim", Claim },             // LevelDB.UserCollect_CallBack / UserCollect_CallBack22, CollectBox_pre.CanOpenDayBonus
            { "getSlotDynamicInfo", DynamicInfo }, // CollectFast_pre.MissionAndPay_CallBack -> UserCollect_CallBack; MissionDB.SlotsInfo_CallBack nodes too
            { "getRw", Rw },                       // LevelDB.UserCollect_CallBack2
            { "getFriendsList", FriendsList },     // LevelDB.FBFriend_CallBack
            { "getPiggyInfo", Piggy },             // LevelDB.GetPiggyInfo_CallBack
            { "collectBox", Empty },               // LevelDB.collectBox_CallBack: nothing to collect (event "4")
            { "box", Empty },                      // LevelDB.GetCollectMission_CallBack: no target boxes (event "1")
            { "dailyMegaSpin", DailyWheel },       // LevelDB.GetDailyTruetable_CallBackFirst
            { "getPlayerFBLike", FbLike },         // LevelDB.FBLikeBonus_CallBack
            { "getCocktailBonus", Cocktail },      // LevelDB.JWJ_CallBack
            { "chooseVsTeam", ChooseVsTeam },      // LevelDB.QuestInfo_Battle_CallBack
            { "getFund", Fund },                   // LevelDB.FundInfo_CallBackFalse / FundInfo_CallBackFirst
            { "coinsTracker", CoinsTracker },      // LevelDB.CoinsTrack_CallBackFirst
            { "getCard", Card },                   // LevelDB.CardInfo_CallBackFirst
            { "getPropPurchase", PropPurchase },   // LevelDB.PropPurchaseInfo_CallBack
            { "getPromotionBag", Empty },          // LevelDB.GoogleBag_CallBack (empty)
            { "getPromotionBonus", Empty },        // LevelDB.GoogleCoins_CallBack
            { "getDownloadBonus", Empty },         // LevelDB.Video777Bag_CallBack (empty)
            { "getAds", Ads },                     // LevelDB.Video777_CallBack
            { "getVBBonus", (s, r, p) => QuestBonus(p, "vsBattle") },               // QuestBonus_Battle_pre, no callback
            { "getMHFBonus", (s, r, p) => QuestBonus(p, "matchUpHighestFreespin") },              // QuestBonus_FreeSpinWin_pre, no callback
            { "getMHWBonus", (s, r, p) => QuestBonus(p, "matchUpHighestWin") },              // QuestBonus_MathUpWin_pre, no callback
            // MissionDB, SlotsMachineDB, RedoubleDB
            { "getTourNotice", TourNotice },       // MissionDB.Race_CallBack
            { "getJackpot", Jackpot },             // MissionDB.JackPot_CallBack
            { "getLobbyInfo", LobbyInfo },         // ScenceView.LobbyInfo_CallBack: MissionDB.SlotsInfo_CallBack, LevelDB.UserCollect_CallBack, SettingDB.PreferentialInfo_CallBack2, ActivityPurchases_CallBack, Interstitials_CallBack, FirstBuy_CallBack, LevelDB.QuestInfoAll_CallBack, ExitInfo_CallBack (and MissionDB.JackPot_CallBack2, LevelDB.DayBonus_CallBack)
            { "spin", Spin },                      // SlotsMachineDB.RandResult_CallBack (missing; shape of the tutorial result in SlotsMachineDB.F_RandFromServer)
            { "timeBar", TimeBar },                // SlotsMachineDB.TimeBar_CallBack
            { "speacial", MiniGame },              // RedoubleDB.MiniInfo_CallBack, AlightBonus_pre.MiniInfo_CallBack
            // SettingDB and the views around it
            { "fb", FacebookBonus },               // SettingDB.StartFacebookBonus_CallBackEff
            { "getfb", GetFacebookBonus },         // SettingDB.GetFacebookBonus_CallBackEff
            { "ranking", Ranking },                // SettingDB.AllPlayerRank_CallBack1
            { "getNews", News },                   // SettingDB.newInfo_CallBack
            { "rAct", RandomAct },                 // SettingDB.GetRandomActInfo_CallBack
            { "taskList", Tasks },                 // DailyTasks_pre.ActiveDailyTasks_CallBack -> SettingDB.DailyTasks_CallBack
            { "collectTaskBonus", CollectTask },   // SettingDB.DailyTasks_CallBack
            { "resetTaskList", ResetTasks },       // DailyTasks_pre.GetResh_CallBackEff
            { "getPlayerWins", PlayerWins },       // SettingDB.SelfLog_CallBack
            { "getRateBonus", RateBonus },         // SettingDB.RateBonus_CallBack
            { "getReviewBonus", ReviewBonus },     // SettingDB.RateBag_CallBack (empty)
            { "getTargetBonus", TargetBonus },     // SpinMission_pre -> SettingDB.SpinMission
            { "winMultiplySpin", WinMultiplySpin }, // SpinTurntable_pre.OnClickSpinCallBack -> SettingDB.SpinTurntable
            { "getWinMultiplyBonus", WinMultiplyBonus }, // no callback
            { "updateAvatar", UpdateAvatar },      // no callback
            // RaceDB
            { "istournament", IsTournament },      // RaceDB.RaceOpen_CallBack
            { "checkRespinSave", CheckRespinSave }, // SlotsMachineDB.CheckRespinSave_CallBack
            { "spinr", SpinR },                    // RaceDB.SpinR_CallBack
            { "getPersonal", Personal },           // RaceDB.RaceReward_CallBack
            { "tournament_more", TournamentMore }, // RaceDB.RaceMore_CallBack
            { "tournament", TournamentInfo },      // RaceDB.RaceInfo_CallBack2
            { "tournament_result", Empty },        // RaceDB.RaceEnd_CallBack (empty)
            // ShopDB and the shop views: purchases are never paid here
            { "mall", Mall },                      // ShopDB.ShopInfo_CallBack
            { "getPayVerify", Unpaid },            // ShopDB.CheckBuy_CallBack / CheckBuyFalse_CallBack ...
            { "getAmazonPayVerify", Unpaid },      // ShopDB.CheckBuy_CallBack
            { "getPiggyPay", Unpaid },             // ShopDB.CheckBuy_CallBackPig / Pig2 / CheckBuyFalse_CallBackPig
            { "winMultiplyPay", Unpaid },          // ShopDB.CheckBuy_CallBackSpinTurntable ...
            { "luckySpinPay", Unpaid },            // ShopDB.CheckBuy_CallBackSpinTurntable2 ...
            { "tourSpinPay", Unpaid },             // ShopDB.CheckBuy_CallBackRace ...
            { "getMegaSpinPay", Unpaid },          // ShopDB.CheckBuy_CallBackWheel ...
            { "getMonthlyCoins", MonthlyCoins },   // ShopNew2_pre.GetMonthBonus_CallBackEff
            { "getMallFreeCoins", MallFreeCoins }, // ShopNew2_pre.GetBonus_CallBackEff
            { "getRb", RandomActBonus },           // RandomActiveInfoBox_pre.GetBonus_CallBackEff
            // BagDB, FriendGiftDB, FBHelper
            { "getGiftList", GiftList },           // BagDB.BagInfo_CallBack (FriendGiftDB.GiftInfo_CallBack sees no root/gift)
            { "getCollectGift", CollectGift },     // BagDB.RecvGift_CallBack, or FriendGiftDB.Collect_CallBack
            { "getSendGift", SendGift },           // BagDB.SendGiftsFriend_callBack, or FriendGiftDB.SendGift_CallBack
            { "isSendGift", Friends },             // BagDB.SendGifts_CallBack / SendGiftsBtn_CallBack, FriendGiftDB.IsSend_CallBack
            { "friends", Friends },                // BagDB.SendGifts_CallBack
            { "getAdBonus", AdBonus },             // BagDB.GetADCoins_CallBack
            { "getAdBonusBag", AdBonusBag },       // BagDB.GetADCoins_CallBack2 (empty)
            { "getInviteFriend", InviteFriend },   // FriendGiftDB.Invite_CallBack (logs only)
            { "getFBShare", FbShare },             // FBHelper.FbShare_CallBack
        };

        /// <summary>The actions answered, for a look at what the stand-in covers.</summary>
        public static IEnumerable<string> ActionNames { get { return Actions.Keys; } }

        public static bool TryAnswer(Server server, ReceivedRequest req, Player p, out string xml)
        {
            Reply reply;
            xml = null;
            if (!Actions.TryGetValue(req.Action, out reply)) return false;
            xml = reply(server, req, p);
            return true;
        }

        /// <summary>An error reply as WebHelper.checkErrXml reads it. 10001 (NetConnectLost) with a message
        /// shows nothing (HandleErrInfo alerts for it only with an empty message) and the caller's callback gets
        /// "&lt;root&gt;&lt;/root&gt;".</summary>
        public static string Error(int id, string msg)
        {
            return Xml(new XElement("root", new XElement("error", new XAttribute("id", id), new XAttribute("msg", msg))));
        }

        // ---- helpers ----

        private static string Xml(XElement e) { return e.ToString(SaveOptions.DisableFormatting); }

        private static string Root(params object[] content) { return Xml(new XElement("root", content)); }

        private static XElement E(string name, params object[] content) { return new XElement(name, content); }

        private static XAttribute A(string name, object value)
        {
            return new XAttribute(name, Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty);
        }

        private static string TF(bool b) { return b ? "true" : "false"; }

        private static string Join(IEnumerable<long> values)
        {
            List<string> s = new List<string>();
            foreach (long v in values) s.Add(v.ToString(CultureInfo.InvariantCulture));
            return string.Join(",", s);
        }

        private static int Int(ReceivedRequest req, string key, int fallback)
        {
            double d;
            string v = req.Get(key);
            return v != null && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : fallback;
        }

        private static long Long(ReceivedRequest req, string key, long fallback)
        {
            double d;
            string v = req.Get(key);
            return v != null && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (long)d : fallback;
        }

        /// <summary>A reply with nothing in it: the callbacks take their "none"/"off" branch.</summary>
        private static string Empty(Server s, ReceivedRequest r, Player p) { return Root(); }

        // ---- PhoneHelper and OutLog ----

        /// <summary>PhoneHelper.NewVersion_CallBack: root/game (no id, so no maintenance; version = the "v" the
        /// client sent, so no forced update; server = this stand-in), then VIPDB.VipInfo_CallBack (root/vipLvls),
        /// LevelDB.UserInfo_CallBack (root/player), ShopDB.DiamInfo_CallBack (root/diams),
        /// LevelDB.FundInfo_CallBackFalse (root/fund), LevelDB.CardInfo_CallBack (root/cards), LevelDB.PropsInfo_CallBack (root/props),
        /// LevelDB.Ctrls_CallBack (root/ctrls) and SettingDB.newInfo_CallBack (root/news). root/win, root/gift,
        /// root/firstPurchase, root/account, root/redirct, root/debug and root/advertiser are left out (off).
        /// root/task@bonus (SlotsMachineDB.DailyBarFirst) is the day's daily bar bonus, which the next spin pays; without the
        /// node the client calls DailyBar_CallBack(string.Empty).</summary>
        private static string Loading2(Server s, ReceivedRequest req, Player p)
        {
            string v = req.Get("v");
            double ver;
            if (v != null && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out ver)) p.GameVersion = v;
            string uuid = req.Get("uuid");
            if (!string.IsNullOrEmpty(uuid)) p.Uuid = uuid;
            XElement game = E("game", A("version", p.NewestVersion ?? p.GameVersion), A("server", s.Host), A("fbapp", ""), A("fbfans", "http://" + s.Host + "/fans"), A("rate", ""),
                A("shareurl", "http://" + s.Host + "/share?game=21345"));
            if (p.GuideOff) game.Add(A("guide", 1));
            if (p.LastDailyBar.Date != DateTime.Today)
            {
                p.LastDailyBar = DateTime.Today;
                p.DailyBarDue = p.DailyBarBonus;
            }
            XElement task = p.DailyBarDue > 0 ? E("task", A("bonus", p.DailyBarDue)) : null;
            string xml = Root(game, VipLevels(p), PlayerNode(p), Diams(), E("fund"), E("cards"), PropsNode(p), task,
                CtrlsNode(p),
                NewsNodes(p));
            p.IsNew = false;
            return xml;
        }

        /// <summary>LevelDB.PropsInfo_CallBack: props/prop@id, num.</summary>
        private static XElement PropsNode(Player p)
        {
            XElement e = E("props");
            foreach (KeyValuePair<int, int> prop in p.Props) e.Add(E("prop", A("id", prop.Key), A("num", prop.Value)));
            return e;
        }

        /// <summary>SettingDB.RateBonus_CallBack: root/ad@bonus, the rating's bonus, paid once; a second gets an empty
        /// root (the client's "not rated").</summary>
        private static string RateBonus(Server s, ReceivedRequest req, Player p)
        {
            return p.Rate() ? Root(E("ad", A("bonus", p.RateBonus))) : Root();
        }

        /// <summary>getReviewBonus (a rating the app was closed on): pays it if not paid yet; the client reads nothing.</summary>
        private static string ReviewBonus(Server s, ReceivedRequest req, Player p)
        {
            p.Rate();
            return Root();
        }

        /// <summary>LevelDB.Ctrls_CallBack: ctrls@detail, "id:on_level" joined by ','. Sent by loading2 and again by
        /// getLobbyInfo (SettingDB.PreferentialInfo_CallBack2 hands root/ctrls on). 6, the tournaments, is on even
        /// while no race runs (spinr then sends tid 0).</summary>
        private static XElement CtrlsNode(Player p)
        {
            return E("ctrls", A("detail", "1:1_0,2:0_0,3:1_0,4:0_0,5:0_0,6:1_0,7:0_0,8:0_0"));
        }

        /// <summary>LevelDB.UserInfo_CallBack reads player@id, gold, isRate, lv, cutexp, exp, expup, cutexpup, isfb,
        /// isfblike and bet without a null check; wb and wbd, a returning player's welcome-back coins (paid here, once)
        /// and days away.</summary>
        private static XElement PlayerNode(Player p)
        {
            long wb = p.WelcomeBackCoins;
            p.WelcomeBackCoins = 0;
            p.Coins += wb;
            if (wb > 0) p.TrackCoins("Welcome Back", wb);
            return E("player", A("wb", wb), A("wbd", p.WelcomeBackDays), A("id", p.UserId), A("gold", p.Coins), A("isRate", 0), A("lv", p.Level),
                A("cutexp", p.CutExp), A("exp", p.Exp), A("expup", p.ExpUp), A("cutexpup", p.CutExpUp),
                A("isnew", p.IsNew ? 1 : 0), A("isfb", 0), A("isfblike", p.FbLiked ? 1 : 0), A("fbBonus", 0),
                A("fblogincoin", 0), A("firstCharge", 0), A("bet", Join(p.Bets)));
        }

        /// <summary>VIPDB.VipInfo_CallBack: root/vipLvls@lvl,vp and one vipLvl per level, in level order from 0
        /// (VipLevelUpExp is filled by position and read by level). hourlyBonus..tournamentPrize are fractions,
        /// earlyAccess and hourlyCocktail sprite names without '_', as the client splits the row on it (VipShowInfo_pre.SetPersonal).</summary>
        private static XElement VipLevels(Player p)
        {
            XElement e = E("vipLvls", A("lvl", p.VipLevel), A("vp", p.VipPoints));
            for (int i = 0; i < p.VipThresholds.Count && i < 7; i++)
            {
                string f = (i * 0.1).ToString("0.0", CultureInfo.InvariantCulture);
                e.Add(E("vipLvl", A("lvl", i), A("vp", p.VipThresholds[i]), A("hourlyBonus", f), A("dailyBonus", f),
                    A("cashBack", f), A("purchase", f), A("lvlupBonus", f), A("tournamentPrize", f),
                    A("earlyAccess", "vipEa" + i), A("hourlyCocktail", "vipHc" + i)));
            }
            return e;
        }

        /// <summary>ShopDB.DiamInfo_CallBack: diams/diam@diam,pid,price.</summary>
        private static XElement Diams()
        {
            return E("diams",
                E("diam", A("diam", 10), A("pid", "diam_10"), A("price", "0.99")),
                E("diam", A("diam", 60), A("pid", "diam_60"), A("price", "4.99")));
        }

        /// <summary>SettingDB.newInfo_CallBack: root/news@index,title,msg,stu (time optional, "y_M_d_H_m_s"; href with
        /// its button's hreft optional).</summary>
        private static List<XElement> NewsNodes(Player p)
        {
            List<XElement> list = new List<XElement>();
            foreach (NewsItem n in p.News)
            {
                XElement news = E("news", A("index", n.Index), A("title", n.Title), A("msg", n.Msg), A("stu", 1),
                    A("time", n.Time.ToString("yyyy_M_d_H_m_s", CultureInfo.InvariantCulture)));
                if (n.Url != null) news.Add(A("href", n.Url), A("hreft", n.BtnName));
                list.Add(news);
            }
            return list;
        }

        /// <summary>PhoneHelper.GetVersion_CallBackFirst: root/game@version, not above the client's own.</summary>
        private static string GetVersion(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("game", A("version", p.NewestVersion ?? p.GameVersion)));
        }

        /// <summary>OutLog.SendDebug_CallBack: success is root/result@status="success".</summary>
        private static string Debug(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("result", A("status", "success")));
        }

        private static string News(Server s, ReceivedRequest req, Player p)
        {
            return Root(NewsNodes(p));
        }
    }
}
