/*
 * Keeps the player's friend-gift and invite state in step with a web service. Each public F_
 * method posts a named request through m_ControlMgr.m_WebHelper and hands it a private callback,
 * which parses the XML reply into fields and then raises a game event or shows an alert. All
 * callbacks load their reply into the one shared m_xmlDoc, so it holds only the latest reply
 * parsed. The gift list is rebuilt into m_GiftInfo, keyed by index, and the flags read through the
 * V_ properties are only as current as the last matching reply.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class FriendGiftDB : DataBase
{
    public FriendGiftDB()
    {
    }

    /// <summary>
    /// This flag is set and read from outside; no method in this class changes it.
    /// </summary>
    public bool V_InviteSuccess
    {
        get { return this.m_inviteSuccess; }
        set { this.m_inviteSuccess = value; }
    }

    public int V_GiftItemNum
    {
        // Counts distinct gift indexes from the last list reply, so duplicates dropped by
        // GiftInfo_CallBack are not counted.
        get { return this.m_GiftInfo.Count; }
    }

    public bool V_IsCanSendGift
    {
        // Reflects the last isSendGift reply and stays false until one has been parsed.
        get { return this.m_IsCanSendGift; }
    }

    public bool V_IsFBFriendInvited
    {
        get { return this.m_ifGetFBInviteInfo; }
    }

    public int V_FBFriendInvitedID
    {
        get { return this.m_getFBInviteID; }
    }

    public string V_FBFriendInvitedNum
    {
        get { return this.m_getFBInviteNum; }
    }

    public string V_FBFriendInvitedBonus
    {
        get { return this.m_getFBInviteBonus; }
    }

    /// <summary>
    /// These DataBase hooks are left empty, so this class loads nothing up front and only fills its
    /// state from reply callbacks.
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

    public override void F_ReSetData()
    {
    }

    public void F_GetGiftInfo()
    {
        NetManager.RequestCallbackStringTable outCallback = GiftInfo_CallBack;
        // No parameters are sent, and the reply is handled later in GiftInfo_CallBack.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getGiftList", null, outCallback, false);
    }

    private void GiftInfo_CallBack(string xml)
    {
        // LoadXml throws on a malformed reply, and that happens before anything is cleared or
        // parsed.
        m_xmlDoc.LoadXml(xml);
        Debug.LogError("GiftInfo_CallBack:" + xml);
        XmlNodeList nodelist = m_xmlDoc.SelectNodes("root/gift");
        if (nodelist != null)
        {
            // The list is cleared before it is rebuilt, so gifts absent from this reply disappear.
            // The event below still fires when the reply has zero gift nodes.
            this.m_GiftInfo.Clear();
            for (int i = 0; i < nodelist.Count; i++)
            {
                GiftItem item = new GiftItem();
                // Every attribute is required: a missing one makes .Value throw, and int.Parse
                // throws on a non-numeric index, ptype or gtype.
                item.index = int.Parse(nodelist[i].Attributes["index"].Value);
                item.giftId = nodelist[i].Attributes["glid"].Value;
                item.FBId = nodelist[i].Attributes["fid"].Value;
                // A ptype of "0" gives isCanBack true, and any other number, such as "2", gives
                // false.
                item.isCanBack = (int.Parse(nodelist[i].Attributes["ptype"].Value) == 0);
                item.Gval = nodelist[i].Attributes["value"].Value;
                item.type = int.Parse(nodelist[i].Attributes["gtype"].Value);
                // On a repeated index the first gift is kept, and later ones are logged and
                // skipped.
                if (this.m_GiftInfo.ContainsKey(item.index))
                {
                    Debug.LogError("接收礼物有重复序号的信息，序号为：" + item.index);
                    continue;
                }
                this.m_GiftInfo.Add(item.index, item);
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectGiftInfoOk, null, null);
        }
    }

    public void F_SendFriendGift(string Friends)
    {
        Hashtable tabData = new Hashtable();


        NetManager.RequestCallbackStringTable outCallback = SendGift_CallBack;
        // Friends goes out as one string under fid, aid is the account taken from m_LvDB, and gid
        // is fixed at "0".
        tabData.Add("fid", Friends);
        tabData.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        tabData.Add("gid", "0");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSendGift", tabData, outCallback, false);
    }

    private void SendGift_CallBack(string xml)
    {
        this.m_xmlDoc.LoadXml(xml);
        Debug.LogError("getSendGift_CallBack:" + xml);
        XmlNode nodelist = this.m_xmlDoc.SelectSingleNode("result");

        if (nodelist != null)
        {
            // The alert return value is set to forgo before either message box is shown.
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
            int num = int.Parse(nodelist.Attributes["suc"].Value);
            // A suc of 0 picks text ids 30005 and 30006, and any other value picks 30007 and
            // 30008. The two texts are joined with "^" into one string for F_ShowAlert.
            if (num == 0)
            {
                string text = m_ControlMgr.m_DBMgr.F_GetStrById(30005);
                string text2 = m_ControlMgr.m_DBMgr.F_GetStrById(30006);
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, text + "^" + text2, null, string.Empty, false);
            }
            else
            {
                string text3 = m_ControlMgr.m_DBMgr.F_GetStrById(30007);
                string text4 = m_ControlMgr.m_DBMgr.F_GetStrById(30008);
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MessageBox, text3 + "^" + text4, null, string.Empty, false);
            }
        }
    }

    public void F_CollectGift(string giftId)
    {
        Hashtable tabData = new Hashtable();
        NetManager.RequestCallbackStringTable outCallback = Collect_CallBack;
        tabData.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        tabData.Add("gid", giftId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCollectGift", tabData, outCallback, false);
    }

    private void Collect_CallBack(string xml)
    {
        this.m_xmlDoc.LoadXml(xml);
        XmlNode nodelist = this.m_xmlDoc.SelectSingleNode("result");
        if (nodelist != null)
        {
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
            int num = int.Parse(nodelist.Attributes["suc"].Value);
            // plg is passed to m_LvDB as the player's point value. The same CollectGiftInfoOk
            // event raised after a gift-list load then fires.
            int point = int.Parse(nodelist.Attributes["plg"].Value);
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(point);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectGiftInfoOk, null, null);
        }
    }

    public void F_IsSendGift()
    {
        NetManager.RequestCallbackStringTable outCallback = IsSend_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", null, outCallback, false);
    }

    private void IsSend_CallBack(string xml)
    {
        this.m_xmlDoc.LoadXml(xml);
        XmlNodeList nodelist = this.m_xmlDoc.SelectNodes("root/gif");
        if (nodelist != null)
        {
            // Each gif node overwrites the flag, so only the last node's num decides: num 3 gives
            // true and 0 gives false. With no nodes the previous value stays.
            for (int i = 0; i < nodelist.Count; i++)
            {
                this.m_IsCanSendGift = (int.Parse(nodelist[i].Attributes["num"].Value) > 0);
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSendInfoOk, null, null);
        }
    }

    public void F_FBInviteFriend(string friendList)
    {
        Hashtable tabData = new Hashtable();
        tabData.Add("invite", friendList);
        // The type value is fixed at "1".
        tabData.Add("type", "1");
        Debug.LogError("F_FBInviteFriend");
        NetManager.RequestCallbackStringTable outCallback = Invite_CallBack;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getInviteFriend", tabData, outCallback, false);
        // InviteSuccessOk is raised as soon as the request is posted, not from Invite_CallBack,
        // which only logs the reply.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessOk, null, null);
    }

    private void Invite_CallBack(string xml)
    {
        Debug.Log("服务器收到邀请" + xml);
    }

    /// <summary>
    /// Unlike the other callbacks this one is public, and no method in this class posts a request
    /// that routes to it.
    /// </summary>
    public void FBInviteInfo_CallBack(string xml)
    {
        this.m_xmlDoc.LoadXml(xml);
        XmlNodeList nodelist = this.m_xmlDoc.SelectNodes("root/win");
        if (nodelist != null)
        {
            // With an empty node list m_ifGetFBInviteInfo is cleared, and GetFBInvite still fires.
            if (nodelist.Count > 0)
            {
                // With several win nodes, the three fields end up holding the last node's bid,
                // value and bonus.
                for (int i = 0; i < nodelist.Count; i++)
                {
                    this.m_getFBInviteID = int.Parse(nodelist[i].Attributes["bid"].Value);
                    this.m_getFBInviteNum = nodelist[i].Attributes["value"].Value;
                    this.m_getFBInviteBonus = nodelist[i].Attributes["bonus"].Value;
                }
                this.m_ifGetFBInviteInfo = true;
            }
            else
            {
                this.m_ifGetFBInviteInfo = false;
            }
        }
        else
        {
            this.m_ifGetFBInviteInfo = false;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBInvite, null, null);
    }

    /// <summary>
    /// Keyed by GiftItem.index and filled only by GiftInfo_CallBack.
    /// </summary>
    private Dictionary<int, GiftItem> m_GiftInfo = new Dictionary<int, GiftItem>();

    /// <summary>
    /// Shared by every callback. Setting XmlResolver to null stops the document from resolving
    /// external resources such as DTDs while it loads.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument { XmlResolver = null };

    private bool m_IsCanSendGift;

    private bool m_inviteSuccess;

    private bool m_ifGetFBInviteInfo;

    private int m_getFBInviteID;

    private string m_getFBInviteNum;

    private string m_getFBInviteBonus;

    /// <summary>
    /// One parsed gift node: index comes from index, giftId from glid, FBId from fid, type from
    /// gtype, and Gval from value as raw text.
    /// </summary>
    public class GiftItem
    {
        public GiftItem()
        {
        }

        public int index;

        public string giftId;

        public string FBId;

        public bool isCanBack;

        public int type;

        public string Gval;
    }
}
