/*
 * Holds the player's VIP state in one VIPInfo object and fills it from server XML in
 * VipInfo_CallBack, which then sends VipInfoOk. A reply may carry a vipUp node with a level
 * change, a vipLvls node with the current level and points, and vipLvl children with per-level
 * thresholds and perks. Each part is read only if present. The lifecycle overrides do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

public class VIPDB : DataBase
{
    /// <summary>
    /// VIP信息
    /// </summary>
    public class VIPInfo
    {
        public int VipLevel = 0;                //VIP等级
        public int VipLevelBefor = 0;           //VIP等级变更前
        public int VipPoint = 0;                //VIP经验值
        public string VipAddExp = "0";          //VIP增加经验值
        public bool VipLvUp = false;            //是否VIP变化
        /// <summary>
        /// This holds seven thresholds indexed by the position of each vipLvl node, not by its
        /// level number.
        /// </summary>
        public int[] VipLevelUpExp = new int[7];
        ///<summary>
        ///Dictionary：键是VIP等级
        ///String：词条加成对应=经验值_双倍奖励xx小时_最大小时数_Cashback_商店vip加成_个人vip升级时的奖励_锦标赛奖励倍数_提前两天获得锦标赛的门票
        /// </summary>
        public Dictionary<int, string> VipPowerDic = new Dictionary<int, string>();
    }
    VIPInfo m_VipInfo = new VIPInfo();
    //时间数据贮存对象
    XmlDocument m_xmlDoc = new XmlDocument();

    public VIPDB()
    {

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

    }

    #region 对外接口
    public VIPInfo V_VipInfo
    {
        get { return m_VipInfo; }
    }
    #endregion

    #region VIP升级加钱扣钱
    /// <summary>
    /// Vip升级信息返回
    /// </summary>
    /// <param name="xml"></param>
    /// 登陆时同时更新VipInfo：等级、升级所需经验值、累计经验值、距升级剩余经验值

    private static bool vipLogEvent = true;

    public void VipInfo_CallBack(string xml)
    {
        // A reply that is not valid XML throws here, before any field changes or the event is
        // sent.
        m_xmlDoc.LoadXml(xml);

        //当前用户VIP升级得到的奖金
        XmlNode vipNode = m_xmlDoc.SelectSingleNode("root/vipUp");
        if (vipNode != null)
        {
            m_VipInfo.VipLevel = int.Parse(vipNode.Attributes["vipid"].Value);
            m_VipInfo.VipLevelBefor = int.Parse(vipNode.Attributes["from"].Value);
            m_VipInfo.VipAddExp = vipNode.Attributes["vpAdd"].Value;
            m_VipInfo.VipPoint = int.Parse(vipNode.Attributes["vp"].Value);
            // VipLvUp is true only when the level rose by at least one, e.g. from 2 to 3; an equal
            // or lower level gives false.
            m_VipInfo.VipLvUp = m_VipInfo.VipLevel - m_VipInfo.VipLevelBefor >= 1 ? true : false;
        }

        XmlNode vipNodeTmp = m_xmlDoc.SelectSingleNode("root/vipLvls");
        if (vipNodeTmp != null)
        {
            // vipLvls is read after vipUp, so when both are present its level and points win.
            m_VipInfo.VipLevel = int.Parse(vipNodeTmp.Attributes["lvl"].Value);
            m_VipInfo.VipPoint = int.Parse(vipNodeTmp.Attributes["vp"].Value);

            //汇报facebook-VIP LEVEL1
            if (m_VipInfo.VipLevel > 0 && vipLogEvent)
            {
                try
                {
                    Facebook.Unity.FB.LogAppEvent("vip_player_login_1");
                    vipLogEvent = false;
                }
                catch (Exception e)
                {
                    vipLogEvent = true;
                    Debug.LogError("vip_player_login_1出错" + e.Message);
                }
            }
        }
        
        XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/vipLvls/vipLvl");
        if (nodeList != null)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                // Levels already in VipPowerDic are skipped, so later callbacks keep the first
                // values; nothing in this class clears the dictionary.
                if (!m_VipInfo.VipPowerDic.ContainsKey(int.Parse(nodeList[i].Attributes["lvl"].Value)))
                {
                    m_VipInfo.VipLevelUpExp[i] = int.Parse(nodeList[i].Attributes["vp"].Value);

                    // Nine attributes are joined with "_" in this order, ending with
                    // hourlyCocktail. For example, vp 500 with the rest 1 through 8 gives
                    // "500_1_2_3_4_5_6_7_8".
                    string newValue = nodeList[i].Attributes["vp"].Value + "_" +
                        nodeList[i].Attributes["hourlyBonus"].Value + "_" +
                        nodeList[i].Attributes["dailyBonus"].Value + "_" +
                        nodeList[i].Attributes["cashBack"].Value + "_" +
                        nodeList[i].Attributes["purchase"].Value + "_" +
                        nodeList[i].Attributes["lvlupBonus"].Value + "_" +
                        nodeList[i].Attributes["tournamentPrize"].Value + "_" +
                        nodeList[i].Attributes["earlyAccess"].Value + "_" +
                        nodeList[i].Attributes["hourlyCocktail"].Value;
                    m_VipInfo.VipPowerDic.Add(int.Parse(nodeList[i].Attributes["lvl"].Value), newValue);
                }
            }
        }

        // The event is sent even when the reply held none of the VIP nodes.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VipInfoOk);
    }
    #endregion
}
