/*
 * Declares enumerations shared across the game for ad results, account kinds, activity windows and
 * types, alert results and styles, jackpot tiers and background music. Some enums give every
 * member an explicit number. The others number their members by declaration order, so the position
 * of each member is its value.
 */
using UnityEngine;

/// <summary>
/// Values start at 1, so a field of this type left at its default holds 0, which matches no member.
/// </summary>
public enum EM_ADVideoType
{
    DisplayOffers = 1,
    NoDisplayOffers = 2,
    DisplaySuccess = 3,
    DisplayFaild = 4,
    OffersError = 5,
    FirstNoOffersYes = 6,
    FirstNoOffersNo = 7,
}
/// <summary>
/// Guest is 0, so a field left at its default reads as Guest rather than None.
/// </summary>
public enum EM_AccoutStyle
{
    Guest = 0,
    FaceBook = 1,
    None = 2,
    Emial = 3,
};
/// <summary>
/// Numbered implicitly from 0, so inserting or reordering members changes the value of every member
/// after the change.
/// </summary>
public enum EM_ActicityWinType
{
    image,
    vip,
    signin,
    card,
    firstpurchase,
    fund,
    mall,
    purchase,
    newgame,
    GooglePlay,
    link,
    friend,
    pigpig
}
/// <summary>
/// No member has the value 12, so casting 12 to this type yields an unnamed value.
/// </summary>
public enum EM_ActiveType : int
{
    FirstPay = 0,		//首次支付双倍奖励活动
    Exp = 1,		//每日签到
    Tournament = 2,		//锦标赛
    TimePurchase = 3,		//限时购买
    PayShop = 4,		//商城礼包
    Herf = 5,		//自定义跳转
    DoubleVip = 6,		//VIP双倍
    DoubleCoin = 7,		//奖励双倍
    DoubleClaim = 8,		//间隔领取双倍
    HalfClaim = 9,		//间隔领取减半
    FirstVip = 10,		//首次升级到VIP3
    DoubleGift = 11,		//某一天领取礼物奖励翻倍--
    WinDouble = 13,		//赢取翻倍
    RaceDouble = 14,		//冲榜翻倍
    LoginDouble = 15,		//签到翻倍
    PiggyDouble = 16,		//佩奇翻倍
    MegaDouble = 17,		//mega翻倍
    FundDouble = 18,		//基金翻倍
    DiamPurchase = 19,      //钻石商店
    PropPurchase = 20,      //道具商店
    DoubleCoinPurchase = 21,      //翻倍金币
    TimePurchaseNew = 22,
}
/// <summary>
/// OK is 0 and is therefore the default value of a field of this type.
/// </summary>
public enum EM_AlertRetVal
{
    OK,
    Cancel,
    forgo,
}
/// <summary>
/// Implicitly numbered from 0, so a style added anywhere but the end renumbers every style after
/// it, wherever these values are converted to or from int.
/// </summary>
public enum EM_AlertStyle
{
    MessageBox,
    Top100,
    AboutUs,
    SettingGame,
    GoToRate,
    InBoxInfo,
    EndHasBonus,
    RaceEndOnly,
    ContactUs,
    NeedUpdateVer,
    AllIconSame,
    PlayerLevelUpNew,
    UnLockNewMissionNew,
    MoneyNotEnough,
    BigWinNew,
    MageWinEff,
    ActiveInfoBox,
    FreeSpinEnd,
    LoadingAnim,
    ShopNew2,
    ShopNew,
    InviteSystem,
    SendGift,
    GameSysErr,
    QuitConfirm,
    ShopPayEnd,
    GetMoreGold,
    DayBonusNew8,
    ConfireDownLoad,
    DownLoadInfo,
    ShowSpecRule,
    PlayGameMovie,
    VipShowInfo,
    FreeSpinStart,
    CheckBag,
    FiveInARow,
    NotEnoughCoinsBox,
    DiamondBonus,
    FreeBet,
    SpinBonus,
    MoneyNotEnoughAd,
    SurperWinNew,
    SpinBonusNew,
    GiftSystem,
    FacebookLogin,
    ReSpinStart,
    LoadingResBag,
    BackToLobby,
    PigCoins,
	FreeSpinSelect,
    SendCoins,
    DayBonusNew4,
    FundInfo,
    CardInfo,
    WelcomeBonus,
    PropTips,
    LockProp,
    AddProp,
    DoubleJackPot,
    OneJackPotBonus,
    AllJackPotReward,
    PandaAnim,
    MiniGameStart,
    TurntableScattar,
    BeforeBigWin,
    RateUsGift,
    FirstPurch,
    CollectMission,
    AddCollectMis,
    GoogleAd,
    JackPotBet,
    TimeBarBonus,
    DailyBarBonus,
    HighRoller,
    DoubleGame,
    FreeSpinTurn,
    FaceBookBonus,
    RandomActiveInfoBox,
    GoOutRank,
    MoveBarMiniGame,
    MoveBarWinStep,
    OnceJackPotBonus,
    CollectIconJackPotBonus,
    TwoScatterSelect,
    WildRoseJackPotBonus,
    NewLoadingResBag,
    MedusaRespinGameBonus,
	no,
	DailyTasks,
    PoseidonMiniGame,
    UnicornMagicTurntableBonus,
    UnicornMagicMiniGame,
    BackToLobbyAd,
    FirstBuy,
    GloriousPlayMiniGame,
    SpinTurntable,
    BigIconFly2MiniGame,
    ComJackPotBonus,
    SpinTurntable2,
    SurfCashTurntable,
    DailyTurntable,
    BadgeGet,
    QuestAlert_1,
    QuestAlert_2,
    QuestBonus_2,
    QuestAlert_VIP,
    QuestAlert_CashBack,
    QuestAlert_FreeSpinWin,
    QuestBonus_FreeSpinWin,
    QuestAlert_MathUpWin,
    QuestBonus_MathUpWin,
    QuestAlert_MegaWin,
    QuestBonus_MegaWin,
    QuestAlert1_Battle,
    QuestAlert2_Battle,
    QuestBonus_Battle
};

/// <summary>
/// Starts at 1, so 0 names no tier.
/// </summary>
public enum EM_AllJackPotType
{
    Mini = 1,
    Major = 2,
    Mega = 3,
    Mega1 = 4,
    Mega2 = 5,
};

/// <summary>
/// None is -1, so a field left at its default value of 0 reads as gameBG, not None.
/// </summary>
public enum EM_BGMusic
{
    None = -1,
    gameBG = 0,
}
