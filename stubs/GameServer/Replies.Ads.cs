// The game's server stand-in: replies for the rewarded videos (PhoneHelper's ad units, LevelDB's video settings,
// BagDB's ad coins) and the activities (the lobby's root/activities, LevelDB's prop bought with diamonds).
using System.Collections.Generic;
using System.Xml.Linq;

namespace GameServer
{
    internal static partial class Replies
    {
        /// <summary>PhoneHelper.AdID_CallBack: root/admod@id, adUnitId, interstitialUnitId (the ad service starts).</summary>
        private static string AdMod(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("admod", A("id", "local-app"), A("adUnitId", "local-rewarded"), A("interstitialUnitId", "local-interstitial")));
        }

        /// <summary>LevelDB.Video777_CallBack: root/video with the ad SDK ("vungle_id" picks the one that plays),
        /// the places that offer videos (game, mall, mail, collect, closing the shop closebuy, quitting exit and a level up
        /// lvlup "true"), the video timer (interstitial
        /// "countdown_label_open" seconds) and the bonus a video pays. No more games.</summary>
        private static string Ads(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("video", A("advertiser", "vungle_local"), A("isAd", 1), A("game", "true"), A("mall", "true"),
                A("mail", "true"), A("collect", "true"), A("closebuy", "true"), A("exit", "true"), A("lvlup", "true"),
                A("interstitial", "15_3_60"), A("bonus", p.AdBonus)));
        }

        /// <summary>BagDB.GetADCoins_CallBack: root/ad@bonus for a video watched to the end (complete "true"),
        /// AdBonus credited (a level up's video, source "lvlup", the level's bonus, which the game shows for it);
        /// an unfinished one gets an empty root and nothing. The daily tasks' video (source "task", whose offer
        /// pays no coins but shows the tasks changed) draws new tasks instead.</summary>
        private static string AdBonus(Server s, ReceivedRequest req, Player p)
        {
            if (req.Get("complete") != "true") return Root();
            if (req.Get("source") == "task")
            {
                p.ResetTasks();
                return Root();
            }
            long bonus = req.Get("source") == "lvlup" ? p.LastLevelUpBonus : p.AdBonus;
            p.Coins += bonus;
            p.TrackCoins("Video Bonus", bonus);
            return Root(E("ad", A("bonus", bonus), A("plg", p.Coins)));
        }

        /// <summary>BagDB.GetADCoins_CallBack2 reads nothing: the video's bonus goes to the gift bag (not for
        /// action "0", which only shows it).</summary>
        private static string AdBonusBag(Server s, ReceivedRequest req, Player p)
        {
            if (req.Get("action") != "0")
                p.Gifts.Add(new Gift { Id = p.Gifts.Count == 0 ? 1 : p.Gifts[p.Gifts.Count - 1].Id + 1, Msg = "Video bonus", Coins = p.AdBonus });
            return Root();
        }

        /// <summary>SettingDB.PreferentialInfo_CallBack2: root/activities/activity@eid, index, type, img, btnbg,
        /// closebg (pictures under /active/, which the stand-in serves blank), btn and close ("w,h,x,y"),
        /// eventValues, time (seconds left) and timepos; proid for the kinds that buy it (3, 8, 9, 12). An activity
        /// with no time left is over and left out.</summary>
        private static XElement Activities(Server s, Player p)
        {
            XElement e = E("activities");
            int index = 1;
            foreach (Activity a in p.Activities)
            {
                if (a.SecondsLeft <= 0) continue;
                string pic = "http://" + s.Host + "/active/" + a.Eid;
                XElement n = E("activity", A("eid", a.Eid), A("index", index++), A("type", a.Type), A("img", pic + "_bg.png"),
                    A("btnbg", pic + "_btn.png"), A("closebg", pic + "_close.png"), A("btn", "200,80,0,-200"), A("close", "60,60,300,200"),
                    A("eventValues", a.EventValues), A("time", a.SecondsLeft), A("timepos", "0,-150"));
                if (a.Type == 3 || a.Type == 8 || a.Type == 9 || a.Type == 12) n.Add(A("proid", "activity_" + a.Eid));
                e.Add(n);
            }
            return e;
        }

        /// <summary>LevelDB.PropPurchaseInfo_CallBack: a running activity's effect 20 "propId,diamonds" sells that
        /// prop for the diamonds: root/result@plg, diam, prop "id*held". No such prop on sale, or too few
        /// diamonds: an empty root (nothing bought).</summary>
        private static string PropPurchase(Server s, ReceivedRequest req, Player p)
        {
            int prop = Int(req, "prop", -1);
            foreach (Activity a in p.Activities)
            {
                if (a.SecondsLeft <= 0) continue;
                foreach (string effect in a.EventValues.Split(';'))
                {
                    string[] parts = effect.Split('_');
                    if (parts.Length < 2 || parts[0] != "20") continue;
                    string[] sale = parts[1].Split(',');
                    if (sale.Length < 2 || sale[0] != prop.ToString() || p.Diamonds < int.Parse(sale[1])) continue;
                    p.Diamonds -= int.Parse(sale[1]);
                    int held;
                    p.Props[prop] = (p.Props.TryGetValue(prop, out held) ? held : 0) + 1;
                    return Root(E("result", A("plg", p.Coins), A("diam", p.Diamonds), A("prop", prop + "*" + p.Props[prop])));
                }
            }
            return Root();
        }

        /// <summary>LevelDB.UserCollect_CallBack22: with a paid claim, root/ract@type offers the random activity
        /// (PhoneHelper opens RandomActiveInfoBox_pre, which asks rAct); null when none is set.</summary>
        private static XElement RactNode(Player p, long paid)
        {
            if (paid <= 0 || p.RandomActivity == null) return null;
            return E("ract", A("type", p.RandomActivity.Type));
        }

        /// <summary>SettingDB.GetRandomActInfo_CallBack: root/activity@id, type, value (1 "pid_price_coins", 2
        /// "price_coins", 3 the five-day bonus's values, 4 coins, 5 "coins_values"), bg, btn, close (pictures under
        /// /active/), btnp, closep, p1, p2 ("w,h,x,y"). None set: an empty root.</summary>
        private static string RandomAct(Server s, ReceivedRequest req, Player p)
        {
            RandomActivity r = p.RandomActivity;
            if (r == null) return Root();
            string days = string.Join(",", p.DayBonus);
            string value = r.Type == 1 ? r.Pid + "_" + r.Price + "_" + r.Coins : r.Type == 2 ? r.Price + "_" + r.Coins
                : r.Type == 3 ? days : r.Type == 5 ? r.Coins + "_" + days : r.Coins.ToString();
            string pic = "http://" + s.Host + "/active/r" + r.Id;
            return Root(E("activity", A("id", r.Id), A("type", r.Type), A("value", value), A("bg", pic + "_bg.png"),
                A("btn", pic + "_btn.png"), A("close", pic + "_close.png"), A("btnp", "200,80,0,-200"), A("closep", "60,60,300,200"),
                A("p1", "1,1,0,0"), A("p2", "1,1,0,-60")));
        }

        /// <summary>RandomActiveInfoBox_pre.GetBonus_CallBackEff: the random activity's coins (kinds 4 and 5) once:
        /// root/result@suc "true", gold, plg; otherwise suc "false".</summary>
        private static string RandomActBonus(Server s, ReceivedRequest req, Player p)
        {
            RandomActivity r = p.RandomActivity;
            if (r == null || r.Paid || (r.Type != 4 && r.Type != 5)) return NotGranted(s, req, p);
            r.Paid = true;
            p.Coins += r.Coins;
            p.TrackCoins("Random activity", r.Coins);
            return Root(E("result", A("suc", "true"), A("gold", r.Coins), A("plg", p.Coins)));
        }
    }
}
