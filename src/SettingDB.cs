/*
 * Holds player settings and server-supplied game data behind one DataBase subclass. F_InitData
 * resolves file paths under m_DBMgr.V_ResPath and moves a legacy comma-separated settings file and
 * a bet file into PlayerPrefs, deleting both. It also loads the pending purchase queue, which
 * stays on disk, and clears a resource folder. After that, most settings are read and written
 * straight through PlayerPrefs properties, and account keys end in _1 or _2 depending on
 * m_PhoneHelper.IfNewServer. Server replies arrive as XML strings, either in callbacks passed to
 * m_WebHelper.F_PostInfoGetResult or in public callback methods. Each one parses into the single
 * shared m_xmlDoc, fills rank tables, news, promotion boxes, activities, daily tasks or offers,
 * and many then raise an m_EventMgr event.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class SettingDB : DataBase {
    /// <summary>
    /// Legacy settings file read once by LoadMissionInfo and deleted afterwards. F_InitData picks
    /// one of two file names for it depending on a string looked up from m_DBMgr.
    /// </summary>
    private string m_savePath = string.Empty;
    /// <summary>
    /// Second legacy file, read by LoadMissionInfo2 into the PlayerPrefs keys ending in _2 and then
    /// deleted.
    /// </summary>
    private string m_savePath2 = string.Empty;
    /// <summary>
    /// Bet file read by LoadUseBetInfo and deleted after its values are copied into the PersonalBet
    /// preference; SaveBetInfo writes to the same path.
    /// </summary>
    private string m_BetPath = string.Empty;
    private string m_ResPath = string.Empty;
    private string m_WelPath = string.Empty;
    private string m_NextLevelPath = string.Empty;
    private string m_FirstBuyPath = string.Empty;
    /// <summary>
    /// File holding the pending purchase queue. Unlike the other legacy files it is kept on disk
    /// and rewritten by SavePurchaseInfo after every change to m_PurchaseFile.
    /// </summary>
    private string m_PurchasePath = string.Empty;
    /// <summary>
    /// Text that SaveTestInfo writes to m_TestPath. LoadTestInfo and F_SaveTest replace it before
    /// each write.
    /// </summary>
    private string m_TestSave = "0";
    private string m_TestPath = string.Empty;

    /// <summary>
    /// In-memory settings record. LoadMissionInfo writes defaults into it when a legacy row is too
    /// short to hold a column, and GetSavFileStr and GetSavFileStr2 serialise it back to a comma
    /// line.
    /// </summary>
    private SettingInfo m_BaseInfoFile = new SettingInfo();
    /// <summary>
    /// Background index and the day it was chosen; LoadFirstPayInfo advances the index once a
    /// calendar day has passed and saves it through GetSavFirstPayFileStr.
    /// </summary>
    private FirstBuyInfo m_FirstBuyInfoFile = new FirstBuyInfo();
    /// <summary>
    /// Pending purchase queue. AddPurchase appends at the back, GetLastPurchase and
    /// DeleteLastPurchase work on the front, and DeleteEndPurchase removes the back, so the front
    /// is the oldest record still stored.
    /// </summary>
    private List<PuchaseInfo> m_PurchaseFile = new List<PuchaseInfo>();
    /// <summary>
    /// Purchase offers filled by ActivityPurchases_CallBack. Propaganda_CallBack and
    /// PreferentialInfo_CallBack2 draw a random entry from it for type 0 items, so it must be
    /// filled before those callbacks run for the draw to happen.
    /// </summary>
    public List<APurchases> m_aPurchases = new List<APurchases>();

    /// <summary>
    /// Set to 1 by SaveNoviceTipsInfo; GetSavFileStr writes it into the novice-tips column of the
    /// Amazon and Google layouts.
    /// </summary>
    private int m_ifNoviceTipsSave;
    private int m_ifNewNoviceTipsSave;

    /// <summary>
    /// One XmlDocument shared by every callback. Each LoadXml replaces the previous content, so a
    /// callback must finish reading its nodes before it hands XML to another parser that reloads
    /// this document.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();
    //自己的积分
    private RankInfo m_SelfRank = new RankInfo();
    /// <summary>
    /// Player statistics filled by SelfLog_CallBack and exposed through V_SelfLog; fields keep
    /// their last values when a reply lacks the player node.
    /// </summary>
    private WinsLog m_SelfLog = new WinsLog();
    /// <summary>
    /// Ticks of the last news reply that contained a news list; 0 at start, so the first
    /// F_GetAllNews call always sends a request.
    /// </summary>
    private long m_LastNewTicks = 0;
    /// <summary>
    /// Minimum gap between news requests in DateTime ticks: 10000 ticks per millisecond × 1000 × 60
    /// × 30 = 18,000,000,000 ticks, which is 30 minutes.
    /// </summary>
    private const long m_differNewTicks = 10000L * 1000 * 60 * 30;

    /// <summary>
    /// Backing field for V_ShowActiveIndex; nothing here reads it apart from that property.
    /// </summary>
    private int m_ShowIndex = 0;
    /// <summary>
    /// One-shot flag: V_NeedShowRate returns true once after it is set, then clears it.
    /// </summary>
    private bool m_NeedShowRate = false;
    /// <summary>
    /// Remaining-time values copied from the leftTime attributes of the week and month nodes in the
    /// ranking reply, in whatever unit the server sends.
    /// </summary>
    private int m_WeekRankTime;
    private int m_MonthRankTime;

    /// <summary>
    /// Welcome text read by LoadWelInfo; F_SaveWel replaces it in memory only.
    /// </summary>
    private string m_WelInfo = string.Empty;
    private string m_NextLevelInfo = string.Empty;
    private string m_TestInfo = "0";

    /// <summary>
    /// Account values that GetSavFileStr writes instead of the live m_BaseInfoFile ones when
    /// IfNewServer is not 0.
    /// </summary>
    private EM_AccoutStyle M_IsFBLoginOld;
    private string m_UsedUserIdOld = "0";
    private string m_FBNickOld = "0";
    private string m_FBUserIdOld = "0";

    public string V_BagPid;
    public string V_BagValue;
    public string V_BagPrice;
    public string V_BagContent;
    public string V_VpiPoint;
    public string V_BagPlayId;
    public string V_BagPlayName;
    public string V_BagPlayContent;
    public string V_BagPayLeftTime;
    public string V_BagLeftTime;

    /// <summary>
    /// afterLevelId values of the promotion boxes from the last Propaganda_CallBack. Cleared on
    /// each call, and a repeated value is logged and stored once.
    /// </summary>
    public List<int> PropagandaAfterIndex = new List<int>();

    /// <summary>
    /// One daily task entry built by DailyTasks_CallBack and keyed by its index in DailyTasksDic.
    /// The flag fields keep the server's "true"/"false" strings, and each default stays when its
    /// attribute is absent.
    /// </summary>
    public class DailyTasks
    {
        public int indexTask = 0;
        public long targetTask = 0;
        public long finishTask = 0;
        public long bonusTask = 0;
        public string iconTask = string.Empty;
        public string contentTask = string.Empty;
        public string isFinishTask = "false";
        public string isCollectTask = "false";
        public string pop = "false";
        public string type = "0";
    }
    /// <summary>
    /// One leaderboard row. info holds the score already formatted with "n0", so 1234567 becomes
    /// "1,234,567" in a culture that groups by thousands. bonus is formatted the same way or left
    /// empty, and avatar is "0" when the server sends none.
    /// </summary>
    public class RankInfo {
        public string Index;
        public string info;
        public string Nick;
        public string FBId = string.Empty;
        public string bonus = string.Empty;
        public string desc = string.Empty;
        public string avatar = "0";
    }

    /// <summary>
    /// News entry from newInfo_CallBack, stored in m_NewInfo under Index. IsNew holds the stu
    /// attribute, and F_IsHasNewsInToday looks for the value 0.
    /// </summary>
    public class NewInfo
    {
        /// <summary>
        /// 顺序
        /// </summary>
        public int Index;
        public string title;
        public string info;
        /// <summary>
        /// 是否有按钮
        /// </summary>
        public bool HasBtn;
        /// <summary>
        /// 按钮显示
        /// </summary>
        public string BtnName;
        /// <summary>
        /// 按钮网址
        /// </summary>
        public string Url;
        public int IsNew;
        public string NewsTime;
    }
    /// <summary>
    /// Activity built by PreferentialInfo_CallBack2 and stored in m_ActiveInfo under its 1-based
    /// position in the reply. Rate and RateFirst fall back to 1 when missing, and TimePos falls
    /// back to 99999,99999.
    /// </summary>
    public class ActivityInfo
    {
        public int randomPurchases;
        public string Id;
        public int index;
        public int type;
        public List<int> ActType = new List<int>();
        public string ActiveImgAdd;
        public string CloseImgAdd;
        public string GotoImgAdd;
        public string GotoUrl;
        /// <summary>
        /// CloseInfo and GotoInfo come from a four-number comma list reordered so the third and
        /// fourth numbers land in x and y and the first two in z and w.
        /// </summary>
        public Vector4 CloseInfo;
        public Vector4 GotoInfo;
        public int CountTime;
        public Vector2 TimePos;
        public string info;
        public float PassTime;
        public float Rate;
        public float RateFirst;
        public string piggy = string.Empty;

        ///////////////////////////////////
        public int BtnType;
        public string Pid;
        public string Gold;
        public string TimeCoins;
        public string TimePrice;
    }
    /// <summary>
    /// One purchase offer from ActivityPurchases_CallBack; pid is what a type 0 promotion box or
    /// activity copies when this entry is drawn at random.
    /// </summary>
    public class APurchases
    {
        public string pid = string.Empty;
        public long value;
        public int vippo;
        public float price;
    }

    //暂时仅仅作为当前读取的活动信息，服务器下达一次活动，服务器给多少条信息，就会有多少个该数据，
    //并且会覆盖，具体使用时每次赋值
    public static ActivityInfo2 m_RActiveInfo = new ActivityInfo2();
    /// <summary>
    /// Shape of the static m_RActiveInfo filled by GetRandomActInfo_CallBack. It is static, so
    /// every SettingDB instance shares it. It is overwritten field by field, so fields that the
    /// current activity type does not set keep the values from an earlier reply.
    /// </summary>
    public class ActivityInfo2
    {
        public string Id;
        public int index;
        public int type;
        public List<int> ActType = new List<int>();
        public string ActiveImgAdd;
        public string CloseImgAdd;
        public string GotoImgAdd;
        public string GotoUrl;
        public Vector4 CloseInfo;
        public Vector4 GotoInfo;
        public Vector4 CoinsInfo;
        public Vector4 PriceInfo;
        public string Pid;
        public string Coins;
        public string Price;
    }

    //宣传框设置，type= 0：内购商品 1：关卡游戏 2：游戏中商品 3：限时购买 4：极速宝箱 5：交叉推广 
    //6：老虎机玩法说明 7：金猪投资箱 8：金猪攒钱罐 9：金猪出生 10：金猪钱罐扣款 11：vip会员卡 12：小猪存钱位置
    public class PropagandaInfo
    {
        /// <summary>
        /// Index into m_aPurchases drawn when type is 0 and the list is not empty.
        /// Propaganda_CallBack then replaces PropagandaValue with that entry's pid.
        /// </summary>
        public int randomPurchases;
        public string Id;
        public int index;
        public int type;
        public string PropagandaImg;
        public string PropagandaValue = string.Empty;
        public int afterLevelId;
        public string piggy = string.Empty;
    }

    /// <summary>
    /// Offers shown when coins run out. The four lists are parallel: position i of info, coins,
    /// points and prices comes from the same pay node in NotEnoughCoinsInfo_CallBack.
    /// </summary>
    public class NotEnoughCoinsInfo
    {
        public int ifShopFirst;
        public bool IfAd;
        public List<string> info = new List<string>();
        public List<string> coins = new List<string>();
        public List<string> points = new List<string>();
        public List<string> prices = new List<string>();
    }

    /// <summary>
    /// 自己记录
    /// </summary>
    public class WinsLog
    {
        /// <summary>
        /// 当前等级，左等级id，左等级名称，右等级id，右等级名称
        /// </summary>
        public int MyLevel;
        /// <summary>
        /// 当前等级，左等级id，左等级名称，右等级id，右等级名称
        /// </summary>
        public int LeftLevel;
        /// <summary>
        /// 当前等级，左等级id，左等级名称，右等级id，右等级名称
        /// </summary>
        public string LeftName;
        /// <summary>
        /// 当前等级，左等级id，左等级名称，右等级id，右等级名称
        /// </summary>
        public int RightLevel;
        /// <summary>
        /// 当前等级，左等级id，左等级名称，右等级id，右等级名称
        /// </summary>
        public string RightName;
        /// <summary>
        /// 最高赢取
        /// </summary>
        public string HightWin = "0";
        /// <summary>
        /// 最高赢取比赔率
        /// </summary>
        public string Hightration = "1:1";
        /// <summary>
        /// 免费旋转次数
        /// </summary>
        public string FreeSpin = "0";
        /// <summary>
        /// 迷你玩法次数
        /// </summary>
        public string MiniGame = "0";
        /// <summary>
        /// 比赛最高赢取数量
        /// </summary>
        public string RaceHighWin = "0";
        /// <summary>
        /// 下一等级所需成就
        /// </summary>
        public string NextLevelExp = "0";
        /// <summary>
        /// 下一等级获得金币
        /// </summary>
        public string NextLevelBonus = "0";
        /// <summary>
        /// 下一等级解锁投注
        /// </summary>
        public string NextLevelBet = "0";
    }
    /// <summary>
    /// One entry of the t_history attribute parsed by SelfLog_CallBack, read in the order index,
    /// missionName, rank, reward, WinTime, so rank comes before reward in the source text.
    /// </summary>
    public class ScenceHistoryInfo
    {
        public int index;
        public string missionName;
        public string reward;
        public string rank;
        public string WinTime;
    }
    /// <summary>
    /// Novice tip progress values held in memory only; they start at 1 on every run and change only
    /// through their V_ properties.
    /// </summary>
    private int m_ifNoviceTipsSecond = 1;
    private int m_ifNoviceTipsThird = 1;
    private int m_ifNoviceTipsFourth = 1;
    private int m_ifNoviceTipsFifthth = 1;
    private int m_ifNoviceTipsSixth = 1;
    /// <summary>
    /// 0:没有翻过新手提示，1：第一个新手提示，2：第二个新手提示，3：第三个新手提示
    /// </summary>
	public int V_NewNoviceTips = 1;
    /// <summary>
    /// In-memory novice tip values, 0 at start and changed only through the matching
    /// V_NewIfNoviceTips_ properties.
    /// </summary>
    private int m_NewIfNoviceTips_0;
    private int m_NewIfNoviceTips_00;
    private int m_NewIfNoviceTips_000;
    private int m_NewIfNoviceTips_1;
    private int m_NewIfNoviceTips_2;
    private int m_NewIfNoviceTips_3;
    private int m_NewIfNoviceTips_4;
    private int m_NewIfNoviceTips_5;
    private int m_NewIfNoviceTips_6;
    private int m_NewIfNoviceTips_7;
    private int m_NewIfNoviceTips_8;
    private int m_NewIfNoviceTips_9;
    private int m_NewIfNoviceTips_10;
    private int m_NewIfNoviceTips_11;
    /// <summary>
    /// First-purchase offer filled by FirstPurch_CallBack when the platform is Google; V_PurchInfo
    /// exposes or replaces it.
    /// </summary>
    private FirstPurchInfo m_PurchInfo = new FirstPurchInfo();

    //返利
    private string m_ifRebate = string.Empty;

    /// <summary>
    /// Backing value of V_ClickTop1, 1 at start.
    /// </summary>
    private int m_ClickTop1 = 1;
    /// <summary>
    /// Ranking type last requested by F_GetAllPlayerRank; AllPlayerRank_CallBack1 compares the week
    /// node's type to it and drops a reply for another type.
    /// </summary>
    private int m_RankIndex;
    /// <summary>
    /// Set true by Propaganda_CallBack when the set of promotion ids changes. Nothing in the
    /// callback sets it back to false, so it stays true until v_IfChangePropaganda is assigned
    /// false.
    /// </summary>
    private bool m_IfChangePropaganda = false;
    /// <summary>
    /// When true, the next GetRandomActInfo_CallBack clears it and ignores that reply without
    /// touching m_RActiveInfo.
    /// </summary>
    public bool StopRandomCallBack;

    /// <summary>
    /// mission下的中奖统计信息
    /// </summary>
    public string SpinMission_canCollect = "false";
    /// <summary>
    /// Spin mission progress from SpinMission; all six values go back to their initial values when
    /// a reply has no target node.
    /// </summary>
    public int SpinMission_targetCount = 0;
    public int SpinMission_spinCount = 0;
    public long SpinMission_bonus = 0;
    public long SpinMission_win = 0;
    public long SpinMission_targetWin = 0;
    /// <summary>
    /// action下的中奖统计转盘
    /// </summary>
    public string SpinTurntable2_Type = "0";
    /// <summary>
    /// Pop state of the second turntable; SpinTurntable2 resets it to "0" when the reply has no
    /// lucky node.
    /// </summary>
    public string SpinTurntable2_Active = "0";
    public string SpinTurntable2_value;
    public string SpinTurntable2_pid;
    public string SpinTurntable2_price;
    public string[] SpinTurntable2_wheel;
    public string SpinTurntable2_vippo;
    /// <summary>
    /// Turntable values from SpinTurntable; each one is overwritten only when its attribute is
    /// present and reset to these initial values when the multiplier node is missing.
    /// </summary>
    public string SpinTurntable_base = "0";
    public string SpinTurntable_price = "0";
    public string[] SpinTurntable_value;
    public string SpinTurntable_pid;
    public string SpinTurntable_m = "1";
    public string SpinTurntable_collect = "0_0";
    public string SpinTurntable_maxCount = "0";
    public string SpinTurntable_buyCount = "0";
    public string SpinTurntable_spinCount = "0";
    public string[] SpinTurntable_goldValue;
    public string SpinTurntable_goldSpinCount = "0";
    /// <summary>
    /// First-buy offer from FirstBuy_CallBack, cleared to empty or 0 when the reply has no first
    /// node.
    /// </summary>
    public string FiristBuy_pid = string.Empty;
    public long FirstBuy_value = 0;
    public long FirstBuy_vippo = 0;
    public float FirstBuy_price = 0;
    public long FirstBuy_remainder = 0;
    //广告播放名单
    public List<string> InterstitialAD = new List<string>();
    /// <summary>
    /// Video ad settings from the video node of DailyTasks_CallBack, reset to "0" and empty when
    /// that node is missing.
    /// </summary>
    public string IsAd = "0";
    public string Advertiser = string.Empty;
    /// <summary>
    /// Totals from the dailyTasks node. Unlike the per-task data, these keep their previous values
    /// when a reply has no dailyTasks node.
    /// </summary>
    public int LeftAllTasks = 0;
    public long BonusAllTasks = 0;
    public string IsCollectAllTasks = "false";
    public string pop = "false";
    public string TaskReset = "false";
    public float LeftTimeAllTasks = 0;
    /// <summary>
    /// Ad playback state exposed for other code; nothing here reads or writes these two fields.
    /// </summary>
    public bool AdPlayStatic;
    public string AdPlayIsComplete = "false";
    /// <summary>
    /// Sorted by task index, so iteration yields tasks in ascending index order whatever order the
    /// server sent them in.
    /// </summary>
    public SortedDictionary<int, DailyTasks> DailyTasksDic = new SortedDictionary<int, DailyTasks>();
    /// <summary>
    /// Backing value of V_RateAward, "0" at start.
    /// </summary>
    private string m_RateAward = "0";
    /// <summary>
    /// V_RateCoinsMission receives the rateBonus attribute of any daily task that carries one; when
    /// several do, the last one parsed wins.
    /// </summary>
    public long V_RateCoinsMission = 0;
    public long V_RateCoins = 0;
 
    /// <summary>
    /// Paths are set before the loaders run because each loader reads its path field.
    /// LoadMissionInfo applies the sound settings, LoadUseBetInfo migrates the bet, and
    /// LoadPurchaseInfo restores the queue before DeledOldMission removes the mission resource
    /// folder.
    /// </summary>
    public override void F_InitData()
    {
        // The legacy save file name depends only on whether the string stored under this id equals
        // the literal compared here.
        if (m_ControlMgr.m_DBMgr.F_GetStrById(50000) == "21411")
        {
            m_savePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "le3.ach");
        }
        else
        {
            m_savePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "le.ach");
        }
        // The second legacy file and the bet and purchase files always use fixed names under the
        // same resource folder.
        m_savePath2 = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "le2.ach");
        m_BetPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "Be.ach");
        m_PurchasePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "Pe.ach");

        Debug.Log("讀取地址爲：" + m_savePath);
        // Must run before anything reads soundOpen or effectOpen, because it copies legacy values
        // into those PlayerPrefs keys and then applies them to m_SoundMgr.
        LoadMissionInfo();
        LoadUseBetInfo();
        LoadPurchaseInfo();
        // Runs last, after the settings have been migrated; it removes every file under the "ms"
        // folder inside V_ResPath on each start.
        DeledOldMission();
    }
    protected override void CheckAllDataReal()
    {

    }
    public override void F_GetGameDataFromServer()
    {
    }
    public override void F_ReSetData()
    {
    }
    private void DeledOldMission()
    {
        // Builds V_ResPath/ms and hands it to m_ResHelper, which deletes the files under it.
        string MissionResPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "ms");
        m_ControlMgr.m_ResHelper.F_DelPathAllFile(MissionResPath);
    }
    /// <summary>
    /// Migrates the legacy settings file into PlayerPrefs. Each non-empty line is split on commas,
    /// brought to a common column layout, copied key by key into PlayerPrefs, saved, and the file
    /// is then deleted. Any exception deletes the file as well, so a damaged file is read at most
    /// once. SettingApply afterwards pushes the sound flags to m_SoundMgr whether or not a file was
    /// found.
    /// </summary>
    private void LoadMissionInfo()
    {
        try
        {
            // ConfigHelper loads the whole file and exposes its lines by index through
            // V_SavLineNum and F_GetSavFileByLine.
            ConfigHelper m_ConfigRead = new ConfigHelper();
            //连接成功读取文档
            if (m_ConfigRead.F_ReadSavFile(m_savePath) == true)
            {
                for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
                {
                    //读取行
                    string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                    // Blank lines are skipped and leave PlayerPrefs untouched.
                    if (tempStr != string.Empty)
                    {
                        //将行内所有数据解析出来
                        string[] tempInfos = tempStr.Split(',');

                        // Logs the raw field count before normalisation, which shows which of the
                        // layout branches below the row takes.
                        Debug.LogError("存檔切分出多少個數："+tempInfos.Length);

                        // A row of 1 to 22 fields is the shortest layout written by GetSavFileStr
                        // (22 fields when the platform is neither Amazon nor Google). Five
                        // defaults are inserted at position 7 so later columns move up to the
                        // positions read below. For a 22-field row, RaceNotice moves from 7 to 12
                        // and GoogleFileNum from 21 to 26, giving 27 fields. A row with fewer than
                        // 7 fields makes InsertRange throw, and the catch then deletes the file.
                        if (tempInfos.Length > 0 && tempInfos.Length <= 22)
                        {
                            // Defaults for positions 7 to 11: LastPlayMissionIndex, Clean4_5Res,
                            // IfNoviceTips, Clean2_8IconRes and the news time placeholder,
                            // matching the order of the Google layout.
                            string[] tempInfos2 = new string[5] { "0", "1", "0", "1", "0_0_0_0_0_0" };

                            List<string> str_list = new List<string>();
                            for (int i = 0; i < tempInfos.Length; i++)
                            {
                                str_list.Add(tempInfos[i]);
                            }
                            // InsertRange puts the five defaults at positions 7–11 and pushes the
                            // original fields from position 7 onward back by five.
                            str_list.InsertRange(7, tempInfos2);

                            tempInfos = str_list.ToArray();

                        }
                        //處理版號不正常現象（舊版本出現）
                        else if(tempInfos.Length >= 28)
                        {
                            // Rows of 28 or more fields are reshuffled. For a 28-field row, field
                            // 11 is removed, field 24's value is inserted at position 21, and the
                            // field now at 25 (original 25) is removed, leaving 27 fields. The
                            // original field 24 then sits at both 21 and 24. Rows of 23 to 27
                            // fields skip both branches and are read as they are.
                            List<string> str_list = new List<string>(tempInfos);
                            str_list.RemoveAt(11);

                            string tic = tempInfos[24];
                            str_list.Insert(21,tic);

                            str_list.RemoveAt(25);

                            Debug.LogError("存檔切分处理后："+str_list.Count);
                            tempInfos = str_list.ToArray();
                        }

                        // From here on, the loader reads the Google layout of GetSavFileStr: 0–6
                        // account and sound, 9 novice tips, 11 news time, 12–15 notices and tips,
                        // 17–26 app counters, rebates and rate bonus. Indices 4, 7, 8, 10 and 16
                        // are not copied.
                        if (tempInfos.Length > 0)
                        {
                            // int.Parse throws on a non-numeric field, which sends control to the
                            // catch and deletes the file.
                            PlayerPrefs.SetInt("IsFBLogin_1", int.Parse(tempInfos[0]));

                            PlayerPrefs.SetInt("soundOpen", int.Parse(tempInfos[1]));


                            PlayerPrefs.SetInt("effectOpen", int.Parse(tempInfos[2]));

                            PlayerPrefs.SetString("UsedUserId_1", tempInfos[3]);
                            //buycoin是手机配置，不在这处理


                            if (tempInfos.Length >= 5)
                            {
                                //沒用到的tic
                            }
                            // Each optional column below follows one pattern. When the row is long
                            // enough, the value goes to PlayerPrefs. When it is too short, the
                            // default goes into m_BaseInfoFile instead, and the PlayerPrefs key
                            // keeps any earlier value or falls back to its getter default.
                            if (tempInfos.Length >= 6)
                            {
                                PlayerPrefs.SetString("FBNick_1", tempInfos[5]);
                            }
                            else { m_BaseInfoFile.FBNick = "0"; }
                            if (tempInfos.Length >= 7)
                            {
                                PlayerPrefs.SetString("FBUserId_1", tempInfos[6]);

                            }
                            else { m_BaseInfoFile.FBUserId = "0"; }
                            // Columns 7 and 8 hold values that are not migrated; only the
                            // short-row defaults are written to m_BaseInfoFile.
                            if (tempInfos.Length >= 8)
                            {
                            }

                            else { m_BaseInfoFile.LastPlayMissionIndex = 0; }
                            if (tempInfos.Length >= 9)
                            {
                                //沒用到的tic
                            }
                            else { m_BaseInfoFile.Clean4_5Res = 0; }
                            // Column 9 holds the novice tips flag; a widened short row gets "0"
                            // here from the inserted defaults.
                            if (tempInfos.Length >= 10)
                            {
                                PlayerPrefs.SetInt("IfNoviceTips", int.Parse(tempInfos[9]));
                            }
                            else { m_BaseInfoFile.IfNoviceTips = 0; }
                            // The length test is 12 rather than 11 because the column read is
                            // index 11, the news time; index 10 is skipped.
                            if (tempInfos.Length >= 12)
                            {
                                PlayerPrefs.SetString("m_NewsTime", tempInfos[11]);
                            }
							else
							{
								m_BaseInfoFile.m_NewsTime = "0_0_0_0_0_0";
							}
                            if (tempInfos.Length >= 13)
                            {
								
                                PlayerPrefs.SetInt("RaceNotice", int.Parse(tempInfos[12]));
                            }
                            else { m_BaseInfoFile.RaceNotice = 0; }
                            if (tempInfos.Length >= 14)
                            {
                                PlayerPrefs.SetInt("InfoNotice", int.Parse(tempInfos[13]));
                            }
                            else { m_BaseInfoFile.InfoNotice = 0; }
                            if (tempInfos.Length >= 15)
                            {
								
                                PlayerPrefs.SetInt("WildTips", int.Parse(tempInfos[14]));
                            }
                            else { m_BaseInfoFile.WildTips = 0; }
                            if (tempInfos.Length >= 16)
                            {
								
                                PlayerPrefs.SetInt("DoubleTips", int.Parse(tempInfos[15]));
                            }
                            else { m_BaseInfoFile.DoubleTips = 0; }
                            // Index 16 is skipped; the app counters start at 17. Empty fields are
                            // tested before int.Parse so they do not throw.
                            if (tempInfos.Length >= 18)
                            {
                                // An empty field keeps the PlayerPrefs key unchanged and only
                                // resets the in-memory copy.
                                if (tempInfos[17] != string.Empty)
                                {
                                    PlayerPrefs.SetInt("m_AppNum", int.Parse(tempInfos[17]));
                                }
                                else { m_BaseInfoFile.m_AppNum = 0; }
                            }
                            else { m_BaseInfoFile.m_AppNum = 0; }
                            if (tempInfos.Length >= 19)
                            {
                                if (tempInfos[18] != string.Empty)
                                {
                                    PlayerPrefs.SetString("m_AppNumType", tempInfos[18]);
                                }
                                else { m_BaseInfoFile.m_AppNumType = string.Empty; }
                            }
                            else { m_BaseInfoFile.m_AppNumType = string.Empty; }
                            if (tempInfos.Length >= 20)
                            {
                                if (tempInfos[19] != string.Empty)
                                {
                                    PlayerPrefs.SetInt("m_AppIfNotEnough", int.Parse(tempInfos[19]));
                                }
                                else { m_BaseInfoFile.m_AppIfNotEnough = 0; }
                            }
                            else { m_BaseInfoFile.m_AppIfNotEnough = 0; }
                            if (tempInfos.Length >= 21)
                            {
                                if (tempInfos[20] != string.Empty)
                                {
                                    PlayerPrefs.SetString("m_NoAlertCoins", tempInfos[20]);
                                }
                                else { m_BaseInfoFile.m_NoAlertCoins = "0"; }
                            }
                            else { m_BaseInfoFile.m_NoAlertCoins = "0"; }
                            if (tempInfos.Length >= 22)
                            {
                                if (tempInfos[21] != string.Empty)
                                {
                                    PlayerPrefs.SetString("m_Rebate", tempInfos[21]);
                                }
                                else { m_BaseInfoFile.m_Rebate = string.Empty; }
                            }
                            else { m_BaseInfoFile.m_Rebate = string.Empty; }
                            if (tempInfos.Length >= 23)
                            {
                                if (tempInfos[22] != string.Empty)
                                {
                                    PlayerPrefs.SetString("m_ScenceRebate", tempInfos[22]);
                                }
                                else { m_BaseInfoFile.m_ScenceRebate = string.Empty; }
                            }
                            else { m_BaseInfoFile.m_ScenceRebate = string.Empty; }

                            if (tempInfos.Length >= 24)
                            {
                                if (tempInfos[23] != string.Empty)
                                {
                                    PlayerPrefs.SetInt("m_AppFileNum", int.Parse(tempInfos[23]));
                                }
                                else { m_BaseInfoFile.m_AppFileNum = 0; }
                            }
                            else { m_BaseInfoFile.m_AppFileNum = 0; }

                            if (tempInfos.Length >= 25)
                            {
                                if (tempInfos[24] != string.Empty)
                                {
                                    PlayerPrefs.SetString("RateBonus", tempInfos[24]);
                                }
                                else { m_BaseInfoFile.RateBonus = string.Empty; }
                            }
                            else { m_BaseInfoFile.RateBonus = string.Empty; }

                            if (tempInfos.Length >= 26)
                            {
                                if (tempInfos[25] != string.Empty)
                                {
                                    PlayerPrefs.SetString("m_GoogleNum", tempInfos[25]);
                                }
                                else { m_BaseInfoFile.m_GoogleNum = string.Empty; }
                            }
                            else { m_BaseInfoFile.m_GoogleNum = string.Empty; }

                            if (tempInfos.Length >= 27)
                            {
                                if (tempInfos[26] != string.Empty)
                                {
                                    PlayerPrefs.SetString("m_GoogleFileNum", tempInfos[26]);
                                }
                                else { m_BaseInfoFile.m_GoogleFileNum = string.Empty; }
                            }
                            else { m_BaseInfoFile.m_GoogleFileNum = string.Empty; }

                            // Saving and deleting happen inside the loop, once per non-empty line.
                            // FileInfo.Delete does not throw when the file is already gone, so a
                            // second line does not fail here.
                            PlayerPrefs.Save();
                            FileInfo t = new FileInfo(m_savePath);
                            t.Delete();
                        }
                    }

                }
            }
            else
            {
                //连接不成功，默认初始化节数据
            }
        }
		catch
		{
			//读取异常把文件删掉
			FileInfo t = new FileInfo(m_savePath);
            // Any parse or index failure removes the legacy file so the next start does not hit it
            // again. PlayerPrefs keys set before the failure keep their new values.
            t.Delete();
			Debug.LogError("读取原来的le2.ach文件出错,删除整个文件");
			SettingApply();
		}
		// Runs on the success path and also after the catch, so the sound manager always matches
		// the stored flags when this method returns.
		SettingApply();
    }

    /// <summary>
    /// Marks the novice-tips column that GetSavFileStr emits, then calls SaveMisInfo.
    /// </summary>
    public void SaveNoviceTipsInfo()
    {
        m_ifNoviceTipsSave = 1;
        SaveMisInfo();
    }
    /// <summary>
    /// Marks the column that GetSavFileStr emits after DoubleTips, then calls SaveMisInfo.
    /// </summary>
    public void SaveNewNoviceTipsInfo()
    {
        m_ifNewNoviceTipsSave = 1;
        SaveMisInfo();

    }
    private void SaveMisInfo()
    {
    }
	
    /// <summary>
    /// Builds one comma line in the legacy layout. It has 7 account and sound fields, then 6 fields
    /// for Amazon, 5 for Google or none for other platform types, then 12 notice and app fields and
    /// 3 final ones: 28, 27 or 22 fields in total, matching the row lengths LoadMissionInfo tells
    /// apart.
    /// </summary>
    private string GetSavFileStr()
    {
        string SaveInfo = string.Empty;
		// IfNewServer 0 writes the live account fields from m_BaseInfoFile; any other value writes
		// the stored Old fields, with sound, effect and ViewPlayStore taken from m_BaseInfoFile in
		// both cases.
		if (m_ControlMgr.m_PhoneHelper.IfNewServer==0)
		{
			SaveInfo += ((int)m_BaseInfoFile.IsFBLogin).ToString()
				+ "," + m_BaseInfoFile.soundOpen + "," + m_BaseInfoFile.effectOpen;
        	SaveInfo += "," + m_BaseInfoFile.UsedUserId + "," + m_BaseInfoFile.ViewPlayStore + "," + m_BaseInfoFile.FBNick
            + "," + m_BaseInfoFile.FBUserId;
		}
		else
		{
			SaveInfo += ((int)M_IsFBLoginOld).ToString()
				+ "," + m_BaseInfoFile.soundOpen + "," + m_BaseInfoFile.effectOpen;
        	SaveInfo += "," + m_UsedUserIdOld + "," + m_BaseInfoFile.ViewPlayStore + "," + m_FBNickOld
            + "," + m_FBUserIdOld;
		}

        // Amazon includes Clean2_9Res before the news time, which makes its line one field longer
        // than Google's.
        switch (m_ControlMgr.PlatformType)
        {
            case EM_PlatformType.Amazon:
                SaveInfo += "," + m_BaseInfoFile.LastPlayMissionIndex + "," + m_BaseInfoFile.Clean4_5Res
                + "," + m_ifNoviceTipsSave + "," + m_BaseInfoFile.Clean2_8IconRes + "," + m_BaseInfoFile.Clean2_9Res
                    + "," + m_BaseInfoFile.m_NewsTime;
                break;
            case EM_PlatformType.Google:
                SaveInfo += "," + m_BaseInfoFile.LastPlayMissionIndex + "," + m_BaseInfoFile.Clean4_5Res
                + "," + m_ifNoviceTipsSave + "," + m_BaseInfoFile.Clean2_8IconRes
                    + "," + m_BaseInfoFile.m_NewsTime;
                break;
        }
        // Fields are appended without escaping, so a value containing a comma would shift every
        // later column when split on commas.
        SaveInfo += "," + m_BaseInfoFile.RaceNotice + "," + m_BaseInfoFile.InfoNotice
            + "," + m_BaseInfoFile.WildTips + "," + m_BaseInfoFile.DoubleTips + "," + m_ifNewNoviceTipsSave +
            "," + m_BaseInfoFile.m_AppNum + "," + m_BaseInfoFile.m_AppNumType + "," + m_BaseInfoFile.m_AppIfNotEnough
            + "," + m_BaseInfoFile.m_NoAlertCoins + "," + m_BaseInfoFile.m_Rebate + "," + m_BaseInfoFile.m_ScenceRebate + "," + m_BaseInfoFile.m_AppFileNum;
        // These last three fields are the 25th to 27th in the Google layout and are read at
        // indices 24 to 26 by LoadMissionInfo.
        SaveInfo += "," +m_BaseInfoFile .RateBonus + "," + m_BaseInfoFile .m_GoogleNum + "," + m_BaseInfoFile .m_GoogleFileNum;
        return SaveInfo;
    }
    /// <summary>
    /// 因为2.0 要改全存储，手机版本改了，所以复制le.ach为le2.ach，并清除le.ach内容
    /// </summary>
    public void LoadMissionInfo2()
    {
        // Copies the second legacy file into the _2 PlayerPrefs keys: field 0 login style, 1 user
        // id, 2 nick, 3 user id again. There is no try/catch here, so a non-numeric first field
        // throws to the caller and the file is kept.
        ConfigHelper m_ConfigRead = new ConfigHelper();
        //连接成功读取文档
        if (m_ConfigRead.F_ReadSavFile(m_savePath2) == true)
        {
            for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
            {
                //读取行
                string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                if (tempStr != string.Empty)
                {
                    //将行内所有数据解析出来
                    string[] tempInfos = tempStr.Split(',');

                    // Split always returns at least one element for a non-empty line, so fields 0
                    // and 1 are read; a one-field line throws on index 1.
                    if (tempInfos.Length > 0)
                    {
                        PlayerPrefs.SetInt("IsFBLogin_2", int.Parse(tempInfos[0]));

                        PlayerPrefs.SetString("UsedUserId_2", tempInfos[1]);
                        if (tempInfos.Length >= 3)
                        {
                            PlayerPrefs.SetString("FBNick_2", tempInfos[2]);
                        }
                        else { m_BaseInfoFile.FBNick = "0"; }
                        // The user id also goes into m_BaseInfoFile.FBUserId, so GetSavFileStr and
                        // GetSavFileStr2 use it in this session.
                        if (tempInfos.Length >= 4)
                        {
                            PlayerPrefs.SetString("FBUserId_2", tempInfos[3]);
                            m_BaseInfoFile.FBUserId = tempInfos[3];

                        }
                        else { m_BaseInfoFile.FBUserId = "0"; }
                    }

                }
            }
            PlayerPrefs.Save();
            FileInfo t = new FileInfo(m_savePath2);
            t.Delete();
        }
        else
        {
            // When the file cannot be read, the _2 keys are overwritten with 0 and "0", which also
            // clears any _2 account stored earlier.
            PlayerPrefs.SetInt("IsFBLogin_2", 0);
            PlayerPrefs.SetString("UsedUserId_2", "0");
            PlayerPrefs.SetString("FBNick_2", "0");
            PlayerPrefs.SetString("FBUserId_2", "0");
            PlayerPrefs.Save();
        }
    }

    private void SaveMisInfo2()
    {
    }
    /// <summary>
    /// Produces the four-field line login style, user id, nick, user id in the same order
    /// LoadMissionInfo2 reads it.
    /// </summary>
    private string GetSavFileStr2()
    {
        string SaveInfo = string.Empty;
        SaveInfo += ((int)m_BaseInfoFile.IsFBLogin).ToString()
            + "," + m_BaseInfoFile.UsedUserId  + "," + m_BaseInfoFile.FBNick
            + "," + m_BaseInfoFile.FBUserId;

        return SaveInfo;
    }
    #region Res
    /// <summary>
    /// Reads "sid,a,b,c|sid,a,b,c" entries into m_ResInfo. For "3,1,0,2|5,0,0,1" the result is
    /// {3:[1,0,2], 5:[0,0,1]}. A later entry with the same sid replaces the earlier one, and an
    /// entry with fewer than four numbers throws, with no catch here.
    /// </summary>
    private void LoadResInfo()
    {
        int misSid;

        List<int> misInfo;
        ConfigHelper m_ConfigRead = new ConfigHelper();

        // Nothing is cleared before reading, so entries already in m_ResInfo survive unless the
        // file repeats their sid.
        if (m_ConfigRead.F_ReadSavFile(m_ResPath) == true)
        {
            //读取档案正常进行处理
            for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
            {
                //读取行
                string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                if (tempStr != string.Empty)
                {
                    //将行内所有数据解析出来
                    string[] tempInfos = tempStr.Split('|');

                    // Each entry between bars is parsed independently.
                    for (int i = 0; i < tempInfos.Length; i++)
                    {
                        string[] tempInfo = tempInfos[i].Split(',');

                        misSid = int.Parse(tempInfo[0]);
                        misInfo = new List<int>();
                        misInfo .Add(int.Parse(tempInfo[1]));
                        misInfo.Add(int.Parse(tempInfo[2]));
                        misInfo.Add(int.Parse(tempInfo[3]));

                        // Replacing rather than calling Add keeps a repeated sid from throwing.
                        if (m_ResInfo.ContainsKey(misSid))
                        {
                            m_ResInfo[misSid] = misInfo;
                        }
                        else
                        {
                            m_ResInfo.Add(misSid, misInfo);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the whole file from m_ResInfo through ConfigHelper; the false argument is passed
    /// unchanged to F_SaveFileInfo.
    /// </summary>
    private void SaveResInfo()
    {
        ConfigHelper nConfigHelper = new ConfigHelper();
        nConfigHelper.F_SaveFileInfo(m_ResPath, GetSaveResStr(), false);
    }
    /// <summary>
    /// Inverse of LoadResInfo. firstFlag puts "|" only between entries, so {3:[1,0,2]} gives
    /// "3,1,0,2". Only the first three list items are written, and a list shorter than three
    /// throws.
    /// </summary>
    private string GetSaveResStr()
    {
        string SaveInfo = string.Empty;

        bool firstFlag = true;
        foreach (KeyValuePair<int, List<int>> MisInfo in m_ResInfo)
        {
            if (firstFlag)
            {
                firstFlag = false;
            }
            else
            {
                SaveInfo += "|";
            }
            SaveInfo += MisInfo.Key + "," + MisInfo.Value[0] + "," + MisInfo.Value[1] + "," + MisInfo.Value[2];
        }
        return SaveInfo;
    }
    /// <summary>
    /// Stores the caller's list object itself, so later changes the caller makes to it appear in
    /// m_ResInfo. The file is rewritten on every call.
    /// </summary>
    public void F_SaveMissionRes(int MisSid, List<int> Res)
    {
        if (m_ResInfo.ContainsKey(MisSid))
        {
            m_ResInfo[MisSid] = Res;
        }
        else
        {
            m_ResInfo.Add(MisSid, Res);
        }
        SaveResInfo();
    }
    /// <summary>
    /// The file is rewritten only when the sid existed; removing an unknown sid does nothing.
    /// </summary>
    public void F_DelMissionRes(int MisSid)
    {
        if (m_ResInfo.ContainsKey(MisSid))
        {
            m_ResInfo.Remove(MisSid);
            SaveResInfo();
        }
    }
    /// <summary>
    /// Returns the stored list object or null; callers must check for null.
    /// </summary>
    public List<int> F_GetMissionRes(int MisSid)
    {
        if (m_ResInfo.ContainsKey(MisSid))
        {
            return m_ResInfo[MisSid];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns null rather than an empty list when there are no entries, and a new copy of the keys
    /// otherwise.
    /// </summary>
    public List<int> F_GetMissionResKey()
    {
        List<int> IntInfo = new List<int>();
        if (m_ResInfo.Count > 0)
        {
            foreach (int key in m_ResInfo.Keys)
            {
                IntInfo.Add(key);
            }
            return IntInfo;
        }
        else
        {
            return null;
        }

    }
    /// <summary>
    /// Clears memory only; the file keeps its contents until the next SaveResInfo.
    /// </summary>
    public void F_CleanResInfo()
    {
        m_ResInfo.Clear();
    }
    #endregion
    #region UseBet

    /// <summary>
    /// Migrates the bet file into the PersonalBet preference. Each "sid,value" entry overwrites the
    /// same key, so for "2,0.5|7,1.5" the stored bet ends as 1.5. The file is deleted during the
    /// first entry.
    /// </summary>
    private void LoadUseBetInfo()
    {
        int misSid;
        float misInfo;
        ConfigHelper m_ConfigRead = new ConfigHelper();

        if (m_ConfigRead.F_ReadSavFile(m_BetPath) == true)
        {
            //读取档案正常进行处理
            for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
            {
                //读取行
                string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                if (tempStr != string.Empty)
                {
                    //将行内所有数据解析出来
                    string[] tempInfos = tempStr.Split('|');

                    // float.Parse follows the current culture, so a comma-decimal culture reads
                    // "0.5" differently from a dot-decimal one.
                    for (int i = 0; i < tempInfos.Length; i++)
                    {
                        string[] tempInfo = tempInfos[i].Split(',');

                        // The sid is parsed and must be numeric even though only the value is
                        // stored; a non-numeric sid throws.
                        misSid = int.Parse(tempInfo[0]);
                        misInfo = float.Parse(tempInfo[1]);
						// PlayerPrefs.Save is not called here; Unity writes the value on its next
						// save or when the application quits.
						PlayerPrefs.SetFloat("PersonalBet",misInfo);
						FileInfo t = new FileInfo(m_BetPath);
                        t.Delete();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the bet file from m_UseBetInfo.
    /// </summary>
    private void SaveBetInfo()
    {
        ConfigHelper nConfigHelper = new ConfigHelper();
        nConfigHelper.F_SaveFileInfo(m_BetPath, GetSaveBetStr(), false);
    }
    /// <summary>
    /// Same "key,value|key,value" format that LoadUseBetInfo splits; value.ToString uses the
    /// current culture.
    /// </summary>
    private string GetSaveBetStr()
    {
        string SaveInfo = string.Empty;

        bool firstFlag = true;
        foreach (KeyValuePair<int, float> MisInfo in m_UseBetInfo)
        {
            if (firstFlag)
            {
                firstFlag = false;
            }
            else
            {
                SaveInfo += "|";
            }
            SaveInfo += MisInfo.Key + "," + MisInfo.Value.ToString();
        }
        return SaveInfo;
    }

    /// <summary>
    /// 每个版本一个的
    /// </summary>
    /// <param name="UseBet"></param>
    public void F_SaveMissionUseBet(float UseBet)
    {
        // The bet is kept in a single PlayerPrefs key, shared by all missions.
        PlayerPrefs.SetFloat("PersonalBet",UseBet);
    }
    public float F_GetMissionUseBet()
    {
        // Returns -1 when no bet has been stored, which callers can treat as no bet saved.
        return PlayerPrefs.GetFloat("PersonalBet",-1);
    }
    /// <summary>
    /// Clears the in-memory bet table only; the PersonalBet preference is not touched.
    /// </summary>
    public void F_CleanUseBetInfo()
    {
        m_UseBetInfo.Clear();
    }
    #endregion
    #region welcome
    /// <summary>
    /// Only the last line of the file survives the loop. An empty last line gives "Welcome", while
    /// an unreadable file gives "Welcome!" with an exclamation mark.
    /// </summary>
    private void LoadWelInfo()
    {
        ConfigHelper m_ConfigRead = new ConfigHelper();
        if (m_ConfigRead.F_ReadSavFile(m_WelPath) == true)
        {
            for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
            {
                //读取行
                string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                if (tempStr != string.Empty)
                {
                    m_WelInfo = tempStr;
                }
                else
                {
                    m_WelInfo = "Welcome";
                }
            }
        }
        else
        {
            // The fallback text differs from the empty-line fallback, so the two cases can be told
            // apart.
            m_WelInfo = "Welcome!";
        }
    }

    private void SaveWelInfo()
    {
        ConfigHelper nConfigHelper = new ConfigHelper();
        nConfigHelper.F_SaveFileInfo(m_WelPath, GetSaveWelStr(), false);

    }
    private string GetSaveWelStr()
    {
        string SaveInfo = string.Empty;

        SaveInfo = m_WelInfo;

        return SaveInfo;
    }
    /// <summary>
    /// Changes the in-memory text only; SaveWelInfo is the method that writes it to m_WelPath.
    /// </summary>
    public void F_SaveWel(string wel)
    {
        m_WelInfo = wel;
    }
    public string F_GetWel()
    {
        return m_WelInfo;
    }
    #endregion
    #region NextLevel
    /// <summary>
    /// Keeps the last line of the file, uses "1" for an empty line or unreadable file, then writes
    /// the value back so the file exists after loading.
    /// </summary>
    private void LoadNextLevelInfo()
    {
        ConfigHelper m_ConfigRead = new ConfigHelper();
        if (m_ConfigRead.F_ReadSavFile(m_NextLevelPath) == true)
        {
            for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
            {
                //读取行
                string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                if (tempStr != string.Empty)
                {
                    m_NextLevelInfo = tempStr;
                }
                else
                {
                    m_NextLevelInfo = "1";
                }
            }
        }
        else
        {
            m_NextLevelInfo = "1";
        }
        // Writing back also creates the file with "1" when it was missing.
        F_SaveNextLevel(m_NextLevelInfo);
    }

    private void SaveNextLevelInfo()
    {
        ConfigHelper nConfigHelper = new ConfigHelper();
        nConfigHelper.F_SaveFileInfo(m_NextLevelPath, GetSaveNextLevelStr(), false);
    }
    private string GetSaveNextLevelStr()
    {
        string SaveInfo = string.Empty;

        SaveInfo = m_NextLevelInfo;

        return SaveInfo;
    }



    /// <summary>
    /// Stores the value and writes the file immediately.
    /// </summary>
    public void F_SaveNextLevel(string NextLevel)
    {
        m_NextLevelInfo = NextLevel;
        SaveNextLevelInfo();

    }
    public string F_GetNextLevel()
    {
        return m_NextLevelInfo;
    }
    #endregion

    #region 漏保
    //漏保記錄
    private void LoadPurchaseInfo()
    {
          // Reads purchase records split by ';' into records and '~' into fields:
          // type~v1~v2~v3~v4. "1~a~b~c~d;2~e~f~g~h" yields two records in that order. Records are
          // appended to the existing queue. Any malformed record clears the queue and rewrites an
          // empty file, discarding everything read so far.
          try
        {
            ConfigHelper m_ConfigRead = new ConfigHelper();
            // A missing or unreadable file clears the queue and creates an empty file, so later
            // saves have a file to overwrite.
            if (m_ConfigRead.F_ReadSavFile(m_PurchasePath) == true)
            {
                for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
                {
                    //读取行
                    string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                    if (tempStr != string.Empty)
                    {
                        //将行内所有数据解析出来
                        string[] tempStr1Infos = tempStr.Split(';');

                        // A record with fewer than five '~' fields or a non-numeric type throws
                        // and triggers the catch below.
                        for (int i = 0; i < tempStr1Infos.Length; i++)
                        {
                            string[] tempInfos = tempStr1Infos[i].Split('~');

                            PuchaseInfo t_purchase = new PuchaseInfo();

                            t_purchase.PurchaseType = int.Parse(tempInfos[0]);
                            t_purchase.PurchaseValue1 = tempInfos[1];
                            t_purchase.PurchaseValue2 = tempInfos[2];
                            t_purchase.PurchaseValue3 = tempInfos[3];
                            t_purchase.PurchaseValue4 = tempInfos[4];

                            m_PurchaseFile.Add(t_purchase);
                        }
                    }
                }
            }
            else
            {
                // An empty queue produces an empty string, so the new file contains no records.
                m_PurchaseFile.Clear();

                SavePurchaseInfo();
            }
        }
        catch//出錯时清除原有记录，并重新创建ACH文件
        {
            // Clearing before saving means the file never keeps the record that failed to parse.
            m_PurchaseFile.Clear();

            SavePurchaseInfo();
        }
    }
    private void SavePurchaseInfo()
    {
        ConfigHelper nConfigHelper = new ConfigHelper();
        nConfigHelper.F_SaveFileInfo(m_PurchasePath, GetSavPurchaseFileStr(), false);
    }

    /// <summary>
    /// Inverse of LoadPurchaseInfo. Records are joined with ';' only between entries, so two
    /// records give "1~a~b~c~d;2~e~f~g~h". A value containing '~' or ';' would split differently
    /// when read back. On an exception the result is empty.
    /// </summary>
    private string GetSavPurchaseFileStr()
    {
         try
        {
            string SaveInfo = string.Empty;

            // An empty queue returns an empty string, which LoadPurchaseInfo treats as a blank
            // line.
            if (m_PurchaseFile.Count > 0)
            {
                for (int i = 0; i < m_PurchaseFile.Count; i++)
                {
                        SaveInfo += m_PurchaseFile[i].PurchaseType.ToString() + "~" + m_PurchaseFile[i].PurchaseValue1 + "~" + m_PurchaseFile[i].PurchaseValue2 + "~" + m_PurchaseFile[i].PurchaseValue3 + "~" + m_PurchaseFile[i].PurchaseValue4;
                        if (i < m_PurchaseFile.Count - 1)
                        {
                            SaveInfo += ";";
                        }
                }
            }
        Debug.LogError("写入漏保" + SaveInfo);
        return SaveInfo;
        }
        catch
        {
            Debug.LogError("写入漏保出错");
            return string.Empty;
        }
    }

    /// <summary>
    /// 是否有未完成任务
    /// </summary>
    /// <returns></returns>
    public bool IfLastPurchase()
    {
        return false;
    }

    /// <summary>
    /// 获取最新的任务
    /// </summary>
    /// <returns></returns>
    public PuchaseInfo GetLastPurchase()
    {
        // Returns the front record, the oldest one still stored, or null when the queue is empty.
        if (m_PurchaseFile.Count > 0)
        {
            return m_PurchaseFile[0];
        }

        return null;
    }

    /// <summary>
    /// 成功后清除记录
    /// </summary>
    public void DeleteLastPurchase()
    {
        // Removes the same front record that GetLastPurchase returns, then persists the shorter
        // queue.
        if (m_PurchaseFile.Count > 0)
        {
            m_PurchaseFile.RemoveAt(0);

            SavePurchaseInfo();
        }
    }
    /// <summary>
    /// Removes the most recently added record instead of the front one and persists the result.
    /// </summary>
    public void DeleteEndPurchase()
    {
        if (m_PurchaseFile.Count > 0)
        {
            m_PurchaseFile.RemoveAt(m_PurchaseFile.Count - 1);

            SavePurchaseInfo();
        }
    }

    /// <summary>
    /// The queue is written to disk at once, so the record is still there after a restart until one
    /// of the Delete methods removes it.
    /// </summary>
    public void AddPurchase(PuchaseInfo Infos)
    {
        m_PurchaseFile.Add(Infos);
        SavePurchaseInfo();
    }
    /// <summary>
    /// One stored purchase: a numeric type and four string values, written and read in this field
    /// order.
    /// </summary>
    public class PuchaseInfo
    {
        public int PurchaseType;
        public string PurchaseValue1 = string.Empty;
        public string PurchaseValue2 = string.Empty;
        public string PurchaseValue3 = string.Empty;
        public string PurchaseValue4 = string.Empty;
    }
    #endregion

    #region First Buy
    /// <summary>
    /// Cycles a background index 0 → 1 → 2 → 0 once per calendar day. The stored date is built at
    /// midnight, so a TotalDays of at least 1 means today is a later day. For example, a stored
    /// index 2 becomes (2 + 1) % 3 = 0 and today's date is saved with it.
    /// </summary>
    private void LoadFirstPayInfo()
    {
        ConfigHelper m_ConfigRead = new ConfigHelper();

        // A missing file starts at index 0 with today's date and writes the file.
        if (m_ConfigRead.F_ReadSavFile(m_FirstBuyPath) == true)
        {
            for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
            {
                //读取行
                string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                if (tempStr != string.Empty)
                {
                    //将行内所有数据解析出来
                    string[] tempInfos = tempStr.Split(',');
                    // The row needs four numeric fields forming a valid date; otherwise int.Parse
                    // or the DateTime constructor throws, and nothing here catches it.
                    if (tempInfos.Length > 0)
                    {
                        m_FirstBuyInfoFile.FirstBuyBackGround = int.Parse(tempInfos[0]);
                        m_FirstBuyInfoFile.FirstBuyYear = int.Parse(tempInfos[1]);
                        m_FirstBuyInfoFile.FirstBuyMonth = int.Parse(tempInfos[2]);
                        m_FirstBuyInfoFile.FirstBuyDay = int.Parse(tempInfos[3]);

                        DateTime TempDate = new DateTime(m_FirstBuyInfoFile.FirstBuyYear, m_FirstBuyInfoFile.FirstBuyMonth, m_FirstBuyInfoFile.FirstBuyDay);


                        // Less than a day since midnight of the stored date keeps the stored index
                        // and writes nothing.
                        if (DateTime.Now.Subtract(TempDate).TotalDays >= 1)
                        {
                            // The modulo keeps the index in the range 0–2.
                            m_FirstBuyInfoFile.FirstBuyBackGround = (m_FirstBuyInfoFile.FirstBuyBackGround + 1) % 3;

                            DateTime NewTime = DateTime.Now;
                            m_FirstBuyInfoFile.FirstBuyYear = NewTime.Year;
                            m_FirstBuyInfoFile.FirstBuyMonth = NewTime.Month;
                            m_FirstBuyInfoFile.FirstBuyDay = NewTime.Day;

                            SaveFirstPayInfo();
                        }
                    }
                    else
                    {
                        DateTime NewTime = DateTime.Now;
                        m_FirstBuyInfoFile.FirstBuyBackGround = 0;
                        m_FirstBuyInfoFile.FirstBuyYear = NewTime.Year;
                        m_FirstBuyInfoFile.FirstBuyMonth = NewTime.Month;
                        m_FirstBuyInfoFile.FirstBuyDay = NewTime.Day;
                        SaveFirstPayInfo();
                    }
                }
            }
        }
        else
        {
            DateTime NewTime = DateTime.Now;
            m_FirstBuyInfoFile.FirstBuyBackGround = 0;
            m_FirstBuyInfoFile.FirstBuyYear = NewTime.Year;
            m_FirstBuyInfoFile.FirstBuyMonth = NewTime.Month;
            m_FirstBuyInfoFile.FirstBuyDay = NewTime.Day;
            SaveFirstPayInfo();
        }
    }
    private void SaveFirstPayInfo()
    {
        ConfigHelper nConfigHelper = new ConfigHelper();
        nConfigHelper.F_SaveFileInfo(m_FirstBuyPath, GetSavFirstPayFileStr(), false);
    }

    /// <summary>
    /// Writes "index,year,month,day", the order LoadFirstPayInfo reads.
    /// </summary>
    private string GetSavFirstPayFileStr()
    {
        string SaveInfo = string.Empty;

        SaveInfo += m_FirstBuyInfoFile.FirstBuyBackGround
            + "," + m_FirstBuyInfoFile.FirstBuyYear + "," + m_FirstBuyInfoFile.FirstBuyMonth + "," + m_FirstBuyInfoFile.FirstBuyDay;

        return SaveInfo;
    }
    /// <summary>
    /// The index is as stored after the most recent load, in the range 0–2.
    /// </summary>
    public int GetFirstBackGround()
    {
        return m_FirstBuyInfoFile.FirstBuyBackGround;
    }
    #endregion
    #region Test

    /// <summary>
    /// Reads the test marker; the last non-empty line wins and anything else yields "0". When the
    /// marker is "0" and m_BaseInfoFile.UsedUserId still holds "0", the marker becomes "1" and all
    /// thirteen test step flags are raised. The result is then written back to the file.
    /// </summary>
    private void LoadTestInfo()
    {
        ConfigHelper m_ConfigRead = new ConfigHelper();

        if (m_ConfigRead.F_ReadSavFile(m_TestPath) == true)
        {
            for (int line = 0; line < m_ConfigRead.V_SavLineNum; line++)
            {
                //读取行
                string tempStr = m_ConfigRead.F_GetSavFileByLine(line);
                if (tempStr != string.Empty)
                {
                    m_TestInfo = tempStr;
                }
                else
                {
                    m_TestInfo = "0";
                }
            }
        }
        else
        {
            m_TestInfo = "0";
        }
        // The file value is copied first so the test below works on the stored marker.
        m_TestSave = m_TestInfo;
        // Both conditions must hold. A marker of "1" written by an earlier run skips this block,
        // so the flags are raised only on the run that first finds the marker at "0".
        if (m_TestSave == "0" && m_BaseInfoFile.UsedUserId == "0")
        {
            m_TestSave = "1";
            m_TestSttepRes = true;
            m_TestSttep0 = true;
            m_TestSttep1 = true;
            m_TestSttep1A = true;
            m_TestSttep1B = true;
            m_TestSttep1C = true;
            m_TestSttep1D = true;
            m_TestSttep1E = true;
            m_TestSttep2 = true;
            m_TestSttep3 = true;
            m_TestSttep4 = true;
            m_TestSttep5 = true;
            m_TestSttep6 = true;
        }
        // Persists the marker so the next load sees "1".
        F_SaveTest(m_TestSave);
    }
    private void SaveTestInfo()
    {
        ConfigHelper nConfigHelper = new ConfigHelper();
        nConfigHelper.F_SaveFileInfo(m_TestPath, GetSaveTestStr(), false);

    }
    private string GetSaveTestStr()
    {
        string SaveInfo = string.Empty;

        SaveInfo = m_TestSave;

        return SaveInfo;
    }
    /// <summary>
    /// Stores the value and writes the test file immediately.
    /// </summary>
    public void F_SaveTest(string Test)
    {
        m_TestSave = Test;
        SaveTestInfo();
    }
    #endregion

    /// <summary>
    /// Maps the stored flags to volumes; only the value 1 means on, and a missing key counts as 1.
    /// A stored 2 mutes the channel.
    /// </summary>
    private void SettingApply()
    {
        if (PlayerPrefs.GetInt("soundOpen", 1) == 1)
        {
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
        }
        if (PlayerPrefs.GetInt("effectOpen", 1) == 1)
        {
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }
    }

    /// <summary>
    /// Goes through V_FBState and V_UsedFBId, so the _1 or _2 keys are written depending on
    /// IfNewServer.
    /// </summary>
    public void F_FBUserLogin(bool isLogin, string userId)
    {
        if (isLogin)
        {
            V_FBState = EM_AccoutStyle.FaceBook;
        }
        else
        {
            V_FBState = EM_AccoutStyle.Guest;
        }
        V_UsedFBId = userId;
    }
    /// <summary>
    /// Flips soundOpen between 1 and 0 and sets the matching volume. The value is not saved with
    /// PlayerPrefs.Save here.
    /// </summary>
    public void F_ChangeSoundOpenState()
    {
        if (PlayerPrefs.GetInt("soundOpen", 1) == 1)
        {
            PlayerPrefs.SetInt("soundOpen", 0);
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
        }
        else
        {
            PlayerPrefs.SetInt("soundOpen", 1);
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
        }
        // Re-derives both volumes from PlayerPrefs; the sound volume ends as just set, and the
        // effect volume is refreshed from its own flag.
        SettingApply();
    }
    public void F_ChangeEffectOpenState()
    {
        if (PlayerPrefs.GetInt("effectOpen", 1) == 1)
        {
            PlayerPrefs.SetInt("effectOpen", 0);
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }
        else
        {
            PlayerPrefs.SetInt("effectOpen", 1);
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }

        SettingApply();
    }

    /// <summary>
    /// Plain in-memory value, 1 at start; nothing here reads it apart from this property.
    /// </summary>
    public int V_ClickTop1
    {
        get
        {
            return m_ClickTop1;
        }
        set
        {
            m_ClickTop1 = value;

        }
    }
    //rate赠送
    private int m_RateBonus = 0;
    /// <summary>
    /// Holds the bonus parsed by RateBonus_CallBack.
    /// </summary>
    public int V_RateBonus
    {
        get { return m_RateBonus; }
        set { m_RateBonus = value; }
    }

    /// <summary>
    /// Stored only in PlayerPrefs under m_TestInfo, apart from the m_TestInfo field used by
    /// LoadTestInfo; the setter saves immediately.
    /// </summary>
    public string V_TestInfo
    {
        get { return PlayerPrefs.GetString("m_TestInfo", "0"); }
        set { PlayerPrefs.SetString("m_TestInfo",value); PlayerPrefs.Save(); }
    }
    #region facebook注册赠送
    private string m_FacebookBonusCoins = string.Empty;
    /// <summary>
    /// Coins text from the last fb reply, set by StartFacebookBonus_CallBackEff.
    /// </summary>
    public string V_FacebookBonusCoins
    {
        get { return m_FacebookBonusCoins; }
        set { m_FacebookBonusCoins = value; }
    }
    private long m_FacebookBonusAddCoins = 0;
    public long V_FacebookBonusAddCoins
    {
        get { return m_FacebookBonusAddCoins; }
        set { m_FacebookBonusAddCoins = value; }
    }

    private string m_FacebookBonusBid = string.Empty;
    public string V_FacebookBonusBid
    {
        get { return m_FacebookBonusBid; }
        set { m_FacebookBonusBid = value; }
    }

    private string m_FacebookBonusDesc = string.Empty;
    public string V_FacebookBonusDesc
    {
        get { return m_FacebookBonusDesc; }
        set { m_FacebookBonusDesc = value; }
    }
    /// <summary>
    /// Asks the server for a bonus offer using the bid held by m_PhoneHelper; the reply goes to
    /// StartFacebookBonus_CallBackEff.
    /// </summary>
    public void F_StartFacebookBonus()
    {
        Hashtable Parameter = new Hashtable();
        Parameter.Add("bid", m_ControlMgr.m_PhoneHelper.FacebookBonusBid);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("fb", Parameter, StartFacebookBonus_CallBackEff);
    }
    /// <summary>
    /// Stores coins, bid and desc from root/result and sends FacebookBonusEvent "0"; without that
    /// node it sends "1". A result node missing one of the three attributes throws a
    /// NullReferenceException.
    /// </summary>
    private void StartFacebookBonus_CallBackEff(string xml)
    {
        Debug.Log("StartFacebookBonus_CallBackEff:" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode rootNode = m_xmlDoc.SelectSingleNode("root/result");
        if (rootNode != null)
        {
            // The bid kept here is what F_GetFacebookBonus later sends, so the offer must arrive
            // before claiming.
            m_FacebookBonusCoins = rootNode.Attributes["coins"].Value;
            m_FacebookBonusBid = rootNode.Attributes["bid"].Value;
            m_FacebookBonusDesc = rootNode.Attributes["desc"].Value;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "0");
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "1");
        }
    }

    /// <summary>
    /// Claims the offer with the bid from the last fb reply; before any reply it sends an empty
    /// string.
    /// </summary>
    public void F_GetFacebookBonus()
    {
        Hashtable Parameter = new Hashtable();
        Parameter.Add("bid", m_FacebookBonusBid);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getfb", Parameter, GetFacebookBonus_CallBackEff);
    }
    /// <summary>
    /// Sends FacebookBonusEvent "2" when suc is "true", and "3" when it is not or when root/result
    /// is missing.
    /// </summary>
    private void GetFacebookBonus_CallBackEff(string xml)
    {
        Debug.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode successNode = m_xmlDoc.SelectSingleNode("root/result");
        if (successNode != null)
        {
            if (successNode.Attributes["suc"].Value == "true")
            {
                // gold becomes V_FacebookBonusAddCoins; plg is the point total handed to m_LvDB
                // below.
                m_FacebookBonusAddCoins = long.Parse(successNode.Attributes["gold"].Value);
                long HavePoint = long.Parse(successNode.Attributes["plg"].Value);
                // The point total is applied only when the object named Camera carries a GameView.
                // If no object named Camera exists, Find returns null and this line throws.
                if (GameObject.Find("Camera").GetComponent<GameView>()!=null)
                {
                    Debug.Log("当前是游戏场景");
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(HavePoint);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "2");
            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "3");
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent, "3");
        }
    }

    #endregion
    #region Ranking
    /// <summary>
    /// Rank highlight flag exposed through V_RankEff; nothing here reads or writes it apart from
    /// that property.
    /// </summary>
    private bool m_RankEff = false;

    private List<int> m_ListRankEff = new List<int>();
    /// <summary>
    /// Plain accessors over the two fields above.
    /// </summary>
    public bool V_RankEff
    {
        get { return m_RankEff; }
        set { m_RankEff = value; }
    }
    public List<int> V_ListRankEff
    {
        get { return m_ListRankEff; }
        set { m_ListRankEff = value; }
    }
    /// <summary>
    /// 获取排名
    /// </summary>
    public void F_GetAllPlayerRank(int index)
    {
        // The requested type is kept so AllPlayerRank_CallBack1 can drop a reply for another type
        // that arrives late.
        m_RankIndex = index;
        Hashtable Parameter = new Hashtable();
        Parameter.Add("type", index.ToString());
        // The type is sent as text; the reply goes to AllPlayerRank_CallBack1.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("ranking", Parameter, AllPlayerRank_CallBack1);
    }

    /// <summary>
    /// Parses three leaderboards (all, month, week) from one reply. A row carrying a myself
    /// attribute updates that board's self record field by field; every other row is stored under
    /// its 1-based position in the list. Positions count the self row too: if the second row is the
    /// player's own, the table holds keys "1", "3", "4". AllRankOk is raised at the end.
    /// </summary>
    private void AllPlayerRank_CallBack1(string xml)
    {
        Debug.Log("ranking:" + xml);

        m_xmlDoc.LoadXml(xml);

        string tempStr = string.Empty;

        // The type check happens only when the week node has a leftTime attribute. On a mismatch
        // the method returns before any table is cleared and without raising AllRankOk.
        XmlNode newXmlNode = m_xmlDoc.SelectSingleNode("root/week");
        if (newXmlNode != null)
        {
            if (((XmlNode)newXmlNode.Attributes["leftTime"]) != null)
            {
                if(int.Parse(((XmlNode)newXmlNode.Attributes["type"]).Value)!= m_RankIndex)
                {
                    return;
                }
                m_WeekRankTime = int.Parse(((XmlNode)newXmlNode.Attributes["leftTime"]).Value);
            }
        }
        // The month timer is taken without any type check.
        newXmlNode = m_xmlDoc.SelectSingleNode("root/month");
        if (newXmlNode != null)
        {
            if (((XmlNode)newXmlNode.Attributes["leftTime"]) != null)
            {
                m_MonthRankTime = int.Parse(((XmlNode)newXmlNode.Attributes["leftTime"]).Value);
            }
        }

        //关卡记录
        XmlNodeList Ranklist = m_xmlDoc.SelectNodes("root/all/r");
        // A non-null list clears the table even when it holds no rows, leaving the board empty.
        if (Ranklist != null)
        {
            m_RankLv.Clear();
            int count = Ranklist.Count;
            for (int index = 0; index < count; index++)
            {
                // Self records are never cleared, so a reply without a myself row leaves the
                // previous self values in place.
                if (((XmlNode)Ranklist[index].Attributes["myself"]) != null)
                {
                    m_RankLvSelf.Index = ((XmlNode)Ranklist[index].Attributes["rank"]).Value;
                    m_RankLvSelf.FBId = ((XmlNode)Ranklist[index].Attributes["fb"]).Value;
                    // Scores are parsed as long and formatted with "n0", so "1500000" becomes
                    // "1,500,000"; a missing score attribute throws.
                    tempStr = (long.Parse(((XmlNode)Ranklist[index].Attributes["score"]).Value)
                      ).ToString("n0");
                    m_RankLvSelf.info = tempStr;
                    m_RankLvSelf.Nick = ((XmlNode)Ranklist[index].Attributes["p_name"]).Value;
                    if (((XmlNode)Ranklist[index].Attributes["avatar"]) != null)
                    {
                        m_RankLvSelf.avatar = ((XmlNode)Ranklist[index].Attributes["avatar"]).Value;
                    }
                    else
                    {
                        m_RankLvSelf.avatar = "0";
                    }
                    // The bonus is parsed as int, and an empty string counts as no bonus.
                    if (((XmlNode)Ranklist[index].Attributes["bonus"]) != null && ((XmlNode)Ranklist[index].Attributes["bonus"]).Value != System.String.Empty)
                    {
                        m_RankLvSelf.bonus = (int.Parse(((XmlNode)Ranklist[index].Attributes["bonus"]).Value)).ToString("n0");
                    }
                    else
                    {
                        m_RankLvSelf.bonus = string.Empty;
                    }
                    if (((XmlNode)Ranklist[index].Attributes["desc"]) != null)
                    {
                        m_RankLvSelf.desc = ((XmlNode)Ranklist[index].Attributes["desc"]).Value;
                    }
                    else
                    {
                        m_RankLvSelf.desc = string.Empty;
                    }
                }
                else
                {
                    // Unlike the self record, ordinary rows do not read desc, so their desc stays
                    // empty.
                    RankInfo tempInfo = new RankInfo();
                    tempInfo.Index = ((XmlNode)Ranklist[index].Attributes["rank"]).Value;
                    tempInfo.FBId = ((XmlNode)Ranklist[index].Attributes["fb"]).Value;
                    tempStr = (long.Parse(((XmlNode)Ranklist[index].Attributes["score"]).Value)
                       ).ToString("n0");
                    tempInfo.info = tempStr;
                    tempInfo.Nick = ((XmlNode)Ranklist[index].Attributes["p_name"]).Value;
                    if (((XmlNode)Ranklist[index].Attributes["avatar"]) != null)
                    {
                        tempInfo.avatar = ((XmlNode)Ranklist[index].Attributes["avatar"]).Value;
                    }
                    else
                    {
                        tempInfo.avatar = "0";
                    }
                    if (((XmlNode)Ranklist[index].Attributes["bonus"]) != null && ((XmlNode)Ranklist[index].Attributes["bonus"]).Value != System.String.Empty)
                    {
                        tempInfo.bonus = (int.Parse(((XmlNode)Ranklist[index].Attributes["bonus"]).Value)).ToString("n0");
                    }
                    else
                    {
                        tempInfo.bonus = string.Empty;
                    }
                    // Keys come from the loop position, so within one reply they are unique and
                    // this branch does not fire after the Clear above.
                    if (m_RankLv.ContainsKey((index + 1).ToString()))
                    {
                        Debug.LogError("用户排名信息里面已经有对应排名了");
                    }
                    else
                    {
                        m_RankLv.Add((index + 1).ToString(), tempInfo);
                    }
                }
            }
        }

        // The month board is parsed with the same rules as the all board above.
        Ranklist = m_xmlDoc.SelectNodes("root/month/r");
        if (Ranklist != null)
        {
            m_MonthRankLv.Clear();
            int count = Ranklist.Count;
            for (int index = 0; index < count; index++)
            {
                if (((XmlNode)Ranklist[index].Attributes["myself"]) != null)
                {
                    m_MonthRankLvSelf.Index = ((XmlNode)Ranklist[index].Attributes["rank"]).Value;
                    m_MonthRankLvSelf.FBId = ((XmlNode)Ranklist[index].Attributes["fb"]).Value;
                    tempStr = (long.Parse(((XmlNode)Ranklist[index].Attributes["score"]).Value)
                       ).ToString("n0");
                    m_MonthRankLvSelf.info = tempStr;
                    m_MonthRankLvSelf.Nick = ((XmlNode)Ranklist[index].Attributes["p_name"]).Value;
                    if (((XmlNode)Ranklist[index].Attributes["avatar"]) != null)
                    {
                        m_MonthRankLvSelf.avatar = ((XmlNode)Ranklist[index].Attributes["avatar"]).Value;
                    }
                    else
                    {
                        m_MonthRankLvSelf.avatar = "0";
                    }
                    if (((XmlNode)Ranklist[index].Attributes["bonus"]) != null && ((XmlNode)Ranklist[index].Attributes["bonus"]).Value != System.String.Empty)
                    {
                        m_MonthRankLvSelf.bonus = (int.Parse(((XmlNode)Ranklist[index].Attributes["bonus"]).Value)).ToString("n0");
                    }
                    else
                    {
                        m_MonthRankLvSelf.bonus = string.Empty;
                    }
                    if (((XmlNode)Ranklist[index].Attributes["desc"]) != null)
                    {
                        m_MonthRankLvSelf.desc = ((XmlNode)Ranklist[index].Attributes["desc"]).Value;
                    }
                    else
                    {
                        m_MonthRankLvSelf.desc = string.Empty;
                    }
                }
                else
                {
                    RankInfo tempInfo = new RankInfo();
                    tempInfo.Index = ((XmlNode)Ranklist[index].Attributes["rank"]).Value;
                    tempInfo.FBId = ((XmlNode)Ranklist[index].Attributes["fb"]).Value;
                    tempStr  = (long.Parse(((XmlNode)Ranklist[index].Attributes["score"]).Value)
                       ).ToString("n0");
                    tempInfo.info = tempStr;
                    tempInfo.Nick = ((XmlNode)Ranklist[index].Attributes["p_name"]).Value;
                    if (((XmlNode)Ranklist[index].Attributes["avatar"]) != null)
                    {
                        tempInfo.avatar = ((XmlNode)Ranklist[index].Attributes["avatar"]).Value;
                    }
                    else
                    {
                        tempInfo.avatar = "0";
                    }
                    if (((XmlNode)Ranklist[index].Attributes["bonus"]) != null && ((XmlNode)Ranklist[index].Attributes["bonus"]).Value != System.String.Empty)
                    {
                        tempInfo.bonus = (int.Parse(((XmlNode)Ranklist[index].Attributes["bonus"]).Value)).ToString("n0");
                    }
                    else
                    {
                        tempInfo.bonus = string.Empty;
                    }
                    if (m_MonthRankLv.ContainsKey((index + 1).ToString()))
                    {
                        Debug.LogError("用户排名信息里面已经有对应排名了");
                    }
                    else
                    {
                        m_MonthRankLv.Add((index + 1).ToString(), tempInfo);
                    }
                }
            }
        }


        // The week board is parsed last with the same rules; its timer was read before any board
        // was touched.
        Ranklist = m_xmlDoc.SelectNodes("root/week/r");
        if (Ranklist != null)
        {
            m_WeekRankLv.Clear();
            int count = Ranklist.Count;
            for (int index = 0; index < count; index++)
            {
                if (((XmlNode)Ranklist[index].Attributes["myself"]) != null)
                {
                    m_WeekRankLvSelf.Index = ((XmlNode)Ranklist[index].Attributes["rank"]).Value;
                    m_WeekRankLvSelf.FBId = ((XmlNode)Ranklist[index].Attributes["fb"]).Value;
                    tempStr = (long.Parse(((XmlNode)Ranklist[index].Attributes["score"]).Value)
                       ).ToString("n0");
                    m_WeekRankLvSelf.info = tempStr;
                    m_WeekRankLvSelf.Nick = ((XmlNode)Ranklist[index].Attributes["p_name"]).Value;
                    if (((XmlNode)Ranklist[index].Attributes["avatar"]) != null)
                    {
                        m_WeekRankLvSelf.avatar = ((XmlNode)Ranklist[index].Attributes["avatar"]).Value;
                    }
                    else
                    {
                        m_WeekRankLvSelf.avatar = "0";
                    }
                    if (((XmlNode)Ranklist[index].Attributes["bonus"]) != null && ((XmlNode)Ranklist[index].Attributes["bonus"]).Value != System.String.Empty)
                    {
                        m_WeekRankLvSelf.bonus = (int.Parse(((XmlNode)Ranklist[index].Attributes["bonus"]).Value)).ToString("n0");
                    }
                    else
                    {
                        m_WeekRankLvSelf.bonus = string.Empty;
                    }
                    if (((XmlNode)Ranklist[index].Attributes["desc"]) != null)
                    {
                        m_WeekRankLvSelf.desc = ((XmlNode)Ranklist[index].Attributes["desc"]).Value;
                    }
                    else
                    {
                        m_WeekRankLvSelf.desc = string.Empty;
                    }
                }
                else
                {
                    RankInfo tempInfo = new RankInfo();
                    tempInfo.Index = ((XmlNode)Ranklist[index].Attributes["rank"]).Value;
                    tempInfo.FBId = ((XmlNode)Ranklist[index].Attributes["fb"]).Value;
                    tempStr = (long.Parse(((XmlNode)Ranklist[index].Attributes["score"]).Value)
                       ).ToString("n0");
                    tempInfo.info = tempStr;
                    tempInfo.Nick = ((XmlNode)Ranklist[index].Attributes["p_name"]).Value;
                    if (((XmlNode)Ranklist[index].Attributes["avatar"]) != null)
                    {
                        tempInfo.avatar = ((XmlNode)Ranklist[index].Attributes["avatar"]).Value;
                    }
                    else
                    {
                        tempInfo.avatar = "0";
                    }
                    if (((XmlNode)Ranklist[index].Attributes["bonus"]) != null && ((XmlNode)Ranklist[index].Attributes["bonus"]).Value != System.String.Empty)
                    {
                        tempInfo.bonus = (int.Parse(((XmlNode)Ranklist[index].Attributes["bonus"]).Value)).ToString("n0");
                    }
                    else
                    {
                        tempInfo.bonus = string.Empty;
                    }
                    if (m_WeekRankLv.ContainsKey((index + 1).ToString()))
                    {
                        Debug.LogError("用户排名信息里面已经有对应排名了");
                    }
                    else
                    {
                        m_WeekRankLv.Add((index + 1).ToString(), tempInfo);
                    }
                }
            }
        }
        // Set only after a full parse. The early return for a different type leaves it and the
        // event untouched.
        m_isAllRankOk = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllRankOk);
    }

    /// <summary>
    /// 获取排名等级中指定名次的玩家信息
    /// </summary>
    /// <param name="index">指定排名</param>
    /// <returns></returns>
    public RankInfo F_GetRankByIndex(string index)
    {
        // Keys are 1-based positions held as strings, such as "1"; a missing key logs an error and
        // returns null.
        if (m_RankLv.ContainsKey(index))
        {
            return m_RankLv[index];
        }
        else
        {
            Debug.LogError("玩家排名没有指定序号，序号为：" + index);
            return null;
        }
    }
    /// <summary>
    /// Returns the shared self record object, which later ranking replies update in place.
    /// </summary>
    public RankInfo F_GetRankByIndexSelf()
    {
        return m_RankLvSelf;
    }

    public RankInfo F_GetMonthRankByIndex(string index)
    {
        if (m_MonthRankLv.ContainsKey(index))
        {
            return m_MonthRankLv[index];
        }
        else
        {
            Debug.LogError("玩家排名没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetMonthRankByIndexSelf()
    {
        return m_MonthRankLvSelf;
    }

    public RankInfo F_GetWeekRankByIndex(string index)
    {
        if (m_WeekRankLv.ContainsKey(index))
        {
            return m_WeekRankLv[index];
        }
        else
        {
            Debug.LogError("玩家排名没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetWeekRankByIndexSelf()
    {
        return m_WeekRankLvSelf;
    }
    /// <summary>
    /// 获取玩家数量
    /// </summary>
    public int V_RankInfoNum
    {
        // Counts only ordinary rows; the self row is not included.
        get
        {
            return m_RankLv.Count;
        }
    }
    public int V_MonthRankTime
    {
        get
        {
            return m_MonthRankTime;
        }
        set
        {
            m_MonthRankTime = value;
        }
    }
    public int V_WeekRankTime
    {
        get
        {
            return m_WeekRankTime;
        }
        set
        {
            m_WeekRankTime = value;
        }
    }
    public int V_MonthRankInfoNum
    {
        get
        {
            return m_MonthRankLv.Count;
        }
    }
    public int V_WeekRankInfoNum
    {
        get
        {
            return m_WeekRankLv.Count;
        }
    }
    //赢取排名
    public RankInfo F_GetWinByIndex(string index)
    {
        // The win, ratio and contest tables use the same lookup as the level tables: a string key,
        // and null with an error log when it is missing.
        if (m_RankWin.ContainsKey(index))
        {
            return m_RankWin[index];
        }
        else
        {
            Debug.LogError("赢取金额没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetWinByIndexSelf()
    {
        return m_RankWinSelf;
    }

    public RankInfo F_GetMonthWinByIndex(string index)
    {
        if (m_MonthRankWin.ContainsKey(index))
        {
            return m_MonthRankWin[index];
        }
        else
        {
            Debug.LogError("赢取金额没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetMonthWinByIndexSelf()
    {
        return m_RankWinSelf;
    }

    public RankInfo F_GetWeekWinByIndex(string index)
    {
        if (m_WeekRankWin.ContainsKey(index))
        {
            return m_WeekRankWin[index];
        }
        else
        {
            Debug.LogError("赢取金额没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetWeekWinByIndexSelf()
    {
        return m_RankWinSelf;
    }
    public int V_RankWinNum
    {
        get
        {
            return m_RankWin.Count;
        }
    }
    public int V_MonthRankWinNum
    {
        get
        {
            return m_MonthRankWin.Count;
        }
    }
    public int V_WeekRankWinNum
    {
        get
        {
            return m_WeekRankWin.Count;
        }
    }
    //赢取比例排名
    public RankInfo F_GetRatioByIndex(string index)
    {
        // Ratio lookup keyed by position string; returns null when the key is absent.
        if (m_RankRatio.ContainsKey(index))
        {
            return m_RankRatio[index];
        }
        else
        {
            Debug.LogError("赢取比例没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetRatioByIndexSelf()
    {
        return m_RankRatioSelf;
    }

    public RankInfo F_GetMonthRatioByIndex(string index)
    {
        if (m_MonthRankRatio.ContainsKey(index))
        {
            return m_MonthRankRatio[index];
        }
        else
        {
            Debug.LogError("赢取比例没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetMonthRatioByIndexSelf()
    {
        return m_MonthRankRatioSelf;
    }

    public RankInfo F_GetWeekRatioByIndex(string index)
    {
        if (m_WeekRankRatio.ContainsKey(index))
        {
            return m_WeekRankRatio[index];
        }
        else
        {
            Debug.LogError("赢取比例没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetWeekRatioByIndexSelf()
    {
        return m_WeekRankRatioSelf;
    }
    public int V_RankRatioNum
    {
        get
        {
            return m_RankRatio.Count;
        }
    }
    public int V_MonthRankRatioNum
    {
        get
        {
            return m_MonthRankRatio.Count;
        }
    }
    public int V_WeekRankRatioNum
    {
        get
        {
            return m_WeekRankRatio.Count;
        }
    }
    //比赛排名
    public RankInfo F_GetContByIndex(string index)
    {
        // Contest lookup keyed by position string; returns null when the key is absent.
        if (m_RankCont.ContainsKey(index))
        {
            return m_RankCont[index];
        }
        else
        {
            Debug.LogError("比赛赢取没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetContByIndexSelf()
    {
        return m_RankContSelf;
    }

    public RankInfo F_GetMonthContByIndex(string index)
    {
        if (m_MonthRankCont.ContainsKey(index))
        {
            return m_MonthRankCont[index];
        }
        else
        {
            Debug.LogError("比赛赢取没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetMonthContByIndexSelf()
    {
        return m_MonthRankContSelf;
    }

    public RankInfo F_GetWeekContByIndex(string index)
    {
        if (m_WeekRankCont.ContainsKey(index))
        {
            return m_WeekRankCont[index];
        }
        else
        {
            Debug.LogError("比赛赢取没有指定序号，序号为：" + index);
            return null;
        }
    }
    public RankInfo F_GetWeekContByIndexSelf()
    {
        return m_WeekRankContSelf;
    }
    public int V_RankContNum
    {
        get
        {
            return m_RankCont.Count;
        }
    }
    public int V_MonthRankContNum
    {
        get
        {
            return m_MonthRankCont.Count;
        }
    }
    public int V_WeekRankContNum
    {
        get
        {
            return m_WeekRankCont.Count;
        }
    }
    #endregion
    #region 新闻公告
    /// <summary>
    /// News keyed by the index attribute the server sends.
    /// </summary>
    private Dictionary<int, NewInfo> m_NewInfo = new Dictionary<int, NewInfo>();

    /// <summary>
    /// Sends a request only when 30 minutes have passed since the last reply that contained news. A
    /// skipped call sends nothing and raises no AllNewsOk, so callers keep the cached news.
    /// </summary>
    public void F_GetAllNews()
    {
        // m_LastNewTicks is 0 until the first parsed reply, so the first call always passes this
        // test.
        if ((DateTime.Now.Ticks - m_LastNewTicks) >= m_differNewTicks)
        {
            NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(newInfo_CallBack);
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getNews", null, CallBack);
        }
    }

    /// <summary>
    /// Rebuilds m_NewInfo from root/news and raises AllNewsOk, even when the reply had no list. A
    /// repeated index makes Dictionary.Add throw, since this parser has no duplicate check.
    /// </summary>
    public void newInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList newsList = m_xmlDoc.SelectNodes("root/news");
        if (newsList != null)
        {
            // The old news is dropped only when a list exists, so a reply without one keeps the
            // previous entries.
            m_NewInfo.Clear();

            for (int i = 0; i < newsList.Count; i++)
            {
                Debug.Log("news" + newsList[i].OuterXml);
                NewInfo tempInfo = new NewInfo();

                tempInfo.Index = int.Parse(((XmlNode)newsList[i].Attributes["index"]).Value);
                tempInfo.title = ((XmlNode)newsList[i].Attributes["title"]).Value;
                // The server sends line breaks as a backslash followed by n; they become real
                // newlines here.
                tempInfo.info = ((XmlNode)newsList[i].Attributes["msg"]).Value.Replace("\\n", "\n");

                tempInfo.IsNew = int.Parse(((XmlNode)newsList[i].Attributes["stu"]).Value);
                if (((XmlNode)newsList[i].Attributes["time"]) != null)
                {
                    tempInfo.NewsTime = ((XmlNode)newsList[i].Attributes["time"]).Value;
                }
                else
                {
                    tempInfo.NewsTime = "0_0_0_0_0_0";
                }
                // A href attribute turns the button on, and the button text then comes from the
                // separate hreft attribute, which must also be present.
                if (((XmlNode)newsList[i].Attributes["href"]) != null)
                {
                    tempInfo.HasBtn = true;
                    tempInfo.BtnName = ((XmlNode)newsList[i].Attributes["hreft"]).Value;
                    tempInfo.Url = ((XmlNode)newsList[i].Attributes["href"]).Value;
                }
                else
                {
                    tempInfo.HasBtn = false;
                }

                // Keyed by the server index, which F_GetNewByIndex reaches by adding 1 to a
                // 0-based position.
                m_NewInfo.Add(tempInfo.Index, tempInfo);
            }

            // Updated only after a list was parsed, so the 30-minute wait restarts only on useful
            // replies.
            m_LastNewTicks = DateTime.Now.Ticks;
        }
        // Raised for every reply that loaded, with or without news.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllNewsOk);
    }

    /// <summary>
    /// 获取新闻中指定序号的信息
    /// </summary>
    /// <param name="index">指定序列</param>
    /// <returns></returns>
    public NewInfo F_GetNewByIndex(int index)
    {
        // Callers pass a 0-based position, and the key is position + 1, so position 0 needs a news
        // item with index 1.
        if (m_NewInfo.ContainsKey(index + 1))
        {
            return m_NewInfo[index + 1];
        }
        else
        {
            Debug.LogError("新闻没有指定序号，序号为：" + (index + 1));
            return null;
        }
    }
    public int V_NewInfoNum
    {
        get
        {
            return m_NewInfo.Count;
        }
    }
    /// <summary>
    /// True when any stored item has IsNew equal to 0; an empty table gives false.
    /// </summary>
    public bool F_IsHasNewsInToday()
    {
        foreach (KeyValuePair<int, NewInfo> ActInfo in m_NewInfo)
        {
            if (ActInfo.Value.IsNew == 0)
            {
                return true;
            }
        }
        return false;
    }

    #endregion
    #region 宣传框
    /// <summary>
    /// 宣传框记录
    /// </summary>
    private Dictionary<int, PropagandaInfo> m_PropagandaInfo = new Dictionary<int, PropagandaInfo>();
    /// <summary>
    /// Promotion ids from the previous reply, used only to detect changes.
    /// </summary>
    private List<string> m_PropagandaIds = new List<string>();
    /// <summary>
    /// Rebuilds the promotion boxes. It first compares the new ids with the previous reply, then
    /// clears and refills the id list, the box table and PropagandaAfterIndex. Boxes are keyed by
    /// their sort attribute, so F_GetPropagandaByIndex expects sort values starting at 1.
    /// </summary>
    public void Propaganda_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList ActList = m_xmlDoc.SelectNodes("propagandas/propaganda");
        if (ActList != null)
        {
            // Any id removed or added sets the change flag. Previous {a,b,c} and new {a,b} fails
            // the count test; previous {a,b} and new {a,b,c} finds c missing. Previous {a,b} and
            // new {b,a} leaves the flag as it was.
            if (m_PropagandaIds.Count > ActList.Count)
            {
                m_IfChangePropaganda = true;
            }
            else
            {
                for (int i = 0; i != ActList.Count; i++)
                {
                    if (!m_PropagandaIds.Contains(((XmlNode)ActList[i].Attributes["id"]).Value))
                    {
                        m_IfChangePropaganda = true;
                        break;
                    }
                }
            }

            // All three collections are emptied before the loop, so nothing from the previous
            // reply survives.
            m_PropagandaIds.Clear();

            m_PropagandaInfo.Clear();

            PropagandaAfterIndex.Clear();
            for (int i = 0; i < ActList.Count; i++)
            {
                PropagandaInfo tempInfo = new PropagandaInfo();
                tempInfo.Id = ((XmlNode)ActList[i].Attributes["id"]).Value;
                tempInfo.index = int.Parse(((XmlNode)ActList[i].Attributes["sort"]).Value);
                tempInfo.type = int.Parse(((XmlNode)ActList[i].Attributes["type"]).Value);

                // Random.Range with ints excludes the upper bound, giving 0 to Count - 1.
                if (tempInfo.type == 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count > 0)
                    {
                        tempInfo.randomPurchases = UnityEngine.Random.Range(0, m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count);
                    }
                }
                // A type 12 box must carry a piggy attribute, or this line throws.
                if (tempInfo.type == 12)
                {
                    tempInfo.piggy = ((XmlNode)ActList[i].Attributes["piggy"]).Value;
                }

                tempInfo.PropagandaImg = ((XmlNode)ActList[i].Attributes["image"]).Value;
                tempInfo.PropagandaValue = ((XmlNode)ActList[i].Attributes["value"]).Value;

                // A type 0 box's value from the server is replaced with the pid of the randomly
                // drawn offer.
                if (tempInfo.type == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count > 0)
                {
                    tempInfo.PropagandaValue = m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[tempInfo.randomPurchases].pid;
                }

                // Without this attribute afterLevelId stays 0, so several boxes lacking it collide
                // on 0 and log an error.
                if (((XmlNode)ActList[i].Attributes["afterLevelId"]) != null)
                {
                    tempInfo.afterLevelId = int.Parse(((XmlNode)ActList[i].Attributes["afterLevelId"]).Value);
                }
                // A repeated afterLevelId is logged, and the list keeps one copy.
                if (PropagandaAfterIndex.Contains(tempInfo.afterLevelId))
                {
                    Debug.LogError("已经存在相同序号的宣传框位置，序号为：" + tempInfo.afterLevelId);
                }
                else
                {
                    PropagandaAfterIndex.Add(tempInfo.afterLevelId);
                }



                // A repeated sort value keeps the first box and logs the later one.
                if (m_PropagandaInfo.ContainsKey(tempInfo.index))
                {
                    Debug.LogError("已经存在相同序号的宣传框，序号为：" + tempInfo.index);
                }
                else
                {
                    m_PropagandaInfo.Add(tempInfo.index, tempInfo);
                }

                // Ids are stored once, feeding the change test of the next reply.
                if (!m_PropagandaIds.Contains(tempInfo.Id))
                {
                    m_PropagandaIds.Add(tempInfo.Id);
                }
            }
        }
    }
    /// <summary>
    /// 获取宣传框中指定序号的活动信息
    /// </summary>
    /// <param name="index">指定序列</param>
    /// <returns></returns>
    public PropagandaInfo F_GetPropagandaByIndex(int index)
    {
        // The 0-based position maps to sort key position + 1; the error message logs the 0-based
        // value.
        if (m_PropagandaInfo.ContainsKey(index + 1))
        {
            return m_PropagandaInfo[index + 1];
        }
        else
        {
            Debug.LogError("没有找到指定宣传框信息，序号为：" + index);
            return null;
        }
    }
    /// <summary>
    /// Number of distinct sort keys stored.
    /// </summary>
    public int V_PropagandaInfoNum
    {
        get
        {
            return m_PropagandaInfo.Count;
        }
    }
    /// <summary>
    /// Reading does not clear the flag; callers reset it by assigning false.
    /// </summary>
    public bool v_IfChangePropaganda
    {
        get
        {
            return m_IfChangePropaganda;
        }
        set
        {
            m_IfChangePropaganda = value;
        }
    }
    #endregion
    #region 活动
    /// <summary>
    /// Posts the caller's parameters to rAct; the reply goes to GetRandomActInfo_CallBack.
    /// </summary>
    public void F_GetRandomAct(Hashtable Parameter)
    {
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(GetRandomActInfo_CallBack);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("rAct", Parameter, CallBack);
    }
    /// <summary>
    /// Fills the shared static m_RActiveInfo from root/activity and raises ActiveOk2. Without that
    /// node it only sets type to 0 and raises nothing. The value attribute is decoded by type, and
    /// the four position lists use the same reordering as ActivityInfo.
    /// </summary>
    public void GetRandomActInfo_CallBack(string xml)
    {
        // Consumes the stop flag, so only one reply is skipped per set.
        if (StopRandomCallBack)
        {
            StopRandomCallBack = false;
            return;
        }
        m_xmlDoc.LoadXml(xml);
        Debug.Log("活动信息xml：" + xml);
        // Missing attributes on a present node throw a NullReferenceException.
        XmlNode ActNode = m_xmlDoc.SelectSingleNode("root/activity");
        if (ActNode != null)
        {
            m_RActiveInfo.Id = ActNode.Attributes["id"].Value;
            m_RActiveInfo.type = int.Parse(ActNode.Attributes["type"].Value);

            // Kept aside until the type is known, since its format depends on the type.
            string tempStr = ActNode.Attributes["value"].Value;

            m_RActiveInfo.ActiveImgAdd = ActNode.Attributes["bg"].Value;
            m_RActiveInfo.GotoImgAdd = ActNode.Attributes["btn"].Value;
            m_RActiveInfo.CloseImgAdd = ActNode.Attributes["close"].Value;

            // "a,b,c,d" becomes x=c, y=d, z=a, w=b, so "10,20,300,400" gives (300, 400, 10, 20).
            string tempInfo = ActNode.Attributes["btnp"].Value;
            string[] tempStringInfo = tempInfo.Split(',');
            m_RActiveInfo.GotoInfo.x = int.Parse(tempStringInfo[2]);
            m_RActiveInfo.GotoInfo.y = int.Parse(tempStringInfo[3]);
            m_RActiveInfo.GotoInfo.z = int.Parse(tempStringInfo[0]);
            m_RActiveInfo.GotoInfo.w = int.Parse(tempStringInfo[1]);

            tempInfo = ActNode.Attributes["closep"].Value;
            tempStringInfo = tempInfo.Split(',');
            m_RActiveInfo.CloseInfo.x = int.Parse(tempStringInfo[2]);
            m_RActiveInfo.CloseInfo.y = int.Parse(tempStringInfo[3]);
            m_RActiveInfo.CloseInfo.z = int.Parse(tempStringInfo[0]);
            m_RActiveInfo.CloseInfo.w = int.Parse(tempStringInfo[1]);

            tempInfo = ActNode.Attributes["p1"].Value;
            tempStringInfo = tempInfo.Split(',');
            m_RActiveInfo.CoinsInfo.x = int.Parse(tempStringInfo[2]);
            m_RActiveInfo.CoinsInfo.y = int.Parse(tempStringInfo[3]);
            m_RActiveInfo.CoinsInfo.z = int.Parse(tempStringInfo[0]);
            m_RActiveInfo.CoinsInfo.w = int.Parse(tempStringInfo[1]);

            tempInfo = ActNode.Attributes["p2"].Value;
            tempStringInfo = tempInfo.Split(',');
            m_RActiveInfo.PriceInfo.x = int.Parse(tempStringInfo[2]);
            m_RActiveInfo.PriceInfo.y = int.Parse(tempStringInfo[3]);
            m_RActiveInfo.PriceInfo.z = int.Parse(tempStringInfo[0]);
            m_RActiveInfo.PriceInfo.w = int.Parse(tempStringInfo[1]);
            // Type 1 value is "pid_price_coins" and type 2 is "price_coins". Type 3 is a comma
            // list copied into m_LvDB's dayBonus, and type 4 is the coins text. Type 5 is
            // "coins_a,b,c". Other types leave these fields untouched.
            switch (m_RActiveInfo.type)
            {
                // Fewer than three '_' parts throws on the missing index.
                case 1:
                    //限时折扣
                    tempStringInfo = tempStr.Split('_');
                    m_RActiveInfo.Pid = tempStringInfo[0];
                    m_RActiveInfo.Price = tempStringInfo[1];
                    m_RActiveInfo.Coins = tempStringInfo[2];
                    break;
                case 2:
                    //商店减价
                    tempStringInfo = tempStr.Split('_');
                    m_RActiveInfo.Price = tempStringInfo[0];
                    m_RActiveInfo.Coins = tempStringInfo[1];
                    break;
                // The day bonus list is cleared first, so only this reply's values remain.
                case 3:
                    m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Clear();
                    tempStringInfo = tempStr.Split(',');
                    for (int i = 0; i < tempStringInfo.Length; i++)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Add(tempStringInfo[i]);
                    }
                    break;
                case 4:
                    m_RActiveInfo.Coins = tempStr;
                    break;
                // For "5000_10,20,30", Coins becomes "5000" and dayBonus becomes [10, 20, 30].
                case 5:
                    //新版力度不同首充活动
                    m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Clear();
                    m_RActiveInfo.Coins = tempStr.Split('_')[0];
                    tempStringInfo = tempStr.Split('_')[1].Split(',');
                    for (int i = 0; i < tempStringInfo.Length; i++)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Add(tempStringInfo[i]);
                    }
                    break;
                default:
                    break;
            }

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk2);
        }
        else
        {
            // Only type is reset; the other fields keep the previous activity's values.
            m_RActiveInfo.type = 0;
        }
    }

    #region 新活动
    /// <summary>
    /// Maps an activity eid to its 1-based position in m_ActiveInfo, for F_GetActiveByEidIndex.
    /// </summary>
    private Dictionary<int,int> m_ActiveEidIndex = new Dictionary<int,int>();
    //活动效果
    private Dictionary<int, string> m_ActiveEff = new Dictionary<int, string>();
    /// <summary>
    /// 活动记录
    /// </summary>
    public Dictionary<int, ActivityInfo> m_ActiveInfo = new Dictionary<int, ActivityInfo>();
    /// <summary>
    /// Replaces m_aPurchases only when the reply has at least one aPurchase node; an empty reply
    /// keeps the previous offers. Each node needs numeric value, vippo and price attributes.
    /// </summary>
    public void ActivityPurchases_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNodeList aPurchasesList = m_xmlDoc.SelectNodes("root/aPurchases/aPurchase");
        // The count test means a reply without offers cannot empty the list.
        if (aPurchasesList != null && aPurchasesList.Count > 0)
        {
            m_aPurchases.Clear();

            for (int i = 0; i < aPurchasesList.Count; i++)
            {
                APurchases tempInfo = new APurchases();

                tempInfo.pid = ((XmlNode)aPurchasesList[i].Attributes["pid"]).Value;
                tempInfo.value = long.Parse(((XmlNode)aPurchasesList[i].Attributes["value"]).Value);
                tempInfo.vippo = int.Parse(((XmlNode)aPurchasesList[i].Attributes["vippo"]).Value);
                tempInfo.price = float.Parse(((XmlNode)aPurchasesList[i].Attributes["price"]).Value);

                m_aPurchases.Add(tempInfo);
            }
        }
    }

    /// <summary>
    /// Rebuilds activities, their effect table and the eid index from root/activities. It then
    /// forwards the ctrls node to m_LvDB.Ctrls_CallBack and the propagandas node to
    /// Propaganda_CallBack, and raises ActiveOk. Activities are keyed by their position in the
    /// reply, 1 for the first, not by their index attribute.
    /// </summary>
    public void PreferentialInfo_CallBack2(string xml)
    {

        m_xmlDoc.LoadXml(xml);
        // All three tables are cleared only when a list exists.
        XmlNodeList ActList = m_xmlDoc.SelectNodes("root/activities/activity");
        if (ActList != null)
        {
            m_ActiveInfo.Clear();
            m_ActiveEff.Clear();
            m_ActiveEidIndex.Clear();
            // Position counter that becomes the key in m_ActiveInfo and the value in
            // m_ActiveEidIndex.
            int ActiveIndex = 1;
            for (int a = 0; a < ActList.Count; a++)
            {
                ActivityInfo tempInfo = new ActivityInfo();
                Debug.Log("活动信息：" + ActList[a].OuterXml);
                // eid must be numeric, because it is parsed as int further down for the eid index.
                tempInfo.Id = ((XmlNode)ActList[a].Attributes["eid"]).Value;
                tempInfo.index = int.Parse(((XmlNode)ActList[a].Attributes["index"]).Value);
                tempInfo.type = int.Parse(((XmlNode)ActList[a].Attributes["type"]).Value);
                ///////////////////////////////////
                if (tempInfo.type == 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count > 0)
                    {
                        tempInfo.randomPurchases = UnityEngine.Random.Range(0, m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count);
                    }
                }
                else if (tempInfo.type == 7 && ((XmlNode)ActList[a].Attributes["piggy"]) != null)
                {
                    tempInfo.piggy = ((XmlNode)ActList[a].Attributes["piggy"]).Value;
                }

                // img, btnbg, btnbg's partner closebg, btn and close are required; a missing one
                // throws.
                tempInfo.ActiveImgAdd = ((XmlNode)ActList[a].Attributes["img"]).Value;
                tempInfo.GotoImgAdd = ((XmlNode)ActList[a].Attributes["btnbg"]).Value;
                tempInfo.CloseImgAdd = ((XmlNode)ActList[a].Attributes["closebg"]).Value;
                // Missing rate or rateF means a factor of 1.
                if (((XmlNode)ActList[a].Attributes["rate"]) != null)
                {
                    tempInfo.Rate = float.Parse(((XmlNode)ActList[a].Attributes["rate"]).Value);
                }
                else
                {
                    tempInfo.Rate = 1;
                }

                if (((XmlNode)ActList[a].Attributes["rateF"]) != null)
                {
                    tempInfo.RateFirst = float.Parse(((XmlNode)ActList[a].Attributes["rateF"]).Value);
                }
                else
                {
                    tempInfo.RateFirst = 1;
                }

                if (((XmlNode)ActList[a].Attributes["href"]) != null)
                {
                    tempInfo.GotoUrl = ((XmlNode)ActList[a].Attributes["href"]).Value;
                }
                else
                {
                    tempInfo.GotoUrl = string.Empty;
                }
                // Same reordering as the random activity: the third and fourth numbers go to x and
                // y.
                string tempInfo1 = ((XmlNode)ActList[a].Attributes["btn"]).Value;
                string[] tempStringInfo = tempInfo1.Split(',');
                tempInfo.GotoInfo.x = int.Parse(tempStringInfo[2]);
                tempInfo.GotoInfo.y = int.Parse(tempStringInfo[3]);
                tempInfo.GotoInfo.z = int.Parse(tempStringInfo[0]);
                tempInfo.GotoInfo.w = int.Parse(tempStringInfo[1]);

                tempInfo1 = ((XmlNode)ActList[a].Attributes["close"]).Value;
                tempStringInfo = tempInfo1.Split(',');
                tempInfo.CloseInfo.x = int.Parse(tempStringInfo[2]);
                tempInfo.CloseInfo.y = int.Parse(tempStringInfo[3]);
                tempInfo.CloseInfo.z = int.Parse(tempStringInfo[0]);
                tempInfo.CloseInfo.w = int.Parse(tempStringInfo[1]);

                // Only type 0 reads btnType, pid and gold; other types get -1 and empty strings.
                if (tempInfo.type == 0)
                {
                    if (((XmlNode)ActList[a].Attributes["btnType"]) != null)
                    {
                        tempInfo.BtnType = int.Parse(((XmlNode)ActList[a].Attributes["btnType"]).Value);
                    }
                    else
                    {
                        tempInfo.BtnType = -1;
                    }
                    if (((XmlNode)ActList[a].Attributes["pid"]) != null)
                    {
                        tempInfo.Pid = ((XmlNode)ActList[a].Attributes["pid"]).Value;


                        // With offers available, the pid attribute is replaced by the pid of the
                        // randomly drawn offer.
                        if (tempInfo.type == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count > 0)
                        {
                             tempInfo.Pid = m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[tempInfo.randomPurchases].pid;
                        }

                        else if (tempInfo.type == 7 && tempInfo.piggy != string.Empty)
                        {
                            tempInfo.Pid = tempInfo.piggy.Split('_')[0];
                        }
                    }
                    else
                    {
                        tempInfo.Pid = string.Empty;
                    }
                    if (((XmlNode)ActList[a].Attributes["gold"]) != null)
                    {
                        tempInfo.Gold = ((XmlNode)ActList[a].Attributes["gold"]).Value;
                    }
                    else
                    {
                        tempInfo.Gold = string.Empty;
                    }
                }
                else
                {
                    tempInfo.BtnType = -1;
                    tempInfo.Pid = string.Empty;
                    tempInfo.Gold = string.Empty;
                }
                ///////////////////////////////////
                if (((XmlNode)ActList[a].Attributes["eventValues"]) != null)
                {
                    // eventValues is "id_value;id_value", for example "7_1.5;16_0.2".
                    string[] a_type_value = ((XmlNode)ActList[a].Attributes["eventValues"]).Value.Split(';');
                    foreach (string s in a_type_value)
                    {
                        // Pairs with fewer than two parts are ignored.
                        string[] s_value = s.Split('_');
                        if (s_value.Length >= 2)
                        {
                            // Ids 7 and 16 also push their value into m_ShopDB and m_LvDB. This
                            // happens before the duplicate test, so a repeated id still overwrites
                            // those values.
                            if (int.Parse(s_value[0]) == 7)
                            {
                                m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra = float.Parse(s_value[1]);
                            }
                            if (int.Parse(s_value[0]) == 16)
                            {
                                m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigRate = s_value[1];
                            }
                            // An effect id is registered once across all activities in the reply.
                            // A repeat is logged and neither added to this activity's ActType nor
                            // stored again.
                            if (m_ActiveEff.ContainsKey(int.Parse(s_value[0])))
                            {
                                Debug.LogError("已经存在相同序号的活动，序号为：" + s_value[0]);
                            }
                            else
                            {
                                tempInfo.ActType.Add(int.Parse(s_value[0]));
                                m_ActiveEff.Add(int.Parse(s_value[0]), s_value[1]);
                            }
                        }

                    }
                }
                ///////////////////////////////////
                if (((XmlNode)ActList[a].Attributes["coins"]) != null)
                {
                    tempInfo.TimeCoins = ((XmlNode)ActList[a].Attributes["coins"]).Value;
                }
                else
                {
                    tempInfo.TimeCoins = string.Empty;
                }
                if (((XmlNode)ActList[a].Attributes["price"]) != null)
                {
                    tempInfo.TimePrice = ((XmlNode)ActList[a].Attributes["price"]).Value;
                }
                else
                {
                    tempInfo.TimePrice = string.Empty;
                }
                // time missing means a countdown of 0, which F_IsLimitShopping treats as not
                // running.
                if (((XmlNode)ActList[a].Attributes["time"]) != null)
                {
                    tempInfo.CountTime = int.Parse(((XmlNode)ActList[a].Attributes["time"]).Value);
                }
                else { tempInfo.CountTime = 0; }

                //读取限时折扣出现坐标
                if (((XmlNode)ActList[a].Attributes["timepos"]) != null)
                {
                    // An empty timepos uses the same 99999,99999 sentinel as a missing one.
                    if (((XmlNode)ActList[a].Attributes["timepos"]).Value == string.Empty)
                    {
                        tempInfo.TimePos = new Vector2(99999, 99999);
                    }
                    else
                    {
                        tempInfo1 = ((XmlNode)ActList[a].Attributes["timepos"]).Value;
                        tempStringInfo = tempInfo1.Split(',');
                        tempInfo.TimePos = new Vector2(int.Parse(tempStringInfo[0]), int.Parse(tempStringInfo[1]));
                    }
                }
                else
                {
                    tempInfo.TimePos = new Vector2(99999, 99999);
                }

                // These activity types must carry proid, or this line throws.
                if (tempInfo.type == 3 || tempInfo.type == 8 || tempInfo.type == 9 || tempInfo.type == 12)
                {
                    tempInfo.info = ((XmlNode)ActList[a].Attributes["proid"]).Value;
                }

                if (m_ActiveInfo.ContainsKey(ActiveIndex))
                {
                    Debug.LogError("已经存在相同序号的活动，序号为：" + ActiveIndex);
                }
                else
                {
                    m_ActiveInfo.Add(ActiveIndex, tempInfo);
                }
                // A repeated eid keeps the first position and logs the later one.
                if (m_ActiveEidIndex.ContainsKey(int.Parse(tempInfo.Id)))
                {
                    Debug.LogError("已经存在相同eid" + tempInfo.Id);
                }
                else
                {
                    m_ActiveEidIndex.Add(int.Parse(tempInfo.Id), ActiveIndex);
                }
                ActiveIndex += 1;
            }
        }
        // ctrls is handed on before propagandas. Propaganda_CallBack reloads the shared document
        // with its fragment, so no node of this reply can be read after that call.
        XmlNode ctrlsNode = m_xmlDoc.SelectSingleNode("root/ctrls");
        if (ctrlsNode != null)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(ctrlsNode.OuterXml, false);
        }
        // Propaganda_CallBack gets the fragment as a string whose root is propagandas, matching
        // its propagandas/propaganda path.
        XmlNode PropagandasNode = m_xmlDoc.SelectSingleNode("root/propagandas");
        if (PropagandasNode != null)
        {
            Propaganda_CallBack(PropagandasNode.OuterXml);
        }
        // Raised for every reply that loaded, whether or not it held activities.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk);
    }
    /// <summary>
    /// Requests the task list; the reply goes to the caller's callback, or nowhere when none is
    /// given.
    /// </summary>
    public void F_InfoDailyTasks(NetManager.RequestCallbackStringTable CallBackFun = null)
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("taskList", null, CallBackFun);
    }
    /// <summary>
    /// Collects the bonus of one task index; the reply is parsed by DailyTasks_CallBack.
    /// </summary>
    public void F_GetDailyTasks(int index)
    {
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(DailyTasks_CallBack);
        Hashtable Parameter = new Hashtable();
        Parameter.Add("index", index.ToString());
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("collectTaskBonus", Parameter, CallBack);
    }
    /// <summary>
    /// Overwrites each turntable field whose attribute is present and keeps the others. A reply
    /// without a lucky node resets everything to "0" or null. There is no shortcut for an empty
    /// root here, so "&lt;root&gt;&lt;/root&gt;" also resets.
    /// </summary>
    public void SpinTurntable2(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode rootNode = m_xmlDoc.SelectSingleNode("root/lucky");
        if (rootNode != null)
        {
            if (((XmlNode)rootNode.Attributes["type"]) != null)
            {
                SpinTurntable2_Type = ((XmlNode)rootNode.Attributes["type"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["pop"]) != null)
            {
                SpinTurntable2_Active = ((XmlNode)rootNode.Attributes["pop"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["price"]) != null)
            {
                SpinTurntable2_price = ((XmlNode)rootNode.Attributes["price"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["pid"]) != null)
            {
                SpinTurntable2_pid = ((XmlNode)rootNode.Attributes["pid"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["value"]) != null)
            {
                SpinTurntable2_value = ((XmlNode)rootNode.Attributes["value"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["wheel"]) != null)
            {
                SpinTurntable2_wheel = ((XmlNode)rootNode.Attributes["wheel"]).Value.Split(',');
            }
            if (((XmlNode)rootNode.Attributes["vippo"]) != null)
            {
                SpinTurntable2_vippo = ((XmlNode)rootNode.Attributes["vippo"]).Value;
            }
        }
        else
        {
            // The array and string fields become null, so readers must check for null.
            SpinTurntable2_Type = "0";
            SpinTurntable2_Active = "0";
            SpinTurntable2_price = null;
            SpinTurntable2_pid = null;
            SpinTurntable2_value = null;
            SpinTurntable2_wheel = null;
            SpinTurntable2_vippo = null;
        }
    }
    /// <summary>
    /// An exact "&lt;root&gt;&lt;/root&gt;" reply leaves every field as it was. Any other reply
    /// without a multiplier node, such as "&lt;root/&gt;", resets them.
    /// </summary>
    public void SpinTurntable(string xml)
    {
        // The comparison is on the raw string, so whitespace or a self-closing root does not
        // match.
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        // wheel-style lists are split on commas into arrays.
        XmlNode rootNode = m_xmlDoc.SelectSingleNode("root/multiplier");
        if (rootNode != null)
        {

            if (((XmlNode)rootNode.Attributes["base"]) != null)
            {
                SpinTurntable_base = ((XmlNode)rootNode.Attributes["base"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["value"]) != null)
            {
                SpinTurntable_value = ((XmlNode)rootNode.Attributes["value"]).Value.Split(',');
            }
            if (((XmlNode)rootNode.Attributes["pid"]) != null)
            {
                SpinTurntable_pid = ((XmlNode)rootNode.Attributes["pid"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["price"]) != null)
            {
                SpinTurntable_price = ((XmlNode)rootNode.Attributes["price"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["m"]) != null)
            {
                SpinTurntable_m = ((XmlNode)rootNode.Attributes["m"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["collect"]) != null)
            {
                //Type_value
                SpinTurntable_collect = ((XmlNode)rootNode.Attributes["collect"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["maxCount"]) != null)
            {
                SpinTurntable_maxCount = ((XmlNode)rootNode.Attributes["maxCount"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["buyCount"]) != null)
            {
                SpinTurntable_buyCount = ((XmlNode)rootNode.Attributes["buyCount"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["spinCount"]) != null)
            {
                SpinTurntable_spinCount = ((XmlNode)rootNode.Attributes["spinCount"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["goldValue"]) != null)
            {
                SpinTurntable_goldValue = ((XmlNode)rootNode.Attributes["goldValue"]).Value.Split(',');
            }
            if (((XmlNode)rootNode.Attributes["goldSpinCount"]) != null)
            {
                SpinTurntable_goldSpinCount = ((XmlNode)rootNode.Attributes["goldSpinCount"]).Value;
            }
        }
        else
        {
            // The reset values match the field initialisers.
            SpinTurntable_base = "0";
            SpinTurntable_value = null;
            SpinTurntable_pid = null;
            SpinTurntable_price = "0";
            SpinTurntable_m = "1";
            SpinTurntable_collect = "0_0";
            SpinTurntable_maxCount = "0";
            SpinTurntable_buyCount = "0";
            SpinTurntable_spinCount = "0";
            SpinTurntable_goldValue = null;
            SpinTurntable_goldSpinCount = "0";
        }
    }
    /// <summary>
    /// Same empty-reply rule as SpinTurntable. A present target node updates the fields that have
    /// attributes and raises HasCheckSpinMission; an absent one resets all six fields without an
    /// event.
    /// </summary>
    public void SpinMission(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode rootNode = m_xmlDoc.SelectSingleNode("root/target");
        if (rootNode != null)
        {
            if (((XmlNode)rootNode.Attributes["targetCount"]) != null)
            {
                SpinMission_targetCount = int.Parse(((XmlNode)rootNode.Attributes["targetCount"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["spinCount"]) != null)
            {
                SpinMission_spinCount = int.Parse(((XmlNode)rootNode.Attributes["spinCount"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["bonus"]) != null)
            {
                SpinMission_bonus = long.Parse(((XmlNode)rootNode.Attributes["bonus"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["win"]) != null)
            {
                SpinMission_win = long.Parse(((XmlNode)rootNode.Attributes["win"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["targetWin"]) != null)
            {
                SpinMission_targetWin = long.Parse(((XmlNode)rootNode.Attributes["targetWin"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["canCollect"]) != null)
            {
                SpinMission_canCollect = ((XmlNode)rootNode.Attributes["canCollect"]).Value;
            }
            // Raised only when a target node was present.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasCheckSpinMission);
        }
        else
        {
            SpinMission_targetCount = 0;
            SpinMission_spinCount = 0;
            SpinMission_bonus = 0;
            SpinMission_win = 0;
            SpinMission_targetWin = 0;
            SpinMission_canCollect = "false";
        }
    }
    /// <summary>
    /// Rebuilds the interstitial list from the type attributes. Nodes without a type are skipped,
    /// and repeated types are logged and stored once. An exact "&lt;root&gt;&lt;/root&gt;" reply
    /// keeps the old list.
    /// </summary>
    public void Interstitials_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNodeList Interstitials = m_xmlDoc.SelectNodes("root/interstitials/interstitial");
        if (Interstitials != null)
        {
            InterstitialAD.Clear();
            for (int i = 0; i < Interstitials.Count; i++)
            {
                if (((XmlNode)Interstitials[i].Attributes["type"]) != null)
                {
                    string index = ((XmlNode)Interstitials[i].Attributes["type"]).Value;
                    if (!InterstitialAD.Contains(index))
                    {
                        InterstitialAD.Add(index);
                    }
                    else
                    {
                        Debug.LogError("收到重复的广告任务index:" + index);
                    }
                }
            }
        }
        else
        {
            InterstitialAD.Clear();
        }
    }

    /// <summary>
    /// Fills the first-buy offer from root/first, updating only the attributes present. An exact
    /// "&lt;root&gt;&lt;/root&gt;" reply keeps everything, and a reply without the node resets it
    /// to empty and zero.
    /// </summary>
    public void FirstBuy_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        XmlNode rootNode = m_xmlDoc.SelectSingleNode("root/first");
        if (rootNode != null)
        {
            if (((XmlNode)rootNode.Attributes["pid"]) != null)
            {
                FiristBuy_pid = ((XmlNode)rootNode.Attributes["pid"]).Value;
            }
            if (((XmlNode)rootNode.Attributes["vippo"]) != null)
            {
                FirstBuy_vippo = long.Parse(((XmlNode)rootNode.Attributes["vippo"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["value"]) != null)
            {
                FirstBuy_value = long.Parse(((XmlNode)rootNode.Attributes["value"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["price"]) != null)
            {
                FirstBuy_price = float.Parse(((XmlNode)rootNode.Attributes["price"]).Value);
            }
            if (((XmlNode)rootNode.Attributes["remainder"]) != null)
            {
                FirstBuy_remainder = long.Parse(((XmlNode)rootNode.Attributes["remainder"]).Value);
            }
        }
        else
        {
            FiristBuy_pid = string.Empty;
            FirstBuy_vippo = 0;
            FirstBuy_value = 0;
            FirstBuy_price = 0;
            FirstBuy_remainder = 0;
        }
    }

    /// <summary>
    /// Parses three parts of the task reply: the video ad flags, the totals on dailyTasks and the
    /// task list. After parsing, it notifies a DailyTaskTips object when one exists in the scene.
    /// An exact "&lt;root&gt;&lt;/root&gt;" reply is ignored entirely.
    /// </summary>
    public void DailyTasks_CallBack(string xml)
    {
        if (xml == "<root></root>")
        {
            return;
        }
        m_xmlDoc.LoadXml(xml);
        // Missing video node or attributes fall back to IsAd "0" and an empty advertiser.
        XmlNode rootNode = m_xmlDoc.SelectSingleNode("root/dailyTasks/video");
        if (rootNode != null)
        {
            if (((XmlNode)rootNode.Attributes["isAd"]) != null)
            {
                IsAd = ((XmlNode)rootNode.Attributes["isAd"]).Value;
            }
            else { IsAd = "0"; }
            if (((XmlNode)rootNode.Attributes["advertiser"]) != null)
            {
                Advertiser = ((XmlNode)rootNode.Attributes["advertiser"]).Value;
            }
            else { Advertiser = string.Empty; }
        }
        else
        {
            IsAd = "0";
            Advertiser = string.Empty;
        }
        // When dailyTasks is missing, the totals keep their previous values; when it is present,
        // each missing attribute resets to its default.
        rootNode = m_xmlDoc.SelectSingleNode("root/dailyTasks");
        if (rootNode != null)
        {
            if (((XmlNode)rootNode.Attributes["left"]) != null)
            {
                LeftAllTasks = int.Parse(((XmlNode)rootNode.Attributes["left"]).Value);
            }
            else { LeftAllTasks = 0; }
            if (((XmlNode)rootNode.Attributes["bonus"]) != null)
            {
                BonusAllTasks = long.Parse(((XmlNode)rootNode.Attributes["bonus"]).Value);
            }
            else { BonusAllTasks = 0; }
            if (((XmlNode)rootNode.Attributes["isCollect"]) != null)
            {
                IsCollectAllTasks = ((XmlNode)rootNode.Attributes["isCollect"]).Value;
            }
            else { IsCollectAllTasks = "false"; }
            if (((XmlNode)rootNode.Attributes["leftTime"]) != null)
            {
                LeftTimeAllTasks = float.Parse(((XmlNode)rootNode.Attributes["leftTime"]).Value);
            }
            else { LeftTimeAllTasks = 0.0f; }
            if (((XmlNode)rootNode.Attributes["pop"]) != null)
            {
                pop = ((XmlNode)rootNode.Attributes["pop"]).Value;
            }
            else { pop = "false"; }
            if (((XmlNode)rootNode.Attributes["reset"]) != null)
            {
                TaskReset = ((XmlNode)rootNode.Attributes["reset"]).Value;
            }
            else { TaskReset = "false"; }
        }
        XmlNodeList rootList = m_xmlDoc.SelectNodes("root/dailyTasks/task");
        if (rootList != null)
        {
            // The task table is rebuilt from scratch on every reply that loads.
            DailyTasksDic.Clear();
            for (int i = 0; i < rootList.Count; i++)
            {
                DailyTasks tempInfo = new DailyTasks();
                if (((XmlNode)rootList[i].Attributes["index"]) != null)
                {
                    int index = int.Parse(((XmlNode)rootList[i].Attributes["index"]).Value);
                    // Tasks without an index are dropped, and a repeated index is logged and keeps
                    // the first entry.
                    if (!DailyTasksDic.ContainsKey(index))
                    {
                        DailyTasksDic.Add(index, tempInfo);
                        if (((XmlNode)rootList[i].Attributes["icon"]) != null)
                        {
                            DailyTasksDic[index].iconTask = ((XmlNode)rootList[i].Attributes["icon"]).Value;
                        }
                        if (((XmlNode)rootList[i].Attributes["content"]) != null)
                        {
                            DailyTasksDic[index].contentTask = ((XmlNode)rootList[i].Attributes["content"]).Value;
                        }
                        if (((XmlNode)rootList[i].Attributes["target"]) != null)
                        {
                            DailyTasksDic[index].targetTask = long.Parse(((XmlNode)rootList[i].Attributes["target"]).Value);
                        }
                        if (((XmlNode)rootList[i].Attributes["finish"]) != null)
                        {
                            DailyTasksDic[index].finishTask = long.Parse(((XmlNode)rootList[i].Attributes["finish"]).Value);
                        }
                        if (((XmlNode)rootList[i].Attributes["bonus"]) != null)
                        {
                            DailyTasksDic[index].bonusTask = long.Parse(((XmlNode)rootList[i].Attributes["bonus"]).Value);
                        }
                        if (((XmlNode)rootList[i].Attributes["isFinish"]) != null)
                        {
                            DailyTasksDic[index].isFinishTask = ((XmlNode)rootList[i].Attributes["isFinish"]).Value;
                        }
                        if (((XmlNode)rootList[i].Attributes["isCollect"]) != null)
                        {
                            DailyTasksDic[index].isCollectTask = ((XmlNode)rootList[i].Attributes["isCollect"]).Value;
                        }
                        if (((XmlNode)rootList[i].Attributes["pop"]) != null)
                        {
                            DailyTasksDic[index].pop = ((XmlNode)rootList[i].Attributes["pop"]).Value;
                        }
                        if (((XmlNode)rootList[i].Attributes["type"]) != null)
                        {
                            DailyTasksDic[index].type = ((XmlNode)rootList[i].Attributes["type"]).Value;
                        }
                        // Written through m_ControlMgr.m_DBMgr.m_SettingDB rather than this
                        // object's own field.
                        if (((XmlNode)rootList[i].Attributes["rateBonus"]) != null)
                        {
                            m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoinsMission = long.Parse(((XmlNode)rootList[i].Attributes["rateBonus"]).Value);
                        }
                    }
                    else
                    {
                        Debug.LogError("收到重复的每日任务index:" + index);
                    }
                }
            }
        }

        // Find runs twice, and the second call assumes the object still has a DailyTaskTips_pre
        // component.
        if (GameObject.Find("DailyTaskTips"))
            GameObject.Find("DailyTaskTips").GetComponent<DailyTaskTips_pre>().ClickDailyTasks();
    }

    /// <summary>
    /// 根据eid获取活动序号
    /// </summary>
    /// <param name="eid"></param>
    public int F_GetActiveByEidIndex(int eid)
    {
        // Returns the 1-based position recorded for the eid, or -1 with an error log.
        if (m_ActiveEidIndex.ContainsKey(eid))
        {
            return m_ActiveEidIndex[eid];
        }
        else
        {
            Debug.LogError("没有找到指定活动信息Eid，序号为：" + eid);
            return -1;
        }
    }
    /// <summary>
    /// 获取活动中指定序号的活动信息
    /// </summary>
    /// <param name="index">指定序列</param>
    /// <returns></returns>
    public ActivityInfo F_GetActiveByIndex(int index)
    {
        // 0-based position to key position + 1, so position 0 is the first activity in the reply.
        if (m_ActiveInfo.ContainsKey(index + 1))
        {
            return m_ActiveInfo[index + 1];
        }
        else
        {
            Debug.LogError("没有找到指定活动信息，序号为：" + index);
            return null;
        }
    }
    /// <summary>
    /// Parses the stored text on every call. For eventValues "7_1.5", F_GetActiveEff(7) gives 1.5.
    /// A missing id gives -1, and a non-numeric stored value throws.
    /// </summary>
    public float F_GetActiveEff(int index)
    {
        if (m_ActiveEff.ContainsKey(index))
        {
            return float.Parse(m_ActiveEff[index]);
        }
        else
        {
            return -1;
        }

    }
    /// <summary>
    /// Returns the raw value text, or an empty string for an unknown id.
    /// </summary>
    public string F_GetActiveEffString(int index)
    {
        if (m_ActiveEff.ContainsKey(index))
        {
            return m_ActiveEff[index];
        }
        else
        {
            return string.Empty;
        }
    }
    public int V_ActivityInfoNum
    {
        get
        {
            return m_ActiveInfo.Count;
        }
    }

    /// <summary>
    /// Decides on the first type 3 activity the enumeration reaches and returns whether its
    /// countdown is above 0, ignoring any later type 3 activity.
    /// </summary>
    public bool F_IsLimitShopping()
    {
        foreach (KeyValuePair<int, ActivityInfo> ActInfo in m_ActiveInfo)
        {
            if (ActInfo.Value.type == 3)
            {
                if (ActInfo.Value.CountTime > 0)
                {
                    return true;
                }
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the first type 3 activity even when its countdown is 0, or null with an error log.
    /// </summary>
    public ActivityInfo F_GetLimitShoppingTime()
    {
        foreach (KeyValuePair<int, ActivityInfo> ActInfo in m_ActiveInfo)
        {
            if (ActInfo.Value.type == 3)
            {
                return ActInfo.Value;
            }
        }
        Debug.LogError("没有找到合适的限时购买信息");
        return null;
    }
    /// <summary>
    /// Counts positions from 0 during enumeration and returns the first running type 3 activity's
    /// position as text, or an empty string.
    /// </summary>
    public string F_GetLimitShoppingIndex()
    {
        int position = 0;
        foreach (KeyValuePair<int, ActivityInfo> ActInfo in m_ActiveInfo)
        {
            if (ActInfo.Value.type == 3 && ActInfo.Value.CountTime > 0)
            {
                return position.ToString();
            }
            position++;
        }
        return string.Empty;
    }
    /// <summary>
    /// Type is an effect id from eventValues; true when any activity registered it.
    /// </summary>
    public bool F_IsDouble(int Type)
    {
        foreach (KeyValuePair<int, ActivityInfo> ActInfo in m_ActiveInfo)
        {
            if (ActInfo.Value.ActType.Contains(Type))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the activity that registered the effect id. Repeats are not stored in ActType, so
    /// this is the first registering activity.
    /// </summary>
    public ActivityInfo F_GetDouble(int Type)
    {
        foreach (KeyValuePair<int, ActivityInfo> ActInfo in m_ActiveInfo)
        {
            if (ActInfo.Value.ActType.Contains(Type))
            {
                return ActInfo.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Same position counting as F_GetLimitShoppingIndex, for the activity holding the effect id.
    /// </summary>
    public string F_GetDoubleIndex(int Type)
    {
        int position = 0;
        foreach (KeyValuePair<int, ActivityInfo> ActInfo in m_ActiveInfo)
        {
            if (ActInfo.Value.ActType.Contains(Type))
            {
                return position.ToString();
            }
            position++;
        }
        return string.Empty;
    }
    #endregion
    #endregion
    #region notEnoughCoins
    private int m_notEnoughCoinId;
    public int V_NotEnoughCoinId
    {
        get
        {
            return m_notEnoughCoinId;
        }
    }
    private int m_ifShopFirst;
    public int V_IfShopFirst
    {
        get
        {
            return m_ifShopFirst;
        }
    }
    private bool m_IfAd = false;
    public bool V_IfAd
    {
        get
        {
            return m_IfAd;
        }
    }
    private NotEnoughCoinsInfo m_notEnoughCoinsInfo = new NotEnoughCoinsInfo();
    /// <summary>
    /// Reads the flag and isAd attributes of each event node, where the last node wins, then
    /// refills the four pay lists from root/pay. Each event node also runs Video777_CallBack on the
    /// whole reply, which reloads the shared document with the same string.
    /// </summary>
    public void NotEnoughCoinsInfo_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        Debug.Log(xml);
        // flag is required on every event node; isAd "1" means true, and any other value or a
        // missing attribute means false.
        XmlNodeList tempList = m_xmlDoc.SelectNodes("root/event");
        if (tempList != null)
        {
            for (int i = 0; i < tempList.Count; i++)
            {
                m_notEnoughCoinsInfo.ifShopFirst = int.Parse(((XmlNode)tempList[i].Attributes["flag"]).Value);
                m_ifShopFirst = m_notEnoughCoinsInfo.ifShopFirst;
                if (((XmlNode)tempList[i].Attributes["isAd"]) != null)
                {
                    m_notEnoughCoinsInfo.IfAd = int.Parse(((XmlNode)tempList[i].Attributes["isAd"]).Value) == 1;
                    m_IfAd = m_notEnoughCoinsInfo.IfAd;
                }
                else { m_notEnoughCoinsInfo.IfAd = false; m_IfAd = m_notEnoughCoinsInfo.IfAd; }

                // The reload inside Video777_CallBack uses the same text, so the root/pay query
                // below still sees the same data.
                Video777_CallBack(xml);
            }
        }
        // The lists are cleared only when a pay list exists.
        tempList = m_xmlDoc.SelectNodes("root/pay");
        if (tempList != null)
        {
            m_notEnoughCoinsInfo.info.Clear();
            m_notEnoughCoinsInfo.coins.Clear();
            m_notEnoughCoinsInfo.prices.Clear();
            m_notEnoughCoinsInfo.points.Clear();
            for (int i = 0; i < tempList.Count; i++)
            {
                // Each pay node must carry pid, value, price and vippo, which are appended at the
                // same position in the four lists.
                m_notEnoughCoinsInfo.info.Add(((XmlNode)tempList[i].Attributes["pid"]).Value);
                m_notEnoughCoinsInfo.coins.Add(((XmlNode)tempList[i].Attributes["value"]).Value);
                m_notEnoughCoinsInfo.prices.Add(((XmlNode)tempList[i].Attributes["price"]).Value);
                m_notEnoughCoinsInfo.points.Add(((XmlNode)tempList[i].Attributes["vippo"]).Value);
            }
        }
    }

    private string m_AdType = string.Empty;
    private string m_AdCoins = string.Empty;
    private string m_tipsTitle = string.Empty;
    private List<string> m_advertiser = new List<string>();
    /// <summary>
    /// 存放广告内容
    /// </summary>
    private string m_tipsContent = string.Empty;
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
    public string V_tipsContent
    {
        get { return m_tipsContent; }
        set { m_tipsContent = value; }
    }
    public string V_ifRebate
    {
        get { return m_ifRebate; }
    }
    /// <summary>
    /// Reads ad settings from root/video. Missing attributes fall back to empty strings, except
    /// bonus, which keeps the previous m_AdCoins, and beforegame, which becomes "false". The
    /// advertiser setup runs at most once per IFInitAd reset.
    /// </summary>
    public void Video777_CallBack(string xml)
    {
        Debug.Log("Video777：" + xml);
        m_xmlDoc.LoadXml(xml);
        // Without a video node nothing here changes.
        XmlNode tempList = m_xmlDoc.SelectSingleNode("root/video");
        if (tempList != null)
        {
            if (((XmlNode)tempList.Attributes["rebate"]) != null)
            {
                m_ifRebate = ((XmlNode)tempList.Attributes["rebate"]).Value;
            }
            else
            {
                m_ifRebate = string.Empty;
            }
            if (((XmlNode)tempList.Attributes["beforegame"]) != null)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.beforegameAd = ((XmlNode)tempList.Attributes["beforegame"]).Value;
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_LvDB.beforegameAd = "false";
            }
            if (((XmlNode)tempList.Attributes["type"]) != null)
            {
                m_AdType = ((XmlNode)tempList.Attributes["type"]).Value;
            }
            else
            {
                m_AdType = string.Empty;
            }
            // m_AdCoins is the one value not reset when its attribute is absent.
            if (((XmlNode)tempList.Attributes["bonus"]) != null)
            {
                m_AdCoins = ((XmlNode)tempList.Attributes["bonus"]).Value;
            }
            if (((XmlNode)tempList.Attributes["tipsTitle"]) != null)
            {
                m_tipsTitle = ((XmlNode)tempList.Attributes["tipsTitle"]).Value;
            }
            else
            {
                m_tipsTitle = string.Empty;
            }
            // advertiser is "name_arg" split on '_'. The first part picks the branch, and the
            // second part is passed to m_PhoneHelper.
            if (((XmlNode)tempList.Attributes["advertiser"]) != null)
            {
                m_advertiser.Clear();
                string[] advertiserTemp= ((XmlNode)tempList.Attributes["advertiser"]).Value.Split('_');
                for (int i = 0; i < advertiserTemp.Length;i++ )
                    m_advertiser.Add(advertiserTemp[i]);

                // IFInitAd becomes true after this block whatever the first name was, so later
                // replies do not repeat the setup.
                if(m_ControlMgr.m_PhoneHelper.IFInitAd==false)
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
            // tipsContent falls back to an empty string like the title.
            if (((XmlNode)tempList.Attributes["tipsContent"]) != null)
            {
                m_tipsContent = ((XmlNode)tempList.Attributes["tipsContent"]).Value;
            }
            else
            {
                m_tipsContent = string.Empty;
            }
        }
    }
    /// <summary>
    /// Returns the shared instance, which later replies change in place.
    /// </summary>
    public NotEnoughCoinsInfo F_GetNotEnoughCoinsByIndex()
    {
        return m_notEnoughCoinsInfo;
    }
    #endregion
    #region firstPurch

    /// <summary>
    /// Offer list with four parallel lists; position i of each comes from the same firstPay node.
    /// </summary>
    public class FirstPurchInfo
    {
        public string BG;
        public string ID;
        public List<string> Pid = new List<string>();
        public List<string> Coins = new List<string>();
        public List<string> Price= new List<string>();
        public List<string> vippo = new List<string>();
    }
    /// <summary>
    /// Runs only on the Google platform type. A firstPurchase node sets the first-purchase flag,
    /// the rates (1 when missing) and the offer lists from root/firstPay. The flag is not set back
    /// to false here when the node is missing.
    /// </summary>
    public void FirstPurch_CallBack(string xml)
    {
        //不是google登陆关闭功能
        if (m_ControlMgr.PlatformType != EM_PlatformType.Google)
            return;
        // On other platforms the reply is not even loaded, so m_xmlDoc keeps its previous content.
        m_xmlDoc.LoadXml(xml);
        XmlNode plistTemp = m_xmlDoc.SelectSingleNode("root/firstPurchase");
        if (plistTemp != null)
        {
            m_PurchInfo.ID = ((XmlNode)plistTemp.Attributes["id"]).Value;

            m_PurchInfo.BG = ((XmlNode)plistTemp.Attributes["firstBg"]).Value;

            m_PurchInfo.Pid.Clear();
            m_PurchInfo.Coins.Clear();
            m_PurchInfo.Price.Clear();
            m_PurchInfo.vippo.Clear();

            // Set before the rates and list are read; a missing id or firstBg attribute throws
            // before reaching this line.
            m_IfFirstPurch = true;
            // Missing rate or rateF give 1, while the fields start at 0 before any reply.
            if (((XmlNode)plistTemp.Attributes["rate"]) != null)
            {
                m_Rate = float.Parse(((XmlNode)plistTemp.Attributes["rate"]).Value);
            }
            else
            {
                m_Rate = 1f;
            }
            if (((XmlNode)plistTemp.Attributes["rateF"]) != null)
            {
                m_RateFirst = float.Parse(((XmlNode)plistTemp.Attributes["rateF"]).Value);
            }
            else
            {
                m_RateFirst = 1f;
            }
            // firstPay nodes are direct children of root, not of firstPurchase.
            XmlNodeList plist = m_xmlDoc.SelectNodes("root/firstPay");
            if (plist != null)
            {
                for(int i=0; i<plist.Count;i++)
                {
                    m_PurchInfo.Pid.Add(((XmlNode)plist[i].Attributes["pid"]).Value);
                    m_PurchInfo.Coins.Add(((XmlNode)plist[i].Attributes["value"]).Value);
                    m_PurchInfo.Price.Add(((XmlNode)plist[i].Attributes["price"]).Value);
                    m_PurchInfo.vippo.Add(((XmlNode)plist[i].Attributes["vippo"]).Value);                    
                }
            }
        }
    }
    #endregion
    #region 统计
    /// <summary>
    /// Requests the player statistics; the reply goes to SelfLog_CallBack.
    /// </summary>
    public void F_GetSelfLog()
    {
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerWins", null, SelfLog_CallBack);
    }
    /// <summary>
    /// Fills m_SelfLog and the contest history from a reply whose root element is player, not root,
    /// then raises SelfLog. Numbers of at least one million are shown divided by a million and
    /// rounded by "n0" with an M suffix. The ratio also has a K tier.
    /// </summary>
    private void SelfLog_CallBack(string xml)
    {
        Debug.Log("统计返回为：" + xml);
        m_xmlDoc.LoadXml(xml);
        // Without a player node nothing changes and no event is raised.
        XmlNode playerNode = m_xmlDoc.SelectSingleNode("player");
        if (playerNode != null)
        {
            // The history is cleared only when a player node exists.
            m_ScenceHistoryInfo.Clear();

            // 2,600,000 becomes "3M" because "n0" rounds 2.6; 950,000 stays "950,000".
            float number = float.Parse(playerNode.Attributes["highwin"].Value);
            if (number >= 1000000f)
            {
                m_SelfLog.HightWin = (number / 1000000f).ToString("n0") + "M";
            }
            else
            {
                m_SelfLog.HightWin = number.ToString("n0");
            }

            // 1,500 becomes "2K:1", 2,000,000 becomes "2M:1" and 999 becomes "999:1".
            number = float.Parse(playerNode.Attributes["ration"].Value);
            if (number >= 1000000f)
            {
                m_SelfLog.Hightration = (number / 1000000f).ToString("n0") + "M:1";
            }
            else if (number >= 1000f)
            {
                m_SelfLog.Hightration = (number / 1000f).ToString("n0") + "K:1";
            }
            else
            {
                m_SelfLog.Hightration = number.ToString("n0") + ":1";
            }

            m_SelfLog.FreeSpin = playerNode.Attributes["freespin"].Value;
            m_SelfLog.MiniGame = playerNode.Attributes["game"].Value;

            // The race high win, next level exp and next level bonus use the same million rule
            // without a K tier.
            number = float.Parse(playerNode.Attributes["t_win"].Value);
            if (number >= 1000000f)
            {
                m_SelfLog.RaceHighWin = (number / 1000000f).ToString("n0") + "M";
            }
            else
            {
                m_SelfLog.RaceHighWin = number.ToString("n0");
            }

            number = float.Parse(playerNode.Attributes["expup"].Value);
            if (number >= 1000000f)
            {
                m_SelfLog.NextLevelExp = (number / 1000000f).ToString("n0") + "M";
            }
            else
            {
                m_SelfLog.NextLevelExp = number.ToString("n0");
            }

            number = float.Parse(playerNode.Attributes["ntlvlbonus"].Value);
            if (number >= 1000000f)
            {
                m_SelfLog.NextLevelBonus = (number / 1000000f).ToString("n0") + "M";
            }
            else
            {
                m_SelfLog.NextLevelBonus = number.ToString("n0");
            }

            m_SelfLog.NextLevelBet = playerNode.Attributes["ntlvlbet"].Value;

            // History text is "index,name,rank,reward,time" entries joined by '|'; each entry
            // needs five fields, and a repeated index throws from Dictionary.Add.
            string historyStr = playerNode.Attributes["t_history"].Value;
            if (!string.IsNullOrEmpty(historyStr))
            {
                string[] historyList = historyStr.Split('|');
                for (int i = 0; i < historyList.Length; i++)
                {
                    // Field order is index, missionName, rank, reward, WinTime.
                    string[] historyInfo = historyList[i].Split(',');
                    ScenceHistoryInfo tempInfo = new ScenceHistoryInfo();
                    tempInfo.index = int.Parse(historyInfo[0]);
                    tempInfo.missionName = historyInfo[1];
                    tempInfo.rank = historyInfo[2];
                    tempInfo.reward = historyInfo[3];
                    tempInfo.WinTime = historyInfo[4];
                    m_ScenceHistoryInfo.Add(tempInfo.index, tempInfo);
                }
            }

            // level is "my;leftId,leftName;rightId,rightName", so "5;4,A;6,B" gives MyLevel 5,
            // left 4/"A" and right 6/"B".
            if (playerNode.Attributes["level"] != null)
            {
                string[] levelInfo = playerNode.Attributes["level"].Value.Split(';');
                m_SelfLog.MyLevel = int.Parse(levelInfo[0]);
                string[] sideInfo = levelInfo[1].Split(',');
                m_SelfLog.LeftLevel = int.Parse(sideInfo[0]);
                m_SelfLog.LeftName = sideInfo[1];
                sideInfo = levelInfo[2].Split(',');
                m_SelfLog.RightLevel = int.Parse(sideInfo[0]);
                m_SelfLog.RightName = sideInfo[1];
            }
            // Raised only after every field above parsed without an exception.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SelfLog);
        }
    }
    #endregion
    #region 评分
    /// <summary>
    /// Requests the rate bonus; the reply goes to RateBonus_CallBack.
    /// </summary>
    public void F_GetRateUsResult()
    {
        Debug.Log("F_GetRateUsResultHeHe");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRateBonus", null, RateBonus_CallBack);
    }
    /// <summary>
    /// Reads the bonus of the first ad node and raises RateUsWindow "1"; with no ad node it raises
    /// "0" and keeps the previous bonus.
    /// </summary>
    private void RateBonus_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNodeList adList = m_xmlDoc.SelectNodes("root/ad");
        if (adList != null && adList.Count > 0)
        {
            // Only the first ad node is used; its bonus must be an int.
            m_RateBonus = int.Parse(adList[0].Attributes["bonus"].Value);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow, "1");
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow, "0");
        }
    }
    public void F_GetRateUsResult2()
    {
        Debug.Log("F_GetRateUsResult2HeHe");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getReviewBonus", null, RateBag_CallBack);
    }
    private void RateBag_CallBack(string xml)
    {
    }
    #endregion

    //测试开关存储,该阶段进行清档的相关Bool判断
    private bool m_TestSttepRes = false;
    /// <summary>
    /// The thirteen test step flags all start false; LoadTestInfo raises every one together, and
    /// afterwards they change only through their properties.
    /// </summary>
    private bool m_TestSttep0 = false;
    private bool m_TestSttep1 = false;
    private bool m_TestSttep1A = false;
    private bool m_TestSttep1B = false;
    private bool m_TestSttep1C = false;
    private bool m_TestSttep1D = false;
    private bool m_TestSttep1E = false;
    private bool m_TestSttep2 = false;
    private bool m_TestSttep3 = false;
    private bool m_TestSttep4 = false;
    private bool m_TestSttep5 = false;
    private bool m_TestSttep6 = false;
    /// <summary>
    /// Plain accessors for the test step flags above.
    /// </summary>
    public bool V_TestSttepRes
    {
        get { return m_TestSttepRes; }
        set { m_TestSttepRes = value; }
    }
    public bool V_TestSttep0
    {
        get { return m_TestSttep0; }
        set { m_TestSttep0 = value; }
    }
    public bool V_TestSttep1
    {
        get { return m_TestSttep1; }
        set { m_TestSttep1 = value; }
    }
    public bool V_TestSttep1A
    {
        get { return m_TestSttep1A; }
        set { m_TestSttep1A = value; }
    }
    public bool V_TestSttep1B
    {
        get { return m_TestSttep1B; }
        set { m_TestSttep1B = value; }
    }
    public bool V_TestSttep1C
    {
        get { return m_TestSttep1C; }
        set { m_TestSttep1C = value; }
    }
    public bool V_TestSttep1D
    {
        get { return m_TestSttep1D; }
        set { m_TestSttep1D = value; }
    }
    public bool V_TestSttep1E
    {
        get { return m_TestSttep1E; }
        set { m_TestSttep1E = value; }
    }
    public bool V_TestSttep2
    {
        get { return m_TestSttep2; }
        set { m_TestSttep2 = value; }
    }
    public bool V_TestSttep3
    {
        get { return m_TestSttep3; }
        set { m_TestSttep3 = value; }
    }
    public bool V_TestSttep4
    {
        get { return m_TestSttep4; }
        set { m_TestSttep4 = value; }
    }
    public bool V_TestSttep5
    {
        get { return m_TestSttep5; }
        set { m_TestSttep5 = value; }
    }
    public bool V_TestSttep6
    {
        get { return m_TestSttep6; }
        set { m_TestSttep6 = value; }
    }

    /// <summary>
    /// IfNewServer 0 reads and writes IsFBLogin_1, anything else IsFBLogin_2. The int is cast to
    /// the enum, and 0 is used when the key is unset. The setter does not call PlayerPrefs.Save.
    /// </summary>
    public EM_AccoutStyle V_FBState
    {
        get
        {
			if (m_ControlMgr.m_PhoneHelper.IfNewServer==0)
			{
				return (EM_AccoutStyle)PlayerPrefs.GetInt("IsFBLogin_1", 0);
			}
			else
			{
				return (EM_AccoutStyle)PlayerPrefs.GetInt("IsFBLogin_2", 0);
			}
        }
        set
        {
			if (m_ControlMgr.m_PhoneHelper.IfNewServer==0)
			{
				PlayerPrefs.SetInt("IsFBLogin_1", (int)value);
			}
			else
			{
				PlayerPrefs.SetInt("IsFBLogin_2", (int)value);
			}

        }
    }
    /// <summary>
    /// Writes the raw flag without changing the volume; SettingApply or the toggle methods apply it
    /// to m_SoundMgr.
    /// </summary>
    public int V_Sound
    {
        get
        {
            return PlayerPrefs.GetInt("soundOpen", 1);
        }
        set
        {
            PlayerPrefs.SetInt("soundOpen", value);
        }
    }
    /// <summary>
    /// Same rule as V_Sound for the effect channel.
    /// </summary>
    public int V_Effect
    {
        get
        {
            return PlayerPrefs.GetInt("effectOpen", 1);
        }
        set
        {
            PlayerPrefs.SetInt("effectOpen", value);
        }
    }
    /// <summary>
    /// Plain access to m_ShowIndex.
    /// </summary>
    public int V_ShowActiveIndex
    {
        get
        {
            return m_ShowIndex;
        }
        set
        {
            m_ShowIndex = value;
        }
    }
    /// <summary>
    /// Key chosen by IfNewServer like V_FBState; "0" when unset. The setter saves at once.
    /// </summary>
    public string V_UsedUserId
    {
        get
        {
            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                return PlayerPrefs.GetString("UsedUserId_1", "0");
            }
            else
            {
                return PlayerPrefs.GetString("UsedUserId_2", "0");
            }
        }
        set
        {
            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                PlayerPrefs.SetString("UsedUserId_1", value);
            }
            else
            {
                PlayerPrefs.SetString("UsedUserId_2", value);
            }
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Same key selection and immediate save as V_UsedUserId.
    /// </summary>
    public string V_UsedFBId
    {
        get
        {
            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                return PlayerPrefs.GetString("FBUserId_1", "0");
            }
            else
            {
                return PlayerPrefs.GetString("FBUserId_2", "0");
            }
        }
        set
        {
            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                PlayerPrefs.SetString("FBUserId_1", value);
            }
            else
            {
                PlayerPrefs.SetString("FBUserId_2", value);
            }
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Returns m_SelfRank, which nothing here changes after construction.
    /// </summary>
    public RankInfo V_SelfRankInfo
    {
        get
        {
            return m_SelfRank;
        }
    }
    /// <summary>
    /// Held only in m_BaseInfoFile, so its value lasts for the current run; the setter calls
    /// SaveMisInfo after mapping true to 1 and false to 0.
    /// </summary>
    public bool V_IsVistPlay
    {
        get
        {
            if (m_BaseInfoFile.ViewPlayStore == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            if (value)
            {
                m_BaseInfoFile.ViewPlayStore = 1;
            }
            else
            {
                m_BaseInfoFile.ViewPlayStore = 0;
            }
            SaveMisInfo();
        }
    }
    /// <summary>
    /// Same key selection and immediate save as V_UsedUserId.
    /// </summary>
    public string V_FBNickName
    {
        get
        {
            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                return PlayerPrefs.GetString("FBNick_1", "0");
            }
            else
            {
                return PlayerPrefs.GetString("FBNick_2", "0");
            }
        }
        set
        {
            if (m_ControlMgr.m_PhoneHelper.IfNewServer == 0)
            {
                PlayerPrefs.SetString("FBNick_1", value);
            }
            else
            {
                PlayerPrefs.SetString("FBNick_2", value);
            }
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 读取一次后自动复位
    /// </summary>
    public bool V_NeedShowRate
    {
        // A true result clears the flag, so two reads in a row give true then false.
        get
        {
            if (m_NeedShowRate)
            {
                m_NeedShowRate = false;
                return true;
            }
            return false;
        }
        set
        {
            m_NeedShowRate = value;
        }
    }
    /// <summary>
    /// Returns the shared statistics object that SelfLog_CallBack updates in place.
    /// </summary>
    public WinsLog V_SelfLog
    {
        get
        {
            return m_SelfLog;
        }
    }
    #region DB_APP

    /// <summary>
    /// 保存信息的数据结构
    /// </summary>
    public class SettingInfo
    {
        /// <summary>
        /// Mirror of the legacy file columns. The initial values matter because LoadMissionInfo
        /// writes defaults here only for rows too short to hold a column.
        /// </summary>
        public EM_AccoutStyle IsFBLogin;
        public int soundOpen = 1;
        public int effectOpen = 1;
        /// <summary>
        /// 儲存激活優惠券
        /// </summary>
        public int ViewPlayStore = 0;
        public int LastPlayMissionIndex = 0;
        /// <summary>
        /// 废除的清除资源开关
        /// </summary>
        public int Clean4_5Res = 0;
        /// <summary>
        /// 废除的清除第二个图标资源开关
        /// </summary>
        public int Clean2_8IconRes = 0;
        /// <summary>
        /// 比赛公告开关
        /// </summary>
        public int RaceNotice = 0;
        /// <summary>
        /// 系统公告开关
        /// </summary>
        public int InfoNotice = 0;
        /// <summary>
        /// 万能符号提示开关
        /// </summary>
        public int WildTips = 0;
        /// <summary>
        /// 翻倍提示开关
        /// </summary>
        public int DoubleTips = 0;
        /// <summary>
        /// 废除的清除旧文檔（绑定失敗提示）开关
        /// </summary>
        public int Clean2_9Res = 0;
        /// <summary>
        /// 暂时保存有没有玩过引导
        /// </summary>
        public int IfNoviceTips = 0;
        /// <summary>
        /// Starts at 1, unlike the other tip flags, which start at 0.
        /// </summary>
        public int NewIfNoviceTips = 1;
        /// <summary>
        /// 存储最后读取公告的时间
        /// </summary>
        public string m_NewsTime = "0_0_0_0_0_0";
 
        /// <summary>
        /// App counters and rebate values in the same order as the final columns of GetSavFileStr.
        /// </summary>
        public int m_AppIfNotEnough = 0;
        public int m_AppNum = 0;
        public string m_AppNumType = string.Empty;
        public int m_AppFileNum = 0;
        public string m_NoAlertCoins = "0";
        public string m_Rebate = string.Empty;
        public string m_ScenceRebate = string.Empty;
        public string RateBonus = string.Empty;
        public string m_GoogleNum = string.Empty;
        public string m_GoogleFileNum = string.Empty;
        public string UsedUserId = "0";
        public string FBNick = "0";
        public string FBUserId = "0";
    }
    /// <summary>
    /// Daily background rotation state saved as "index,year,month,day".
    /// </summary>
    public class FirstBuyInfo
    {
        /// <summary>
        /// Background index kept in the range 0–2 by the modulo in LoadFirstPayInfo.
        /// </summary>
        public int FirstBuyBackGround;
        public int FirstBuyYear;
        public int FirstBuyMonth;
        public int FirstBuyDay;
    }
    #endregion

    /// <summary>
    /// 获取成功修改状态
    /// </summary>
    private bool m_isAllRankOk = false;
    /// <summary>
    /// 玩家排名
    /// </summary>
    private Dictionary<string, RankInfo> m_RankLv = new Dictionary<string, RankInfo>();
    /// <summary>
    /// Each self record is updated field by field and never replaced, so references handed out
    /// earlier see later replies.
    /// </summary>
    private RankInfo m_RankLvSelf = new RankInfo();

    /// <summary>
    /// Month board keyed by 1-based position strings, filled by AllPlayerRank_CallBack1.
    /// </summary>
    private Dictionary<string, RankInfo> m_MonthRankLv = new Dictionary<string, RankInfo>();
    private RankInfo m_MonthRankLvSelf = new RankInfo();

    private Dictionary<string, RankInfo> m_WeekRankLv = new Dictionary<string, RankInfo>();
    private RankInfo m_WeekRankLvSelf = new RankInfo();
    /// <summary>
    /// 赢取排名
    /// </summary>
    private Dictionary<string, RankInfo> m_RankWin = new Dictionary<string, RankInfo>();
    /// <summary>
    /// Self record returned by the win getters of all three periods.
    /// </summary>
    private RankInfo m_RankWinSelf = new RankInfo();

    private Dictionary<string, RankInfo> m_MonthRankWin = new Dictionary<string, RankInfo>();

    private Dictionary<string, RankInfo> m_WeekRankWin = new Dictionary<string, RankInfo>();
    /// <summary>
    /// 比例排名
    /// </summary>
    private Dictionary<string, RankInfo> m_RankRatio = new Dictionary<string, RankInfo>();
    private RankInfo m_RankRatioSelf = new RankInfo();

    private Dictionary<string, RankInfo> m_MonthRankRatio = new Dictionary<string, RankInfo>();
    private RankInfo m_MonthRankRatioSelf = new RankInfo();

    private Dictionary<string, RankInfo> m_WeekRankRatio = new Dictionary<string, RankInfo>();
    private RankInfo m_WeekRankRatioSelf = new RankInfo();
    /// <summary>
    /// 比赛排名
    /// </summary>
    private Dictionary<string, RankInfo> m_RankCont = new Dictionary<string, RankInfo>();
    private RankInfo m_RankContSelf = new RankInfo();

    private Dictionary<string, RankInfo> m_MonthRankCont = new Dictionary<string, RankInfo>();
    private RankInfo m_MonthRankContSelf = new RankInfo();

    private Dictionary<string, RankInfo> m_WeekRankCont = new Dictionary<string, RankInfo>();
    private RankInfo m_WeekRankContSelf = new RankInfo();
    #region 监听资源下载条件
    /// <summary>
    /// 记录背景图片的资源
    /// </summary>
    private Dictionary<int, List<int>> m_ResInfo = new Dictionary<int, List<int>>();
    /// <summary>
    /// 体验投注
    /// </summary>
    private Dictionary<int, float> m_UseBetInfo = new Dictionary<int, float>();
    /// <summary>
    /// Contest history keyed by the index field of each t_history entry.
    /// </summary>
    private Dictionary<int, ScenceHistoryInfo> m_ScenceHistoryInfo = new Dictionary<int, ScenceHistoryInfo>();
    /// <summary>
    /// Number of history entries from the last statistics reply.
    /// </summary>
    public int V_GetScenceHistoryNum { get { return m_ScenceHistoryInfo.Count; } }
    /// <summary>
    /// 0-based position to key position + 1, so the history indices must start at 1 for position 0
    /// to be found.
    /// </summary>
    public ScenceHistoryInfo F_GetScenceHistoryByIndex(int index)
    {
        if (m_ScenceHistoryInfo.ContainsKey(index + 1))
        {
            return m_ScenceHistoryInfo[index + 1];
        }
        else
        {
            Debug.LogError("没有找到指定历史记录");
            return null;
        }
    }
    
    /// <summary>
    /// 最近一次玩的关卡序号
    /// </summary>
    public int V_LastShowGroup
    {
        // Set-only; it stores the value in m_BaseInfoFile and calls SaveMisInfo.
        set
        {
            m_BaseInfoFile.LastPlayMissionIndex = value;
            SaveMisInfo();
        }
    }
    /// <summary>
    /// Reads the IfNoviceTips key that LoadMissionInfo migrates from column 9; 0 when unset.
    /// </summary>
    public int V_NoviceTips
    {
        get
        {
            return PlayerPrefs.GetInt("IfNoviceTips", 0);
        }
        set
        {
            PlayerPrefs.SetInt("IfNoviceTips",value);
        }
    }

    /// <summary>
    /// The notice and tip properties use the keys filled by LoadMissionInfo, default to 0, and do
    /// not call PlayerPrefs.Save.
    /// </summary>
    public int V_RaceNotice
    {
        get
        {
            return PlayerPrefs.GetInt("RaceNotice", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RaceNotice", value);
        }
    }
    public int V_InfoNotice
    {
        get
        {
            return PlayerPrefs.GetInt("InfoNotice", 0);
        }
        set
        {
            PlayerPrefs.SetInt("InfoNotice", value);
        }
    }
    public int V_WildTips
    {
        get
        {
            return PlayerPrefs.GetInt("WildTips", 0);
        }
        set
        {
            PlayerPrefs.SetInt("WildTips", value);
        }
    }
    public int V_DoubleTips
    {
        get
        {
            return PlayerPrefs.GetInt("DoubleTips", 0);
        }
        set
        {
            PlayerPrefs.SetInt("DoubleTips", value);
        }
    }
    /// <summary>
    /// The string properties from here on save immediately, and their getter defaults match the
    /// in-memory defaults of SettingInfo.
    /// </summary>
    public string V_GoogleNum
    {
        get
        {
            return PlayerPrefs.GetString("m_GoogleNum", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("m_GoogleNum", value);
            PlayerPrefs.Save();
        }
    }
    public string V_GoogleFileNum
    {
        get
        {
            return PlayerPrefs.GetString("m_GoogleFileNum", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("m_GoogleFileNum", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Key migrated from column 19 of the legacy file; 0 when unset.
    /// </summary>
    public int V_AppIfNotEnough
    {
        get
        {
            return PlayerPrefs.GetInt("m_AppIfNotEnough", 0);
        }
        set
        {
            PlayerPrefs.SetInt("m_AppIfNotEnough", value);
            PlayerPrefs.Save();
        }
    }
    public string V_Rebate
    {
        get
        {
            return PlayerPrefs.GetString("m_Rebate", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("m_Rebate", value);
            PlayerPrefs.Save();
        }
    }
    public string V_ScenceRebate
    {
        get
        {
            return PlayerPrefs.GetString("m_ScenceRebate", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("m_ScenceRebate", value);
            PlayerPrefs.Save();
        }
    }
    public string RateBonus
    {
        get
        {
            return PlayerPrefs.GetString("RateBonus", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("RateBonus", value);
            PlayerPrefs.Save();
        }
    }
    public string V_NoAlertCoins
    {
        get
        {
            return PlayerPrefs.GetString("m_NoAlertCoins", "0");
        }
        set
        {
            PlayerPrefs.SetString("m_NoAlertCoins", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// The default is the same placeholder that LoadMissionInfo inserts for short rows.
    /// </summary>
    public string V_NewsTime
    {
        get
        {
            return PlayerPrefs.GetString("m_NewsTime", "0_0_0_0_0_0");
        }
        set
        {
            PlayerPrefs.SetString("m_NewsTime", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// In-memory novice tip progress; the value resets to 1 on each run.
    /// </summary>
    public int V_NoviceTipsSecond
    {
        get
        {
            return m_ifNoviceTipsSecond;

        }
        set
        {
            m_ifNoviceTipsSecond = value;
        }
    }
    public int V_IfNoviceTipsThird
    {
        get
        {
            return m_ifNoviceTipsThird;
        }
        set
        {
            m_ifNoviceTipsThird = value;
        }
    }
    public int V_IfNoviceTipsFourth
    {
        get
        {
            return m_ifNoviceTipsFourth;
        }
        set
        {
            m_ifNoviceTipsFourth = value;
        }
    }
    public int V_IfNoviceTipsFifthth
    {
        get
        {
            return m_ifNoviceTipsFifthth;
        }
        set
        {
            m_ifNoviceTipsFifthth = value;
        }
    }
    public int V_IfNoviceTipsSixth
    {
        get
        {
            return m_ifNoviceTipsSixth;
        }
        set
        {
            m_ifNoviceTipsSixth = value;
        }
    }
    /// <summary>
    /// In-memory tip values starting at 0 each run; none of them are stored.
    /// </summary>
    public int V_NewIfNoviceTips_0
    {
        get
        {
            return m_NewIfNoviceTips_0;
        }
        set
        {
            m_NewIfNoviceTips_0 = value;
        }
    }
    public int V_NewIfNoviceTips_00
    {
        get
        {
            return m_NewIfNoviceTips_00;
        }
        set
        {
            m_NewIfNoviceTips_00 = value;
        }
    }
    public int V_NewIfNoviceTips_000
    {
        get
        {
            return m_NewIfNoviceTips_000;
        }
        set
        {
            m_NewIfNoviceTips_000 = value;
        }
    }
    public int V_NewIfNoviceTips_1
    {
        get
        {
            return m_NewIfNoviceTips_1;
        }
        set
        {
            m_NewIfNoviceTips_1 = value;
        }
    }
    public int V_NewIfNoviceTips_2
    {
        get
        {
            return m_NewIfNoviceTips_2;
        }
        set
        {
            m_NewIfNoviceTips_2 = value;
        }
    }
    public int V_NewIfNoviceTips_3
    {
        get
        {
            return m_NewIfNoviceTips_3;
        }
        set
        {
            m_NewIfNoviceTips_3 = value;
        }
    }
    public int V_NewIfNoviceTips_4
    {
        get
        {
            return m_NewIfNoviceTips_4;
        }
        set
        {
            m_NewIfNoviceTips_4 = value;
        }
    }
    public int V_NewIfNoviceTips_5
    {
        get
        {
            return m_NewIfNoviceTips_5;
        }
        set
        {
            m_NewIfNoviceTips_5 = value;
        }
    }
    public int V_NewIfNoviceTips_6
    {
        get
        {
            return m_NewIfNoviceTips_6;
        }
        set
        {
            m_NewIfNoviceTips_6 = value;
        }
    }
    public int V_NewIfNoviceTips_7
    {
        get
        {
            return m_NewIfNoviceTips_7;
        }
        set
        {
            m_NewIfNoviceTips_7 = value;
        }
    }
    public int V_NewIfNoviceTips_8
    {
        get
        {
            return m_NewIfNoviceTips_8;
        }
        set
        {
            m_NewIfNoviceTips_8 = value;
        }
    }
    public int V_NewIfNoviceTips_9
    {
        get
        {
            return m_NewIfNoviceTips_9;
        }
        set
        {
            m_NewIfNoviceTips_9 = value;
        }
    }
    public int V_NewIfNoviceTips_10
    {
        get
        {
            return m_NewIfNoviceTips_10;
        }
        set
        {
            m_NewIfNoviceTips_10 = value;
        }
    }
    public int V_NewIfNoviceTips_11
    {
        get
        {
            return m_NewIfNoviceTips_11;
        }
        set
        {
            m_NewIfNoviceTips_11 = value;
        }
    }
    /// <summary>
    /// Set true by FirstPurch_CallBack when the offer exists; otherwise only changed through this
    /// setter.
    /// </summary>
    public bool V_IfFirstPurch
    {
        get
        {
            return m_IfFirstPurch;
        }
        set
        {
            m_IfFirstPurch = value;
        }
    }
    private bool m_IfFirstPurch = false;

    /// <summary>
    /// 0 until FirstPurch_CallBack runs, and 1 after a reply without a rate attribute.
    /// </summary>
    public float V_Rate
    {
        get
        {
            return m_Rate;
        }
        set
        {
            m_Rate = value;
        }
    }
    public float V_RateFirst
    {
        get
        {
            return m_RateFirst;
        }
        set
        {
            m_RateFirst = value;
        }
    }
    /// <summary>
    /// Declared after the properties that use them; C# field order does not affect access.
    /// </summary>
    private float m_Rate = 0f;
    private float m_RateFirst = 0f;
    /// <summary>
    /// 进入首购和限时购买的首页
    /// </summary>
    public FirstPurchInfo V_PurchInfo
    {
        // Returns or replaces the whole offer object; FirstPurch_CallBack fills whichever object
        // is current.
        get
        {
            return m_PurchInfo;
        }
        set
        {
            m_PurchInfo = value;
        }
    }
    /// <summary>
    /// 判断当前排名获取情况
    /// </summary>
    public bool V_isAllRankOk
    {
        // True after a complete ranking parse; callers clear it by assigning false before
        // requesting again.
        get
        {
            return m_isAllRankOk;
        }
        set
        {
            m_isAllRankOk = value;
        }
    }
    /// <summary>
    /// Plain access to the rate award text, "0" at start.
    /// </summary>
    public string V_RateAward
    {
        get
        {
            return m_RateAward;
        }
        set
        {
            m_RateAward = value;
        }
    }
    #endregion

}
