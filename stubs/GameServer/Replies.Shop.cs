// The game's server stand-in: replies for ShopDB and the shop views (the catalogue, its free coins and monthly
// pass; every purchase is verified as not paid unless a test made it paid), BagDB and FriendGiftDB (gifts and
// friends) and FBHelper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    internal static partial class Replies
    {
        // ---- ShopDB ----

        private static readonly string[] PackPrices = { "0.99", "1.99", "4.99", "9.99", "19.99", "49.99" };
        private static readonly long[] PackCoins = { 20000, 45000, 120000, 260000, 560000, 1500000 };
        private static readonly long[] PackVip = { 1, 2, 5, 10, 20, 50 };

        /// <summary>The coin packs as root/pay@index (from 1), pid, price, value, free, pvalue, vippo (the mall's and,
        /// SettingDB.NotEnoughCoinsInfo_CallBack reading pid, value, price, vippo, the out-of-coins offer's).</summary>
        private static IEnumerable<XElement> PackNodes()
        {
            for (int i = 0; i < PackPrices.Length; i++)
                yield return E("pay", A("index", i + 1), A("pid", "coins_" + (i + 1)), A("price", PackPrices[i]), A("value", PackCoins[i]),
                    A("free", "0"), A("pvalue", PackCoins[i]), A("vippo", PackVip[i]));
        }

        /// <summary>ShopDB.ShopInfo_CallBack: root/diams, root/payinfo@desc,bg,id, root/freeCoins@value while the day's
        /// free coins are due, root/monthly (type "buy" with pid, price, value, vippo while no pass is held, else
        /// "get" with canGet and coins) and the packs. No props.</summary>
        private static string Mall(Server s, ReceivedRequest req, Player p)
        {
            XElement root = E("root", Diams(), E("payinfo", A("desc", ""), A("bg", ""), A("id", "1")));
            if (p.LastMallFreeCoins.Date != DateTime.Today) root.Add(E("freeCoins", A("value", p.MallFreeCoins)));
            if (p.MonthlyDaysLeft <= 0)
                root.Add(E("monthly", A("type", "buy"), A("pid", p.MonthlyPid), A("price", p.MonthlyPrice), A("value", p.MonthlyValue), A("vippo", 50)));
            else
                root.Add(E("monthly", A("type", "get"), A("canGet", p.LastMonthlyCoins.Date != DateTime.Today ? "true" : "false"), A("coins", p.MonthlyCoins)));
            root.Add(PackNodes());
            return Xml(root);
        }

        /// <summary>A product's coins and VIP points as the action verifying it sells it: getPayVerify a pack,
        /// the monthly pass or the first-purchase offer not yet bought, getPiggyPay the piggy bank; null for another (never credited).</summary>
        private static long[] Product(Player p, string action, string pid)
        {
            if (action == "getPiggyPay") return pid == p.PiggyPid ? new[] { p.PiggyCoins * p.PiggyMultiply, p.PiggyVipPoints } : null;
            if (action != "getPayVerify") return null;
            for (int i = 0; i < PackPrices.Length; i++)
                if (pid == "coins_" + (i + 1)) return new[] { PackCoins[i], PackVip[i] };
            if (pid == p.MonthlyPid) return new[] { p.MonthlyValue, 50L };
            if (pid == p.FirstBuyPid && !p.FirstBuyBought) return new[] { p.FirstBuyValue, p.FirstBuyVip };
            return null;
        }

        /// <summary>Every pay verification (ShopDB.CheckBuy_CallBack and its siblings): root/result with isSuc="1"
        /// ("False"), gold 0 and plg = the unchanged coins, so nothing is credited; a failure posted (status 1)
        /// is answered so too. Only a purchase a test made paid (Player.NextPurchasePaid) and verified with
        /// status 0 is credited: isSuc 0, gold its product's coins, plg the new coins, root/vipUp its VIP points
        /// (VIPDB.VipInfo_CallBack); its receipt (pay, or the piggy bank's str1) verified again answers that same
        /// reply, crediting nothing.</summary>
        private static string Unpaid(Server s, ReceivedRequest req, Player p)
        {
            string receipt = req.Get("pay") ?? req.Get("str1") ?? "";
            if (req.Get("status") == "0" && p.PaidReceipts.TryGetValue(receipt, out string again)) return again;
            long[] product = Product(p, req.Action, req.Get("pid"));
            if (req.Get("status") != "0" || !p.NextPurchasePaid || product == null)
                return Root(E("result", A("isSuc", 1), A("gold", 0), A("plg", p.Coins), A("vipbonus", 0), A("isFirst", 0),
                    A("index", 0), A("price", "0")));
            p.NextPurchasePaid = false;
            p.Coins += product[0];
            p.TrackCoins("Purchase " + req.Get("pid"), product[0]);
            if (req.Get("pid") == p.MonthlyPid) p.MonthlyDaysLeft = p.MonthlyDays;
            if (req.Get("pid") == p.PiggyPid) p.PiggyCoins = 0;
            if (req.Get("pid") == p.FirstBuyPid) p.FirstBuyBought = true;
            int from = p.VipLevel;
            p.VipPoints += (int)product[1];
            while (p.VipLevel + 2 < p.VipThresholds.Count && p.VipPoints >= p.VipThresholds[p.VipLevel + 1]) p.VipLevel++;
            string reply = Root(E("result", A("isSuc", 0), A("gold", product[0]), A("plg", p.Coins), A("vipbonus", 0), A("isFirst", 0),
                A("index", 0), A("price", "0")), E("vipUp", A("vipid", p.VipLevel), A("from", from), A("vpAdd", product[1]), A("vp", p.VipPoints)));
            p.PaidReceipts[receipt] = reply;
            return reply;
        }

        /// <summary>ShopNew2_pre.GetBonus_CallBackEff: the day's free coins once, root/result@suc "true", gold,
        /// plg; after that suc "false".</summary>
        private static string MallFreeCoins(Server s, ReceivedRequest req, Player p)
        {
            if (p.LastMallFreeCoins.Date == DateTime.Today) return NotGranted(s, req, p);
            p.LastMallFreeCoins = DateTime.Today;
            p.Coins += p.MallFreeCoins;
            p.TrackCoins("Mall free coins", p.MallFreeCoins);
            return Root(E("result", A("suc", "true"), A("gold", p.MallFreeCoins), A("plg", p.Coins)));
        }

        /// <summary>ShopNew2_pre.GetMonthBonus_CallBackEff: a held monthly pass pays its day's coins once a day
        /// (suc "true", gold, plg); else suc "false".</summary>
        private static string MonthlyCoins(Server s, ReceivedRequest req, Player p)
        {
            if (p.MonthlyDaysLeft <= 0 || p.LastMonthlyCoins.Date == DateTime.Today) return NotGranted(s, req, p);
            p.LastMonthlyCoins = DateTime.Today;
            p.MonthlyDaysLeft--;
            p.Coins += p.MonthlyCoins;
            p.TrackCoins("Monthly pass", p.MonthlyCoins);
            return Root(E("result", A("suc", "true"), A("gold", p.MonthlyCoins), A("plg", p.Coins)));
        }

        /// <summary>A random activity's coins: root/result@suc "false" (with gold and plg, which the callbacks read
        /// only on "true").</summary>
        private static string NotGranted(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("result", A("suc", "false"), A("gold", 0), A("plg", p.Coins)));
        }

        // ---- BagDB, FriendGiftDB ----

        /// <summary>BagDB.BagInfo_CallBack: one root/bag per gift (i, bid, type, from, aid, btype, msg, dt, btn
        /// required; coins, bonus, btn2 optional). No rate, slot or pay offer.</summary>
        private static string GiftList(Server s, ReceivedRequest req, Player p)
        {
            XElement root = E("root");
            foreach (Gift g in p.Gifts)
                root.Add(E("bag", A("i", g.Id), A("bid", g.Id), A("type", 1), A("from", g.From), A("aid", "0"), A("btype", 1),
                    A("msg", g.Msg), A("coins", g.Coins), A("dt", g.Time.ToString("yyyy-MM-dd HH:mm")), A("btn", "Collect"),
                    A("btn2", "Collect All"), A("bonus", g.Coins)));
            return Xml(root);
        }

        /// <summary>BagDB.F_GetGiftById posts bid and op (0 that gift, 1 every gift); BagDB.RecvGift_CallBack pays on
        /// root/result@suc="0" (bonus, plg, diam: the gifts' Diamonds added). FriendGiftDB.F_CollectGift posts gid;
        /// its Collect_CallBack reads a top-level result@suc,plg (plg set as the coins).</summary>
        private static string CollectGift(Server s, ReceivedRequest req, Player p)
        {
            if (req.Get("bid") == null) return Xml(E("result", A("suc", 1), A("plg", p.Coins)));
            int id = Int(req, "bid", -1);
            List<Gift> gifts = Int(req, "op", 0) == 1 ? new List<Gift>(p.Gifts) : p.Gifts.FindAll(g => g.Id == id);
            if (gifts.Count == 0) return Root(E("result", A("suc", 1)));
            long bonus = 0;
            foreach (Gift gift in gifts)
            {
                p.Gifts.Remove(gift);
                p.Coins += gift.Coins;
                p.Diamonds += gift.Diamonds;
                p.TrackCoins("Gift from " + gift.From, gift.Coins);
                bonus += gift.Coins;
            }
            return Root(E("result", A("suc", 0), A("bonus", bonus), A("plg", p.Coins), A("diam", p.Diamonds)));
        }

        /// <summary>BagDB.F_SendGiftsFriend posts friend (player ids, comma-joined) and gid and reads root/result@suc,
        /// 1 = sent: each friend not yet sent to today, within the day's GiftSendsPerDay, is marked sent. FriendGiftDB
        /// posts fid and reads a top-level result@suc.</summary>
        private static string SendGift(Server s, ReceivedRequest req, Player p)
        {
            if (req.Get("fid") != null) return Xml(E("result", A("suc", 1)));
            int sent = 0;
            foreach (string id in (req.Get("friend") ?? "").Split(','))
            {
                Friend f = p.Friends.Find(x => x.Id == id);
                if (f == null || f.Sent || p.Friends.FindAll(x => x.Sent).Count >= p.GiftSendsPerDay) continue;
                f.Sent = true;
                sent++;
            }
            return Root(E("result", A("suc", sent > 0 ? 1 : 0)));
        }

        /// <summary>BagDB.SendGifts_CallBack: root/friends@all,has,inviteBonus with a player (id, aid, acc, lvl,
        /// vipid, sort, isSend) per friend, and root/gift@i,gid,gtype,gvalue, the gift sent;
        /// FriendGiftDB.IsSend_CallBack: root/gif@num.</summary>
        private static string Friends(Server s, ReceivedRequest req, Player p)
        {
            int has = p.Friends.FindAll(f => f.Sent).Count;
            XElement friends = E("friends", A("all", p.GiftSendsPerDay), A("has", has), A("inviteBonus", 0));
            for (int i = 0; i < p.Friends.Count; i++)
            {
                Friend f = p.Friends[i];
                friends.Add(E("player", A("id", f.Id), A("aid", f.FBId), A("acc", f.Name), A("lvl", f.Level), A("vipid", 0),
                    A("sort", i + 1), A("isSend", f.Sent ? "true" : "false")));
            }
            return Root(friends, E("gift", A("i", 1), A("gid", 1), A("gtype", 1), A("gvalue", p.GiftToSend)),
                E("gif", A("num", p.GiftSendsPerDay - has)));
        }

        // ---- FBHelper ----

        /// <summary>FBHelper.FbShare_CallBack: root/result@flag, 1 = recorded; a share posted for its bonus pays
        /// ShareBonus once for each share offered (SharesOffered), a further one nothing.</summary>
        private static string FbShare(Server s, ReceivedRequest req, Player p)
        {
            p.FbShares++;
            if (p.SharesOffered > 0)
            {
                p.SharesOffered--;
                p.Coins += p.ShareBonus;
                p.TrackCoins("Share Bonus", p.ShareBonus);
            }
            return Root(E("result", A("flag", 1)));
        }

        /// <summary>getInviteFriend: "invite", the invited friends' ids joined by ','; FriendGiftDB.Invite_CallBack reads nothing.</summary>
        private static string InviteFriend(Server s, ReceivedRequest req, Player p)
        {
            foreach (string id in (req.Get("invite") ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                if (!p.InvitedFriends.Contains(id)) p.InvitedFriends.Add(id);
            return Root();
        }
    }
}
