/// <summary>
/// The answers about the reward-video offer carried by the MoneyNotEnoughAd event's first
/// parameter: no offer to show, or an ad button to show.
/// </summary>
public enum NoOffers_YesAdBTN
{
    NOOff,
    YesAD,
}
