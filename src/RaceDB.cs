/*
 * Holds the client-side state of the race (tournament) feature and fills it from XML replies to
 * web requests. Each request method posts a named action with parameters through m_WebHelper and
 * passes a callback that later receives the raw reply. Each callback loads the reply into the one
 * shared m_xmlDoc, reads attributes off a few nodes, and splits their '|'- and ','-packed lists
 * into RankInfo and HistoryInfo maps. It then raises events through m_EventMgr so views can
 * refresh. Result records are queued in m_raceEndInfo and read from the front by the V_ properties
 * until DeleteOneRace drops them, and several callbacks also write into other databases reached
 * through m_ControlMgr.m_DBMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using System.Xml;
using UnityEngine;

/// <summary>
/// Every parsing callback writes into fields of this one instance, so readers see whatever the most
/// recent reply left behind. A callback that throws partway, for example in int.Parse, leaves the
/// map it was filling cleared or half filled.
/// </summary>
public class RaceDB: DataBase {
   /// <summary>
   /// One player row in a ranking list, filled from one comma-separated entry. Values such as rank
   /// and pts stay strings; only VipLv and Multiply are ints.
   /// </summary>
   public class RankInfo
    {
        public string UserId ;
        public string FBID;
        public string rank;
        public string pts = "0";
        public string reward;
        public string Nick;
        public int VipLv;
        /// <summary>
        /// Stays "0" when an entry has no avatar field. The near-rank and winner parsers in
        /// RaceInfo_CallBack2 and RaceInfo_CallBack3 also write "0" explicitly in that case, while
        /// most topRank parsers never set it.
        /// </summary>
        public string avatar = "0";
        /// <summary>
        /// Copied from the reply's vipbonus attribute onto every near-rank row of that reply, so
        /// all rows of one reply share it; it is 0 when the attribute is missing.
        /// </summary>
        public int Multiply;
    }
    /// <summary>
    /// Race summary taken from the tid, times, time, players and pool attributes. A m_RaceId of "0"
    /// means the reply had no race, and the other fields then keep whatever the previous reply set.
    /// </summary>
    public class RaceInfo
    {
        public string m_RaceId;
        public int m_raceLenth;
        public int m_endLenth;
        public int m_PopNum;
        public string m_poolNum;
    }
    /// <summary>
    /// The player's result for one finished race, built from a win, tour or result node and queued
    /// in m_raceEndInfo.
    /// </summary>
    public class RaceEndInfo
    {
        public int    Rank;
        public string Reward;
        public string Pts;
        public string RaceMissionName;
        public string VipMore;
        public bool   m_isHaveRankBonus;
        public bool   m_getRankBonus;
        /// <summary>
        /// True only when the reply had a topRank list but no personal rank and V_IfSendMeResule
        /// was set; such an entry also gets m_isHaveRankBonus forced true.
        /// </summary>
        public bool   m_isOnlyRank;
        public string FbShare = "0" ;
        /// <summary>
        /// Keyed by the parsed rank of each topRank entry, so F_GetRankRewardInfo(0) reads rank 1.
        /// A repeated rank makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, RankInfo> AllGetRank = new Dictionary<int, RankInfo>();
        public string TurntableId;
        public string TurntablePrice = string.Empty;
        public string TurntablePid = string.Empty;
        /// <summary>
        /// Filled only when the node has a product attribute, with sixteen fixed values made of the
        /// same eight-value sequence written twice; otherwise it stays empty.
        /// </summary>
        public List<float> TurntableMega = new List<float>();
    }
    /// <summary>
    /// One row of past race results, keyed in m_HistoryInfo by its own index field, which
    /// F_GetHistoryByIndex expects to start at 1.
    /// </summary>
    public class HistoryInfo
    {
        public int    index;
        public string missionName;
        public string reward;
        public string rank;
        public string WinTime;
    }

    #region 公有变量
    /// <summary>
    /// Set from the istournament reply's isopen flag, forced true by RaceInfo_CallBack3 when a race
    /// exists, and cleared whenever a summary reports tid "0". While it is true, an empty or
    /// race-less reply makes the callbacks request race info again.
    /// </summary>
    private   bool               m_isOpenRace = false;
    /// <summary>
    /// One-shot flag: reading V_JustEndRace returns it and clears it in the same call.
    /// </summary>
    private   bool               m_isJustEndRace = false;
    /// <summary>
    /// For a result that has a topRank list but no personal rank, this decides whether the result
    /// is queued as a rank-only entry or dropped.
    /// </summary>
    private   bool               m_IfSendMeResule = false;
    /// <summary>
    /// Winners of the current race keyed by their 1-based rank. Apart from F_GetRaceMoreStart, it
    /// is replaced only when a reply carries a non-empty winplayers list.
    /// </summary>
    public    Dictionary<int, RankInfo> m_AllGetRewardInfo = new Dictionary<int, RankInfo>();
    /// <summary>
    /// Rows around the player, keyed by their position 0, 1, 2… in the rank attribute rather than
    /// by rank. Every summary parser clears it whenever tid is not "0", even if the rank attribute
    /// is missing.
    /// </summary>
    private   Dictionary<int, RankInfo> m_nearPopInfo = new Dictionary<int, RankInfo>();
    /// <summary>
    /// Past results keyed by each entry's own index. Apart from F_GetRaceMoreStart, an absent or
    /// empty history list keeps the previous one.
    /// </summary>
    private   Dictionary<int, HistoryInfo> m_HistoryInfo = new Dictionary<int, HistoryInfo>();
    private   RaceInfo           m_raceInfo = new RaceInfo();
    /// <summary>
    /// Queue of unseen race results. Callbacks append at the end and every reader uses index 0, so
    /// the oldest result is shown first until DeleteOneRace removes it.
    /// </summary>
    private   List<RaceEndInfo>  m_raceEndInfo = new List<RaceEndInfo>();
    private   string             m_RaceLevel = string.Empty;        //排行信息范围

    /// <summary>
    /// Loading object handed to F_SpinR and destroyed once the spin reply has been handled.
    /// </summary>
    private   GameObject         LoadForSpinObj;


    /// <summary>
    /// Single document reused by every callback, and each LoadXml replaces its content. Node
    /// references must therefore not be kept across callbacks. With XmlResolver null, external DTDs
    /// and entities are not fetched.
    /// </summary>
    private XmlDocument          m_xmlDoc = new XmlDocument { XmlResolver = null };  //xml文档
    /// <summary>
    /// Starts at 9999999 and is only read or written through V_RaceRankNum here.
    /// </summary>
    private int                  m_RaceRankNum = 9999999;
    /// <summary>
    /// Taken from the rType attribute of root/tour in RaceReward_CallBack; it keeps its old value
    /// when the attribute is absent.
    /// </summary>
    public  string               M_RandomActivityType = string.Empty;
    #endregion

    #region 公有方法
    public RaceDB() {
    }
        
        //主要初始化方法
    public override void F_InitData() {
            
    }
    //DataCheck TheData.
    protected override void CheckAllDataReal() {
            
    }
        
    //Get Data From Server
    public override void F_GetGameDataFromServer() {
            
    }

    //ReSet Game Data
    public override void F_ReSetData() {
            
    }


    public int V_RaceRankNum
    {
        get { return m_RaceRankNum; }
        set { m_RaceRankNum = value; }
    }


    public bool V_IfSendMeResule
    {
        set { m_IfSendMeResule = value; }
        get { return m_IfSendMeResule; }
    }
    public bool V_IsOpenRace {
        get { return m_isOpenRace; }
        set{ m_isOpenRace = value;}
    }
    /// <summary>
    /// Returns the count, not the highest key: with history indices 1..3 this is 3, and
    /// F_GetHistoryByIndex then accepts 0..2.
    /// </summary>
    public int V_GetHistoryNum {
        get{return m_HistoryInfo.Count;}
    }
    /// <summary>
    /// With winners at ranks 1..5 this returns 5, and F_GetAllRankInfoByIndex maps indices 0..4 to
    /// those ranks. Gaps in the ranks make some of those lookups return null.
    /// </summary>
    public int V_GetReawardNum {
        get{return m_AllGetRewardInfo.Count;}
    }
    /// <summary>
    /// Reads only the front queued result and returns 0 when the queue is empty.
    /// </summary>
    public int V_GetRankRewardNum {
        get{
            if (m_raceEndInfo.Count > 0) {
                return m_raceEndInfo[0].AllGetRank.Count;
            }
            return 0;
        }
    }
    public string V_RaceLevel {
        get{return m_RaceLevel;}
    }
    /// <summary>
    /// Returns the live object, which later replies overwrite in place rather than replace.
    /// </summary>
    public RaceInfo V_GetRaceInfo {
        get{return m_raceInfo;}
    }
    /// <summary>
    /// Null when nothing is queued, so callers must check before reading fields.
    /// </summary>
    public RaceEndInfo V_GetRaceEndInfo {
        get{
            if (m_raceEndInfo.Count > 0) {
                return m_raceEndInfo[0];
            }
            return null;
        }
    }
    /// <summary>
    /// The getter has a side effect: the first read after the flag is set returns true and clears
    /// it, and later reads return false until it is set again.
    /// </summary>
    public bool V_JustEndRace {
        get{
            if (m_isJustEndRace) {
                m_isJustEndRace = false;
                return true;
            }
            return false;
        }
        set{m_isJustEndRace = value;}
    }
    /// <summary>
    /// False when the queue is empty; otherwise the front entry's m_isHaveRankBonus.
    /// </summary>
    public bool V_HasRankBonus(){
        if (m_raceEndInfo.Count > 0 && m_raceEndInfo[0].m_isHaveRankBonus) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Drops the front result so the next queued one becomes visible to every V_ reader; it does
    /// nothing on an empty queue.
    /// </summary>
    public void DeleteOneRace()
    {
        if (m_raceEndInfo.Count > 0) {
            m_raceEndInfo.RemoveAt(0);
        }
    }


    public bool V_isOnlyRank
    {
        get
        {
            if (m_raceEndInfo.Count > 0)
            {
                return m_raceEndInfo[0].m_isOnlyRank;
            }
            else
            {
                return false;
            }
        }
    }
    public bool V_GetRankBonus {
        get{
            if (m_raceEndInfo.Count > 0) {
                return m_raceEndInfo[0].m_getRankBonus;
            }
            return false;
        }
            // The setter does nothing when the queue is empty, so a value written then is lost.
            set{ if (m_raceEndInfo.Count > 0) {
                m_raceEndInfo[0].m_getRankBonus = value;
            }}
    }

    //比赛请求
    public void F_GetRaceInfoStart() {
        // Only forwards to F_GetRaceInfo; the callbacks call this when they request race info
        // again.
        F_GetRaceInfo();
    }
    /// <summary>
    /// Handles the tournament reply requested by F_GetRaceInfo. It reads a document-level result
    /// element for the summary, near ranks, winners, history and range. It then separately looks
    /// for a document-level win element holding the player's result. An XML document has one root
    /// element, so at most one of the two matches a given reply.
    /// </summary>
    private void RaceInfo_CallBack2(string xml) {
        // Only this exact text counts as an empty reply: if the race is still marked open the
        // request is sent again, otherwise nothing changes.
        if (xml == "<root></root>")
        {
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }
            return;
        }
        Debug.Log("比赛结果：" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode tmpNode = m_xmlDoc.SelectSingleNode("result");
        if (tmpNode != null) {//比赛信息
            // tid is required, since a result node without it throws NullReferenceException here.
            // The id is stored before the check, so a "0" also replaces the previous id, and
            // F_GetRaceEnd later sends whatever is stored.
            m_raceInfo.m_RaceId = tmpNode.Attributes["tid"].Value;
            if (m_raceInfo.m_RaceId != "0")//有比赛
            {
                m_raceInfo.m_raceLenth = int.Parse(tmpNode.Attributes["times"].Value);
                m_raceInfo.m_endLenth = int.Parse(tmpNode.Attributes["time"].Value);
                m_raceInfo.m_PopNum = int.Parse(tmpNode.Attributes["players"].Value);
                m_raceInfo.m_poolNum = tmpNode.Attributes["pool"].Value;
                int vipMore = 0;
                if (tmpNode.Attributes["vipbonus"] != null) {
                    vipMore = int.Parse(tmpNode.Attributes["vipbonus"].Value);
                } else {
                    vipMore = 0;
                }

                // The map is cleared before the rank attribute is checked. A reply without rank
                // therefore leaves no near rows, and F_GetSelfRankIndex then returns -1.
                m_nearPopInfo.Clear();
                if (tmpNode.Attributes["rank"] != null) {    //玩家身份变化比赛可能为null

                    if (string.IsNullOrEmpty(tmpNode.Attributes["rank"].Value))
                    {
                        Debug.LogError("比赛排名信息为空");
                    }
                    else
                    {
                        // Each '|' entry is FBID,rank,pts,Nick,UserId,VipLv[,avatar]. For
                        // "a,3,250,n1,u1,2|b,4,240,n2,u2,0,7" this gives key 0 with rank "3" and
                        // avatar "0", and key 1 with rank "4" and avatar "7". Fewer than six
                        // fields throws IndexOutOfRangeException, and a non-numeric VipLv throws
                        // FormatException.
                        string[] tmpArray = tmpNode.Attributes["rank"].Value.Split('|'); //排名
                        for (int i = 0; i < tmpArray.Length; i ++) {
                            string[] TArray = tmpArray[i].Split(',');
                            RankInfo tmpInfo = new RankInfo();
                            tmpInfo.FBID = TArray[0];
                            tmpInfo.rank = TArray[1];
                            tmpInfo.pts = TArray[2];
                            tmpInfo.Nick = TArray[3];
                            tmpInfo.UserId = TArray[4];

                            tmpInfo.Multiply = vipMore;//增加的倍数

                            tmpInfo.VipLv = int.Parse(TArray[5]);
                            if (TArray.Length > 6)
                            {
                                tmpInfo.avatar = TArray[6];
                            }
                            else
                            {
                                tmpInfo.avatar = "0";
                            }
                            // Keyed by position i, not by rank, so the keys are 0..n-1 and
                            // duplicate ranks do not clash here.
                            m_nearPopInfo.Add(i, tmpInfo);
                        }
                    }

                }
                if (tmpNode.Attributes["winplayers"] != null && tmpNode.Attributes["winplayers"].Value != string.Empty) {
                    m_AllGetRewardInfo.Clear();
                    // Winner entries carry an extra reward field:
                    // FBID,rank,pts,reward,Nick,UserId,VipLv[,avatar].
                    string[] tmpArray = tmpNode.Attributes["winplayers"].Value.Split('|'); //排名
                    for (int i = 0; i < tmpArray.Length; i++) {
                        string[] TArray = tmpArray[i].Split(',');
                        RankInfo tmpInfo = new RankInfo();
                        tmpInfo.FBID = TArray[0];
                        tmpInfo.rank = TArray[1];
                        tmpInfo.pts = TArray[2];
                        tmpInfo.reward = TArray[3];
                        tmpInfo.Nick = TArray[4];
                        tmpInfo.UserId = TArray[5];

                        tmpInfo.VipLv = int.Parse(TArray[6]);
                        if (TArray.Length > 7)
                        {
                            tmpInfo.avatar = TArray[7];
                        }
                        else
                        {
                            tmpInfo.avatar = "0";
                        }
                        // Keyed by the parsed rank, so rank must be an integer and unique within
                        // the list. Otherwise Parse or Add throws after the map was already
                        // cleared.
                        m_AllGetRewardInfo.Add(int.Parse(tmpInfo.rank), tmpInfo);
                    }

                }
                if (tmpNode.Attributes["history"] != null && tmpNode.Attributes["history"].Value != string.Empty) {
                    m_HistoryInfo.Clear();
                    string[] tmpArray = tmpNode.Attributes["history"].Value.Split('|'); //排名
                    for (int i = 0; i < tmpArray.Length; i++) {
                        string[] TArray = tmpArray[i].Split(',');
                        HistoryInfo tmpInfo = new HistoryInfo();
                        tmpInfo.index = int.Parse(TArray[0]);
                        tmpInfo.missionName = TArray[1];
                        tmpInfo.rank = TArray[2];
                        tmpInfo.reward = TArray[3];
                        tmpInfo.WinTime = TArray[4];

                        // Keyed by the entry's first field, so two entries with the same index
                        // make Add throw.
                        m_HistoryInfo.Add(tmpInfo.index, tmpInfo);
                    }

                }
                // A missing range empties m_RaceLevel; otherwise its text is stored as is.
                if (tmpNode.Attributes["range"] != null && tmpNode.Attributes["range"].Value != null) {
                    m_RaceLevel = tmpNode.Attributes["range"].Value;
                } else {
                    m_RaceLevel = string.Empty;
                }
                // Fired only after every list parsed without error, so listeners read this reply's
                // data as a whole.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);
            }
            else {//没开房间
                // tid "0" closes the race locally, and listeners of RaceOpenValue then see
                // m_isOpenRace false. The stored lists are left as they were.
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);
            }
        } else {//比赛开奖请求无比赛信息
            // With no result element at all, info is requested again while the race is open, and
            // control still falls through to the win check below.
            if (m_isOpenRace) {
                F_GetRaceInfoStart();
            }
        }

        tmpNode = m_xmlDoc.SelectSingleNode("win");
        //比赛结果
        if (tmpNode != null) {
            // A new entry is built for each win element and only appended at the end; one path
            // below returns before that happens.
            RaceEndInfo tmpInfo = new RaceEndInfo();

            // When rank is present, score, bonus, level, vipbonus and plg must also be present.
            // Otherwise a NullReferenceException stops the callback before the entry is queued.
            if (tmpNode.Attributes["rank"] != null) {//测试比赛可能没有奖励信息
                tmpInfo.Rank = int.Parse(tmpNode.Attributes["rank"].Value);
                tmpInfo.Pts = tmpNode.Attributes["score"].Value;
                tmpInfo.Reward = tmpNode.Attributes["bonus"].Value;
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                tmpInfo.VipMore = tmpNode.Attributes["vipbonus"].Value;
                tmpInfo.FbShare = m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare;

                // plg is parsed as a long and passed to m_LvDB.F_SetPlayerPoint only when the
                // object named Camera carries a GameView component. GameObject.Find returns null
                // when no active object has that name, so this line needs that object to exist.
                long amountLV = long.Parse(tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(amountLV);
                }

                // Having a personal rank sets both flags; m_getRankBonus can later be changed
                // through V_GetRankBonus.
                tmpInfo.m_isHaveRankBonus = true;
                tmpInfo.m_getRankBonus = true;
                if (tmpNode.Attributes["product"] != null)
                {
                    // product is price and pid joined by '_', so "4.99_p1" gives price "4.99" and
                    // pid "p1". Without a '_' the [1] index throws. tourId is then required as
                    // well.
                    string[] strProductArray = tmpNode.Attributes["product"].Value.Split('_');
                    tmpInfo.TurntablePrice = strProductArray[0];
                    tmpInfo.TurntablePid = strProductArray[1];
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableId = tmpNode.Attributes["tourId"].Value;
                }
            }
            else
            {
                tmpInfo.m_isHaveRankBonus = false;
            }

            // The topRank list uses the winner layout and is keyed by rank. Its level overwrites
            // RaceMissionName, which matters when no rank attribute set that field.
            if (tmpNode.Attributes["topRank"] != null) {
                tmpInfo.AllGetRank.Clear();
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                string[] tmpArray = tmpNode.Attributes["topRank"].Value.Split('|'); //排名
                for (int i = 0; i < tmpArray.Length; i++) {
                    string[] TArray = tmpArray[i].Split(',');
                    RankInfo tmpRankInfo = new RankInfo();
                    tmpRankInfo.FBID = TArray[0];
                    tmpRankInfo.rank = TArray[1];
                    tmpRankInfo.pts = TArray[2];
                    tmpRankInfo.reward = TArray[3];
                    tmpRankInfo.Nick = TArray[4];
                    tmpRankInfo.UserId = TArray[5];
                    tmpRankInfo.VipLv = int.Parse(TArray[6]);
                    tmpInfo.AllGetRank.Add(int.Parse(tmpRankInfo.rank), tmpRankInfo);
                }
                // Decision for the queue. With a rank present, the entry is kept with m_isOnlyRank
                // false. With no rank and V_IfSendMeResule true, it is kept as rank-only. With no
                // rank and the flag false, the method returns without queuing. A win node with
                // neither rank nor topRank is still queued, with m_isHaveRankBonus false.
                if (!tmpInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tmpInfo.m_isHaveRankBonus = true;
                    tmpInfo.m_isOnlyRank = true;
                }
                else if (!tmpInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tmpInfo.m_isOnlyRank = false;
                    return;
                }
                else
                {
                    tmpInfo.m_isOnlyRank = false;
                }
            }
            
            m_raceEndInfo.Add(tmpInfo);
        }
    }
    /// <summary>
    /// Public variant called by SpinR_CallBack that reads the summary from root/tournament instead
    /// of a document-level result element. Unlike RaceInfo_CallBack2, it marks the race open and
    /// fires RaceOpenValue as soon as a non-"0" tid is found, before the other attributes are
    /// parsed. Its topRank entries also read the optional avatar; the rest of the parsing matches.
    /// </summary>
    public void RaceInfo_CallBack3(string xml)
    {
        if (xml == "<root></root>")
        {
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }
            return;
        }
        m_xmlDoc.LoadXml(xml);
        // The path is relative to the document, so the reply's root element must be named root for
        // this to match.
        XmlNode tmpNode = m_xmlDoc.SelectSingleNode("root/tournament");
        if (tmpNode != null)
        {//比赛信息
            m_raceInfo.m_RaceId = tmpNode.Attributes["tid"].Value;
            if (m_raceInfo.m_RaceId != "0")//有比赛
            {
                // Because the flag is set here, a later empty reply triggers a re-request even if
                // no istournament reply opened the race.
                m_isOpenRace = true;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);
                m_raceInfo.m_raceLenth = int.Parse(tmpNode.Attributes["times"].Value);
                m_raceInfo.m_endLenth = int.Parse(tmpNode.Attributes["time"].Value);
                m_raceInfo.m_PopNum = int.Parse(tmpNode.Attributes["players"].Value);
                m_raceInfo.m_poolNum = tmpNode.Attributes["pool"].Value;
                int vipMore = 0;
                if (tmpNode.Attributes["vipbonus"] != null)
                {
                    vipMore = int.Parse(tmpNode.Attributes["vipbonus"].Value);
                }
                else
                {
                    vipMore = 0;
                }

                m_nearPopInfo.Clear();
                if (tmpNode.Attributes["rank"] != null)
                {    //玩家身份变化比赛可能为null

                    if (string.IsNullOrEmpty(tmpNode.Attributes["rank"].Value))
                    {
                        Debug.LogError("比赛排名信息为空");
                    }
                    else
                    {
                        string[] tmpArray = tmpNode.Attributes["rank"].Value.Split('|'); //排名
                        for (int i = 0; i < tmpArray.Length; i++)
                        {
                            string[] TArray = tmpArray[i].Split(',');
                            RankInfo tmpInfo = new RankInfo();
                            tmpInfo.FBID = TArray[0];
                            tmpInfo.rank = TArray[1];
                            tmpInfo.pts = TArray[2];
                            tmpInfo.Nick = TArray[3];
                            tmpInfo.UserId = TArray[4];

                            tmpInfo.Multiply = vipMore;//增加的倍数

                            tmpInfo.VipLv = int.Parse(TArray[5]);
                            if (TArray.Length > 6)
                            {
                                tmpInfo.avatar = TArray[6];
                            }
                            else
                            {
                                tmpInfo.avatar = "0";
                            }
                            m_nearPopInfo.Add(i, tmpInfo);
                        }
                    }

                }
                if (tmpNode.Attributes["winplayers"] != null && tmpNode.Attributes["winplayers"].Value != string.Empty)
                {
                    m_AllGetRewardInfo.Clear();
                    string[] tmpArray = tmpNode.Attributes["winplayers"].Value.Split('|'); //排名
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        string[] TArray = tmpArray[i].Split(',');
                        RankInfo tmpInfo = new RankInfo();
                        tmpInfo.FBID = TArray[0];
                        tmpInfo.rank = TArray[1];
                        tmpInfo.pts = TArray[2];
                        tmpInfo.reward = TArray[3];
                        tmpInfo.Nick = TArray[4];
                        tmpInfo.UserId = TArray[5];

                        tmpInfo.VipLv = int.Parse(TArray[6]);
                        if (TArray.Length > 7)
                        {
                            tmpInfo.avatar = TArray[7];
                        }
                        else
                        {
                            tmpInfo.avatar = "0";
                        }
                        m_AllGetRewardInfo.Add(int.Parse(tmpInfo.rank), tmpInfo);
                    }

                }
                if (tmpNode.Attributes["history"] != null && tmpNode.Attributes["history"].Value != string.Empty)
                {
                    m_HistoryInfo.Clear();
                    string[] tmpArray = tmpNode.Attributes["history"].Value.Split('|'); //排名
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        string[] TArray = tmpArray[i].Split(',');
                        HistoryInfo tmpInfo = new HistoryInfo();
                        tmpInfo.index = int.Parse(TArray[0]);
                        tmpInfo.missionName = TArray[1];
                        tmpInfo.rank = TArray[2];
                        tmpInfo.reward = TArray[3];
                        tmpInfo.WinTime = TArray[4];

                        m_HistoryInfo.Add(tmpInfo.index, tmpInfo);
                    }

                }
                if (tmpNode.Attributes["range"] != null && tmpNode.Attributes["range"].Value != null)
                {
                    m_RaceLevel = tmpNode.Attributes["range"].Value;
                }
                else
                {
                    m_RaceLevel = string.Empty;
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);
            }
            else
            {//没开房间
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);
            }
        }
        else
        {//比赛开奖请求无比赛信息
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }
        }

        tmpNode = m_xmlDoc.SelectSingleNode("win");
        //比赛结果
        if (tmpNode != null)
        {
            RaceEndInfo tmpInfo = new RaceEndInfo();

            if (tmpNode.Attributes["rank"] != null)
            {//测试比赛可能没有奖励信息
                tmpInfo.Rank = int.Parse(tmpNode.Attributes["rank"].Value);
                tmpInfo.Pts = tmpNode.Attributes["score"].Value;
                tmpInfo.Reward = tmpNode.Attributes["bonus"].Value;
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                tmpInfo.VipMore = tmpNode.Attributes["vipbonus"].Value;
                tmpInfo.FbShare = m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare;

                long amountLV = long.Parse(tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(amountLV);
                }

                tmpInfo.m_isHaveRankBonus = true;
                tmpInfo.m_getRankBonus = true;
                if (tmpNode.Attributes["product"] != null)
                {
                    string[] strProductArray = tmpNode.Attributes["product"].Value.Split('_');
                    tmpInfo.TurntablePrice = strProductArray[0];
                    tmpInfo.TurntablePid = strProductArray[1];
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableId = tmpNode.Attributes["tourId"].Value;
                }
            }
            else
            {
                tmpInfo.m_isHaveRankBonus = false;
            }

            if (tmpNode.Attributes["topRank"] != null)
            {
                tmpInfo.AllGetRank.Clear();
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                string[] tmpArray = tmpNode.Attributes["topRank"].Value.Split('|'); //排名
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    string[] TArray = tmpArray[i].Split(',');
                    RankInfo tmpRankInfo = new RankInfo();
                    tmpRankInfo.FBID = TArray[0];
                    tmpRankInfo.rank = TArray[1];
                    tmpRankInfo.pts = TArray[2];
                    tmpRankInfo.reward = TArray[3];
                    tmpRankInfo.Nick = TArray[4];
                    tmpRankInfo.UserId = TArray[5];
                    tmpRankInfo.VipLv = int.Parse(TArray[6]);
                    if (TArray.Length > 7)
                    {
                        tmpRankInfo.avatar = TArray[7];
                    }
                    else
                    {
                        tmpRankInfo.avatar = "0";
                    }
                    tmpInfo.AllGetRank.Add(int.Parse(tmpRankInfo.rank), tmpRankInfo);
                }
                if (!tmpInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tmpInfo.m_isHaveRankBonus = true;
                    tmpInfo.m_isOnlyRank = true;
                }
                else if (!tmpInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tmpInfo.m_isOnlyRank = false;
                    return;
                }
                else
                {
                    tmpInfo.m_isOnlyRank = false;
                }
            }
            m_raceEndInfo.Add(tmpInfo);
        }
    }



    /// <summary>
    /// 获取比赛数据
    /// </summary>
    public void F_GetRaceInfo() {
        // Sends the tournament action with the current slot mission id (sid) and the account from
        // m_LvDB (aid); RaceInfo_CallBack2 handles the reply.
        NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(RaceInfo_CallBack2);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        hashtable.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament", hashtable, callback, false);
    }

    /// <summary>
    /// Parses the same result/win layout as RaceInfo_CallBack2, but without the empty-reply check
    /// or a re-request when result is missing. It reads no avatar fields, so every row it builds
    /// keeps the default "0".
    /// </summary>
    private void RaceInfo_CallBack(string xml) {
        Debug.Log("比赛结果：" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode tmpNode = m_xmlDoc.SelectSingleNode("result");
        if (tmpNode != null) {//比赛信息
            m_raceInfo.m_RaceId = tmpNode.Attributes["tid"].Value;
            if (m_raceInfo.m_RaceId != "0")//有比赛
            {                
                m_raceInfo.m_raceLenth = int.Parse(tmpNode.Attributes["times"].Value);
                m_raceInfo.m_endLenth = int.Parse(tmpNode.Attributes["time"].Value);
                m_raceInfo.m_PopNum = int.Parse(tmpNode.Attributes["players"].Value);
                m_raceInfo.m_poolNum = tmpNode.Attributes["pool"].Value;
                int vipMore = 0;
                if (tmpNode.Attributes["vipbonus"] != null) {
                    vipMore = int.Parse(tmpNode.Attributes["vipbonus"].Value);
                } else {
                    vipMore = 0;
                }

                m_nearPopInfo.Clear();
                if (tmpNode.Attributes["rank"] != null) {    //玩家身份变化比赛可能为null
                    if (string.IsNullOrEmpty(tmpNode.Attributes["rank"].Value)) {
                        Debug.LogError("比赛排名信息为空");
                    } else {
                        string[] tmpArray = tmpNode.Attributes["rank"].Value.Split('|'); //排名
                        for (int i = 0; i < tmpArray.Length; i++) {
                            string[] TArray = tmpArray[i].Split(',');
                            RankInfo tmpInfo = new RankInfo();
                            tmpInfo.FBID = TArray[0];
                            tmpInfo.rank = TArray[1];
                            tmpInfo.pts = TArray[2];
                            tmpInfo.Nick = TArray[3];
                            tmpInfo.UserId = TArray[4];

                            tmpInfo.Multiply = vipMore;//增加的倍数

                            tmpInfo.VipLv = int.Parse(TArray[5]);
                            m_nearPopInfo.Add(i, tmpInfo);
                        }
                    }
                }
                if (tmpNode.Attributes["winplayers"] != null && tmpNode.Attributes["winplayers"].Value != string.Empty) {
                    m_AllGetRewardInfo.Clear();
                    string[] tmpArray = tmpNode.Attributes["winplayers"].Value.Split('|'); //排名
                    for (int i = 0; i < tmpArray.Length; i++) {
                        string[] TArray = tmpArray[i].Split(',');
                        RankInfo tmpInfo = new RankInfo();
                        tmpInfo.FBID = TArray[0];
                        tmpInfo.rank = TArray[1];
                        tmpInfo.pts = TArray[2];
                        tmpInfo.reward = TArray[3];
                        tmpInfo.Nick = TArray[4];
                        tmpInfo.UserId = TArray[5];

                        tmpInfo.VipLv = int.Parse(TArray[6]);
                        m_AllGetRewardInfo.Add(int.Parse(tmpInfo.rank), tmpInfo);
                    }
                }
                if (tmpNode.Attributes["history"] != null && tmpNode.Attributes["history"].Value != string.Empty) {
                    m_HistoryInfo.Clear();
                    string[] tmpArray = tmpNode.Attributes["history"].Value.Split('|'); //排名
                    for (int i = 0; i < tmpArray.Length; i++) {
                        string[] TArray = tmpArray[i].Split(',');
                        HistoryInfo tmpInfo = new HistoryInfo();
                        tmpInfo.index = int.Parse(TArray[0]);
                        tmpInfo.missionName = TArray[1];
                        tmpInfo.rank = TArray[2];
                        tmpInfo.reward = TArray[3];
                        tmpInfo.WinTime = TArray[4];

                        m_HistoryInfo.Add(tmpInfo.index, tmpInfo);
                    }
                }
                if (tmpNode.Attributes["range"] != null && tmpNode.Attributes["range"].Value != null) {
                    m_RaceLevel = tmpNode.Attributes["range"].Value;
                } else {
                    m_RaceLevel = string.Empty;
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);
            }
            else {//没开房间
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);
            }
        }

        tmpNode = m_xmlDoc.SelectSingleNode("win");
        //比赛结果
        if (tmpNode != null) {
            RaceEndInfo tmpInfo = new RaceEndInfo();

            if (tmpNode.Attributes["rank"] != null) {//测试比赛可能没有奖励信息
                tmpInfo.Rank = int.Parse(tmpNode.Attributes["rank"].Value);
                tmpInfo.Pts = tmpNode.Attributes["score"].Value;
                tmpInfo.Reward = tmpNode.Attributes["bonus"].Value;
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                tmpInfo.VipMore = tmpNode.Attributes["vipbonus"].Value;
                tmpInfo.FbShare = m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare;

                long amountLV = long.Parse(tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(amountLV);
                }

                tmpInfo.m_isHaveRankBonus = true;
                tmpInfo.m_getRankBonus = true;
                if (tmpNode.Attributes["product"] != null)
                {
                    string[] strProductArray = tmpNode.Attributes["product"].Value.Split('_');
                    tmpInfo.TurntablePrice = strProductArray[0];
                    tmpInfo.TurntablePid = strProductArray[1];
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableId = tmpNode.Attributes["tourId"].Value;
                }
            } else {
                tmpInfo.m_isHaveRankBonus = false;
            }

            if (tmpNode.Attributes["topRank"] != null) {
                tmpInfo.AllGetRank.Clear();
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                string[] tmpArray = tmpNode.Attributes["topRank"].Value.Split('|'); //排名
                for (int i = 0; i < tmpArray.Length; i++) {
                    string[] TArray = tmpArray[i].Split(',');
                    RankInfo tmpRankInfo = new RankInfo();
                    tmpRankInfo.FBID = TArray[0];
                    tmpRankInfo.rank = TArray[1];
                    tmpRankInfo.pts = TArray[2];
                    tmpRankInfo.reward = TArray[3];
                    tmpRankInfo.Nick = TArray[4];
                    tmpRankInfo.UserId = TArray[5];
                    tmpRankInfo.VipLv = int.Parse(TArray[6]);
                    tmpInfo.AllGetRank.Add(int.Parse(tmpRankInfo.rank), tmpRankInfo);
                }
                if (!tmpInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tmpInfo.m_isHaveRankBonus = true;
                    tmpInfo.m_isOnlyRank = true;
                }
                else if (!tmpInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tmpInfo.m_isOnlyRank = false;
                    return;
                }
                else
                {
                    tmpInfo.m_isOnlyRank = false;
                }
            }
            m_raceEndInfo.Add(tmpInfo);
        }
    }

    /// <summary>
    /// 获取比赛More数据
    /// </summary>
    public void F_GetRaceMoreStart() {
        // Only clears the winners and history maps and sends no request; both stay empty until a
        // reply that carries them arrives, for example from F_GetRaceMore.
        m_AllGetRewardInfo.Clear();
        m_HistoryInfo.Clear();
    }
    /// <summary>
    /// Sends tournament_more with just the slot mission id; RaceMore_CallBack refreshes winners,
    /// history and range from the reply.
    /// </summary>
    public void F_GetRaceMore() {
        NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(RaceMore_CallBack);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("sid",m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament_more", hashtable, callback, false);
    }
    /// <summary>
    /// Reads winplayers, history and range from a document-level result element without checking
    /// that the attributes exist, so all three are required whenever result is present. Entries
    /// follow the RaceInfo_CallBack2 layouts but without avatar.
    /// </summary>
    private void RaceMore_CallBack(string xml) {
        m_xmlDoc.LoadXml(xml);
        Debug.Log("比赛More结果：" + xml);
        XmlNode tmpNode = m_xmlDoc.SelectSingleNode("result");
        if(tmpNode != null) {
            // An empty winplayers keeps the previous winners; only a non-empty list replaces the
            // map.
            if (tmpNode.Attributes["winplayers"].Value != string.Empty) {
                m_AllGetRewardInfo.Clear();
                string[] tmpArray = tmpNode.Attributes["winplayers"].Value.Split('|'); //排名
                for (int i = 0; i < tmpArray.Length; i++) {
                    string[] TArray = tmpArray[i].Split(',');
                    RankInfo tmpInfo = new RankInfo();
                    tmpInfo.FBID = TArray[0];
                    tmpInfo.rank = TArray[1];
                    tmpInfo.pts = TArray[2];
                    tmpInfo.reward = TArray[3];
                    tmpInfo.Nick = TArray[4];
                    tmpInfo.UserId = TArray[5];

                    tmpInfo.VipLv = int.Parse(TArray[6]);
                    m_AllGetRewardInfo.Add(int.Parse(tmpInfo.rank), tmpInfo);
                }
            }
            if (!string.IsNullOrEmpty(tmpNode.Attributes["history"].Value)) {
                m_HistoryInfo.Clear();
                string[] tmpArray = tmpNode.Attributes["history"].Value.Split('|'); //排名
                for (int i = 0; i < tmpArray.Length; i++) {
                    string[] TArray = tmpArray[i].Split(',');
                    HistoryInfo tmpInfo = new HistoryInfo();
                    tmpInfo.index = int.Parse(TArray[0]);
                    tmpInfo.missionName = TArray[1];
                    tmpInfo.rank = TArray[2];
                    tmpInfo.reward = TArray[3];
                    tmpInfo.WinTime = TArray[4];

                    m_HistoryInfo.Add(tmpInfo.index, tmpInfo);
                }
            }
            // Both branches store the range text as it is, empty or not, before RaceInfoChange
            // asks views to redraw.
            if (tmpNode.Attributes["range"].Value != string.Empty) {
                m_RaceLevel = tmpNode.Attributes["range"].Value;
            } else {
                m_RaceLevel = string.Empty;
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);
        }
    }
    /// <summary>
    /// 获取比赛结果数据
    /// </summary>
    public void F_GetRaceEnd() {
        // Posts tournament_result with the slot mission id and the race id from the last parsed
        // summary, which may be "0".
        NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(RaceEnd_CallBack);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("sid",m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        hashtable.Add("tid",m_raceInfo.m_RaceId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament_result", hashtable, callback,false);
    }

    private void RaceEnd_CallBack(string xml) {
    }

    /// <summary>
    /// Keeps the loading object so SpinR_CallBack can remove it. The spinr request is sent only
    /// when m_LvDB.F_CtrlsInfo(6) is true; otherwise SpinR_CallBack is not reached.
    /// </summary>
    public void F_SpinR(GameObject tmpLoadForSpin)
    {
        LoadForSpinObj = tmpLoadForSpin;
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {
            NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(SpinR_CallBack);
            Hashtable hashtable = new Hashtable();
            hashtable.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spinr", hashtable, callback, false);
        }
    }

    /// <summary>
    /// Passes one spinr reply to four handlers in a fixed order: the level database, the race
    /// parser, the settings database and the collect handler. An exception in an earlier handler
    /// stops the later ones and leaves the loading object in place.
    /// </summary>
    public void SpinR_CallBack(string xml)
    {
        m_ControlMgr.m_DBMgr.m_LvDB.JWJ_CallBack(xml);
        RaceInfo_CallBack3(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission(xml);
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
        // Unity's object test is false for a destroyed or unset object, so Destroy is skipped
        // then.
        if (LoadForSpinObj)
        {
            GameObject.Destroy(LoadForSpinObj);
        }


        
    }

    /// <summary>
    /// 获取比赛开关数据
    /// </summary>
    public void F_GetRaceOpen() {
        // Gated on m_LvDB.F_CtrlsInfo(6) like the other race requests. It sends istournament with
        // sid, aid and winMega "true", and RaceOpen_CallBack handles the reply.
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {
            NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(RaceOpen_CallBack);
            Hashtable hashtable = new Hashtable();
            hashtable.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
            hashtable.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
            hashtable.Add("winMega", "true");
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("istournament", hashtable, callback, false);
        }
    }

    //获取★比赛排名数据★
    public void F_GetRaceReward() {
        // Sends getPersonal with only the account id; RaceReward_CallBack handles the reply.
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {
            NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(RaceReward_CallBack);
            Hashtable hashtable = new Hashtable();
            hashtable.Add("aid",m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPersonal", hashtable, callback,false);
        }
    }

    /// <summary>
    /// Handles getPersonal in three parts: the shop's free-coin flag, an optional root/tour result
    /// queued like the other win parsers, and root/ranking highlight data. It ends by setting
    /// V_isAllRankOk and firing AllRankOk. An early return in the tour part skips the last two
    /// steps.
    /// </summary>
    public void RaceReward_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        // A present node without a value attribute leaves hasCollectCoins unchanged, while a
        // missing node sets it to "false".
        XmlNode tmpnode2 = m_xmlDoc.SelectSingleNode("root/hasMallFreeCoins");
        if (tmpnode2 != null)
        {
            if (tmpnode2.Attributes["value"] != null)
            {
                m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = tmpnode2.Attributes["value"].Value;
            }
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = "false";
        }

        XmlNode tmpNode = m_xmlDoc.SelectSingleNode("root/tour");
        //比赛结果
        if (tmpNode != null)
        {
            if (tmpNode.Attributes["rType"] != null) {
                M_RandomActivityType = tmpNode.Attributes["rType"].Value;
            }
            RaceEndInfo tmpInfo = new RaceEndInfo();

            if (tmpNode.Attributes["rank"] != null)
            {//测试比赛可能没有奖励信息
                // Only the presence of achieveType matters, since its value is not read, and
                // V_IfTopRace is never cleared here.
                if (tmpNode.Attributes["achieveType"] != null) {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace = true;
                }

                // Only moves V_IfFirstTop from 0 to 1; any other current value is left as is.
                if (tmpNode.Attributes["isFirst"] != null && tmpNode.Attributes["isFirst"].Value == "true" && m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop == 0)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop = 1;
                }
                tmpInfo.Rank = int.Parse(tmpNode.Attributes["rank"].Value);
                tmpInfo.Pts = tmpNode.Attributes["score"].Value;
                tmpInfo.Reward = tmpNode.Attributes["bonus"].Value;
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                tmpInfo.VipMore = tmpNode.Attributes["vipbonus"].Value;
                tmpInfo.FbShare = m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare;

                long amountLV = long.Parse(tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(amountLV);
                }

                tmpInfo.m_isHaveRankBonus = true;
                tmpInfo.m_getRankBonus = true;
                if (tmpNode.Attributes["product"] != null)
                {
                    string[] strProductArray = tmpNode.Attributes["product"].Value.Split('_');
                    tmpInfo.TurntablePrice = strProductArray[0];
                    tmpInfo.TurntablePid = strProductArray[1];
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableId = tmpNode.Attributes["tourId"].Value;
                }
            }
            else
            {
                tmpInfo.m_isHaveRankBonus = false;
            }

            // Unlike RaceInfo_CallBack2, the result is queued only inside this topRank branch. A
            // tour with a rank but no topRank is therefore read and updates player points, but is
            // not queued.
            if (tmpNode.Attributes["topRank"] != null)
            {
                tmpInfo.AllGetRank.Clear();
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                string[] tmpArray = tmpNode.Attributes["topRank"].Value.Split('|'); //排名
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    string[] TArray = tmpArray[i].Split(',');
                    RankInfo tmpRankInfo = new RankInfo();
                    tmpRankInfo.FBID = TArray[0];
                    tmpRankInfo.rank = TArray[1];
                    tmpRankInfo.pts = TArray[2];
                    tmpRankInfo.reward = TArray[3];
                    tmpRankInfo.Nick = TArray[4];
                    tmpRankInfo.UserId = TArray[5];
                    tmpRankInfo.VipLv = int.Parse(TArray[6]);
                    tmpInfo.AllGetRank.Add(int.Parse(tmpRankInfo.rank), tmpRankInfo);
                }
                if (!tmpInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tmpInfo.m_isHaveRankBonus = true;
                    tmpInfo.m_isOnlyRank = true;
                }
                else if (!tmpInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    // This return leaves before the ranking block, so V_isAllRankOk is not set and
                    // AllRankOk is not sent for this reply.
                    tmpInfo.m_isOnlyRank = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace, null);
                    return;
                }
                else
                {
                    tmpInfo.m_isOnlyRank = false;
                }
                // ScenceViewRace is sent both when the entry is queued and when it is dropped, so
                // listeners cannot use it alone to know that a new result exists.
                m_raceEndInfo.Add(tmpInfo);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace, null);
            }
        }
        XmlNode tmpNode2 = m_xmlDoc.SelectSingleNode("root/ranking");
        if (tmpNode2 != null)
        {
            // istour10 is required once ranking exists, and V_RankEff is true only for the exact
            // text "true".
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RankEff = tmpNode2.Attributes["istop10"].Value == "true";
            m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff.Clear();
            if (tmpNode2.Attributes["type"] != null && tmpNode2.Attributes["type"].Value != string.Empty)
            {
                string[] strArray = tmpNode2.Attributes["type"].Value.Split(',');
                for (int i = 0; i < strArray.Length; i++)
                {
                    // Each comma value is shifted down by one, so "1,3" becomes [0, 2]. The list
                    // is cleared first, so an empty or missing type leaves it empty.
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff.Add(int.Parse(strArray[i]) - 1);
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRankEff, null);
        }
        // Set on every path that reaches here, whether or not tour or ranking was present.
        m_ControlMgr.m_DBMgr.m_SettingDB.V_isAllRankOk = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllRankOk, null);
    }
    /// <summary>
    /// Handles istournament. isopen must be an integer and only 1 opens the race. RaceOpenValue is
    /// sent before the result part is parsed from the same result element.
    /// </summary>
    private void RaceOpen_CallBack(string xml) {
        Debug.Log("比赛结果：" + xml);        
        m_xmlDoc.LoadXml(xml);
        XmlNode tmpNode = m_xmlDoc.SelectSingleNode("result");
        if (tmpNode != null)
        {
            m_isOpenRace = int.Parse(tmpNode.Attributes["isopen"].Value) == 1;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);
            RaceEndInfo tmpInfo = new RaceEndInfo();

            if (tmpNode.Attributes["rank"] != null) {//测试比赛可能没有奖励信息
                tmpInfo.Rank = int.Parse(tmpNode.Attributes["rank"].Value);
                tmpInfo.Pts = tmpNode.Attributes["score"].Value;
                tmpInfo.Reward = tmpNode.Attributes["bonus"].Value;
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                tmpInfo.VipMore = tmpNode.Attributes["vipbonus"].Value;
                tmpInfo.FbShare = m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare;

                long amountLV = long.Parse(tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(amountLV);
                }

                tmpInfo.m_isHaveRankBonus = true;
                tmpInfo.m_getRankBonus = true;
                if (tmpNode.Attributes["product"] != null)
                {
                    string[] strProductArray = tmpNode.Attributes["product"].Value.Split('_');
                    tmpInfo.TurntablePrice = strProductArray[0];
                    tmpInfo.TurntablePid = strProductArray[1];
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableMega.Add(1.5f);
                    tmpInfo.TurntableMega.Add(3f);
                    tmpInfo.TurntableMega.Add(2.5f);
                    tmpInfo.TurntableMega.Add(4f);
                    tmpInfo.TurntableMega.Add(3.5f);
                    tmpInfo.TurntableMega.Add(5f);
                    tmpInfo.TurntableMega.Add(4.5f);
                    tmpInfo.TurntableMega.Add(2f);
                    tmpInfo.TurntableId = tmpNode.Attributes["tourId"].Value;
                }
            } else {
                tmpInfo.m_isHaveRankBonus = false;
            }

            // As in RaceReward_CallBack, the entry is queued only inside this branch. Here,
            // though, the kept path sends no ScenceViewRace; only the dropped path does.
            if (tmpNode.Attributes["topRank"] != null) {
                tmpInfo.AllGetRank.Clear();
                tmpInfo.RaceMissionName = tmpNode.Attributes["level"].Value;
                string[] tmpArray = tmpNode.Attributes["topRank"].Value.Split('|'); //排名
                for (int i = 0; i < tmpArray.Length; i++) {
                    string[] TArray = tmpArray[i].Split(',');
                    RankInfo tmpRankInfo = new RankInfo();
                    tmpRankInfo.FBID = TArray[0];
                    tmpRankInfo.rank = TArray[1];
                    tmpRankInfo.pts = TArray[2];
                    tmpRankInfo.reward = TArray[3];
                    tmpRankInfo.Nick = TArray[4];
                    tmpRankInfo.UserId = TArray[5];
                    tmpRankInfo.VipLv = int.Parse(TArray[6]);
                    tmpInfo.AllGetRank.Add(int.Parse(tmpRankInfo.rank), tmpRankInfo);
                }
                if (!tmpInfo.m_isHaveRankBonus && m_IfSendMeResule)
                {
                    tmpInfo.m_isHaveRankBonus = true;
                    tmpInfo.m_isOnlyRank = true;
                }
                else if (!tmpInfo.m_isHaveRankBonus && !m_IfSendMeResule)
                {
                    tmpInfo.m_isOnlyRank = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace, null);
                    return;
                }
                else
                {
                    tmpInfo.m_isOnlyRank = false;
                }
                m_raceEndInfo.Add(tmpInfo);
            }
        }
    }

    //根据序号得到对应的更多比赛历史记录
    public HistoryInfo F_GetHistoryByIndex(int index) {
        // Callers pass 0-based positions while history keys start at 1, so index 2 reads key 3. A
        // missing key returns null after a log line.
        if (m_HistoryInfo.ContainsKey(index + 1)) {
            return m_HistoryInfo[index + 1];
        } else {
            Debug.Log("没有找到指定历史记录");
            return null;
        }
    }
    public RankInfo F_GetAllRankInfoByIndex(int index) {
        // Index 0 maps to rank 1 in the winners map.
        if (m_AllGetRewardInfo.ContainsKey(index + 1)) {
            return m_AllGetRewardInfo[index + 1];
        } else {
            Debug.Log("没有找到对应序号的总排名信息");
            return null;
        }
    }
    public RankInfo F_GetRankRewardInfo(int index) {
        // Looks only in the front queued result's topRank map, and returns null for an empty queue
        // or an absent rank.
        if (m_raceEndInfo.Count>0 && m_raceEndInfo[0].AllGetRank.ContainsKey(index + 1)) {
            return m_raceEndInfo[0].AllGetRank[index + 1];
        } else {
            Debug.Log("没有找到对应序号的总排名信息");
            return null;
        }
    }

    public RankInfo F_GetNearRankInfoByIndex(int index) {
        // Uses the index unchanged because near rows are keyed by position from 0, unlike the
        // other lookups, which add 1.
        if (m_nearPopInfo.ContainsKey(index)) {
            return m_nearPopInfo[index];
        } else {
            Debug.Log("没有找到玩家附近排名信息" + index);
            return null;
        }
    }
    /// <summary>
    /// Returns the position key of the first near row whose UserId equals m_LvDB.V_UserId, which
    /// fits F_GetNearRankInfoByIndex. It returns -1 when the player is not in the list, including
    /// after a reply without rank.
    /// </summary>
    public int F_GetSelfRankIndex() {
        foreach(KeyValuePair<int, RankInfo> _pair in m_nearPopInfo) {
            if(_pair.Value.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId) {
                return _pair.Key;
            }
        }
        Debug.Log("没有找到自己的比赛排名信息");
        return -1;
    }
    #endregion
}
