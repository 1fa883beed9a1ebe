/*
 * Keeps shop catalog data parsed from server XML, and sends in-app purchase receipts to the server
 * for checking and handles the replies. F_GetShopInfo posts a "mall" request. ShopInfo_CallBack
 * splits the reply into diamond, prop, pay-info, free-coin, monthly and pay-item sections, then
 * fires ShopOk. Each purchase flow pairs a sender, which posts receipt data (status "1" in the
 * senders named ...False, "0" in the others that send a status), with a callback that applies
 * gold, VIP data, tracking and events. The retrying senders cache pid, receipt, signature and desc
 * in private fields. Their callbacks resend those on an empty reply, counting attempts in
 * ReConnectTime. Most callbacks parse into the one shared m_xmlDoc.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using Facebook.Unity;
using UnityEngine;


/// <summary>
/// 商城数据库
/// </summary>
public class ShopDB : DataBase
{
    #region 内部类定义
    /// <summary>
    /// 商城商品
    /// </summary>
    public class ShopItem            
    {
        /// <summary>
        /// Key of this item in m_ShopInfo, taken from the pay node's index attribute. When two pay
        /// nodes share an index, only the first one is kept.
        /// </summary>
        public int index;
        /// <summary>
        /// Product id copied as-is from the pay node's pid attribute.
        /// </summary>
        public string Pid;
        /// <summary>
        /// Parsed with long.Parse from the pay node's value attribute, so a value that is missing
        /// or not numeric aborts ShopInfo_CallBack partway through the pay list.
        /// </summary>
        public long GoldNum;
        /// <summary>
        /// Kept as the raw text of the free attribute; it is not converted to a number or a bool.
        /// </summary>
        public string freeBet;
        /// <summary>
        /// Parsed with long.Parse from the pay node's pvalue attribute, the same way as GoldNum.
        /// </summary>
        public long GiveNum;
        /// <summary>
        /// Display text built by putting "$" in front of the price attribute, so a price of "4.99"
        /// is stored as "$4.99".
        /// </summary>
        public string NeedMoney;//需要的钱
        public int type;
        /// <summary>
        /// Raw string from the pay node's vippo attribute. It is not parsed, so malformed text
        /// passes through unchanged.
        /// </summary>
        public string AddVipExp;//增加的VIP经验。
    }


    /// <summary>
    /// 钻石商品商品
    /// </summary>
    public class DiamItem
    {
        /// <summary>
        /// The three fields come from the diam, pid and price attributes of one diam node. Only
        /// DiamNum is parsed (int.Parse); pid and price stay text.
        /// </summary>
        public string DiamPid;
        public int DiamNum;
        public string DiamPrice;

    }

    /// <summary>
    /// 道具商品
    /// </summary>
    public class PropItem
    {
        /// <summary>
        /// All four fields are filled by int.Parse from an item node's id, pid, num and diam
        /// attributes. A missing or non-numeric attribute throws out of PropInfo_CallBack, and that
        /// prop type is then not added.
        /// </summary>
        public int PropId;   //序号1 2 3
        public int PropPid;//连续or2x，+20%luckymix......
        public int PropNum;//数量
        public int PropDiam;//需要钻石数量

    }
    #endregion
    
    

    #region 私有成员
    /// <summary>
    /// Pay items keyed by their index attribute. The table is cleared and rebuilt on every
    /// ShopInfo_CallBack that reaches the pay section, and it is read through F_GetItemByIndex and
    /// V_ShopItemNum.
    /// </summary>
    private Dictionary<int, ShopItem> m_ShopInfo = new Dictionary<int, ShopItem>();
    /// <summary>
    /// Prop item lists keyed by the prop attribute of a mall node. Nothing in this class removes an
    /// entry, so once a type is stored, later replies for that type are ignored.
    /// </summary>
    private Dictionary<int, List<PropItem>> m_PropInfo = new Dictionary<int, List<PropItem>>();

    /// <summary>
    /// Diamond items in reply order. The list is replaced only when a reply holds at least one diam
    /// node; a reply without diam nodes leaves the old list in place.
    /// </summary>
    private List<DiamItem> m_DiamInfo = new List<DiamItem>();


    private bool m_IfShopProp = false;//使用道具购买的时候，是商城界面还是Shop界面回调.

    /// <summary>
    /// One parse buffer shared by ShopInfo_CallBack and every purchase callback. Each LoadXml
    /// discards the previous content, so nodes taken from it must not be kept past the current
    /// callback. With XmlResolver null, external DTDs and entities are not fetched.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument() { XmlResolver = null };

    #endregion

    #region 公共成员
    /// <summary>
    /// The ShopMonthBuy_* values mirror the root/monthly node. value, vippo, price and pid are
    /// filled only for type "buy"; canGet and coins are filled only for type "get". The fields of
    /// the other type are zeroed.
    /// </summary>
    public long ShopMonthBuy_value;
    public long ShopMonthBuy_vippo;
    public float ShopMonthBuy_price;
    public long ShopMonthBuy_coins;
    /// <summary>
    /// Set from payinfo's extra attribute with float.Parse. If a reply has no extra attribute, the
    /// previous value stays.
    /// </summary>
    public float V_ShopInfoExtra;
    /// <summary>
    /// Set from payinfo's special attribute, or string.Empty when a payinfo node lacks it.
    /// </summary>
    public string V_BuyEffect;
    /// <summary>
    /// Gold amount from the latest verified purchase reply ("gold" attribute). The ...False
    /// callbacks set it back to 0.
    /// </summary>
    public long V_GetGold;
    /// <summary>
    /// V_VipBonus, V_FirstBuy and V_NorGold are written only when a reply has isSuc 0, in the wheel
    /// callbacks, CheckBuy_CallBack and CheckBuy_CallBack2. They keep old values otherwise.
    /// </summary>
    public long V_VipBonus;
    public long V_FirstBuy;
    public long V_NorGold;
    /// <summary>
    /// Set from the reply's index attribute when isSuc is 0, in the race callbacks and in
    /// CheckBuy_CallBackSpinTurntable2.
    /// </summary>
    public int V_RaceIndex;
    /// <summary>
    /// Counts consecutive empty "&lt;root&gt;&lt;/root&gt;" replies in the current purchase flow
    /// and is sent as rcTime. It returns to 0 on a processed result, or when a sender is called
    /// with IfDisConnect true; that reset happens after the value has already been put into the
    /// request.
    /// </summary>
    public int ReConnectTime;

    /// <summary>
    /// The four strings below come from the payinfo node. The background is nbg when that attribute
    /// exists, otherwise bg.
    /// </summary>
    public string V_ShopDesc = string.Empty;
    public string V_ShopBGPic = string.Empty;
    public string V_ShopBuyPic = string.Empty;
    public string V_ShopClosePic = string.Empty;
    /// <summary>
    /// Set from payinfo's id and later sent as payid by F_CheckBuyAmazonIsSuccess.
    /// ShopInfo_CallBack must run first, or that request carries an empty string.
    /// </summary>
    public string V_ShopInfoId = string.Empty;
    /// <summary>
    /// The monthly state is kept as the text "false", "buy" or "get", not as a bool. "false" means
    /// the last mall reply had no monthly node.
    /// </summary>
    public string ShopMonthBuy_type = "false";
    public string ShopMonthBuy_canGet = "false";
    public string ShopMonthBuy_pid = string.Empty;
    /// <summary>
    /// Raw value attribute of root/freeCoins. If a later reply has no freeCoins node, the old value
    /// is kept.
    /// </summary>
    public string V_ShopCoins = string.Empty;
    public string hasCollectCoins = "false";
    #endregion

    #region 基类方法
    /// <summary>
    /// These base hooks do nothing here. Shop data arrives only through F_GetShopInfo and the
    /// callbacks below.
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
    #endregion

    #region 属性
    /// <summary>
    /// 商品数量
    /// </summary>
    public int V_ShopItemNum
    {
        get { return this.m_ShopInfo.Count; }
    }

    /// <summary>
    /// 钻石商品数量
    /// </summary>
    public int V_DiamItemNum
    {
        get { return this.m_DiamInfo.Count; }
    }

    public bool V_IfShopProp
    {
        get { return m_IfShopProp; }
        set { m_IfShopProp = value; }
    }
    #endregion

    /****************** 获取服务器信息 ****************/
    #region

    public List<ShopDB.DiamItem> F_GetDiamItemByIndex()
    {
        // Returns the live m_DiamInfo list, not a copy: a later DiamInfo_CallBack refills the same
        // object, and changes made by a caller alter the stored data. When there are no items it
        // returns null, not an empty list.
        if (this.m_DiamInfo.Count > 0)
        {
            return this.m_DiamInfo;
        }
        return null;
    }

    /// <summary>
    /// 钻石信息返回
    /// </summary>
    public void DiamInfo_CallBack(string xml)
    {
        Debug.Log("收到DiamInfo返回值：" + xml);
        // Uses its own XmlDocument because ShopInfo_CallBack calls this while it is still reading
        // m_xmlDoc. Loading into the shared buffer here would replace the document the caller is
        // reading.
        XmlDocument _doc = new XmlDocument() { XmlResolver = null };
        _doc.LoadXml(xml);

        // The input is the OuterXml of a diams element, so diams is the document root and this
        // path lists its diam children.
        XmlNodeList _diamNodes = _doc.SelectNodes("diams/diam");
        if (_diamNodes != null && _diamNodes.Count > 0)
        {
            // The clear happens only after at least one diam node is found, so an empty section
            // never wipes the list.
            this.m_DiamInfo.Clear();
            for (int i = 0; i < _diamNodes.Count; i++)
            {
                DiamItem di = new DiamItem();
                // A missing diam, pid or price attribute throws here after the Clear, so the list
                // keeps only the items added before the bad node.
                di.DiamNum = int.Parse(_diamNodes[i].Attributes["diam"].Value);
                di.DiamPid = _diamNodes[i].Attributes["pid"].Value;
                di.DiamPrice = _diamNodes[i].Attributes["price"].Value;

                this.m_DiamInfo.Add(di);
            }
        }
    }

    public List<ShopDB.PropItem> F_GetPropItemByIndex(int index)
    {
        // Returns the stored list itself. An unknown prop type logs an error and returns null, so
        // callers must check for null.
        if (this.m_PropInfo.ContainsKey(index))
        {
            return this.m_PropInfo[index];
        }
        else
        {
            Debug.LogError("无法查到商品信息，序号为：" + index);
            return null;
        }
    }

    /// <summary>
    /// 道具信息返回
    /// </summary>
    public void PropInfo_CallBack(string xml)
    {
        Debug.Log("收到PropInfo返回值：" + xml);
        int _propType = 0;
        XmlDocument _doc = new XmlDocument() { XmlResolver = null };
        // Parsed into a local document for the same reason as DiamInfo_CallBack: the caller is
        // still reading m_xmlDoc.
        _doc.LoadXml(xml);

        XmlNode _mallNode = _doc.SelectSingleNode("mall");
        // The input is one mall element, which is the root here. Without a prop attribute the
        // fragment is skipped.
        if (_mallNode != null && _mallNode.Attributes["prop"] != null)
        {
            _propType = int.Parse(_mallNode.Attributes["prop"].Value);
            // Only the first list seen for a prop type is stored; a repeated type, in the same
            // reply or a later one, is dropped.
            if (!this.m_PropInfo.ContainsKey(_propType))
            {
                List<PropItem> _items = new List<PropItem>();
                XmlNodeList _itemNodes = _doc.SelectNodes("mall/item");
                // The list is added only if the mall has item nodes. An empty mall leaves the type
                // absent, so a later reply can still fill it.
                if (_itemNodes != null && _itemNodes.Count > 0)
                {
                    _items.Clear();
                    for (int i = 0; i < _itemNodes.Count; i++)
                    {
                        PropItem pi = new PropItem();
                        pi.PropId = int.Parse(_itemNodes[i].Attributes["id"].Value);
                        pi.PropPid = int.Parse(_itemNodes[i].Attributes["pid"].Value);
                        pi.PropNum = int.Parse(_itemNodes[i].Attributes["num"].Value);
                        pi.PropDiam = int.Parse(_itemNodes[i].Attributes["diam"].Value);

                        _items.Add(pi);
                    }
                    this.m_PropInfo.Add(_propType, _items);
                }
            }
        }
    }


    public void F_GetShopInfo()
    {
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(this.ShopInfo_CallBack);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_LevelShop != null)
        {
            Hashtable _table = new Hashtable();
            _table.Add("more", m_ControlMgr.m_DBMgr.m_LvDB.V_LevelShop);
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("mall", _table, CallBack, false);
            m_ControlMgr.m_DBMgr.m_LvDB.V_LevelShop = null;
        }
        else
        {
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("mall", null, CallBack, false);
        }

    }



    /// <summary>
    /// 商城信息返回
    /// </summary>
    /// <param name="xml"></param>
    public void ShopInfo_CallBack(string xml)
    {
        Debug.Log("收到商城返回值：" + xml);
        // LoadXml throws on malformed XML before any field in this class changes, so a bad reply
        // leaves the previous shop data in place.
        m_xmlDoc.LoadXml(xml);


        //根节点
        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/diams");
        if (_rootNode != null)
        {
            // Called through the manager's m_ShopDB reference, not this, and given only the diams
            // subtree as a string.
            m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack(_rootNode.OuterXml);

        }
        // Each root/mall element is passed separately, so one reply can register several prop
        // types.
        XmlNodeList _rootNodes = m_xmlDoc.SelectNodes("root/mall");
        if (_rootNodes != null)
        {
            for (int i = 0; i < _rootNodes.Count; i++)
            {
                m_ControlMgr.m_DBMgr.m_ShopDB.PropInfo_CallBack(_rootNodes[i].OuterXml);
            }
        }
        // All payinfo nodes are read in order, and each one overwrites the same fields, so the
        // last node's values are kept. Its desc, bg and id attributes are required; a missing one
        // throws.
        _rootNodes = m_xmlDoc.SelectNodes("root/payinfo");
        if (_rootNodes != null)
        {
            for (int i = 0; i < _rootNodes.Count; i++)
            {
                V_ShopDesc = _rootNodes[i].Attributes["desc"].Value;
                V_ShopBGPic = _rootNodes[i].Attributes["bg"].Value;
                // nbg, when present, replaces bg as the background image.
                if (_rootNodes[i].Attributes["nbg"] != null)
                {
                    V_ShopBGPic = _rootNodes[i].Attributes["nbg"].Value;
                }
                V_ShopInfoId = _rootNodes[i].Attributes["id"].Value;


                if (_rootNodes[i].Attributes["special"] != null)
                {
                    V_BuyEffect = _rootNodes[i].Attributes["special"].Value;
                }
                else
                {
                    V_BuyEffect = string.Empty;
                }
                // extra is optional. Without it, V_ShopInfoExtra keeps its value from an earlier
                // reply.
                if (_rootNodes[i].Attributes["extra"] != null)
                {

                    V_ShopInfoExtra = float.Parse(_rootNodes[i].Attributes["extra"].Value);
                }
            }

        }
        _rootNode = m_xmlDoc.SelectSingleNode("root/freeCoins");
        if (_rootNode != null)
        {
            V_ShopCoins = _rootNode.Attributes["value"].Value;

        }
        //免费月卡信息
        _rootNode = m_xmlDoc.SelectSingleNode("root/monthly");
        // Three cases: type "buy" fills the purchase fields, type "get" fills the claim fields,
        // and no node resets everything. Any other type value changes only ShopMonthBuy_type and
        // leaves the remaining fields as they were.
        if (_rootNode != null)
        {
            ShopMonthBuy_type = _rootNode.Attributes["type"].Value;

            // Purchase case: pid, value, vippo and price are read, and canGet and coins are
            // zeroed. For example value="100" and price="9.99" give ShopMonthBuy_value 100 and
            // ShopMonthBuy_price 9.99f.
            if (ShopMonthBuy_type == "buy")
            {
                ShopMonthBuy_pid = _rootNode.Attributes["pid"].Value;
                ShopMonthBuy_canGet = "false";
                ShopMonthBuy_value = long.Parse(_rootNode.Attributes["value"].Value);
                ShopMonthBuy_vippo = long.Parse(_rootNode.Attributes["vippo"].Value);
                ShopMonthBuy_price = float.Parse(_rootNode.Attributes["price"].Value);
                ShopMonthBuy_coins = 0;
            }
            // Claim case: canGet and coins are read and the purchase fields are zeroed, so the
            // monthly values from only one case are set at a time.
            if (ShopMonthBuy_type == "get")
            {
                ShopMonthBuy_pid = string.Empty;
                ShopMonthBuy_canGet = _rootNode.Attributes["canGet"].Value;
                ShopMonthBuy_value = 0;
                ShopMonthBuy_vippo = 0;
                ShopMonthBuy_price = 0;
                ShopMonthBuy_coins = long.Parse(_rootNode.Attributes["coins"].Value);

            }


        }
        else
        {
            // With no monthly node, every monthly field goes back to its empty default, so stale
            // data from an earlier reply does not remain.
            ShopMonthBuy_type = "false";
            ShopMonthBuy_canGet = "false";
            ShopMonthBuy_pid = string.Empty;
            ShopMonthBuy_value = 0;
            ShopMonthBuy_vippo = 0;
            ShopMonthBuy_price = 0;
            ShopMonthBuy_coins = 0;
        }


        //得到支付信息
        _rootNodes = m_xmlDoc.SelectNodes("root/pay");
        if (_rootNodes != null)
        {
            // The table is rebuilt from scratch, so an item missing from this reply disappears
            // from the shop.
            this.m_ShopInfo.Clear();

            for (int i = 0; i < _rootNodes.Count; i++)
            {

                ShopItem si = new ShopItem();
                // Every pay node needs index, pid, price, value, free, pvalue and vippo. A missing
                // attribute throws, leaving a partly filled table, and ShopOk is not sent.
                si.index = int.Parse(_rootNodes[i].Attributes["index"].Value);
                si.Pid = _rootNodes[i].Attributes["pid"].Value;
                si.NeedMoney = "$" + _rootNodes[i].Attributes["price"].Value;
                si.GoldNum = long.Parse(_rootNodes[i].Attributes["value"].Value);
                si.freeBet = _rootNodes[i].Attributes["free"].Value;
                si.GiveNum = long.Parse(_rootNodes[i].Attributes["pvalue"].Value);
                si.AddVipExp = _rootNodes[i].Attributes["vippo"].Value;//增加VIP经验

                // A duplicate index is logged and skipped, so the first node with that index wins.
                if (this.m_ShopInfo.ContainsKey(si.index))
                {
                    Debug.LogError("商城有重复序号的信息，序号为：" + si.index);
                }
                else
                {
                    this.m_ShopInfo.Add(si.index, si);
                }
            }
            // Sent after the table is rebuilt, so listeners can read V_ShopItemNum and
            // F_GetItemByIndex straight away.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ShopOk, null, null);
            

        }
    }


    public ShopDB.ShopItem F_GetItemByIndex(int index)
    {
        // Same lookup rule as F_GetPropItemByIndex: an unknown index logs an error and returns
        // null.
        if (this.m_ShopInfo.ContainsKey(index))
        {
            return this.m_ShopInfo[index];
        }
        else
        {
            Debug.LogError("无法查到商品信息，序号为：" + index);
            return null;
        }
    }

    //得到布尔值，判断是否购买 购物 或者购买成功（显示成功界面 然后发送信息验证）.
    public void F_CheckBuyIsSuccessPigFalse(string PidId, string Json, string sign = "" , string Desc = "")
    {
        // Status-"1" version of the pig purchase. It posts getPiggyPay with the caller's desc and
        // does not cache pid, receipt or signature, so its callback never retries.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBackPig);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "1");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", Desc);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", _tabel, CallBack, false);

        // Tracked as soon as the request is posted, before any reply arrives.
        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
    }
    public void F_CheckBuyIsSuccessSpinTurntableFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        // Status-"1" version for winMultiplyPay. PayOver fires right after posting; its callback
        // only sends CheckPay.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBackSpinTurntable);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "1");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", Desc);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("winMultiplyPay", _tabel, CallBack, false);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
    }


    void CheckBuyFalse_CallBackPig(string xml)
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("after_send_belravex_false", "GoogleBUY", "GoogleBUY", 1);
        // The reply goes to VipDB unchanged whether or not it holds a result node. The result node
        // only chooses which debug line is logged.
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");

        if (_rootNode != null)
        {
            Debug.Log("成功");
        }
        else
        {
            Debug.Log("失败");
        }

        ///重置值
        V_GetGold = 0;
        // These three steps run for every reply: gold is zeroed, CheckPay and PayOver fire, and
        // the ShopPayEnd alert opens with "false".
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
    }
    void CheckBuyFalse_CallBackSpinTurntable(string xml)
    {
        // Same handling as the pig version, but only CheckPay fires; PayOver was already sent by
        // the sender.
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");

        if (_rootNode != null)
        {
            Debug.Log("成功");
        }
        else
        {
            Debug.Log("失败");
        }

        ///重置值
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    //神哪转盘
    public void F_CheckBuyIsSuccessSpinTurntable(string PidId, string Json, string sign = "", bool IfDisConnect = false)
    {
        // Retrying sender for winMultiplyPay. It sends status "0", desc "MUL" and the current
        // ReConnectTime, then caches the purchase so CheckBuy_CallBackSpinTurntable can resend it.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackSpinTurntable);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "MUL");

        // rcTime carries the number of empty replies seen so far. On a retry it is 1 to 4; on a
        // first call it is whatever count was left.
        _tabel.Add("rcTime", ReConnectTime);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("winMultiplyPay", _tabel, CallBack, false);
        // The reset comes after rcTime was added, so it affects only later requests. Retries pass
        // false, so the count keeps growing through the retry loop.
        if (IfDisConnect)
        {
            ///重置连接次数.
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
        }



        //储存此购买信息，以供当购买失败时 进行购买验证
        this.m_PidId = PidId;
        // These cached values, together with m_PidId, are what the callback resends on an empty
        // reply. The success path logs them and then clears them.
        this.m_Json = Json;
        this.m_Sign = sign;
        this.m_Desc = "MUL";
    }

    //神哪转盘2
    public void F_CheckBuyIsSuccessSpinTurntable2False(string PidId, string Json, string sign = "", string Desc = "")
    {
        Debug.Log("发送购买验证,json为:" + Json);
        // Status-"1" version for luckySpinPay. Its callback tracks success or failure, zeroes
        // V_GetGold and sends CheckPay.
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuySpinTurntable2_CallBack);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "1");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", Desc);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("luckySpinPay", _tabel, CallBack, false);

        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
    }

    public void F_CheckBuyIsSuccessSpinTurntable2(string PidId, string Json, string sign = "", bool IfDisConnect = false)
    {
        Debug.Log("发送购买验证,json为:" + Json);
        // Retrying sender for luckySpinPay with desc "SUPER_MEGA". The retry loop and counter
        // rules are the same as F_CheckBuyIsSuccessSpinTurntable.
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackSpinTurntable2);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "SUPER_MEGA");

        _tabel.Add("rcTime", ReConnectTime);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("luckySpinPay", _tabel, CallBack, false);
        if (IfDisConnect)
        {
            ///重置连接次数.
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
        }




        //储存此购买信息，以供当购买失败时 进行购买验证
        this.m_PidId = PidId;
        this.m_Json = Json;
        this.m_Sign = sign;
        this.m_Desc = "TOUR_MEGA";
    }


    //神猪
    public void F_CheckBuyIsSuccessPig(string PidId, string Json, string sign = "", bool IfDisConnect = true)
    {
        // Retrying sender for getPiggyPay. IfDisConnect defaults to true here, so a direct call
        // also stores a purchase record in SettingDB. Retries from CheckBuy_CallBackPig pass false
        // and add no further record.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackPig);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "PIGY");

        _tabel.Add("rcTime", ReConnectTime);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", _tabel, CallBack, false);
        if (IfDisConnect)
        {
            ///重置连接次数.
            ReConnectTime = 0;
            //记认证登记
            SettingDB.PuchaseInfo _purchaseInfo = new SettingDB.PuchaseInfo();
            // Type-1 records keep receipt, signature, pid and "PIGY" in that order. Type-3 records
            // from F_CheckBuyIsSuccess keep desc third and pid fourth, so a reader must check
            // PurchaseType before using the values.
            _purchaseInfo.PurchaseType = 1;
            _purchaseInfo.PurchaseValue1 = Json;
            _purchaseInfo.PurchaseValue2 = sign;
            _purchaseInfo.PurchaseValue3 = PidId;
            _purchaseInfo.PurchaseValue4 = "PIGY";
            m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(_purchaseInfo);
        }




        //储存此购买信息，以供当购买失败时 进行购买验证
        this.m_PidId = PidId;
        this.m_Json = Json;
        this.m_Sign = sign;
        this.m_Desc = "PIGY";
    }
    public void F_CheckBuyIsSuccessPig2(string PidId, string Json, string sign = "")
    {
        // Single-shot pig verification. It sends rcTime -1 and caches only m_Desc;
        // CheckBuy_CallBackPig2 does not retry on an empty reply.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackPig2);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "PIGY");

        _tabel.Add("rcTime", -1);
        m_Desc = "PIGY";

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", _tabel, CallBack, false);

        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0", "IAP_BUY", "IAP_BUY", 1);

    }

    void CheckBuy_CallBackPig2(string xml)
    {

        // LoadXml is outside the try, so malformed XML throws to the caller instead of being
        // tracked as handle_response_secondtime_false.
        m_xmlDoc.LoadXml(xml);

        try
        {

            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
            Debug.Log("购买回调：" + xml);

            XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
            if (_rootNode != null)
            {
                // Stays 0 when no mission is active, so the log string always has a numeric G
                // field.
                int _misID = 0;
                
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }


                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                // Analytics line built by joining key:value pairs with "|". The values are read at
                // this moment, before any gold from this purchase is applied.
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
                   + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
                   + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                   + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
                   + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
                   + "|B:" + 0
                    + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                    + "|D:" + 0);


                // Price defaults to "0" when the result node has no price attribute.
                string _price = "0";
                if (_rootNode.Attributes["price"] != null)
                {
                    _price = _rootNode.Attributes["price"].Value;

                }

                m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);

                // The stored record is removed before the repeat check, so a reply marked repeat
                // also clears it.
                m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();

                // A reply marked repeat stops here: no gold is applied and no CheckPay or PayOver
                // is sent.
                if (_rootNode.Attributes["repeat"] != null)
                {


                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                    return;
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
                    long _Coins = long.Parse(_rootNode.Attributes["plg"].Value);
                    //限时猪猪的珊瑚金币值
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);

                    // OnlyAddCoinAdmin is sent with the gold amount as text before the balance
                    // check, so it fires even when the local balance already matches plg.
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                    // Gold is applied only if local points differ from the server's plg. For
                    // example, local 1000 with plg 1500 and gold 500 passes 500 to
                    // F_ChangePlayerPointOnly; local 1500 leaves points untouched.
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _Coins)
                    {

                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success", "IAP_BUY", "IAP_BUY", 1);

                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                        {
                            _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                        }

                        //log分析数据
                        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                        + "|M:" + 0 + "|G:" + _misID + "|E:" + 3 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _Coins + "|O:" + 0);
                    }
                    else
                    {

                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
                    }
                }

            }


        }
        catch
        {
            // Any exception inside the try, such as a missing plg or gold attribute, is only
            // tracked here; nothing else happens.
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
        }

    }



    void CheckBuy_CallBackSpinTurntable(string xml)
    {
        // An exact match on "<root></root>" marks an empty reply. Any other text, even the same
        // element written another way, goes to the processing branch.
        if (xml == "<root></root>")
        {
            ReConnectTime++;

            // Trace: the first empty reply makes the count 1, calls PayForTryAgain and resends.
            // Counts 2 to 4 resend without it. The fifth empty reply reaches the == 5 branch,
            // which stops retrying. That is five requests in total.
            if (ReConnectTime < 5)
            {
                if (ReConnectTime == 1)
                {
                    m_ControlMgr.m_PhoneHelper.PayForTryAgain();
                }
                F_CheckBuyIsSuccessSpinTurntable(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 5)
            {
                // After five empty replies, retrying ends with PayForTryAgainFail and PayOver. The
                // cached purchase fields are not cleared here.
                m_ControlMgr.m_PhoneHelper.PayForTryAgainFail();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);

            }
        }
        else
        {
            // A reply whose MD5 hash is already in PayTryAgainList is dropped before any
            // processing, so no gold, events or tracking follow from it.
            if (m_ControlMgr.m_PhoneHelper.PayTryAgainList.Contains(m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(xml)))
            {
                return;
            }
            m_ControlMgr.m_PhoneHelper.PaySuccess(xml);
            // Only this flow also hands the raw reply to SettingDB.SpinTurntable, and it does so
            // before parsing.
            m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable(xml);

            m_xmlDoc.LoadXml(xml);

            try
            {

                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
                Debug.Log("购买回调：" + xml);

                XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
                if (_rootNode != null)
                {
                    // F_SendChartboost is called before the cached fields are cleared on the next
                    // lines; with the order reversed it would receive empty strings.
                    m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                    ///清空之前储存的信息.
                    ReConnectTime = 0;
                    // Clearing the cache ends the purchase, so a later empty reply would resend
                    // empty values.
                    m_PidId = string.Empty;
                    m_Json = string.Empty;
                    m_Sign = string.Empty;
                    m_Desc = string.Empty;

                    long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    }

                    // isSuc reuses the _plg variable. Zero picks the alert_success tracking and
                    // anything else alert_false; CheckPay follows either way.
                    _plg = int.Parse(_rootNode.Attributes["isSuc"].Value);
                    if (_plg == 0)
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                    }
                    else
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                    }
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
                }
                // PayOver follows every parsed reply, even one without a result node. If an
                // exception reaches the empty catch below, it is skipped silently.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            catch
            {
            }
        }
    }
    void CheckBuy_CallBackSpinTurntable2(string xml)
    {

        if (xml == "<root></root>")
        {
            ReConnectTime++;

            if (ReConnectTime < 5)
            {
                if (ReConnectTime == 1)
                {
                    m_ControlMgr.m_PhoneHelper.PayForTryAgain();
                }
                // The tracking name gets the count appended, so the second empty reply logs
                // "call_belravex_again2".
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime, "IAP_BUY", "IAP_BUY", 1);
                F_CheckBuyIsSuccessSpinTurntable2(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 5)
            {
                m_ControlMgr.m_PhoneHelper.PayForTryAgainFail();
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);

            }
        }
        else
        {
            if (m_ControlMgr.m_PhoneHelper.PayTryAgainList.Contains(m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(xml)))
            {
                return;
            }
            m_ControlMgr.m_PhoneHelper.PaySuccess(xml);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);
            // From this point the code has no try block, so a missing plg, gold, isSuc or index
            // attribute throws out of the callback before PayOver is sent.
            m_xmlDoc.LoadXml(xml);

                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
                Debug.Log("购买回调：" + xml);

                XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
                if (_rootNode != null)
                {
                    int _misID = 0;

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }


                    m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);

                    string _price = "0";
                    if (_rootNode.Attributes["price"] != null)
                    {
                        _price = _rootNode.Attributes["price"].Value;

                    }
                    m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);
                    // Like the other success paths, the cached values are sent on before being
                    // cleared.
                    m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                    ///清空之前储存的信息.
                    ReConnectTime = 0;
                    m_PidId = string.Empty;
                    m_Json = string.Empty;
                    m_Sign = string.Empty;
                    m_Desc = string.Empty;

                    long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    }

                    _plg = int.Parse(_rootNode.Attributes["isSuc"].Value);
                    if (_plg == 0)
                    {
                        UnityEngine.Debug.LogError("充值成功");
                        // On success the reply's index is stored in V_RaceIndex.
                        V_RaceIndex = int.Parse(_rootNode.Attributes["index"].Value);
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("充值失败");
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                    }
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
                // Tracked after PayOver on every reply that gets this far, whatever the result.
                m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }

    void CheckBuy_CallBackPig(string xml)
    {
        if (xml == "<root></root>")
        {
            ReConnectTime++;

            if (ReConnectTime < 5)
            {
                if (ReConnectTime == 1)
                {
                    m_ControlMgr.m_PhoneHelper.PayForTryAgain();
                }
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime, "IAP_BUY", "IAP_BUY", 1);
                F_CheckBuyIsSuccessPig(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 5)
            {
                m_ControlMgr.m_PhoneHelper.PayForTryAgainFail();
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);

            }
        }
        else
        {
            if (m_ControlMgr.m_PhoneHelper.PayTryAgainList.Contains(m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(xml)))
            {
                return;
            }
            m_ControlMgr.m_PhoneHelper.PaySuccess(xml);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);

            // The stored pig record is removed with DeleteEndPurchase right after the hash check,
            // before the reply is parsed. The non-retrying pig callback uses DeleteLastPurchase.
            m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();

            m_xmlDoc.LoadXml(xml);

            try
            {

                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
                Debug.Log("购买回调：" + xml);

                XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
                if (_rootNode != null)
                {
                    int _misID = 0;

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }


                    m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                    // Logged while m_Desc, m_PidId and the rest still hold the cached purchase;
                    // they are cleared a few lines later.
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
                       + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
                       + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                       + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
                       + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
                       + "|B:" + 0
                        + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                        + "|D:" + 0);


                    string _price = "0";
                    if (_rootNode.Attributes["price"] != null)
                    {
                        _price = _rootNode.Attributes["price"].Value;

                    }
                    m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);
                    m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                    ///清空之前储存的信息.
                    ReConnectTime = 0;
                    m_PidId = string.Empty;
                    m_Json = string.Empty;
                    m_Sign = string.Empty;
                    m_Desc = string.Empty;

                    long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                    // In this flow the balance comparison also chooses alert_success or
                    // alert_false tracking; the other callbacks make that choice from isSuc.
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                        // The mission id is read again after the balance change, so the T0G line
                        // shows the mission current at that point.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                        {
                            _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                        }

                        //log分析数据
                        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                        + "|M:" + 0 + "|G:" + _misID + "|E:" + 3 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _plg + "|O:" + 0);
                    }
                    else
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                    }

                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            catch
            {
                // A parse failure inside the try is tracked here, and then PayOver and CheckPay
                // are not sent.
                m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
            }
        }
    }


    //region  比赛活动购买 为了和上面转盘区分
    public void F_CheckBuyIsSuccessRaceFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        // Status-"1" version for tourSpinPay. PayOver and the ShopPayEnd "false" alert fire as
        // soon as the request is posted, without waiting for the reply.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuyRaceFalse_CallBack);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "1");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", Desc);
        // The tournament id is read from RaceDB at send time, so V_GetRaceEndInfo must not be null
        // when this runs.
        _tabel.Add("tourId", m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", _tabel, CallBack, false);

        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");

    }

    void CheckBuyRaceFalse_CallBack(string xml)
    {
        // The callback only tracks whether a result node came back, zeroes V_GetGold and sends
        // CheckPay.
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");

        if (_rootNode != null)
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success", "IAP_BUY", "IAP_BUY", 1);
            Debug.Log("成功");
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false", "IAP_BUY", "IAP_BUY", 1);
            Debug.Log("失败");
        }

        ///重置值
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    void CheckBuySpinTurntable2_CallBack(string xml)
    {
        // Same handling as CheckBuyRaceFalse_CallBack, used for luckySpinPay.
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
        
        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");

        if (_rootNode != null)
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success", "IAP_BUY", "IAP_BUY", 1);
            Debug.Log("成功");
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false", "IAP_BUY", "IAP_BUY", 1);
            Debug.Log("失败");
        }

        ///重置值
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    //神哪大赛
    public void F_CheckBuyIsSuccessRace(string PidId, string Json, string sign = "", bool IfDisConnect = false)
    {
        // Retrying sender for tourSpinPay with desc "TOUR_MEGA". tourId is read from RaceDB again
        // on every call, including retries.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackRace);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "TOUR_MEGA");
        _tabel.Add("tourId", m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId);

        _tabel.Add("rcTime", ReConnectTime);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", _tabel, CallBack, false);
        if (IfDisConnect)
        {
            ///重置连接次数.
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
        }




        //储存此购买信息，以供当购买失败时 进行购买验证
        this.m_PidId = PidId;
        this.m_Json = Json;
        this.m_Sign = sign;
        this.m_Desc = "TOUR_MEGA";
    }

    ///无缓存购买验证,
    public void F_CheckBuyIsSuccessRace2(string PidId, string Json, string sign = "", string tourid = "")
    {
        // Single-shot race verification. The tournament id comes from the caller rather than from
        // RaceDB; rcTime is -1 and only m_Desc is cached, so CheckBuy_CallBackRace2 does not
        // retry.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackRace2);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "TOUR_MEGA");
        _tabel.Add("tourId", tourid);

        _tabel.Add("rcTime", -1);
        m_Desc = "TOUR_MEGA";


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", _tabel, CallBack, false);

        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0", "IAP_BUY", "IAP_BUY", 1);

    }


    void CheckBuy_CallBackRace2(string xml)
    {

        // As in the other single-shot callbacks, the logs use m_PidId, m_Json and m_Sign, which
        // this flow's sender does not set, so they show whatever the last caching sender left
        // there.
        m_xmlDoc.LoadXml(xml);

        try
        {

            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
            Debug.Log("购买回调：" + xml);

            XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
            if (_rootNode != null)
            {
                int _misID = 0;

                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }


                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
                   + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
                   + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                   + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
                   + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
                   + "|B:" + 0
                    + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                    + "|D:" + 0);


                string _price = "0";
                if (_rootNode.Attributes["price"] != null)
                {
                    _price = _rootNode.Attributes["price"].Value;

                }

                m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);

                // Stays 0 only for the analytics line; a repeat reply returns before that line is
                // reached.
                long _Coins = 0;
                if (_rootNode.Attributes["repeat"] != null)
                {


                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                    return;
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
                    _Coins = long.Parse(_rootNode.Attributes["plg"].Value);
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _Coins)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    }
                }


                // The mission id is read again after the gold change for the T0G log, which tags
                // race purchases with E value 2.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }

                //log分析数据
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                + "|M:" + 0 + "|G:" + _misID + "|E:" + 2 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _Coins + "|O:" + 0);



                // isSuc reuses _Coins after the log has been written. Zero stores the race index
                // and tracks success.
                _Coins = int.Parse(_rootNode.Attributes["isSuc"].Value);
                if (_Coins == 0)
                {
                    V_RaceIndex = int.Parse(_rootNode.Attributes["index"].Value);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
                }

            }


        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }

    void CheckBuy_CallBackRace(string xml)
    {

        // Empty-reply retry loop, the same as the pig and spin flows: up to five requests in
        // total, and PayOver only when the fifth also comes back empty.
        if (xml == "<root></root>")
        {
            ReConnectTime++;

            
            if (ReConnectTime < 5)
            {
                if (ReConnectTime == 1)
                {
                    m_ControlMgr.m_PhoneHelper.PayForTryAgain();
                }
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime, "IAP_BUY", "IAP_BUY", 1);
                F_CheckBuyIsSuccessRace(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 5)
            {
                m_ControlMgr.m_PhoneHelper.PayForTryAgainFail();
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);

            }
        }
        else
        {
            // Duplicate replies identified by MD5 are ignored before any state changes.
            if (m_ControlMgr.m_PhoneHelper.PayTryAgainList.Contains(m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(xml)))
            {
                return;
            }
            m_ControlMgr.m_PhoneHelper.PaySuccess(xml);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);

            m_xmlDoc.LoadXml(xml);

            try
            {

                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
                Debug.Log("购买回调：" + xml);

                XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
                if (_rootNode != null)
                {
                    int _misID = 0;

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }


                    m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
                       + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
                       + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                       + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
                       + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
                       + "|B:" + 0
                        + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                        + "|D:" + 0);

                    string _price = "0";
                    if (_rootNode.Attributes["price"] != null)
                    {
                        _price = _rootNode.Attributes["price"].Value;

                    }
                    m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);
                    m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                    ///清空之前储存的信息.
                    ReConnectTime = 0;
                    m_PidId = string.Empty;
                    m_Json = string.Empty;
                    m_Sign = string.Empty;
                    m_Desc = string.Empty;

                    // Same balance rule as elsewhere: gold is passed on only when local points
                    // differ from the server's plg value.
                    long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    }

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }

                    //log分析数据
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                    + "|M:" + 0 + "|G:" + _misID + "|E:" + 2 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _plg + "|O:" + 0);

                    // V_RaceIndex is updated only on isSuc 0; a failed purchase leaves the
                    // previous index in place.
                    _plg = int.Parse(_rootNode.Attributes["isSuc"].Value);
                    if (_plg == 0)
                    {
                        V_RaceIndex = int.Parse(_rootNode.Attributes["index"].Value);
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                    }
                    else
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                    }

                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            catch
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
            }
        }
    }

    //神哪转动
    public void F_CheckBuyIsSuccessWheelFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        // Status-"1" version for getMegaSpinPay. Unlike the race version, PayOver and the alert
        // are sent from the callback, not here.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuyWheelFalse_CallBack);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "1");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", Desc);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", _tabel, CallBack, false);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);

    }

    void CheckBuyWheelFalse_CallBack(string xml)
    {
        // Every reply, with or without a result node, zeroes gold, sends CheckPay and PayOver, and
        // opens the ShopPayEnd "false" alert.
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");

        if (_rootNode != null)
        {
            Debug.Log("成功");
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success", "IAP_BUY", "IAP_BUY", 1);
        }
        else
        {
            Debug.Log("失败");
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false", "IAP_BUY", "IAP_BUY", 1);
        }

        ///重置值
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
    }


    public void F_CheckBuyIsSuccessWheel(string PidId, string Json, string sign = "", bool IfDisConnect = false)
    {
        Debug.Log("发送购买验证,json为:" + Json);
        // Retrying sender for getMegaSpinPay with desc "MEGA". The counter and caching rules are
        // the same as the other retrying senders.
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackWheel);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "MEGA");

        _tabel.Add("rcTime", ReConnectTime);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", _tabel, CallBack, false);
        if (IfDisConnect)
        {
            ///重置连接次数.
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
        }




        //储存此购买信息，以供当购买失败时 进行购买验证
        this.m_PidId = PidId;
        this.m_Json = Json;
        this.m_Sign = sign;
        this.m_Desc = "MEGA";
    }



    public void F_CheckBuyIsSuccessWheel2(string PidId, string Json, string sign = "")
    {
        Debug.Log("发送购买验证,json为:" + Json);
        // Single-shot wheel verification with rcTime -1; CheckBuy_CallBackWheel2 handles the reply
        // without retrying.
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackWheel2);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("str1", Json);
        _tabel.Add("str2", sign);
        _tabel.Add("pid", PidId);
        _tabel.Add("desc", "MEGA");

        _tabel.Add("rcTime", -1);
        m_Desc = "MEGA";


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", _tabel, CallBack, false);

        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0", "IAP_BUY", "IAP_BUY", 1);

    }

    void CheckBuy_CallBackWheel2(string xml)
    {

        // LoadXml runs outside the try, so malformed XML is not caught by the handler below.
        m_xmlDoc.LoadXml(xml);

        try
        {

            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
            Debug.Log("购买回调：" + xml);

            XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
            if (_rootNode != null)
            {
                int _misID = 0;

                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }


                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
                   + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
                   + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                   + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
                   + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
                   + "|B:" + 0
                    + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                    + "|D:" + 0);


                string _price = "0";
                if (_rootNode.Attributes["price"] != null)
                {
                    _price = _rootNode.Attributes["price"].Value;

                }

                m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);

                long _Coins = 0;
                if (_rootNode.Attributes["repeat"] != null)
                {


                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                    return;
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
                    _Coins = long.Parse(_rootNode.Attributes["plg"].Value);
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);

                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _Coins)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);

                    }
                }


                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }

                //log分析数据
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                + "|M:" + 0 + "|G:" + _misID + "|E:" + 1 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _Coins + "|O:" + 0);



                _Coins = int.Parse(_rootNode.Attributes["isSuc"].Value);
                if (_Coins == 0)
                {
                    // Splits the gold for display. For example gold 1200 with isFirst 200 gives
                    // V_NorGold 1000; with isFirst 0 and vipbonus 100 it gives 1100.
                    V_VipBonus = long.Parse(_rootNode.Attributes["vipbonus"].Value);
                    V_FirstBuy = long.Parse(_rootNode.Attributes["isFirst"].Value);
                    if (V_FirstBuy > 0)
                    {
                        V_NorGold = V_GetGold - V_FirstBuy;
                    }
                    else
                    {
                        V_NorGold = V_GetGold - V_VipBonus;
                    }

                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
                }

            }


        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
        }

    }



    void CheckBuy_CallBackWheel(string xml)
    {
       
        // Empty replies go through the same five-request retry loop, resending through
        // F_CheckBuyIsSuccessWheel with IfDisConnect false.
        if (xml == "<root></root>")
        {
            ReConnectTime++;

            
            if (ReConnectTime < 5)
            {
                if (ReConnectTime == 1)
                {
                    m_ControlMgr.m_PhoneHelper.PayForTryAgain();
                }
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime, "IAP_BUY", "IAP_BUY", 1);

                F_CheckBuyIsSuccessWheel(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 5)
            {
                m_ControlMgr.m_PhoneHelper.PayForTryAgainFail();
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);

            }
        }
        else
        {
            // Replies already seen, matched by MD5 hash, are ignored.
            if (m_ControlMgr.m_PhoneHelper.PayTryAgainList.Contains(m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(xml)))
            {
                return;
            }
            m_ControlMgr.m_PhoneHelper.PaySuccess(xml);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);

            m_xmlDoc.LoadXml(xml);

            try
            {

                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
                Debug.Log("购买回调：" + xml);

                XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
                if (_rootNode != null)
                {
                    int _misID = 0;

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }


                    m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
                       + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
                       + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                       + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
                       + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
                       + "|B:" + 0
                        + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                        + "|D:" + 0);

                    string _price = "0";
                    if (_rootNode.Attributes["price"] != null)
                    {
                        _price = _rootNode.Attributes["price"].Value;

                    }
                    m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);
                    // The cached values go to F_SendChartboost before the clear below.
                    m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                    ///清空之前储存的信息.
                    ReConnectTime = 0;
                    m_PidId = string.Empty;
                    m_Json = string.Empty;
                    m_Sign = string.Empty;
                    m_Desc = string.Empty;

                    long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    }

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }

                    //log分析数据
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                    + "|M:" + 0 + "|G:" + _misID + "|E:" + 1 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _plg + "|O:" + 0);

                    _plg = int.Parse(_rootNode.Attributes["isSuc"].Value);
                    if (_plg == 0)
                    {
                        // vipbonus and isFirst are required only when isSuc is 0; a missing one
                        // throws into the catch, which tracks handle_response_false.
                        V_VipBonus = long.Parse(_rootNode.Attributes["vipbonus"].Value);
                        V_FirstBuy = long.Parse(_rootNode.Attributes["isFirst"].Value);
                        if (V_FirstBuy > 0)
                        {
                            V_NorGold = V_GetGold - V_FirstBuy;
                        }
                        else
                        {
                            V_NorGold = V_GetGold - V_VipBonus;
                        }
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                    }
                    else
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                    }
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            catch
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
            }
        }
    }
    #endregion

    /** 购买 Diam以及走之前购买的方法 **/
    #region


    private string m_PidId = string.Empty;
    /// <summary>
    /// m_Json and m_Sign, together with m_PidId declared just above and m_Desc below, cache the
    /// purchase being verified. Retrying callbacks resend them on an empty reply, and success paths
    /// log and then clear them.
    /// </summary>
    private string m_Json = string.Empty;
    private string m_Sign = string.Empty;
    private string m_Desc = string.Empty;

    /// <summary>
    /// Numeric desc code cached by F_CheckBuyIsSuccess, so retries can rebuild the same desc string
    /// through its mapping.
    /// </summary>
    private int m_Int = 0;

    //得到布尔值，判断是否购买 购物 或者购买成功（显示成功界面 然后发送信息验证）.
    public void F_CheckBuyFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        // Status-"1" version of the generic verification. It uses the keys pay and sign, not str1
        // and str2, and fires CheckPay, PayOver and the alert right away, before the reply.
        Debug.Log("发送购买验证F,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBack);

        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "1");
        _tabel.Add("desc", Desc);
        _tabel.Add("pid", PidId);
        // Sends the current ReConnectTime but does not change it.
        _tabel.Add("rcTime", ReConnectTime);
        _tabel.Add("pay", Json);
        _tabel.Add("sign", sign);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", _tabel, CallBack, false);

        m_Desc = Desc;


        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "false");
    }

    void CheckBuyFalse_CallBack(string xml)
    {

        // The reply only refreshes VIP data and chooses false_call_success or false_call_false
        // tracking.
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);
        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");

        if (_rootNode != null)
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success", "IAP_BUY", "IAP_BUY", 1);
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }



    //储存该购买信息，为当购买没有验证成功时重发购买验证
    public void F_CheckBuyIsSuccess(string PidId, string Json, string sign = "", int Desc = 0, bool IfDisConnect = true)
    {

        // Maps the numeric desc to the string the server receives. 1 "FIRST", 2 "GIFT", 4 "EVENT",
        // 5 "SHOP", 33 "MONTHLY", 36 "ACT"; any other value above 3 becomes "ACTI" plus the
        // number. 0, 3 and negative values give an empty string.
        string _useDesc = string.Empty;
        if (Desc == 1)
        {
            _useDesc = "FIRST";
        }
        else if (Desc == 2)
        {
            _useDesc = "GIFT";
        }
        else if (Desc == 4)
        {
            _useDesc = "EVENT";
        }
        else if (Desc == 5)
        {
            _useDesc = "SHOP";
        }
        else if (Desc == 33)
        {
            _useDesc = "MONTHLY";//月卡
        }
        else if (Desc == 36)
        {
            _useDesc = "ACT";
        }
        else if (Desc > 3)
        {
            // "n0" formats with group separators from the current culture: 7 gives "ACTI7", while
            // 1234 gives "ACTI1,234" under an en-US culture.
            _useDesc = "ACTI" + Desc.ToString("n0");
        }

        Debug.Log("发送购买验证1,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);
        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("pay", Json);
        _tabel.Add("sign", sign);
        _tabel.Add("desc", _useDesc);
        _tabel.Add("pid", PidId);
        _tabel.Add("rcTime", ReConnectTime);


        // The reply goes to CheckBuy_CallBack, which retries with the cached values and m_Int.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", _tabel, CallBack, false);
        // A direct call (IfDisConnect true) zeroes the counter after it has been sent and stores a
        // type-3 purchase record. CheckBuy_CallBack's retries pass false and skip both steps.
        if (IfDisConnect)
        {
            ///重置连接次数.
            ReConnectTime = 0;
            SettingDB.PuchaseInfo _purchaseInfo = new SettingDB.PuchaseInfo();
            // Type-3 record order: receipt, signature, desc string, pid.
            _purchaseInfo.PurchaseType = 3;
            _purchaseInfo.PurchaseValue1 = Json;
            _purchaseInfo.PurchaseValue2 = sign;
            _purchaseInfo.PurchaseValue3 = _useDesc;
            _purchaseInfo.PurchaseValue4 = PidId;
            m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(_purchaseInfo);
        }

        //储存此购买信息，以供当购买失败时 进行购买验证
        this.m_PidId = PidId;
        this.m_Json = Json;
        this.m_Sign = sign;
        // The raw number is cached as well as the string, because the retry call passes m_Int back
        // into this method.
        this.m_Int = Desc;
        this.m_Desc = _useDesc;
    }

    /// <summary>
    /// Single-shot generic verification with rcTime -1. It caches only the desc, and
    /// CheckBuy_CallBack2 does not retry.
    /// </summary>
    public void F_CheckBuyIsSuccess2(string PidId, string Json, string sign = "", string Desc = "")
    {
        Debug.Log("发送购买验证2,json为:" + Json);
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack2);
        Hashtable _tabel = new Hashtable();
        _tabel.Add("status", "0");
        _tabel.Add("pay", Json);
        _tabel.Add("sign", sign);
        _tabel.Add("desc", Desc);
        _tabel.Add("pid", PidId);
        _tabel.Add("rcTime", -1);
        m_Desc = Desc;

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", _tabel, CallBack, false);

    }
   

    /// <summary>
    /// Applies a reply that carries absolute values. Points are moved by the difference to plg,
    /// diamonds are set to the diam value, and props come from the props list. A repeat reply
    /// returns before any of this.
    /// </summary>
    void CheckBuyDiam_CallBack2(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

        Debug.Log("购买回调：" + xml);

        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
        if (_rootNode != null)
        {
           

            if (_rootNode.Attributes["repeat"] != null)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "PurchaseErr", "PurchaseErr", 1);
                return;
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
                long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                {
                    // Passes the difference, not a gold amount. For example local 1000 and plg
                    // 1500 pass 500.
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(_plg - m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
                }

                int _Daim = int.Parse(_rootNode.Attributes["diam"].Value);
                // Diamonds are set outright to the server value, and PropCoinDiamEff with "3"
                // fires only when the value changed.
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != _Daim)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(_Daim);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3");
                }



                if (_rootNode.Attributes["props"] != null)
                {
                    if (_rootNode.Attributes["props"].Value != string.Empty)
                    {
                        // Format is "id*count" entries separated by commas. For example "3*2,5*1"
                        // calls F_SetmPropNum(3, 2), then F_SetmPropNum(5, 1). An entry without
                        // "*" throws.
                        string[] _str1 = _rootNode.Attributes["props"].Value.Split(',');
                        for (int i = 0; i < _str1.Length; i++)
                        {
                            string[] _str2 = _str1[i].Split('*');
                            m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(_str2[0]), int.Parse(_str2[1]));
                        }
                    }
                }
            }
        }

      


    }
    void CheckBuy_CallBack2(string xml)
    {

        // Handles the single-shot generic reply. It logs and applies gold like CheckBuy_CallBack,
        // but has no try block and opens the ShopPayEnd alert with "again".
        m_xmlDoc.LoadXml(xml);

        m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

        Debug.Log("购买回调：" + xml);

        XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
        if (_rootNode != null)
        {
            int _misID = 0;

            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }


            m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
               + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
               + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
               + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
               + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
               + "|B:" + 0
                + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                + "|D:" + 0);

            string _price = "0";
            if (_rootNode.Attributes["price"] != null)
            {
                _price = _rootNode.Attributes["price"].Value;

            }
            m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);
            // The stored purchase record is removed before the repeat check, so a repeat reply
            // clears it too.
            m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
            if (_rootNode.Attributes["repeat"] != null)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                return;
            }
            else
            {
                // The gold and plg attributes are required here; a missing one throws out of the
                // callback.
                V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                }
                //log分析数据
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                + "|M:" + 0 + "|G:" + _misID + "|E:" + 0 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _plg + "|O:" + 0);



                _plg = int.Parse(_rootNode.Attributes["isSuc"].Value);

                Debug.Log("OnlyAddCoinAdmin1");
                // Sent on every non-repeat reply before the isSuc split, even when the local
                // balance already matched plg.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                if (_plg == 0)
                {
                    V_VipBonus = long.Parse(_rootNode.Attributes["vipbonus"].Value);
                    V_FirstBuy = long.Parse(_rootNode.Attributes["isFirst"].Value);
                    if (V_FirstBuy > 0)
                    {
                        V_NorGold = V_GetGold - V_FirstBuy;
                    }
                    else
                    {
                        V_NorGold = V_GetGold - V_VipBonus;
                    }
                   
                    // Both isSuc branches open the same "again" alert; only the VIP and first-buy
                    // split differs.
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "again");
                }
                else
                {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, "again");
                }
            }


            // PayOver fires only when a result node exists and the reply is not a repeat.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        }
    }


    void CheckBuyDiam_CallBack(string xml)
    {

        // Empty replies use the same counter as the other flows and resend through
        // F_CheckBuyIsSuccess with m_Int, so the server receives the same desc code again.
        if (xml == "<root></root>")
        {
            ReConnectTime++;

            if (ReConnectTime < 5)
            {
                if (ReConnectTime == 1)
                {
                    m_ControlMgr.m_PhoneHelper.PayForTryAgain();
                }
                F_CheckBuyIsSuccess(m_PidId, m_Json, m_Sign, m_Int);
            }
            else if (ReConnectTime == 5)
            {
                m_ControlMgr.m_PhoneHelper.PayForTryAgainFail();
                string _useDesc = string.Empty;
                if (m_Int == 1)
                {
                    _useDesc = "FIRST";
                }
                else if (m_Int == 4)
                {
                    _useDesc = "EVENT";
                }
                else if (m_Int == 5)
                {
                    _useDesc = "SHOP";
                }
                else if (m_Int == 33)
                {
                    _useDesc = "MONTHLY";//月卡
                }
                else if (m_Int > 3)
                {
                    _useDesc = "ACTI" + m_Int.ToString("n0");
                }
            }
        }
        else
        {
            // Replies already listed by MD5 hash are ignored, as in the other retrying callbacks.
            if (m_ControlMgr.m_PhoneHelper.PayTryAgainList.Contains(m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(xml)))
            {
                return;
            }
            m_ControlMgr.m_PhoneHelper.PaySuccess(xml);

            m_ControlMgr.m_PhoneHelper.GetEventTrack("after_send_belravex_success", "GoogleBUY", "GoogleBUY", 1);

            m_xmlDoc.LoadXml(xml);

            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

            Debug.Log("购买回调：" + xml);


            XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
            if (_rootNode != null)
            {
                m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                ///清空之前储存的信息.
                ReConnectTime = 0;
                m_PidId = string.Empty;
                m_Json = string.Empty;
                m_Sign = string.Empty;
                m_Int = 0;
                m_Desc = string.Empty;

                // The cache is cleared first; then points move by the difference to plg, as in
                // CheckBuyDiam_CallBack2.
                long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(_plg - m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
                }

                // Diamonds are set to the server's value, and the effect event fires only when the
                // number actually changed.
                int _Daim = int.Parse(_rootNode.Attributes["diam"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != _Daim)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(_Daim);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3");
                }


                if (_rootNode.Attributes["props"] != null)
                {
                    if (_rootNode.Attributes["props"].Value != string.Empty)
                    {
                        // Same "id*count,id*count" prop format as CheckBuyDiam_CallBack2.
                        string[] _str1 = _rootNode.Attributes["props"].Value.Split(',');
                        for (int i = 0; i < _str1.Length; i++)
                        {
                            string[] _str2 = _str1[i].Split('*');
                            m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(_str2[0]), int.Parse(_str2[1]));
                        }
                    }
                }
            }
        }
    }

    void CheckBuy_CallBack(string xml)
    {

        // Main retry loop for F_CheckBuyIsSuccess. Empty replies resend with IfDisConnect false,
        // so no new purchase record is stored, up to five requests in total.
        if (xml == "<root></root>")
        {
            ReConnectTime++;

            if (ReConnectTime < 5)
            {
                if (ReConnectTime == 1)
                {
                    m_ControlMgr.m_PhoneHelper.PayForTryAgain();
                }
                Debug.LogError("支付重试第" + ReConnectTime + "次");
                F_CheckBuyIsSuccess(m_PidId, m_Json, m_Sign, m_Int, false);
            }
            else if (ReConnectTime == 5)
            {
                m_ControlMgr.m_PhoneHelper.PayForTryAgainFail();
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);


            }
        }
        else
        {
            if (m_ControlMgr.m_PhoneHelper.PayTryAgainList.Contains(m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(xml)))
            {
                return;
            }
            m_ControlMgr.m_PhoneHelper.PaySuccess(xml);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);
            // Called right after the duplicate check, so the stored record is removed whether or
            // not the reply later parses.
            m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();

            m_xmlDoc.LoadXml(xml);

            try
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(xml);

                Debug.Log("购买回调：" + xml);


                XmlNode _rootNode = m_xmlDoc.SelectSingleNode("root/result");
                if (_rootNode != null)
                {
                    int _misID = 0;

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }


                    m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + 0
                       + "|M:" + 0 + "|G:" + _misID + "|S:" + m_Desc + "|I:" + m_PidId
                       + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                       + "|V:" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLevel
                       + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint
                       + "|B:" + 0
                        + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum
                        + "|D:" + 0);

                    string _price = "0";
                    if (_rootNode.Attributes["price"] != null)
                    {
                        _price = _rootNode.Attributes["price"].Value;

                    }
                    m_ControlMgr.m_PhoneHelper.CallafPurchase(_price, m_PidId);
                    m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                    ///清空之前储存的信息.
                    ReConnectTime = 0;
                    m_PidId = string.Empty;
                    m_Json = string.Empty;
                    m_Sign = string.Empty;
                    m_Int = 0;
                    m_Desc = string.Empty;

                    // Gold is read before plg. If plg is missing, V_GetGold already holds the new
                    // amount when the exception reaches the catch.
                    V_GetGold = long.Parse(_rootNode.Attributes["gold"].Value);
                    long _plg = long.Parse(_rootNode.Attributes["plg"].Value);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != _plg)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    }
                    Debug.Log("OnlyAddCoinAdmin1");
                    // Announces the gold amount whether or not the local balance was changed.
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        _misID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }

                    //log分析数据
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
                    + "|M:" + 0 + "|G:" + _misID + "|E:" + 0 + "|I:" + 0 + "|C:" + V_GetGold + "|A:" + _plg + "|O:" + 0);

                    _plg = int.Parse(_rootNode.Attributes["isSuc"].Value);
                    if (_plg == 0)
                    {
                        V_VipBonus = long.Parse(_rootNode.Attributes["vipbonus"].Value);
                        V_FirstBuy = long.Parse(_rootNode.Attributes["isFirst"].Value);
                        if (V_FirstBuy > 0)
                        {
                            V_NorGold = V_GetGold - V_FirstBuy;
                        }
                        else
                        {
                            V_NorGold = V_GetGold - V_VipBonus;
                        }
                        // CheckPay carries "Success" or "False" here, while the other callbacks
                        // send it with no argument. The ShopPayEnd alert opens with an empty
                        // string in both cases.
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, "Success");
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, string.Empty);
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                    }
                    else
                    {
                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, "False");
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd, string.Empty);
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                    }
                }
                // PayOver follows any parsed reply, including one without a result node, unless an
                // exception was caught.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            catch
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
            }
        }
    }

    #endregion

    /** 购买 Amazon **/
    #region

    //亚马逊购买验证！！！
    public void F_CheckBuyAmazonIsSuccess(string token, string userid, string sku)
    {

        // The FB.LogAppEvent call is wrapped so that an SDK failure cannot stop the verification
        // request below.
        try
        {
            FB.LogAppEvent(
              "purchase_success"
            );

        }
        catch (Exception)
        {
        }

        // Reuses CheckBuy_CallBack, so an empty reply enters that retry loop, which resends
        // through F_CheckBuyIsSuccess with the cached m_PidId, m_Json, m_Sign and m_Int.
        NetManager.RequestCallbackStringTable CallBack = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);
        Hashtable _tabel = new Hashtable();
        _tabel.Add("token", token);
        _tabel.Add("userid", userid);
        _tabel.Add("pid", sku);
        // payid comes from V_ShopInfoId, which ShopInfo_CallBack sets from the payinfo id.
        _tabel.Add("payid", V_ShopInfoId);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAmazonPayVerify", _tabel, CallBack, false);
    }


    #endregion
}
