/// <summary>
/// The answers about the reward-video offer carried by the MoneyNotEnoughAd event's first
/// parameter: a video is ready (VideoCoins_pre then offers its ad button), or none is. Numbered past
/// the event's other codes (EM_GameViewIndext 0 and 1, MoneyNotEnoughAd_pre's 2, 3, 4, 7, 8, 40).
/// </summary>
public enum NoOffers_YesAdBTN
{
    NOOff = 5,
    YesAD = 6,
}
