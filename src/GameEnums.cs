/// <summary>
/// The store the build is made for.
/// </summary>
public enum EM_PlatformType
{
    Google,
    Amazon,
}

/// <summary>
/// Error and notice ids: the server's root/error ids and the parameters of the GameSysErr pop-up.
/// </summary>
public enum EM_ErrType
{
    NetConnectLost = 10001,
    NetConnectAgain = 10002,
    GameIsPlayed = 20001,
    GameIsNotComp = 20002,
    MontyNotEnought = 20003,
    LevelUnlock = 20004,
    FacebookUnlock = 20005,
    VipUnlock = 20006,
    LevelBetErr = 20007,
    BonusErr = 20008,
    DownLoadResErr = 30001,
    FreeSpaceNotEnough = 30002,
    accountErr = 30003,
    HadGetReward = 30004,
    FBInitTimeOut = 99990,
    FBUserFirstLogin = 99991,
    FBInvite = 99992,
    BagBonus = 99993,
    MaintainNetWork = 99994,
    StartGameBag = 99995,
    FBUserLike = 99996,
    StartGameGcm = 99997,
}

/// <summary>
/// What the out-of-coins reply offers (its flag, SettingDB's ifShopFirst): 1 the shop first and, as
/// it closes, the offer box (ShopNew2_pre shows NotEnoughCoinsBox after the shop when WebHelper's
/// m_ifShop is 1), 2 the offer box only, 3 the shop only.
/// </summary>
public enum EM_NotEnoughType
{
    ShopAndActive = 1,
    OnlyActive = 2,
    OnlyShop = 3,
}

/// <summary>
/// The double-up game of a machine (its gt): 1 Redouble, 2 SameDouble, 3 PicksDouble, 4 PicksMutli.
/// </summary>
public enum EM_MiniGameType
{
    Selectlimit = 1,
    SelectSame = 2,
    // Its picks come in rounds (RedoubleDB's ScenceSplitInfo, F_GetGameNumInfoByScence).
    SelectScence = 3,
    SelectMutli = 4,
}

/// <summary>
/// What a shared post tells of.
/// </summary>
public enum EM_ShareStyle
{
    LevelUp,
    Same5,
    WinRace,
}

/// <summary>
/// The moments that start a machine's movie, as numbered in its settings.
/// </summary>
public enum EM_PlayMovieTrigger
{
    CombBlock = 1,
}

/// <summary>
/// The kind of a gift's value, as numbered by the server (gtype).
/// </summary>
public enum EM_BonusValueStyle
{
}

/// <summary>
/// Kinds of the mini-game's start, end and box steps, as numbered by the server.
/// </summary>
public enum EM_GameStartWin
{
}

public enum EM_GameEndWin
{
}

public enum EM_GameBox
{
}

/// <summary>
/// A machine's special plays, as numbered in its "pl" setting and the spin reply's "play".
/// </summary>
public enum EM_NewPlayType
{
    SurfCashTurntable = 1,
    RhinoThunder = 2,
    DiamondMiniGame = 3,
    WinLockRespin = 4,
    FredsMis = 5,
    CuddlyPlay = 6,
    GloriousPlay = 7,
    CollectThreeChangeWild = 8,
    OneJackPot2 = 9,
    ReSpinNew2 = 10,
    UnicornMagicTurntable = 11,
    MinersGoldTurntable = 12,
    MedusaRespin = 13,
    SaveRespinBar = 14,
    SMFreeSpin = 15,
    VampireMoneyJackPot = 16,
    WildRosePlayer = 17,
    ReSpinNew = 18,
    CollectWildTwo = 19,
    CollectWildSame = 20,
    CollectIconJackPot = 21,
    OnceJackPot = 22,
    TopCollectMove = 23,
    WalletBar = 24,
    GeniesCollect = 25,
    Respin = 26,
    DragonsBar = 27,
    IndiaAllJackPot = 28,
    OneJackPot = 29,
    CollectSprite = 30,
    CollectIconChIcon = 31,
    RagingBuffalo = 32,
}

/// <summary>
/// Where coins handed out by the game come from, as numbered in the analytics log's "E:" field.
/// </summary>
public enum EM_AdminSysCoin
{
    FacebookBonus = 5,
}

/// <summary>
/// Which screen is showing, as carried by the MoneyNotEnoughAd event's first parameter.
/// </summary>
public enum EM_GameViewIndext
{
    _MainView,
    _PartyCollectionMachineView,
}

/// <summary>
/// A reel multiplier wild, numbered by its multiplier (the spin's v_MutilWild).
/// </summary>
public enum EM_MulitWildType
{
    MulitWild_1 = 1,
    MulitWild_2 = 2,
    MulitWild_3 = 3,
    MulitWild_5 = 5,
    MulitWild_7 = 7,
}

/// <summary>
/// Which list the tournament's more-panel shows.
/// </summary>
public enum EM_ShowRaceInfo
{
    None,
    History,
    Rank,
    Reward,
}

/// <summary>
/// A reel cell's icon kind, numbered as the icon it puts in the cell (the ordinary wild is 11).
/// </summary>
public enum EM_SlotsIconType
{
    Normal = 11,
}

/// <summary>
/// A reel icon, numbered as the icon ids of the spin result (11 wild, 12 bonus, 13 scatter).
/// </summary>
public enum EM_SoltsIconInfo
{
    icon_1 = 1,
    icon_2 = 2,
    icon_3 = 3,
    icon_4 = 4,
    icon_6 = 6,
    icon_7 = 7,
    icon_8 = 8,
    icon_9 = 9,
    icon_10 = 10,
    icon_wild = 11,
    icon_bonus = 12,
    icon_scattee = 13,
    icon_14 = 14,
    icon_15 = 15,
    icon_16 = 16,
    icon_17 = 17,
    icon_18 = 18,
    icon_19 = 19,
    icon_20 = 20,
    icon_21 = 21,
    icon_22 = 22,
}

/// <summary>
/// The period of a top-players list (TopInfo_pre reads any other as the all-time list).
/// </summary>
public enum EM_TopStyle
{
    ThisWeek,
    ThisMonth,
    AllTime,
}

/// <summary>
/// The big-win pop-up tier of a win, from its multiple of the bet.
/// </summary>
public enum EM_WinRewardAnimStyle
{
    smallWin,
    bigWin,
    megaWin,
    surperWin,
    supersuperWin,
}

/// <summary>
/// The win sound tier of a win, from its multiple of the bet.
/// </summary>
public enum EM_WinRewardAudioStyle
{
    none,
    tinytinyWin,
    tinyWin,
    smallsmallWin,
    smallWin,
    midmidWin,
    midWin,
}
