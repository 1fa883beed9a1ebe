/*
 * Keeps the client's catalogue of slot levels, plus its jackpot and tournament notices, all filled
 * from server XML. SlotsInfo_CallBack parses each level into a MissionInfo and files it into one
 * of five per-category SortedDictionaries keyed by display index. It then lays out lobby icon
 * positions for categories 0 to 3 and copies the category named by V_NeedMissionType into
 * m_MissionDic, which the lookup and unlock methods read. Levels with an IndiaAllJackPot payload
 * are registered in m_MissionPool under their pool id, so later JackPot_CallBack answers can write
 * fresh pool values into those levels. Notice answers feed FIFO id queues that callers drain, and
 * every callback reloads one shared XmlDocument.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The DataBase lifecycle overrides here have empty bodies, so the state changes only through the
/// setters, the helper methods and the server callbacks below.
/// </summary>
public class MissionDB : DataBase
{

    #region 变量
    /// <summary>
    /// 和活动窗口相关的数据
    /// </summary>
    public class ActivityWindowInfo
    {
        /// <summary>
        /// Lobby position of an activity window slot. The category-0 layout pass sets X to its
        /// running column x, and Y is set to 0 there in every case.
        /// </summary>
        public float IconPosX;
        public float IconPosY;
        public string IconType = "1";
    }

    /// <summary>
    /// 需要记录的关卡信息
    /// </summary>
    public class MissionInfo
    {



        /// <summary>
        /// Set to the 'it' attribute plus one, so a server value of 0 gives 1. It is forced to 4
        /// when PhoneHelper.ScenceType is "2", and stays 1 when 'it' is absent. The layout treats 1
        /// as half a column (paired top and bottom), 2 and 4 as one column, and any other value as
        /// two columns. The value also becomes the "_n" suffix in IconUrl.
        /// </summary>
        public int IconType = 1;            //合成关卡的图标排列方式 1间距对应 2上下对应 3单个对应
        /// <summary>
        /// Raw 'jt' attribute, set to null when the attribute is absent.
        /// </summary>
        public string jt;

        public float IconPosX;              //该关卡的x坐标
        public float IconPosY;              //该关卡的y坐标
        public string name = string.Empty;  //关卡名称
        public int Id;                      //关卡Id（唯一标志）
        /// <summary>
        /// Used as the key of this level in its category dictionary and in m_MissionDic. A second
        /// level with the same Index in one category is logged and discarded, so the first one
        /// received is kept.
        /// </summary>
        public int Index;                   //关卡目录
        public string icon;                 //关卡创建时使用的图片资源
        /// <summary>
        /// Filled from 'ice': each '_'-separated group becomes key 0, 1, 2 and so on, holding its
        /// comma list of ints. For example "1,2__3" gives {0:[1,2], 1:[], 2:[3]}, because an empty
        /// group keeps its key with an empty list.
        /// </summary>
        public Dictionary<int, List<int>> IconOut = new Dictionary<int, List<int>>();   //什么时候播放什么动画
        public List<int> IconOutSpin = new List<int>();                                 //滚动时 何时播放什么动画
        public List<int> IconOutFreeSpin = new List<int>();                             //FreeSpin时 何时播放什么动画
        public long RewardPool;             //控制奖池
        public int OpenRule;                //开启机制， 0默认 1reSpin一直开启直到freeSpin
        /// <summary>
        /// Comes from the required 'd' attribute. A level element without it makes long.Parse fail
        /// and stops the whole callback.
        /// </summary>
        public long LastUseBet;             //该关卡上次使用的下注额度
        public long LastUseBet2;             //该关卡上次使用的下注额度
        public long ConstUseBet;            //永远不变的下注额度
        /// <summary>
        /// Only askType 0 takes part in CheckIsMissionIsOpen and F_GetMissionDownload, which
        /// compare askValue with the level number passed in.
        /// </summary>
        public int askType;                 //开启要求类型，0等级，1其他关卡奖池值
        public int askValue;                //开启条件对应的值
        /// <summary>
        /// Parsed as 'io' == 0, so true means locked. 'is_c' placeholder levels skip that parse and
        /// keep the default true.
        /// </summary>
        public bool islcok = true;          //是否开启
        public int isNew;                   //是否是新关卡
        public bool NewGame;                //是新游戏
        public bool isRace;                 //是否是竞赛关卡
        /// <summary>
        /// CloseTime, AllTime, RaceType, RacePool and popleNum are read only when isRace is true.
        /// Their five attributes are then required.
        /// </summary>
        public int CloseTime;               //竞赛关卡的剩余时间
        public int AllTime;                  //竞赛关卡的总时间
        public int RaceType;                //竝赛类型  0每日竞赛 1赛季竞赛
        public string RacePool = string.Empty; //竝赛关卡的奖池列表
        public int popleNum = 0;            //竞赛关卡排行列表中当前的人数
        /// <summary>
        /// Set only when an 'sf' attribute is present. When true, btc is stored as empty.
        /// </summary>
        public bool IfFreeSel = false;      //是否是选择freeSpin
        /// <summary>
        /// The three lists are filled in step from 'sf' triples of the form index_bonus_num. With
        /// exactly four triples, the index and bonus lists get a fifth entry (5 and 0) but the num
        /// list does not. An SMFreeSpin payload appends to the num list alone, so the three lists
        /// can differ in length.
        /// </summary>
        public List<int> m_SellectFreeSpinIndexOne = new List<int>();           //FreeSpin选择关卡一时关卡的Id
        public List<long> m_SellectFreeSpinBonusOne = new List<long>();         //FreeSpin选择关卡一时的Bonus
        public List<int> m_SellectFreeSpinNumOne = new List<int>();             //选择关卡一时是几个FreeSpin 谁知道这么搞
        /// <summary>
        /// Comes from the required 'f' attribute. F_ChangeMissionFreeSpin adds or subtracts with no
        /// bounds, so the value can go below zero. A nonzero value at parse time makes btc empty.
        /// </summary>
        public int FreeTime;                //剩余FreeSpin次数
        public int FreeAll;                 //总FreeSpin次数
        public long FreeBonusAll;           //FreeSpin总获得BOnus
        public int MiniGame;                //是否包含小游戏
        /// <summary>
        /// Overwritten by casting the 'gt' integer. The cast accepts any int, including ones with
        /// no named EM_MiniGameType member.
        /// </summary>
        public EM_MiniGameType GameType = EM_MiniGameType.Selectlimit;        //小游戏类型
        /// <summary>
        /// Comma split of the 'st' attribute. It stays an empty list when 'st' is absent.
        /// </summary>
        public List<string> SlotsType = new List<string>();                   //关卡机制
        /// <summary>
        /// Built as the base element's 'rs' prefix followed by the level's 'res' value. It stays
        /// empty when 'res' is absent.
        /// </summary>
        public string DownUrl = string.Empty;           //关卡下载地址
        /// <summary>
        /// Built from the base element's 'is' prefix and the level's 'si' file name, with ".png"
        /// replaced by "_&lt;IconType&gt;.png".
        /// </summary>
        public string IconUrl = string.Empty;           //关卡图标地址
        public string IconAniUrl = string.Empty;        //关卡图标动画地址
        /// <summary>
        /// Comes from the level's own 'rs' attribute, which is a byte count. The base element's
        /// 'rs' is a URL prefix instead.
        /// </summary>
        public long FileSize;               //关卡文件大小
        public float NeedVer;               //关卡需要的版本号
        public bool IsQuickRoll;            //是否启用子弹时间
        public bool IsMovieBack;            //是否启用背景电影设置
        public bool IsMovieFont;            //是否启用前景电影设置
        public bool IsUseMiniGame;           //BigAnim(已取代IsMovieFont)
        /// <summary>
        /// Filled from the fourth 'sh' field as '_'-separated trigger numbers. It stays empty when
        /// that field is "0".
        /// </summary>
        public List<EM_PlayMovieTrigger> requireMovie = new List<EM_PlayMovieTrigger>(); //这些点会播电影
        public int IconNowNum;                      //进度条收集图标当前触及的图标数量
        public int IconFullNum;                     //进度条收集图标的总数
        public float IconBonus;                     //进度条收集进度满后的奖励金额（倍数）
        /// <summary>
        /// Set to null, not emptied, when 'ib' is absent or empty, so readers must check for null.
        /// Otherwise it holds bet-to-count pairs from bet_count entries. A repeated bet key makes
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<float, int> IconBet = new Dictionary<float, int>();           //满奖励不变下注额度
        public bool CollectMiniGame;                //收集是否触发了小游戏 当前这么用
        public int AllJackPotID;                    //总JackPot池的ID编号
        /// <summary>
        /// Derived from the count of IndiaAllJackPot values: more than three gives 1, exactly one
        /// gives 2, and two or three give 0. It stays -1 for levels without that payload.
        /// </summary>
        public int AllJackPotPanelType = -1;        //总Jackpot面板类型 0下注变化两个值的埋 1下注变化4个值的埋 2单个值的面板
        public long AllJackPotBonus;                //总JackPot池要奖励的奖励值
        /// <summary>
        /// Not assigned by SlotsInfo_CallBack.
        /// </summary>
        public int AllJackPotType;

        /// <summary>
        /// Its length, set by the IndiaAllJackPot payload, bounds what JackPot_CallBack may write.
        /// Value j of a pool answer overwrites position j in place, so an answer with more values
        /// than this list throws.
        /// </summary>
        public List<long> AllJackPot = new List<long>();           //jackpot池数据
        public List<float> AllJackPotBet = new List<float>();      //jackpot池下注额
        public List<int> AllJackPotDia = new List<int>();               //最后一个jackpot池数据

        /// <summary>
        /// OneJackPotGo and OneJackPotAll come from the first two '_' fields of a OneJackPot or
        /// OneJackPot2 payload.
        /// </summary>
        public int OneJackPotGo;                    //当前第几个jackPot
        public int OneJackPotAll;                   //总共几个最后一个触发相当于总进度满
        public long OneJackPotMinor;                //当前rjackPot数量
        public long OneJackPotMajor;                //当前rjackPot数量
        public long OneJackPotMega;                 //当前rjackPot数量

        /// <summary>
        /// Receives the raw CollectSprite payload. It stays "0" when that entry is absent or empty.
        /// </summary>
        public string CollectSprite9 = "0";         //mega9的收集情况 fb - false 010
        /// <summary>
        /// Receives the raw CollectIconChIcon payload. It stays "0" when that entry is absent or
        /// empty.
        /// </summary>
        public string CollectSprite12 = "0";        //mega12的收集情况 fb - false 010

        public int CollectSprite;                   //收集图标收集数量

        /// <summary>
        /// Set only by a Respin payload: true when the payload is non-empty, false when it is
        /// empty. When true, btc is stored as empty.
        /// </summary>
        public bool IfRespin;                       //当前是否从respin中开始游戏 
        /// <summary>
        /// Set to -1 by an empty Respin payload, otherwise to the first '_' field.
        /// </summary>
        public int RespinNum;                       //respin第几次
        public int RespinAll;                       //respin总共多少次
        /// <summary>
        /// Built from the third Respin field, "key-a,b|key-c". For example, "0-1,2|4-5" gives
        /// {0:[1,2], 4:[5]}.
        /// </summary>
        public Dictionary<int, List<int>> RespinAnim = new Dictionary<int, List<int>>();         //respin动画信息

        public string JackPot = string.Empty;       //Jackpot类型图标数量 1mega 2grand 3major 4minor 5bell 
        public string Dragons = string.Empty;       //最后一个转盘数量  5mini 6minor 7major 8grand 9bell

        /// <summary>
        /// Comes from 'mb' parsed as a float, and is 0 when 'mb' is absent.
        /// </summary>
        public float MinBet;                        //最小下注额度

        /// <summary>
        /// Read only for is_c levels, whose 'ci' attribute is then required.
        /// </summary>
        public string ComeIcon = string.Empty;      //对应close_xx.png的xx自己再拼
        /// <summary>
        /// When is_c is 1, parsing stops after name, Index, IconType, jt and AdminTest. The level
        /// is filed as a placeholder with every other field at its default.
        /// </summary>
        public bool IsCome;                         //是否是closecome
        public int HighRoller;                      //是否可用highroller

        /// <summary>
        /// Filled from the comma list in 'bj'. An empty 'bj' leaves the list empty.
        /// </summary>
        public List<long> JackpotBet = new List<long>();            //关卡支持的下注额度



        /// <summary>
        /// Holds the raw 'btc' value only when the level is idle at parse time. Idle means no
        /// SaveRespinBet entries, no free-spin select, FreeTime 0, MiniGame 0 and no respin flag
        /// set. Otherwise it is empty.
        /// </summary>
        public string btc = string.Empty;           //当前关卡支持的下注总足迹
        /// <summary>
        /// Raw 'bets' attribute. It keeps its empty default when 'bets' is absent.
        /// </summary>
        public string NewBet = string.Empty;        //当前关卡支持的下注额度
        #endregion

        #region 关卡机制



        public string[] SurfCashTurntableAll;                                                           //surfcash 时的转盘每次的倍数
        public List<string> MoveLongWild = new List<string>();                                          //surfcash 时的long wild 飞往的位置

        public string[] RhinoThunderData;                                                               //犀牛闪电神的信息

        public string[] RagingBuffaloDataFreeSpin;                                                      //凶猛水牛的FreeSpin信息
        public string[] RagingBuffaloData;                                                              //凶猛水牛的普通信息

        public string[] DiamondMiniGameAll;                                                             //蒙塔纳钻石小游戏的信息  

        public string ComJackpotIndex = "-1";                                                           //comman运载jackpot时当前所在的索引
        public long ComJackpotBonus;                                                                    //comman运载jackpot成功后应该获得的jackpot

        /// <summary>
        /// Third '_' field of a WinLockRespin payload.
        /// </summary>
        public int WinRespinLockLv;                                                                     //winlock的respin时候接下来是第几个转轴发生变化
        /// <summary>
        /// Replaced only when the fourth WinLockRespin field splits into more than one comma part.
        /// A single position leaves this list and the respin flags untouched.
        /// </summary>
        public List<string> WinRespinLockPos = new List<string>();                                      //winlock的respin时候所有会发生变化的位置
        /// <summary>
        /// Shared by most 'pl' jackpot payloads. Each payload writes the first comma group of its
        /// '_'-split text into these fields, in its own order, and the next group into the matching
        /// *Base fields. An entry later in 'pl' overwrites one earlier.
        /// </summary>
        public long OnceMini;                                                                           //winlock的respin单个jakcpot的数值
        public long OnceMinor;                                                                          //winlock的respin单个jakcpot的数值
        public long OnceGrand;                                                                          //winlock的respin单个jakcpot的数值
        public long OnceMajor;                                                                          //winlock的respin单个jakcpot的数值
        public long OnceMega;                                                                           //winlock的respin单个jakcpot的数值

        /// <summary>
        /// Cleared, together with OnceRewardNum, only by an empty OnceJackPot payload.
        /// OnceCollectNum is not assigned by the parser.
        /// </summary>
        public string[] OnceCollectPos;
        public int OnceCollectNum;
        public long OnceRewardNum;

        public List<string> WolfWild = new List<string>();                                              //FredsMis 中wolfwild套6的位置
        public string FredsMisJackpotIndex = "-1";                                                      //FredsMis 对于jackpot的索引－1 无 0grand 1major 2minor
        public long FredsMisJackpotBonus;                                                               //FredsMis jackpot的数值
        public string[] FredsMisWalkerInfo;                                                             //FredsMis walker的信息
        public string[] FredsMisWalkerGreen;                                                            //FredsMis 翻完牌后walker变多

        /// <summary>
        /// Second '_' group of the jackpot payloads, kept in the same slot order as the current
        /// values above.
        /// </summary>
        public long OnceMiniBase;                                                                       //winlock的respin单个jakcpot的下注基础数值
        public long OnceMinorBase;                                                                      //winlock的respin单个jakcpot的下注基础数值
        public long OnceGrandBase;                                                                      //winlock的respin单个jakcpot的下注基础数值
        public long OnceMajorBase;                                                                      //winlock的respin单个jakcpot的下注基础数值
        public long OnceMegaBase;                                                                       //winlock的respin单个jakcpot的下注基础数值

        /// <summary>
        /// Set to 1 by WinLockRespin and by MedusaRespin "true". ReSpinNew and ReSpinNew2 set it to
        /// their parsed current count.
        /// </summary>
        public int RespinSpinNumNow;                                                                    //respin当前第几次respinTime从0开始
        /// <summary>
        /// Total respin count from ReSpinNew (third field) or ReSpinNew2 (fourth field). It is set
        /// to 0 when that field is missing or the payload is empty.
        /// </summary>
        public int RespinSpinNumAll;                                                                    //respin一共几条线
        public string[] RespinNewInfo;                                                                  //respin记录信息 普通信息－第一次开winlock后，的动画\播放动画后变更位置\一次击中的winlock数量相应的faultTime\已经获取的jakcpot 高级信息 已waidong次数
        public int counterNum;                                                                          //counterRespin已经waidong的次数
        /// <summary>
        /// True only when the parsed current respin count is greater than 0. When true, btc is
        /// stored as empty.
        /// </summary>
        public bool m_IfNewRespin;                                                                      //是否可以使用新respin机制的系统机
        public bool RespinBonusStart;                                                                   //当前bonus得到的数值是否已经超过了
        /// <summary>
        /// Only the parser's empty ReSpinNew and ReSpinNew2 branches touch this field, and they set
        /// it to 0.
        /// </summary>
        public long RespinBonus;                                                                        //respin记录了当前respin开始的时候的总赢分

        /// <summary>
        /// AllTopCollectNum, NowTopCollectNum and RewardTopCollectNum are the three '_' fields of a
        /// TopCollectMove payload, parsed as float, float and int. All three are 0 when the payload
        /// is empty.
        /// </summary>
        public float AllTopCollectNum;                                                                  //顶部收集的总进度
        public float NowTopCollectNum;                                                                  //顶部收集的当前进度
        public int RewardTopCollectNum;                                                                 //顶部收集的奖励

        public int UnicornMagicType = -1;                                                               //fredsmis的小游戏－1没有小游戏触发 0转1下 1大1小
        public string[] UnicornMagicMiniGame;                                                           //小游戏中的信息
        public string[] UnicornMagicFreeSpin;                                                           //获得的freeSpin转盘的转盘信息
        public string UnicornMagicFreeSpinNow;                                                          //当前freeSpin转盘的转盘信息

        public string[] AddMultWildPos;                                                                 //MultWild的倍数图标
        public string AddMultWildMult = "1";                                                            //MultWild的倍数使用
        public string[] AddMultWildOtherPos;                                                            //Wild图标上附盖的图标位置
        public string AddMultWildOtherMult = "1";                                                       //Wild盖到的图标 将1，10，等倍数转换成数值

        public string[] MinersTNTPos;                                                                   //AncientFortune-Miners变炸弹的信息
        /// <summary>
        /// Third '_' group of a MinersGoldTurntable payload, split on commas. It is null when the
        /// payload is empty.
        /// </summary>
        public string[] MinersBrokenPos;
        /// <summary>
        /// Kept as the raw fourth field of a MinersGoldTurntable payload, and reset to "0" when the
        /// payload is empty. MinersTurntableNum takes the fifth field in the same way.
        /// </summary>
        public string MinersBrokenNum = "0";
        public string MinersTurntableAllWin = "0";
        public List<string> MinersTurntablePos = new List<string>();
        public string MinersTurntableMult = "0";
        public string MinersTurntableNum = "0";

        public int CollectIconBonusPos;                                                                 //ramac1发生变化的index
        public string CollectIconBonusNow;                                                              //当前bonus进度
        /// <summary>
        /// Comma split of the second CollectIconJackPot field. CollectIconJackPot itself splits the
        /// first field on '|'. Both are null when the payload is empty.
        /// </summary>
        public string[] CollectIconBonus;                                                               //收集Mini,Minor,Major,Gran变化次数
        public string[] CollectIconJackPot;                                                             //触发时ram1图标确定结果

        /// <summary>
        /// Second '_' group of a GloriousPlay payload. The first group goes to JackPotFourAdd, so
        /// the add values come before the base values in the payload.
        /// </summary>
        public List<long> JackPotFourBase = new List<long>();                                           //4种jackpot 下注变化的数值
        public List<long> JackPotFourAdd = new List<long>();                                            //4种jackpot 每次进步的数值
        public string[] CollectThreeWildPos;                                                            //每次collect变化时上面wild的位置
        /// <summary>
        /// Has no initializer, so it is null until a CollectThreeChangeWild payload supplies the
        /// comma list after the count.
        /// </summary>
        public List<string> CollectThreeWildLock;                                                       //collect集满后wild的位置
        public int CollectThreeWildNum;                                                                 //一共变几次了

        public int JumpFreespinMult;

        /// <summary>
        /// First '_' group of a CollectWildTwo payload, or null when that payload is empty.
        /// </summary>
        public string[] CollectWildPos;                                                                 //collect超过3次后 变WW的位置 X10-X50
        public string[] CollectWildSurplusNum;                                                          //collect超过3次后 变WW的剩余次数
        /// <summary>
        /// Written by both CollectWildTwo and CollectWildSame, so the later 'pl' entry wins.
        /// Neither clears it on an empty payload.
        /// </summary>
        public string[] CollectWildBet;                                                                 //collect超过3次后 变WW的下注金额 防止到处刷
        public string[] CollectWildSameMultPos;                                                         //collect连续3次相同的情况下的倍数位置
        public int CollectWildSameMult = 1;                                                             //收集连续图标下实实在在变化的倍数的，不此mult无关

        public string[] MinersTurntableArr;                                                             //surfcash时第四个轮盘用的数据 0-broken  1-only gold  2-only grand 3-free gold 4-free grand 5-gold1 6-gold2 7-free gold1 8-free gold 2
        public string[] AllPoseidonMiniGame;                                                            //Poseidon中的数值 0－1倍次数 1－左数值 2－右数值
        public string[] MedusaGameAllBouns;                                                             //点击转盘中所有的bouns 0-后边打开的shell  1前边shell 2中间shell
        public string MedusaGameBouns;                                                                  //点击的50%莫名的shell转盘 
        public string[] MedusaGameClick;                                                                //#stage3 和stage4中的数据
        public string[] runRowEffArr;                                                                   //MedusaGameEnter中展示的移动关卡的效果 1是8 ,3是10,4是23,37,7是46 
        public List<string> runRowName = new List<string>();                                            //MedusaGameEnter中移动效果的次数
        public string[] ExpandingRowArr;                                                                //MedusaGameEnter中扩展关卡带来的位置信息
        public bool hasExpanding;                                                                       //MedusaGameEnter中可以扩展
        /// <summary>
        /// Set by WinLockRespin (when it has several lock positions) and by MedusaRespin. When true
        /// at parse time, btc is stored as empty.
        /// </summary>
        public bool HasMedusaRespin;                                                                    //MedusaGameEnter中可以respin
        public string[] MedusaRespinLockPos;                                                            //MedusaGameEnterRespin中lock 住的位置
        /// <summary>
        /// Parsed with uint.Parse from the third MedusaRespin field. It is 0 when lock data are
        /// absent.
        /// </summary>
        public uint MedusaRespinLockIcon;                                                               //MedusaGameEnterRespin中lock 住的图标

        /// <summary>
        /// Filled from the comma list of a SaveRespinBar payload. Any entry makes btc empty.
        /// </summary>
        public List<string> SaveRespinBet = new List<string>();                                         //saveRespin下注记录
        /// <summary>
        /// First '_' field of an SMFreeSpin payload. It is also appended to
        /// m_SellectFreeSpinNumOne.
        /// </summary>
        public int SmFreeSpinNum;                                                                       //SmFreeSpin个数
        public string WildChangeAnim = "1";                                                             //播放什么动画
        public string WildChangeIcon = "1";                                                             //变成什么图标
        public int SmFreeSpinMultL;                                                                     //FreeSpin倍数左边
        public int SmFreeSpinMultR;                                                                     //FreeSpin倍数右边

        /// <summary>
        /// Not filled by anything in this class. RespinLockPosList and StopIconLableDic keep their
        /// empty defaults here.
        /// </summary>
        public Dictionary<int, GameObject> RespinLockPosList = new Dictionary<int, GameObject>();       //mission控制器中控制respin时锁定的key是对应的位置 value是对应的物体 以后使用
        public Dictionary<int, string> StopIconLableDic = new Dictionary<int, string>();                //滚轴中出现图标的lable信息 以后使用

        /// <summary>
        /// Third '_' field of a CuddlyPlay payload. A CuddlyPlay payload with fewer than three
        /// fields throws.
        /// </summary>
        public string CuddlyPlayOldLv = "0";                                                            //旧的jackpot的奖树数值
        /// <summary>
        /// The whole CuddlyPlay payload split on '_'. It is null when the payload is empty.
        /// </summary>
        public string[] CuddlyPlayAllDate;                                                              //CuddlyPlayjackpot的进度条

        public string[] BigAnim345AllDate;                                                              //BigAnim345动画数据信息 

        public string WildRoseCollect = string.Empty;                                                   //WildRosePlayer的收集信息

        public string[] SuperJackpot;                                                                   //允许此jackpot显示的机器编号

        public string[] GloriousPlayMiniGameAll;                                                        //GloriousPlayjackpot动画所有数据
        public float GloriousPlayCollectNum;                                                            //GloriousPlay动画当前进度
        public float GloriousPlayCollectTemp;                                                           //GloriousPlay动画总的进度

        #endregion

        #region 打印机制
        /// <summary>
        /// Split on '|' from 'plays', or null when 'plays' is absent.
        /// </summary>
        public string[] AdminTest;                                                                      //允许测试此关卡的角色
        #endregion

    }
    /// <summary>
    /// The kind of game a session was played in, as numbered in the analytics log's "M:" field
    /// (0 for the slot machines, as RaceingPanel_pre writes it).
    /// </summary>
    public enum EM_SlotKind
    {
        Slots = 0,
    }
    /// <summary>
    /// One jackpot or tournament notice, copied from a notice element's id, type, sid, name and
    /// bonus attributes.
    /// </summary>
    public class ScenceJackPotInfo
    {
        public int type;
        public int sid;
        public string id = string.Empty;
        public string name = string.Empty;
        /// <summary>
        /// Kept as the raw attribute text, without numeric parsing.
        /// </summary>
        public string bonus;

    }



    #region 变量


    /// <summary>
    /// 关卡信息
    /// </summary>
    /// 数据库更新后-管理所有关卡信息
    /// 数据库更新前-始终与界面上物体信息相同
    public SortedDictionary<int, MissionInfo> m_MissionDic = new SortedDictionary<int, MissionInfo>();              
    /// <summary>
    /// Category dictionaries for the 'type' values "0" to "4", each keyed by level Index and
    /// iterated in ascending key order. SlotsInfo_CallBack clears and refills all five, and only
    /// categories 0 to 3 get layout positions.
    /// </summary>
    public SortedDictionary<int, MissionInfo> m_MissionDic0 = new SortedDictionary<int, MissionInfo>();
    public SortedDictionary<int, MissionInfo> m_MissionDic1 = new SortedDictionary<int, MissionInfo>();
    public SortedDictionary<int, MissionInfo> m_MissionDic2 = new SortedDictionary<int, MissionInfo>();
    public SortedDictionary<int, MissionInfo> m_MissionDic3 = new SortedDictionary<int, MissionInfo>();
    public SortedDictionary<int, MissionInfo> m_MissionDic4 = new SortedDictionary<int, MissionInfo>(); 
    /// <summary>
    /// Activity windows of the selected category, copied from ActivityWindowDic0 or
    /// ActivityWindowDic3. Key 0 marks a window before the first level; any other key is the Id of
    /// the level the window follows.
    /// </summary>
    public Dictionary<int, ActivityWindowInfo> ActivityWindowDic = new Dictionary<int, ActivityWindowInfo>();       
    public Dictionary<int, ActivityWindowInfo> ActivityWindowDic0 = new Dictionary<int, ActivityWindowInfo>();
    /// <summary>
    /// Cleared on each level answer, but nothing in this class adds entries to it.
    /// </summary>
    public Dictionary<int, ActivityWindowInfo> ActivityWindowDic3 = new Dictionary<int, ActivityWindowInfo>();

    /// <summary>
    /// 获取关卡信息所用的临时XML
    /// </summary>
    private string m_MissionType = "0";
    /// <summary>
    /// Shared by every callback in this class: each LoadXml replaces the previous document. With
    /// XmlResolver null, external DTDs and entities are not fetched.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument() { XmlResolver = null };

    /// <summary>
    /// 记录需要读取的关卡
    /// </summary>
    private int m_WantEnterMission = -1;
    /// <summary>
    /// Its IsCome flag is set to true on every level answer other than the bare
    /// "&lt;root&gt;&lt;/root&gt;".
    /// </summary>
    public MissionInfo MissionEmpty = new MissionInfo();                                                 //即将满足信息
    /// <summary>
    /// Reset on each level answer. It counts levels with 'io' not 0 across all categories, not only
    /// the selected one; is_c placeholders are never counted.
    /// </summary>
    public int UnLockMissionNum = 0;
    /// <summary>
    /// X positions at which the category-0 layout inserted a 100-unit gap, in left-to-right order.
    /// </summary>
    public List<float> MissionJiange = new List<float>();
    /// <summary>
    /// 搜索关键字
    /// </summary>
    public string V_NeedMissionType = "0";
    /// <summary>
    /// 包含了即将开启但当前不能开启的关卡的字符串序列
    /// </summary>
    private List<string> m_ComingSoon = new List<string>();

    //记录了所有服务器内含有的mission池	
    private Dictionary<int, List<int>> m_MissionPool = new Dictionary<int, List<int>>();

    //存储reward页面控制信贷
    private int m_NowGroupIndexVal = 0;
    /// <summary>
    /// Plain backing field for V_NeedIndexVal, with no checks.
    /// </summary>
    private int m_NeedIndexVal = 0;
    /// <summary>
    /// Plain backing field for V_MissionIndex, with no checks.
    /// </summary>
    private float m_NowMissionVal = 0f;
    private int m_IconIndex = 0;
    /// <summary>
    /// Plain backing field for V_UnlockValue, with no checks.
    /// </summary>
    private int m_UnlockValue = 0;
    #endregion

    #region 方法
    /// <summary>
    /// Whether the category that levels of this mission type are filed into already holds the
    /// index.
    /// </summary>
    private bool IsMissionIndexFiled(string missionType, int index)
    {
        // Mirrors the filing switch in SlotsInfo_CallBack. A type outside "0" to "4" returns false
        // here and is ignored by that switch as well, so such levels are dropped without a log
        // message.
        switch (missionType)
        {
            case "0": return m_MissionDic0.ContainsKey(index);
            case "1": return m_MissionDic1.ContainsKey(index);
            case "2": return m_MissionDic2.ContainsKey(index);
            case "3": return m_MissionDic3.ContainsKey(index);
            case "4": return m_MissionDic4.ContainsKey(index);
            default: return false;
        }
    }

    /// <summary>
    /// Empty override; mission data arrive through SlotsInfo_CallBack instead of this hook.
    /// </summary>
    public override void F_InitData()
    {
    }


    /// <summary>
    /// Empty override; nothing is checked here.
    /// </summary>
    protected override void CheckAllDataReal()
    {
    }


    /// <summary>
    /// Empty override; the server requests in this class are F_GetRaceInfo and F_GetJackPotInfo.
    /// </summary>
    public override void F_GetGameDataFromServer()
    {

    }

    /// <summary>
    /// Empty override, so a reset keeps every dictionary and queue as it is.
    /// </summary>
    public override void F_ReSetData()
    {

    }

    /// <summary>
    /// Counts only m_MissionDic, which holds the selected category, not the sum of all five
    /// category dictionaries.
    /// </summary>
    public int V_MissionNum
    {
        get
        {
            return m_MissionDic.Count;
        }
    }
    public int V_UnlockValue
    {
        get
        {
            return m_UnlockValue;
        }
        set
        {
            m_UnlockValue = value;
        }
    }
    /// <summary>
    /// Besides storing the value, the setter mirrors it into SettingDB.V_LastShowGroup, so reads
    /// here and there stay equal after each set.
    /// </summary>
    public int V_GroupScoreIndex
    {
        get
        {
            return m_NowGroupIndexVal;
        }
        set
        {
            m_NowGroupIndexVal = value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_LastShowGroup = m_NowGroupIndexVal;
        }
    }
    public int V_NeedIndexVal
    {
        get
        {
            return m_NeedIndexVal;
        }
        set
        {
            m_NeedIndexVal = value;
        }
    }
    public float V_MissionIndex
    {
        get
        {
            return m_NowMissionVal;
        }
        set
        {
            m_NowMissionVal = value;
        }
    }
    public int V_IconIndex
    {
        get
        {
            return m_IconIndex;
        }
        set
        {
            m_IconIndex = value;
        }
    }
    /// <summary>
    /// Starts at -1, and nothing in this class changes it apart from this setter.
    /// </summary>
    public int V_WantEnterMission
    {
        get { return m_WantEnterMission; }
        set { m_WantEnterMission = value; }
    }
    /// <summary>
    /// Persists the list as one comma-joined PlayerPrefs string. The getter builds a new list on
    /// every call, so edits to the returned list are stored only when the list is assigned back.
    /// </summary>
    public List<string> HasPlayJackPotID
    {
        get
        {
            // With no stored value, the default "000" yields the one-element list ["000"]. A
            // stored empty string yields [""] rather than an empty list.
            List<string> temp = new List<string>(PlayerPrefs.GetString("HasPlayJackPotID", "000").Split(char.Parse(",")));

            return temp;
        }
        // Joins the items with commas, with no trailing comma. For example, ["3","7"] is saved as
        // "3,7" and an empty list as "".
        set
        {
            string temp = string.Empty;
            string temp2 = string.Empty;
            foreach (var t in value)
            {
                temp = temp + temp2 + t;
                temp2 = ",";
            }
            PlayerPrefs.SetString("HasPlayJackPotID", temp);
            // Writes PlayerPrefs to disk right away instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Returns the live list, so callers can change the queue directly.
    /// </summary>
    public List<string> V_ComingSoon
    {
        get { return m_ComingSoon; }
    }

    /// <summary>
    /// Appends two fixed level names without checking for duplicates, so calling this twice lists
    /// each name twice.
    /// </summary>
    public void AddComingSoon()
    {
        m_ComingSoon.Add("VampireCash");
        m_ComingSoon.Add("TellersMagic");
    }
    /// <summary>
    /// List.Remove drops only the first match, so a name added twice needs two calls to disappear.
    /// </summary>
    public void DelComingSoon(string temp)
    {
        if (m_ComingSoon.Contains(temp))
        {
            m_ComingSoon.Remove(temp);
        }
    }
    public void ClearComingSoon()
    {
        m_ComingSoon.Clear();
    }

    /// <summary>
    /// Notice ids from jackpot answers, in arrival order. Each id is enqueued once, because the
    /// adders skip ids already in m_ScenceJackPot.
    /// </summary>
    private List<string> m_ScenceJackPotIndex = new List<string>();

    //存储jackpot数据的
    private Dictionary<string, ScenceJackPotInfo> m_ScenceJackPot = new Dictionary<string, ScenceJackPotInfo>();

    /// <summary>
    /// Tournament notice ids from Race_CallBack, in arrival order, with the same once-only rule
    /// against m_ScenceTournament.
    /// </summary>
    private List<string> m_ScenceTournamentIndex = new List<string>();

    //存储jackpot数据的
    private Dictionary<string, ScenceJackPotInfo> m_ScenceTournament = new Dictionary<string, ScenceJackPotInfo>();

    /// <summary>
    /// Checks the queue without removing anything.
    /// </summary>
    public bool F_IfScenceJackPotIndex()
    {
        if (m_ScenceJackPotIndex.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes and returns the oldest queued id, or string.Empty when the queue is empty. The
    /// notice stays in m_ScenceJackPot, so a later answer repeating the id does not queue it again.
    /// </summary>
    public string F_GetScenceJackPotIndex()
    {
        if (m_ScenceJackPotIndex.Count > 0)
        {
            string temp = m_ScenceJackPotIndex[0];
            m_ScenceJackPotIndex.RemoveAt(0);
            return temp;
        }
        return string.Empty;
    }

    public bool F_IfScenceTournamentIndex()
    {
        if (m_ScenceTournamentIndex.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes and returns the oldest tournament id, or string.Empty when empty. The notice itself
    /// stays in m_ScenceTournament.
    /// </summary>
    public string F_GetScenceTournamentIndex()
    {
        if (m_ScenceTournamentIndex.Count > 0)
        {
            string temp = m_ScenceTournamentIndex[0];
            m_ScenceTournamentIndex.RemoveAt(0);
            return temp;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the stored notice for an id, typically one just taken with F_GetScenceJackPotIndex,
    /// or null when the id is unknown.
    /// </summary>
    public ScenceJackPotInfo F_GetScenceJackPot(string index)
    {
        if (m_ScenceJackPot.ContainsKey(index))
        {
            return m_ScenceJackPot[index];
        }
        return null;
    }

    /// <summary>
    /// Returns the stored tournament notice, or null when the id is unknown.
    /// </summary>
    public ScenceJackPotInfo F_GetScenceTournament(string index)
    {
        if (m_ScenceTournament.ContainsKey(index))
        {
            return m_ScenceTournament[index];
        }
        return null;
    }

    /// <summary>
    /// Returns the live list of level Ids that share the pool id, or null when no level registered
    /// that pool in the last level answer.
    /// </summary>
    public List<int> F_GetMissionPool(int index)
    {
        if (m_MissionPool.ContainsKey(index))
        {
            return m_MissionPool[index];
        }
        return null;
    }

    /// <summary>
    /// Walks m_MissionDic in Index order and returns the first level whose Id equals id. When none
    /// matches it logs an error and returns null. Only the selected category is searched.
    /// </summary>
    public MissionInfo F_GetChapterInfoById(int id)
    {

        foreach (var temp in m_MissionDic)
        {
            if (temp.Value.Id == id)
            {
                return temp.Value;
            }
        }
        Debug.LogError("没有找到对应id下的章节信息，章节序号为：" + id);
        return null;


    }
    /// <summary>
    /// Matches on Id modulo 1000, so Id 2015 answers a request for 15. The first match in Index
    /// order wins when several Ids share the same remainder.
    /// </summary>
    public MissionInfo F_GetChapterInfoById2(int id)
    {

        foreach (var temp in m_MissionDic)
        {
            if (temp.Value.Id % 1000 == id)
            {
                return temp.Value;
            }
        }
        Debug.LogError("没有找到对应id下的章节信息，章节序号为：" + id);
        return null;
    }
    /// <summary>
    /// Counts positions in Index order rather than looking up a key. With keys 3, 5 and 9, Index 1
    /// returns the level keyed 5.
    /// </summary>
    public MissionInfo F_GetChapterInfoByIndex(int Index)
    {
        int temp = 0;
        // Index equal to Count passes this guard, but the loop then finds nothing and the method
        // returns null.
        if (Index > m_MissionDic.Count || Index < 0)
        {
            return null;
        }

        foreach (var t in m_MissionDic)
        {
            if (temp == Index)
            {
                return t.Value;
            }
            temp++;
        }
        return null;
    }
    /// <summary>
    /// Exact, case-sensitive name match on the selected category. It returns null without logging
    /// when nothing matches.
    /// </summary>
    public MissionInfo F_GetChapterInfoByName(string name)
    {

        foreach (var temp in m_MissionDic)
        {
            if (temp.Value.name == name)
            {
                return temp.Value;
            }
        }
        return null;

    }

    /// <summary>
    /// Changes FreeTime on the level stored under key id in m_MissionDic, so id is an Index here,
    /// not an Id. The same object sits in the category dictionary, so both see the change. An
    /// unknown key is ignored.
    /// </summary>
    public void F_ChangeMissionFreeSpin(int id, bool isAdd, int time)
    {
        if (m_MissionDic.ContainsKey(id))
        {
            if (isAdd)
            {
                m_MissionDic[id].FreeTime += time;
            }
            else
            {
                m_MissionDic[id].FreeTime -= time;
            }

        }
    }

    /// <summary>
    /// Only unlocks: a level-gated entry (askType 0) whose askValue is at most lv gets islcok
    /// false. For example, askValue 10 with lv 12 unlocks. Entries already unlocked are never
    /// locked again.
    /// </summary>
    public void CheckIsMissionIsOpen(int lv)
    {
        foreach (var t in m_MissionDic)
        {
            if (t.Value.askType == 0 && t.Value.askValue <= lv)
            {
                t.Value.islcok = false;
            }
        }
    }
    /// <summary>
    /// Finds the smallest askValue above lv among level-gated entries, starting from 9999. With
    /// requirements 15 and 20 and lv 12, it settles on 15.
    /// </summary>
    public void F_GetMissionDownload(int lv)
    {
        int temp_number = 9999;
        foreach (var t in m_MissionDic)
        {
            if (t.Value.askType == 0 && t.Value.askValue > lv)
            {
                if (temp_number > t.Value.askValue)
                {
                    temp_number = t.Value.askValue;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds the whole level catalogue from one server answer. After an early exit for an empty
    /// root, it reads URL prefixes and max bets, clears every category, and parses each level
    /// element into a new MissionInfo. It then computes icon positions, copies the selected
    /// category into m_MissionDic and refreshes the lobby panel. A missing required attribute or a
    /// malformed number throws partway through and leaves the categories partly filled.
    /// </summary>
    public void SlotsInfo_CallBack(string xml, bool ifScence = false)
    {

        // The bare empty root is skipped before anything is cleared, so the previous catalogue
        // stays in place.
        if (xml == "<root></root>")
        {
            return;
        }
        // Set before any parsing, so it holds even when the answer later turns out to contain no
        // slots elements.
        MissionEmpty.IsCome = true;
        //初始化比较有用的数据
        m_xmlDoc.LoadXml(xml);
        Debug.Log("关卡信息：SlotsInfo_CallBack");

        string tempDown = string.Empty;
        string tempIcon = string.Empty;

        //得到文件路径
        XmlNode xmlnode = m_xmlDoc.SelectSingleNode("root/base");
        // The base element's 'rs' and 'is' values are prefixes for every level's download and icon
        // URLs. When they are absent, the prefixes stay empty.
        if (null != xmlnode)
        {
            if (null != xmlnode.Attributes["rs"])
            {
                tempDown = xmlnode.Attributes["rs"].Value;
            }
            if (null != xmlnode.Attributes["is"])
            {
                tempIcon = xmlnode.Attributes["is"].Value;
            }
        }
        // The comma list of max bets replaces both LvDB lists with the same values. Any
        // non-numeric item throws after the lists have already been cleared.
        xmlnode = m_xmlDoc.SelectSingleNode("root/maxBet");
        if (null != xmlnode)
        {
            if (null != xmlnode.Attributes["value"])
            {
                m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Clear();
                m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2.Clear();
                string[] tempStr = xmlnode.Attributes["value"].Value.Split(char.Parse(","));
                for (int i = 0; i < tempStr.Length; i++)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Add(long.Parse(tempStr[i]));
                    m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2.Add(long.Parse(tempStr[i]));
                    
                }
            }
        }

        //得到所有关卡

        XmlNodeList xmlnodelist2 = m_xmlDoc.SelectNodes("root/slots");

        if (null != xmlnodelist2)
        {

            // An answer with no slots elements returns before the clearing below, so the old
            // catalogue survives.
            if (xmlnodelist2.Count == 0)
            {
                return;
            }
            // Everything derived from earlier answers is dropped here, including the pool
            // registrations that JackPot_CallBack relies on.
            ActivityWindowDic.Clear();
            ActivityWindowDic0.Clear();
            ActivityWindowDic3.Clear();
            m_MissionDic.Clear();
            m_MissionDic0.Clear();
            m_MissionDic1.Clear();
            m_MissionDic2.Clear();
            m_MissionDic3.Clear();
            m_MissionDic4.Clear();
            m_MissionPool.Clear();
            UnLockMissionNum = 0;
            for (int k = 0; k < xmlnodelist2.Count; k++)
            {

                // A slots element without 'type' reuses the type read before it, starting from "0"
                // or whatever the previous answer left.
                if (null != xmlnodelist2[k].Attributes["type"])
                {
                    m_MissionType = xmlnodelist2[k].Attributes["type"].Value;
                }
                // Selects levels by type value, not by position k. Two slots elements with the
                // same type therefore feed the same levels twice, and the second pass lands in the
                // duplicate-index branch.
                XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/slots[@type='" + m_MissionType + "']/s");

                if (null != xmlNodeList)
                {

                    for (int i = 0; i < xmlNodeList.Count; i++)
                    {
                        // Each level starts from fresh defaults, so fields its attributes do not
                        // mention keep their initializers. Id comes from the required 'sid'
                        // attribute.
                        MissionInfo mi = new MissionInfo();

                        //关卡Id, 唯一识别号
                        mi.Id = int.Parse(xmlNodeList[i].Attributes["sid"].Value);
                        if (null != xmlNodeList[i].Attributes["it"])
                        {
                            // PhoneHelper.ScenceType "2" overrides the server layout and forces
                            // every level to the single-column type 4.
                            if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
                            {
                                mi.IconType = 4;
                            }
                            else
                            {
                                mi.IconType = int.Parse(xmlNodeList[i].Attributes["it"].Value) + 1;
                            }
                            
                        }
                        // Both 'jt' and 'plays' are reset to null when absent, so their values
                        // never come from defaults.
                        if (null != xmlNodeList[i].Attributes["jt"]){mi.jt = xmlNodeList[i].Attributes["jt"].Value;}else {mi.jt = null;}

                        if (null != xmlNodeList[i].Attributes["plays"]){mi.AdminTest = xmlNodeList[i].Attributes["plays"].Value.Split(char.Parse("|"));} else {mi.AdminTest = null;}
                       
                            

                        //checi,关卡名称
                        if (null != xmlNodeList[i].Attributes["n"])
                        {
                            mi.name = xmlNodeList[i].Attributes["n"].Value;
                        }

                        //关卡赛道， 按项目指定
                        if (null != xmlNodeList[i].Attributes["i"])
                        {
                            mi.Index = int.Parse(xmlNodeList[i].Attributes["i"].Value);
                        }
                        // A value of 1 makes this a placeholder level: it takes its 'ci' icon, is
                        // filed by Index, and skips the remaining attributes through the continue
                        // below.
                        if (null != xmlNodeList[i].Attributes["is_c"])
                        {
                            mi.IsCome = int.Parse(xmlNodeList[i].Attributes["is_c"].Value) == 1;

                            if (mi.IsCome)
                            {
                                mi.ComeIcon = xmlNodeList[i].Attributes["ci"].Value;
                                // A duplicate Index in the same category is only logged; the
                                // earlier level keeps the slot.
                                if (IsMissionIndexFiled(m_MissionType, mi.Index))
                                {
                                    Debug.LogError("收到重复序号的关卡，关卡序号为:" + mi.Index);
                                }
                                else
                                {
                                    switch (m_MissionType)
                                    {
                                        case "0":
                                            m_MissionDic0.Add(mi.Index, mi);
                                            break;
                                        case "1":
                                            m_MissionDic1.Add(mi.Index, mi);
                                            break;
                                        case "2":
                                            m_MissionDic2.Add(mi.Index, mi);
                                            break;
                                        case "3":
                                            m_MissionDic3.Add(mi.Index, mi);
                                            break;
                                        case "4":
                                            m_MissionDic4.Add(mi.Index, mi);
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                // Skips the rest of the attribute parsing, so placeholders are not
                                // counted in UnLockMissionNum and do not join a jackpot pool.
                                continue;
                            }
                        }

                        //存放下载地址
                        if (null != xmlNodeList[i].Attributes["res"])
                        {
                            mi.DownUrl = tempDown+xmlNodeList[i].Attributes["res"].Value;
                        }

                        //小图标的变化动画
                        if (null != xmlNodeList[i].Attributes["levelani"])
                        {
                            mi.IconAniUrl = xmlNodeList[i].Attributes["levelani"].Value;
                        }


                        if (null != xmlNodeList[i].Attributes["si"])
                        {
                            // For example, prefix "img/", 'si' "Lion.png" and IconType 2 give
                            // "img/Lion_2.png". Replace changes every ".png" in the combined
                            // string.
                            string temp2 = tempIcon + xmlNodeList[i].Attributes["si"].Value;
                        
                            string tempType = "_" + mi.IconType + ".png";
                            mi.IconUrl = temp2.Replace(".png",tempType);

                        }


                        // Format is comma-separated index_bonus_num triples. Each triple must have
                        // three '_' parts, or indexing throws.
                        if (null != xmlNodeList[i].Attributes["sf"])
                        {
                            mi.IfFreeSel = true;
                            List<int> tempint = new List<int>();
                            List<long> templong = new List<long>();
                            List<int> tempint2 = new List<int>();
                            string[] tempstr = xmlNodeList[i].Attributes["sf"].Value.Split(char.Parse(","));
                            for (int j = 0; j < tempstr.Length; j++)
                            {
                                string[] str = tempstr[j].Split(char.Parse("_"));
                                tempint.Add(int.Parse(str[0]));
                                templong.Add(long.Parse(str[1]));
                                tempint2.Add(int.Parse(str[2]));
                            }
                            mi.m_SellectFreeSpinIndexOne = tempint;
                            mi.m_SellectFreeSpinBonusOne = templong;
                            mi.m_SellectFreeSpinNumOne = tempint2;

                            // Exactly four triples get a fifth choice, index 5 with bonus 0, in
                            // the index and bonus lists only.
                            if (tempstr.Length == 4)
                            {
                                mi.m_SellectFreeSpinIndexOne.Add(5);
                                mi.m_SellectFreeSpinBonusOne.Add(0);
                            }
                        }

                        // 'f', 'fn', 'fb' and 'g' are required, as are 'd', 'io', 'itm' and 'sv'
                        // further down.
                        mi.FreeTime = int.Parse(xmlNodeList[i].Attributes["f"].Value);
                        mi.FreeAll = int.Parse(xmlNodeList[i].Attributes["fn"].Value);
                        mi.FreeBonusAll = long.Parse(xmlNodeList[i].Attributes["fb"].Value);

                        mi.MiniGame = int.Parse(xmlNodeList[i].Attributes["g"].Value);
                        if (null != xmlNodeList[i].Attributes["gt"])
                        {
                            // Applied only when 'gt' is present; otherwise GameType keeps
                            // Selectlimit.
                            mi.GameType = (EM_MiniGameType)int.Parse(xmlNodeList[i].Attributes["gt"].Value);
                        }

                        //控制这个奖池的需求为nJackpot诶，4个值的下注数据，或者还是用这个
                        if (null != xmlNodeList[i].Attributes["p"])
                        {
                            mi.RewardPool = long.Parse(xmlNodeList[i].Attributes["p"].Value);
                        }

                        //大多unlock为0情况下都是freeSpin模糊用法
                        if (null != xmlNodeList[i].Attributes["r"]){mi.OpenRule = int.Parse(xmlNodeList[i].Attributes["r"].Value);}

                        // 'rq' and 'a' give the unlock rule that CheckIsMissionIsOpen uses.
                        // Without them, askType and askValue stay 0, which counts as a level-0
                        // requirement.
                        if (null != xmlNodeList[i].Attributes["rq"])
                        {
                            mi.askType = int.Parse(xmlNodeList[i].Attributes["rq"].Value);
                        }

                        if (null != xmlNodeList[i].Attributes["a"])
                        {
                            mi.askValue = int.Parse(xmlNodeList[i].Attributes["a"].Value);
                        }
                        if (null != xmlNodeList[i].Attributes["ic"])
                        {
                            mi.icon = xmlNodeList[i].Attributes["ic"].Value;
                        }

                        // The old IconOut is cleared first. On a fresh MissionInfo it is already
                        // empty, so the clear changes nothing here.
                        if (null != xmlNodeList[i].Attributes["ice"])
                        {
                            mi.IconOut.Clear();
                            string[] temp32222 = xmlNodeList[i].Attributes["ice"].Value.Split(char.Parse("_"));
                            for (int j = 0; j < temp32222.Length; j++)
                            {
                                List<int> tmepint = new List<int>();
                                // An empty group, such as the middle one in "1__2", still adds its
                                // key with an empty list, so keys stay dense.
                                if (temp32222[j] != string.Empty)
                                {
                                    string[] tempint = temp32222[j].Split(char.Parse(","));
                                    for (int z = 0; z < tempint.Length; z++)
                                    {
                                        tmepint.Add(int.Parse(tempint[z]));
                                    }
                                }
                                mi.IconOut.Add(j, tmepint);
                            }
                        }

                        // An attribute that is present but empty leaves IconOutSpin empty. An
                        // absent attribute leaves the default empty list.
                        if (null != xmlNodeList[i].Attributes["ne"])
                        {
                            mi.IconOutSpin.Clear();
                            if (xmlNodeList[i].Attributes["ne"].Value != string.Empty)
                            {
                                string[] tempstr = xmlNodeList[i].Attributes["ne"].Value.Split(char.Parse(","));
                                for (int j = 0; j < tempstr.Length; j++)
                                {
                                    mi.IconOutSpin.Add(int.Parse(tempstr[j]));
                                }
                            }

                        }

                        if (null != xmlNodeList[i].Attributes["bj"])
                        {
                            mi.JackpotBet.Clear();
                            if (xmlNodeList[i].Attributes["bj"].Value != string.Empty)
                            {
                                string[] tempstr = xmlNodeList[i].Attributes["bj"].Value.Split(char.Parse(","));
                                for (int j = 0; j < tempstr.Length; j++)
                                {
                                    mi.JackpotBet.Add(long.Parse(tempstr[j]));
                                }
                            }
                        }

                        if (null != xmlNodeList[i].Attributes["fe"])
                        {
                            mi.IconOutFreeSpin.Clear();
                            if (xmlNodeList[i].Attributes["fe"].Value != string.Empty)
                            {
                                string[] tempstr = xmlNodeList[i].Attributes["fe"].Value.Split(char.Parse(","));
                                for (int j = 0; j < tempstr.Length; j++)
                                {
                                    mi.IconOutFreeSpin.Add(int.Parse(tempstr[j]));
                                }
                            }
                        }

                        // The level's 'rs' is parsed as a long file size, unlike the base
                        // element's 'rs' prefix.
                        if (null != xmlNodeList[i].Attributes["rs"])
                        {
                            mi.FileSize = long.Parse(xmlNodeList[i].Attributes["rs"].Value);
                        }

                        mi.LastUseBet = long.Parse(xmlNodeList[i].Attributes["d"].Value);
                        if (null != xmlNodeList[i].Attributes["lb"])
                        {
                            mi.ConstUseBet = long.Parse(xmlNodeList[i].Attributes["lb"].Value);
                        }
                        // 'io' 0 means locked; any other number unlocks the level and counts it in
                        // UnLockMissionNum.
                        mi.islcok = int.Parse(xmlNodeList[i].Attributes["io"].Value) == 0;
                        if (!mi.islcok)
                        {
                            UnLockMissionNum++;
                        }
                        
                        // Race data below depend on this flag; only 'itm' equal to 1 marks a race
                        // level.
                        mi.isRace = int.Parse(xmlNodeList[i].Attributes["itm"].Value) == 1;

                        // float.Parse reads a "1.5" version with the '.' decimal point on every device:
                        // ControlMgr sets the invariant culture at start. "mb", "ib" and the float
                        // payloads below share this.
                        mi.NeedVer = float.Parse(xmlNodeList[i].Attributes["sv"].Value);

                        // An explicit 0 keeps MinBet defined even when 'mb' is absent.
                        if (null != xmlNodeList[i].Attributes["mb"])
                        {
                            mi.MinBet = float.Parse(xmlNodeList[i].Attributes["mb"].Value);
                        }
                        else
                        {
                            mi.MinBet = 0f;
                        }

                        //获取关卡机制信息
                        if (null != xmlNodeList[i].Attributes["st"])
                        {
                            mi.SlotsType = new List<string>(xmlNodeList[i].Attributes["st"].Value.Split(char.Parse(",")));
                        }

                        // Format is "quick,back,front,triggers[,bigAnim]". At least four comma
                        // fields are needed, or indexing throws.
                        if (null != xmlNodeList[i].Attributes["sh"]){
                            string[] temp3 = xmlNodeList[i].Attributes["sh"].Value.Split(char.Parse(","));
                            mi.IsQuickRoll = int.Parse(temp3[0]) == 1;
                            mi.IsMovieBack = int.Parse(temp3[1]) == 1;
                            mi.IsMovieFont = int.Parse(temp3[2]) == 1;
                            // "0" in the fourth field means no movie triggers; otherwise its '_'
                            // parts are cast to EM_PlayMovieTrigger.
                            if (temp3[3] != "0")
                            {
                                string[] temp4 = temp3[3].Split(char.Parse("_"));
                                for (int i2 = 0; i2 < temp4.Length; i2++)
                                {
                                    EM_PlayMovieTrigger em = (EM_PlayMovieTrigger)int.Parse(temp4[i2]);
                                    mi.requireMovie.Add(em);
                                }
                            }

                            // A fifth field is optional. Without it, IsUseMiniGame is set to
                            // false.
                            if (temp3.Length > 4)
                            {
                                mi.IsUseMiniGame = int.Parse(temp3[4]) == 1;
                            }
                            else
                            {
                                mi.IsUseMiniGame = false;
                            }
                        }

                        

                        // Race levels must carry all five race attributes, because each one is
                        // read without a null check.
                        if (mi.isRace)
                        {
                            mi.AllTime = int.Parse(xmlNodeList[i].Attributes["tdt"].Value);
                            mi.CloseTime = int.Parse(xmlNodeList[i].Attributes["tt"].Value);
                            mi.RaceType = int.Parse(xmlNodeList[i].Attributes["tty"].Value);
                            mi.RacePool = xmlNodeList[i].Attributes["tp"].Value;
                            mi.popleNum = int.Parse(xmlNodeList[i].Attributes["tps"].Value);
                        }

                        if (null != xmlNodeList[i].Attributes["in"])
                        {
                            mi.isNew = int.Parse(xmlNodeList[i].Attributes["in"].Value);
                        }
                        else
                        {
                            mi.isNew = 0;
                        }

                        if (null != xmlNodeList[i].Attributes["newgame"])
                        {
                            mi.NewGame = int.Parse(xmlNodeList[i].Attributes["newgame"].Value) == 1;
                        }
                        else
                        {
                            mi.NewGame = false;
                        }

                        // A present but empty 'ib' gives null, just as a missing one does.
                        if (null != xmlNodeList[i].Attributes["ib"])
                        {
                            if (xmlNodeList[i].Attributes["ib"].Value == string.Empty)
                            {
                                mi.IconBet = null;
                            }
                            else
                            {
                                string[] temp = xmlNodeList[i].Attributes["ib"].Value.Split(char.Parse(","));
                                mi.IconBet.Clear();
                                for (int zz = 0; zz < temp.Length; zz++)
                                {
                                    string[] temp2 = temp[zz].Split(char.Parse("_"));
                                    mi.IconBet.Add(float.Parse(temp2[0]), int.Parse(temp2[1]));
                                }
                            }

                        }
                        else
                        {
                            mi.IconBet = null;
                        }

                        if (null != xmlNodeList[i].Attributes["i_n"])
                        {
                            mi.IconNowNum = int.Parse(xmlNodeList[i].Attributes["i_n"].Value);
                        }
                        else
                        {
                            mi.IconNowNum = 0;
                        }

                        if (null != xmlNodeList[i].Attributes["i_ns"])
                        {
                            mi.IconFullNum = int.Parse(xmlNodeList[i].Attributes["i_ns"].Value);
                        }
                        else
                        {
                            mi.IconFullNum = 0;
                        }

                        // Parsed with int.Parse, so 'ic_b' must be a whole number even though
                        // IconBonus is a float.
                        if (null != xmlNodeList[i].Attributes["ic_b"])
                        {
                            mi.IconBonus = int.Parse(xmlNodeList[i].Attributes["ic_b"].Value);
                        }
                        else
                        {
                            mi.IconBonus = 0;
                        }


                        //所有新的玩法都放到新玩法界面来
                        if (null != xmlNodeList[i].Attributes["pl"])
                        {
                            // 'pl' holds ';'-separated "type:payload" entries processed in order.
                            // Each entry needs a numeric type and a colon, or parsing throws.
                            // Later entries overwrite fields set by earlier ones and by the
                            // attributes above.
                            string[] temp3 = xmlNodeList[i].Attributes["pl"].Value.Split(char.Parse(";"));
                            for (int i1 = 0; i1 < temp3.Length; i1++)
                            {
                                string[] temp4 = temp3[i1].Split(char.Parse(":"));
                                int temp5 = int.Parse(temp4[0]);
                                // Numbers without a named EM_NewPlayType member fall through to
                                // the default branch and are ignored.
                                switch ((EM_NewPlayType)temp5)
                                {
                                    // Five current values (mini, minor, major, grand, mega), then
                                    // '_', then five base values. For example,
                                    // "10,20,30,40,50_1,2,3,4,5" sets OnceMega to 50 and
                                    // OnceMegaBase to 5.
                                    case EM_NewPlayType.SurfCashTurntable:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMini = long.Parse(temp7[0]);
                                            mi.OnceMinor = long.Parse(temp7[1]);
                                            mi.OnceMajor = long.Parse(temp7[2]);
                                            mi.OnceGrand = long.Parse(temp7[3]);
                                            mi.OnceMega = long.Parse(temp7[4]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMiniBase = long.Parse(temp8[0]);
                                            mi.OnceMinorBase = long.Parse(temp8[1]);
                                            mi.OnceMajorBase = long.Parse(temp8[2]);
                                            mi.OnceGrandBase = long.Parse(temp8[3]);
                                            mi.OnceMegaBase = long.Parse(temp8[4]);
                                        }
                                        break;
                                    // The same layout as SurfCashTurntable, but with four slots
                                    // and no mega value.
                                    case EM_NewPlayType.RhinoThunder:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMini = long.Parse(temp7[0]);
                                            mi.OnceMinor = long.Parse(temp7[1]);
                                            mi.OnceMajor = long.Parse(temp7[2]);
                                            mi.OnceGrand = long.Parse(temp7[3]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMiniBase = long.Parse(temp8[0]);
                                            mi.OnceMinorBase = long.Parse(temp8[1]);
                                            mi.OnceMajorBase = long.Parse(temp8[2]);
                                            mi.OnceGrandBase = long.Parse(temp8[3]);
                                        }
                                        break;
                                    // The comma list is stored as is, and set to null when the
                                    // payload is empty.
                                    case EM_NewPlayType.DiamondMiniGame:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse(","));
                                            mi.DiamondMiniGameAll = temp6;
                                        }
                                        else
                                        {
                                            mi.DiamondMiniGameAll = null;
                                        }
                                        break;

                                    // Payload is "minor,major,grand_base3_lockLv_positions". For
                                    // example, "5,6,7_1,2,3_2_0,4,8" sets WinRespinLockLv to 2 and
                                    // stores three lock positions.
                                    case EM_NewPlayType.WinLockRespin:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                            mi.WinRespinLockLv = int.Parse(temp6[2]);
                                            // Only a list with more than one position starts the
                                            // Medusa-style respin, with RespinSpinNumNow set to 1.
                                            if (temp6[3].Split(char.Parse(",")).Length > 1)
                                            {
                                                mi.WinRespinLockPos = (new List<string>(temp6[3].Split(char.Parse(","))));
                                                mi.HasMedusaRespin = true;
                                                mi.RespinSpinNumNow = 1;
                                            }
                                        }
                                        break;
                                    // Three current values and three base values, plus an optional
                                    // fourth group for the extra walkers. A third group is
                                    // skipped.
                                    case EM_NewPlayType.FredsMis:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                            if (temp6.Length > 3)
                                            {
                                                mi.FredsMisWalkerGreen =temp6[3].Split(char.Parse(","));      
                                            }
                                        }
                                        else
                                        {
                                            mi.FredsMisWalkerGreen = null;
                                        }
                                        break;
                                    // The same three-plus-three jackpot groups as FredsMis. The
                                    // full '_' array is also kept, and field 2 becomes
                                    // CuddlyPlayOldLv. An empty payload zeroes all six values.
                                    case EM_NewPlayType.CuddlyPlay:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.CuddlyPlayAllDate = temp6;
                                            mi.CuddlyPlayOldLv = mi.CuddlyPlayAllDate[2];
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                        }
                                        else
                                        {
                                            mi.CuddlyPlayAllDate = null;
                                            mi.OnceMinor = 0;
                                            mi.OnceMajor = 0;
                                            mi.OnceGrand = 0;
                                            mi.OnceMinorBase = 0;
                                            mi.OnceMajorBase = 0;
                                            mi.OnceGrandBase = 0;
                                        }
                                        break;
                                    // The add list comes first and the base list second, each of
                                    // any length. An empty payload clears both lists.
                                    case EM_NewPlayType.GloriousPlay:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.JackPotFourAdd.Clear();
                                            for (int z = 0; z < temp7.Length; z++)
                                            {
                                                mi.JackPotFourAdd.Add(long.Parse(temp7[z]));
                                            }
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.JackPotFourBase.Clear();
                                            for (int z = 0; z < temp8.Length; z++)
                                            {
                                                mi.JackPotFourBase.Add(long.Parse(temp8[z]));
                                            }
                                        }
                                        else
                                        {
                                            mi.JackPotFourAdd.Clear();
                                            mi.JackPotFourBase.Clear();
                                        }
                                        break;
                                    // Payload is "count_pos1,pos2,...". An empty payload leaves
                                    // both fields untouched.
                                    case EM_NewPlayType.CollectThreeChangeWild:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.CollectThreeWildNum = int.Parse(temp6[0]);
                                            mi.CollectThreeWildLock = (new List<string>(temp6[1].Split(char.Parse(","))));
                                        }
                                        break;
                                    // Payload is "go_all_minor,major,grand_base3". An empty
                                    // payload leaves every field untouched.
                                    case EM_NewPlayType.OneJackPot2:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.OneJackPotGo = int.Parse(temp6[0]);
                                            mi.OneJackPotAll = int.Parse(temp6[1]);
                                            string[] temp7 = temp6[2].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[3].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                        }
                                        break;
                                    // Payload is "current3_base3_now_all[_info]". For example,
                                    // "1,2,3_4,5,6_2_5" gives RespinSpinNumNow 2, RespinSpinNumAll
                                    // 5 and m_IfNewRespin true. Note that now precedes all.
                                    case EM_NewPlayType.ReSpinNew2:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                            if (temp6.Length >= 4)
                                            {
                                                mi.RespinSpinNumAll = int.Parse(temp6[3]);//respin总共几次
                                                mi.RespinSpinNumNow = int.Parse(temp6[2]);
                                                if (mi.RespinSpinNumNow > 0)
                                                {
                                                    mi.m_IfNewRespin = true;
                                                }
                                                else
                                                {
                                                    mi.m_IfNewRespin = false;
                                                }
                                            }
                                            else
                                            {
                                                mi.RespinSpinNumAll = 0;
                                                mi.RespinSpinNumNow = 0;
                                                mi.m_IfNewRespin = false;
                                            }
                                            if (temp6.Length >= 5)
                                            {
                                                mi.RespinNewInfo = temp6[4].Split(char.Parse(",")); 
                                            }
                                            else
                                            {
                                                mi.RespinNewInfo = null;
                                            }
                                            
                                        }
                                        else
                                        {
                                            mi.m_IfNewRespin = false;
                                            mi.RespinBonus = 0;
                                            mi.RespinSpinNumAll = 0;
                                            mi.RespinSpinNumNow = 0;
                                            mi.OnceMinor = 0;
                                            mi.OnceMajor = 0;
                                            mi.OnceGrand = 0;
                                            mi.OnceMinorBase = 0;
                                            mi.OnceMajorBase = 0;
                                            mi.OnceGrandBase = 0;

                                            mi.RespinNewInfo = null;
                                        }
                                        break;
                                    // The raw payload is kept as the current turntable string, or
                                    // null when the payload is empty.
                                    case EM_NewPlayType.UnicornMagicTurntable:
                                        if (temp4[1] != string.Empty)
                                        {
                                            mi.UnicornMagicFreeSpinNow = temp4[1];
                                        }
                                        else
                                        {
                                            mi.UnicornMagicFreeSpinNow = null;
                                        }
                                        break;
                                    // Needs all five '_' fields: current, base, broken positions,
                                    // broken count and turntable count.
                                    case EM_NewPlayType.MinersGoldTurntable:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                            mi.MinersBrokenPos = temp6[2].Split(char.Parse(","));
                                             mi.MinersBrokenNum = temp6[3];
                                             mi.MinersTurntableNum = temp6[4];
                                        }
                                        else
                                        {
                                            mi.MinersBrokenPos = null;
                                            mi.MinersBrokenNum = "0";
                                            mi.MinersTurntableNum = "0";
                                            mi.OnceMinor = 0;
                                            mi.OnceMajor = 0;
                                            mi.OnceGrand = 0;
                                            mi.OnceMinorBase = 0;
                                            mi.OnceMajorBase = 0;
                                            mi.OnceGrandBase = 0;
                                        }
                                        break;
                                    // Only the exact lowercase "true" starts the respin; any other
                                    // first field resets it.
                                    case EM_NewPlayType.MedusaRespin:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            if (temp6[0] == "true")
                                            {
                                                mi.HasMedusaRespin = true;
                                                mi.RespinSpinNumNow = 1;
                                            }
                                            else
                                            {
                                                mi.RespinSpinNumNow = 0;
                                                mi.HasMedusaRespin = false;
                                            }

                                            // With a second field present, a third field for the
                                            // lock icon is also required.
                                            if (temp6.Length > 1)
                                            {
                                                mi.MedusaRespinLockPos = temp6[1].Split(char.Parse(","));
                                                mi.MedusaRespinLockIcon = uint.Parse(temp6[2]);
                                            }
                                            else
                                            {
                                                mi.MedusaRespinLockPos = null;
                                                mi.MedusaRespinLockIcon = 0;
                                            }

                                        }
                                        else
                                        {
                                            mi.HasMedusaRespin = false;
                                            mi.MedusaRespinLockPos = null;
                                            mi.MedusaRespinLockIcon = 0;
                                        }
                                        break;
                                    // The list is rebuilt from the payload's comma items, kept as
                                    // strings.
                                    case EM_NewPlayType.SaveRespinBar:
                                        if (temp4[1] != string.Empty)
                                        {
                                            mi.SaveRespinBet.Clear();
                                            string[] temp6 = temp4[1].Split(char.Parse(","));
                                            foreach (var t in temp6)
                                            {
                                                mi.SaveRespinBet.Add(t);
                                            }
                                        }
                                        else
                                        {
                                            mi.SaveRespinBet.Clear();
                                        }
                                        break;
                                    // Payload is "count_left,right". The count is also appended to
                                    // m_SellectFreeSpinNumOne, beside any 'sf' entries.
                                    case EM_NewPlayType.SMFreeSpin:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.SmFreeSpinNum = int.Parse(temp6[0]);
                                            mi.m_SellectFreeSpinNumOne.Add(mi.SmFreeSpinNum);
                                            string[] temp7 = temp6[1].Split(char.Parse(","));
                                            mi.SmFreeSpinMultL =int.Parse(temp7[0]);
                                            mi.SmFreeSpinMultR = int.Parse(temp7[1]);
                                        }
                                        else
                                        {
                                            mi.SmFreeSpinNum = 0;
                                            mi.SmFreeSpinMultL =0;
                                            mi.SmFreeSpinMultR = 0;
                                        }
                                        break;
                                    // The same three current and three base jackpot values as the
                                    // other shared payloads; an empty payload zeroes all six.
                                    case EM_NewPlayType.VampireMoneyJackPot:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                        }
                                        else
                                        {
                                            mi.OnceMinor = 0;
                                            mi.OnceMajor = 0;
                                            mi.OnceGrand = 0;
                                            mi.OnceMinorBase = 0;
                                            mi.OnceMajorBase = 0;
                                            mi.OnceGrandBase = 0;
                                        }
                                        break;
                                    case EM_NewPlayType.WildRosePlayer:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            string[] temp8 = temp6[1].Split(char.Parse(","));
                                            mi.OnceMinorBase = long.Parse(temp8[0]);
                                            mi.OnceMajorBase = long.Parse(temp8[1]);
                                            mi.OnceGrandBase = long.Parse(temp8[2]);
                                        }
                                        else
                                        {
                                            mi.OnceMinor = 0;
                                            mi.OnceMajor = 0;
                                            mi.OnceGrand = 0;
                                            mi.OnceMinorBase = 0;
                                            mi.OnceMajorBase = 0;
                                            mi.OnceGrandBase = 0;
                                        }
                                        break;
                                    // Payload is "current3_now_all[_info]", with no base group.
                                    // Unlike ReSpinNew2, its empty branch leaves the *Base fields
                                    // as they were.
                                    case EM_NewPlayType.ReSpinNew:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                            if (temp6.Length >= 3)
                                            {
                                                mi.RespinSpinNumAll = int.Parse(temp6[2]);//respin总共几次
                                                mi.RespinSpinNumNow = int.Parse(temp6[1]);
                                                if (mi.RespinSpinNumNow > 0)
                                                {
                                                    mi.m_IfNewRespin = true;
                                                }
                                                else
                                                {
                                                    mi.m_IfNewRespin = false;
                                                }
                                            }
                                            else
                                            {
                                                mi.RespinSpinNumAll = 0;
                                                mi.RespinSpinNumNow = 0;
                                                mi.m_IfNewRespin = false;
                                            }
                                            if (temp6.Length >= 4)
                                            {
                                                mi.RespinNewInfo = temp6[3].Split(char.Parse(","));
                                            }
                                            else
                                            {
                                                mi.RespinNewInfo = null;
                                            }
                                            
                                        }
                                        else
                                        {
                                            mi.m_IfNewRespin = false;
                                            mi.RespinBonus = 0;
                                            mi.RespinSpinNumAll = 0;
                                            mi.RespinSpinNumNow = 0;
                                            mi.OnceMinor = 0;
                                            mi.OnceMajor = 0;
                                            mi.OnceGrand = 0;
                                            mi.RespinNewInfo = null;
                                        }

                                        break;
                                    // Position list, then bet list. An empty payload nulls only
                                    // the positions and keeps CollectWildBet.
                                    case EM_NewPlayType.CollectWildTwo:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.CollectWildPos = temp6[0].Split(char.Parse(","));
                                            mi.CollectWildBet = temp6[1].Split(char.Parse(","));
                                        }
                                        else
                                        {
                                            mi.CollectWildPos = null;
                                        }
                                        break;
                                    // Remaining-count list, then bet list. An empty payload nulls
                                    // only the counts.
                                    case EM_NewPlayType.CollectWildSame:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.CollectWildSurplusNum = temp6[0].Split(char.Parse(","));
                                            mi.CollectWildBet = temp6[1].Split(char.Parse(","));
                                        }
                                        else
                                        {
                                            mi.CollectWildSurplusNum = null;
                                        }
                                        break;
                                    // The first group splits on '|' and the second on ','. An
                                    // empty payload nulls both arrays.
                                    case EM_NewPlayType.CollectIconJackPot:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.CollectIconJackPot = temp6[0].Split(char.Parse("|"));
                                            mi.CollectIconBonus = temp6[1].Split(char.Parse(","));
                                        }
                                        else
                                        {
                                            mi.CollectIconJackPot = null;
                                            mi.CollectIconBonus = null;
                                        }
                                        break;
                                    // Reads only the three current values; anything after the
                                    // first '_' is ignored.
                                    case EM_NewPlayType.OnceJackPot:
                                        if (temp4[1] != string.Empty)
                                        {
                                          
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));

                                            string[] temp7 = temp6[0].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);
                                        }
                                        else
                                        {
                                            mi.OnceMinor = 0;
                                            mi.OnceMajor = 0;
                                            mi.OnceGrand = 0;
                                            mi.OnceCollectPos = null;
                                            mi.OnceRewardNum = 0;
                                        }
                                        break;
                                    case EM_NewPlayType.TopCollectMove:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.AllTopCollectNum = float.Parse(temp6[0]);
                                            mi.NowTopCollectNum = float.Parse(temp6[1]);
                                            mi.RewardTopCollectNum = int.Parse(temp6[2]);
                                        }
                                        else
                                        {
                                            mi.AllTopCollectNum = 0;
                                            mi.NowTopCollectNum = 0;
                                            mi.RewardTopCollectNum = 0;
                                        }
                                        break;
                                    // Overrides what 'i_n', 'i_ns' and 'ic_b' set earlier. Here
                                    // the bonus is parsed as a float, so fractional multipliers
                                    // are accepted.
                                    case EM_NewPlayType.WalletBar:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.IconNowNum = int.Parse(temp6[0]);
                                            mi.IconFullNum = int.Parse(temp6[1]);
                                            mi.IconBonus = float.Parse(temp6[2]);
                                        }
                                        else
                                        {
                                            mi.IconNowNum =0;
                                            mi.IconFullNum = 0;
                                            mi.IconBonus = 0;
                                        }
                                        break;
                                    // Also overrides the 'i_n' and 'i_ns' values, and in both
                                    // branches forces IconBonus to 0 and CollectMiniGame to false.
                                    case EM_NewPlayType.GeniesCollect:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.IconNowNum = int.Parse(temp6[0]);
                                            mi.IconFullNum = int.Parse(temp6[1]);
                                            mi.IconBonus = 0;
                                            mi.CollectMiniGame = false;
                                        }
                                        else
                                        {
                                            mi.IconNowNum = 0;
                                            mi.IconFullNum = 0;
                                            mi.IconBonus = 0;
                                            mi.CollectMiniGame = false;
                                        }
                                        break;
                                    // Payload is "num_all_anim", where anim is "key-a,b|key-c".
                                    // For example, "1_3_0-1,2|4-5" gives RespinNum 1, RespinAll 3
                                    // and RespinAnim {0:[1,2], 4:[5]}. A repeated key throws.
                                    case EM_NewPlayType.Respin:
                                        if (temp4[1] != string.Empty)
                                        {
                                            mi.RespinAnim.Clear();
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.RespinNum = int.Parse(temp6[0]);
                                            mi.RespinAll = int.Parse(temp6[1]);
                                            string[] temp7 = temp6[2].Split(char.Parse("|"));
                                            for (int j = 0; j < temp7.Length; j++)
                                            {
                                                int temp8 = 0;
                                                List<int> temp9 = new List<int>();
                                                string[] temp10 = temp7[j].Split(char.Parse("-"));
                                                temp8 = int.Parse(temp10[0]);
                                                string[] temp11 = temp10[1].Split(char.Parse(","));
                                                for (int z = 0; z < temp11.Length; z++)
                                                {
                                                    temp9.Add(int.Parse(temp11[z]));
                                                }
                                                mi.RespinAnim.Add(temp8,temp9);
                                            }
                                            mi.IfRespin = true;
                                        }
                                        else
                                        {
                                            mi.IfRespin = false;
                                            mi.RespinNum = -1;
                                            mi.RespinAll = 0;
                                            mi.RespinAnim.Clear();
                                        }
                                        break;
                                    case EM_NewPlayType.DragonsBar:
                                        {
                                            if (temp4[1] != string.Empty)
                                            {
                                                mi.Dragons = temp4[1];
                                            }
                                            else
                                            {
                                                mi.Dragons = string.Empty;
                                            }
                                        }
                                        break;
                                    // Payload is "poolId_values[_bets]". The level's Id joins
                                    // m_MissionPool under poolId, which is how JackPot_CallBack
                                    // finds the levels to update.
                                    case EM_NewPlayType.IndiaAllJackPot:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.AllJackPotID = int.Parse(temp6[0]);
                                            if (m_MissionPool.ContainsKey(mi.AllJackPotID))
                                            {
                                                m_MissionPool[mi.AllJackPotID].Add(mi.Id);
                                            }
                                            else
                                            {
                                                List<int> temp = new List<int>();
                                                temp.Add(mi.Id);
                                                m_MissionPool.Add(mi.AllJackPotID, temp);
                                            }
                                            string[] temp7 = temp6[1].Split(char.Parse(","));
                                            mi.AllJackPot.Clear();
                                            for (int z = 0; z < temp7.Length; z++)
                                            {
                                                mi.AllJackPot.Add(long.Parse(temp7[z]));
                                            }
                                            // Four values give panel type 1, a single value gives
                                            // 2, and two or three values give 0.
                                            if (temp7.Length > 3)
                                            {
                                                mi.AllJackPotPanelType = 1;
                                            }
                                            else if (temp7.Length == 1)
                                            {
                                                mi.AllJackPotPanelType = 2;
                                            }
                                            else
                                            {
                                                mi.AllJackPotPanelType = 0;
                                            }

                                            // The optional third group replaces AllJackPotBet with
                                            // float bet levels.
                                            if (temp6.Length > 2)
                                            {
                                                temp7 = temp6[2].Split(char.Parse(","));
                                                mi.AllJackPotBet.Clear();
                                                for (int z = 0; z < temp7.Length; z++)
                                                {
                                                    mi.AllJackPotBet.Add(float.Parse(temp7[z]));
                                                }
                                            }
                                        }
                                        break;
                                    // Like OneJackPot2, but without the base group.
                                    case EM_NewPlayType.OneJackPot:
                                        if (temp4[1] != string.Empty)
                                        {
                                            string[] temp6 = temp4[1].Split(char.Parse("_"));
                                            mi.OneJackPotGo = int.Parse(temp6[0]);
                                            mi.OneJackPotAll = int.Parse(temp6[1]);
                                            string[] temp7 = temp6[2].Split(char.Parse(","));
                                            mi.OnceMinor = long.Parse(temp7[0]);
                                            mi.OnceMajor = long.Parse(temp7[1]);
                                            mi.OnceGrand = long.Parse(temp7[2]);

                                        }
                                        break;
                                    case EM_NewPlayType.CollectSprite:
                                        {
                                            if (temp4[1] != string.Empty)
                                            {
                                                mi.CollectSprite9 = temp4[1];
                                            }
                                        }
                                        break;
                                    case EM_NewPlayType.CollectIconChIcon:
                                        {
                                            if (temp4[1] != string.Empty)
                                            {
                                                mi.CollectSprite12 = temp4[1];
                                            }
                                        }
                                        break;
                                    // Entry types with no case here are parsed for their number
                                    // only and otherwise ignored.
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Levels without 'pl' get an empty Dragons string. Levels with 'pl'
                            // but no DragonsBar keep the same empty default.
                            mi.Dragons = string.Empty; 
                        }

                        // Raw 'i_j' string, empty when absent.
                        if (null != xmlNodeList[i].Attributes["i_j"])
                        {
                            mi.JackPot = xmlNodeList[i].Attributes["i_j"].Value;
                        }
                        else
                        {
                            mi.JackPot = string.Empty;
                        }
                        if (null != xmlNodeList[i].Attributes["bets"])
                        {
                            mi.NewBet = xmlNodeList[i].Attributes["bets"].Value;
                        }
                        if (null != xmlNodeList[i].Attributes["btc"])
                        {
                            // Runs after 'pl', so the respin flags and SaveRespinBet set there
                            // already count toward this idle check.
                            if (mi.SaveRespinBet.Count == 0 && !mi.IfFreeSel && mi.FreeTime == 0  && mi.MiniGame == 0 && !mi.IfRespin && !mi.m_IfNewRespin && !mi.HasMedusaRespin)
                            {
                                mi.btc = xmlNodeList[i].Attributes["btc"].Value;
							}
							else
							{
								mi.btc = string.Empty;
							}
                        }
                        else
                        {
                            mi.btc = string.Empty;
                        }


                        //在这里单独操作存储错位查询位置
                        if (IsMissionIndexFiled(m_MissionType, mi.Index))
                        {
                            // Filing happens last, so a level dropped as a duplicate has still
                            // registered its Id in m_MissionPool above.
                            Debug.LogError("收到重复序号的关卡，关卡序号为:" + mi.Index);
                        }
                        else
                        {
                            switch (m_MissionType)
                            {
                                case "0":
                                    m_MissionDic0.Add(mi.Index, mi);
                                    break;
                                case "1":
                                    m_MissionDic1.Add(mi.Index, mi);
                                    break;
                                case "2":
                                    m_MissionDic2.Add(mi.Index, mi);
                                    break;
                                case "3":
                                    m_MissionDic3.Add(mi.Index, mi);
                                    break;
                                case "4":
                                    m_MissionDic4.Add(mi.Index, mi);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            //计算安装此顺序下的格子填充代码
            float temp_HeightVal = 260;
            // Layout constants: column width 260 (275 when ScenceType is "2"), vertical offset 120
            // for paired icons, and a starting x of -735.
            float temp_TopNum = 120;
            float temp_LeftVal = -735;
            float TempNowRowPosy = 0;
            float rowNum = 0f;
            // Emptied before the category-0 pass, which is the only pass that adds gaps.
            MissionJiange.Clear();
            if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
            {
                temp_HeightVal = 275;     
            }
            
            // Looks levels up by key i from 0 to Count-1, reached through
            // m_ControlMgr.m_DBMgr.m_MissionDB. A category's 'i' values must therefore run from 0
            // with no gaps, or the lookup throws KeyNotFoundException.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0.Count; i++)
            {
                // When PropagandaAfterIndex holds 0, a window column is reserved before the first
                // level and stored under key 0.
                if (i == 0
                    && m_ControlMgr.m_DBMgr.m_SettingDB.PropagandaAfterIndex.Contains(0))
                {
                    TempNowRowPosy = 0;
                    temp_LeftVal = temp_LeftVal + temp_HeightVal;
                    ActivityWindowInfo temp = new ActivityWindowInfo();
                    temp.IconPosX = temp_LeftVal;
                    temp.IconPosY = TempNowRowPosy;
                    ActivityWindowDic0.Add(0, temp);
                }
                {
                    // rowNum counts columns in halves and wholes. When it equals exactly 4 before
                    // a level, x moves 100 further and restarts the count. For example, two type-2
                    // icons plus one type-3 reach 4, so the next level starts after a gap. A count
                    // that steps from 3 to 5 does not match.
                    if (m_ControlMgr.m_PhoneHelper.ScenceType != "2" && m_ControlMgr.m_DBMgr.F_GetStrById(50000) != "101" && rowNum == 4)
                    {
                        temp_LeftVal = temp_LeftVal + 100;
                        rowNum = 0;
                        MissionJiange.Add(temp_LeftVal);
                    }

                    // Type 1 icons pair up: the first goes to y = 120 in a new column, the second
                    // to y = -120 in the same column. From -735, three such icons land at
                    // (-475,120), (-475,-120) and (-215,120).
                    if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconType == 1)
                    {
                        rowNum += 0.500f;
                        if (TempNowRowPosy == temp_TopNum)
                        {
                            TempNowRowPosy = -temp_TopNum;
                        }
                        else
                        {
                            TempNowRowPosy = temp_TopNum;

                            temp_LeftVal = temp_LeftVal + temp_HeightVal;
                        }

                        m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconPosX = temp_LeftVal;
                        m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconPosY = TempNowRowPosy;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconType == 2 || m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconType == 4)
                    {
                        // Types 2 and 4 take one centred column.
                        rowNum++;
                        TempNowRowPosy = 0;

                        temp_LeftVal = temp_LeftVal + temp_HeightVal;
                        m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconPosX = temp_LeftVal;
                        m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconPosY = TempNowRowPosy;
                    }
                    else
                    {
                        // Any other type takes two columns and is centred in them. From x -735
                        // with width 260, the icon lands at -345 and the next column base becomes
                        // -215 (1.5 plus 0.5 widths).
                        rowNum += 2;
                        TempNowRowPosy = 0;

                        temp_LeftVal = temp_LeftVal + temp_HeightVal / 2 * 3;
                        m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconPosX = temp_LeftVal;
                        m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].IconPosY = TempNowRowPosy;
                        temp_LeftVal = temp_LeftVal + temp_HeightVal / 2;
                    }


                    // Windows after a level are keyed by that level's Id, although the loop walks
                    // levels by Index.
                    int tempKey = m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[i].Id;
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.PropagandaAfterIndex.Contains(tempKey))
                    {
                        if (ActivityWindowDic0.ContainsKey(tempKey))
                        {
                            return;
                        }
                        // Resetting y to 0 makes the next type-1 icon open a new column instead of
                        // pairing under the window.
                        TempNowRowPosy = 0;
                        temp_LeftVal = temp_LeftVal + temp_HeightVal;
                        ActivityWindowInfo temp = new ActivityWindowInfo();
                        temp.IconPosX = temp_LeftVal;
                        temp.IconPosY = TempNowRowPosy;

                        ActivityWindowDic0.Add(tempKey, temp);
                    }
                }


            }
            // Categories 1 and 2 restart from -735 with the same column rules, but without gaps or
            // activity windows.
            temp_LeftVal = -735;
            TempNowRowPosy = 0;
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1.Count; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconType == 1)
                {
                    if (TempNowRowPosy == temp_TopNum)
                    {
                        TempNowRowPosy = -temp_TopNum;
                    }
                    else
                    {
                        TempNowRowPosy = temp_TopNum;

                        temp_LeftVal = temp_LeftVal + temp_HeightVal;
                    }
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconPosY = TempNowRowPosy;
                }
                else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconType == 2 || m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconType == 4)
                {
                    TempNowRowPosy = 0;

                    temp_LeftVal = temp_LeftVal + temp_HeightVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconPosY = TempNowRowPosy;
                }
                else
                {
                    TempNowRowPosy = 0;

                    temp_LeftVal = temp_LeftVal + temp_HeightVal / 2 * 3;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[i].IconPosY = TempNowRowPosy;
                    temp_LeftVal = temp_LeftVal + temp_HeightVal / 2;
                }
            }

            temp_LeftVal = -735;
            TempNowRowPosy = 0;
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2.Count; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconType == 1)
                {
                    if (TempNowRowPosy == temp_TopNum)
                    {
                        TempNowRowPosy = -temp_TopNum;
                    }
                    else
                    {
                        TempNowRowPosy = temp_TopNum;

                        temp_LeftVal = temp_LeftVal + temp_HeightVal;
                    }

                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconPosY = TempNowRowPosy;
                }
                else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconType == 2 || m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconType == 4)
                {
                    TempNowRowPosy = 0;

                    temp_LeftVal = temp_LeftVal + temp_HeightVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconPosY = TempNowRowPosy;
                }
                else
                {
                    TempNowRowPosy = 0;

                    temp_LeftVal = temp_LeftVal + temp_HeightVal / 2 * 3;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[i].IconPosY = TempNowRowPosy;
                    temp_LeftVal = temp_LeftVal + temp_HeightVal / 2;
                }
            }

            // Category 3 starts 100 units further right, at -635. Category 4 gets no positions, so
            // its IconPosX and IconPosY stay 0.
            temp_LeftVal = -635;
            TempNowRowPosy = 0;
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3.Count; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconType == 1)
                {
                    if (TempNowRowPosy == temp_TopNum)
                    {
                        TempNowRowPosy = -temp_TopNum;
                    }
                    else
                    {
                        TempNowRowPosy = temp_TopNum;

                        temp_LeftVal = temp_LeftVal + temp_HeightVal;
                    }

                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconPosY = TempNowRowPosy;
                }
                else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconType == 2 || m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconType == 4)
                {
                    TempNowRowPosy = 0;

                    temp_LeftVal = temp_LeftVal + temp_HeightVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconPosY = TempNowRowPosy;
                }
                else
                {
                    TempNowRowPosy = 0;

                    temp_LeftVal = temp_LeftVal + temp_HeightVal / 2 * 3;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconPosX = temp_LeftVal;
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[i].IconPosY = TempNowRowPosy;
                    temp_LeftVal = temp_LeftVal + temp_HeightVal / 2;
                }
            }






            // V_NeedMissionType must be set before this callback runs. Only categories "0" and "3"
            // also bring activity windows, and any other value, "4" included, leaves m_MissionDic
            // empty.
            switch (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType)
            {
                case "0":
                    foreach (var t in m_MissionDic0.Keys)
                    {
                        // The same MissionInfo objects are added, not copies, so changes made
                        // through m_MissionDic also show up in the category dictionary.
                        m_MissionDic.Add(t, m_MissionDic0[t]);
                    }
                    foreach (var t in ActivityWindowDic0.Keys)
                    {
                        ActivityWindowDic.Add(t, ActivityWindowDic0[t]);
                    }
                    break;
                case "1":
                    foreach (var t in m_MissionDic1.Keys)
                    {
                        m_MissionDic.Add(t, m_MissionDic1[t]);
                    }
                    break;
                case "2":
                    foreach (var t in m_MissionDic2.Keys)
                    {
                        m_MissionDic.Add(t, m_MissionDic2[t]);
                    }
                    break;
                case "3":
                    foreach (var t in m_MissionDic3.Keys)
                    {
                        m_MissionDic.Add(t, m_MissionDic3[t]);
                    }
                    foreach (var t in ActivityWindowDic3.Keys)
                    {
                        ActivityWindowDic.Add(t, ActivityWindowDic3[t]);
                    }
                    break;
                default:
                    break;
            }


            
            // Refreshes the lobby only when a ScencePanel object exists in the scene. The flags
            // below are set either way.
            if (GameObject.Find("ScencePanel"))
            {
                GameObject.Find("ScencePanel").GetComponent<SelScenceMgr>().InitAllMissionBox();
            }
            // HasMissionInfo and HasCheckMission are raised only after the catalogue, positions
            // and merge are complete, so readers of the flags see a full rebuild.
            m_ControlMgr.m_PhoneHelper.HasMissionInfo = true;
            m_ControlMgr.m_PhoneHelper.HasCheckMission = true;
            
            Debug.LogError("关卡信息加载完成");
        }
    }

    /// <summary>
    /// Asks the server for tournament notices; the answer arrives in Race_CallBack.
    /// </summary>
    public void F_GetRaceInfo()
    {
        NetManager.RequestCallbackStringTable tempStr = Race_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getTourNotice", null, tempStr, false);
    }

    /// <summary>
    /// Parses root/notices/notice elements into m_ScenceTournament and queues each new id. Ids
    /// already stored are skipped, even if their bonus or name has changed.
    /// </summary>
    public void Race_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        Debug.Log("Jackpot日志：" + xml);
        
        XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/notices/notice");

        if (null != xmlNodeList)
        {
            if (xmlNodeList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                // Each notice must carry id, type, sid, name and bonus; type and sid must be
                // integers.
                string tempId = xmlNodeList[i].Attributes["id"].Value;
                if (!m_ScenceTournament.ContainsKey(tempId))
                {
                    ScenceJackPotInfo temp = new ScenceJackPotInfo();
                    temp.id = tempId;
                    temp.type = int.Parse(xmlNodeList[i].Attributes["type"].Value);
                    temp.sid = int.Parse(xmlNodeList[i].Attributes["sid"].Value);
                    temp.name = xmlNodeList[i].Attributes["name"].Value;
                    temp.bonus = xmlNodeList[i].Attributes["bonus"].Value;
                    m_ScenceTournament.Add(tempId, temp);
                    m_ScenceTournamentIndex.Add(tempId);
                }
            }
            // Sends JackPotMissonOk with "2" even when every notice was a duplicate. An answer
            // with no notices returns earlier and sends nothing.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "2");

        }
    }

    /// <summary>
    /// Asks the server for jackpot pools and notices; the answer arrives in JackPot_CallBack.
    /// </summary>
    public void F_GetJackPotInfo()
    {
        NetManager.RequestCallbackStringTable tempStr = JackPot_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getJackpot", null, tempStr, false);
    }

    /// <summary>
    /// First writes pool values into every registered level, then queues new jackpot notices. An
    /// answer with no pool elements returns before its notices are read.
    /// </summary>
    public void JackPot_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        Debug.Log("Jackpot日志：" + xml);
        XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/pool");

        if (null != xmlNodeList)
        {
            if (xmlNodeList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                int tempId = int.Parse(xmlNodeList[i].Attributes["id"].Value);
                string[] tempValue = xmlNodeList[i].Attributes["value"].Value.Split(char.Parse(","));
                // Pools with no registered levels are skipped. Registrations come only from
                // IndiaAllJackPot payloads of the last level answer.
                if (m_MissionPool.ContainsKey(tempId))
                {
                    foreach (var t in m_MissionPool[tempId])
                    {
                        for (int j = 0; j < tempValue.Length; j++)
                        {
                            // Looks up the level by Id in m_MissionDic, so levels outside the
                            // selected category are skipped and logged as not found. Value j
                            // overwrites AllJackPot[j], so a level needs at least as many slots as
                            // the pool sends.
                            if (F_GetChapterInfoById(t) != null)
                            {
                                F_GetChapterInfoById(t).AllJackPot[j] = long.Parse(tempValue[j]);
                            }
                        }
                    }
                }
            }
            // "0" reports that pool values were refreshed, whether or not any level matched.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "0");
        }





        // Notices are read from the same loaded document, so they must arrive in the same answer
        // as the pools.
        xmlNodeList = m_xmlDoc.SelectNodes("root/notice");

        if (null != xmlNodeList)
        {
            if (xmlNodeList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                string tempId = xmlNodeList[i].Attributes["id"].Value;
                if (!m_ScenceJackPot.ContainsKey(tempId))
                {
                    ScenceJackPotInfo temp = new ScenceJackPotInfo();
                    temp.id = tempId;
                    temp.type = int.Parse(xmlNodeList[i].Attributes["type"].Value);
                    temp.sid = int.Parse(xmlNodeList[i].Attributes["sid"].Value);
                    temp.name = xmlNodeList[i].Attributes["name"].Value;
                    temp.bonus = xmlNodeList[i].Attributes["bonus"].Value;
                    m_ScenceJackPot.Add(tempId, temp);
                    m_ScenceJackPotIndex.Add(tempId);
                }
            }
            // "1" reports the notice step, sent even when every id was already known.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "1");
        }
    }


    /// <summary>
    /// The same two steps as JackPot_CallBack, but reading pools and notices under root/pools. The
    /// early returns match: no pool elements means the notices are not read.
    /// </summary>
    public void JackPot_CallBack2(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        Debug.Log("Jackpot日志：" + xml);
        // Each pool needs an integer id and a comma list of longs; registered levels get the
        // values position by position.
        XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/pools/pool");

        if (null != xmlNodeList)
        {
            if (xmlNodeList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                int tempId = int.Parse(xmlNodeList[i].Attributes["id"].Value);
                string[] tempValue = xmlNodeList[i].Attributes["value"].Value.Split(char.Parse(","));
                if (m_MissionPool.ContainsKey(tempId))
                {
                    foreach (var t in m_MissionPool[tempId])
                    {
                        for (int j = 0; j < tempValue.Length; j++)
                        {
                            if (F_GetChapterInfoById(t) != null)
                            {
                                F_GetChapterInfoById(t).AllJackPot[j] = long.Parse(tempValue[j]);
                            }
                        }
                    }
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "0");
        }





        // Notices nested under root/pools, deduplicated and queued exactly as in JackPot_CallBack.
        xmlNodeList = m_xmlDoc.SelectNodes("root/pools/notice");

        if (null != xmlNodeList)
        {
            if (xmlNodeList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                string tempId = xmlNodeList[i].Attributes["id"].Value;
                if (!m_ScenceJackPot.ContainsKey(tempId))
                {
                    ScenceJackPotInfo temp = new ScenceJackPotInfo();
                    temp.id = tempId;
                    temp.type = int.Parse(xmlNodeList[i].Attributes["type"].Value);
                    temp.sid = int.Parse(xmlNodeList[i].Attributes["sid"].Value);
                    temp.name = xmlNodeList[i].Attributes["name"].Value;
                    temp.bonus = xmlNodeList[i].Attributes["bonus"].Value;
                    m_ScenceJackPot.Add(tempId, temp);
                    m_ScenceJackPotIndex.Add(tempId);
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "1");
        }
    }
}
