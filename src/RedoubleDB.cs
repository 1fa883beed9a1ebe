/*
 * Holds the state of one play of a slot mission's pick-style mini-game: the screen layout read
 * from the mission's GameSet resource, the server's results for that play, and the running score
 * as picks are revealed. F_InitMiniGame loads the layout, either an older "root" layout into
 * SelectLimtMiniGame or a newer "NewGameRoot" layout into MiniGameBase hashtables.
 * F_GetMiniGameInfo then asks the server, and MiniInfo_CallBack fills the pick list, the pick
 * limit and the total win before raising miniGameOk. Views call F_GetShowScore or F_GetGameSelNum
 * once per reveal; each call consumes the next pick and counts toward the limit. One XmlDocument
 * is reused for both the layout and the reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
/// <summary>
/// 功能结束的界面数据
/// </summary>
public class RedoubleDB : DataBase
{
    /// <summary>
    /// Only read and written through V_GetScoreNumTemp; nothing else in this class touches it.
    /// </summary>
    private int m_GetScoreNumTemp;
    /// <summary>
    /// Total win taken from the reply's "win" attribute, exposed as V_GetAllReward.
    /// </summary>
    private int m_GetScoreNum;
    /// <summary>
    /// Running sum of the pick values counted so far, zeroed by ResetGameInfo and exposed as
    /// V_SelectReward.
    /// </summary>
    private int m_PlayerScore;
    /// <summary>
    /// Index of the next entry of m_PointSort to reveal. It advances by one per reveal only while
    /// entries remain.
    /// </summary>
    private int m_selectScore;
    /// <summary>
    /// Counts the F_GetShowScore reveals that returned 0. A reveal past the end of the pick list
    /// also returns 0 and so counts here too.
    /// </summary>
    private int m_errNum;
    /// <summary>
    /// This field and the next are both seeded with the reply's win and can then be changed by
    /// callers through their setters.
    /// </summary>
    private int m_ShowPlayerMiniGameGet;
    private int m_ShowPlayerMiniGameGetSpc;
    /// <summary>
    /// Number of reveals made so far. It is compared with m_SelectMax before it is incremented.
    /// </summary>
    private int m_SelectTime;
    /// <summary>
    /// Pick limit from the reply's endFlag, or from the first round's endFlag for round-based
    /// games. Because m_SelectTime is checked before it is incremented, endFlag + 1 reveals add to
    /// the score.
    /// </summary>
    private int m_SelectMax;
    /// <summary>
    /// Once true, later reveals still return their values but add nothing to m_PlayerScore.
    /// </summary>
    private bool m_isPlayEnd;
    private bool m_IsPlayMiniGame;
    /// <summary>
    /// Each reply replaces this with a new list, while ResetGameInfo clears the current list in
    /// place.
    /// </summary>
    private List<string> m_PointSort = new List<string>();
    /// <summary>
    /// The mission's name, used as the resource pack name when the GameSet text is looked up.
    /// </summary>
    private string m_ScenceName = string.Empty;

    /// <summary>
    /// Null after an older layout loads; a new instance after a newer layout loads.
    /// MiniInfo_CallBack uses it to choose the game type.
    /// </summary>
    private MiniGameBase m_NewGameData;
    /// <summary>
    /// Filled in place on each older-layout load. An optional attribute that is absent and has no
    /// default branch leaves the value an earlier load set.
    /// </summary>
    private SelectLimtMiniGame m_miniGameInfo = new SelectLimtMiniGame();
    /// <summary>
    /// Shared by GetMiniGameXml and MiniInfo_CallBack. Each LoadXml replaces the previous contents.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();
    //场次的现有数据
    private List<List<int>> m_ScencePoint = new List<List<int>>();
    //静止次数
    private List<int> m_ScenceErr = new List<int>();

    /// <summary>
    /// 倍数图标
    /// </summary>
    public string V_LeftPicks = "0";
    /// <summary>
    /// 倍数
    /// </summary>
    public string V_LeftMutil = "x1";

    public RedoubleDB()
    {
        // With no resolver, LoadXml does not fetch external DTDs or entities that the layout or
        // the reply may reference.
        m_xmlDoc.XmlResolver = null;
    }
    public override void F_InitData()
    {
        
    }
    protected override void CheckAllDataReal()
    {

    }
    public override void F_GetGameDataFromServer()
    {
    }
    public override void F_ReSetData()
    {
        //玩游戏的时候不做任何数据变化
    }
    /// <summary>
    /// Must run before the server reply is handled, because MiniInfo_CallBack reads m_NewGameData,
    /// which is set here, to decide how to parse the picks.
    /// </summary>
    public void F_InitMiniGame()
    {
        m_ScenceName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_IsPlayMiniGame = true;
        // Reloads the layout on every call, so a new mission's settings replace the previous
        // one's.
        GetMiniGameXml();
    }
    public void F_GetMiniGameInfo()
    {
        // Zeroes the reveal counters for the new play. The pick list stays empty until the reply
        // arrives.
        ResetGameInfo();
        NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(MiniInfo_CallBack);
        Hashtable request = new Hashtable();
        // The server is given the current mission's Id and the player's account; the reply arrives
        // asynchronously in MiniInfo_CallBack.
        request.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        request.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("speacial", request, callback, false);
    }
    /// <summary>
    ///  收到小游戏返回的数据
    /// </summary>
    /// <param name="xml"></param>
    private void MiniInfo_CallBack(string xml)
    {
        // Replaces the layout document with the reply. A malformed reply makes LoadXml throw, so
        // no event is sent.
        m_xmlDoc.LoadXml(xml);
        // Without a "result" element nothing is changed, and the event carries "-1" instead of
        // "1".
        XmlNode xmlNode = m_xmlDoc.SelectSingleNode("result");//结果
        if (xmlNode != null)
        {
            //小游戏更新后的解析
            if (m_NewGameData != null)
            {
                // A reply value replaces any GameData entry of the same name, such as "type" from
                // the settings or a value from an earlier reply.
                for (int i = 0; i < xmlNode.Attributes.Count; i++)
                {
                    m_NewGameData.GameData[xmlNode.Attributes[i].Name] = xmlNode.Attributes[i].Value;
                }
            }
            // The picks, of either layout: the newer one's views read its score from them too (InfoGetScore_pre reads
            // V_SelectReward), so they are read by its game's type as the older one's by the mission's.
            {//小游戏更新以前的
                EM_MiniGameType type = m_NewGameData != null ? m_NewGameData.GameType : m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GameType;
                if (type == EM_MiniGameType.Selectlimit || type == EM_MiniGameType.SelectSame)
                {
                    // For example, num "5,0,3" becomes ["5","0","3"]. The entries stay strings and
                    // are parsed one per reveal.
                    string[] numList = xmlNode.Attributes["num"].Value.Split(',');//次数列表
                    m_PointSort = new List<string>(numList);
                    // The reply must carry both "num" and "endFlag" for these types, or reading
                    // them fails.
                    m_SelectMax = int.Parse(xmlNode.Attributes["endFlag"].Value);
                }
                else if (type == EM_MiniGameType.SelectMutli)
                {
                    string[] numList = xmlNode.Attributes["num"].Value.Split(',');//次数列表
                    m_PointSort = new List<string>(numList);
                    m_SelectMax = int.Parse(xmlNode.Attributes["endFlag"].Value);
                    // For example, endFlag 2 shows "3" picks left, the number of reveals that add
                    // to the score.
                    V_LeftPicks = (m_SelectMax + 1).ToString("n0");
                    V_LeftMutil = "x1";
                    
                }
                else
                {
                    // Empties earlier rounds first, because ScenceSplitInfo only appends.
                    CleanScenceInfo();
                    ScenceSplitInfo(xmlNode.Attributes["num"].Value, xmlNode.Attributes["endFlag"].Value);
                    // The first round's picks play as the other double-ups' do (F_GetShowScore).
                    m_PointSort = new List<string>(xmlNode.Attributes["num"].Value.Split('|')[0].Split(','));
                    // For example, endFlag "1|2" gives a limit of 1. An empty round list would
                    // give 0.
                    m_SelectMax = F_GEtGameEndInfoByScence(0);
                }
            }
            // The reply's total win also seeds both display values, so they match until a caller
            // changes them.
            m_GetScoreNum = int.Parse(xmlNode.Attributes["win"].Value);//赢取积分
            m_ShowPlayerMiniGameGet = m_GetScoreNum;
            m_ShowPlayerMiniGameGetSpc = m_GetScoreNum;
            // Gold is optional in the reply. When present, it is parsed as a long and becomes the
            // player's point total.
            if (xmlNode.Attributes["gold"] != null)
            {
                long gold = long.Parse(xmlNode.Attributes["gold"].Value);
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(gold);
            }
            // The server has played one of the mission's mini-games left (its "g"), so the machine does not open it again.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MiniGame > 0)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MiniGame--;
            }
            // Listeners receive "1" only after every value above has been stored.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameOk, "1", null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameOk, "-1", null);
        }
    }
    /// <summary>
    /// 游戏的类型，判断
    /// </summary>
    private void GetMiniGameXml()
    {
        // The layout text comes from the resource pack named after the mission.
        string content = m_ControlMgr.m_ResHelper.F_GetStringInResPack(m_ScenceName, "GameSet");
        m_xmlDoc.LoadXml(content);
        // Cleared first, so an older layout leaves it null and the callback falls back to the
        // mission's game type.
        m_NewGameData = null;
        // A "root" element selects the older layout. Any other document is treated as the newer
        // layout.
        XmlNode node = m_xmlDoc.SelectSingleNode("root");
        if (node != null)
        {
            // Only the older layout resets the reveal counters here; the newer layout leaves them
            // as they were.
            ResetGameInfo();
            string[] infoList = null;
            //开头
            infoList = node["startPopWin"].Attributes["pos"].Value.Split(',');
            // Each position is "x,y" in whole numbers. For example, "120,-40" becomes (120, -40).
            // A missing attribute or a missing startPopWin element makes loading fail.
            m_miniGameInfo.startWinPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = node["startPopWin"].Attributes["StartBtn"].Value.Split(',');
            m_miniGameInfo.startBtnPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = node["startPopWin"].Attributes["WinImg"].Value.Split(',');
            m_miniGameInfo.startInfoPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));

            // When PicksBtn is present, selImg and NotSel must be present too, because they are
            // read without checks.
            if (node["startPopWin"].Attributes["PicksBtn"] != null)
            {
                m_miniGameInfo.StartBtnInfo = node["startPopWin"].Attributes["PicksBtn"].Value; //按钮组成"xx","xxx"
                m_miniGameInfo.SelectPicks = node["startPopWin"].Attributes["selImg"].Value; //选择后按钮图片
                m_miniGameInfo.NotPicks = node["startPopWin"].Attributes["NotSel"].Value; //没选择时按钮图片
                if (node["startPopWin"].Attributes["selImgColor"] != null)
                {
                    infoList = node["startPopWin"].Attributes["selImgColor"].Value.Split(',');
                    // Channels are 0–255 integers scaled to 0–1. For example, "255,128,0" becomes
                    // (1, about 0.502, 0, 1). Alpha is always 1.
                    m_miniGameInfo.SelectImgColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f, 1);
                }else{
                    // Without the attribute the selected state is drawn in plain white.
                    m_miniGameInfo.SelectImgColor = new Color(1, 1, 1, 1);
                }
                if (node["startPopWin"].Attributes["SelFontColor"] != null)
                {
                    infoList = node["startPopWin"].Attributes["SelFontColor"].Value.Split(',');
                    m_miniGameInfo.SelectFontColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f, 1);
                }else{
                    m_miniGameInfo.SelectFontColor = new Color(1, 1, 1, 1);
                }
                if (node["startPopWin"].Attributes["NotSelColor"] != null)
                {
                    infoList = node["startPopWin"].Attributes["NotSelColor"].Value.Split(',');
                    m_miniGameInfo.NotPicksImgColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f, 1);
                }else{
                    // Default grey for unselected picks: 184/255, about 0.72, on each channel.
                    m_miniGameInfo.NotPicksImgColor = new Color(184/255f, 184/255f, 184/255f, 1);
                }
                if (node["startPopWin"].Attributes["NotSelFontColor"] != null)
                {
                    infoList = node["startPopWin"].Attributes["NotSelFontColor"].Value.Split(',');
                    m_miniGameInfo.NotPicksFontColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f, 1);
                }else{
                    m_miniGameInfo.NotPicksFontColor = new Color(184 / 255f, 184 / 255f, 184 / 255f, 1);
                }
            }
            //结束
            infoList = node["endPopWin"].Attributes["pos"].Value.Split(',');
            m_miniGameInfo.endWinPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = node["endPopWin"].Attributes["StartBtn"].Value.Split(',');
            m_miniGameInfo.endBtnPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = node["endPopWin"].Attributes["WinImg"].Value.Split(',');
            m_miniGameInfo.endInfoPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = node["endPopWin"].Attributes["scorePos"].Value.Split(',');
            m_miniGameInfo.endScorePos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            //游戏开始
            string[] xList = node["gamePanel"].Attributes["PosXList"].Value.Split(',');
            string[] yList = node["gamePanel"].Attributes["PosYList"].Value.Split(',');
            List<Vector2> _infolist = new List<Vector2>();
            for (int i = 0; i < xList.Length; i++)
            {
                _infolist.Add(new Vector2(int.Parse(xList[i]), int.Parse(yList[i])));
            }
            m_miniGameInfo.ContentInfo = _infolist;
            m_miniGameInfo.ContentFails = node["gamePanel"].Attributes["FailsImg"].Value;
            m_miniGameInfo.ContentScore = node["gamePanel"].Attributes["ScoreImg"].Value;

            // PicksImg and MultiImg have no default branch, so when absent they keep any earlier
            // value.
            if (node["gamePanel"].Attributes["PicksImg"] != null)
            {
                m_miniGameInfo.ContentPicks = node["gamePanel"].Attributes["PicksImg"].Value;
            }
            if (node["gamePanel"].Attributes["MultiImg"] != null)
            {
                m_miniGameInfo.ContentMulti = node["gamePanel"].Attributes["MultiImg"].Value;
            }
            m_miniGameInfo.LabFails = node["gamePanel"].Attributes["falseLab"].Value;
            if (node["gamePanel"].Attributes["openAnim"] != null)
            {
                m_miniGameInfo.OpenAnim = node["gamePanel"].Attributes["openAnim"].Value;
            }else{
                m_miniGameInfo.OpenAnim = string.Empty;
            }
            
            // CovertImgList and ContentImgList are kept as plain strings in their given order.
            infoList = node["gamePanel"].Attributes["CovertImgList"].Value.Split(',');
            m_miniGameInfo.CovertImgList = new List<string>(infoList);
            //加上结果的显示闪光
            if (node["gamePanel"].Attributes["ResultImgList"] != null)
            {
                infoList = node["gamePanel"].Attributes["ResultImgList"].Value.Split(',');
                m_miniGameInfo.ResultImgList = new List<string>(infoList);
            }
            // One scale factor per entry, parsed as floats. For example, "1,1.5" gives [1, 1.5].
            infoList = node["gamePanel"].Attributes["CovertImgZoom"].Value.Split(',');
            m_miniGameInfo.CovertImgZoom = new List<float>();
            for (int i = 0; i < infoList.Length; i++)
            {
                m_miniGameInfo.CovertImgZoom.Add(float.Parse(infoList[i]));
            }
            infoList = node["gamePanel"].Attributes["ContentImgList"].Value.Split(',');
            m_miniGameInfo.ContentImgList = new List<string>(infoList);

            // Unlike the optional start colours, these gamePanel colours have no fallback and must
            // be present.
            infoList = node["gamePanel"].Attributes["Color"].Value.Split(',');
            m_miniGameInfo.ScoreColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f, 1);
            infoList = node["gamePanel"].Attributes["NotSelColor"].Value.Split(',');
            m_miniGameInfo.NotSelColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f, 1);
            infoList = node["gamePanel"].Attributes["UpLabPos"].Value.Split(',');
            m_miniGameInfo.UpLabPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));

            infoList = node["gamePanel"].Attributes["UpLabSize"].Value.Split(',');
            m_miniGameInfo.UpLabSize = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));

            infoList = node["gamePanel"].Attributes["CovertImgSize"].Value.Split(',');
            m_miniGameInfo.CovertImgSize = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));

            if(node["gamePanel"].Attributes["lightLeft"] != null){
                m_miniGameInfo.LightLeft = node["gamePanel"].Attributes["lightLeft"].Value;
            }else{
                m_miniGameInfo.LightLeft = string.Empty;
            }
            if(node["gamePanel"].Attributes["lightRight"] != null){
                m_miniGameInfo.LightRight = node["gamePanel"].Attributes["lightRight"].Value;
            }else{
                m_miniGameInfo.LightRight = string.Empty;
            }
            
            //***********显示积分选择错误的信息
            infoList = node["errPanel"].Attributes["pos"].Value.Split(',');
            m_miniGameInfo.DeadPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = node["errPanel"].Attributes["err1Pos"].Value.Split(',');
            m_miniGameInfo.Err1 = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = node["errPanel"].Attributes["err2Pos"].Value.Split(',');
            m_miniGameInfo.Err2 = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            if (node["errPanel"].Attributes["scorePos"] != null)
            {
                infoList = node["errPanel"].Attributes["scorePos"].Value.Split(',');
                m_miniGameInfo.ErrInfo = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
                infoList = node["errPanel"].Attributes["Color"].Value.Split(',');
                // The three-argument Color leaves alpha at 1.
                m_miniGameInfo.ErrInfoColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f);
                infoList = node["errPanel"].Attributes["Size"].Value.Split(',');
                m_miniGameInfo.ErrLabSize = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            }
            if(node["errPanel"].Attributes["endLight"] != null){
                m_miniGameInfo.EndLight = node["errPanel"].Attributes["endLight"].Value;
            }else{
                m_miniGameInfo.EndLight = string.Empty;
            }
            //***********选择赢的信息
            XmlNode infoPanel = node["infoPanel"];
            infoList = infoPanel.Attributes["pos"].Value.Split(',');
            m_miniGameInfo.scorPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = infoPanel.Attributes["scorePos"].Value.Split(',');
            m_miniGameInfo.scor = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            infoList = infoPanel.Attributes["Color"].Value.Split(',');
            m_miniGameInfo.LabColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f);
            infoList = infoPanel.Attributes["Size"].Value.Split(',');
            m_miniGameInfo.LabSize = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            // MultipPanel is optional. When absent, the multiplier position, colour and size keep
            // earlier values.
            if (node["MultipPanel"] != null)
            {
                infoList = node["MultipPanel"].Attributes["pos"].Value.Split(',');
                m_miniGameInfo.MultipPos = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
                infoList = node["MultipPanel"].Attributes["Color"].Value.Split(',');
                m_miniGameInfo.MultipColor = new Color(float.Parse(infoList[0]) / 255f, float.Parse(infoList[1]) / 255f, float.Parse(infoList[2]) / 255f);
                infoList = node["MultipPanel"].Attributes["Size"].Value.Split(',');
                m_miniGameInfo.MultipSize = new Vector2(int.Parse(infoList[0]), int.Parse(infoList[1]));
            }
            // AddNum's Mutil and Picks are read together, and both fall back to empty strings.
            if (node["AddNum"] != null)
            {
                m_miniGameInfo.ChangeMutil = node["AddNum"].Attributes["Mutil"].Value;
                m_miniGameInfo.ChangePicks = node["AddNum"].Attributes["Picks"].Value;
            }
            else
            {
                m_miniGameInfo.ChangeMutil = string.Empty;
                m_miniGameInfo.ChangePicks = string.Empty;
            }
        }
        else
        {
            // Created before any section is read, so even a document with none of the expected
            // nodes counts as the newer layout.
            m_NewGameData = new MiniGameBase();
            node = m_xmlDoc.SelectSingleNode("NewGameRoot/game");
            if (node != null)
            {
                m_NewGameData.GameData = new Hashtable();
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    // Every attribute is copied as a string. Attribute names are unique within one
                    // element, so Add meets no duplicate key.
                    m_NewGameData.GameData.Add(node.Attributes[i].Name, node.Attributes[i].Value);
                }
                if (m_NewGameData.GameData.ContainsKey("type"))
                {
                    // The "type" string is converted to an integer and cast. For example, "3"
                    // becomes enum value 3. A non-numeric value throws.
                    m_NewGameData.GameType = (EM_MiniGameType)System.Convert.ToInt32(m_NewGameData.GameData["type"]);
                }
            }
            // The start, box and end sections follow the same pattern. A missing section leaves
            // its Hashtable null and its type at the enum default.
            node = m_xmlDoc.SelectSingleNode("NewGameRoot/start");
            if (node != null)
            {
                m_NewGameData.StartData = new Hashtable();
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    m_NewGameData.StartData.Add(node.Attributes[i].Name, node.Attributes[i].Value);
                }
                if (m_NewGameData.StartData.ContainsKey("type"))
                {
                    m_NewGameData.StartType = (EM_GameStartWin)System.Convert.ToInt32(m_NewGameData.StartData["type"]);
                }
            }
            node = m_xmlDoc.SelectSingleNode("NewGameRoot/box");
            if (node != null)
            {
                m_NewGameData.BoxData = new Hashtable();
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    m_NewGameData.BoxData.Add(node.Attributes[i].Name, node.Attributes[i].Value);
                }
                if (m_NewGameData.BoxData.ContainsKey("type"))
                {
                    m_NewGameData.BoxType = (EM_GameBox)System.Convert.ToInt32(m_NewGameData.BoxData["type"]);
                }
            }
            node = m_xmlDoc.SelectSingleNode("NewGameRoot/end");
            if (node != null)
            {
                m_NewGameData.EndData = new Hashtable();
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    m_NewGameData.EndData.Add(node.Attributes[i].Name, node.Attributes[i].Value);
                }
                if (m_NewGameData.EndData.ContainsKey("type"))
                {
                    m_NewGameData.EndType = (EM_GameEndWin)System.Convert.ToInt32(m_NewGameData.EndData["type"]);
                }
            }
        }
    }
    #region 外部调用接口
    /// <summary>
    /// 判断次数押错死亡的客户端显示逻辑保持不动，当前给到底几次。
    /// </summary>
    public int V_GetErrNum
    {
        // Updated only by F_GetShowScore. F_GetGameSelNum never changes it.
        get { return m_errNum; }
    }
    /// <summary>
    /// 赢取多少积分
    /// </summary>
    public int V_GetAllReward
    {
        get
        {
            // Set from the reply's win, but callers may overwrite it through the setter.
            return m_GetScoreNum;
        }
        set
        {
            m_GetScoreNum = value;
        }
    }
    public int V_GetScoreNumTemp
    {
        get
        {
            return m_GetScoreNumTemp;
        }
        set
        {
            m_GetScoreNumTemp = value;
        }
    }
    /// <summary>
    /// 押注赢取多少积分
    /// </summary>
    public int V_SelectReward
    {
        // The sum of pick values counted before the play ended, which F_GetShowScore and
        // F_GetGameSelNum both add to.
        get { return m_PlayerScore; }
    }
    /// <summary>
    /// 小游戏显示所有位置信息
    /// </summary>
    public SelectLimtMiniGame V_GetGamePos
    {
        get
        {
            // Returns the same instance each time, so a later older-layout load changes what
            // earlier callers see.
            return m_miniGameInfo;
        }
    }
    public int V_PlayMiniGameGet
    {
        get
        {
            return m_ShowPlayerMiniGameGet;
        }
        set
        {
            m_ShowPlayerMiniGameGet = value;
        }
    }
    /// <summary>
    /// 结束界面的数据  通知服务器多少分
    /// </summary>
    public int V_PlayMiniGameGetSpc
    {
        get
        {
            return m_ShowPlayerMiniGameGetSpc;
        }
        set
        {
            m_ShowPlayerMiniGameGetSpc = value;
        }
    }
    public bool V_IsPlayedMiniGame
    {
        get
        {
            // Set to true by F_InitMiniGame; only callers reset it.
            return m_IsPlayMiniGame;
        }
        set
        {
            m_IsPlayMiniGame = value;
        }
    }

    /// <summary>
    /// The server's pick results in reveal order (the reply's num): the face of the double-up card of each pick (pai_pre).
    /// </summary>
    public List<string> V_PointSort
    {
        get { return m_PointSort; }
    }

    public int V_StopGameStepNum
    {
        get
        {
            // Can change mid-game when F_GetGameSelNum reveals a "P_" entry.
            return m_SelectMax;
        }

    }
    /// <summary>
    /// 2015年10月28日代码整合后的数据
    /// </summary>
    public MiniGameBase V_NewMiniGameInfo
    {
        // Null when the mission uses the older layout.
        get { return m_NewGameData; }

    }
    #endregion
    /// <summary>
    /// Leaves m_SelectMax, the win values, V_LeftPicks, V_LeftMutil and the round lists untouched;
    /// only the reveal progress and score are zeroed.
    /// </summary>
    private void ResetGameInfo()
    {
        m_PointSort.Clear();
        m_selectScore = 0;
        m_errNum = 0;
        m_PlayerScore = 0;
        m_SelectTime = 0;
        m_isPlayEnd = false;
    }


    /// <summary>
    /// 获得第一个数字分值
    /// </summary>
    public int F_GetShowScore()
    {
        
        // Trace with endFlag 2 and picks "5,0,3,7": the reveals return 5, 0, 3 and 7. The score
        // goes 5, 5, 8 and stays 8. The 0 counts one error, and the play ends at the third reveal.
        int num = 0;
        if (m_selectScore < m_PointSort.Count)
        {
            num = int.Parse(m_PointSort[m_selectScore]);
            m_selectScore++;
        }
        // The end flag is tested before it is updated, so the reveal that ends the play still adds
        // its value.
        if (!m_isPlayEnd)
        {
            m_PlayerScore += num;
        }
        if (num == 0)
        {
            m_errNum++;
        }
        if (m_SelectTime >= m_SelectMax)
        {
            m_isPlayEnd = true;
        }
        m_SelectTime++;
        // Sent on every reveal, including reveals past the end of the list and reveals after the
        // play has ended.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameChange, null, null);
        return num;
    }

    /// <summary>
    /// 场次的数据
    /// </summary>
    /// <param name="num"></param>
    private void ScenceSplitInfo(string num, string end)
    {
        // For example, num "1,0,5|2,3" and end "2|1" give rounds [[1,0,5],[2,3]] and limits [2,1].
        // Rounds are split on '|' and values on ','.
        string[] infoList = num.Split('|');
        for (int i = 0; i < infoList.Length; i++)
        {
            List<int> _info = new List<int>();
            string[] numlist = infoList[i].Split(',');
            for (int j = 0; j < numlist.Length; j++)
            {
                _info.Add(int.Parse(numlist[j]));
            }
            m_ScencePoint.Add(_info);
        }
        infoList = end.Split('|');
        for (int i = 0; i < infoList.Length; i++)
        {
            m_ScenceErr.Add(int.Parse(infoList[i]));
        }
    }
    public List<int> F_GetGameNumInfoByScence(int num)
    {
        // Returns the stored list itself, or null for an index outside the rounds.
        if (num < m_ScencePoint.Count && num > -1)
        {
            return m_ScencePoint[num];
        }
        return null;
    }
    public int F_GEtGameEndInfoByScence(int num)
    {
        // An index outside the rounds gives a limit of 0.
        if (num < m_ScenceErr.Count && num > -1)
        {
            return m_ScenceErr[num];
        }
        return 0;
    }
    private void CleanScenceInfo()
    {
        // Clearing each inner list first also empties any list that F_GetGameNumInfoByScence
        // handed out earlier.
        for (int i = 0; i < m_ScencePoint.Count; i++)
        {
            m_ScencePoint[i].Clear();
        }
        m_ScencePoint.Clear();
        m_ScenceErr.Clear();
    }
    /// <summary>
    /// The older layout's positions, sizes, colours and image names, filled by GetMiniGameXml and
    /// read by the views through V_GetGamePos.
    /// </summary>
    public class SelectLimtMiniGame
    {
        public Vector2 startWinPos;
        public Vector2 startBtnPos;
        public Vector2 startInfoPos;

        public string StartBtnInfo = string.Empty;
        public string SelectPicks = string.Empty;
        public string NotPicks = string.Empty;
        public Color SelectImgColor;
        public Color SelectFontColor;
        public Color NotPicksImgColor;
        public Color NotPicksFontColor;

        public Vector2 endWinPos;
        public Vector2 endBtnPos;
        public Vector2 endInfoPos;
        public Vector2 endScorePos;

        public string ContentFails;
        public string ContentScore;
        public string ContentPicks;
        public string ContentMulti;
        public string LabFails = string.Empty;
        public string OpenAnim = string.Empty;
        public List<string> CovertImgList;
        public List<string> ResultImgList;
        public List<Vector2> ContentInfo;
        public List<float> CovertImgZoom; //放大倍数
        public List<string> ContentImgList;  //最后多一个显示的图片
        public string ChangePicks = string.Empty;
        public string ChangeMutil = string.Empty;
        public string LightLeft = string.Empty;
        public string LightRight = string.Empty;

        public Color ScoreColor;
        public Color NotSelColor;
        public Vector2 UpLabPos;
        public Vector2 UpLabSize;
        public Vector2 CovertImgSize;

        //以下选择赢的时候赋值
        public Vector2 scorPos;
        public Vector2 scor;
        public Color LabColor;
        public Vector2 LabSize;
        //以下选择死亡的时候赋值
        public Vector2 DeadPos;
        public Vector2 Err1;
        public Vector2 Err2;
        public Vector2 ErrInfo;
        public Color ErrInfoColor;
        public Vector2 ErrLabSize;
        public string EndLight = string.Empty;


        //倍数的显示
        public Vector2 MultipPos;
        public Color MultipColor;
        public Vector2 MultipSize;
    }



    /// <summary>
    /// The newer layout: one Hashtable of string attributes per section (game, start, box, end),
    /// plus each section's enum type taken from its "type" attribute.
    /// </summary>
    public class MiniGameBase
    {
        public EM_MiniGameType GameType;
        public Hashtable GameData;
        public EM_GameStartWin StartType;
        public Hashtable StartData;
        public EM_GameBox BoxType;
        public Hashtable BoxData;
        public EM_GameEndWin EndType;
        public Hashtable EndData;

    }
    #region
    /// <summary>
    /// 截取AA| 变 AA 为了保证和前面的统一
    /// </summary>
    /// <returns></returns>
    public int F_GetGameSelNum()
    {
        // Entries are either plain numbers or two-part tokens. "M_n" sets the shown multiplier to
        // "xn" and returns -1. "P_n" sets the pick limit to n and returns -2. Any other two-part
        // token returns 0.
        int num = 0;
        if (m_selectScore < m_PointSort.Count)
        {
            string content = m_PointSort[m_selectScore];
            string[] mesSplitList = content.Split('_');
            if (mesSplitList.Length == 2)
            {
                if (mesSplitList[0] == "M")
                {
                    V_LeftMutil = "x" + mesSplitList[1];
                    num = -1;
                }
                else if (mesSplitList[0] == "P")
                {
                    // Raising the limit lengthens the play. For example, revealing "P_5" as the
                    // second pick leaves 5 - 2 + 1 = 4 picks.
                    m_SelectMax = int.Parse(mesSplitList[1]);
                    num = -2;
                }
            }
            else{
                num = int.Parse(content);
            }

            m_selectScore++;
        }
        else
        {
            // Revealing past the end of the list returns 0 but still counts as a reveal.
            Debug.LogError("当前选择次数大于可选次数");
        }
        // Only positive values add to the score, so the -1 and -2 markers and zeros never change
        // it.
        if (!m_isPlayEnd && num > 0)
        {
            m_PlayerScore += num;
        }
        if (m_SelectTime >= m_SelectMax)
        {
            m_isPlayEnd = true;
        }
        m_SelectTime++;
        // Trace with limit 2: picks left go from 3 to 2, 1 and 0 over three reveals, then below
        // zero if reveals continue.
        V_LeftPicks = (m_SelectMax - m_SelectTime + 1).ToString("n0");

        return num;
    }
    #endregion
}
