/*
 * Keeps a cached copy of the local player's slot-game state and refreshes it from XML replies sent
 * by the server. That state covers coins, diamonds, level and experience, the bet ladder, salary
 * and daily bonus, funds, cards, quests, badges and ad settings. Request methods fill a Hashtable
 * of parameters and post it through m_ControlMgr.m_WebHelper.F_PostInfoGetResult, naming a
 * callback. Each callback loads the reply into the one shared m_xmlDoc, selects nodes, parses
 * attributes into fields and reports through m_ControlMgr.m_EventMgr.SendEvent, so screens can
 * then read the V_ properties. Because every parser reloads m_xmlDoc, a helper called in the
 * middle of a callback replaces the document the caller goes on selecting from. The bet choice is
 * an index into m_Multiple, and SaveMissionUseBet stores it after every change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// m_ControlMgr is not declared in this class, so it comes from DataBase. It is the route to the
/// web helper, event manager, alerts and the other DB objects. The public *_CallBack methods can be
/// handed XML from outside this class, while the private ones are reached only through requests
/// this class sends. Most parsers read required attributes with Attributes["x"].Value, so a reply
/// that lacks one throws NullReferenceException partway through, and fields already assigned keep
/// their new values.
/// </summary>
public class LevelDB : DataBase
{

    //评论缓存
    private string m_IfRate = "0";

    //ID缓存
    private string m_userId = "0";

    //用户名称
    private string m_userName = string.Empty;

    //userHeadPic
    private string m_userHeadPic = string.Empty;

    //fbId
    private string m_fbId = string.Empty;

    //登陆赠送金额
    private string m_fbShowBonus = string.Empty;

    //登陆赠送金额
    private long m_fbGetBonus = 5000;

    //首次充值标记
    private bool m_IfFirstPay = false;

    //当前界面是否为首次充值
    private bool m_IfFirstPayScence = false;

    //fb是否登陆
    private bool m_isFBLogin = false;

    //等级是否提升
    private bool m_IsLvUped = false;

    //等级是否获得奖励
    private bool m_GetLvUpBonue = false;

    //是否获取好友排行
    private bool m_IsGetFriendSort = false;

    //是否获取好友排行
    private bool m_NotGetFriendSort = false;

    //是否首次fb登陆
    private bool m_IsFirstFBLogin = false;

    //是否玩家喜欢fb
    private bool m_IsFBLiked = false;

    //VIP轮盘配置
    private Dictionary<string, string> m_VipWheel = new Dictionary<string, string>();

    /// <summary>
    /// Built from the same "megaVip" entries as m_VipWheel and keyed by the same text before the
    /// colon. The number list comes from that key: "VIP 3-5" becomes "3-5" once "VIP " is removed,
    /// splits on '-' and gives [3,5]. "VIP 7+" does not split on '-', so it is split on '+' into
    /// "7" and an empty string, and the empty piece is skipped, giving [7].
    /// </summary>
    private Dictionary<string, List<int>> m_VipWheel2 = new Dictionary<string, List<int>>();

    /// <summary>
    /// Raw pairs from the "megaVip" attribute, with the text before ':' as key and the text after
    /// ':' as value. This is the same dictionary instance that UserInfo_CallBack clears and
    /// refills, so a caller holding it sees the refill.
    /// </summary>
    public Dictionary<string, string> V_VipWheel
    {
        get { return m_VipWheel; }
    }

    public Dictionary<string, List<int>> V_VipWheel2
    {
        get { return m_VipWheel2; }
    }

    /// <summary>
    /// Starts true and changes only through the setter below. Nothing in this class's parsers
    /// writes it.
    /// </summary>
    private bool m_ActivityOne = true;

    public bool V_ActivityOne
    {
        get { return m_ActivityOne; }
        set { m_ActivityOne = value; }
    }

    /// <summary>
    /// Left empty on purpose. Player data does not load at init; it arrives through the server
    /// callbacks further down.
    /// </summary>
    public override void F_InitData()
    {
    }

    protected override void CheckAllDataReal()
    {
    }

    public override void F_GetGameDataFromServer()
    {
    }

    /// <summary>
    /// Only the friend-ranking flag goes back to false here. Coins, level, bets and every other
    /// cached value survive a reset, so the next login callback is what replaces them.
    /// </summary>
    public override void F_ReSetData()
    {
        m_IsGetFriendSort = false;
    }

    //玩家工资返回信息
    public PlayerPay m_PlayerPayInfo = new PlayerPay();

    /// <summary>
    /// Returns the same DayBonusPay object that the salary callbacks change in place. A screen that
    /// keeps this reference sees later updates without asking again.
    /// </summary>
    public DayBonusPay V_PlayerDayPayBonus
    {
        get { return m_PlayerDayBonus; }
    }

    //每日签到数据
    private DayBonusPay m_PlayerDayBonus = new DayBonusPay();

    //缓存等级是否提升
    private int m_LevelType = 0;

    /// <summary>
    /// Set to 0 when a level-up reply has a player or nextlvlGift node, and to 2 when it has
    /// lvlGift. lvlGift is parsed last, so any reply that carries it ends with 2.
    /// </summary>
    public int V_LevelType
    {
        get { return m_LevelType; }
    }

    //等级提升记录
    private LevelUpLog m_LevelLog = new LevelUpLog();

    public LevelUpLog V_LevelLog
    {
        get { return m_LevelLog; }
    }

    //等级礼物
    private LevelBonusInfo m_NowInfo = new LevelBonusInfo();

    public LevelBonusInfo V_NowInfo
    {
        get { return m_NowInfo; }
    }

    //等级礼物
    private LevelBonusInfo m_NextInfo = new LevelBonusInfo();

    public LevelBonusInfo V_NextInfo
    {
        get { return m_NextInfo; }
    }

    //缓存当前筹码数
    private long m_NowPoint = 0;

    public long V_GetNowPoint
    {
        get { return m_NowPoint; }
    }

    //缓存当前钻石数
    private int m_NowDaim = 0;

    public int V_GetNowDaim
    {
        get { return m_NowDaim; }
    }

    //缓存当前等级
    private int m_level = 0;

    /// <summary>
    /// Updated only by UserInfo_CallBack and by CanLevelUp_CallBack when the server reports a
    /// different level.
    /// </summary>
    public int V_Level
    {
        get { return m_level; }
    }

    //缓存当前是否分享
    private string m_FbShare = "0";

    public string V_FbShare
    {
        get { return m_FbShare; }
    }

    //玩家当前经验
    private long m_exp = 0;
    //玩家总经验
    private long m_allExp = 0;
    //玩家是否为第一次登陆或注册
    private bool m_isNew = false;
    //玩家需要经验
    private long m_needExp = 0;
    //玩家还需要经验
    private long m_NowNeedExp = 0;
    //升级礼物
    private long m_LvUpBouns = 0;
    //获取新开放BET
    private float m_NewBetCanUse = -1;
    //获取解锁的任务ID
    private string m_LvUpOpenMission = string.Empty;
    //获取下一关开放关卡
    private List<string> m_NextOpenMission = new List<string>();

    public bool V_isNew
    {
        get { return m_isNew; }
        set { m_isNew = value; }
    }


    /// <summary>
    /// Returns the total experience, which F_AddPlayerExp caps at m_needExp. V_CutExpNum returns
    /// the uncapped current-level counter instead.
    /// </summary>
    public long V_ExpNum
    {
        get { return m_allExp; }
    }

    public long V_CutExpNum
    {
        get { return m_exp; }
    }

    //下注大小
    public List<long> m_Multiple = new List<long>() { 10, 100, 1000 };

    //下注大小
    public List<long> m_MultipleOld = new List<long>() { 10, 100, 1000 };

    //下注大小
    public List<long> m_Multiple2 = new List<long>() { 10, 100, 1000 };

    //下注大小
    public List<long> m_MultipleOld2 = new List<long>() { 10, 100, 1000 };

    //当前选择的下注索引
    private int m_selMultIndex = 0;

    /// <summary>
    /// The index is reduced modulo the list size, and the result is written back before the list is
    /// read. This keeps it valid after BetOld or a level-up has made the ladder shorter: index 4
    /// with three bets becomes 1. An empty m_Multiple makes the modulo throw, so the list must hold
    /// at least one bet.
    /// </summary>
    public float V_UseBet
    {
        get
        {
            m_selMultIndex %= m_Multiple.Count;
            return m_Multiple[m_selMultIndex];
        }
    }

    /// <summary>
    /// The smallest bet is taken from the first slot and the largest from the last. That holds only
    /// while the ladder is in ascending order. AddBet keeps that order, but server lists are stored
    /// just as they arrive.
    /// </summary>
    public float V_MinBet
    {
        get { return m_Multiple[0]; }
    }

    public float V_MaxBet
    {
        get { return m_Multiple[m_Multiple.Count - 1]; }
    }

    //玩家距离升级所需经验
    public long V_NeedExpNum
    {
        get { return m_needExp; }
    }

    //玩家距离升级还需经验
    public long V_NowNeedExpNum
    {
        get { return m_NowNeedExp; }
    }

    //评论缓存
    public string V_IfRate
    {
        get { return m_IfRate; }
        set { m_IfRate = value; }
    }

    //ID缓存
    public string V_UserId
    {
        get { return m_userId; }
        set { m_userId = value; }
    }

    //fb登陆获取金币提示
    public string V_fbShowBonus
    {
        get { return m_fbShowBonus; }
    }

    //首次充值标记
    public bool V_IfFirstPay
    {
        get { return m_IfFirstPay; }
    }

    //首次充值标记
    public bool V_IfFirstPayScence
    {
        get { return m_IfFirstPayScence; }
        set { m_IfFirstPayScence = value; }
    }

    //fb登陆获取金币
    public long V_fbGetBonus
    {
        get { return m_fbGetBonus; }
    }

    //玩家工资返回信息
    public PlayerPay V_PlayerPay
    {
        get { return m_PlayerPayInfo; }
    }

    //玩家领取背包记录
    private int m_bagNum = 0;

    public int V_BagNum
    {
        get { return m_bagNum; }
        set { m_bagNum = value; }
    }

    //玩家登陆成功后返回值保存
    private XmlDocument m_xmlDoc = new XmlDocument() { XmlResolver = null };

    //用户名称
    public string V_UserNickName
    {
        get { return m_userName; }
        set { m_userName = value; }
    }

    //好友数据
    private Dictionary<string, List<string>> m_friend;

    public Dictionary<string, List<string>> V_Friend
    {
        get { return m_friend; }
        set { m_friend = value; }
    }

    /// <summary>
    /// Set true, together with V_GetLvUpBonue, only by CanLevelUp_CallBack when the level actually
    /// changes. Whatever reacts to the level-up is expected to clear both through the setters.
    /// </summary>
    public bool V_IsLvUped
    {
        get { return m_IsLvUped; }
        set { m_IsLvUped = value; }
    }

    public bool V_GetLvUpBonue
    {
        get { return m_GetLvUpBonue; }
        set { m_GetLvUpBonue = value; }
    }

    public long V_LvUpGetBonus
    {
        get { return m_LvUpBouns; }
    }

    public float V_NewBet
    {
        get { return m_NewBetCanUse; }
    }

    public string V_LvUpOpenMission
    {
        get { return m_LvUpOpenMission; }
    }

    public List<string> V_NextOpenMission
    {
        get { return m_NextOpenMission; }
        set { m_NextOpenMission = value; }
    }

    /// <summary>
    /// Adds a mission at the front so the newest unlock comes first. A mission already in the list
    /// is not moved or added again.
    /// </summary>
    public void F_Insert(string temp)
    {
        if (!m_NextOpenMission.Contains(temp))
            m_NextOpenMission.Insert(0, temp);
    }

    public bool V_IsFbLogin
    {
        get { return m_isFBLogin; }
        set { m_isFBLogin = value; }
    }

    public string V_FBAccount
    {
        get { return m_fbId; }
        set { m_fbId = value; }
    }

    //新手礼物金币
    public string V_NoviceGold
    {
        get { return m_NoviceGold; }
        set { m_NoviceGold = value; }
    }

    public string V_tipsTitle
    {
        get { return m_tipsTitle; }
        set { m_tipsTitle = value; }
    }

    public string V_AdCoins
    {
        get { return m_AdCoins; }
        set { m_AdCoins = value; }
    }

    public string V_AdType
    {
        get { return m_AdType; }
        set { m_AdType = value; }
    }

    public bool V_IFAd
    {
        get { return m_IFAd; }
        set
        {
            m_IFAd = value;
        }
    }

    public string V_tipsContent
    {
        get { return m_tipsContent; }
        set { m_tipsContent = value; }
    }

    public string V_ifRebate
    {
        get { return m_ifRebate; }
        set { m_ifRebate = value; }
    }

    //新手礼包是否显示
    public bool V_IFNoviceShow
    {
        get { return m_IFNoviceShow; }
        set { m_IFNoviceShow = value; }
    }

    public string V_NoviceDiam
    {
        get { return m_NoviceDiam; }
        set { m_NoviceDiam = value; }
    }

    public string V_NovicePropWild
    {
        get { return m_NovicePropWild; }
        set { m_NovicePropWild = value; }
    }

    public string V_NovicePropDouble
    {
        get { return m_NovicePropDouble; }
        set { m_NovicePropDouble = value; }
    }

    public string V_FBHeadImgAddress
    {
        get { return m_userHeadPic; }
        set { m_userHeadPic = value; }
    }

    /// <summary>
    /// Counts the ranking entries left after FBFriend_CallBack drops repeated Facebook ids.
    /// </summary>
    public int V_FBFriendSortNum
    {
        get { return m_FriendSort.Count; }
    }

    public Dictionary<string, string> V_FBFriend
    {
        get { return m_FBFriend; }
    }

    public bool V_IsGetFriendSort
    {
        get { return m_IsGetFriendSort; }
        set { m_IsGetFriendSort = value; }
    }

    public bool V_NotGetFriendSort
    {
        get { return m_NotGetFriendSort; }
        set { m_NotGetFriendSort = value; }
    }

    /// <summary>
    /// Reading this consumes it. The first read after UserInfo_CallBack has set the flag returns
    /// true and clears it, and every later read returns false until the next login reply. Reading
    /// it for logging or debugging therefore uses up the flag.
    /// </summary>
    public bool V_IsFBFirstLogin
    {
        get
        {
            if (m_IsFirstFBLogin)
            {
                m_IsFirstFBLogin = false;
                return true;
            }
            return false;
        }
    }

    public bool V_IsFBLiked
    {
        get
        {
            return m_IsFBLiked;
        }
    }

    //道具拥有情况
    private Dictionary<int, int> m_propList = new Dictionary<int, int>();

    /// <summary>
    /// A prop id the inventory has never listed reads as 0, not as an error.
    /// </summary>
    public int F_GetmPropNum(int index)
    {
        int num;
        return m_propList.TryGetValue(index, out num) ? num : 0;
    }

    #region 基金部分

    //历史基金活动
    private Dictionary<int, List<FundInfo>> BeforeBuyFundDic = new Dictionary<int, List<FundInfo>>();

    //历史基金活动ID
    private List<int> BeforeFundId = new List<int>();

    //历史基金活动钻石价格
    private List<int> BeforeFundDiam = new List<int>();

    //当前基金活动
    private List<FundInfo> BuyFundList = new List<FundInfo>();

    //当前基金领取次数记录
    private int m_BuyFundCollectMax = -1;

    //当前基金领取日期记录
    private List<int> m_BuyFundCollect = new List<int>();

    //当前基金ID
    private int m_BuyFundId = 0;

    //当前基金钻石价格
    private int m_BuyFundDiam = 0;

    //玩家是否有基金
    private bool m_IfBufFund = false;

    public bool V_IfBufFund
    {
        get { return m_IfBufFund; }
    }

    public int V_BuyFundId
    {
        get { return m_BuyFundId; }
    }

    public int V_BuyFundDiam
    {
        get { return m_BuyFundDiam; }
    }

    public List<int> V_BuyFundCollect
    {
        get { return m_BuyFundCollect; }
    }

    public int V_BuyFundCollectMax
    {
        get { return m_BuyFundCollectMax; }
    }

    public List<int> V_BeforeFundId
    {
        get { return BeforeFundId; }
    }

    public List<int> V_BeforeFundDiam
    {
        get { return BeforeFundDiam; }
    }

    public List<FundInfo> V_BuyFundList
    {
        get { return BuyFundList; }
    }

    /// <summary>
    /// Returns null for a fund id that FundInfo_CallBackFalse did not load, so callers must check
    /// before iterating.
    /// </summary>
    public List<FundInfo> F_GetBeforeBuyFundDic(int index)
    {
        if (BeforeBuyFundDic.ContainsKey(index))
        {
            return BeforeBuyFundDic[index];
        }
        else
        {
            return null;
        }
    }

    #endregion

    #region 按钮开关

    //开关数据
    private Dictionary<int, bool> m_CtrlsInfo = new Dictionary<int, bool>();

    //开关解锁数据
    private Dictionary<int, int> m_CtrlsLevelInfo = new Dictionary<int, int>();

    /// <summary>
    /// A switch id that the server did not list in the ctrls reply counts as enabled. Only an
    /// explicit "0" flag turns a feature off.
    /// </summary>
    public bool F_CtrlsInfo(int Index)
    {
        if (m_CtrlsInfo.ContainsKey(Index))
        {
            return m_CtrlsInfo[Index];
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// A switch id with no level entry reads as 0, meaning no unlock level.
    /// </summary>
    public int F_CtrlsLevelInfo(int Index)
    {
        if (m_CtrlsLevelInfo.ContainsKey(Index))
        {
            return m_CtrlsLevelInfo[Index];
        }
        else
        {
            return 0;
        }
    }

    #endregion

    #region 卡片部分

    //卡片字典
    private Dictionary<int, CardInfo> m_CardDic = new Dictionary<int, CardInfo>();

    //当前卡片ID
    private int m_BuyCardId = 0;

    //当前卡片持续时间
    private int m_BuyCardDuration = 0;

    public int V_BuyCardId
    {
        get { return m_BuyCardId; }
    }

    public int V_BuyCardDuration
    {
        get { return m_BuyCardDuration; }
    }

    //卡片是否可领取
    private bool m_IfCanCollectCard = false;

    public bool V_IfCanCollectCard
    {
        get { return m_IfCanCollectCard; }
    }

    //玩家卡片信息
    private List<int> m_CardIndexList = new List<int>();

    public List<int> V_CardIndexList
    {
        get { return m_CardIndexList; }
    }

    /// <summary>
    /// Returns null for card ids that the last cards reply did not contain.
    /// </summary>
    public CardInfo F_GetCardDic(int index)
    {
        if (m_CardDic.ContainsKey(index))
        {
            return m_CardDic[index];
        }
        else
        {
            return null;
        }
    }

    #endregion

    #region 游戏道具使用

    /// <summary>
    /// Overwrites the count with the value given; it does not add to it. The fund and prop-purchase
    /// callbacks pass the server's totals here.
    /// </summary>
    public void F_SetmPropNum(int index, int num)
    {
        m_propList[index] = num;
    }

    #endregion

    #region 钻石操作

    //增加减少钻石方法           
    public void F_ChangePlayerDiamOnly(int changeNum)
    {
        // The change is applied only when the result stays strictly above zero. With 50 diamonds,
        // a change of -50 gives 0, so nothing happens and the balance stays 50. No
        // PlayerInfoChange event is sent on this path.
        if (m_NowDaim + changeNum > 0)
        {
            m_NowDaim += changeNum;
        }
    }

    //增加减少钻石方法           
    public void F_ChangePlayerDiam(int changeNum)
    {
        // Uses the same strictly-positive guard as the silent version, then goes through
        // F_SetPlayerDiam so that listeners get PlayerInfoChange.
        if (m_NowDaim + changeNum > 0)
            F_SetPlayerDiam(m_NowDaim + changeNum);
    }

    /// <summary>
    /// The value is stored without checks, and PlayerInfoChange is raised on every call, even when
    /// the value has not changed.
    /// </summary>
    public void F_SetPlayerDiam(int NowDiam)
    {
        m_NowDaim = NowDiam;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    #endregion

    #region 金币操作

    //增加减少金币方法           
    public void F_ChangePlayerPointOnly(long changeNum)
    {

        // Applied only when the new total is above zero. With 1000 coins a change of -1000 is
        // ignored, while the event-raising F_ChangePlayerPoint below would allow it. No event is
        // sent here, which is why callers such as CardInfo_CallBackFirst raise their own coin
        // animation event.
        if (m_NowPoint + changeNum > 0)
        {
            m_NowPoint += changeNum;
            Debug.Log(m_NowPoint + "_" + changeNum);
        }
    }

    //增加减少金币方法           
    public void F_ChangePlayerPoint(long changeNum)
    {
        // Allows spending down to exactly zero: 1000 + (-1000) = 0 is applied. Any change that
        // would go below zero is dropped without notice.
        if (m_NowPoint + changeNum >= 0)
            F_SetPlayerPoint(m_NowPoint + changeNum);
    }

    /// <summary>
    /// Stores the server or computed total as given and raises PlayerInfoChange on every call.
    /// </summary>
    public void F_SetPlayerPoint(long NowNum)
    {
        m_NowPoint = NowNum;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    public bool F_IsEnoughPoint(long costPoint)
    {
        if (m_NowPoint >= costPoint)
        {
            return true;
        }
        return
            false;
    }

    #endregion

    #region 经验操作

    //增加经验方法           
    public void F_AddPlayerExp(long changeNum)
    {
        // Both counters grow by the same amount, but only the total is capped. With allExp 900,
        // needExp 1000 and a gain of 250, the total becomes 1150 and is then cut back to 1000,
        // while m_exp rises by the full 250. The event goes out even when the change is zero.
        m_allExp += changeNum;
        m_exp += changeNum;
        if (m_allExp > m_needExp)
        {
            m_allExp = m_needExp;
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    /// <summary>
    /// Nothing changes unless the total differs. If only NowExp differs from the cached m_exp, it
    /// is not applied and no event is raised.
    /// </summary>
    public void F_SetPlayerExp(long AllExp, long NowExp)
    {
        if (m_allExp != AllExp)
        {
            m_allExp = AllExp;
            m_exp = NowExp;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
        }
    }

    #endregion

    #region 下注大小

    //增加或减少下注
    public long F_ChangeBet(bool isAdd)
    {


        // Bets below the current machine's minimum are skipped in both directions, wrapping round
        // the list. If every bet is below the minimum, the minimum is not applied.
        float minBet = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinBet;

        // The Exists check is what lets the do-while loops below finish: at least one bet reaches
        // the minimum, so the search stops. With ladder [10,100,1000], minimum 100 and index 2,
        // stepping up wraps to 0 (10 is too low) and stops at 1, returning 100. Stepping down from
        // 1 goes to 0 (too low), wraps to 2 and returns 1000.
        if (minBet > 0 && m_Multiple.Exists(b => b >= minBet))
        {
            if (isAdd)
            {
                do
                {
                    m_selMultIndex++;
                    m_selMultIndex %= m_Multiple.Count;

                } while (m_Multiple[m_selMultIndex] < minBet);
            }
            else
            {
                do
                {
                    m_selMultIndex--;
                    if (m_selMultIndex < 0)
                    { m_selMultIndex = m_Multiple.Count - 1; }
                } while (m_Multiple[m_selMultIndex] < minBet);
            }
        }
        else
        {
            // Plain stepping with wrap-around, used when the machine has no positive minimum or
            // when every bet is below it.
            if (isAdd)
            {
                m_selMultIndex++;
                m_selMultIndex %= m_Multiple.Count;
            }
            else
            {

                m_selMultIndex--;
                if (m_selMultIndex < 0)
                { m_selMultIndex = m_Multiple.Count - 1; }
            }
        }
        // Whichever path ran, the new choice is stored for the current mission before the bet is
        // returned.
        SaveMissionUseBet();
        return m_Multiple[m_selMultIndex];
    }

    //自动切换最大下注
    public long F_SetMaxBet()
    {
        // Jumps straight to the top of the ladder without checking the machine minimum, and stores
        // the choice.
        m_selMultIndex = m_Multiple.Count - 1;
        SaveMissionUseBet();
        return m_Multiple[m_selMultIndex];
    }

    //获取玩家可以使用的最大下注
    public float F_GetCanUseMaxBet()
    {
        // Reports the top bet but leaves the current selection alone. This differs from
        // F_SetMaxBet.
        int num = m_Multiple.Count - 1;
        return m_Multiple[num];
    }

    //管用于给玩家设置初始使用BET
    public void F_SetPlayUseBet(long UseBet)
    {
        // Needs an exact match. If UseBet is not on the ladder, the index and the stored bet stay
        // as they were.
        for (int i = 0; i < m_Multiple.Count; i++)
        {
            if (m_Multiple[i] == UseBet)
            {
                m_selMultIndex = i;
                SaveMissionUseBet();
                break;
            }
        }

    }

    //管用于关卡查找可以使用的Bet
    public long F_FindCanUseBet(long SlotsLineNum)
    {
        // Searches from the largest bet down for the first one whose cost, lines times bet, the
        // cached coins can pay. With 5000 coins, 25 lines and [10,100,1000], 25000 is too much and
        // 2500 fits, so 100 is chosen. When nothing is affordable it falls back to the smallest
        // bet and still stores that choice.
        for (int i = (m_Multiple.Count - 1); i >= 0; i--)
        {
            long NumTemp = SlotsLineNum * m_Multiple[i];
            if (m_NowPoint >= NumTemp)
            {
                m_selMultIndex = i;
                SaveMissionUseBet();
                return m_Multiple[m_selMultIndex];
            }
        }
        m_selMultIndex = 0;
        SaveMissionUseBet();
        return m_Multiple[0];
    }

    /// <summary>
    /// Refills m_Multiple element by element from m_MultipleOld, so later AddBet calls do not
    /// change the saved copy. Jackpot bets merged in by AddBet are lost here.
    /// </summary>
    public void BetOld()
    {
        m_Multiple.Clear();
        foreach (long value in m_MultipleOld)
        {
            m_Multiple.Add(value);
        }
    }

    /// <summary>
    /// Keeps the ladder in ascending order and without repeats. Adding 500 to [10,100,1000] inserts
    /// it between 100 and 1000, and adding 5 puts it first. The middle search relies on the list
    /// already being sorted; an unsorted list may end with the value not inserted at all.
    /// </summary>
    public void AddBet(long betResult)
    {
        if (!m_Multiple.Contains(betResult))
        {
            if (m_Multiple.Count > 0)
            {
                if (betResult < m_Multiple[0])
                {
                    m_Multiple.Insert(0, betResult);
                }
                else if (betResult > m_Multiple[m_Multiple.Count - 1])
                {
                    m_Multiple.Add(betResult);
                }
                else
                {
                    for (int i = 0; i < m_Multiple.Count - 1; i++)
                    {
                        if (betResult > m_Multiple[i] && betResult < m_Multiple[i + 1])
                        {
                            m_Multiple.Insert(i + 1, betResult);
                            break;
                        }
                    }
                }
            }
            else
            {
                m_Multiple.Add(betResult);
            }
        }
    }

    /// <summary>
    /// When the current mission's NewBet is set to something other than an empty string, the bet is
    /// stored on the mission as LastUseBet2. Otherwise it goes to SettingDB's per-mission store.
    /// </summary>
    void SaveMissionUseBet()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.LastUseBet2 = m_Multiple[m_selMultIndex];
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionUseBet(m_Multiple[m_selMultIndex]);
        }
    }

    #endregion

    #region 玩家信息获取

    //欢迎回来计算金币
    public long V_WelcomeBonueAllMoney;

    //欢迎回来计算时间
    public int V_WelcomeBonueDay;

    //玩家信息获取
    public void UserInfo_CallBack(string xml)
    {
        // The reply's root element decides what happens. An "account" root with flag 1 shows alert
        // "30003", and a "player" root carries the profile.
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("account");
        if (xmlNode != null)
        {
            int tempInt = int.Parse(xmlNode.Attributes["flag"].Value);
            if (tempInt == 1)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30003", null, string.Empty, false);
            }
        }

        //获取玩家基本信息
        xmlNode = m_xmlDoc.SelectSingleNode("player");
        if (xmlNode != null)
        {
            // The secondary ladders are emptied before the "bet" attribute refills them, so a
            // login does not add to the previous list. m_Multiple itself is not touched here.
            m_Multiple2.Clear();
            m_MultipleOld2.Clear();


            // id, gold, isRate, lv, cutexp, exp, expup, cutexpup, isfb, isfblike and bet are all
            // required. A missing one throws NullReferenceException partway through, after some
            // fields have already been overwritten.
            m_userId = xmlNode.Attributes["id"].Value;
            //玩家筹码
            m_NowPoint = long.Parse(xmlNode.Attributes["gold"].Value);
            //玩家是否评价
            m_IfRate = xmlNode.Attributes["isRate"].Value;
            //玩家当前等级
            m_level = int.Parse(xmlNode.Attributes["lv"].Value);
            //玩家当前经验
            m_exp = long.Parse(xmlNode.Attributes["cutexp"].Value);
            //玩家总经验
            m_allExp = long.Parse(xmlNode.Attributes["exp"].Value);
            //是否是第一次登陆
            if (xmlNode.Attributes["isnew"] != null)
            {
                // Only the exact text "1" marks a new player. A missing attribute resets the flag
                // to false instead of leaving the old value.
                m_isNew = xmlNode.Attributes["isnew"].Value == "1" ? true : false;
            }
            else
            {
                m_isNew = false;
            }

            //欢迎回来计算金币
            if (xmlNode.Attributes["wb"] != null)
            {
                // Unlike most optional attributes, wb and wbd keep their previous values when
                // absent rather than being reset.
                V_WelcomeBonueAllMoney = long.Parse(xmlNode.Attributes["wb"].Value);
            }

            //欢迎回来计算时间
            if (xmlNode.Attributes["wbd"] != null)
            {
                V_WelcomeBonueDay = int.Parse(xmlNode.Attributes["wbd"].Value);
            }

            //玩家升级需要经验
            m_needExp = long.Parse(xmlNode.Attributes["expup"].Value);
            //玩家升级还需经验
            m_NowNeedExp = long.Parse(xmlNode.Attributes["cutexpup"].Value);

            //玩家登陆表示
            m_IsFirstFBLogin = int.Parse(xmlNode.Attributes["isfb"].Value) == 1 ? true : false;
            // The first-Facebook-login flag is only stored here; V_IsFBFirstLogin hands it out
            // once.
            m_IsFBLiked = int.Parse(xmlNode.Attributes["isfblike"].Value) == 1 ? true : false;

            //玩家FB登陆获取金额
            if (xmlNode.Attributes["fbBonus"] != null)
            {
                // When fbBonus is absent the default 5000 comes back, so a value from an earlier
                // login does not linger. fblogincoin does the same with the text "5000".
                m_fbGetBonus = long.Parse(xmlNode.Attributes["fbBonus"].Value);
            }
            else
            {
                m_fbGetBonus = 5000;
            }

            if (xmlNode.Attributes["fblogincoin"] != null)
            {
                m_fbShowBonus = xmlNode.Attributes["fblogincoin"].Value;
            }
            else
            {
                m_fbShowBonus = "5000";
            }

            //玩家是否首次充值
            if (xmlNode.Attributes["firstCharge"] != null)
            {
                m_IfFirstPay = int.Parse(xmlNode.Attributes["firstCharge"].Value) == 1 ? true : false;
            }
            else
            {
                m_IfFirstPay = false;
            }

            //VIP轮盘分钟及倍数
            m_VipWheel.Clear();
            m_VipWheel2.Clear();
            // The format is "key:value;key:value". A key that appears twice makes Dictionary.Add
            // throw, and an entry without ':' fails on the missing second part.
            if (xmlNode.Attributes["megaVip"] != null)
            {
                string[] tempStr = xmlNode.Attributes["megaVip"].Value.Split(';');
                for (int i = 0; i < tempStr.Length; i++)
                {
                    string[] tempStr2 = tempStr[i].Split(':');
                    m_VipWheel.Add(tempStr2[0], tempStr2[1]);
                    List<int> tempList = new List<int>();
                    string tempStr3 = tempStr2[0].Replace("VIP ", string.Empty);
                    string[] tempStr4 = tempStr3.Split('-');
                    if (tempStr4.Length == 1)
                    {
                        string[] tempStr5 = tempStr4[0].Split('+');
                        foreach (string temp in tempStr5)
                        {
                            if (temp != string.Empty)
                                tempList.Add(int.Parse(temp));
                        }
                    }
                    else
                    {
                        foreach (string temp in tempStr4)
                        {
                            tempList.Add(int.Parse(temp));
                        }
                    }
                    m_VipWheel2.Add(tempStr2[0], tempList);
                }
            }


            //获取用户下注大小
            string[] tempList2 = xmlNode.Attributes["bet"].Value.Split(',');
            // The comma-separated "bet" list fills both secondary ladders with separate parses, so
            // changing one later does not change the other.
            for (int i = 0; i < tempList2.Length; i++)
            {
                m_Multiple2.Add(long.Parse(tempList2[i]));
                m_MultipleOld2.Add(long.Parse(tempList2[i]));
            }

            // playerInfoOk is sent only when a player node was present. An account-only reply
            // raises nothing.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.playerInfoOk, null, null);
        }
    }
    #endregion

    #region 玩家升级接口

    //升级获得的Vip点数
    public int V_LevelVipPoint;

    //升级后的商城配置
    public string V_LevelShop;

    //VIP在升级后倍数
    public float V_LvUpGetBonusVipMult = 1f;

    /// <summary>
    /// Sends the mission type from MissionDB and the current mission id. CanLevelUp_CallBack then
    /// handles the reply.
    /// </summary>
    public void F_GetUserCanLevelUp()
    {
        NetManager.RequestCallbackStringTable mCallback1 = CanLevelUp_CallBack;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("type", m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType);
        tempHashtable.Add("levelId", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotLvlUp", tempHashtable, mCallback1, false);
    }

    private void CanLevelUp_CallBack(string xml)
    {
        // The same raw reply goes to SettingDB's daily-task and first-purchase parsers before this
        // method loads it into m_xmlDoc.
        m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
        Debug.Log("玩家升级：" + xml);

        //新手任务
        m_ControlMgr.m_DBMgr.m_SettingDB.FirstPurch_CallBack(xml);

        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/player");
        if (xmlNode != null)
        {

            // The level type is reset before the level test, so it reads 0 even when the level
            // turns out unchanged.
            m_LevelType = 0;
            //玩家Vip玩分数
            if (xmlNode.Attributes["addVp"] != null)
            {
                V_LevelVipPoint = (int.Parse(xmlNode.Attributes["addVp"].Value));
            }

            //玩家是否升级
            if (m_level == int.Parse(xmlNode.Attributes["lv"].Value))
            {
                return;
            }

            //更新等级
            m_level = int.Parse(xmlNode.Attributes["lv"].Value);

            //facebook升级活动
            if (m_level % 10 == 0)
            {
                var facebookParams = new Dictionary<string, object>();
                facebookParams["level_achieved_value"] = m_level;
                Facebook.Unity.FB.LogAppEvent("level_achieved", null, facebookParams);
            }

            //更新商城
            if (xmlNode.Attributes["mall"] != null)
            {
                // An absent "mall" sets V_LevelShop to null, so readers must treat null as no shop
                // change.
                V_LevelShop = xmlNode.Attributes["mall"].Value;
            }
            else
            {
                V_LevelShop = null;
            }

            //玩家当前经验
            m_exp = long.Parse(xmlNode.Attributes["cutexp"].Value);
            //玩家总经验
            m_allExp = long.Parse(xmlNode.Attributes["exp"].Value);
            //玩家升级需要经验
            m_needExp = long.Parse(xmlNode.Attributes["expup"].Value);
            //玩家升级还需经验
            m_NowNeedExp = long.Parse(xmlNode.Attributes["cutexpup"].Value);

            // pay, vipMul, lvbonus, openLevel, ntlvlbonus, ntlvlbet and bet are required once the
            // level has changed.
            m_PlayerPayInfo.m_PayNum = int.Parse(xmlNode.Attributes["pay"].Value);

            //玩家是否获取分享奖励
            if (xmlNode.Attributes["shareBonus"] != null)
            {
                m_FbShare = xmlNode.Attributes["shareBonus"].Value;
            }
            else
            {
                m_FbShare = "0";
            }

            //VIP在升级后倍数
            V_LvUpGetBonusVipMult = float.Parse(xmlNode.Attributes["vipMul"].Value);

            //更新升级奖励
            m_LvUpBouns = int.Parse(xmlNode.Attributes["lvbonus"].Value);

            //获取玩家升级开启的任务Id
            m_LvUpOpenMission = xmlNode.Attributes["openLevel"].Value;

            //检查玩家升级开启的关卡
            if (m_LvUpOpenMission != string.Empty)
                m_ControlMgr.m_DBMgr.m_MissionDB.CheckIsMissionIsOpen(m_level);

            //检查玩家由于升级需要下载关卡
            m_ControlMgr.m_DBMgr.m_MissionDB.F_GetMissionDownload(m_level);

            #region 等级提升log
            // Remaining experience of a million or more is divided by a million and printed with
            // "n0" plus "M". 2,600,000 becomes 2.6, which rounds to "3M". Smaller values keep
            // group separators, for example "999,999" in an English culture.
            float nowNum = m_NowNeedExp;
            if (nowNum >= 1000000)
            {
                nowNum /= 1000000;
                m_LevelLog.NextLevelExp = nowNum.ToString("n0") + "M";
            }
            else
            {
                m_LevelLog.NextLevelExp = nowNum.ToString("n0");
            }

            nowNum = float.Parse(xmlNode.Attributes["ntlvlbonus"].Value);
            if (nowNum >= 1000000)
            {
                nowNum /= 1000000;
                m_LevelLog.NextLevelBonus = nowNum.ToString("n0") + "M";
            }
            else
            {
                m_LevelLog.NextLevelBonus = nowNum.ToString("n0");
            }
            m_LevelLog.NextLevelBet = xmlNode.Attributes["ntlvlbet"].Value;


            // The format is "my;leftLevel,leftName;rightLevel,rightName". "12;11,L;13,R" gives
            // MyLevel 12, LeftLevel 11 named "L" and RightLevel 13 named "R". All three parts must
            // be present or the indexing throws.
            if (xmlNode.Attributes["level"] != null)
            {

                string[] tempStr = xmlNode.Attributes["level"].Value.Split(';');
                m_LevelLog.MyLevel = int.Parse(tempStr[0]);
                string[] tempStr2 = tempStr[1].Split(',');
                m_LevelLog.LeftLevel = int.Parse(tempStr2[0]);
                m_LevelLog.LeftName = tempStr2[1];
                tempStr2 = tempStr[2].Split(',');
                m_LevelLog.RightLevel = int.Parse(tempStr2[0]);
                m_LevelLog.RightName = tempStr2[1];
            }



            #endregion


            #region 下注大小

            //获取用户下注大小
            string[] tempList3 = xmlNode.Attributes["bet"].Value.Split(',');

            // tempMaxBet is read before the ladder is cleared below, so it holds the old top bet.
            // In both branches m_NewBetCanUse becomes the last, largest bet in the server list.
            float tempMaxBet = m_Multiple[m_Multiple.Count - 1];
            float tempBet = float.Parse(tempList3[tempList3.Length - 1]);
            if (tempBet > tempMaxBet)
            {
                m_NewBetCanUse = float.Parse(tempList3[tempList3.Length - 1]);
            }
            else
            {
                m_NewBetCanUse = float.Parse(tempList3[tempList3.Length - 1]);
            }

            //重新下注大小列表
            m_Multiple.Clear();
            m_MultipleOld.Clear();
            for (int i = 0; i < tempList3.Length; i++)
            {
                m_Multiple.Add(long.Parse(tempList3[i]));
                m_MultipleOld.Add(long.Parse(tempList3[i]));
            }
            #endregion

            #region 关卡开启新Bet
            // Jackpot bets of the current mission are merged in after the rebuild so they stay
            // selectable. They are not added to m_MultipleOld, so BetOld drops them.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet.Count > 0)
            {
                foreach (long betTemp in m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet)
                {
                    AddBet(betTemp);
                }
            }
            #endregion

            m_IsLvUped = true;
            m_GetLvUpBonue = true;

            // The mission id defaults to 0 when no mission is loaded. The analytics text then
            // reads "U:<user id>|M:0|G:<mission id>|A:<new level>".
            int temGameID = 0;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                temGameID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0Q", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + temGameID + "|A:" + m_level);

            // Only the Amazon build pushes the level to a leaderboard; the Google and default
            // cases do nothing.
            switch (m_ControlMgr.PlatformType)
            {
                case EM_PlatformType.Google:
                    break;
                case EM_PlatformType.Amazon:
                    m_ControlMgr.m_AmazonHelper.F_SetLeaderBoardsValue(AmazonHelper.EM_LeaderBoardsId.levelLeader, m_level);
                    break;
                default:
                    break;
            }
        }

        xmlNode = m_xmlDoc.SelectSingleNode("root/nextlvlGift");
        if (xmlNode != null)
        {
            // m_NextInfo is rebuilt from scratch. BagItemList holds kind codes (1 coins, 2
            // diamonds, 3 the 1001 prop, 4 the 1002 prop), BagItemListValue holds their amounts at
            // the same positions, and BagItemType counts them. gold=500, no diam and props
            // "1001*2,1002*0" give type 2, list [1,3] and values ["500","2"]; the zero Double is
            // not listed.
            m_NextInfo.BagItemType = 0;
            m_NextInfo.BagItemList.Clear();
            m_NextInfo.BagItemListValue.Clear();
            m_LevelType = 0;
            Debug.Log("nextlvlGift：" + xmlNode.OuterXml);
            //升级礼物是几级
            m_NextInfo.Title = int.Parse(xmlNode.Attributes["lvl"].Value);
            //金币
            if (xmlNode.Attributes["gold"] != null)
            {
                m_NextInfo.Coin = int.Parse(xmlNode.Attributes["gold"].Value);
            }
            else
            {
                m_NextInfo.Coin = 0;
            }
            // Zero or absent amounts are kept in the numeric field but left out of the display
            // lists.
            if (m_NextInfo.Coin > 0)
            {
                m_NextInfo.BagItemType += 1;
                m_NextInfo.BagItemList.Add(1);
                m_NextInfo.BagItemListValue.Add(m_NextInfo.Coin.ToString());
            }
            //钻石
            if (xmlNode.Attributes["diam"] != null)
            {
                m_NextInfo.Diam = int.Parse(xmlNode.Attributes["diam"].Value);
            }
            else
            {
                m_NextInfo.Diam = 0;
            }
            if (m_NextInfo.Diam > 0)
            {
                m_NextInfo.BagItemType += 1;
                m_NextInfo.BagItemList.Add(2);
                m_NextInfo.BagItemListValue.Add(m_NextInfo.Diam.ToString());
            }
            //道具
            if (xmlNode.Attributes["props"] != null && xmlNode.Attributes["props"].Value != string.Empty)
            {
                // Prop entries are "id*count". Ids other than 1001 and 1002 are skipped, and when
                // an id repeats, the later count replaces Wild or Double but both get listed.
                m_NextInfo.Wild = 0;
                m_NextInfo.Double = 0;
                string[] tempStr = xmlNode.Attributes["props"].Value.Split(',');
                foreach (string tempPropInfo in tempStr)
                {
                    string[] tempPropInfo2 = tempPropInfo.Split('*');
                    if (int.Parse(tempPropInfo2[0]) == 1001)
                    {
                        m_NextInfo.Wild = int.Parse(tempPropInfo2[1]);
                        if (m_NextInfo.Wild > 0)
                        {
                            m_NextInfo.BagItemType += 1;
                            m_NextInfo.BagItemList.Add(3);
                            m_NextInfo.BagItemListValue.Add(m_NextInfo.Wild.ToString());
                        }
                    }
                    else if (int.Parse(tempPropInfo2[0]) == 1002)
                    {
                        m_NextInfo.Double = int.Parse(tempPropInfo2[1]);
                        if (m_NextInfo.Double > 0)
                        {
                            m_NextInfo.BagItemType += 1;
                            m_NextInfo.BagItemList.Add(4);
                            m_NextInfo.BagItemListValue.Add(m_NextInfo.Double.ToString());
                        }
                    }
                }
            }
            else
            {
                m_NextInfo.Wild = 0;
                m_NextInfo.Double = 0;
            }

        }

        xmlNode = m_xmlDoc.SelectSingleNode("root/lvlGift");
        if (xmlNode != null)
        {
            // Same layout and rules as the next-level gift, but for the gift earned now, and it
            // marks the level type as 2.
            m_NowInfo.BagItemType = 0;
            m_NowInfo.BagItemList.Clear();
            m_NowInfo.BagItemListValue.Clear();
            m_LevelType = 2;
            Debug.Log("lvlGift：" + xmlNode.OuterXml);
            m_NowInfo.Title = int.Parse(xmlNode.Attributes["lvl"].Value); //升级礼物是几级
            //金币
            if (xmlNode.Attributes["gold"] != null)
            {
                m_NowInfo.Coin = int.Parse(xmlNode.Attributes["gold"].Value);
            }
            else
            {
                m_NowInfo.Coin = 0;
            }
            if (m_NowInfo.Coin > 0)
            {
                m_NowInfo.BagItemType += 1;
                m_NowInfo.BagItemList.Add(1);
                m_NowInfo.BagItemListValue.Add(m_NowInfo.Coin.ToString());
            }
            //钻石
            if (xmlNode.Attributes["diam"] != null)
            {
                m_NowInfo.Diam = int.Parse(xmlNode.Attributes["diam"].Value);
            }
            else
            {
                m_NowInfo.Diam = 0;
            }
            if (m_NowInfo.Diam > 0)
            {
                m_NowInfo.BagItemType += 1;
                m_NowInfo.BagItemList.Add(2);
                m_NowInfo.BagItemListValue.Add(m_NowInfo.Diam.ToString());
            }
            //道具
            if (xmlNode.Attributes["props"] != null && xmlNode.Attributes["props"].Value != string.Empty)
            {
                m_NowInfo.Wild = 0;
                m_NowInfo.Double = 0;
                string[] tempStr = xmlNode.Attributes["props"].Value.Split(',');
                foreach (string tempPropInfo in tempStr)
                {
                    string[] tempPropInfo2 = tempPropInfo.Split('*');
                    if (int.Parse(tempPropInfo2[0]) == 1001)
                    {
                        m_NowInfo.Wild = int.Parse(tempPropInfo2[1]);
                        if (m_NowInfo.Wild > 0)
                        {
                            m_NowInfo.BagItemType += 1;
                            m_NowInfo.BagItemList.Add(3);
                            m_NowInfo.BagItemListValue.Add(m_NowInfo.Wild.ToString());
                        }
                    }
                    else if (int.Parse(tempPropInfo2[0]) == 1002)
                    {
                        m_NowInfo.Double = int.Parse(tempPropInfo2[1]);
                        if (m_NowInfo.Double > 0)
                        {
                            m_NowInfo.BagItemType += 1;
                            m_NowInfo.BagItemList.Add(4);
                            m_NowInfo.BagItemListValue.Add(m_NowInfo.Double.ToString());
                        }
                    }
                }
            }
            else
            {
                m_NowInfo.Wild = 0;
                m_NowInfo.Double = 0;
            }
        }

        // Each slot node rewrites the IconBet table of the matching mission. "100_3,1000_5" gives
        // {100:3, 1000:5}. A bet value that repeats makes Dictionary.Add throw, and a mission id
        // MissionDB does not know is skipped.
        XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/slot");
        if (xmlNodeList != null && xmlNodeList.Count > 0)
        {

            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                if (xmlNodeList[i].Attributes["iconbet"].Value != null)
                {
                    MissionDB.MissionInfo mission = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(int.Parse(xmlNodeList[i].Attributes["id"].Value));
                    if (mission != null)
                    {
                        mission.IconBet.Clear();
                        string[] tempStr = xmlNodeList[i].Attributes["iconbet"].Value.Split(',');
                        foreach (string tempStr2 in tempStr)
                        {
                            string[] tempStr3 = tempStr2.Split('_');
                            mission.IconBet.Add(float.Parse(tempStr3[0]), int.Parse(tempStr3[1]));
                        }
                    }
                }
            }
        }

        xmlNodeList = m_xmlDoc.SelectNodes("root/achieves/achieve");
        if (xmlNodeList != null)
        {
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                // Any achievement of type "1" sets the top-level flag. isFirst raises IfFirstTop
                // from 0 to 2 only once, because later entries see it is no longer 0.
                if (xmlNodeList[i].Attributes["type"].Value == "1")
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopLevel = true;
                }

                if (xmlNodeList[i].Attributes["isFirst"] != null &&
                    xmlNodeList[i].Attributes["isFirst"].Value == "true" &&
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop == 0
                    )
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop = 2;
                }
            }
        }
        // Reached only after a real level change, since an unchanged level returned earlier.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange, "levelup", null);
    }
    #endregion

    #region 玩家筹码领取

    public void F_SendCoin()
    {
        NetManager.RequestCallbackStringTable mCallback = SendCoin_CallBack;
        Hashtable tempHashtable = new Hashtable();

        // Always requests with type "1".
        tempHashtable.Add("type", "1");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("sendCoin", tempHashtable, mCallback, false);
    }

    public void SendCoin_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
        if (xmlNode != null)
        {
            // The server's "plg" total replaces the cached coins directly. No PlayerInfoChange is
            // raised, so screens learn of it only from a later event.
            long m_GetCoins = long.Parse(xmlNode.Attributes["plg"].Value);
            if (m_NowPoint != m_GetCoins)
            {
                m_NowPoint = m_GetCoins;
            }
        }
    }

    #endregion

    #region 获取玩家工资领取信息
    //获取玩家工资领取信息
    public void F_GetUserCollect2(int isCollect = 0)
    {
        // Same request as F_GetUserCollect's claim path. Its reply is reported as
        // CollectOk2/CollectNotOk2 instead of CollectOk/CollectNotOk, and it also handles the
        // "ract" follow-up.
        NetManager.RequestCallbackStringTable mCallback = UserCollect_CallBack22;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("stu", isCollect);
        tempHashtable.Add("isnew", "1");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim", tempHashtable, mCallback, false);
    }

    public void UserCollect_CallBack22(string xml)
    {
        Debug.Log("工资领取回调:" + xml);
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/box");

        //是否可以领取目标宝箱
        if (xmlNode != null)
        {
            // Only the exact text "1" allows the target box; any other value clears the flag.
            m_IfCanCollectMis = xmlNode.Attributes["canCollect"].Value == "1" ? true : false;
        }


        xmlNode = m_xmlDoc.SelectSingleNode("root/playerclaim");

        if (xmlNode != null)
        {
            //领取倒数
            Debug.Log("工资领取回调:" + xmlNode.OuterXml);
            // claimtime, lasttime, onetime, claimgold, onegold, bonus, stu and gold are required.
            // In this variant "bonus" is parsed as given, so "0" yields 0 as well.
            m_PlayerPayInfo.m_coolPayTime = int.Parse(xmlNode.Attributes["claimtime"].Value);
            //领取经过时间
            m_PlayerPayInfo.m_PassTime = int.Parse(xmlNode.Attributes["lasttime"].Value);
            //一部分奖励的领取间隔
            m_PlayerPayInfo.m_PayInterval = int.Parse(xmlNode.Attributes["onetime"].Value);
            //领取奖励
            m_PlayerPayInfo.m_PayNum = int.Parse(xmlNode.Attributes["claimgold"].Value);
            //领取的是第几部分奖励
            m_PlayerPayInfo.m_PartPay = float.Parse(xmlNode.Attributes["onegold"].Value);

            //可领奖励
            m_PlayerPayInfo.m_GetPay = long.Parse(xmlNode.Attributes["bonus"].Value);

            //是否折叠广告
            m_PlayerPayInfo.m_stu = int.Parse(xmlNode.Attributes["stu"].Value) == 1 ? true : false;

            // Optional fields fall back to defaults (IfBet 0, progress 0, IfAd false). bagnum and
            // day instead keep their previous values when absent.
            if (xmlNode.Attributes["rate"] != null)
            {
                m_PlayerPayInfo.IfBet = int.Parse(xmlNode.Attributes["rate"].Value);
            }
            else
            {
                m_PlayerPayInfo.IfBet = 0;
            }

            if (xmlNode.Attributes["progress"] != null)
            {
                m_PlayerPayInfo.m_Progress = float.Parse(xmlNode.Attributes["progress"].Value);
            }
            else
            {
                m_PlayerPayInfo.m_Progress = 0;
            }


            if (xmlNode.Attributes["bagnum"] != null)
            {
                m_bagNum = int.Parse(xmlNode.Attributes["bagnum"].Value);
            }

            if (xmlNode.Attributes["isAd"] != null)
            {
                m_PlayerPayInfo.IfAd = xmlNode.Attributes["isAd"].Value == "1" ? true : false;
            }
            else
            {
                m_PlayerPayInfo.IfAd = false;
            }

            //五日奖励已领天数
            if (xmlNode.Attributes["day"] != null)
            {
                m_PlayerDayBonus.day = int.Parse(xmlNode.Attributes["day"].Value);
            }

            if (xmlNode.Attributes["megagold"] != null)
            {
                m_PlayerDayBonus.dayBonus.Clear();
                string[] tempStr = xmlNode.Attributes["megagold"].Value.Split(',');
                for (int i = 0; i < tempStr.Length; i++)
                {
                    m_PlayerDayBonus.dayBonus.Add(tempStr[i]);
                }
            }
            // This variant also copies "bonus" into the daily record, overwriting it even when it
            // is 0.
            if (xmlNode.Attributes["bonus"] != null)
            {
                m_PlayerDayBonus.Bonus = long.Parse(xmlNode.Attributes["bonus"].Value);
            }
            if (xmlNode.Attributes["vipBonus"] != null)
            {
                // A VIP multiplier of 0, or a missing one, is stored as 1. Amounts scaled by it
                // are then never wiped out.
                m_PlayerDayBonus.VipBonus = float.Parse(xmlNode.Attributes["vipBonus"].Value);
                if (m_PlayerDayBonus.VipBonus == 0)
                    m_PlayerDayBonus.VipBonus = 1;
            }
            else
            {
                m_PlayerDayBonus.VipBonus = 1;
            }


            // The "gold" total is stored on the daily record only. The cached coin count is not
            // updated here; a lower cached count is just logged.
            m_PlayerDayBonus.gold = long.Parse(xmlNode.Attributes["gold"].Value);
            long GetCoins = long.Parse(xmlNode.Attributes["gold"].Value);
            if (m_NowPoint < GetCoins)
            {
                Debug.Log(m_NowPoint + "工资");
            }

            if (xmlNode.Attributes["extragold"] != null)
            {
                m_PlayerDayBonus.dayBonus2.Clear();
                string[] tempStr = xmlNode.Attributes["extragold"].Value.Split(',');
                for (int i = 0; i < tempStr.Length; i++)
                {
                    m_PlayerDayBonus.dayBonus2.Add(tempStr[i]);
                }
            }

            // The format is "pid_price_rate" and needs all three parts, or indexing throws.
            if (xmlNode.Attributes["extraprice"] != null)
            {
                string[] tempStr = xmlNode.Attributes["extraprice"].Value.Split('_');
                m_PlayerDayBonus.Pid2 = tempStr[0];
                m_PlayerDayBonus.Price2 = tempStr[1];
                m_PlayerDayBonus.Rate2 = tempStr[2];
            }




            // With the ad flag set and nothing to claim, the alert shows and the claim fails.
            // Otherwise the CollectOk2 argument says which case applies: "1" for no ad flag but
            // extra gold, "2" for both, "0" otherwise. A positive claim also schedules a local
            // notification after claimtime.
            if (m_PlayerPayInfo.m_stu && m_PlayerPayInfo.m_GetPay <= 0)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30004", null, string.Empty, false);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk2, null, null);
            }
            else
            {
                if (m_PlayerPayInfo.m_stu == false && xmlNode.Attributes["extragold"] != null)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2, "1", null);
                }
                else if (m_PlayerPayInfo.m_stu == true && xmlNode.Attributes["extragold"] != null)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2, "2", null);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2, "0", null);
                }

                if (m_PlayerPayInfo.m_GetPay > 0)
                {
                    m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);
                }
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk2, null, null);
        }

        // The claimable amount is zeroed through the manager's m_LvDB once the events above have
        // been sent. Code reading it later sees 0, while m_PlayerDayBonus.Bonus keeps the parsed
        // amount.
        m_ControlMgr.m_DBMgr.m_LvDB.m_PlayerPayInfo.m_GetPay = 0;

        // The random-activity box is queued only when a daily bonus exists and the reply carries a
        // "ract" type. It gets that type and from=1.
        if (m_PlayerDayBonus.Bonus > 0)
        {
            xmlNode = m_xmlDoc.SelectSingleNode("root/ract");
            if (xmlNode != null)
            {
                if (xmlNode.Attributes["type"] != null)
                {
                    Hashtable tempHashtable3 = new Hashtable();
                    tempHashtable3.Add("type", xmlNode.Attributes["type"].Value);
                    tempHashtable3.Add("from", 1);
                    m_ControlMgr.m_PhoneHelper.WaitForRandomActiveInfoBox(tempHashtable3);
                }
            }
        }
    }
    #endregion

    #region 获取玩家工资领取信息
    //获取玩家工资领取信息
    public void F_GetUserCollect(int isCollect = 0)
    {
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("stu", isCollect);
        tempHashtable.Add("isnew", "1");

        // Random-activity types 3 and 5 go to "getRw" with no parameters, so isCollect is not
        // sent. Every other type posts the prepared getSlotClaim parameters.
        if (SettingDB.m_RActiveInfo.type == 3 || SettingDB.m_RActiveInfo.type == 5)
        {
            NetManager.RequestCallbackStringTable mCallback = UserCollect_CallBack2;
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRw", null, mCallback, false);
        }
        else
        {
            NetManager.RequestCallbackStringTable mCallback = UserCollect_CallBack;
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim", tempHashtable, mCallback, false);
        }
    }

    public void UserCollect_CallBack(string xml)
    {
        Debug.Log("工资领取回调:" + xml);
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/box");

        //是否可以领取目标宝箱
        if (xmlNode != null)
        {
            m_IfCanCollectMis = xmlNode.Attributes["canCollect"].Value == "1" ? true : false;
        }

        xmlNode = m_xmlDoc.SelectSingleNode("root/playerclaim");

        if (xmlNode != null)
        {
            //领取倒数
            Debug.Log("工资领取回调:" + xmlNode.OuterXml);
            m_PlayerPayInfo.m_coolPayTime = int.Parse(xmlNode.Attributes["claimtime"].Value);
            //领取经过时间
            m_PlayerPayInfo.m_PassTime = int.Parse(xmlNode.Attributes["lasttime"].Value);
            //一部分奖励的领取间隔
            m_PlayerPayInfo.m_PayInterval = int.Parse(xmlNode.Attributes["onetime"].Value);
            //领取奖励
            m_PlayerPayInfo.m_PayNum = int.Parse(xmlNode.Attributes["claimgold"].Value);
            //领取的是第几部分奖励
            m_PlayerPayInfo.m_PartPay = float.Parse(xmlNode.Attributes["onegold"].Value);
            //可领奖励
            if (xmlNode.Attributes["bonus"].Value != "0")
            {
                m_PlayerPayInfo.m_GetPay = long.Parse(xmlNode.Attributes["bonus"].Value);
            }
            else
            {
                m_PlayerPayInfo.m_GetPay = 0;
            }
            //是否折叠广告
            m_PlayerPayInfo.m_stu = int.Parse(xmlNode.Attributes["stu"].Value) == 1 ? true : false;

            if (xmlNode.Attributes["rate"] != null)
            {
                m_PlayerPayInfo.IfBet = int.Parse(xmlNode.Attributes["rate"].Value);
            }
            else
            {
                m_PlayerPayInfo.IfBet = 0;
            }

            if (xmlNode.Attributes["progress"] != null)
            {
                m_PlayerPayInfo.m_Progress = float.Parse(xmlNode.Attributes["progress"].Value);
            }
            else
            {
                m_PlayerPayInfo.m_Progress = 0;
            }

            if (xmlNode.Attributes["bagnum"] != null)
            {
                m_bagNum = int.Parse(xmlNode.Attributes["bagnum"].Value);
            }

            if (xmlNode.Attributes["isAd"] != null)
            {
                m_PlayerPayInfo.IfAd = xmlNode.Attributes["isAd"].Value == "1" ? true : false;
            }
            else
            {
                m_PlayerPayInfo.IfAd = false;
            }

            //五日奖励已领天数
            if (xmlNode.Attributes["day"] != null)
            {
                m_PlayerDayBonus.day = int.Parse(xmlNode.Attributes["day"].Value);
            }

            if (xmlNode.Attributes["megagold"] != null)
            {
                m_PlayerDayBonus.dayBonus.Clear();
                string[] tempStr = xmlNode.Attributes["megagold"].Value.Split(',');
                for (int i = 0; i < tempStr.Length; i++)
                {
                    m_PlayerDayBonus.dayBonus.Add(tempStr[i]);
                }
            }
            // The daily bonus changes only for a non-zero claim. A "0" reply keeps whatever Bonus
            // an earlier call stored.
            if (xmlNode.Attributes["bonus"].Value != "0")
            {
                m_PlayerDayBonus.Bonus = long.Parse(xmlNode.Attributes["bonus"].Value);
            }
            if (xmlNode.Attributes["vipBonus"] != null)
            {
                m_PlayerDayBonus.VipBonus = float.Parse(xmlNode.Attributes["vipBonus"].Value);
                if (m_PlayerDayBonus.VipBonus == 0)
                    m_PlayerDayBonus.VipBonus = 1;
            }
            else
            {
                m_PlayerDayBonus.VipBonus = 1;
            }


            m_PlayerDayBonus.gold = long.Parse(xmlNode.Attributes["gold"].Value);
            long GetCoins = long.Parse(xmlNode.Attributes["gold"].Value);
            if (m_NowPoint < GetCoins)
            {
                Debug.Log(m_NowPoint + "工资");
            }

            if (xmlNode.Attributes["extragold"] != null)
            {
                m_PlayerDayBonus.dayBonus2.Clear();
                string[] tempStr = xmlNode.Attributes["extragold"].Value.Split(',');
                for (int i = 0; i < tempStr.Length; i++)
                {
                    m_PlayerDayBonus.dayBonus2.Add(tempStr[i]);
                }
            }

            if (xmlNode.Attributes["extraprice"] != null)
            {
                string[] tempStr = xmlNode.Attributes["extraprice"].Value.Split('_');
                m_PlayerDayBonus.Pid2 = tempStr[0];
                m_PlayerDayBonus.Price2 = tempStr[1];
                m_PlayerDayBonus.Rate2 = tempStr[2];
            }


            // Same decision as the CollectOk2 path, but it reports CollectOk/CollectNotOk. It
            // neither zeroes the claim afterwards nor checks for a "ract" follow-up.
            if (m_PlayerPayInfo.m_stu && m_PlayerPayInfo.m_GetPay <= 0)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30004", null, string.Empty, false);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk, null, null);
            }
            else
            {
                if (m_PlayerPayInfo.m_stu == false && xmlNode.Attributes["extragold"] != null)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "1", null);
                }
                else if (m_PlayerPayInfo.m_stu == true && xmlNode.Attributes["extragold"] != null)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "2", null);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "0", null);
                }

                if (m_PlayerPayInfo.m_GetPay > 0)
                {
                    m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);
                }
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk, null, null);
        }
    }

    //获取玩家每日免费旋转金额
    public void UserCollect_CallBack2(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");

        if (xmlNode != null)
        {
            #region 收获宝箱

            //是否可以领取目标宝箱
            m_IfCanCollectMis = true;

            #endregion

            #region 领取工资
            if (xmlNode.Attributes["megagold"] != null)
            {
                m_PlayerDayBonus.dayBonus.Clear();
                string[] tempStr = xmlNode.Attributes["megagold"].Value.Split(',');
                for (int i = 0; i < tempStr.Length; i++)
                {
                    m_PlayerDayBonus.dayBonus.Add(tempStr[i]);
                }
            }
            if (xmlNode.Attributes["vipBonus"] != null)
            {
                m_PlayerDayBonus.VipBonus = float.Parse(xmlNode.Attributes["vipBonus"].Value);
                if (m_PlayerDayBonus.VipBonus == 0)
                    m_PlayerDayBonus.VipBonus = 1;
            }
            else
            {
                m_PlayerDayBonus.VipBonus = 1;
            }

            // "gold" becomes the daily bonus through int.Parse, so a value beyond the int range
            // throws even though Bonus is a long.
            m_PlayerDayBonus.Bonus = int.Parse(xmlNode.Attributes["gold"].Value);

            if (xmlNode.Attributes["extragold"] != null)
            {
                m_PlayerDayBonus.dayBonus2.Clear();
                string[] tempStr = xmlNode.Attributes["extragold"].Value.Split(',');
                for (int i = 0; i < tempStr.Length; i++)
                {
                    m_PlayerDayBonus.dayBonus2.Add(tempStr[i]);
                }
            }

            if (xmlNode.Attributes["extraprice"] != null)
            {
                string[] tempStr = xmlNode.Attributes["extraprice"].Value.Split('_');
                m_PlayerDayBonus.Pid2 = tempStr[0];
                m_PlayerDayBonus.Price2 = tempStr[1];
                m_PlayerDayBonus.Rate2 = tempStr[2];
            }
            #endregion

            // Success is reported only when extra gold is present. Resetting the activity type to
            // 0 then sends the next F_GetUserCollect to getSlotClaim. A result node without extra
            // gold sends no event at all.
            if (xmlNode.Attributes["extragold"] != null)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "2", null);

                SettingDB.m_RActiveInfo.type = 0;
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk, null, null);
        }

    }
    #endregion

    #region 获取Facebook好友排行信息

    //Facebook好友排行
    private List<FBFriendSort> m_FriendSort = new List<FBFriendSort>();

    //Facebook好友昵称
    private Dictionary<string, string> m_FBFriend = new Dictionary<string, string>();

    //获取Facebook好友排行信息
    public void F_GetFBFriendSort()
    {
        NetManager.RequestCallbackStringTable mCallback = FBFriend_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFriendsList", null, mCallback, false);
    }

    //接收Facebook好友排行信息返回值
    private void FBFriend_CallBack(string xml)
    {
        Debug.Log("getFriendsList:" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNodeList xmlNode = m_xmlDoc.SelectNodes("root/player");
        if (xmlNode != null)
        {
            // The ranking and nickname map are emptied before the refill, so they stay matched
            // entry for entry.
            m_FriendSort.Clear();
            m_FBFriend.Clear();
            for (int i = 0; i < xmlNode.Count; i++)
            {
                FBFriendSort tempFriendSort = new FBFriendSort();
                tempFriendSort.Index = int.Parse(xmlNode[i].Attributes["sort"].Value);
                tempFriendSort.vipLv = int.Parse(xmlNode[i].Attributes["vipid"].Value);
                tempFriendSort.FBID = xmlNode[i].Attributes["aid"].Value;
                tempFriendSort.LV = int.Parse(xmlNode[i].Attributes["lvl"].Value);
                tempFriendSort.exp = xmlNode[i].Attributes["exp"].Value;
                tempFriendSort.nick = xmlNode[i].Attributes["acc"].Value;
                // When a Facebook id repeats, only its first entry is kept, both in the nickname
                // map and in the ranking.
                if (!m_FBFriend.ContainsKey(tempFriendSort.FBID))
                {
                    m_FBFriend.Add(tempFriendSort.FBID, tempFriendSort.nick);
                    m_FriendSort.Add(tempFriendSort);
                }
            }
            // Sorts by level in ascending order using FBFriendSort.CompareTo. List.Sort is not
            // stable, so friends of equal level may appear in any order.
            m_FriendSort.Sort();
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortOk, null, null);
        }
        else
        {
            // The finished event is sent on both branches, so listeners must check
            // V_FBFriendSortNum rather than assume the list changed.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortOk, null, null);
        }
    }

    public class FBFriendSort : IComparable
    {
        public int Index;
        public int vipLv;
        public string FBID;
        public int LV;
        public string exp;
        public string nick;

        /// <summary>
        /// Orders by LV alone: a higher level sorts after a lower one, and equal levels compare as
        /// 0. The other fields play no part.
        /// </summary>
        public int CompareTo(object obj)
        {
            try
            {
                FBFriendSort tempData = obj as FBFriendSort;
                int result;
                if (this.LV > tempData.LV)
                    result = 1;
                else if (this.LV < tempData.LV)
                    result = -1;
                else
                    result = 0;
                return result;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }

    public FBFriendSort F_GetFriendSortByIndex(int index)
    {
        // Out-of-range indexes log an error and return null rather than throwing.
        if (index >= 0 && index < m_FriendSort.Count && m_FriendSort[index] != null)
        {
            return m_FriendSort[index];
        }
        else
        {
            Debug.LogError("没有在好友排名中找到序号：" + index);
            return null;
        }
    }

    #endregion

    #region 获取小猪信息

    private PigInfo m_PigInfo = new PigInfo();

    public PigInfo V_PigInfo
    {
        get { return m_PigInfo; }
    }

    //获取玩家小猪信息
    public void F_GetPiggyInfo()
    {
        NetManager.RequestCallbackStringTable mCallback = GetPiggyInfo_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyInfo", null, mCallback, false);
    }

    //接收小猪信息返回值
    private void GetPiggyInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNodeList xmlNode = m_xmlDoc.SelectNodes("root/piggy");
        if (xmlNode != null)
        {
            // Each piggy node overwrites the same PigInfo, so only the last one counts. Event "0"
            // is sent even when the list is empty.
            for (int i = 0; i < xmlNode.Count; i++)
            {
                m_PigInfo.PigPid = xmlNode[i].Attributes["pid"].Value;
                m_PigInfo.PigPrice = xmlNode[i].Attributes["price"].Value;
                m_PigInfo.PigCoins = xmlNode[i].Attributes["coins"].Value;
                m_PigInfo.PigRate = xmlNode[i].Attributes["multiply"].Value;
            }

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins, "0", null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins, "1", null);
        }
    }

    #endregion

    #region 获取目标宝箱信息

    //领取宝箱获取金币数
    private long m_CollectBoxBonus = 0;

    public long V_CollectBoxBonus
    {
        get { return m_CollectBoxBonus; }
    }

    //领取宝箱奖励
    public void F_GetCollectMissionBonus(string lv)
    {
        NetManager.RequestCallbackStringTable mCallback = collectBox_CallBack;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("level", lv);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("collectBox", tempHashtable, mCallback, false);
    }

    private void collectBox_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNodeList xmlNode = m_xmlDoc.SelectNodes("root/result");
        if (xmlNode != null && xmlNode.Count > 0)
        {
            for (int i = 0; i < xmlNode.Count; i++)
            {
                // The bonus of the last result node wins. Event "3" reports a bonus was read, and
                // "4" reports that no result came back.
                m_CollectBoxBonus = int.Parse(xmlNode[i].Attributes["bonus"].Value);
            }

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "3", null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "4", null);
        }
    }

    //是否可以领取目标奖励
    private bool m_IfCanCollectMis = false;

    public bool V_IfCanCollectMis
    {
        get { return m_IfCanCollectMis; }
        set { m_IfCanCollectMis = value; }
    }

    //目标奖励关卡列表
    private List<CollectMis> m_CollectMission = new List<CollectMis>();

    public class CollectMis
    {
        public bool m_IfCollect = false;
        public int m_ExtraBonus = 0;
        public string m_LV = string.Empty;
    }

    public List<CollectMis> V_CollectMission
    {
        get { return m_CollectMission; }
    }

    public class CollectMisBonus
    {
        //金币精灵奖励
        public int m_SpriteBonus = 0;
        // 精灵名字
        public string m_SpriteName = string.Empty;
    }

    //目标奖励精灵列表
    private List<CollectMisBonus> m_CollectMissionBonus = new List<CollectMisBonus>();

    public List<CollectMisBonus> V_CollectMissionBonus
    {
        get { return m_CollectMissionBonus; }
    }

    //获取游戏奖励宝箱
    public void F_GetCollectMission()
    {
        NetManager.RequestCallbackStringTable mCallback = GetCollectMission_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("box", null, mCallback, false);
    }

    private void GetCollectMission_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNodeList xmlNode = m_xmlDoc.SelectNodes("root/icons/icon");
        if (xmlNode != null && xmlNode.Count > 0)
        {
            // The sprite list is replaced only when icons are present. The event sent below
            // depends on the level list alone.
            m_CollectMissionBonus.Clear();
            for (int i = 0; i < xmlNode.Count; i++)
            {
                CollectMisBonus tempMissionBonus = new CollectMisBonus();
                tempMissionBonus.m_SpriteName = xmlNode[i].Attributes["id"].Value;
                tempMissionBonus.m_SpriteBonus = int.Parse(xmlNode[i].Attributes["bonus"].Value);
                m_CollectMissionBonus.Add(tempMissionBonus);
            }
        }

        xmlNode = m_xmlDoc.SelectNodes("root/levels/level");
        if (xmlNode != null && xmlNode.Count > 0)
        {
            m_CollectMission.Clear();
            for (int i = 0; i < xmlNode.Count; i++)
            {
                CollectMis tempMission = new CollectMis();
                tempMission.m_LV = xmlNode[i].Attributes["id"].Value;
                tempMission.m_IfCollect = xmlNode[i].Attributes["iscollect"].Value == "1" ? true : false;
                tempMission.m_ExtraBonus = int.Parse(xmlNode[i].Attributes["extrabonus"].Value);
                m_CollectMission.Add(tempMission);
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "0", null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "1", null);
        }

    }

    #endregion

    #region 获取DailyTruentableUI

    //玩家每日转专盘列表
    private List<string> m_DailyTurntable = new List<string>();

    //玩家每日转专盘bonus
    private long m_DailyTurntableBonus = 0;

    public List<string> V_DailyTurntable
    {
        get { return m_DailyTurntable; }
        set { m_DailyTurntable = value; }
    }

    public long V_DailyTurntableBonus
    {
        get { return m_DailyTurntableBonus; }
        set { m_DailyTurntableBonus = value; }
    }

    //转专盘结果
    public void DayBonus_CallBack(string xml)
    {
        // An exact empty-root reply leaves the wheel list as it was. Any other text, including one
        // with extra whitespace, is loaded and parsed.
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/signMega");
        if (xmlNode != null)
        {
            // A new list replaces the field instead of being filled in place, so callers holding
            // the old list do not see it.
            m_DailyTurntable = new List<string>(xmlNode.Attributes["megagold"].Value.Split(','));
        }
    }

    //转专盘结果
    public void F_GetDailyTruetable()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("dailyMegaSpin", null, GetDailyTruetable_CallBackFirst, false);
    }

    private void GetDailyTruetable_CallBackFirst(string xml)
    {
        Debug.Log("GetDailyTruetable_CallBackFirst" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/signMega");
        if (xmlNode != null)
        {
            // The cash-back parse reloads m_xmlDoc with the same reply, so the selects that follow
            // still find their nodes. VipDB then reads the reply too, and only after that is
            // DailyTurntable "1" sent.
            m_DailyTurntableBonus = int.Parse(xmlNode.Attributes["bonus"].Value);
            m_DailyTurntable = new List<string>(xmlNode.Attributes["megagold"].Value.Split(','));
            //累计返现
            GetCashBack_CallBack(xml);
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyTurntable, "1", null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyTurntable, "0", null);
        }

        // The VIP, friends and days bonus rules are read after the DailyTurntable event has been
        // sent. Each set keeps its previous values when its node is missing.
        xmlNode = m_xmlDoc.SelectSingleNode("root/signVip");
        if (xmlNode != null)
        {
            V_DailyTurntableVipRule = xmlNode.Attributes["rule"].Value.Split(',');
            V_DailyTurntableVipMul = float.Parse(xmlNode.Attributes["mul"].Value);
            V_DailyTurntableVipNum = int.Parse(xmlNode.Attributes["vip"].Value);
            V_DailyTurntableVipBonus = int.Parse(xmlNode.Attributes["bonus"].Value);
        }
        xmlNode = m_xmlDoc.SelectSingleNode("root/signFriends");
        if (xmlNode != null)
        {
            V_DailyTurntableFriendsRule = xmlNode.Attributes["rule"].Value.Split(',');
            V_DailyTurntableFriendsMul = float.Parse(xmlNode.Attributes["mul"].Value);
            V_DailyTurntableFriendsNum = int.Parse(xmlNode.Attributes["friends"].Value);
            V_DailyTurntableFriendsBonus = int.Parse(xmlNode.Attributes["bonus"].Value);
        }
        xmlNode = m_xmlDoc.SelectSingleNode("root/signDays");
        if (xmlNode != null)
        {
            V_DailyTurntableDaysRule = xmlNode.Attributes["rule"].Value.Split(',');
            V_DailyTurntableDaysMul = float.Parse(xmlNode.Attributes["mul"].Value);
            V_DailyTurntableDaysNum = int.Parse(xmlNode.Attributes["days"].Value);
            V_DailyTurntableDaysBonus = int.Parse(xmlNode.Attributes["bonus"].Value);
        }
    }

    //VIP加成
    public string[] V_DailyTurntableVipRule;

    public float V_DailyTurntableVipMul;

    public int V_DailyTurntableVipNum;

    public int V_DailyTurntableVipBonus;

    //好友加成
    public string[] V_DailyTurntableFriendsRule;

    public float V_DailyTurntableFriendsMul;

    public int V_DailyTurntableFriendsNum;

    public int V_DailyTurntableFriendsBonus;

    //签到天数加成
    public string[] V_DailyTurntableDaysRule;

    public float V_DailyTurntableDaysMul;

    public int V_DailyTurntableDaysNum;

    public int V_DailyTurntableDaysBonus;

    //累计返现结果
    private void GetCashBack_CallBack(string xml)
    {
        Debug.Log("GetCashBack_CallBack" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/cashBack");
        if (xmlNode != null)
        {
            // base, mul and bonus are all required once cashBack is present. Without the node, the
            // previous values stay.
            V_CashBackBase = int.Parse(xmlNode.Attributes["base"].Value);
            V_CashBackMul = float.Parse(xmlNode.Attributes["mul"].Value);
            V_CashBackBonus = int.Parse(xmlNode.Attributes["bonus"].Value);
        }
    }

    //累计返现最低展示金额
    public int V_CashBackBase;

    //累计返现实际系数
    public float V_CashBackMul;

    //累计返现实际返现
    public int V_CashBackBonus;

    #endregion

    #region 获取Facebook喜欢

    public void F_GetUserFBLikeBonus()
    {
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("like", "1");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerFBLike", tempHashtable, FBLikeBonus_CallBack, false);
    }

    private void FBLikeBonus_CallBack(string xml)
    {
        // The liked flag is set before the reply is read, so it becomes true even if the reply has
        // no player node or fails to parse.
        m_IsFBLiked = true;
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("player");
        if (xmlNode != null)
        {
            int tempInt = int.Parse(xmlNode.Attributes["bonus"].Value);
            if (tempInt > 0)
            {
                // Alert "99996" appears only when the server reports a positive bonus.
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, (99996).ToString(), null, string.Empty, false);
            }
            long GetCoins = long.Parse(xmlNode.Attributes["gold"].Value);
            // A different total is the server's: the coins take it, and CheckPay is raised.
            if (m_NowPoint != GetCoins)
            {
                F_SetPlayerPoint(GetCoins);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
            }

        }
    }

    #endregion

    #region 鸡尾酒活动
    //获取玩家鸡尾酒信息
    public void F_GetCocktailBonus()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCocktailBonus", null, JWJ_CallBack, false);
    }

    //鸡尾酒活动
    public long JWJ_leftTime;
    public long JWJ_Bonus;

    public void JWJ_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }

        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/cocktail");
        if (xmlNode != null)
        {
            // Both attributes are required. The event is sent only when the cocktail node exists.
            JWJ_leftTime = long.Parse(xmlNode.Attributes["left"].Value);
            JWJ_Bonus = long.Parse(xmlNode.Attributes["bonus"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JWJInfoOver, string.Empty, null);
        }
    }
    #endregion

    #region 勋章活动

    public void F_ChooseVsTeamBattle(string teamId)
    {
        Hashtable tempHash = new Hashtable();
        // The activity id comes from the manager's m_LvDB battle quest, and the reply goes through
        // the same parser as the quest list.
        tempHash.Add("activityId", m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_Battle);
        tempHash.Add("teamId", teamId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("chooseVsTeam", tempHash, QuestInfo_Battle_CallBack, false);
    }

    //赢最高倍数活动
    public int QuestInfo_ID_MathUpWin = 0;
    public string QuestInfo_Resource_MathUpWin = string.Empty;
    public string QuestInfo_Status_MathUpWin = "1";
    public long QuestInfo_Bonus_MathUpWin = 0;
    public long QuestInfo_LeftTime_MathUpWin = 0;

    public void QuestInfo_MathUpWin_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        // Every quest parser follows one pattern. An exact empty root leaves the fields untouched.
        // A matching node fills them and raises the quest's event. A reply without that node
        // resets the fields to their defaults through the manager's m_LvDB and raises nothing.
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/matchUpHighestWin");
        if (xmlNode != null)
        {
            QuestInfo_ID_MathUpWin = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_MathUpWin = xmlNode.Attributes["resource"].Value;
            // Status stays a string. Its reset value here is "1", while the other quests reset
            // theirs to "0".
            QuestInfo_Status_MathUpWin = xmlNode.Attributes["status"].Value;
            QuestInfo_Bonus_MathUpWin = long.Parse(xmlNode.Attributes["reward"].Value);
            QuestInfo_LeftTime_MathUpWin = long.Parse(xmlNode.Attributes["leftTime"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_MathUpWinInfoOver, null, null);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_MathUpWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MathUpWin = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin = "1";
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MathUpWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MathUpWin = 0;
        }
    }

    //完成免费旋转数量活动
    public int QuestInfo_ID_FreeSpinWin = 0;
    public string QuestInfo_Resource_FreeSpinWin = string.Empty;
    public string QuestInfo_Status_FreeSpinWin = "0";
    public long QuestInfo_Bonus_FreeSpinWin = 0;
    public long QuestInfo_LeftTime_FreeSpinWin = 0;

    public void QuestInfo_FreeSpinWin_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/matchUpHighestFreespin");
        if (xmlNode != null)
        {
            QuestInfo_ID_FreeSpinWin = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_FreeSpinWin = xmlNode.Attributes["resource"].Value;
            QuestInfo_Status_FreeSpinWin = (xmlNode.Attributes["status"].Value);
            QuestInfo_Bonus_FreeSpinWin = long.Parse(xmlNode.Attributes["reward"].Value);
            QuestInfo_LeftTime_FreeSpinWin = long.Parse(xmlNode.Attributes["leftTime"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_FreeSpinWinInfoOver, null, null);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_FreeSpinWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_FreeSpinWin = "0";
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_FreeSpinWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_FreeSpinWin = 0;
        }
    }

    //获取双倍返点活动
    public int QuestInfo_ID_CashBack = 0;
    public string QuestInfo_Resource_CashBack = string.Empty;
    public string QuestInfo_Multiple_CashBack = "0";
    public long QuestInfo_LeftTime_CashBack = 0;

    public void QuestInfo_CashBack_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/doubleCashBack");
        if (xmlNode != null)
        {
            QuestInfo_ID_CashBack = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_CashBack = xmlNode.Attributes["resource"].Value;
            QuestInfo_Multiple_CashBack = xmlNode.Attributes["multiple"].Value;
            QuestInfo_LeftTime_CashBack = long.Parse(xmlNode.Attributes["leftTime"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_CashBackInfoOver, null, null);
        }
        else
        {
            // This reset clears the id, resource and time but leaves QuestInfo_Multiple_CashBack
            // at its last value. The VIP reset below does the same with its multiple.
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_CashBack = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_CashBack = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack = 0;
        }
    }

    //获取双倍Vip活动
    public int QuestInfo_ID_VIP = 0;
    public string QuestInfo_Resource_VIP = string.Empty;
    public string QuestInfo_Multiple_VIP = "0";
    public long QuestInfo_LeftTime_VIP = 0;

    public void QuestInfo_VIP_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/doubleVipPoints");
        if (xmlNode != null)
        {
            QuestInfo_ID_VIP = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_VIP = xmlNode.Attributes["resource"].Value;
            QuestInfo_Multiple_VIP = xmlNode.Attributes["multiple"].Value;
            QuestInfo_LeftTime_VIP = long.Parse(xmlNode.Attributes["leftTime"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_VIPInfoOver, null, null);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_VIP = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_VIP = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP = 0;
        }
    }

    //获取提前体验活动
    public int QuestInfo_ID_1 = 0;
    public string QuestInfo_Resource_1 = string.Empty;
    public string QuestInfo_Status_1 = "0";
    public long QuestInfo_Target_1 = 0;
    public long QuestInfo_Finish_1 = 0;
    public long QuestInfo_LeftTime_1 = 0;
    public string QuestInfo_LevelId_1 = "0";

    public void QuestInfo_1_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/earlyAccess");
        if (xmlNode != null)
        {
            QuestInfo_ID_1 = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_1 = xmlNode.Attributes["resource"].Value;
            QuestInfo_Status_1 = xmlNode.Attributes["status"].Value;
            QuestInfo_Target_1 = long.Parse(xmlNode.Attributes["target"].Value);
            QuestInfo_Finish_1 = long.Parse(xmlNode.Attributes["finish"].Value);
            QuestInfo_LeftTime_1 = long.Parse(xmlNode.Attributes["leftTime"].Value);
            // levelId is kept as text and resets to "0".
            QuestInfo_LevelId_1 = xmlNode.Attributes["levelId"].Value;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_1InfoOver, null, null);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_1 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_1 = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_1 = "0";
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_1 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_1 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LevelId_1 = "0";
        }
    }

    //获取固定次数旋转活动
    public int QuestInfo_ID_2 = 0;
    public string QuestInfo_Resource_2 = string.Empty;
    public long QuestInfo_Target_2 = 0;
    public long QuestInfo_Finish_2 = 0;
    public long QuestInfo_LeftTime_2 = 0;
    public long QuestInfo_Bonus_2 = 0;

    public void QuestInfo_2_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/simpleQuest");
        if (xmlNode != null)
        {
            QuestInfo_ID_2 = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_2 = xmlNode.Attributes["resource"].Value;
            QuestInfo_Target_2 = long.Parse(xmlNode.Attributes["target"].Value);
            QuestInfo_Finish_2 = long.Parse(xmlNode.Attributes["finish"].Value);
            QuestInfo_LeftTime_2 = long.Parse(xmlNode.Attributes["leftTime"].Value);
            QuestInfo_Bonus_2 = long.Parse(xmlNode.Attributes["bonus"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_2InfoOver, null, null);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_2 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_2 = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_2 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_2 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2 = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_2 = 0;
        }
    }

    //获取大赢活动
    public int QuestInfo_ID_MegaWin = 0;
    public string QuestInfo_Resource_MegaWin = string.Empty;
    public long QuestInfo_Target_MegaWin = 0;
    public long QuestInfo_Finish_MegaWin = 0;
    public long QuestInfo_LeftTime_MegaWin = 0;
    public long QuestInfo_Bonus_MegaWin = 0;

    public void QuestInfo_MegaWin_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/megawinQuest");
        if (xmlNode != null)
        {
            QuestInfo_ID_MegaWin = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_MegaWin = xmlNode.Attributes["resource"].Value;
            QuestInfo_Target_MegaWin = long.Parse(xmlNode.Attributes["target"].Value);
            QuestInfo_Finish_MegaWin = long.Parse(xmlNode.Attributes["finish"].Value);
            QuestInfo_LeftTime_MegaWin = long.Parse(xmlNode.Attributes["leftTime"].Value);
            QuestInfo_Bonus_MegaWin = long.Parse(xmlNode.Attributes["bonus"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_MegaWinInfoOver, null, null);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_MegaWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_MegaWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_MegaWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MegaWin = 0;
        }
    }

    //获取对战活动
    public int QuestInfo_ID_Battle = 0;
    public string QuestInfo_Resource_Battle = string.Empty;
    public long QuestInfo_LeftTime_Battle = 0;
    public string QuestInfo_Status_Battle = null;
    public string QuestInfo_Team_Battle = null;
    public int QuestInfo_TeamA_Battle = 0;
    public int QuestInfo_TeamB_Battle = 0;
    public long QuestInfo_Bonus_Battle = 0;

    public void QuestInfo_Battle_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/vsBattle");
        if (xmlNode != null)
        {
            QuestInfo_ID_Battle = int.Parse(xmlNode.Attributes["id"].Value);
            QuestInfo_Resource_Battle = xmlNode.Attributes["resource"].Value;
            QuestInfo_LeftTime_Battle = long.Parse(xmlNode.Attributes["leftTime"].Value);
            // status and team are optional, and null means absent. teamA, teamB and bonus are
            // required.
            if (xmlNode.Attributes["status"] != null)
            {
                QuestInfo_Status_Battle = xmlNode.Attributes["status"].Value;
            }
            else
            {
                QuestInfo_Status_Battle = null;
            }

            if (xmlNode.Attributes["team"] != null)
            {
                QuestInfo_Team_Battle = xmlNode.Attributes["team"].Value;
            }
            else
            {
                QuestInfo_Team_Battle = null;
            }
            QuestInfo_TeamA_Battle = int.Parse(xmlNode.Attributes["teamA"].Value);
            QuestInfo_TeamB_Battle = int.Parse(xmlNode.Attributes["teamB"].Value);
            QuestInfo_Bonus_Battle = long.Parse(xmlNode.Attributes["bonus"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Quest_BattleInfoOver, null, null);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_Battle = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle = string.Empty;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_Battle = null;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle = null;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle = 0;
            m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle = 0;
        }
    }

    //获取全部活动
    public void QuestInfoAll_CallBack(string xml)
    {
        // All eight parsers read the same reply, each reloading m_xmlDoc. A reply that carries
        // only some quest sections resets every quest it omits. An exact empty root makes all
        // eight return early.
        QuestInfo_1_CallBack(xml);
        QuestInfo_2_CallBack(xml);
        QuestInfo_VIP_CallBack(xml);
        QuestInfo_CashBack_CallBack(xml);
        QuestInfo_FreeSpinWin_CallBack(xml);
        QuestInfo_MathUpWin_CallBack(xml);
        QuestInfo_MegaWin_CallBack(xml);
        QuestInfo_Battle_CallBack(xml);
    }

    #endregion

    #region 退出活动处理后台

    //FreeSpin挽留
    public int ExitFreespin = 0;
    //BigWin挽留
    public int ExitBigWin = 0;
    //勋章挽留
    public int ExitBadges = 0;
    //VP挽留
    public int ExitVp = 0;
    //返现挽留
    public int ExitCashBack = 0;

    public void ExitInfo_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/exit");
        if (xmlNode != null)
        {
            // All five attributes are required once the exit node is present.
            ExitFreespin = int.Parse(xmlNode.Attributes["freespin"].Value);
            ExitBigWin = int.Parse(xmlNode.Attributes["bigwin"].Value);
            ExitBadges = int.Parse(xmlNode.Attributes["badges"].Value);
            ExitVp = int.Parse(xmlNode.Attributes["vp"].Value);
            ExitCashBack = int.Parse(xmlNode.Attributes["cashback"].Value);
        }
    }

    #endregion

    #region 获取勋章信息

    //勋章信息列表
    public List<BadgesInfo> BadgesInfoList = new List<BadgesInfo>();

    //勋章信息类型
    public class BadgesInfo
    {
        public int type;//类型
        public int lvl;//当前等级
        public int point;//今日积分
        public int nextPoint;//达到下次档需要积分数
        public int bonus;//当前等级玩家点击领取可激活下档勋章的奖励
    }

    //勋章奖励列表
    public List<BadgesBonusInfo> BadgesBonusList = new List<BadgesBonusInfo>();

    //勋章奖励信息类型
    public class BadgesBonusInfo
    {
        public int lvl;//勋章等级
        public int type;//类型
        public int bonus;//金币
        public int vp;//Vip点数
    }
    /// <summary>
    /// 获取勋章奖励列表
    /// </summary>
    /// <param name="xml"></param>
    public void BadgeBonus_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);

        XmlNodeList xmlNode = m_xmlDoc.SelectNodes("root/medalBonus/mb");
        // The bonus table is replaced only when at least one mb entry arrives, so an empty list
        // keeps the old table.
        if (xmlNode != null && xmlNode.Count > 0)
        {
            BadgesBonusList.Clear();
            for (int i = 0; i < xmlNode.Count; i++)
            {
                BadgesBonusInfo tempInfo = new BadgesBonusInfo();
                tempInfo.lvl = int.Parse(xmlNode[i].Attributes["lvl"].Value);
                tempInfo.type = int.Parse(xmlNode[i].Attributes["type"].Value);
                tempInfo.bonus = int.Parse(xmlNode[i].Attributes["bonus"].Value);
                tempInfo.vp = int.Parse(xmlNode[i].Attributes["vp"].Value);
                BadgesBonusList.Add(tempInfo);
            }
        }
    }

    public void GetBadge_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNodeList xmlNode = m_xmlDoc.SelectNodes("root/medals/medal");
        if (xmlNode != null && xmlNode.Count > 0)
        {
            BadgesInfoList.Clear();
            for (int i = 0; i < xmlNode.Count; i++)
            {
                BadgesInfo tempInfo = new BadgesInfo();
                tempInfo.type = int.Parse(xmlNode[i].Attributes["type"].Value);
                tempInfo.lvl = int.Parse(xmlNode[i].Attributes["lvl"].Value);
                // point, nextPoint and bonus are optional and stay 0 from the new object when
                // absent. type and lvl are required.
                if (xmlNode[i].Attributes["point"] != null)
                {
                    tempInfo.point = int.Parse(xmlNode[i].Attributes["point"].Value);
                }
                if (xmlNode[i].Attributes["nextPoint"] != null)
                {
                    tempInfo.nextPoint = int.Parse(xmlNode[i].Attributes["nextPoint"].Value);
                }
                if (xmlNode[i].Attributes["bonus"] != null)
                {
                    tempInfo.bonus = int.Parse(xmlNode[i].Attributes["bonus"].Value);
                }

                BadgesInfoList.Add(tempInfo);
            }
        }
    }

    public void GetRactType_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/ract");
        if (xmlNode != null)
        {
            // Same follow-up as in the salary callback: the random-activity box is queued with the
            // given type and from=1.
            if (xmlNode.Attributes["type"] != null)
            {
                Hashtable tempHashtable = new Hashtable();
                tempHashtable.Add("type", xmlNode.Attributes["type"].Value);
                tempHashtable.Add("from", 1);
                m_ControlMgr.m_PhoneHelper.WaitForRandomActiveInfoBox(tempHashtable);
            }
        }
    }
    #endregion

    #region Facebook输出数据

    //开始游戏时间
    public string InformationStartDate = string.Empty;

    //金币数
    public string InformationCoins = string.Empty;

    //旋转次数
    public string InformationSpins = string.Empty;

    //获胜次数
    public string InformationWins = string.Empty;

    //大赢次数
    public string InformationGw = string.Empty;

    //巨额赢次数
    public string InformationHtw = string.Empty;

    //FBId
    public string InformationFBID = "0";

    //头像ID
    public string InfoAvatar = "0";

    public void Information_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/profile");
        if (xmlNode != null)
        {
            // startDate, coins, spins, wins, gw and htw are required and stored as text.
            InformationStartDate = xmlNode.Attributes["startDate"].Value;
            InformationCoins = xmlNode.Attributes["coins"].Value;
            InformationSpins = xmlNode.Attributes["spins"].Value;
            InformationWins = xmlNode.Attributes["wins"].Value;
            InformationGw = xmlNode.Attributes["gw"].Value;
            InformationHtw = xmlNode.Attributes["htw"].Value;
            // avatar keeps its previous value when absent. With an fbid present, an avatar of "-1"
            // becomes "0". Without fbid the id resets to "0" and a "-1" avatar stays.
            if (xmlNode.Attributes["avatar"] != null)
            {
                InfoAvatar = xmlNode.Attributes["avatar"].Value;
            }
            if (xmlNode.Attributes["fbid"] != null)
            {
                InformationFBID = xmlNode.Attributes["fbid"].Value;
                if (InfoAvatar == "-1")
                {
                    InfoAvatar = "0";
                }
            }
            else
            {
                InformationFBID = "0";
            }
        }
    }

    #endregion

    #region 获取道具信息

    public void PropsInfo_CallBack(string xml)
    {
        Debug.Log("收到道具返回值：" + xml);
        m_xmlDoc.LoadXml(xml);

        // The root is "props". Every reply replaces the whole inventory, and a reply without prop
        // nodes empties it. A repeated id keeps its last count.
        XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("props/prop");

        if (xmlNodeList != null && xmlNodeList.Count > 0)
        {
            m_propList.Clear();
            for (int i = 0; i < xmlNodeList.Count; i++)
            {

                int tempId = int.Parse(xmlNodeList[i].Attributes["id"].Value);
                int tempNum = int.Parse(xmlNodeList[i].Attributes["num"].Value);
                m_propList[tempId] = tempNum;
            }
        }
        else
        {
            m_propList.Clear();
        }
    }
    #endregion

    #region 获取基金信息

    //0刷新，1加钻买，2钻石买，3不操作
    public void F_GetFund(int Action = 3, int Fund = 1001)
    {
        // Action 3 sends no parameters and is handled by FundInfo_CallBackFalse. Any other action
        // sends action and fund and is handled by FundInfo_CallBackFirst.
        if (Action != 3)
        {
            NetManager.RequestCallbackStringTable mCallback = FundInfo_CallBackFirst;
            Hashtable tempHashtable = new Hashtable();
            tempHashtable.Add("action", Action.ToString());
            tempHashtable.Add("fund", Fund.ToString());
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFund", tempHashtable, mCallback, false);
        }
        else
        {
            NetManager.RequestCallbackStringTable mCallback = FundInfo_CallBackFalse;
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFund", null, mCallback, false);
        }
    }

    public void FundInfo_CallBackFirst(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/fund");
        if (xmlNode != null)
        {
            // The fund node's own XML is parsed again so the paths below can start at "fund/".
            // Without it, result "0" is reported.
            FundInfo_CallBackTrue(xmlNode.OuterXml);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "0", null);
        }
    }

    public void FundInfo_CallBackTrue(string xml)
    {
        Debug.Log("收到Fund返回值：" + xml);
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("fund/rewards");
        bool IfNoReward = false;
        XmlNodeList nodeList;
        if (xmlNode != null)
        {
            // Result "1" is sent before coins, diamonds and props are applied, so listeners see
            // the old balances at that moment. Coins are replaced only when they differ, with
            // effect "0".
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "1", null);
            long GetCoins = long.Parse(xmlNode.Attributes["gold"].Value);
            if (GetCoins != m_NowPoint)
            {
                F_SetPlayerPoint(GetCoins);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "0", null);
            }

            if (xmlNode.Attributes["diam"] != null && xmlNode.Attributes["diam"].Value != string.Empty)
            {
                int GetDiam = int.Parse(xmlNode.Attributes["diam"].Value);
                if (GetDiam != m_NowDaim)
                {
                    F_SetPlayerDiam(GetDiam);
                }
            }

            if (xmlNode.Attributes["props"] != null && xmlNode.Attributes["props"].Value != string.Empty)
            {
                string[] tempStr = xmlNode.Attributes["props"].Value.Split(',');
                foreach (string tempPropInfo in tempStr)
                {
                    string[] tempPropInfo2 = tempPropInfo.Split('*');
                    // Prop counts from the reward are server totals and overwrite the inventory
                    // entries.
                    F_SetmPropNum(int.Parse(tempPropInfo2[0]), int.Parse(tempPropInfo2[1]));
                }
            }
        }
        else
        {
            IfNoReward = true;
        }

        xmlNode = m_xmlDoc.SelectSingleNode("fund/info");
        if (xmlNode != null)
        {
            m_BuyFundCollectMax = int.Parse(xmlNode.Attributes["max_collect"].Value);
            m_BuyFundCollect.Clear();
            // An empty collects string leaves the list empty. "1,3,4" gives [1,3,4].
            if (xmlNode.Attributes["collects"].Value != string.Empty)
            {
                string[] CollectStr = xmlNode.Attributes["collects"].Value.Split(',');
                foreach (string tempCollectStr in CollectStr)
                {
                    m_BuyFundCollect.Add(int.Parse(tempCollectStr));
                }
            }

        }

        xmlNode = m_xmlDoc.SelectSingleNode("fund/item");
        if (xmlNode != null)
        {
            m_BuyFundId = int.Parse(xmlNode.Attributes["id"].Value);
            m_BuyFundDiam = int.Parse(xmlNode.Attributes["diam"].Value);

            nodeList = xmlNode.SelectNodes("day");
            if (nodeList != null)
            {
                BuyFundList.Clear();
                for (int i = 0; i < nodeList.Count; i++)
                {
                    FundInfo tempInfo = new FundInfo();
                    tempInfo.FundIndex = int.Parse(nodeList[i].Attributes["index"].Value);
                    tempInfo.FundCoin = int.Parse(nodeList[i].Attributes["coin"].Value);
                    tempInfo.FundDiam = int.Parse(nodeList[i].Attributes["diam"].Value);
                    // The props string is read by position, not by id. The first "id*n" gives
                    // FundWild and the second gives FundDouble, so "1001*2,1002*1" yields Wild 2
                    // and Double 1. A day with fewer than two entries throws.
                    string[] FundProps = nodeList[i].Attributes["props"].Value.Split(',');
                    string[] temp = FundProps[0].Split('*');
                    tempInfo.FundWild = int.Parse(temp[1]);

                    temp = FundProps[1].Split('*');
                    tempInfo.FundDouble = int.Parse(temp[1]);

                    BuyFundList.Add(tempInfo);
                }
            }

            // Result "2" is sent only when the reply had no rewards, marking that a fund is held.
            // Result "3" follows whenever an item node exists.
            if (IfNoReward)
            {
                m_IfBufFund = true;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "2", null);
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "3", null);
        }
    }

    public void FundInfo_CallBackFalse(string xml)
    {
        Debug.Log("收到Fund返回值：" + xml);
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("fund/info");
        XmlNodeList nodeList, nodeList2;
        if (xmlNode != null)
        {
            // An info node means a fund is held: its collection record and current item are
            // loaded. The day list is replaced only when at least one day arrives.
            m_IfBufFund = true;
            m_BuyFundCollectMax = int.Parse(xmlNode.Attributes["max_collect"].Value);
            m_BuyFundCollect.Clear();
            if (xmlNode.Attributes["collects"].Value != string.Empty)
            {
                string[] CollectStr = xmlNode.Attributes["collects"].Value.Split(',');
                foreach (string tempCollectStr in CollectStr)
                {
                    m_BuyFundCollect.Add(int.Parse(tempCollectStr));
                }
            }

            xmlNode = m_xmlDoc.SelectSingleNode("fund/item");
            if (xmlNode != null)
            {
                m_BuyFundId = int.Parse(xmlNode.Attributes["id"].Value);
                m_BuyFundDiam = int.Parse(xmlNode.Attributes["diam"].Value);

                nodeList = xmlNode.SelectNodes("day");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                        BuyFundList.Clear();
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        FundInfo tempInfo = new FundInfo();
                        tempInfo.FundIndex = int.Parse(nodeList[i].Attributes["index"].Value);
                        tempInfo.FundCoin = int.Parse(nodeList[i].Attributes["coin"].Value);
                        tempInfo.FundDiam = int.Parse(nodeList[i].Attributes["diam"].Value);
                        string[] FundProps = nodeList[i].Attributes["props"].Value.Split(',');
                        string[] temp = FundProps[0].Split('*');
                        tempInfo.FundWild = int.Parse(temp[1]);

                        temp = FundProps[1].Split('*');
                        tempInfo.FundDouble = int.Parse(temp[1]);

                        BuyFundList.Add(tempInfo);
                    }
                }
            }

        }
        else
        {
            // Without an info node, the items are past offers. The holding flag is cleared, and
            // the three history stores are emptied only when items arrived.
            nodeList = m_xmlDoc.SelectNodes("fund/item");
            if (nodeList != null)
            {
                m_IfBufFund = false;
                if (nodeList.Count > 0)
                {
                    BeforeBuyFundDic.Clear();
                    BeforeFundId.Clear();
                    BeforeFundDiam.Clear();
                }


                for (int i = 0; i < nodeList.Count; i++)
                {
                    int tempInfoId = int.Parse(nodeList[i].Attributes["id"].Value);
                    BeforeFundId.Add(tempInfoId);
                    BeforeFundDiam.Add(int.Parse(nodeList[i].Attributes["diam"].Value));
                    // Each item is reloaded into m_xmlDoc by itself so that "item/day" selects
                    // just that item's days. A fund id that repeats makes Dictionary.Add throw.
                    m_xmlDoc.LoadXml(nodeList[i].OuterXml);
                    List<FundInfo> tempList = new List<FundInfo>();
                    nodeList2 = m_xmlDoc.SelectNodes("item/day");
                    if (nodeList2 != null && nodeList2.Count > 0)
                    {
                        for (int j = 0; j < nodeList2.Count; j++)
                        {
                            FundInfo tempInfo = new FundInfo();
                            tempInfo.FundIndex = int.Parse(nodeList2[j].Attributes["index"].Value);
                            tempInfo.FundCoin = int.Parse(nodeList2[j].Attributes["coin"].Value);
                            tempInfo.FundDiam = int.Parse(nodeList2[j].Attributes["diam"].Value);
                            string[] FundProps = nodeList2[j].Attributes["props"].Value.Split(',');
                            string[] temp = FundProps[0].Split('*');
                            tempInfo.FundWild = int.Parse(temp[1]);

                            temp = FundProps[1].Split('*');
                            tempInfo.FundDouble = int.Parse(temp[1]);

                            tempList.Add(tempInfo);
                        }

                    }
                    BeforeBuyFundDic.Add(tempInfoId, tempList);
                }
            }

            // Result "3" is sent only on the no-info path. A held fund loaded above raises no
            // event here.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "3", null);
        }
    }

    public class FundInfo
    {
        public int FundIndex;
        public int FundCoin;
        public int FundDiam;
        public int FundWild;
        public int FundDouble;
    }

    #endregion

    #region 获取新手信息

    //新手礼包是否显示
    private bool m_IFNoviceShow = false;

    //新手礼物金币缓存
    private string m_NoviceGold = string.Empty;
    private string m_NoviceDiam = string.Empty;
    private string m_NovicePropWild = string.Empty;
    private string m_NovicePropDouble = string.Empty;

    public void Novice_CallBack(string xml)
    {
        Debug.Log("新手礼包返回值：" + xml);
        m_xmlDoc.LoadXml(xml);

        // The root is "gift". Its presence switches the novice pack on and stores the gold text.
        // The diamond and prop texts change only through their setters.
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("gift");
        if (xmlNode != null)
        {
            m_IFNoviceShow = true;
            m_NoviceGold = xmlNode.Attributes["gold"].Value;
        }
    }

    #endregion

    #region 获取开关数据

    public class CtrlsInfo
    {
        public int Claim;
        public int RookieGift;
        public int Vip;
        public int Signin;
        public int LevelGift;
        public int Tournament;
        public int Activity;
        public int Prop;
    }

    //获取开关数据
    public void Ctrls_CallBack(string xml, bool IfLoading = true)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("ctrls");
        if (xmlNode != null)
        {
            // The format is "id:flag_level,...". "3:1_10,5:0_0" gives switches {3:true, 5:false}
            // and levels {3:10, 5:0}. Flags other than "1" count as off.
            string[] temp = xmlNode.Attributes["detail"].Value.Split(',');
            // Only the switch map is emptied. Level entries for ids missing from the new reply
            // remain, while their switches fall back to enabled.
            m_CtrlsInfo.Clear();
            foreach (string tempStr in temp)
            {
                string[] temp2 = tempStr.Split(':');
                string[] temp3 = temp2[1].Split('_');

                if (m_CtrlsInfo.ContainsKey(int.Parse(temp2[0])))
                {
                    m_CtrlsInfo[int.Parse(temp2[0])] = temp3[0] == "1" ? true : false;
                }
                else
                {
                    m_CtrlsInfo.Add(int.Parse(temp2[0]), temp3[0] == "1" ? true : false);
                }

                if (m_CtrlsLevelInfo.ContainsKey(int.Parse(temp2[0])))
                {
                    m_CtrlsLevelInfo[int.Parse(temp2[0])] = int.Parse(temp3[1]);
                }
                else
                {
                    m_CtrlsLevelInfo.Add(int.Parse(temp2[0]), int.Parse(temp3[1]));
                }

            }
        }
    }

    #endregion

    #region 数据捕获

    public void F_GetPlayData(int Type)
    {
        NetManager.RequestCallbackStringTable mCallback = PlayData_CallBackFirst;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("play", Type.ToString());
    }

    public void PlayData_CallBackFirst(string xml)
    {
        Debug.Log("数据捕获：" + xml);
        int tempId = -1;
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/ctrl");
        if (xmlNode != null)
        {
            tempId = int.Parse(xmlNode.Attributes["id"].Value);
        }
    }

    #endregion

    #region CoinsTrack活动

    //用户金币发放跟踪
    private List<CoinsTrack> m_CoinsTrackList = new List<CoinsTrack>();

    public List<CoinsTrack> V_CoinsTrackList
    {
        get { return m_CoinsTrackList; }
    }

    public class CoinsTrack
    {
        public int m_CoinsTrackValue = 0;
        public string m_CoinsTrackTitle = string.Empty;
    }

    public void F_GetCoinsTrack()
    {
        NetManager.RequestCallbackStringTable mCallback = CoinsTrack_CallBackFirst;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("coinsTracker", null, mCallback, false);
    }

    public void CoinsTrack_CallBackFirst(string xml)
    {
        Debug.Log("CoinsTrack：" + xml);

        m_xmlDoc.LoadXml(xml);
        XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/trackers/tracker");

        // The tracker list is replaced, and the event sent, only when at least one tracker
        // arrives.
        if (xmlNodeList.Count > 0 && xmlNodeList != null)
        {
            m_CoinsTrackList.Clear();
            for (int i = 0; i < xmlNodeList.Count; i++)
            {

                CoinsTrack tempTrack = new CoinsTrack();

                tempTrack.m_CoinsTrackTitle = xmlNodeList[i].Attributes["title"].Value;
                tempTrack.m_CoinsTrackValue = int.Parse(xmlNodeList[i].Attributes["coins"].Value);
                m_CoinsTrackList.Add(tempTrack);
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CoinsTrack, null, null);
        }
    }

    #endregion

    #region 卡片Active数据

    public class CardInfo
    {
        public int CardIndex;
        public int Cardbonus;
        public int CardDiam;
        public int Cardduration;
    }

    //获取玩家卡片
    public void F_GetCard(int Action = 3, int Card = 1001)
    {
        NetManager.RequestCallbackStringTable mCallback = CardInfo_CallBackFirst;
        Hashtable tempHashtable = new Hashtable();
        // Action 3 sends an empty table instead of null, so "getCard" always gets a parameter
        // object.
        if (Action != 3)
        {
            tempHashtable.Add("action", Action.ToString());
            tempHashtable.Add("card", Card.ToString());
        }
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCard", tempHashtable, mCallback, false);
    }

    public void CardInfo_CallBackFirst(string xml)
    {
        bool IfGetCard = false;
        m_xmlDoc.LoadXml(xml);

        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/player");
        if (xmlNode != null)
        {
            int tempDiam = int.Parse(xmlNode.Attributes["diam"].Value);
            if (tempDiam != m_NowDaim)
            {
                F_SetPlayerDiam(tempDiam);
            }

            // A positive bonus marks that a card reward was just granted. It is passed on as the
            // collect flag below.
            long tempGold = long.Parse(xmlNode.Attributes["bonus"].Value);
            if (tempGold > 0)
            {
                IfGetCard = true;
            }

            long GetGold = long.Parse(xmlNode.Attributes["gold"].Value);
            // When the server total differs, the bonus is added to the cached coins rather than
            // the total being copied. Cached 10,000 plus bonus 2,000 matches a total of 12,000,
            // and the coin animation event is given the bonus.
            if (GetGold != m_NowPoint)
            {
                F_ChangePlayerPointOnly(tempGold);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, tempGold.ToString(), "true");
            }
        }

        xmlNode = m_xmlDoc.SelectSingleNode("root/cards");
        if (xmlNode != null)
        {
            // The call passes true as the get flag and the bonus result as the collect flag. A
            // card reply therefore sends "1" after a reward and "2" otherwise.
            CardInfo_CallBack(xmlNode.OuterXml, true, IfGetCard);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt, "0", null);
        }
    }

    public void CardInfo_CallBack(string xml, bool IfGetCard = false, bool IfCollect = false)
    {
        Debug.Log("收到Card返回值：" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("cards/info");
        if (xmlNode != null)
        {
            m_BuyCardId = int.Parse(xmlNode.Attributes["card"].Value);
            m_BuyCardDuration = int.Parse(xmlNode.Attributes["duration"].Value);
            // Collect "0" means the card can be collected now, and any other value means it
            // cannot.
            m_IfCanCollectCard = xmlNode.Attributes["collect"].Value == "0" ? true : false;

        }
        else
        {
            m_IfCanCollectCard = false;
        }

        XmlNodeList nodeList = m_xmlDoc.SelectNodes("cards/card");
        if (nodeList != null)
        {
            // The card tables are replaced only when at least one card arrives. A card id that
            // repeats makes Dictionary.Add throw.
            if (nodeList.Count > 0)
            {
                m_CardDic.Clear();
                m_CardIndexList.Clear();
            }

            for (int i = 0; i < nodeList.Count; i++)
            {
                CardInfo Info = new CardInfo();
                Info.CardIndex = int.Parse(nodeList[i].Attributes["id"].Value);
                Info.Cardbonus = int.Parse(nodeList[i].Attributes["bonus"].Value);
                Info.CardDiam = int.Parse(nodeList[i].Attributes["diam"].Value);
                Info.Cardduration = int.Parse(nodeList[i].Attributes["duration"].Value);

                m_CardIndexList.Add(Info.CardIndex);
                m_CardDic.Add(Info.CardIndex, Info);
            }
        }

        // Callers that keep the default false flags get no event, so only CardInfo_CallBackFirst
        // reports results.
        if (IfGetCard)
        {
            if (IfCollect)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt, "1", null);
            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt, "2", null);
            }
        }
    }

    #endregion

    #region 任务道具使用后台
    //任务道具使用后台
    public void F_GetPropPurchase(int PropPurchase)
    {
        NetManager.RequestCallbackStringTable mCallback = PropPurchaseInfo_CallBack;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("prop", PropPurchase.ToString());
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPropPurchase", tempHashtable, mCallback, false);
    }

    private void PropPurchaseInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
        if (xmlNode != null)
        {
            // The effect code starts at 1 when the coin total changed. Props then override it: the
            // last listed prop sets 2 for id 1001 or 3 otherwise, and more than one prop sets 4.
            // Code 0 means nothing to show.
            int sendEffect = 0;
            long GetCoins = long.Parse(xmlNode.Attributes["plg"].Value);
            if (GetCoins != m_NowPoint)
            {
                sendEffect = 1;
            }

            if (xmlNode.Attributes["diam"] != null && xmlNode.Attributes["diam"].Value != string.Empty)
            {
                int GetDiam = int.Parse(xmlNode.Attributes["diam"].Value);
                if (GetDiam != m_NowDaim)
                {
                    // Diamonds from the reply replace the cached count directly, with the usual
                    // PlayerInfoChange.
                    F_SetPlayerDiam(GetDiam);
                }
            }

            if (xmlNode.Attributes["prop"] != null && xmlNode.Attributes["prop"].Value != string.Empty)
            {
                string[] tempStr = xmlNode.Attributes["prop"].Value.Split(',');
                foreach (string tempPropInfo in tempStr)
                {
                    string[] tempPropInfo2 = tempPropInfo.Split('*');
                    F_SetmPropNum(int.Parse(tempPropInfo2[0]), int.Parse(tempPropInfo2[1]));
                    if (int.Parse(tempPropInfo2[0]) == 1001)
                    {
                        sendEffect = 2;
                    }
                    else
                    {
                        sendEffect = 3;
                    }
                }

                if (tempStr.Length > 1)
                {
                    //不要任何特效
                    sendEffect = 4;
                }
            }

            if (sendEffect == 1)
            {
                // Code 1 adds only the difference and raises the coin animation event.
                // F_ChangePlayerPointOnly ignores a result of zero or less, so a total of 0 is not
                // applied.
                long changeCoins = GetCoins - m_NowPoint;
                F_ChangePlayerPointOnly(changeCoins);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, changeCoins.ToString(), "true");
            }
            else if (sendEffect == 2)
            {
                // With prop changes, coins are replaced outright. plg 1500 and props "1001*3" give
                // code 2: coins set to 1500 and effect "5".
                F_SetPlayerPoint(GetCoins);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, 5.ToString(), null);
            }
            else if (sendEffect == 3)
            {
                F_SetPlayerPoint(GetCoins);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, 4.ToString(), null);
            }
            else if (sendEffect == 4)
            {
                F_SetPlayerPoint(GetCoins);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, 0.ToString(), null);
            }
        }
    }
    #endregion

    #region 获取G+包信息

    //获取G+包信息
    public void F_GetGoogleBag(string PackId)
    {
        NetManager.RequestCallbackStringTable mCallback = GoogleBag_CallBack;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("downloadId", PackId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPromotionBag", tempHashtable, mCallback, false);
    }

    private void GoogleBag_CallBack(string xml)
    {
    }
    #endregion

    #region 获取G+金币

    //获取G+金币
    public void F_GetGoogleCoins(string PackId)
    {
        NetManager.RequestCallbackStringTable mCallback = GoogleCoins_CallBack;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("downloadId", PackId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPromotionBonus", tempHashtable, mCallback, false);
    }

    private void GoogleCoins_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
        if (xmlNode != null)
        {
            // The "bonus" text goes to a GoogleAd alert as its message. Nothing is added to the
            // cached coins here.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoogleAd, xmlNode.Attributes["bonus"].Value, null, string.Empty, false);
        }
    }
    #endregion

    #region 获取777配置信息

    //离开时广告概率
    public int M_LeaveADRate = 0;

    //是否显示广告
    private bool m_IFAd = false;

    //广告类型
    private string m_AdType = string.Empty;

    //广告金币
    private string m_AdCoins = string.Empty;

    //提示标题
    private string m_tipsTitle = string.Empty;

    //广告渠道
    private List<string> m_advertiser = new List<string>();

    //提示内容
    private string m_tipsContent = string.Empty;

    //返现文本
    private string m_ifRebate = string.Empty;

    //插屏广告
    public string[] interstitialArr;

    //游戏前广告
    public string beforegameAd = "false";

    public bool HasFirstNoOffersYesAD;

    /// <summary>
    /// Describes one promoted game. Video777_CallBack fills it from the first moregames entry and
    /// resets m_If777 on every call.
    /// </summary>
    public class Video777
    {
        public bool m_If777 = false;
        public string m_Url777 = string.Empty;
        public string m_Id777 = string.Empty;
        public string m_777Coins = string.Empty;
        public string m_777Img = string.Empty;
    }

    private Video777 m_Video777 = new Video777();

    public Video777 V_Video777
    {
        get { return m_Video777; }
    }

    //获取777包信息
    public void F_GetVideo777Bag(string PackId)
    {
        NetManager.RequestCallbackStringTable mCallback = Video777Bag_CallBack;
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("downloadId", PackId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getDownloadBonus", tempHashtable, mCallback, false);
    }

    private void Video777Bag_CallBack(string xml)
    {
    }

    //获取777链接信息
    public void F_GetVideo777Info()
    {
        Hashtable tempHashtable = new Hashtable();
        // Sends random=1 and the game version. The reply sets ad switches, interstitial ids and
        // the promoted game.
        tempHashtable.Add("random", "1");
        tempHashtable.Add("v", m_ControlMgr.m_PhoneHelper.V_GameVer);
        NetManager.RequestCallbackStringTable mCallback = Video777_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAds", tempHashtable, mCallback, false);
    }

    public void Video777_CallBack(string xml)
    {
        string tempPackageName = string.Empty;
        // The promotion flag is cleared first, so a reply without moregames leaves it false. The
        // URL, id, coins and image keep their previous values.
        m_Video777.m_If777 = false;
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/sceneChangeAd");
        if (xmlNode != null)
        {
            if (xmlNode.Attributes["advertiser"] != null)
            {
                m_advertiser.Clear();
                // The advertiser format is "name_key". The ad SDK starts only once: "vungle" calls
                // InitVungle with the second part, "unity" does nothing here, and IFInitAd is set
                // either way.
                string[] tempString = xmlNode.Attributes["advertiser"].Value.Split('_');
                for (int i = 0; i < tempString.Length; i++)
                {
                    m_advertiser.Add(tempString[i]);
                }
                if (!m_ControlMgr.m_PhoneHelper.IFInitAd)
                {
                    if (m_advertiser[0] == "unity")
                    {

                    }
                    else if (m_advertiser[0] == "vungle")
                    {
                        m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
                    }

                    m_ControlMgr.m_PhoneHelper.IFInitAd = true;
                }
            }

            // A missing rate means no ad on leaving.
            if (xmlNode.Attributes["rate"] != null)
            {
                M_LeaveADRate = int.Parse(xmlNode.Attributes["rate"].Value);
            }
            else
            {
                M_LeaveADRate = 0;
            }
        }


        xmlNode = m_xmlDoc.SelectSingleNode("root/video");
        if (xmlNode != null)
        {
            if (xmlNode.Attributes["interstitial"] != null)
            {
                // Interstitial ids are '_' separated. A missing attribute sets the array to null,
                // so readers must check it.
                interstitialArr = xmlNode.Attributes["interstitial"].Value.Split('_');
            }
            else
            {
                interstitialArr = null;
            }

            if (xmlNode.Attributes["beforegame"] != null)
            {
                // beforegame is written through the manager's m_LvDB, and PhoneHelper gets each
                // per-screen ad switch as text. Every one of these falls back to the text "false"
                // when absent.
                m_ControlMgr.m_DBMgr.m_LvDB.beforegameAd = xmlNode.Attributes["beforegame"].Value;
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_LvDB.beforegameAd = "false";
            }

            if (xmlNode.Attributes["rebate"] != null)
            {
                //返现文本
                m_ifRebate = xmlNode.Attributes["rebate"].Value;

            }
            else
            {
                m_ifRebate = string.Empty;
            }

            if (xmlNode.Attributes["isAd"] != null)
            {
                m_IFAd = xmlNode.Attributes["isAd"].Value == "1" ? true : false;
            }
            else
            {
                m_IFAd = false;
            }

            if (xmlNode.Attributes["game"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADgame = xmlNode.Attributes["game"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADgame = "false";
            }
            if (xmlNode.Attributes["mall"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADMall = xmlNode.Attributes["mall"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADMall = "false";
            }
            if (xmlNode.Attributes["mail"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADMail = xmlNode.Attributes["mail"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADMail = "false";
            }
            if (xmlNode.Attributes["lvlup"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADlvlup = xmlNode.Attributes["lvlup"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADlvlup = "false";
            }
            if (xmlNode.Attributes["lobby"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADLobby = xmlNode.Attributes["lobby"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADLobby = "false";
            }

            if (xmlNode.Attributes["backlobby"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADBackLobby = xmlNode.Attributes["backlobby"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADBackLobby = "false";
            }

            if (xmlNode.Attributes["loadinglobby"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADLoadingLobby = xmlNode.Attributes["loadinglobby"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADLoadingLobby = "false";
            }

            if (xmlNode.Attributes["closebuy"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADCloseBuy = xmlNode.Attributes["closebuy"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADCloseBuy = "false";
            }

            if (xmlNode.Attributes["exit"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADExit = xmlNode.Attributes["exit"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADExit = "false";
            }

            if (xmlNode.Attributes["collect"] != null)
            {
                m_ControlMgr.m_PhoneHelper.IsADCollect = xmlNode.Attributes["collect"].Value;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.IsADCollect = "false";
            }

            if (xmlNode.Attributes["type"] != null)
            {
                m_AdType = xmlNode.Attributes["type"].Value;

            }
            else
            {
                m_AdType = string.Empty;
            }

            // Unlike its neighbours, the ad bonus keeps its previous value when absent.
            if (xmlNode.Attributes["bonus"] != null)
            {
                m_AdCoins = xmlNode.Attributes["bonus"].Value;
            }

            if (xmlNode.Attributes["tipsTitle"] != null)
            {
                m_tipsTitle = xmlNode.Attributes["tipsTitle"].Value;

            }
            else
            {
                m_tipsTitle = string.Empty;
            }

            // The video node's advertiser list replaces the one from sceneChangeAd. It can start
            // the SDK only if sceneChangeAd did not already set IFInitAd.
            if (xmlNode.Attributes["advertiser"] != null)
            {
                m_advertiser.Clear();
                string[] tempString = xmlNode.Attributes["advertiser"].Value.Split('_');
                for (int i = 0; i < tempString.Length; i++)
                {
                    m_advertiser.Add(tempString[i]);
                }

                if (!m_ControlMgr.m_PhoneHelper.IFInitAd)
                {
                    if (m_advertiser[0] == "unity")
                    {

                    }
                    else if (m_advertiser[0] == "vungle")
                    {
                        m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
                    }

                    m_ControlMgr.m_PhoneHelper.IFInitAd = true;
                }
            }

            if (xmlNode.Attributes["tipsContent"] != null)
            {
                m_tipsContent = xmlNode.Attributes["tipsContent"].Value;

            }
            else
            {
                m_tipsContent = string.Empty;
            }
        }

        XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/moregames/game");
        if (xmlNodeList.Count > 0 && xmlNodeList != null)
        {
            // The loop stops after the first game, so later entries are ignored.
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                tempPackageName = xmlNodeList[i].Attributes["packageName"].Value;
                m_Video777.m_If777 = true;
                m_Video777.m_Url777 = xmlNodeList[i].Attributes["downloadUrl"].Value;
                m_Video777.m_Id777 = xmlNodeList[i].Attributes["downloadId"].Value;
                m_Video777.m_777Coins = xmlNodeList[i].Attributes["bonus"].Value;
                if (xmlNodeList[i].Attributes["imUrl"] != null)
                {
                    m_Video777.m_777Img = xmlNodeList[i].Attributes["imUrl"].Value;
                }

                break;
            }
        }
        // ReceiveVideo777 is sent on every call, whatever the reply held.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReceiveVideo777, null, null);
    }

    #endregion

    #region 数据类型

    //玩家工资信息
    public class PlayerPay
    {
        /// <summary>
        /// Parsed from claimtime and, for a positive claim, passed to the local notification
        /// scheduler.
        /// </summary>
        public int m_coolPayTime;
        public int m_PassTime;
        public int m_PayInterval;
        public int m_PayNum;
        public float m_PartPay;
        /// <summary>
        /// Parsed from bonus. UserCollect_CallBack22 zeroes it after reporting.
        /// </summary>
        public long m_GetPay;
        /// <summary>
        /// True only for stu 1. Together with a claim of zero or less it triggers the failed-claim
        /// alert.
        /// </summary>
        public bool m_stu;
        public float m_Progress;
        public bool IfAd;
        /// <summary>
        /// Parsed from rate, or 0 when absent.
        /// </summary>
        public int IfBet;
    }

    //每日签到单日数据
    public class DayBonusData
    {
        public int ThisMonth;
        public int DayLab;
        public int DayBonusType;
        public int BonusValue;
        public int DayVipType;
        public int VipValue;
        public int DayDiam;
        public int DayPropValue;
        public int DayPropValue2;
        public int VipDayDiam;
        public int VipDayPropValue;
        public int VipDayPropValue2;
        public bool IfYes;
        public bool IfCollectYes;
        public bool IfVipYes;
        public int BagItemType;
        public int VipBagItemType;
        /// <summary>
        /// These defaults match the prop ids that the level-gift parsers map to Wild (1001) and
        /// Double (1002).
        /// </summary>
        public int DayPropType = 1001;
        public int DayPropType2 = 1002;
        public int VipDayPropType = 1001;
        public int VipDayPropType2 = 1002;
        public List<int> BagItemList = new List<int>();
        public List<string> BagItemListValue = new List<string>();
        public List<int> VipBagItemList = new List<int>();
        public List<string> VipBagItemListValue = new List<string>();
    }

    //每日签到数据
    public class DayBonusPay
    {
        /// <summary>
        /// Set from "day" when the salary reply has it, otherwise kept.
        /// </summary>
        public int day;
        /// <summary>
        /// Filled from bonus by the claim callbacks and from gold by UserCollect_CallBack2. A
        /// positive value allows the "ract" follow-up.
        /// </summary>
        public long Bonus;
        /// <summary>
        /// The salary and daily-wheel callbacks store 1 in place of 0 or a missing value.
        /// </summary>
        public float VipBonus;
        public long gold;
        public bool sign;
        public int DayBonusYear;
        public int DayBonusMonth;
        public int DayBonusDay;
        public bool DayBonusVipsign;
        public int DayBonusVip;
        public bool DayBonusRightsign;
        public int DayBonusRightday;
        public int DayBonusRightdays;
        public int DayBonusRightBonusType;
        public int DayBonusRightBonus;
        public bool DayBonussign;
        public int DayBonusSignDay;
        public int DayBonusSignProgress;
        public int DayBonusSignAll;
        public int DayBonusSignData1;
        public int DayBonusSignBet1;
        public int DayBonusSignData2;
        public int DayBonusSignBet2;
        public int DayBonusSignData3;
        public int DayBonusSignBet3;
        public int NextDayTime;
        public string Title = string.Empty;
        /// <summary>
        /// Refilled from the comma-separated megagold text, kept as strings.
        /// </summary>
        public List<string> dayBonus = new List<string>();
        public long differTicks = 18000000000L;
        public List<LevelDB.DayBonusData> DayBonusData = new List<LevelDB.DayBonusData>();
        /// <summary>
        /// Refilled from extragold. Its presence changes the CollectOk result code.
        /// </summary>
        public List<string> dayBonus2 = new List<string>();
        /// <summary>
        /// Pid2, Price2 and Rate2 come from the three '_' parts of extraprice.
        /// </summary>
        public string Pid2 = string.Empty;
        public string Price2 = string.Empty;
        public string Rate2 = string.Empty;
    }

    //等级提升记录
    public class LevelUpLog
    {
        public int MyLevel;
        public int LeftLevel;
        public string LeftName;
        public int RightLevel;
        public string RightName;
        /// <summary>
        /// Reads "0" until the first level-up fills it with formatted text such as "3M".
        /// </summary>
        public string NextLevelExp = "0";
        public string NextLevelBonus = "0";
        public string NextLevelBet = "0";
    }

    //小猪信息
    public class PigInfo
    {
        public string PigPrice;
        public string PigCoins;
        /// <summary>
        /// Filled from the last piggy node. PigRate holds the "multiply" text.
        /// </summary>
        public string PigPid = string.Empty;
        public string PigRate = "0";
    }

    //等级礼物信息
    public class LevelBonusInfo
    {
        public int Title;
        public int Diam;
        public int Wild;
        public int Double;
        public long Coin;
        /// <summary>
        /// After a gift parse this equals BagItemList.Count, since both grow together for each
        /// non-zero item.
        /// </summary>
        public int BagItemType;
        public List<int> BagItemList = new List<int>();
        public List<string> BagItemListValue = new List<string>();
    }

    #endregion
}
