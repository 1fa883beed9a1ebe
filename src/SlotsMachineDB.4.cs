using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reel panel shapes, in the order of SlotsAndRewardMgr's ObjLists. The default 5x3 panel goes
/// by four names in the game's files; they are one value.
/// </summary>
public enum EM_SlotPanelType
{
    FiveThree = 0,
    FourToFive = 1,
    ThreeFourFiveFourThree = 2,
    ThreeThreeThree = 3,
    RollPanel = 4,
    ThreeToFive = FiveThree,
    FiveToThree = FiveThree,
    Normal = FiveThree,
}

/// <summary>
/// What the last spin won.
/// </summary>
public enum EM_RewardStyle
{
    noReward,
    goldReward,
    multiGoldReward,
    SpecialReward,
    goldAndSpecial,
}

/// <summary>
/// Animation style of the locked wild reels (SlotsSet "LockWild" wildStyle).
/// </summary>
public enum EM_LockWildType
{
    None,
}

/// <summary>
/// Block animation of the last spin.
/// </summary>
public enum EM_IconBlockType
{
    None,
    // As numbered by the server: a block of two by two or three by three cells showing one icon; the pack holds its
    // frames under the type's name (CombBlockAnim_pre).
    Same2x2 = 1,
    Same3x3 = 2,
}

/// <summary>
/// Big icon animation of the last spin.
/// </summary>
public enum EM_BigAdminType
{
    None,
    // As numbered by the server: a big animation over three by three cells showing one icon; the pack holds its frames
    // and sound under the type's name (BigIconAnim_pre).
    BigAdmin3x3 = 1,
}

/// <summary>
/// Game mechanics a machine can have. Its number is what the machine's "st" list holds.
/// </summary>
public enum EM_SlotsGameStyle
{
    LongIcon,
    WildChange,
    combinedIcon,
    freeLockWild,
}

public partial class SlotsMachineDB : DataBase
{
    #region Bet and machine

    // The machine being played.
    public MissionDB.MissionInfo m_NowMission = null;

    public MissionDB.MissionInfo V_NowMission
    {
        get { return m_NowMission; }
    }

    // Bet per line, taken from LevelDB's current choice.
    private long m_selMult = 0;

    public long V_SelMult
    {
        get { return m_selMult; }
    }

    // Lines played, the machine's OpenRule.
    private int m_lineNum = 0;

    private int m_AutoSpinNum = 0;

    public int V_AutoSpinNum
    {
        get { return m_AutoSpinNum; }
        set { m_AutoSpinNum = value; }
    }

    // One flag under two names: GameConsole_pre writes V_MoneyNotEnough, the views read either.
    private bool m_NotEnoughMoney = false;

    public bool V_MoneyNotEnough
    {
        get { return m_NotEnoughMoney; }
        set { m_NotEnoughMoney = value; }
    }

    public bool V_NotEnoughMoney
    {
        get { return m_NotEnoughMoney; }
    }

    /// <summary>
    /// Total bet of one spin: the bet per line times the lines played.
    /// </summary>
    public long V_PlayCost
    {
        get { return m_selMult * m_lineNum; }
    }

    /// <summary>
    /// Takes the bet and the lines played for this machine: the bet last used on it (machines with their own bet list
    /// keep it on the mission, the others in the settings), or LevelDB's current choice when that
    /// bet is not in the list.
    /// </summary>
    public void CountUseBet()
    {
        long useBet;
        if (m_NowMission.NewBet != string.Empty)
        {
            useBet = m_NowMission.LastUseBet2;
        }
        else
        {
            useBet = (long)m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionUseBet();
        }
        if (useBet > 0)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(useBet);
        }
        m_selMult = (long)m_ControlMgr.m_DBMgr.m_LvDB.V_UseBet;
        m_lineNum = m_NowMission.OpenRule;
    }

    /// <summary>
    /// Sets the lines played from the machine, so V_PlayCost is the bet times the machine's lines.
    /// </summary>
    public void costNeedUseInfo()
    {
        m_lineNum = m_NowMission.OpenRule;
    }

    /// <summary>
    /// Raises or lowers the bet by one step and tells the game screen.
    /// </summary>
    public void F_SetSlotsMult(bool isAdd)
    {
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_ChangeBet(isAdd);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange, null, null);
    }

    /// <summary>
    /// Sets the highest bet and tells the game screen.
    /// </summary>
    public void F_SetMaxBet()
    {
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_SetMaxBet();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange, null, null);
    }

    #endregion

    #region Spin request

    private XmlDocument m_xmlDoc = new XmlDocument();

    // Set once a spin has been asked for.
    private bool m_IfSpinOnce = false;

    // A wild prop goes with the next spin.
    private bool m_IfUseWild = false;

    // A coin prop goes with the next spin.
    private bool m_IfUseCoin = false;

    // Free-spin choice to send with the next spin, -1 for none.
    private int m_SendFreeSpinSelect = -1;

    // Double jackpot choice to send with the next spin, -1 for none.
    private int m_SelectedDoubleJackPot = -1;

    public int V_SelectedDoubleJackPot
    {
        get { return m_SelectedDoubleJackPot; }
        set { m_SelectedDoubleJackPot = value; }
    }

    // Spinning is locked while a respin save is on its way.
    public bool UockSpin = false;

    /// <summary>
    /// Keeps the free-spin choice made on the selection screen; it goes with the next spin.
    /// </summary>
    public void SetSellectFreeSpin(int index)
    {
        m_SendFreeSpinSelect = index;
    }

    /// <summary>
    /// Keeps the free-spin choice of the bonus-or-spins screen; it goes with the next spin. The
    /// bonus of that choice is paid by the selection screen itself.
    /// </summary>
    public void SetSellectBonusAndSpin(int bonusAndSpin, int freeSpin)
    {
        m_SendFreeSpinSelect = freeSpin;
    }

    /// <summary>
    /// Asks the server to play the first saved respin bet. The reply comes to
    /// CheckRespinSave_CallBack, which removes that bet; spinning stays locked until then.
    /// </summary>
    public void CheckRespinSave()
    {
        UockSpin = true;
        NetManager.RequestCallbackStringTable requestCallback = CheckRespinSave_CallBack;
        Hashtable requestHashtable = new Hashtable();
        requestHashtable.Add("sid", m_NowMission.Id);
        requestHashtable.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        requestHashtable.Add("bet", m_NowMission.SaveRespinBet[0]);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("checkRespinSave", requestHashtable, requestCallback, true);
    }

    #endregion

    #region Reel layout

    private EM_SlotPanelType m_SlotPanel = EM_SlotPanelType.FiveThree;

    public EM_SlotPanelType V_SlotPanel
    {
        get { return m_SlotPanel; }
    }

    // Reels on the panel.
    private int m_RowCount = 5;

    public int V_RowCount
    {
        get { return m_RowCount; }
    }

    // Icons shown on one reel.
    private int m_IconInRowCount = 3;

    public int V_IconInRowCount
    {
        get { return m_IconInRowCount; }
    }

    // Icons shown on each reel.
    private List<int> m_IconEachRow = new List<int>() { 3, 3, 3, 3, 3 };

    public List<int> V_IconEachRow
    {
        get { return m_IconEachRow; }
    }

    // Result index of each reel's first icon.
    private List<int> m_AddIconEachRow = new List<int>() { 0, 3, 6, 9, 12 };

    public List<int> V_AddIconEachRow
    {
        get { return m_AddIconEachRow; }
    }

    // Height of one icon.
    private int m_RowPexW = 138;

    public int V_RowPexW
    {
        get { return m_RowPexW; }
    }

    // Width of one icon.
    private int m_RowPexL = 184;

    public int V_RowPexL
    {
        get { return m_RowPexL; }
    }

    private List<string> m_SlotIcon = new List<string>();

    public List<string> V_SlotIcon
    {
        get { return m_SlotIcon; }
    }

    // Icons drawn below the others.
    private List<int> m_SlotsIconNumLow = new List<int>();

    public List<int> V_SlotsIconNumLow
    {
        get { return m_SlotsIconNumLow; }
    }

    // Icons drawn above the others.
    private List<int> m_SlotsIconNumHigh = new List<int>();

    public List<int> V_SlotsIconNumHigh
    {
        get { return m_SlotsIconNumHigh; }
    }

    // Depth of each result position, filled by CheckAddIcon.
    private Dictionary<int, int> m_AddIconDList = new Dictionary<int, int>();

    public Dictionary<int, int> V_AddIconDList
    {
        get { return m_AddIconDList; }
    }

    // Sprite names on each reel's strip.
    private List<List<string>> m_RowImgList = new List<List<string>>();

    public int V_AllIconCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < m_IconEachRow.Count; i++)
            {
                count += m_IconEachRow[i];
            }
            return count;
        }
    }

    /// <summary>
    /// The sprite names on a reel's strip; the reel view fills and rolls it.
    /// </summary>
    public List<string> F_GetImg(int rowNum)
    {
        while (m_RowImgList.Count <= rowNum)
        {
            m_RowImgList.Add(new List<string>());
        }
        return m_RowImgList[rowNum];
    }

    /// <summary>
    /// The reel of a result position.
    /// </summary>
    public int F_GetRowNum(int position)
    {
        int count = 0;
        for (int i = 0; i < m_IconEachRow.Count; i++)
        {
            count += m_IconEachRow[i];
            if (position < count)
            {
                return i;
            }
        }
        return m_IconEachRow.Count - 1;
    }

    /// <summary>
    /// An icon for the rolling strip: one of the last result's icons, or one of the plain icons
    /// 1-5 before the first result.
    /// </summary>
    public int F_GetRandomSlotsIcon(int rowNum, int index)
    {
        if (m_slotsIcon.Count > 0)
        {
            return m_slotsIcon[UnityEngine.Random.Range(0, m_slotsIcon.Count)];
        }
        return UnityEngine.Random.Range(1, 6);
    }

    /// <summary>
    /// The icons a reel stops on, top to bottom, separated by commas. Positions the last result
    /// does not cover (before the first spin) get strip icons.
    /// </summary>
    public string F_GetSlotsRowInfo(int rowNum)
    {
        string info = string.Empty;
        for (int i = 0; i < m_IconEachRow[rowNum]; i++)
        {
            int index = m_AddIconEachRow[rowNum] + i;
            int icon = index < m_slotsIcon.Count ? m_slotsIcon[index] : F_GetRandomSlotsIcon(rowNum, i);
            if (i > 0)
            {
                info += ",";
            }
            info += icon.ToString();
        }
        return info;
    }

    private short StrToShort(string str)
    {
        return short.Parse(str);
    }

    #endregion

    #region Spin result

    // Icons of the last result, reel after reel.
    private List<int> m_slotsIcon = new List<int>();

    private long m_LastWin = 0;

    public long V_LastWin
    {
        get { return m_LastWin; }
        set { m_LastWin = value; }
    }

    private EM_RewardStyle m_SlotsResult = EM_RewardStyle.noReward;

    public EM_RewardStyle V_RewardStyle
    {
        get { return m_SlotsResult; }
        set { m_SlotsResult = value; }
    }

    // Line id of each line win.
    private List<int> m_winLine = new List<int>();

    // Icon of each line win.
    private List<int> m_winPoint = new List<int>();

    // Icons in a row of each line win.
    private List<int> m_winNum = new List<int>();

    // Positions of each line win, for line id 0.
    private List<string> m_winLineList = new List<string>();

    // Coins of each line win.
    public List<string> m_winLineBonus = new List<string>();

    // Line id of each special win.
    private List<int> m_speLine = new List<int>();

    // Icon of each special win.
    private List<int> m_spePoint = new List<int>();

    // Positions of each special win, separated by '_'.
    private List<string> m_spePos = new List<string>();

    // Long icon on each reel, -1 for none.
    private List<int> m_ExitsBigIconList = new List<int>();

    // Where each reel's long icon starts, -1 for none.
    private List<int> m_ExitsBigIconStartList = new List<int>();

    // Win boxes already animated.
    private List<int> m_RewardBoxAnim = new List<int>();

    public List<int> V_RewardBoxAnim
    {
        get { return m_RewardBoxAnim; }
    }

    // Win icons already animated.
    private List<int> m_RewardIconAnim = new List<int>();

    public List<int> V_RewardIconAnim
    {
        get { return m_RewardIconAnim; }
    }

    private List<int> m_RewardIconAnimFather = new List<int>();

    public List<int> V_RewardIconAnimFather
    {
        get { return m_RewardIconAnimFather; }
    }

    // Reels whose long icon is already animated.
    private List<int> m_RewardLongIconAnim = new List<int>();

    public List<int> V_RewardLongIconAnim
    {
        get { return m_RewardLongIconAnim; }
    }

    public int V_WinRuleNum
    {
        get { return m_winLine.Count; }
    }

    public int V_SpeWinNum
    {
        get { return m_speLine.Count; }
    }

    public string F_GetIconByIndex(int index)
    {
        return m_slotsIcon[index].ToString();
    }

    public int F_GetIconIntByIndex(int index)
    {
        return m_slotsIcon[index];
    }

    public void F_SetIconIntByIndex(int index, int icon)
    {
        if (index >= 0 && index < m_slotsIcon.Count)
        {
            m_slotsIcon[index] = icon;
        }
    }

    public bool F_IfIconContains(int icon)
    {
        return m_slotsIcon.Contains(icon);
    }

    /// <summary>
    /// The result positions that show this icon.
    /// </summary>
    public List<int> F_IconContainsList(int icon)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < m_slotsIcon.Count; i++)
        {
            if (m_slotsIcon[i] == icon)
            {
                list.Add(i);
            }
        }
        return list;
    }

    public int F_GetLineIdByIndex(int index)
    {
        return m_winLine[index];
    }

    public int F_GetWinIconNumByLine(int index)
    {
        return m_winNum[index];
    }

    public string F_GetLineIdListByIndex(int index)
    {
        return m_winLineList[index];
    }

    public string F_GetLineBonusByIndex(int index)
    {
        return m_winLineBonus[index];
    }

    public int F_GetSpeWinLineIdByIndex(int index)
    {
        return m_speLine[index];
    }

    public int F_GetSpeWinIconIdByIndex(int index)
    {
        return m_spePoint[index];
    }

    public string F_GetSpeWinIconPosByIndex(int index)
    {
        return m_spePos[index];
    }

    /// <summary>
    /// True when there are special wins and each has a line id.
    /// </summary>
    public bool F_IsAllSpeWinLineHasId()
    {
        if (m_speLine.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < m_speLine.Count; i++)
        {
            if (m_speLine[i] <= 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The long icon on a reel, -1 for none.
    /// </summary>
    public int F_GetExitsBigIconByRow(int rowNum)
    {
        if (rowNum >= 0 && rowNum < m_ExitsBigIconList.Count)
        {
            return m_ExitsBigIconList[rowNum];
        }
        return -1;
    }

    /// <summary>
    /// Where the long icon on a reel starts, -1 for none.
    /// </summary>
    public int F_GetExitsBigIconStartByRow(int rowNum)
    {
        if (rowNum >= 0 && rowNum < m_ExitsBigIconStartList.Count)
        {
            return m_ExitsBigIconStartList[rowNum];
        }
        return -1;
    }

    /// <summary>
    /// The sprite for a strip place next to the shown icons (index below 0 is above them, index
    /// from the reel's icon count on is below them): the reel's long icon where it reaches there,
    /// "-1" where nothing has to change.
    /// </summary>
    public string F_IsNeedChangeForBigIcon(int rowNum, int index)
    {
        int icon = F_GetExitsBigIconByRow(rowNum);
        int start = F_GetExitsBigIconStartByRow(rowNum);
        if (icon == -1 || start == -1)
        {
            return "-1";
        }
        // A long icon covers the reel's icon count of places, ending at its start place.
        if (index <= start && index > start - m_IconEachRow[rowNum])
        {
            return icon.ToString();
        }
        return "-1";
    }

    /// <summary>
    /// Whether the machine has this mechanic.
    /// </summary>
    public bool F_IsExitsSlotsType(EM_SlotsGameStyle style)
    {
        if (m_NowMission == null)
        {
            return false;
        }
        return m_NowMission.SlotsType.Contains(((int)style).ToString());
    }

    /// <summary>
    /// Clears the win lines and special wins of the last spin.
    /// </summary>
    public void InitSlotsLine()
    {
        m_winLine.Clear();
        m_winPoint.Clear();
        m_winNum.Clear();
        m_winLineList.Clear();
        m_winLineBonus.Clear();
        m_speLine.Clear();
        m_spePoint.Clear();
        m_spePos.Clear();
    }

    /// <summary>
    /// Forgets which win boxes, icons and long icons were already animated.
    /// </summary>
    private void ResetRewardLine()
    {
        V_RewardBoxAnim.Clear();
        V_RewardIconAnim.Clear();
        V_RewardIconAnimFather.Clear();
        V_RewardLongIconAnim.Clear();
    }

    /// <summary>
    /// The spin reply. "icons" are the result icons reel after reel, "win" the coins won, "line"
    /// the line wins ("id,icon,count,coins[,positions...]" separated by '|') and "special" the
    /// special wins ("id,icon,pos_pos_..." separated by '|'). After the reply the reels are told
    /// to stop through PhoneHelper; a reply that cannot be read unlocks spinning instead.
    /// </summary>
    void RandResult_CallBack(string xml)
    {
        try
        {
            InitSlotsLine();
            m_SlotsResult = EM_RewardStyle.noReward;
            ResetRewardLine();

            m_xmlDoc.LoadXml(xml);
            XmlNode resultNode = m_xmlDoc.SelectSingleNode("root/result");

            m_slotsIcon.Clear();
            string[] icons = resultNode.Attributes["icons"].Value.Split(',');
            for (int i = 0; i < icons.Length; i++)
            {
                m_slotsIcon.Add(int.Parse(icons[i]));
            }
            m_AddIconDList.Clear();
            for (int i = 0; i < m_slotsIcon.Count; i++)
            {
                CheckAddIcon(i);
            }

            m_LastWin = long.Parse(resultNode.Attributes["win"].Value);
            // The server's balance after this spin, which the coin counter counts up to, and the
            // experience it gives; the experience the level needs asks the server for the level up.
            LevelDB level = m_ControlMgr.m_DBMgr.m_LvDB;
            level.F_SetPlayerPoint(long.Parse(resultNode.Attributes["plg"].Value));
            level.F_SetPlayerExp(long.Parse(resultNode.Attributes["exp"].Value), long.Parse(resultNode.Attributes["cutexp"].Value));
            if (level.V_NeedExpNum > 0 && level.V_CutExpNum >= level.V_NeedExpNum)
            {
                level.F_GetUserCanLevelUp();
            }

            if (resultNode.Attributes["line"] != null && resultNode.Attributes["line"].Value != string.Empty)
            {
                string[] lines = resultNode.Attributes["line"].Value.Split('|');
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] lineInfo = lines[i].Split(',');
                    m_winLine.Add(int.Parse(lineInfo[0]));
                    m_winPoint.Add(int.Parse(lineInfo[1]));
                    m_winNum.Add(int.Parse(lineInfo[2]));
                    m_winLineBonus.Add(lineInfo[3]);
                    string positions = string.Empty;
                    for (int j = 4; j < lineInfo.Length; j++)
                    {
                        positions += (j > 4 ? "," : string.Empty) + lineInfo[j];
                    }
                    m_winLineList.Add(positions);
                }
            }
            // Five of a kind on a line opens FiveInARow once the reels stop.
            m_IsMaxIconShow = m_winNum.Contains(5);

            if (resultNode.Attributes["special"] != null && resultNode.Attributes["special"].Value != string.Empty)
            {
                string[] specials = resultNode.Attributes["special"].Value.Split('|');
                for (int i = 0; i < specials.Length; i++)
                {
                    string[] speInfo = specials[i].Split(',');
                    m_speLine.Add(int.Parse(speInfo[0]));
                    m_spePoint.Add(int.Parse(speInfo[1]));
                    m_spePos.Add(speInfo[2]);
                }
            }

            if (m_winLine.Count > 0 && m_speLine.Count > 0)
            {
                m_SlotsResult = EM_RewardStyle.goldAndSpecial;
            }
            else if (m_winLine.Count > 1)
            {
                m_SlotsResult = EM_RewardStyle.multiGoldReward;
            }
            else if (m_winLine.Count == 1)
            {
                m_SlotsResult = EM_RewardStyle.goldReward;
            }
            else if (m_speLine.Count > 0)
            {
                m_SlotsResult = EM_RewardStyle.SpecialReward;
            }

            // Free spins: "free" is "left,all,won" (left after this spin, the round's total, and
            // those this spin won), "freeWin" the coins the round has won, credited as it ends.
            bool wasInFreeSpin = m_FreeSpinNum > 0;
            string[] free = resultNode.Attributes["free"] != null ? resultNode.Attributes["free"].Value.Split(',') : new[] { "0", "0", "0" };
            m_FreeSpinNum = int.Parse(free[0]);
            m_FreeSpinAll = int.Parse(free[1]);
            m_NewFreeSpin = int.Parse(free[2]);
            m_IsNewFreeSpin = m_NewFreeSpin > 0;
            m_FirstEndFreeSpin = wasInFreeSpin && m_FreeSpinNum == 0;
            if (resultNode.Attributes["freeWin"] != null)
            {
                m_FreeSpinBonusAll = long.Parse(resultNode.Attributes["freeWin"].Value);
            }
            ReadSellectFreeSpin(resultNode);
            // "g": the mini-games won and not played (the lobby's "g"), opened as the win's display ends.
            V_NowMission.MiniGame = resultNode.Attributes["g"] != null ? int.Parse(resultNode.Attributes["g"].Value) : 0;
            // "play": the machine's plays, "type:data" joined by ';'. A respin is "left_all_icon-pos,pos|...":
            // the respins left, the series' count with its trigger, and the held cells of each icon.
            string[] plays = resultNode.Attributes["play"] != null ? resultNode.Attributes["play"].Value.Split(';') : new string[0];
            for (int i = 0; i < plays.Length; i++)
            {
                string[] play = plays[i].Split(':');
                EM_NewPlayType type = (EM_NewPlayType)int.Parse(play[0]);
                // The panel (OneJackPotBar) after this spin, in the mission's own shape "go_all_values_bases", then
                // "_pos-num,pos-num_tier_coins": the cells whose pickups fly to its collect bar and what each carries
                // (none when empty), and a jackpot, tier 1 minor, 2 major, 3 grand (0 none); the win pop-up pays the
                // mission's OnceRewardNum on close.
                if (type == EM_NewPlayType.OneJackPot2)
                {
                    string[] jackpot = play[1].Split('_');
                    V_NowMission.OneJackPotGo = int.Parse(jackpot[0]);
                    V_NowMission.OneJackPotAll = int.Parse(jackpot[1]);
                    m_OneJackPotPos.Clear();
                    if (jackpot[4] != string.Empty)
                    {
                        foreach (string pickup in jackpot[4].Split(','))
                        {
                            m_OneJackPotPos[int.Parse(pickup.Split('-')[0])] = int.Parse(pickup.Split('-')[1]);
                        }
                    }
                    m_IfOneJackPotCollect = m_OneJackPotPos.Count > 0;
                    if (jackpot[5] != "0")
                    {
                        m_OneJackPotBonusType = int.Parse(jackpot[5]);
                        m_OneJackPotBonusValue = long.Parse(jackpot[6]);
                        V_NowMission.OnceRewardNum = m_OneJackPotBonusValue;
                        m_IfOneJackPotBonus = true;
                    }
                    continue;
                }
                // The dragon counters (DragonsBar) after this spin, in the mission's own shape
                // "icon_side_now_all[_bet],...": each counter's step is what it gained.
                if (type == EM_NewPlayType.DragonsBar)
                {
                    int[] was = { F_GetDragonsDataByIndex(8).DragonsGo, F_GetDragonsDataByIndex(9).DragonsGo, F_GetDragonsDataByIndex(10).DragonsGo, F_GetDragonsDataByIndex(20).DragonsGo };
                    F_SetDragonsMission(play[1]);
                    V_NowMission.Dragons = play[1];
                    m_Dragon1Num = F_GetDragonsDataByIndex(8).DragonsGo - was[0];
                    m_Dragon2Num = F_GetDragonsDataByIndex(9).DragonsGo - was[1];
                    m_Dragon3Num = F_GetDragonsDataByIndex(10).DragonsGo - was[2];
                    m_Dragon4Num = F_GetDragonsDataByIndex(20).DragonsGo - was[3];
                    m_DragonsValue = m_Dragon1Num != 0 || m_Dragon2Num != 0 || m_Dragon3Num != 0 || m_Dragon4Num != 0;
                    continue;
                }
                // The top collect bar (MoveBar) after this spin, in the mission's own shape "all_now_reward";
                // a spin that collected moves it (HasTopCollect). A bar that filled pays its reward
                // (StartRewardTopCollectNum, 1 the pick) with "_base_coins_mults": the pick's base prize, the
                // coins it pays and the multipliers its tiles reveal in pick order.
                if (type == EM_NewPlayType.TopCollectMove)
                {
                    string[] top = play[1].Split('_');
                    HasTopCollect = float.Parse(top[1]) != V_NowMission.NowTopCollectNum;
                    V_NowMission.AllTopCollectNum = float.Parse(top[0]);
                    V_NowMission.NowTopCollectNum = float.Parse(top[1]);
                    V_NowMission.RewardTopCollectNum = int.Parse(top[2]);
                    if (top.Length > 3)
                    {
                        StartRewardTopCollectNum = V_NowMission.RewardTopCollectNum;
                        OnlyRewardCoins = long.Parse(top[3]);
                        RewardCoins = long.Parse(top[4]);
                        TopCollectMinigame = top[5].Split(',');
                    }
                    continue;
                }
                // A thunder hit (RhinoThunderPlay_pre), the whole entry "2:kind:icon[:coins]": kind 1 a jackpot (icon 0
                // mini .. 3 grand) whose coins the win pop-up pays.
                if (type == EM_NewPlayType.RhinoThunder)
                {
                    V_NowMission.RhinoThunderData = play;
                    continue;
                }
                // The win-lock respin (EmeraldFairyPlay_pre): "lv_cells_jackpot_coins", the reels lit, the locked cells
                // "cell-sprite" joined by ',' (its respins go on while there are any) and the jackpot the series pays (-1
                // none, 0 minor, 1 major, 2 grand) with its coins.
                if (type == EM_NewPlayType.WinLockRespin)
                {
                    string[] winLock = play[1].Split('_');
                    V_NowMission.WinRespinLockLv = int.Parse(winLock[0]);
                    V_NowMission.WinRespinLockPos.Clear();
                    if (winLock[1] != string.Empty)
                    {
                        V_NowMission.WinRespinLockPos.AddRange(winLock[1].Split(','));
                    }
                    V_NowMission.HasMedusaRespin = V_NowMission.WinRespinLockPos.Count > 0;
                    V_NowMission.RespinSpinNumNow = V_NowMission.HasMedusaRespin ? 1 : 0;
                    V_NowMission.ComJackpotIndex = winLock[2];
                    V_NowMission.ComJackpotBonus = long.Parse(winLock[3]);
                    continue;
                }
                // The Medusa respin (MedusaRespinGame_pre), in the mission's own shape: "true_cells_icon" while its respins
                // go on, the held cells joined by ',' and the icon they show, "false" when the series is over.
                if (type == EM_NewPlayType.MedusaRespin)
                {
                    string[] medusa = play[1].Split('_');
                    V_NowMission.HasMedusaRespin = medusa[0] == "true";
                    V_NowMission.RespinSpinNumNow = V_NowMission.HasMedusaRespin ? 1 : 0;
                    V_NowMission.MedusaRespinLockPos = medusa.Length > 1 ? medusa[1].Split(',') : null;
                    V_NowMission.MedusaRespinLockIcon = medusa.Length > 1 ? uint.Parse(medusa[2]) : 0;
                    continue;
                }
                // The new respin (ReSpinNew_pre), the mission's "values_now_all_info" with "_bonus": the respins left (they
                // go on while there are any) of all, the held cells "cell-type-value" joined by ',' (none when empty),
                // whose labels the reels show, and the coins the series pays with its last respin.
                if (type == EM_NewPlayType.ReSpinNew)
                {
                    string[] reSpin = play[1].Split('_');
                    V_NowMission.RespinSpinNumNow = int.Parse(reSpin[1]);
                    V_NowMission.RespinSpinNumAll = int.Parse(reSpin[2]);
                    V_NowMission.m_IfNewRespin = V_NowMission.RespinSpinNumNow > 0;
                    V_NowMission.RespinNewInfo = reSpin[3] != string.Empty ? reSpin[3].Split(',') : null;
                    V_NowMission.RespinBonus = long.Parse(reSpin[4]);
                    continue;
                }
                // The wheel of the jackpot panel (CuddlyPlay_pre), "values_bases_level_wheels_mult_jackpot_coins": a
                // level other than the mission's turns that wheel; jackpot -1 none, 0 minor .. 2 grand.
                if (type == EM_NewPlayType.CuddlyPlay)
                {
                    V_NowMission.CuddlyPlayAllDate = play[1].Split('_');
                    continue;
                }
                // The buffalo's change in a free spin (RangingBuffaloPlay_pre): "icon,icon", the icons whose cells it
                // changed into its own.
                if (type == EM_NewPlayType.RagingBuffalo)
                {
                    V_NowMission.RagingBuffaloDataFreeSpin = play[1].Split('_');
                    continue;
                }
                // Fred's walkers (FredsMis_pre), the lobby entry's "values_bases_walkers_green" with "_jackpot_coins":
                // the walkers "from-count" (none when empty), the round's green cells and a jackpot (-1 none, 0 minor
                // .. 2 grand) with its coins, which the last walker to finish shows.
                if (type == EM_NewPlayType.FredsMis)
                {
                    string[] fredsMis = play[1].Split('_');
                    V_NowMission.FredsMisWalkerInfo = fredsMis[2] != string.Empty ? fredsMis[2].Split(',') : null;
                    V_NowMission.FredsMisWalkerGreen = fredsMis[3].Split(',');
                    V_NowMission.FredsMisJackpotIndex = fredsMis[4];
                    V_NowMission.FredsMisJackpotBonus = long.Parse(fredsMis[5]);
                    continue;
                }
                // The saved respin bets (SoaringEaglePlayer_pre's count): "bet,bet", none when empty.
                if (type == EM_NewPlayType.SaveRespinBar)
                {
                    V_NowMission.SaveRespinBet.Clear();
                    if (play[1] != string.Empty)
                    {
                        V_NowMission.SaveRespinBet.AddRange(play[1].Split(','));
                    }
                    continue;
                }
                // The collect bar (SpriteBar_pre, CollectTitle 9): "count_pos,pos", the mission's count after this
                // spin and the cells whose pickups fly to the bar, none when empty.
                if (type == EM_NewPlayType.CollectSprite)
                {
                    string[] sprite = play[1].Split('_');
                    V_NowMission.CollectSprite9 = sprite[0];
                    m_collectNum = int.Parse(sprite[0]);
                    m_collectPosIndexStr.Clear();
                    if (sprite[1] != string.Empty)
                    {
                        m_collectPosIndexStr.AddRange(sprite[1].Split(','));
                    }
                    m_hasCollectSprite = m_collectPosIndexStr.Count > 0;
                    continue;
                }
                // The two-wild collect bar (CollectWildTwoBar_pre) after this spin, in the mission's own shape
                // "pos,.._bet,..": each reel's collected wild ("0" none); a new one is a pickup (HasCollectWild).
                // The bets are the lobby's: in play the game screen keeps CollectWildBet itself.
                if (type == EM_NewPlayType.CollectWildTwo)
                {
                    string[] pos = play[1].Split('_')[0].Split(',');
                    for (int j = 0; j < pos.Length; j++)
                    {
                        HasCollectWild |= pos[j] != "0" && (V_NowMission.CollectWildPos == null || V_NowMission.CollectWildPos[j] == "0");
                    }
                    V_NowMission.CollectWildPos = pos;
                    continue;
                }
                // The locked wild reels (both bars) after this spin, in the mission's own shape "left,.._bet,..": the
                // spins each reel's locked wild has left, "2" as it locks (a pickup), kept for the bars in
                // CollectRemaining and, for a return to their bet, in CollectRemainingOld.
                if (type == EM_NewPlayType.CollectWildSame)
                {
                    string left = play[1].Split('_')[0];
                    V_NowMission.CollectWildSurplusNum = left.Split(',');
                    CollectRemaining = left.Split(',');
                    CollectRemainingOld = left.Split(',');
                    HasCollectWild |= System.Array.IndexOf(CollectRemaining, "2") >= 0;
                    continue;
                }
                // The diamond bar (DiamondBar_pre) after this spin, in the mission's shape "now_full_bonus", and the
                // coins a bar that filled pays: a spin that moved it sends DiamondPoint, a paid one opens DiamondBonus.
                if (type == EM_NewPlayType.WalletBar)
                {
                    string[] bar = play[1].Split('_');
                    m_IfGetDiamond = int.Parse(bar[0]) != V_NowMission.IconNowNum;
                    V_NowMission.IconNowNum = int.Parse(bar[0]);
                    V_NowMission.IconFullNum = int.Parse(bar[1]);
                    V_NowMission.IconBonus = float.Parse(bar[2]);
                    m_IconColl = long.Parse(bar[3]);
                    m_IfGetDiamondBonus = m_IconColl > 0;
                    continue;
                }
                // A jackpot of the top bar (WildRosePlayer_pre 17, VampireMoneyPlayer_pre 16): the coins it pays.
                if (type == EM_NewPlayType.WildRosePlayer || type == EM_NewPlayType.VampireMoneyJackPot)
                {
                    V_NowMission.OnceRewardNum = long.Parse(play[1]);
                    continue;
                }
                // The once-jackpot bar (OnceJackPotBar_pre), "count_pos,pos_coins": its row's count after this spin, the
                // cells whose pickups fly to it (a collect, m_hasOnceJackPotCollect) and the jackpot it wins, which the
                // win pop-up pays on close.
                if (type == EM_NewPlayType.OnceJackPot)
                {
                    string[] once = play[1].Split('_');
                    V_NowMission.OnceCollectNum = int.Parse(once[0]);
                    V_NowMission.OnceCollectPos = once[1] != string.Empty ? once[1].Split(',') : new string[0];
                    V_NowMission.OnceRewardNum = long.Parse(once[2]);
                    m_hasOnceJackPotCollect = V_NowMission.OnceCollectPos.Length > 0;
                    continue;
                }
                // The collect-icon jackpot bar (CollectIconJackPotBar_pre), the lobby entry's "cells_counts" with
                // "_tier_now": the tier this spin moved (-1 none, HasCollectIconJackPot) and its progress.
                if (type == EM_NewPlayType.CollectIconJackPot)
                {
                    string[] collect = play[1].Split('_');
                    V_NowMission.CollectIconJackPot = collect[0].Split('|');
                    V_NowMission.CollectIconBonus = collect[1].Split(',');
                    V_NowMission.CollectIconBonusPos = int.Parse(collect[2]);
                    V_NowMission.CollectIconBonusNow = collect[3];
                    HasCollectIconJackPot = V_NowMission.CollectIconBonusPos >= 0;
                    continue;
                }
                // The multiplier flight (BigIconFly2_pre) or the gem game, the mission's DiamondMiniGameAll
                // "type_rows_labels_coins": "1" the flight, with the labels "reel-cell-mult" joined by ',' that each reel
                // raises as it stops and the coins the win panel pays; "0" the gem game (BigIconFly2MiniGame_pre, opened
                // as the free spins start), with its five rows "row-v,v,v-picked" joined by '|'.
                if (type == EM_NewPlayType.DiamondMiniGame)
                {
                    V_NowMission.DiamondMiniGameAll = play[1].Split('_');
                    continue;
                }
                // The surf-cash wheel (SurfCashTurntable, opened as the spin ends), "1_cells_tier_slots_stops_coins": its
                // icons' cells (a pointer each), the jackpot tier, the ten slots (-1 a jackpot), the slot it stops on first
                // among the slots that pay, and the coins it pays; it stays until the wheel pays.
                if (type == EM_NewPlayType.SurfCashTurntable)
                {
                    V_NowMission.SurfCashTurntableAll = play[1].Split('_');
                    continue;
                }
                // The bonus game of the four jackpots (GloriousPlayMiniGame_pre), the lobby entry's "adds_bases" with
                // "_collect_ladders_tiers_picks_offered_coins_jackpot_win": the collect bar's count (GloriousPlay_pre) and
                // the game SlotsWinLineMgr opens as the win's display ends.
                if (type == EM_NewPlayType.GloriousPlay)
                {
                    V_NowMission.GloriousPlayMiniGameAll = play[1].Split('_');
                    V_NowMission.GloriousPlayCollectNum = float.Parse(V_NowMission.GloriousPlayMiniGameAll[2]);
                    continue;
                }
                // The unicorn game (UnicornMagicTurntable_pre, then its pop-ups), "prize_groups_0_mult_mults": the
                // wheel's prize and the multiplier game's data; it stays until the game is played.
                if (type == EM_NewPlayType.UnicornMagicTurntable)
                {
                    V_NowMission.UnicornMagicMiniGame = play[1].Split('_');
                    continue;
                }
                // The miners' wheel (MinersGoldTurntable_pre), the lobby entry's "jackpots_bases_broken_count_stage" with
                // "_segments_stops_coins" once the cart is full: the covers this spin broke (MinersGoldBrokening), the cart's
                // count and its stage, the wheel's segments "type-value", those it stops on in turn and the coins it pays;
                // a wheel holds the spin button (StartRewardTopCollectNum) until it is played.
                if (type == EM_NewPlayType.MinersGoldTurntable)
                {
                    string[] miners = play[1].Split('_');
                    V_NowMission.MinersBrokenPos = miners[2].Split(',');
                    V_NowMission.MinersBrokenNum = miners[3];
                    V_NowMission.MinersTurntableNum = miners[4];
                    MinersGoldBrokening = miners[2] != string.Empty;
                    V_NowMission.MinersTurntableArr = miners.Length > 5 ? miners[5].Split(',') : null;
                    if (V_NowMission.MinersTurntableArr != null)
                    {
                        V_NowMission.MinersTurntablePos = new List<string>(miners[6].Split(','));
                        V_NowMission.MinersTurntableAllWin = miners[7];
                        StartRewardTopCollectNum = 1;
                    }
                    continue;
                }
                if (type != EM_NewPlayType.Respin)
                {
                    continue;
                }
                string[] respin = play[1].Split('_');
                m_RespinNum = int.Parse(respin[0]);
                m_RespinAll = int.Parse(respin[1]);
                m_RespinAnim.Clear();
                foreach (string held in respin[2].Split('|'))
                {
                    string[] cells = held.Split('-');
                    m_RespinAnim[int.Parse(cells[0])] = new List<string>(cells[1].Split(',')).ConvertAll(int.Parse);
                }
                m_IfRespin = true;
            }
            // Cells turned wild with this spin (the ChangeWild section's effect): "changewild" is "pos,pos,...", with the
            // effect's data: "tnt" the TNT cells "pos_icon,..." (MinersTNTPos), "wolfwild" the wolves "symbol-time,..."
            // (WolfWild) and "buffalo" the cells and icons "pos,.._icon,.." (RagingBuffaloData).
            m_ChangeWildIndex.Clear();
            m_IsNeedChangeWild = resultNode.Attributes["changewild"] != null;
            if (m_IsNeedChangeWild)
            {
                m_ChangeWildIndex.AddRange(new List<string>(resultNode.Attributes["changewild"].Value.Split(',')).ConvertAll(int.Parse));
            }
            V_NowMission.MinersTNTPos = resultNode.Attributes["tnt"] != null ? resultNode.Attributes["tnt"].Value.Split(',') : new string[0];
            V_NowMission.WolfWild.Clear();
            if (resultNode.Attributes["wolfwild"] != null)
            {
                V_NowMission.WolfWild.AddRange(resultNode.Attributes["wolfwild"].Value.Split(','));
            }
            if (resultNode.Attributes["buffalo"] != null)
            {
                V_NowMission.RagingBuffaloData = resultNode.Attributes["buffalo"].Value.Split('_');
            }
            // A hot symbol starts with this spin: "hot" is "icon,per,seconds", its icon, what it pays per coin of
            // the bet and how long it lasts.
            if (resultNode.Attributes["hot"] != null)
            {
                string[] hot = resultNode.Attributes["hot"].Value.Split(',');
                m_HotSymbolIcon = int.Parse(hot[0]);
                m_HotSymbolBonusPer = float.Parse(hot[1]);
                m_HotSymbolTime = int.Parse(hot[2]);
                m_IfHotSymbol = m_IfHotSymbolOnce = true;
            }
            // A wild prop with this spin: "usewild" is the cells it turns wild, "pos,pos,...".
            if (resultNode.Attributes["usewild"] != null)
            {
                m_UseWildResult.Clear();
                m_UseWildResult.AddRange(new List<string>(resultNode.Attributes["usewild"].Value.Split(',')).ConvertAll(int.Parse));
                m_IfWildProp = true;
            }
            // The jackpot bar's counts after this spin (JackPotBar_pre), in the lobby entry's shape "count_target,...".
            if (resultNode.Attributes["i_j"] != null)
            {
                V_NowMission.JackPot = resultNode.Attributes["i_j"].Value;
            }
            // The jackpot bar pays with this spin: "jackpot" is its coins, part of the spin's win, which JackPotMain_pre shows.
            if (resultNode.Attributes["jackpot"] != null)
            {
                m_JackPotValue = true;
            }
            // A pool jackpot with this spin: "alljackpot" is "tier_coins_gems_values", the tier won (1 the lowest), its
            // coins (in plg), the gems of its pick (tiers, in the order the picks reveal them) and the pool's values it
            // was won from, lowest first, so SlotsWinLineMgr's CheckSpecEvent opens AllJackPotReward_pre.
            if (resultNode.Attributes["alljackpot"] != null)
            {
                string[] allJackPot = resultNode.Attributes["alljackpot"].Value.Split('_');
                V_NowMission.AllJackPotType = int.Parse(allJackPot[0]);
                V_NowMission.AllJackPotBonus = long.Parse(allJackPot[1]);
                V_NowMission.AllJackPotDia = new List<string>(allJackPot[2].Split(',')).ConvertAll(int.Parse);
                m_JackPotOld = new List<string>(allJackPot[3].Split(',')).ConvertAll(float.Parse);
            }
            // A position bonus with this spin: "posbonus" is "coins_pos,pos,...", what each bonus cell pays (part of the spin's
            // win) and the cells, which show 18.
            m_PositionBonusPos.Clear();
            if (resultNode.Attributes["posbonus"] != null)
            {
                string[] positionBonus = resultNode.Attributes["posbonus"].Value.Split('_');
                m_PositionBonusBonusOne = float.Parse(positionBonus[0]);
                m_PositionBonusPos.AddRange(new List<string>(positionBonus[1].Split(',')).ConvertAll(int.Parse));
                m_IfPositionBonusOnce = true;
            }
            // A combined block with this spin: "block" is "type_cell", its EM_IconBlockType and its top left cell.
            m_IconBlock = EM_IconBlockType.None;
            if (resultNode.Attributes["block"] != null)
            {
                string[] block = resultNode.Attributes["block"].Value.Split('_');
                m_IconBlock = (EM_IconBlockType)int.Parse(block[0]);
                m_BlockStartIconIndex = int.Parse(block[1]);
            }
            // A big animation with this spin: "bigadmin" is "type_cell", its EM_BigAdminType and the top left cell it lies
            // from; it plays as the spin ends (V_BigIconVideo 1).
            m_BigIconAdminType = EM_BigAdminType.None;
            m_BigIconVideo = 0;
            if (resultNode.Attributes["bigadmin"] != null)
            {
                string[] bigIcon = resultNode.Attributes["bigadmin"].Value.Split('_');
                m_BigIconAdminType = (EM_BigAdminType)int.Parse(bigIcon[0]);
                m_BigIconAdminIndex = int.Parse(bigIcon[1]);
                m_BigIconVideo = 1;
            }
            // The phoenix (Alight_pre) with this spin: "alight" is the cells it ignites, "pos,pos,...", each left a wild.
            if (resultNode.Attributes["alight"] != null)
            {
                AlightIconPos.Clear();
                foreach (string pos in resultNode.Attributes["alight"].Value.Split(','))
                {
                    AlightIconPos[pos] = string.Empty;
                }
            }
            // The two wild birds (TwoBirdWild_pre) with this spin: "flyrank" is the reels they turn wild, "reel,reel".
            if (resultNode.Attributes["flyrank"] != null)
            {
                m_FlyRankNum.Clear();
                m_FlyRankNum.AddRange(new List<string>(resultNode.Attributes["flyrank"].Value.Split(',')).ConvertAll(int.Parse));
            }
            // Jump wilds with this spin: "jumpwild" is each jumper's start cell and its stops, "start-pos_change,..."
            // joined by '|' (JumpEffArr_pre's path: change 0 leaves nothing, 1 a wild, 2 a moving wild).
            JumpWildIconPos.Clear();
            if (resultNode.Attributes["jumpwild"] != null)
            {
                foreach (string jump in resultNode.Attributes["jumpwild"].Value.Split('|'))
                {
                    JumpWildIconPos[int.Parse(jump.Split('-')[0])] = jump.Split('-')[1];
                }
            }
            // A compass wild with this spin: "compass" is "cell_direction_pos,pos,...", the cell it stops on, the way its
            // needle turns and the cells that way it turns wild.
            if (resultNode.Attributes["compass"] != null)
            {
                string[] compass = resultNode.Attributes["compass"].Value.Split('_');
                m_CompassWildStartPos = int.Parse(compass[0]);
                m_CompassWildDir = int.Parse(compass[1]);
                m_CompassWildEndPos.Clear();
                m_CompassWildEndPos.AddRange(new List<string>(compass[2].Split(',')).ConvertAll(int.Parse));
                m_IfCompassWild = true;
            }
            // Clones with this spin: "clone" is each cloned reel and the icon its clone writes, "reel-icon,reel-icon"
            // (Slots_5_4Pre's V_ChangeIcon).
            m_ChangeIcon.Clear();
            if (resultNode.Attributes["clone"] != null)
            {
                foreach (string clone in resultNode.Attributes["clone"].Value.Split(','))
                {
                    m_ChangeIcon[int.Parse(clone.Split('-')[0])] = int.Parse(clone.Split('-')[1]);
                }
            }
            // Big-rank wilds with this spin: "bigrank" is the cells of the reels they cover, V_IconInRowCount a reel.
            if (resultNode.Attributes["bigrank"] != null)
            {
                m_BigRankWildIndex.Clear();
                m_BigRankWildIndex.AddRange(new List<string>(resultNode.Attributes["bigrank"].Value.Split(',')).ConvertAll(int.Parse));
                m_IsNeedBigRankWild = true;
            }
            // Big icons flying onto the reels (BigIconFly_pre, BigIconFly2_pre): "bigicon" is each icon's size and the cells
            // it covers, "size-pos,pos,...", joined by '|' (it lands on the first), and "bigiconok" "false" when they fly past.
            if (resultNode.Attributes["bigicon"] != null)
            {
                BigIconFlyPos.Add(resultNode.Attributes["bigicon"].Value);
                BigIconFlySuccess = resultNode.Attributes["bigiconok"] != null ? resultNode.Attributes["bigiconok"].Value : string.Empty;
            }
            // Stand wilds with this spin: "standwild" is their cells, "pos,pos,...".
            if (resultNode.Attributes["standwild"] != null)
            {
                m_StandWildPos = resultNode.Attributes["standwild"].Value;
            }
            // Icon wilds with this spin: "iconwild" is the cells IconWildMain_pre turns wild, "pos,pos,...".
            if (resultNode.Attributes["iconwild"] != null)
            {
                m_ChangeWildIndex.AddRange(new List<string>(resultNode.Attributes["iconwild"].Value.Split(',')).ConvertAll(int.Parse));
                m_IsNeedChangeWild2 = true;
            }
            // The middle big icon (MiddleBigIconMain_pre) with this spin: "middlebig" is "1" when its effect plays after the
            // reels stop, "0" when it only lands.
            if (resultNode.Attributes["middlebig"] != null)
            {
                m_IfMiddleBigIcon = true;
                m_IfMiddleBigIconEvent = resultNode.Attributes["middlebig"].Value == "1";
            }
            // N-to-N wilds with this spin: "ntonwild" turns every reel showing the wild wild (NtoNWildMain_pre).
            if (resultNode.Attributes["ntonwild"] != null)
            {
                m_IfNtoNWild = true;
            }
            // A reveal with this spin: "reveal" opens every cell showing the machine's mystery icon (RevealMain_pre).
            if (resultNode.Attributes["reveal"] != null)
            {
                m_IfReveal = true;
            }
            // Poseidon's tiles (PoseidonMiniGame_pre), "levels_prizes_picks_order_picks_mult_coins": the levels
            // "threshold-mult-picks" joined by ',', the tiles' prizes, the picks it starts with, the prizes' indexes in the
            // order the tiles open, and the picks, multiplier and coins it ends with; it stays until the game is played.
            if (resultNode.Attributes["poseidon"] != null)
            {
                V_NowMission.AllPoseidonMiniGame = resultNode.Attributes["poseidon"].Value.Split('_');
            }
            // The Medusa pick (MedusaRespinGameBonus_pre, opened as the win's display ends): "medusa" is "all_bonus_clicks"
            // for the mission's MedusaGameAllBouns, MedusaGameBouns and MedusaGameClick (no lobby entry carries them): the
            // prizes of symbols 1 to 4, the prize won and the symbols the tiles reveal in pick order.
            if (resultNode.Attributes["medusa"] != null)
            {
                string[] medusaGame = resultNode.Attributes["medusa"].Value.Split('_');
                V_NowMission.MedusaGameAllBouns = medusaGame[0].Split(',');
                V_NowMission.MedusaGameBouns = medusaGame[1];
                V_NowMission.MedusaGameClick = medusaGame[2].Split(',');
            }
            // Two scatters: "pick" is what the three boxes of the scatter pick hold, the picked
            // box's icon first and then the others' in the order they open.
            ScatterSelectIcon.Clear();
            if (resultNode.Attributes["pick"] != null)
            {
                ScatterSelectIcon.AddRange(resultNode.Attributes["pick"].Value.Split(','));
            }
            // Scatters carrying extra free spins (Slots_RowPre's ScattarExtra_pre, SlotsSet ScattarExtra): "scattarextra" is
            // "pos-num,pos-num", each scatter's cell and the free spins it adds to the round.
            m_ScattarExtraPos.Clear();
            m_ScattarExtraNum.Clear();
            if (resultNode.Attributes["scattarextra"] != null)
            {
                foreach (string extra in resultNode.Attributes["scattarextra"].Value.Split(','))
                {
                    m_ScattarExtraPos.Add(extra.Split('-')[0]);
                    m_ScattarExtraNum[extra.Split('-')[0]] = extra.Split('-')[1];
                }
            }

            // A prop the spin granted, "id_count" (AddProp_pre shows and stores it as the spin ends).
            m_IfStartAddProp = resultNode.Attributes["addprop"] != null;
            if (m_IfStartAddProp)
            {
                string[] addProp = resultNode.Attributes["addprop"].Value.Split('_');
                m_AddPropType = int.Parse(addProp[0]);
                m_AddPropValue = int.Parse(addProp[1]);
            }
            // A coin gift offered to a player short of coins, "value,now,all" (SendCoins_pre, which collects it with sendCoin).
            if (resultNode.Attributes["sendcoin"] != null)
            {
                m_ControlMgr.m_WebHelper.V_SendCoinStr = resultNode.Attributes["sendcoin"].Value;
                m_SendCoinWithoutBuy = true;
            }
            // The badges: one earned with the spin (root/medalBonus, BadgeGet_pre pays it) and their progress (root/medals).
            m_ControlMgr.m_DBMgr.m_LvDB.BadgeBonus_CallBack(xml);
            m_ControlMgr.m_DBMgr.m_LvDB.GetBadge_CallBack(xml);
            // A paid spin's time bar comes with it (root/timeBar, as with timeBar); TimeBar_pre takes it as the spin ends.
            XmlNode timeBar = m_xmlDoc.SelectSingleNode("root/timeBar");
            if (timeBar != null)
            {
                ReadTimeBar(timeBar);
            }
            // The spin mission's progress comes with the spin (root/target, as with spinr).
            m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission(xml);
            // So do the daily tasks (root/dailyTasks, as with taskList): a task it finished pops up as the spin ends.
            m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
            // The wheels offered with the spin (root/multiplier, root/lucky), which SlotsWinLineMgr opens as it ends.
            m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable(xml);
            m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2(xml);
            m_ControlMgr.m_PhoneHelper.StopSpinLate();
        }
        catch
        {
            Debug.LogError("服务器返回信息出错了");
            UockSpin = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
    }

    #endregion

    #region SlotsSet settings

    private Dictionary<int, LongIcon> m_CanShowLongIcon = new Dictionary<int, LongIcon>();

    public Dictionary<int, LongIcon> V_LongIconConfig
    {
        get { return m_CanShowLongIcon; }
    }

    private string m_LongIconAniName = string.Empty;

    public string V_LongIconAniName
    {
        get { return m_LongIconAniName; }
        set { m_LongIconAniName = value; }
    }

    private string m_LongIconFreeSpinAniName = string.Empty;

    public string V_LongIconFreeSpinAniName
    {
        get { return m_LongIconFreeSpinAniName; }
        set { m_LongIconFreeSpinAniName = value; }
    }

    private string m_LoneIconIcon = string.Empty;

    public string V_LoneIconIcon
    {
        get { return m_LoneIconIcon; }
        set { m_LoneIconIcon = value; }
    }

    private string m_LockWildSound = string.Empty;

    public string V_LockWildSound
    {
        get { return m_LockWildSound; }
    }

    private string m_LockWildSoundType = string.Empty;

    public string V_LockWildSoundType
    {
        get { return m_LockWildSoundType; }
        set { m_LockWildSoundType = value; }
    }

    private int m_FreeSpinBigWild = 0;

    public int V_FreeSpinBigWild
    {
        get { return m_FreeSpinBigWild; }
    }

    private string m_BgTitle = string.Empty;

    public string V_BgTitle
    {
        get { return m_BgTitle; }
    }

    private string m_BgTitleList = string.Empty;

    private string m_FreeSpinWildSound = string.Empty;

    public string V_FreespinWildSound
    {
        get { return m_FreeSpinWildSound; }
    }

    private string m_HighIcon = string.Empty;

    public string V_HighIcon
    {
        get { return m_HighIcon; }
    }

    private string m_HighIcon6 = string.Empty;

    public string V_HighIcon6
    {
        get { return m_HighIcon6; }
    }

    private List<string> m_HighIconX = new List<string>();

    public List<string> V_HighIconX
    {
        get { return m_HighIconX; }
    }

    private string m_BigAnim = string.Empty;

    public string V_BigAnim
    {
        get { return m_BigAnim; }
    }

    private string m_LongAnimNew = string.Empty;

    public string V_LongAnimNew
    {
        get { return m_LongAnimNew; }
    }

    private string m_LongAnimNew256 = string.Empty;

    public string V_LongAnimNew256
    {
        get { return m_LongAnimNew256; }
    }

    private string m_addIconBgDown = string.Empty;

    public string V_addIconBgDown
    {
        get { return m_addIconBgDown; }
    }

    private string m_BGAndSpinMusic = string.Empty;

    public string V_BGAndSpinMusic
    {
        get { return m_BGAndSpinMusic; }
    }

    private List<string> m_MultiWild = new List<string>();

    public List<string> V_MultiWild
    {
        get { return m_MultiWild; }
    }

    private bool m_WildFreeSpin = false;

    public bool V_WildFreeSpin
    {
        get { return m_WildFreeSpin; }
    }

    private string m_MutilHigh = string.Empty;

    public string V_MutilHigh
    {
        get { return m_MutilHigh; }
    }

    private string m_NoBonus = string.Empty;

    public string V_NoBonus
    {
        get { return m_NoBonus; }
    }

    private string m_NewWildAnim = string.Empty;

    public string V_NewWildAnim
    {
        get { return m_NewWildAnim; }
    }

    private int m_BeforeBigWinEff = -1;

    public int V_BeforeBigWinEff
    {
        get { return m_BeforeBigWinEff; }
    }

    private string m_DiamondBarName = string.Empty;

    public string V_DiamondBarName
    {
        get { return m_DiamondBarName; }
    }

    private string m_DiamondPointName = string.Empty;
    private string m_DiamondBonusName = string.Empty;

    private string m_TurntableType = string.Empty;

    public string V_TurntableType
    {
        get { return m_TurntableType; }
    }

    private string m_WildScattar = string.Empty;

    private string m_Respin = string.Empty;

    public string V_Respin
    {
        get { return m_Respin; }
    }

    private string m_RespinLab = string.Empty;

    public string V_RespinLab
    {
        get { return m_RespinLab; }
    }

    private string m_New256 = string.Empty;

    public string V_New256
    {
        get { return m_New256; }
    }

    private string m_Reveal = string.Empty;

    public string V_Reveal
    {
        get { return m_Reveal; }
    }

    public string HasCollectThreePlay = "0";

    private string m_CompassWild = string.Empty;

    public string V_CompassWild
    {
        get { return m_CompassWild; }
    }

    private string m_CompassWildNorth = string.Empty;

    private int m_FreeSpinSelectType = 0;

    public int V_FreeSpinSelectType
    {
        get { return m_FreeSpinSelectType; }
    }

    private int m_FreeSpinSelectEffType = 0;

    public int V_FreeSpinSelectEffType
    {
        get { return m_FreeSpinSelectEffType; }
    }

    private string m_pandaSpcType = string.Empty;

    public string V_PandaSpcType
    {
        get { return m_pandaSpcType; }
    }

    private string m_FreeSpinChangeWild = string.Empty;

    private string m_NtoNWild = string.Empty;

    public string V_NtoNWild
    {
        get { return m_NtoNWild; }
    }

    private string m_LineMultipe = string.Empty;

    public string V_LineMultipe
    {
        get { return m_LineMultipe; }
    }

    private string m_MiddleBigIcon = string.Empty;

    public string V_MiddleBigIcon
    {
        get { return m_MiddleBigIcon; }
    }

    private List<string> m_MiddleBigIconAnimList = new List<string>();

    private string m_WildAnim = string.Empty;

    public string V_WildAnim
    {
        get { return m_WildAnim; }
    }

    private string m_JackPotBarName = string.Empty;

    public string V_JackPotBarName
    {
        get { return m_JackPotBarName; }
    }

    private string m_BigIconFlyName = string.Empty;

    public string V_BigIconFly
    {
        get { return m_BigIconFlyName; }
    }

    private string m_BigIconFlyEffNum = "0";

    public string V_BigIconFlyEffNum
    {
        get { return m_BigIconFlyEffNum; }
    }

    private string m_AlightName = string.Empty;

    public string V_AlightName
    {
        get { return m_AlightName; }
    }

    private string m_AlightEffNum = "0";

    private string m_JumpWild = string.Empty;

    public string V_JumpWild
    {
        get { return m_JumpWild; }
    }

    private int m_JumpWildEffNum = 0;

    public int V_JumpWildNum
    {
        get { return m_JumpWildEffNum; }
    }

    private int m_JumpWildFreeSpinMult = 0;

    public int V_JumpWildFreeSpinMult
    {
        get { return m_JumpWildFreeSpinMult; }
        set { m_JumpWildFreeSpinMult = value; }
    }

    private int m_FlyWildRankNum = 0;

    public int V_FlyWildRankNum
    {
        get { return m_FlyWildRankNum; }
    }

    public string OnlySpinPlaySound = "false";
    public int FullScreenHeight = 1280;

    private List<string> m_ALLTopCollectName = new List<string>();

    public List<string> V_ALLTopCollectName
    {
        get { return m_ALLTopCollectName; }
    }

    public int JackPotEffNum = 0;

    private short[] m_MiniPosArr = null;

    public short[] V_MiniPosArr
    {
        get { return m_MiniPosArr; }
        set { m_MiniPosArr = value; }
    }

    private short[] m_MajorPosArr = null;

    public short[] V_MajorPosArr
    {
        get { return m_MajorPosArr; }
        set { m_MajorPosArr = value; }
    }

    private short[] m_GrandPosArr = null;

    public short[] V_GrandPosArr
    {
        get { return m_GrandPosArr; }
        set { m_GrandPosArr = value; }
    }

    public int CollectEff = 0;
    public int ChWildEff = 0;

    private string m_AllJackPotNmae = string.Empty;

    public string V_ALLjackPotName
    {
        get { return m_AllJackPotNmae; }
    }

    private string m_AllJackPotBonusType = string.Empty;

    public string V_AllJackPotBonusType
    {
        get { return m_AllJackPotBonusType; }
    }

    private string m_OneJackPotName = string.Empty;

    public string V_OneJackPotName
    {
        get { return m_OneJackPotName; }
    }

    private int m_OneJackPotType = 0;

    public int V_OneJackPotType
    {
        get { return m_OneJackPotType; }
    }

    private bool m_OneJackPotAnim = false;

    public bool V_OneJackPotAnim
    {
        get { return m_OneJackPotAnim; }
    }

    private List<int> m_DoubleJackPotIconList = new List<int>();

    public List<int> V_DoubleJackPotIconList
    {
        get { return m_DoubleJackPotIconList; }
    }

    private string m_TimeBarPlay = string.Empty;

    public string V_TimeBarPlay
    {
        get { return m_TimeBarPlay; }
    }

    private string m_DragonsBarName = string.Empty;

    public string V_DragonsBarName
    {
        get { return m_DragonsBarName; }
    }

    private string m_DragonsAnimName = string.Empty;

    public string V_DragonsAnimName
    {
        get { return m_DragonsAnimName; }
    }

    private string m_FreeSpinTurn = string.Empty;

    public string V_FreeSpinTurn
    {
        get { return m_FreeSpinTurn; }
    }

    private string m_HotSymbol = string.Empty;

    public string V_HotSymbol
    {
        get { return m_HotSymbol; }
    }

    private string m_PositionBonus = string.Empty;

    public string V_PositionBonus
    {
        get { return m_PositionBonus; }
    }

    // Reels that do not speed up for bonus and scatter icons.
    private List<string> NoSpeedUp = new List<string>();

    public int RowSpeed = 0;
    public int RowFreeSpeed = 0;
    public int RowSlowSpeed = 0;
    public int RowUpSpeed = 0;
    public float RowStopDelayTime = 0;

    private ChangeWild m_ChangeWildInfo = new ChangeWild() { CollectEffNum = string.Empty, FristCollectEffNum = string.Empty, active = string.Empty, shoot = string.Empty, shootOffset = string.Empty, Play = string.Empty, shootBoom = string.Empty, shootThree = string.Empty, WonderlandSpc = string.Empty, FreeSpinWild = string.Empty };

    public ChangeWild V_ChangeWildConfig
    {
        get { return m_ChangeWildInfo; }
    }

    private ChangeWild m_ChangeWildInfo2 = new ChangeWild();

    private string m_BigRankWild = string.Empty;

    public string V_BigRankWild
    {
        get { return m_BigRankWild; }
        set { m_BigRankWild = value; }
    }

    private string m_SpecShowImg = string.Empty;

    public string V_SpecShowImg
    {
        get { return m_SpecShowImg; }
        set { m_SpecShowImg = value; }
    }

    private float m_SpecShowTransparent = 1.0f;

    public float V_SpecShowTransparent
    {
        get { return m_SpecShowTransparent; }
        set { m_SpecShowTransparent = value; }
    }

    private string m_FreeSpinStartBg = string.Empty;

    public string V_FreeSpinStartBg
    {
        get { return m_FreeSpinStartBg; }
        set { m_FreeSpinStartBg = value; }
    }

    private string m_FreeSpinStartPosNum = string.Empty;

    public string V_FreeSpinStartPosNum
    {
        get { return m_FreeSpinStartPosNum; }
        set { m_FreeSpinStartPosNum = value; }
    }

    private string m_FreeSpinStartPosButton = string.Empty;

    public string V_FreeSpinStartPosButton
    {
        get { return m_FreeSpinStartPosButton; }
        set { m_FreeSpinStartPosButton = value; }
    }

    private string m_FreeSpinStartPosLab = string.Empty;

    public string V_FreeSpinStartPosLab
    {
        get { return m_FreeSpinStartPosLab; }
        set { m_FreeSpinStartPosLab = value; }
    }

    private string m_FreeSpinEndBg = string.Empty;

    public string V_FreeSpinEndBg
    {
        get { return m_FreeSpinEndBg; }
        set { m_FreeSpinEndBg = value; }
    }

    private string m_FreeSpinEndPosNum = string.Empty;

    public string V_FreeSpinEndPosNum
    {
        get { return m_FreeSpinEndPosNum; }
        set { m_FreeSpinEndPosNum = value; }
    }

    private string m_FreeSpinEndPosCoin = string.Empty;

    public string V_FreeSpinEndPosCoin
    {
        get { return m_FreeSpinEndPosCoin; }
        set { m_FreeSpinEndPosCoin = value; }
    }

    private string m_FreeSpinEndPosButton = string.Empty;

    public string V_FreeSpinEndPosButton
    {
        get { return m_FreeSpinEndPosButton; }
        set { m_FreeSpinEndPosButton = value; }
    }

    private string m_FreeSpinRetrigger = string.Empty;

    public string V_FreeSpinRetrigger
    {
        get { return m_FreeSpinRetrigger; }
        set { m_FreeSpinRetrigger = value; }
    }

    private string m_FreeSpinRetriggerNum = string.Empty;

    public string V_FreeSpinRetriggerNum
    {
        get { return m_FreeSpinRetriggerNum; }
        set { m_FreeSpinRetriggerNum = value; }
    }

    private string m_FreeSpinRetriggerClose = string.Empty;

    public string V_FreeSpinRetriggerClose
    {
        get { return m_FreeSpinRetriggerClose; }
        set { m_FreeSpinRetriggerClose = value; }
    }

    private CombBlock m_CombAnimInfo = new CombBlock();

    public CombBlock V_CombBlockInfo
    {
        get { return m_CombAnimInfo; }
    }

    private List<int> m_BigIconAdminInfoKeys = new List<int>();
    private List<int> m_BigIconAdminIndexKeys = new List<int>();
    private string m_BigIconAdminEffType = string.Empty;

    private string m_CombMovie = string.Empty;

    public string V_CombMovie
    {
        get { return m_CombMovie; }
        set { m_CombMovie = value; }
    }

    private string m_CombMovieRim = string.Empty;

    public string V_CombMovieRim
    {
        get { return m_CombMovieRim; }
        set { m_CombMovieRim = value; }
    }

    private string m_AudioMovie = string.Empty;

    public string V_AudioMovie
    {
        get { return m_AudioMovie; }
        set { m_AudioMovie = value; }
    }

    private string m_SlotsBackMovie = string.Empty;

    public string V_SlotsBackMovie
    {
        get { return m_SlotsBackMovie; }
        set { m_SlotsBackMovie = value; }
    }

    private EM_LockWildType m_LockWildType = EM_LockWildType.None;

    public EM_LockWildType V_LockWildType
    {
        get { return m_LockWildType; }
        set { m_LockWildType = value; }
    }

    private string m_BGSound = string.Empty;

    public string V_BGSound
    {
        get { return m_BGSound; }
        set { m_BGSound = value; }
    }

    private string m_BGFreeSound = string.Empty;

    public string V_BGFreeSound
    {
        get { return m_BGFreeSound; }
        set { m_BGFreeSound = value; }
    }

    private string m_NoWin = string.Empty;

    public string V_NoWin
    {
        get { return m_NoWin; }
        set { m_NoWin = value; }
    }

    private string m_FreeNotLongIcon = string.Empty;

    public string V_FreeNotLongIcon
    {
        get { return m_FreeNotLongIcon; }
        set { m_FreeNotLongIcon = value; }
    }

    private string m_SpinBonus = string.Empty;

    public string V_SpinBonus
    {
        get { return m_SpinBonus; }
        set { m_SpinBonus = value; }
    }

    private string m_SpinBonus2 = string.Empty;

    public string V_SpinBonus2
    {
        get { return m_SpinBonus2; }
        set { m_SpinBonus2 = value; }
    }

    private string m_SpinBonusMain = string.Empty;

    public string V_SpinBonusMain
    {
        get { return m_SpinBonusMain; }
        set { m_SpinBonusMain = value; }
    }

    private string m_SpinBonusAnim = string.Empty;

    public string V_SpinBonusAnim
    {
        get { return m_SpinBonusAnim; }
        set { m_SpinBonusAnim = value; }
    }

    private string m_SpinBonusBtn = string.Empty;

    public string V_SpinBonusBtn
    {
        get { return m_SpinBonusBtn; }
        set { m_SpinBonusBtn = value; }
    }

    private string m_EnterSound = string.Empty;

    public string V_EnterSound
    {
        get { return m_EnterSound; }
        set { m_EnterSound = value; }
    }

    private string m_MiniGameType = string.Empty;

    public string V_MiniGameType
    {
        get { return m_MiniGameType; }
        set { m_MiniGameType = value; }
    }

    private string m_Mulitiply = string.Empty;

    public string V_Mulitiply
    {
        get { return m_Mulitiply; }
        set { m_Mulitiply = value; }
    }

    private string m_Clone = string.Empty;

    public string V_Clone
    {
        get { return m_Clone; }
        set { m_Clone = value; }
    }

    private string m_FreeSpinIconName = string.Empty;

    public string V_FreeSpinIconName
    {
        get { return m_FreeSpinIconName; }
        set { m_FreeSpinIconName = value; }
    }

    private string m_ScattarExtra = string.Empty;

    public string V_ScattarExtra
    {
        get { return m_ScattarExtra; }
        set { m_ScattarExtra = value; }
    }

    private string m_FreeSpinResName = string.Empty;

    public string V_FreeSpinResName
    {
        get { return m_FreeSpinResName; }
        set { m_FreeSpinResName = value; }
    }

    private string m_FreeSpinResNameEff = string.Empty;

    public string V_FreeSpinResNameEff
    {
        get { return m_FreeSpinResNameEff; }
        set { m_FreeSpinResNameEff = value; }
    }

    private string m_FreeSpinResNameEffOnce = string.Empty;

    public string V_FreeSpinResNameEffOnce
    {
        get { return m_FreeSpinResNameEffOnce; }
        set { m_FreeSpinResNameEffOnce = value; }
    }

    private string m_FreeSpinResNameEffAfter = string.Empty;

    public string V_FreeSpinResNameEffAfter
    {
        get { return m_FreeSpinResNameEffAfter; }
        set { m_FreeSpinResNameEffAfter = value; }
    }

    private string m_FreeSpinResNameEffOnceOld = string.Empty;

    public string V_FreeSpinResNameEffOnceOld
    {
        get { return m_FreeSpinResNameEffOnceOld; }
        set { m_FreeSpinResNameEffOnceOld = value; }
    }

    private string m_MiniGameNameEffOnce = string.Empty;

    public string V_MiniGameNameEffOnce
    {
        get { return m_MiniGameNameEffOnce; }
        set { m_MiniGameNameEffOnce = value; }
    }

    private int m_BoxAnimType = 0;

    public int V_BoxAnimType
    {
        get { return m_BoxAnimType; }
        set { m_BoxAnimType = value; }
    }

    private string m_BoxAnimTypeNew = string.Empty;

    public string V_BoxAnimTypeNew
    {
        get { return m_BoxAnimTypeNew; }
        set { m_BoxAnimTypeNew = value; }
    }

    private bool m_StandWildLock = false;

    public bool V_StandWildLock
    {
        get { return m_StandWildLock; }
        set { m_StandWildLock = value; }
    }

    private string m_ZeroResName = string.Empty;

    public string V_ZeroResName
    {
        get { return m_ZeroResName; }
        set { m_ZeroResName = value; }
    }

    private string m_OneResName = string.Empty;

    public string V_OneResName
    {
        get { return m_OneResName; }
        set { m_OneResName = value; }
    }

    private string m_TwoResName = string.Empty;

    public string V_TwoResName
    {
        get { return m_TwoResName; }
        set { m_TwoResName = value; }
    }

    private string m_LoopResName = string.Empty;

    public string V_LoopResName
    {
        get { return m_LoopResName; }
        set { m_LoopResName = value; }
    }

    private string m_ZeroResName1 = string.Empty;

    public string V_ZeroResName1
    {
        get { return m_ZeroResName1; }
        set { m_ZeroResName1 = value; }
    }

    private string m_OneResName1 = string.Empty;

    public string V_OneResName1
    {
        get { return m_OneResName1; }
        set { m_OneResName1 = value; }
    }

    private string m_TwoResName1 = string.Empty;

    public string V_TwoResName1
    {
        get { return m_TwoResName1; }
        set { m_TwoResName1 = value; }
    }

    private string m_LoopResName1 = string.Empty;

    public string V_LoopResName1
    {
        get { return m_LoopResName1; }
        set { m_LoopResName1 = value; }
    }

    private string m_SpeedUpAnimName = string.Empty;

    public string V_SpeedUpAnimName
    {
        get { return m_SpeedUpAnimName; }
        set { m_SpeedUpAnimName = value; }
    }

    private string m_SpeedUpSoundName = string.Empty;

    public string V_SpeedUpSoundName
    {
        get { return m_SpeedUpSoundName; }
        set { m_SpeedUpSoundName = value; }
    }

    private string m_SpeedFiveSoundName = string.Empty;

    public string V_SpeedFiveSoundName
    {
        get { return m_SpeedFiveSoundName; }
        set { m_SpeedFiveSoundName = value; }
    }

    private string m_SpeedScattarNum = "0";

    public string V_SpeedScattarNum
    {
        get { return m_SpeedScattarNum; }
        set { m_SpeedScattarNum = value; }
    }

    private string m_SpeedUpType = string.Empty;

    public string V_SpeedUpType
    {
        get { return m_SpeedUpType; }
        set { m_SpeedUpType = value; }
    }

    private string m_FirstSpeedUpAnimName = string.Empty;

    public string V_FirstSpeedUpAnimName
    {
        get { return m_FirstSpeedUpAnimName; }
        set { m_FirstSpeedUpAnimName = value; }
    }

    private string m_FirstSpeedUpAnimName2 = string.Empty;

    public string V_FirstSpeedUpAnimName2
    {
        get { return m_FirstSpeedUpAnimName2; }
        set { m_FirstSpeedUpAnimName2 = value; }
    }

    private string m_FirstSpeedUpAnimNameNew = string.Empty;

    public string V_FirstSpeedUpAnimNameNew
    {
        get { return m_FirstSpeedUpAnimNameNew; }
        set { m_FirstSpeedUpAnimNameNew = value; }
    }

    private string m_NoBonusSpeed = string.Empty;

    public string V_NoBonusSpeed
    {
        get { return m_NoBonusSpeed; }
        set { m_NoBonusSpeed = value; }
    }

    public int OnceJackPotBarOpen = 0;
    public int CollectTitle = 0;
    public int FreeSpinChangeTitle = 0;
    private int FreeSpinPosX = 0;
    private int FreeSpinPosY = 0;
    public int CircleAnim = 0;

    private bool m_OnceSingleWILD = false;

    public bool V_OnceSingleWILD
    {
        get { return m_OnceSingleWILD; }
    }

    private bool m_KillTBbiankuang = false;

    public bool V_KillTBbiankuang
    {
        get { return m_KillTBbiankuang; }
    }

    public int V_MiddleBigIconListCount
    {
        get { return m_MiddleBigIconAnimList.Count; }
    }

    /// <summary>
    /// Puts every SlotsSet setting back to what it is when the machine's file does not set it
    /// (ReadSlotsConfig calls this when the machine has no SlotsSet file).
    /// </summary>
    private void ResetSpecRuleVal()
    {
        V_LoneIconIcon = string.Empty;
        V_LongIconAniName = string.Empty;
        V_LongIconFreeSpinAniName = string.Empty;
        V_LockWildSoundType = string.Empty;
        m_LockWildSound = string.Empty;
        m_FreeSpinBigWild = 0;
        m_BgTitle = string.Empty;
        m_BgTitleList = string.Empty;
        m_FreeSpinWildSound = string.Empty;
        m_HighIcon = string.Empty;
        m_HighIcon6 = string.Empty;
        m_HighIconX.Clear();
        m_BigAnim = string.Empty;
        m_LongAnimNew = string.Empty;
        m_LongAnimNew256 = string.Empty;
        m_SlotsIconNumLow.Clear();
        m_SlotsIconNumHigh.Clear();
        m_addIconBgDown = string.Empty;
        m_SlotPanel = EM_SlotPanelType.ThreeToFive;
        m_SlotIcon.Clear();
        m_BGAndSpinMusic = string.Empty;
        m_MultiWild.Clear();
        m_WildFreeSpin = false;
        m_MutilHigh = string.Empty;
        m_NoBonus = string.Empty;
        m_NewWildAnim = string.Empty;
        m_BeforeBigWinEff = -1;
        m_DiamondBarName = string.Empty;
        m_DiamondPointName = string.Empty;
        m_DiamondBonusName = string.Empty;
        m_TurntableType = string.Empty;
        m_WildScattar = string.Empty;
        m_Respin = string.Empty;
        m_RespinLab = string.Empty;
        m_New256 = string.Empty;
        m_Reveal = string.Empty;
        HasCollectThreePlay = "0";
        m_CompassWild = string.Empty;
        m_CompassWildNorth = string.Empty;
        m_FreeSpinSelectType = 0;
        m_FreeSpinSelectEffType = 0;
        m_pandaSpcType = string.Empty;
        m_FreeSpinChangeWild = string.Empty;
        m_NtoNWild = string.Empty;
        m_LineMultipe = string.Empty;
        m_MiddleBigIcon = string.Empty;
        m_MiddleBigIconAnimList.Clear();
        m_WildAnim = string.Empty;
        m_JackPotBarName = string.Empty;
        m_BigIconFlyName = string.Empty;
        m_BigIconFlyEffNum = "0";
        m_AlightName = string.Empty;
        m_AlightEffNum = "0";
        m_JumpWild = string.Empty;
        m_JumpWildEffNum = 0;
        V_JumpWildFreeSpinMult = 0;
        m_FlyWildRankNum = 0;
        OnlySpinPlaySound = "false";
        FullScreenHeight = 1280;
        m_ALLTopCollectName.Clear();
        CollectEff = 0;
        ChWildEff = 0;
        JackPotEffNum = 0;
        V_MiniPosArr = null;
        V_MajorPosArr = null;
        V_GrandPosArr = null;
        m_AllJackPotNmae = string.Empty;
        m_AllJackPotBonusType = string.Empty;
        m_OneJackPotAnim = false;
        m_OneJackPotType = 0;
        m_OneJackPotName = string.Empty;
        m_DoubleJackPotIconList.Clear();
        m_TimeBarPlay = string.Empty;
        m_DragonsBarName = string.Empty;
        m_DragonsAnimName = string.Empty;
        m_FreeSpinTurn = string.Empty;
        m_HotSymbol = string.Empty;
        m_PositionBonus = string.Empty;
        NoSpeedUp.Clear();
        RowSpeed = 0;
        RowFreeSpeed = 0;
        RowSlowSpeed = 0;
        RowStopDelayTime = 0;
        RowUpSpeed = 0;
        m_ChangeWildInfo.id = 0;
        m_ChangeWildInfo.active = string.Empty;
        m_ChangeWildInfo.shoot = string.Empty;
        m_ChangeWildInfo.shootOffset = string.Empty;
        m_ChangeWildInfo.shootBoom = string.Empty;
        m_ChangeWildInfo.shootThree = string.Empty;
        m_ChangeWildInfo.WonderlandSpc = string.Empty;
        m_ChangeWildInfo.FreeSpinWild = string.Empty;
        m_ChangeWildInfo.Play = string.Empty;
        m_ChangeWildInfo.FristCollectEffNum = string.Empty;
        m_ChangeWildInfo.CollectEffNum = string.Empty;
        m_ChangeWildInfo2.id = 0;
        m_ChangeWildInfo2.ChangeWildEff = -1;
        m_ChangeWildInfo2.ChangeWildFree = -1;
        V_BigRankWild = string.Empty;
        V_SpecShowImg = string.Empty;
        V_SpecShowTransparent = 1.0f;
        V_FreeSpinStartBg = string.Empty;
        V_FreeSpinStartPosNum = string.Empty;
        V_FreeSpinStartPosButton = string.Empty;
        V_FreeSpinStartPosLab = string.Empty;
        V_FreeSpinEndBg = string.Empty;
        V_FreeSpinEndPosNum = string.Empty;
        V_FreeSpinEndPosCoin = string.Empty;
        V_FreeSpinEndPosButton = string.Empty;
        V_FreeSpinRetrigger = string.Empty;
        V_FreeSpinRetriggerNum = string.Empty;
        V_FreeSpinRetriggerClose = string.Empty;
        m_CombAnimInfo.Same2x2 = string.Empty;
        m_CombAnimInfo.Same3x3 = string.Empty;
        m_BigIconAdminInfoKeys.Clear();
        m_BigIconAdminIndexKeys.Clear();
        m_BigIconAdminEffType = string.Empty;
        V_CombMovie = string.Empty;
        V_CombMovieRim = string.Empty;
        V_AudioMovie = string.Empty;
        V_SlotsBackMovie = string.Empty;
        V_LockWildType = EM_LockWildType.None;
        V_BGSound = string.Empty;
        V_BGFreeSound = string.Empty;
        V_NoWin = string.Empty;
        V_FreeNotLongIcon = string.Empty;
        V_SpinBonus = string.Empty;
        V_SpinBonus2 = string.Empty;
        V_SpinBonusMain = string.Empty;
        V_SpinBonusAnim = string.Empty;
        V_SpinBonusBtn = string.Empty;
        V_EnterSound = string.Empty;
        V_MiniGameType = string.Empty;
        V_Mulitiply = string.Empty;
        V_Clone = string.Empty;
        V_FreeSpinIconName = string.Empty;
        V_ScattarExtra = string.Empty;
        V_FreeSpinResName = string.Empty;
        V_FreeSpinResNameEff = string.Empty;
        V_FreeSpinResNameEffOnce = string.Empty;
        V_FreeSpinResNameEffAfter = string.Empty;
        V_FreeSpinResNameEffOnceOld = string.Empty;
        V_MiniGameNameEffOnce = string.Empty;
        V_BoxAnimType = 0;
        V_BoxAnimTypeNew = string.Empty;
        V_StandWildLock = false;
        V_ZeroResName = string.Empty;
        V_OneResName = string.Empty;
        V_TwoResName = string.Empty;
        V_LoopResName = string.Empty;
        V_ZeroResName1 = string.Empty;
        V_OneResName1 = string.Empty;
        V_TwoResName1 = string.Empty;
        V_LoopResName1 = string.Empty;
        V_SpeedUpAnimName = string.Empty;
        V_SpeedUpSoundName = string.Empty;
        V_SpeedFiveSoundName = string.Empty;
        V_SpeedScattarNum = "0";
        V_SpeedUpType = string.Empty;
        V_FirstSpeedUpAnimName = string.Empty;
        V_FirstSpeedUpAnimName2 = string.Empty;
        V_FirstSpeedUpAnimNameNew = string.Empty;
        V_NoBonusSpeed = string.Empty;
        OnceJackPotBarOpen = 0;
        CollectTitle = 0;
        FreeSpinChangeTitle = 0;
        FreeSpinPosX = 0;
        FreeSpinPosY = 0;
        CircleAnim = 0;
        m_OnceSingleWILD = false;
        m_KillTBbiankuang = false;
    }

    #endregion

    #region Free spins and respins

    // Free spins left.
    private int m_FreeSpinNum = 0;

    public int V_FreeSpinNum
    {
        get { return m_FreeSpinNum; }
    }

    // Free spins of this round.
    private int m_FreeSpinAll = 0;

    public int V_FreeSpinAll
    {
        get { return m_FreeSpinAll; }
        set { m_FreeSpinAll = value; }
    }

    // Free spins the last spin gave.
    private int m_NewFreeSpin = 0;

    public int V_NewFreeSpin
    {
        get { return m_NewFreeSpin; }
    }

    // Coins won in this round of free spins.
    private long m_FreeSpinBonusAll = 0;

    public long V_FreeSpinBonusAll
    {
        get { return m_FreeSpinBonusAll; }
        set { m_FreeSpinBonusAll = value; }
    }

    private float m_FreeSpinBonusOld = 0;

    public float V_FreeSpinBonusOld
    {
        get { return m_FreeSpinBonusOld; }
        set { m_FreeSpinBonusOld = value; }
    }

    // Free-spin multiplier.
    private int m_FreeBet = 0;

    public int V_FreeBet
    {
        get { return m_FreeBet; }
    }

    private string m_FreeSpinAniPos = string.Empty;

    public string V_FreeSpinAniPos
    {
        get { return m_FreeSpinAniPos; }
        set { m_FreeSpinAniPos = value; }
    }

    // In a free-spin round: free spins are left after the last spin.
    public bool V_InFreeSpin
    {
        get { return m_FreeSpinNum > 0; }
    }

    public bool V_IsStartFreeSpin
    {
        get { return m_FreeSpinNum > 0; }
    }

    private bool m_IsNewFreeSpin = false;

    public bool V_IsNewFreeSpin
    {
        get { return m_IsNewFreeSpin; }
    }

    private bool m_IsNewFreeSpin2 = false;

    public bool V_IsNewFreeSpin2
    {
        get { return m_IsNewFreeSpin2; }
    }

    private bool m_IsNewFreeSpin3 = false;

    public bool V_IsNewFreeSpin3
    {
        get { return m_IsNewFreeSpin3; }
    }

    private bool m_FirstEndFreeSpin = false;

    public bool V_FirstEndFreeSpin
    {
        get { return m_FirstEndFreeSpin; }
        set { m_FirstEndFreeSpin = value; }
    }

    private bool m_FirstEndFreeSpin2 = false;

    public bool V_FirstEndFreeSpin2
    {
        get { return m_FirstEndFreeSpin2; }
    }

    private bool m_SpinInFreeSpin = false;

    public bool V_SpinInFreeSpin
    {
        get { return m_SpinInFreeSpin; }
        set { m_SpinInFreeSpin = value; }
    }

    private bool m_IfTurntableFreeSpin = false;

    public bool V_IfTurntableFreeSpin
    {
        get { return m_IfTurntableFreeSpin; }
        set { m_IfTurntableFreeSpin = value; }
    }

    private bool m_IfFreeSpinTurn = false;

    public bool V_IfFreeSpinTurn
    {
        get { return m_IfFreeSpinTurn; }
        set { m_IfFreeSpinTurn = value; }
    }

    private bool m_IfTopFreeSpin = false;

    public bool V_IfTopFreeSpin
    {
        get { return m_IfTopFreeSpin; }
        set { m_IfTopFreeSpin = value; }
    }

    // The last reply offered a choice of free spins.
    private bool m_IsSellectFreeSpin = false;

    public bool V_IsSellectFreeSpin
    {
        get { return m_IsSellectFreeSpin; }
        set { m_IsSellectFreeSpin = value; }
    }

    // Respin being played, -1 outside respins.
    private int m_RespinNum = -1;

    public int V_RespinNum
    {
        get { return m_RespinNum; }
        set { m_RespinNum = value; }
    }

    private int m_RespinAll = 0;

    public int V_RespinAll
    {
        get { return m_RespinAll; }
        set { m_RespinAll = value; }
    }

    private Dictionary<int, List<int>> m_RespinAnim = new Dictionary<int, List<int>>();

    public Dictionary<int, List<int>> V_RespinAnim
    {
        get { return m_RespinAnim; }
    }

    private bool m_IfRespin = false;

    public bool V_IfRespin
    {
        get { return m_IfRespin; }
        set { m_IfRespin = value; }
    }

    public bool RespinAndFreeSpinEnd = false;

    public int FreeSpinNum = 0;
    public string FreeSpinCopyIcon = string.Empty;
    public string[] FreeSpinCopyPos = null;
    public List<string> FreeSpinCopyTo = new List<string>();

    #endregion

    #region Win sound lengths

    private long m_TinyTinyWinTime = 0;

    public long V_TinyTinyWinTime
    {
        get { return m_TinyTinyWinTime; }
        set { m_TinyTinyWinTime = value; }
    }

    private long m_TinyWinTime = 0;

    public long V_TinyWinTime
    {
        get { return m_TinyWinTime; }
        set { m_TinyWinTime = value; }
    }

    private long m_SmallSmallWinTime = 0;

    public long V_SmallSmallWinTime
    {
        get { return m_SmallSmallWinTime; }
        set { m_SmallSmallWinTime = value; }
    }

    private long m_SmallWinTime = 0;

    public long V_SmallWinTime
    {
        get { return m_SmallWinTime; }
        set { m_SmallWinTime = value; }
    }

    private long m_MidMidWinTime = 0;

    public long V_MidMidWinTime
    {
        get { return m_MidMidWinTime; }
        set { m_MidMidWinTime = value; }
    }

    private long m_MidWinTime = 0;

    public long V_MidWinTime
    {
        get { return m_MidWinTime; }
        set { m_MidWinTime = value; }
    }

    public bool m_BigWinShow = false;
    public bool m_BuyTurntablShow = false;
    public float StopSpinTime = 0;

    #endregion

    #region Machine features

    public Dictionary<string, string> AlightIconPos = new Dictionary<string, string>();
    /// <summary>
    /// The result positions of every win of the spin, one entry a position.
    /// </summary>
    public List<string> AllWinPos = new List<string>();
    public List<string> BigIconFlyPos = new List<string>();
    public string BigIconFlySuccess = string.Empty;
    public Dictionary<string, string[]> ChangeMultWildFreePosDic = new Dictionary<string, string[]>();
    public int ChIconNum = 0;
    public int ChWildNum67 = 0;
    public string ChWildNum75 = string.Empty;
    public string[] ChWildPos75 = null;
    public string[] ChWildPos81 = null;
    public string[] CollectRemaining = null;
    public string[] CollectRemainingOld = null;
    public List<string> ExpandingRowListNext = new List<string>();
    public List<string> GoldSelectIcon = new List<string>();
    public bool HasCollectIconJackPot = false;
    public bool HasCollectWild = false;
    public bool HasTopCollect = false;
    public bool HighRollerOnce = false;
    public bool allJackPotPlaying = false;
    public bool jackPotCollectFlag = false;
    public Dictionary<int, string> JumpWildIconPos = new Dictionary<int, string>();
    public bool MinersGoldBrokening = false;
    public long OnlyRewardCoins = 0;
    public long RewardCoins = 0;
    public bool RandomActivityOnce = false;
    public string M_RandomActivityType = string.Empty;
    public List<string> ScatterSelectIcon = new List<string>();
    public List<string> SpeedUpReelJiaSuRow = new List<string>();
    public List<string> SpeedUpReelShan = new List<string>();
    public List<string> SpeedUpReelShanRow = new List<string>();
    public int StartRewardTopCollectNum = 0;
    public string[] TopCollectMinigame = null;
    public List<int> WILDAminSlotsIcon = new List<int>();
    public string[] WildCircle = null;
    public int m_collectNum = 0;
    public List<string> m_collectPosIndexStr = new List<string>();
    public bool m_hasCollectSprite = false;
    public bool m_hasOnceJackPotCollect = false;

    // Prop the last spin gave, 1001 wild or 1002 double coins.
    private int m_AddPropType = 0;

    public int V_AddPropType
    {
        get { return m_AddPropType; }
    }

    private int m_AddPropValue = 0;

    public int V_AddPropValue
    {
        get { return m_AddPropValue; }
    }

    private bool m_IfStartAddProp = false;

    public bool V_IfStartAddProp
    {
        get { return m_IfStartAddProp; }
        set { m_IfStartAddProp = value; }
    }

    private bool m_IfGuidProp = false;

    public bool V_IfGuidProp
    {
        get { return m_IfGuidProp; }
    }

    // Positions the wild prop turns into wilds.
    private List<int> m_UseWildResult = new List<int>();

    public List<int> V_UseWildResult
    {
        get { return m_UseWildResult; }
    }

    private int m_UseDoubleCoinResult = 0;

    public int V_UseDoubleCoinResult
    {
        get { return m_UseDoubleCoinResult; }
    }

    private bool m_IfWildProp = false;

    public bool V_IfWildProp
    {
        get { return m_IfWildProp; }
        set { m_IfWildProp = value; }
    }

    private int m_BigIconAdminIndex = 0;

    public int V_BigIconAdminIndex
    {
        get { return m_BigIconAdminIndex; }
    }

    private EM_BigAdminType m_BigIconAdminType = EM_BigAdminType.None;

    public EM_BigAdminType V_BigIconAdminType
    {
        get { return m_BigIconAdminType; }
        set { m_BigIconAdminType = value; }
    }

    private int m_BigIconVideo = 0;

    public int V_BigIconVideo
    {
        get { return m_BigIconVideo; }
    }

    private EM_IconBlockType m_IconBlock = EM_IconBlockType.None;

    public EM_IconBlockType V_IconBlock
    {
        get { return m_IconBlock; }
    }

    private int m_BlockStartIconIndex = 0;

    public int V_BlockStartIconIndex
    {
        get { return m_BlockStartIconIndex; }
    }

    private bool m_PlayCombMovie = false;

    public bool V_PlayCombMovie
    {
        get { return m_PlayCombMovie; }
    }

    private List<int> m_BigRankWildIndex = new List<int>();

    public List<int> V_BigRankWildIndex
    {
        get { return m_BigRankWildIndex; }
    }

    private bool m_IsNeedBigRankWild = false;

    public bool V_IsNeedBigRankWild
    {
        get { return m_IsNeedBigRankWild; }
        set { m_IsNeedBigRankWild = value; }
    }

    // Icon each reel is cloned to.
    private Dictionary<int, int> m_ChangeIcon = new Dictionary<int, int>();

    public Dictionary<int, int> V_ChangeIcon
    {
        get { return m_ChangeIcon; }
    }

    private List<int> m_ChangeWildIndex = new List<int>();

    public List<int> V_ChangeWildIndex
    {
        get { return m_ChangeWildIndex; }
    }

    private List<int> m_ChangeWildRow = new List<int>();

    public List<int> V_ChangeWildRow
    {
        get { return m_ChangeWildRow; }
    }

    private bool m_IsNeedChangeWild = false;

    public bool V_IsNeedChangeWild
    {
        get { return m_IsNeedChangeWild; }
        set { m_IsNeedChangeWild = value; }
    }

    private bool m_IsNeedChangeWild2 = false;

    public bool V_IsNeedChangeWild2
    {
        get { return m_IsNeedChangeWild2; }
        set { m_IsNeedChangeWild2 = value; }
    }

    private bool m_IsNeedCircleWild = false;

    public bool V_IsNeedCircleWild
    {
        get { return m_IsNeedCircleWild; }
        set { m_IsNeedCircleWild = value; }
    }

    private bool m_IsNeedCircleWildLock = false;

    public bool V_IsNeedCircleWildLock
    {
        get { return m_IsNeedCircleWildLock; }
        set { m_IsNeedCircleWildLock = value; }
    }

    private bool m_IfCompassWild = false;

    public bool V_IfCompassWild
    {
        get { return m_IfCompassWild; }
        set { m_IfCompassWild = value; }
    }

    private int m_CompassWildDir = 0;

    public int V_CompassWildDir
    {
        get { return m_CompassWildDir; }
    }

    private List<int> m_CompassWildEndPos = new List<int>();

    public List<int> V_CompassWildEndPos
    {
        get { return m_CompassWildEndPos; }
    }

    private int m_CompassWildStartPos = 0;

    public int V_CompassWildStartPos
    {
        get { return m_CompassWildStartPos; }
    }

    private long m_DailyBarBonusAll = 0;

    public long V_DailyBarBonusAll
    {
        get { return m_DailyBarBonusAll; }
        set { m_DailyBarBonusAll = value; }
    }

    private bool m_IfDoubleGame = false;

    public bool V_IfDoubleGame
    {
        get { return m_IfDoubleGame; }
        set { m_IfDoubleGame = value; }
    }

    private long m_DoubleGameValue = 0;

    public long V_DoubleGameValue
    {
        get { return m_DoubleGameValue; }
        set { m_DoubleGameValue = value; }
    }

    // The machine's dragon counters, by icon.
    private Dictionary<int, DragonsData> m_DragonsDic = new Dictionary<int, DragonsData>();

    private int m_Dragon1Num = 0;

    public int V_Dragon1Num
    {
        get { return m_Dragon1Num; }
    }

    private int m_Dragon2Num = 0;

    public int V_Dragon2Num
    {
        get { return m_Dragon2Num; }
    }

    private int m_Dragon3Num = 0;

    public int V_Dragon3Num
    {
        get { return m_Dragon3Num; }
    }

    private int m_Dragon4Num = 0;

    public int V_Dragon4Num
    {
        get { return m_Dragon4Num; }
    }

    private bool m_DragonsValue = false;

    public bool V_DragonsValue
    {
        get { return m_DragonsValue; }
        set { m_DragonsValue = value; }
    }

    private string m_DropName = string.Empty;

    public string V_DropName
    {
        get { return m_DropName; }
    }

    private bool m_IfDropCollect = false;

    public bool V_IfDropCollect
    {
        get { return m_IfDropCollect; }
        set { m_IfDropCollect = value; }
    }

    private int m_IfFirstTop = 0;

    public int V_IfFirstTop
    {
        get { return m_IfFirstTop; }
        set { m_IfFirstTop = value; }
    }

    private bool m_IfTopLevel = false;

    public bool V_IfTopLevel
    {
        get { return m_IfTopLevel; }
        set { m_IfTopLevel = value; }
    }

    private bool m_IfTopRace = false;

    public bool V_IfTopRace
    {
        get { return m_IfTopRace; }
        set { m_IfTopRace = value; }
    }

    private bool m_IfTopFiveOfAKind = false;

    public bool V_IfTopFiveOfAKind
    {
        get { return m_IfTopFiveOfAKind; }
        set { m_IfTopFiveOfAKind = value; }
    }

    private List<int> m_FlyRankNum = new List<int>();

    public List<int> V_FlyRankNum
    {
        get { return m_FlyRankNum; }
    }

    private bool m_IfGetDiamond = false;

    public bool V_IfGetDiamond
    {
        get { return m_IfGetDiamond; }
        set { m_IfGetDiamond = value; }
    }

    private bool m_IfGetDiamondBonus = false;

    public bool V_IfGetDiamondBonus
    {
        get { return m_IfGetDiamondBonus; }
        set { m_IfGetDiamondBonus = value; }
    }

    private bool m_IfGetDiamondBonus2 = false;

    public bool V_IfGetDiamondBonus2
    {
        get { return m_IfGetDiamondBonus2; }
        set { m_IfGetDiamondBonus2 = value; }
    }

    private float m_HotSymbolBonusPer = 0;

    public float V_HotSymbolBonusPer
    {
        get { return m_HotSymbolBonusPer; }
    }

    private int m_HotSymbolIcon = 0;

    public int V_HotSymbolIcon
    {
        get { return m_HotSymbolIcon; }
    }

    private int m_HotSymbolTime = 0;

    public int V_HotSymbolTime
    {
        get { return m_HotSymbolTime; }
    }

    private bool m_IfHotSymbol = false;

    public bool V_IfHotSymbol
    {
        get { return m_IfHotSymbol; }
        set { m_IfHotSymbol = value; }
    }

    private bool m_IfHotSymbolOnce = false;

    public bool V_IfHotSymbolOnce
    {
        get { return m_IfHotSymbolOnce; }
        set { m_IfHotSymbolOnce = value; }
    }

    // Coins the collected icons paid.
    private long m_IconColl = 0;

    public long V_IconColl
    {
        get { return m_IconColl; }
    }

    private bool m_IfMiddleBigIcon = false;

    public bool V_IfMiddleBigIcon
    {
        get { return m_IfMiddleBigIcon; }
        set { m_IfMiddleBigIcon = value; }
    }

    private bool m_IfMiddleBigIconEvent = false;

    public bool V_IfMiddleBigIconEvent
    {
        get { return m_IfMiddleBigIconEvent; }
    }

    private bool m_IfNtoNWild = false;

    public bool V_IfNtoNWild
    {
        get { return m_IfNtoNWild; }
        set { m_IfNtoNWild = value; }
    }

    private bool m_IfOneJackPotBonus = false;

    public bool V_IfOneJackPotBonus
    {
        get { return m_IfOneJackPotBonus; }
        set { m_IfOneJackPotBonus = value; }
    }

    private bool m_IfOneJackPotCollect = false;

    public bool V_IfOneJackPotCollect
    {
        get { return m_IfOneJackPotCollect; }
        set { m_IfOneJackPotCollect = value; }
    }

    private int m_OneJackPotBonusType = 0;

    public int V_OneJackPotBonusType
    {
        get { return m_OneJackPotBonusType; }
    }

    private long m_OneJackPotBonusValue = 0;

    public long V_OneJackPotBonusValue
    {
        get { return m_OneJackPotBonusValue; }
    }

    private Dictionary<int, int> m_OneJackPotPos = new Dictionary<int, int>();

    public Dictionary<int, int> V_OneJackPotPos
    {
        get { return m_OneJackPotPos; }
    }

    private List<float> m_JackPotOld = new List<float>();

    public List<float> V_JackPotOld
    {
        get { return m_JackPotOld; }
    }

    private bool m_JackPotValue = false;

    public bool V_JackPotValue
    {
        get { return m_JackPotValue; }
        set { m_JackPotValue = value; }
    }

    private bool m_IfPositionBonusOnce = false;

    public bool V_IfPositionBonusOnce
    {
        get { return m_IfPositionBonusOnce; }
        set { m_IfPositionBonusOnce = value; }
    }

    private float m_PositionBonusBonusOne = 0;

    public float V_PositionBonusBonusOne
    {
        get { return m_PositionBonusBonusOne; }
    }

    private List<int> m_PositionBonusPos = new List<int>();

    public List<int> V_PositionBonusPos
    {
        get { return m_PositionBonusPos; }
    }

    private bool m_IfReveal = false;

    public bool V_IfReveal
    {
        get { return m_IfReveal; }
        set { m_IfReveal = value; }
    }

    private bool m_IfTurntableScattar = false;

    public bool V_IfTurntableScattar
    {
        get { return m_IfTurntableScattar; }
        set { m_IfTurntableScattar = value; }
    }

    private int m_TurntableScattarResult = 0;

    public int V_TurntableScattarResult
    {
        get { return m_TurntableScattarResult; }
    }

    /// <summary>A mini-game won and not played yet, the mission's "g" from the lobby or the last spin.</summary>
    public bool V_IsLeftMiniGame
    {
        get { return m_NowMission.MiniGame > 0; }
    }

    private bool m_IsMaxIconShow = false;

    /// <summary>
    /// Five of a kind in the last spin; reading it takes it, so SlotsWinLineMgr shows FiveInARow once
    /// and goes on when the pop-up calls back.
    /// </summary>
    public bool V_IsMaxIconShow
    {
        get
        {
            bool show = m_IsMaxIconShow;
            m_IsMaxIconShow = false;
            return show;
        }
    }

    private List<int> m_LockIconIndex = new List<int>();

    public List<int> V_LockIconIndex
    {
        get { return m_LockIconIndex; }
    }

    private List<int> m_LockWildIndex = new List<int>();

    public List<int> V_LockWildIndex
    {
        get { return m_LockWildIndex; }
    }

    // Reels that play the lock-wild sound.
    private List<int> m_LockWildSoundList = new List<int>();

    public List<int> V_LockWildSoundList
    {
        get { return m_LockWildSoundList; }
    }

    private int m_Multiply = 0;

    public int V_Multiply
    {
        get { return m_Multiply; }
    }

    private int m_MutilNum = 1;

    public int V_MutilNum
    {
        get { return m_MutilNum; }
        set { m_MutilNum = value; }
    }

    private int m_MutilNum2 = 1;

    public int V_MutilNum2
    {
        get { return m_MutilNum2; }
        set { m_MutilNum2 = value; }
    }

    private int m_MutilWildNum = 0;

    public int v_MutilWild
    {
        get { return m_MutilWildNum; }
    }

    private int m_MutliHighValue = 0;

    public int V_MutliHighValue
    {
        get { return m_MutliHighValue; }
    }

    private Dictionary<string, string> m_ScattarExtraNum = new Dictionary<string, string>();

    public Dictionary<string, string> V_ScattarExtraNum
    {
        get { return m_ScattarExtraNum; }
    }

    private List<string> m_ScattarExtraPos = new List<string>();

    public List<string> V_ScattarExtraPos
    {
        get { return m_ScattarExtraPos; }
    }

    private bool m_SendCoinWithoutBuy = false;

    public bool V_SendCoinWithoutBuy
    {
        get { return m_SendCoinWithoutBuy; }
        set { m_SendCoinWithoutBuy = value; }
    }

    private bool m_Speconce = false;

    public bool V_Speconce
    {
        get { return m_Speconce; }
        set { m_Speconce = value; }
    }

    private List<string> m_SpinBonusList = new List<string>();

    public List<string> v_SpinBonus
    {
        get { return m_SpinBonusList; }
    }

    private int m_SpinBonusNum = 0;

    public int v_SpinBonusNum
    {
        get { return m_SpinBonusNum; }
    }

    private string m_StandWildPos = string.Empty;

    public string V_StandWildPos
    {
        get { return m_StandWildPos; }
        set { m_StandWildPos = value; }
    }

    private string m_StartStandWildPos = string.Empty;

    public string V_StartStandWildPos
    {
        get { return m_StartStandWildPos; }
        set { m_StartStandWildPos = value; }
    }

    private int m_StandWildRate = 0;

    public int V_StandWildRate
    {
        get { return m_StandWildRate; }
    }

    private int m_TimeBarAll = 0;

    public int V_TimeBarAll
    {
        get { return m_TimeBarAll; }
    }

    private int m_TimeBarGo = 0;

    public int V_TimeBarGo
    {
        get { return m_TimeBarGo; }
        set { m_TimeBarGo = value; }
    }

    // Seconds left on the time bar.
    private int m_TimeBarTime = 0;

    public int V_TimeBarTime
    {
        get { return m_TimeBarTime; }
        set { m_TimeBarTime = value; }
    }

    private int m_TimeBarType = 0;

    public int V_TimeBarType
    {
        get { return m_TimeBarType; }
    }

    private long m_TimeBarBonusAll = 0;

    public long V_TimeBarBonusAll
    {
        get { return m_TimeBarBonusAll; }
        set { m_TimeBarBonusAll = value; }
    }

    private long m_TimeBarBonusC = 0;

    public long V_TimeBarBonusC
    {
        get { return m_TimeBarBonusC; }
    }

    private long m_TimeBarBonusT = 0;

    public long V_TimeBarBonusT
    {
        get { return m_TimeBarBonusT; }
    }

    private List<string> m_UnicornMagicManList = new List<string>();

    public List<string> V_UnicornMagicManList
    {
        get { return m_UnicornMagicManList; }
    }

    public int F_GetDragonsCount()
    {
        return m_DragonsDic.Count;
    }

    /// <summary>
    /// The dragon counter of an icon; a counter at zero when the machine has none for it.
    /// </summary>
    public DragonsData F_GetDragonsDataByIndex(int index)
    {
        DragonsData data;
        if (!m_DragonsDic.TryGetValue(index, out data))
        {
            data = new DragonsData();
        }
        return data;
    }

    /// <summary>
    /// Reads the machine's dragon counters: entries "icon_side_now_all[_bet]" separated by ','.
    /// </summary>
    public void F_SetDragonsMission(string dragons)
    {
        m_DragonsDic.Clear();
        if (dragons == null || dragons == string.Empty)
        {
            return;
        }
        string[] entries = dragons.Split(',');
        for (int i = 0; i < entries.Length; i++)
        {
            string[] info = entries[i].Split('_');
            DragonsData data = new DragonsData();
            data.DragonsIndex = int.Parse(info[1]);
            data.DragonsGo = int.Parse(info[2]);
            data.DragonsAll = int.Parse(info[3]);
            if (info.Length > 4)
            {
                data.DragonsBet = float.Parse(info[4]);
            }
            m_DragonsDic[int.Parse(info[0])] = data;
        }
    }

    /// <summary>
    /// The daily task bar's data of the login reply ("root/task").
    /// </summary>
    public void DailyBarFirst(string xml)
    {
        DailyBar_CallBack(xml);
    }

    /// <summary>
    /// Takes the daily bar's bonus from the task node's "bonus"; no node means no bonus.
    /// </summary>
    public void DailyBar_CallBack(string xml)
    {
        m_DailyBarBonusAll = 0;
        if (xml == null || xml == string.Empty)
        {
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlAttribute bonus = doc.DocumentElement.Attributes["bonus"];
        if (bonus != null)
        {
            m_DailyBarBonusAll = long.Parse(bonus.Value);
        }
    }

    /// <summary>
    /// Asks the server for the time bar of this machine; TimeBar_CallBack takes the reply.
    /// </summary>
    public void F_TimeBarServer()
    {
        NetManager.RequestCallbackStringTable requestCallback = TimeBar_CallBack;
        Hashtable requestHashtable = new Hashtable();
        requestHashtable.Add("sid", m_NowMission.Id);
        requestHashtable.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("timeBar", requestHashtable, requestCallback, false);
    }

    /// <summary>
    /// "root/timeBar" holds the bar (ReadTimeBar); the bar is then told to show.
    /// </summary>
    void TimeBar_CallBack(string xml)
    {
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            ReadTimeBar(doc.SelectSingleNode("root/timeBar"));
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar, "1", null);
        }
        catch
        {
            Debug.LogError("服务器返回信息出错了");
        }
    }

    /// <summary>
    /// A time bar node (the timeBar reply's, or a paid spin's): all, go, time and type, and the bonus of the spin
    /// that filled it, "bonus" (0 for none) with its parts "bonusC" and "bonusT", which TimeBarBonus_pre shows.
    /// </summary>
    void ReadTimeBar(XmlNode node)
    {
        m_TimeBarAll = int.Parse(node.Attributes["all"].Value);
        m_TimeBarGo = int.Parse(node.Attributes["go"].Value);
        m_TimeBarTime = int.Parse(node.Attributes["time"].Value);
        m_TimeBarType = int.Parse(node.Attributes["type"].Value);
        m_TimeBarBonusAll = long.Parse(node.Attributes["bonus"].Value);
        m_TimeBarBonusC = long.Parse(node.Attributes["bonusC"].Value);
        m_TimeBarBonusT = long.Parse(node.Attributes["bonusT"].Value);
    }

    #endregion

    /// <summary>
    /// Reads the current machine's settings (SlotsSet) from its loaded resource pack.
    /// </summary>
    public void F_ReadSlotsConfig()
    {
        ReadSlotsConfig();
    }
}
