// The game's server stand-in: replies for the rewarded videos (PhoneHelper's ad units, LevelDB's video settings,
// BagDB's ad coins).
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
        /// the places that offer videos (game, mall, mail, collect "true"), the video timer (interstitial
        /// "countdown_label_open" seconds) and the bonus a video pays. No more games.</summary>
        private static string Ads(Server s, ReceivedRequest req, Player p)
        {
            return Root(E("video", A("advertiser", "vungle_local"), A("isAd", 1), A("game", "true"), A("mall", "true"),
                A("mail", "true"), A("collect", "true"), A("interstitial", "15_3_60"), A("bonus", p.AdBonus)));
        }

        /// <summary>BagDB.GetADCoins_CallBack: root/ad@bonus for a video watched to the end (complete "true"),
        /// AdBonus credited; an unfinished one gets an empty root and nothing.</summary>
        private static string AdBonus(Server s, ReceivedRequest req, Player p)
        {
            if (req.Get("complete") != "true") return Root();
            p.Coins += p.AdBonus;
            p.TrackCoins("Video Bonus", p.AdBonus);
            return Root(E("ad", A("bonus", p.AdBonus), A("plg", p.Coins)));
        }

        /// <summary>BagDB.GetADCoins_CallBack2 reads nothing: the video's bonus goes to the gift bag (not for
        /// action "0", which only shows it).</summary>
        private static string AdBonusBag(Server s, ReceivedRequest req, Player p)
        {
            if (req.Get("action") != "0")
                p.Gifts.Add(new Gift { Id = p.Gifts.Count == 0 ? 1 : p.Gifts[p.Gifts.Count - 1].Id + 1, Msg = "Video bonus", Coins = p.AdBonus });
            return Root();
        }
    }
}
