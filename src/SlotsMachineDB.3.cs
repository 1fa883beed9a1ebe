/*
 * This part of SlotsMachineDB handles the server reply sent when a respin or free-spin round ends,
 * and it defines small config data classes. CheckRespinSave_CallBack clears the previous win state
 * and parses the XML. It calls ReadSellectFreeSpin for the selectable free-spin choices, then
 * reads the "play" attribute into the current mission's free-spin count and multipliers. It then
 * clears RespinAndFreeSpinEnd, asks the LinePanel's SlotsWinLineMgr to show the new free spin and
 * drops the first saved respin bet. Any exception unlocks spinning and sends CanSpin instead.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


/// <summary>
/// 缓存一些需要跨界面使用的数据
/// </summary>
public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// 中间RESPIN和FREE_SPIN结束的请求
    /// </summary>
    /// <param name="xml"></param>
    void CheckRespinSave_CallBack(string xml)
    {
        Debug.LogError("selfree：" + xml);

        // Any failure lands in the catch: a parse error, a missing LinePanel, or an empty
        // SaveRespinBet at the last step. Win state cleared before the failure stays cleared.
        try
        {
            m_winLine.Clear();
            m_winPoint.Clear();
            m_winNum.Clear();

            m_winLineList.Clear();

            m_winLineBonus.Clear();

            m_speLine.Clear();
            m_spePoint.Clear();
            m_spePos.Clear();

            m_SlotsResult = EM_RewardStyle.noReward;

            ResetRewardLine();

            m_xmlDoc.LoadXml(xml);

            XmlNode resultNode = m_xmlDoc.SelectSingleNode("root/result");

            ReadSellectFreeSpin(resultNode);

            if (resultNode.Attributes["play"] != null)
            {
                MissionDB.MissionInfo ShowMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

                // The attribute is a ";" list of "type:count_multL,multR" entries. For example, an
                // SMFreeSpin entry with "10_2,5" sets count 10, appends 10 to
                // m_SellectFreeSpinNumOne, and sets MultL 2 and MultR 5. An empty part after the
                // colon zeroes all three, and entries of other types are ignored.
                string[] FreeInfo = resultNode.Attributes["play"].Value.Split(';');
                for (int i = 0; i < FreeInfo.Length; i++)
                {
                    string[] SplitInfo = FreeInfo[i].Split(':');
                    int Index = int.Parse(SplitInfo[0]);
                    EM_NewPlayType SelfIndex = (EM_NewPlayType)Index;
                    if (SelfIndex == EM_NewPlayType.SMFreeSpin)
                    {
                        if (SplitInfo[1] != string.Empty)
                        {
                            string[] SplitFreeInfo = SplitInfo[1].Split('_');
                            ShowMission.SmFreeSpinNum = int.Parse(SplitFreeInfo[0]);
                            ShowMission.m_SellectFreeSpinNumOne.Add(ShowMission.SmFreeSpinNum);

                            string[] SplitBonusInfo = SplitFreeInfo[1].Split(',');
                            ShowMission.SmFreeSpinMultL = int.Parse(SplitBonusInfo[0]);
                            ShowMission.SmFreeSpinMultR = int.Parse(SplitBonusInfo[1]);
                        }
                        else
                        {
                            ShowMission.SmFreeSpinNum = 0;
                            ShowMission.SmFreeSpinMultL = 0;
                            ShowMission.SmFreeSpinMultR = 0;
                        }
                    }
                }

            }


            m_ControlMgr.m_DBMgr.m_slotsDB.RespinAndFreeSpinEnd = false;

            GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().ShowNewFreeSpin();
            // The first saved bet is removed only after the new free spin has been shown.
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SaveRespinBet.RemoveAt(0);
        }
        catch
        {
            Debug.LogError("服务器返回信息出错了");
            m_ControlMgr.m_DBMgr.m_slotsDB.UockSpin = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
    }

    /// <summary>
    /// The free-spin choices a reply starts the round with (FreeSpinSelect_pre shows them).
    /// </summary>
    void ReadSellectFreeSpin(XmlNode resultNode)
    {
        // "selfree" is a comma list of "index_bonus_num" triples, e.g. "1_500_10,2_300_15" appends
        // indices 1 and 2, bonuses 500 and 300, and counts 10 and 15. The lists are appended to
        // rather than cleared when the attribute is present; when it is absent, all three are
        // cleared.
        if (resultNode.Attributes["selfree"] != null)
        {
            m_IsSellectFreeSpin = true;

            string[] BonusInfo = resultNode.Attributes["selfree"].Value.Split(',');

            for (int i = 0; i < BonusInfo.Length; i++)
            {
                string[] SplitInfo = BonusInfo[i].Split('_');

                m_NowMission.m_SellectFreeSpinIndexOne.Add(int.Parse(SplitInfo[0]));

                m_NowMission.m_SellectFreeSpinBonusOne.Add(long.Parse(SplitInfo[1]));

                m_NowMission.m_SellectFreeSpinNumOne.Add(int.Parse(SplitInfo[2]));
            }

            //特殊
            if (BonusInfo.Length == 4)
            {
                m_NowMission.m_SellectFreeSpinIndexOne.Add(5);

                m_NowMission.m_SellectFreeSpinBonusOne.Add(0);
            }
        }
        else
        {
            m_IsSellectFreeSpin = false;

            m_NowMission.m_SellectFreeSpinIndexOne.Clear();

            m_NowMission.m_SellectFreeSpinBonusOne.Clear();

            m_NowMission.m_SellectFreeSpinNumOne.Clear();

        }
    }

    //CoinsBonus：玩法一
    public class JackPotData
    {
        public float JackPotValue = 0f;  //线累计jackpot分数
        public int JackPotGo;     //槽子的index
        public int JackPotAll;    //每个槽子可以填几次
        public float JackPotBonus;//奖池累加
    }

    //Dragons：玩法二
    public class DragonsData
    {
        public int DragonsIndex = 0;     //线列  0表示左  1表示右
        public int DragonsGo = 0;        //当前index
        public int DragonsAll = 0;      //龙集满次数最大值
        public float DragonsBet;        //奖池里的值
    }

    /// <summary>
    /// Bonus里玩法的表格
    /// </summary>
    public class PlayTable
    {
        public string Left;
        public string Right;
        public string End;
        public string BG;
        public string BackGround;
    }

    /// <summary>
    /// 长图配置信息
    /// </summary>
    public class LongIcon
    {
        public string active = string.Empty;
        public string freeSpinAct = string.Empty;
        public int id;
        public string icon = string.Empty;
        public List<string> show;
    }

    /// <summary>
    /// 各个情况Change配置
    /// </summary>
    public class ChangeWild
    {
        public string CollectEffNum;
        public string FristCollectEffNum;
        public int ChangeWildEff = -1;
        public int ChangeWildFree = -1;
        public int id;
        public string active;
        public string shoot;
        public string shootOffset;
        public string Play;
        public string shootBoom;
        public string shootThree;
        public string WonderlandSpc;
        public string FreeSpinWild;
    }
    /// <summary>
    /// 组合Block配置信息
    /// </summary>
    public class CombBlock
    {
        /// <summary>
        /// These default to empty so CombBlockIconRes skips a size that has no configured icon.
        /// </summary>
        public string Same2x2 = string.Empty;
        public string Same3x3 = string.Empty;
    }

    /// <summary>
    /// 大头像动效管理-字牌
    /// </summary>
    public class BigIconAdmin
    {
        public string BigIconAdmin3x3 = string.Empty;
    }
}
