/*
 * Keeps the client-side state for the player's gift bag, friend gifting, start-game rewards and
 * ad-coin rewards, and talks to the server for all of them. Each F_ method posts a named request
 * through m_ControlMgr.m_WebHelper and passes one of the callbacks below. That callback parses the
 * XML reply into the shared m_xmlDoc, refreshes the lists, fields or SettingDB values, and then
 * raises an EM_GAMEEVENT so the UI can read the results through the V_ properties. Every callback
 * reloads the same XmlDocument, so the result of a parse lasts only until the next reply arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;  

public class BagDB : DataBase{
	/// <summary>
	/// One entry of the gift bag, built from a "root/bag" node in BagInfo_CallBack. Msg2, Btn2,
	/// Rate and Value are empty strings when their optional attribute is missing. BagBG stays null
	/// in that case.
	/// </summary>
	public class BagBonus{
		public string NumID;
		public int Id;
		public int Type;
		public string SendName;
		public string FBId;
		public int Valuetype;
		public string Msg;
		public string Msg2=string.Empty;
		public string Time;
		public string Btn;
		public string Btn2;
		public string Rate;
		public string Value;
		public string BagBG;
	}
	/// <summary>
	/// One start-game reward, built from a "win" node in StartGameBagInfo_CallBack. The
	/// V_StartGameBag* getters only ever read the first of these.
	/// </summary>
	public class StartGameBag{
		public  int StartGameBagID;
		public  string StartGameBagMsg;
		public  string StartGameBagBtn;
		public  string StartGameBagAid;
		public  int StartGameBagType;
		public  string StartGameBagDT;
	}
	/// <summary>
	/// A gift that can be sent to a friend, parsed from a "root/gift" node. GiftsType is the
	/// integer "gtype" attribute cast straight to the enum, with no range check.
	/// </summary>
	public class GiftsMsg{
		public int GiftsID;
		public int GiftsOnlyID;
		public EM_BonusValueStyle GiftsType;
		public string GiftsValue;
	}
	/// <summary>
	/// A friend listed for gifting, parsed from a "root/friends/player" node.
	/// </summary>
	public class GiftsFriendsMsg{
		public string PlayerID;
		public string PlayerFBID;
		public string PlayerName;
		public int PlayerLevel;
		public int PlayerVipLevel;
		public int PlayerSort;
		/// <summary>
		/// The server's "isSend" attribute is copied as raw text. It is not converted to a bool.
		/// </summary>
		public string isSend="false";
	}

	/*============================ private field ==============================================*/
	private long m_getBonus = 0;
	private int m_getStartGameBagID = 0;
	private string m_getStartGameBagMsg;
	private string m_getStartGameBagBtn;
	private int m_getStartGameBagType = 0;
	private string m_getStartGameBagAid;
	private string m_getStartGameBagDT;
	
	private bool m_bagListOK = false;
	private bool m_getBagOK = false;
	
	private int m_dayMaxSendGifts = 0;
	private int m_dayNowSendGifts = 0;
	
	private bool m_getSendGiftsOK = false;
	private bool m_getSendGiftsNotOK = false;

	private bool m_SendGiftsFriendSuccess = false;
	private bool m_SendGiftsFriendUnsuccess = false;

	/// <summary>
	/// Public and writable. SendGifts_CallBack overwrites it with the int-parsed "inviteBonus"
	/// attribute whenever a "root/friends" node is present.
	/// </summary>
	public long V_InviteBonus = 0;
	private int m_AdCoins;


	/*-------------------------List--------------------------------*/
	public List<BagBonus> m_BonusList = new List<BagBonus>();
	public List<StartGameBag> m_StartGameRewardList = new List<StartGameBag>();

	/*----------------------other types----------------------------*/
	private XmlDocument m_xmlDoc = new XmlDocument{ XmlResolver = null };
	
	//推送
	private int m_gcmBagId = -1;
	private string m_gcmBagText = string.Empty;
	private string m_gcmBagBtn = string.Empty;
	/// <summary>
	/// Replaced wholesale by SendGifts_CallBack, but only when the reply contains at least one gift
	/// node. Otherwise the previous contents are kept.
	/// </summary>
	List<GiftsMsg> m_GiftsMsg= new List<GiftsMsg> ();
	/// <summary>
	/// SendGifts_CallBack rebuilds this from player nodes. F_GetGiftsFriendByIndex reads from it.
	/// </summary>
	List<GiftsFriendsMsg> m_GiftsFriendsMsg= new List<GiftsFriendsMsg> ();
	/// <summary>
	/// Selects the request shape in F_GetADCoins and F_GetADCoins2. When this is non-empty it is
	/// sent as the "type" field.
	/// </summary>
	private string m_AdType = string.Empty;

	/*============================ public method ==============================================*/
	public override void F_InitData(){
		
	}
	protected override void CheckAllDataReal(){
		
	}
	public override void F_GetGameDataFromServer(){
		
	}
	public override void F_ReSetData(){
		
	}
	
	/*======================= public method ========================*/
	public int V_BagInfoNum{
		get{
			return m_BonusList.Count;
		}
	}
	public List<BagBonus> V_BagBonusList{
		get{
			return m_BonusList;
		}
	}
	public int V_StartGameBagNum{
		get{
			return m_StartGameRewardList.Count;
		}
	}
	public List<StartGameBag> V_StartGameBagList{
		get{
			return m_StartGameRewardList;
		}
	}
	public long V_BagBonus{
		get{
			return m_getBonus;
		}
	}
	public int V_AdCoins{
		get{
			return m_AdCoins;
		}
	}
	/// <summary>
	/// This getter and the other V_StartGameBag* getters read element 0. They need
	/// StartGameBagInfo_CallBack to have stored at least one entry, because on an empty list the
	/// indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public int V_StartGameBagID{
		get{
			return m_StartGameRewardList[0].StartGameBagID;
		}
	}
	public string V_StartGameBagMsg{
		get{
			return m_StartGameRewardList[0].StartGameBagMsg;
		}
	}
	public string V_StartGameBagBtn{
		get{
			return m_StartGameRewardList[0].StartGameBagBtn;
		}
	}
	public string V_AdType{
		get{
			return m_AdType;
		}
		set{
			m_AdType = value;
		}
	}
	public int V_StartGameBagType{
		get{
			return m_StartGameRewardList[0].StartGameBagType;
		}
	}
	public string V_StartGameBagAid{
		get{
			return m_StartGameRewardList[0].StartGameBagAid;
		}
	}
	public string V_tartGameBagDT{
		get{
			return m_StartGameRewardList[0].StartGameBagDT;
		}
	}
	public int V_gcmBagId{
		get{ return m_gcmBagId;}
	}
	public string V_gcmBagTex{
		get{return m_gcmBagText;}
	}
	public string V_m_gcmBagBtn{
		get{return m_gcmBagBtn;}
	}
	public bool V_bagListOK{
		get{
			return m_bagListOK;
		}
		set{
			m_bagListOK = value;
		}
	}
	public bool V_GetBagOK{
		get{
			return m_getBagOK;
		}
		set{
			m_getBagOK = value;
		}
	}
	public bool V_GetSendGiftsOK{
		get{
			return m_getSendGiftsOK;
		}
		set{
			m_getSendGiftsOK = value;
		}
	}
	public bool V_GetSendGiftsNotOK{
		get{
			return m_getSendGiftsNotOK;
		}
		set{
			m_getSendGiftsNotOK = value;
		}
	}
	public int V_DayMaxSendGifts{
		get{return m_dayMaxSendGifts;}
	}
	public int V_DayNowSendGifts{
		get{return m_dayNowSendGifts;}
	}
	public List<GiftsMsg>V_GiftsMsg{
		get{return m_GiftsMsg;}
	}
	public List<GiftsFriendsMsg> V_GiftsFriendsMsg{
		get{return m_GiftsFriendsMsg;}
	}
	public int V_GiftsFriendsMsgNum{
		get{return m_GiftsFriendsMsg.Count;}
	}
	public bool V_SendGiftsFriendSuccess{
		get{
			return m_SendGiftsFriendSuccess;
		}
		set{
			m_SendGiftsFriendSuccess = value;
		}
	}
	public bool V_SendGiftsFriendUnsuccess{
		get{
			return m_SendGiftsFriendUnsuccess;
		}
		set{
			m_SendGiftsFriendUnsuccess = value;
		}
	}
	/// <summary>
	/// Posts "getSendGift" with the friend and the gift id, both as strings. The reply is handled
	/// by SendGiftsFriend_callBack, which sets one of the two result flags.
	/// </summary>
	public void F_SendGiftsFriend(string friendID,int giftID)
	{
		NetManager.RequestCallbackStringTable onResponse = new NetManager.RequestCallbackStringTable(SendGiftsFriend_callBack);
		Hashtable postData = new Hashtable();
		postData.Add("friend", friendID);
		postData.Add("gid", giftID.ToString());
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSendGift", postData, onResponse, false);
	}
	
	/// <summary>
	/// Handles the reply to "getSendGift". SendGiftsFriendOK is raised on every path except when
	/// suc is not 1, which sets the failure flag and raises SendGiftsFriendNotOK instead.
	/// </summary>
	public void SendGiftsFriend_callBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		Debug.LogError("getSendGift_CallBack:"+xml);
		
		// The path is relative to the document, so it matches <result> elements directly under the
		// <root> document element.
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/result");
		if(xmlNodeList!=null)
		{
			if(xmlNodeList.Count>0)
			{
				// A missing "suc" attribute gives a null from the indexer and a
				// NullReferenceException. Text that is not an integer makes int.Parse throw. In
				// both cases no event is raised.
				int suc=int.Parse(xmlNodeList[0].Attributes["suc"].Value);
				if(suc ==1)
				{
					// Nothing in this class resets either result flag to false. The public setters
					// are the only way to clear them.
					m_SendGiftsFriendSuccess = true;
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendOK, null, null);
				}
				else
				{
					m_SendGiftsFriendUnsuccess = true;
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK, null, null);
				}

			}
			else
			{
				// When the reply has no <result> element it is treated as success.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendOK, null, null);
			}

		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendOK, null, null);
		}
	}
	/// <summary>
	/// Requests "isSendGift". The reply goes through the same SendGifts_CallBack that
	/// F_GetSendGiftsNew uses for "friends".
	/// </summary>
	public void F_GetSendGifts()
	{
		NetManager.RequestCallbackStringTable onResponse = new NetManager.RequestCallbackStringTable(SendGifts_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", null, onResponse, false);
	}

	/// <summary>
	/// Requests "isSendGift" as well, but with SendGiftsBtn_CallBack, which only raises
	/// SendGiftButtenOn.
	/// </summary>
	public void F_GetSendGiftsBtn()
	{
		NetManager.RequestCallbackStringTable onResponse = new NetManager.RequestCallbackStringTable(SendGiftsBtn_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", null, onResponse, false);
	}
	
	public void SendGiftsBtn_CallBack(string xml)
	{
		Debug.Log("isSendGift:"+xml);
		int count=0;
		m_xmlDoc.LoadXml(xml);
		
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/result");
		if(xmlNodeList!=null&&xmlNodeList.Count>0)
		{
			count++;
		}
		xmlNodeList = m_xmlDoc.SelectNodes("root/gift");
		if(xmlNodeList!=null&&xmlNodeList.Count>0)
		{
			count++;
		}
		xmlNodeList = m_xmlDoc.SelectNodes("root/player");
		if(xmlNodeList!=null&&xmlNodeList.Count>0)
		{
			count++;
		}
		// SendGiftButtenOn is raised whatever the reply contains, as long as LoadXml parsed it
		// without throwing.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftButtenOn, null, null);
	}
	
	/// <summary>
	/// Requests "friends" and parses the reply with SendGifts_CallBack. The daily counts, the gift
	/// list and the friend list are all filled from that one reply.
	/// </summary>
	public void F_GetSendGiftsNew()
	{
		NetManager.RequestCallbackStringTable onResponse = new NetManager.RequestCallbackStringTable(SendGifts_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("friends", null, onResponse, false);
	}
	
	public void SendGifts_CallBack(string xml)
	{
		Debug.LogError("SendGifts_CallBack:"+xml);
		m_xmlDoc.LoadXml(xml);
		
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/friends");
		if(xmlNodeList!=null&&xmlNodeList.Count>0)
		{
			// "all" and "has" are the daily maximum and the number used so far, read through
			// V_DayMaxSendGifts and V_DayNowSendGifts. For example, all="10" has="3" stores 10 and
			// 3. All three attributes must be present, or the Attributes indexer returns null and
			// .Value throws.
			m_dayMaxSendGifts = int.Parse(xmlNodeList[0].Attributes["all"].Value);
			m_dayNowSendGifts = int.Parse(xmlNodeList[0].Attributes["has"].Value);
			V_InviteBonus =int.Parse(xmlNodeList[0].Attributes["inviteBonus"].Value);
		}
		
		xmlNodeList = m_xmlDoc.SelectNodes("root/gift");
		if(xmlNodeList!=null&&xmlNodeList.Count>0)
		{
			// The gift list is cleared only after at least one gift node is found. A reply with no
			// gifts leaves the previous gifts visible.
			m_GiftsMsg.Clear();
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				GiftsMsg tLocalGiftsMsg = new GiftsMsg();
				tLocalGiftsMsg.GiftsID = int.Parse(xmlNodeList[i].Attributes["i"].Value);
				tLocalGiftsMsg.GiftsOnlyID = int.Parse(xmlNodeList[i].Attributes["gid"].Value);
				// For example, gtype="2" yields (EM_BonusValueStyle)2 even if the enum has no
				// member with that value.
				tLocalGiftsMsg.GiftsType = (EM_BonusValueStyle)int.Parse( xmlNodeList[i].Attributes["gtype"].Value );
				tLocalGiftsMsg.GiftsValue =  xmlNodeList[i].Attributes["gvalue"].Value;
				
				m_GiftsMsg.Add(tLocalGiftsMsg);
			}
		}
		
		// Player nodes are read from inside <friends>. Every attribute from id to isSend is
		// required, and a missing one throws partway through, leaving the list partly rebuilt.
		xmlNodeList = m_xmlDoc.SelectNodes("root/friends/player");
		if(xmlNodeList!=null)
		{
			if(xmlNodeList.Count>0)
			{
				// The list is cleared only when at least one player is present. A <friends>
				// element with no players keeps the previous entries.
				m_GiftsFriendsMsg.Clear();
				for(int i=0;i<xmlNodeList.Count;i++)
				{
					GiftsFriendsMsg tLocalGiftsFriendsMsg = new GiftsFriendsMsg();
					tLocalGiftsFriendsMsg.PlayerID =  xmlNodeList[i].Attributes["id"].Value;
					tLocalGiftsFriendsMsg.PlayerFBID =  xmlNodeList[i].Attributes["aid"].Value;
					tLocalGiftsFriendsMsg.PlayerName =  xmlNodeList[i].Attributes["acc"].Value;
					tLocalGiftsFriendsMsg.PlayerLevel = int.Parse(xmlNodeList[i].Attributes["lvl"].Value);
					tLocalGiftsFriendsMsg.PlayerVipLevel = int.Parse( xmlNodeList[i].Attributes["vipid"].Value );
					tLocalGiftsFriendsMsg.PlayerSort = int.Parse( xmlNodeList[i].Attributes["sort"].Value );
					tLocalGiftsFriendsMsg.isSend = xmlNodeList[i].Attributes["isSend"].Value;
					m_GiftsFriendsMsg.Add(tLocalGiftsFriendsMsg);
				}
			}
		}
		else 
		{
			// Reached only if SelectNodes returned null. This is the one path that empties the
			// friend list.
			m_GiftsFriendsMsg.Clear();
		}
		
		// GetSendGiftsOK is raised once parsing finishes, whether or not any section was present.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetSendGiftsOK, null, null);
	}
	
	/// <summary>
	/// Only the upper bound is checked, so index must be non-negative. A negative index reaches the
	/// list indexer, which throws. An index at or past Count logs a warning and returns null.
	/// </summary>
	public GiftsFriendsMsg F_GetGiftsFriendByIndex(int index)
	{
		if( index<m_GiftsFriendsMsg.Count )
		{
			return m_GiftsFriendsMsg[index];
		}
		else
		{
			Debug.LogWarning("背包信息不存在："+index);
			return null;
		}
	}
	
	
	/// <summary>
	/// Posts "getGiftList" with no data. BagInfo_CallBack rebuilds the bag list and several
	/// SettingDB values from the reply.
	/// </summary>
	public void F_GetALLGift()
	{
		NetManager.RequestCallbackStringTable onResponse = new NetManager.RequestCallbackStringTable(BagInfo_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getGiftList", null, onResponse, false);
	}

	/// <summary>
	/// Reads four sections from the reply in a fixed order: rate, slot, pay, then the bag entries.
	/// For each of the first three, a missing node resets the matching SettingDB values (to 0 for
	/// rate, null for the others). Stale offers therefore do not survive a refresh.
	/// </summary>
	public void BagInfo_CallBack(string xml)
	{
	Debug.LogError("getGiftList"+xml);
		m_xmlDoc.LoadXml(xml);

		// The list is emptied before any parsing. If a later Parse throws, the bag stays empty or
		// partly filled, and no bagList event is raised.
		m_BonusList.Clear();

		// The "bonus" attribute is parsed as a long. For example, bonus="2500" sets V_RateCoins to
		// 2500, and no <rate> node sets it to 0.
		XmlNode xn= m_xmlDoc.SelectSingleNode("root/rate");
		if(xn!=null)
		{
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins =long.Parse(xn.Attributes["bonus"].Value);
		}else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
        }

		// When a <slot> node is present, all four of id, name, content and leftTime must be there.
		xn= m_xmlDoc.SelectSingleNode("root/slot");
		if(xn!=null)
		{
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId = (xn.Attributes["id"].Value);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayName = (xn.Attributes["name"].Value);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayContent = (xn.Attributes["content"].Value);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagLeftTime = (xn.Attributes["leftTime"].Value);
		}else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayName = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayContent = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagLeftTime = null;
        }

        // "pid", "value", "price", "content" and "vippo" are required. Only "leftTime" is
        // optional, and it becomes an empty string when missing, which differs from the null used
        // when <pay> itself is absent.
        xn = m_xmlDoc.SelectSingleNode("root/pay");
        if (xn != null)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid = (xn.Attributes["pid"].Value);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagValue = (xn.Attributes["value"].Value);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPrice = (xn.Attributes["price"].Value);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagContent = (xn.Attributes["content"].Value);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_VpiPoint = (xn.Attributes["vippo"].Value);
            if (xn.Attributes["leftTime"] != null)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPayLeftTime = (xn.Attributes["leftTime"].Value);
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPayLeftTime = (string.Empty);
            }
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagValue = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPrice = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagContent = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_VpiPoint = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPayLeftTime = null;
        }

		// Each <bag> node becomes one BagBonus, kept in reply order. F_GetRankByIndex and
		// V_BagBonusList expose that order.
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes ("root/bag");
		if(xmlNodeList != null)
		{
			if(xmlNodeList.Count > 0)
			{
				for(int i=0;i<xmlNodeList.Count;i++)
				{
					BagBonus tLocalBagBonus = new BagBonus();
					// i, bid, type, from, aid, btype, msg, dt and btn are required. bid, type and
					// btype must also parse as integers, or the loop throws.
					tLocalBagBonus.NumID = xmlNodeList[i].Attributes["i"].Value;
					tLocalBagBonus.Id = int .Parse(xmlNodeList[i].Attributes["bid"].Value);
					tLocalBagBonus.Type = int .Parse(xmlNodeList[i].Attributes["type"].Value);
					tLocalBagBonus.SendName = (xmlNodeList[i].Attributes["from"].Value);
					tLocalBagBonus.FBId = (xmlNodeList[i].Attributes["aid"].Value);
					tLocalBagBonus.Valuetype =int .Parse(xmlNodeList[i].Attributes["btype"].Value);
					tLocalBagBonus.Msg = (xmlNodeList[i].Attributes["msg"].Value);
					// Each optional attribute falls back to an empty string, except "bg", which
					// leaves BagBG null.
					if(xmlNodeList[i].Attributes["coins"]!=null)
					{
					tLocalBagBonus.Msg2 = (xmlNodeList[i].Attributes["coins"].Value);
					}
					else
					{
					tLocalBagBonus.Msg2 =(string.Empty);
					}
					tLocalBagBonus.Time = (xmlNodeList[i].Attributes["dt"].Value);
                    if (xmlNodeList[i].Attributes["bg"] != null)
                    {
                        tLocalBagBonus.BagBG = (xmlNodeList[i].Attributes["bg"].Value);
                    }
					tLocalBagBonus.Btn = (xmlNodeList[i].Attributes["btn"].Value);
					if(xmlNodeList[i].Attributes["btn2"]!=null)
					{
						tLocalBagBonus.Btn2 = (xmlNodeList[i].Attributes["btn2"].Value);
					}
					else
					{
						tLocalBagBonus.Btn2 = string.Empty;
					}
					if(xmlNodeList[i].Attributes["double"]!=null)
					{
						tLocalBagBonus.Rate = (xmlNodeList[i].Attributes["double"].Value);
					}
					else
					{
						tLocalBagBonus.Rate = (string.Empty);
					}
					if(xmlNodeList[i].Attributes["bonus"]!=null)
					{
					tLocalBagBonus.Value = (xmlNodeList[i].Attributes["bonus"].Value);
                    }
					else
					{
						tLocalBagBonus.Value = string.Empty;
					}

					m_BonusList.Add(tLocalBagBonus);
				}
				// bagListOK is raised both after filling the list and for a reply with zero <bag>
				// nodes. In the zero case the list is already empty from the earlier Clear.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListOK, null, null);
			}
            else
            {
                m_BonusList.Clear();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListOK, null, null);
            }
                    		
		}else
		{
			m_BonusList.Clear();
			// bagListNotOK is raised only when SelectNodes returned null. An empty bag still
			// counts as success.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListNotOK, null, null);
		}
	}
 	
	/// <summary>
	/// Same bounds rule as F_GetGiftsFriendByIndex, applied to the bag list: null with a warning at
	/// or past Count, and an exception below zero.
	/// </summary>
	public BagBonus F_GetRankByIndex(int index)
	{
		if( index < this.V_BagBonusList.Count )
		{
			return this.V_BagBonusList[index];
		}
		else
		{
			Debug.LogWarning("背包信息不存在：" + index);
			return null;
		}
	}
	
	//领取BAG
	public void F_GetGiftById(int index,int Single=0)
	{
		// Posts "getCollectGift" with the bag id as "bid" and Single as "op", both as decimal
		// strings. For example, (17, 1) sends bid="17" op="1". RecvGift_CallBack applies the
		// result.
		Hashtable postData = new Hashtable();
		postData.Add("bid", Convert.ToString(index));
		postData.Add ("op", Convert.ToString(Single));
		NetManager.RequestCallbackStringTable onResponse =new  NetManager.RequestCallbackStringTable(RecvGift_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCollectGift", postData, onResponse, false);
	}
	
	void RecvGift_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		// The reply must carry a <result> element under <root>. Without one, only the closing
		// GetBagOK event happens.
		XmlNodeList tList = m_xmlDoc.SelectNodes ("root/result");
		if(tList!=null	)
		if (tList.Count >0)
		{
			// Here "suc" equal to "0" is the success case, unlike the getSendGift reply, where 1
			// means success. Any other value skips all updates.
			if(tList[0].Attributes["suc"].Value=="0")
			{
				// The bonus is applied through F_ChangePlayerPointOnly and announced with
				// OnlyAddCoinAdmin, passing the amount as a string and "true".
				m_getBonus = long.Parse(tList[0].Attributes["bonus"].Value);
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly( m_getBonus );
				Debug.Log("OnlyAddCoinAdmin2");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_getBonus.ToString(), "true");
				// "plg" is optional. When it is absent, the analytics record logs "0" in the A
				// field.
				string taxThisTurn="0";
				if(tList[0].Attributes["plg"]!=null)
				{
					taxThisTurn = tList[0].Attributes["plg"].Value;
				}

				int thisNowMission = 0;
				if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission!=null)
				{
					thisNowMission = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
				}
				// The analytics record is a pipe-separated string of letter:value pairs. For
				// example, with bonus 500, current mission 12 and no plg, it is "U:<user
				// id>|M:0|G:12|E:4|I:0|C:500|A:0|O:0". G is 0 when no mission is active.
				m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G","U:"+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +"|M:"+0+"|G:"+thisNowMission
				                                               +"|E:"+ 4+"|I:"+0+"|C:"+m_getBonus+"|A:"+taxThisTurn+"|O:"+0); 

				// Set only when the diamond count in the reply differs from the current one. Prop
				// updates alone never raise the PropCoinDiamEff event.
				bool factors = false;
				if(tList[0].Attributes["diam"] != null && tList[0].Attributes["diam"].Value != string.Empty)
				{
                    int diamNum = int.Parse(tList[0].Attributes["diam"].Value);
					if( m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != diamNum)
					{
                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(diamNum);
						factors = true;
                	}	
				}
				if(tList[0].Attributes["props"] != null && tList[0].Attributes["props"].Value != string.Empty)
				{
					// "props" is a comma-separated list of id*count pairs. For example, "3*2,5*1"
					// calls F_SetmPropNum(3,2) and then F_SetmPropNum(5,1). A pair without a '*'
					// makes tStrs2[1] throw.
					string[] tStrs1 = tList[0].Attributes["props"].Value.Split(',');
					for(int i=0;i<tStrs1.Length;i++)
					{
						string[] tStrs2 = tStrs1[i].Split('*');
						m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse( tStrs2[0] ),int.Parse( tStrs2[1] ));
					}
				}
				if(factors)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"3", null);
				}
				
				// The bag count drops by exactly one per successful claim, whatever the reply's
				// bonus.
				m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum --;
			}
		}
		
		// GetBagOK is raised on every path, including failed claims, so listeners have to check
		// state to tell the cases apart.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBagOK, null, null);
	}
	
	/// <summary>
	/// Expects the document element itself to be &lt;win&gt;, not &lt;root&gt;. All six b_
	/// attributes are required on each node. No event is raised, so readers of V_StartGameBag* must
	/// call this first.
	/// </summary>
	public void StartGameBagInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		

		// With "win" as the path from the document, at most one node can match: the document
		// element.
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes ("win");
		if(xmlNodeList != null)
		{
			if(xmlNodeList.Count > 0)
			{
				m_StartGameRewardList.Clear();
				for(int i=0;i<xmlNodeList.Count;i++)
				{
					StartGameBag tLocalStartGameBag = new StartGameBag();
					tLocalStartGameBag.StartGameBagID = int .Parse(xmlNodeList[i].Attributes["bid"].Value);
					tLocalStartGameBag.StartGameBagMsg = (xmlNodeList[i].Attributes["b_msg"].Value);
					tLocalStartGameBag.StartGameBagBtn = (xmlNodeList[i].Attributes["b_btn"].Value);
					tLocalStartGameBag.StartGameBagAid =(xmlNodeList[i].Attributes["b_aid"].Value);
					tLocalStartGameBag.StartGameBagType =int .Parse(xmlNodeList[i].Attributes["b_type"].Value);
					tLocalStartGameBag.StartGameBagDT = (xmlNodeList[i].Attributes["b_dt"].Value);
					
					m_StartGameRewardList.Add(tLocalStartGameBag);
				}
			}
			else
			{
				m_StartGameRewardList.Clear();
			}
		}else
		{
			m_StartGameRewardList.Clear();
		}
	}
	

	/// <summary>
	/// Builds a "getAdBonus" request. Its source starts as "spin" when IfNotEnough is true and
	/// "chapter" otherwise. PhoneHelper.ClickAdType values "1" to "4" then override it with
	/// chapter, scene, lvlup or task. For example, IfNotEnough=true with ClickAdType "3" sends
	/// source="lvlup".
	/// </summary>
	public void F_GetADCoins(bool IfNotEnough=false)
	{
		Hashtable postData = new Hashtable();
		NetManager.RequestCallbackStringTable onResponse = new NetManager.RequestCallbackStringTable(GetADCoins_CallBack);
		// With a stored ad type, "type" and "complete" are sent without any rebate and without an
		// event track.
		if(m_AdType!=string.Empty)
		{
			postData.Add("type", m_AdType);
			postData.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
			if(IfNotEnough)
			{
				postData.Add("source","spin");
			}
			else
			{
				postData.Add("source","chapter");
			}
			// These checks compare against distinct strings, so at most one applies. Any other
			// ClickAdType keeps the source chosen above.
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
			{
				postData["source"] = "chapter";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
			{
				postData["source"] = "scene";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
			{
				postData["source"] = "lvlup";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
			{
				postData["source"] = "task";
			}

			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postData, onResponse, false);
		}
		else
		{
			// Without an ad type, "complete" is still sent and an event is tracked. "rebate" is
			// added only when V_Rebate is non-empty. Both inner branches post the same request
			// apart from that field.
			if(IfNotEnough)//金币不够时的ad传参
			{
				postData.Add("source","spin");
				postData.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
				m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_NoAlert_NotEn","AD","AD",1);

				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postData, onResponse, false);
				}
				else
				{		
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postData, onResponse, false);
				}
			}
			else
			{
				// This path is the same as the one above but uses the chapter source,
				// V_ScenceRebate for the rebate and a different tracking event name.
				postData.Add("source","chapter");
				postData.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
				m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_NoAlert_Scence","AD","AD",1);

				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);

					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postData, onResponse, false);
				}
				else
				{
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", postData, onResponse, false);
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the "bonus" of the first &lt;ad&gt; node as an int and raises AdVideoEndAddCoin. When
	/// there is no &lt;ad&gt; node the event still fires, and V_AdCoins keeps its previous value.
	/// </summary>
	private void GetADCoins_CallBack (string xml)
	{
		Debug.LogError("getAdBonus:"+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNodeList tListAddCoin = m_xmlDoc.SelectNodes ("root/ad");
		if(tListAddCoin != null)
		{
			if(tListAddCoin.Count>0)
			{
				m_AdCoins = int.Parse(tListAddCoin[0].Attributes["bonus"].Value);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AdVideoEndAddCoin, null, null);
		}
	}
	
	
	/// <summary>
	/// Builds a "getAdBonusBag" request, and the first matching case wins. OnliShow adds
	/// action="0". Otherwise a non-empty adType argument is sent as "type", then a non-empty
	/// m_AdType, and if neither is set no type is sent. In every case source and rebate follow
	/// IfNotEnough (spin with V_Rebate, chapter with V_ScenceRebate) and ClickAdType overrides the
	/// source as in F_GetADCoins.
	/// </summary>
	public void F_GetADCoins2(bool OnliShow=false,string adType="",bool IfNotEnough=false)
	{
		Hashtable postData = new Hashtable();
		NetManager.RequestCallbackStringTable onResponse = new NetManager.RequestCallbackStringTable(GetADCoins_CallBack2);
		if(OnliShow)
		{
			if(IfNotEnough)
			{
				postData.Add("source","spin");
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
				}
			}
			else
			{
				postData.Add("source","chapter");
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
				}
			}
			// action="0" is sent only on the OnliShow path. None of the other three paths add it.
			postData.Add("action", "0");

			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
			{
				postData["source"] = "chapter";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
			{
				postData["source"] = "scene";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
			{
				postData["source"] = "lvlup";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
			{
				postData["source"] = "task";
			}
			// On this path the tracking event is sent after the request is posted. On the two
			// typed paths it is sent before.
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postData, onResponse, false);
			m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_None_Alert","AD","AD",1);

		}
		else if(adType!=string.Empty)
		{
			// The adType argument takes precedence over the stored m_AdType, which is consulted
			// only when this argument is empty.
			postData.Add("type", adType);
			if(IfNotEnough)
			{
				postData.Add("source","spin");
				m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_Alert_NotEn","AD","AD",1);
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
				}
			}
			else
			{
				postData.Add("source","chapter");
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
				}
				m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_Alert_Scence","AD","AD",1);
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
			{
				postData["source"] = "chapter";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
			{
				postData["source"] = "scene";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
			{
				postData["source"] = "lvlup";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
			{
				postData["source"] = "task";
			}
			
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postData, onResponse, false);
		}
		else if(m_AdType!=string.Empty)
		{
			// Same request shape as the branch above, with the stored ad type and the OneMin
			// tracking event names.
			postData.Add("type", m_AdType);
			if(IfNotEnough)
			{
				postData.Add("source","spin");
				m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_OneMin_Alert_NotEn","AD","AD",1);
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
				}
			}
			else
			{
				postData.Add("source","chapter");
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
				}
				m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_OneMin_Alert_Scence","AD","AD",1);
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
			{
				postData["source"] = "chapter";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
			{
				postData["source"] = "scene";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
			{
				postData["source"] = "lvlup";
			}
			if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
			{
				postData["source"] = "task";
			}
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postData, onResponse, false);
		}
		else
		{
			// This untyped fallback tracks no event. Its inner branches differ only in whether
			// "rebate" is added.
			if(IfNotEnough)
			{
				postData.Add("source","spin");
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);

					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postData, onResponse, false);
				}
				else
				{
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postData, onResponse, false);
				}
			}
			else
			{
				postData.Add("source","chapter");
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
				{
					postData.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);

					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postData, onResponse, false);
				}
				else
				{
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="1")
					{
						postData["source"] = "chapter";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="2")
					{
						postData["source"] = "scene";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="3")
					{
						postData["source"] = "lvlup";
					}
					if(m_ControlMgr.m_PhoneHelper.ClickAdType=="4")
					{
						postData["source"] = "task";
					}
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", postData, onResponse, false);
				}
			}
		}
	}
	
	private void GetADCoins_CallBack2 (string xml)
	{
	}

}
