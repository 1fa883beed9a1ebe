/*
 * Runs the gift popup's three tabs: a collect list of reward bags, a send list of friends to gift,
 * and an info tab. Start registers event handlers and asks the data layer for bag, friend-rank and
 * send-gift data; the extra requests are made only when the player is logged in to Facebook. The
 * replies come back through HandleEventMsg, which switches panels and rebuilds the lists.
 * ShowCheckBagInfo builds the collect rows and ShowGiftsList builds the send rows with a
 * preselection that fits the remaining daily quota. Row scripts call back into OnAddGifts,
 * OnRemoveGifts and GetBouns, and OnClickClose unregisters events and destroys the created rows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Acts as the alert handler through F_ShowAlert and F_ClosedAlert, and as the event listener
/// through HandleEventMsg. The events only arrive after the registrations made in Start.
/// </summary>
public class GiftSystem_pre : ViewBase, AlertHandler, EventHandler
{
	public AudioClip CloseSound;
	/// <summary>
	/// GiftWaitAnim shows while a bag request is pending and is hidden when a bag or send-gift
	/// reply arrives. SendWaitAnim shows from Start until ShowGiftsList has built the send list.
	/// </summary>
	public GameObject GiftWaitAnim;
	public GameObject SendWaitAnim;

	public GameObject GiftAfterWaitAnim;
	public GameObject SendAfterWaitAnim;

	/// <summary>
	/// The enabled flags of these sprites hold the selected tab. The OnClick*BG handlers and
	/// OnClickInBoxInfo set exactly one of them, and CheckCollectOrSend reads them in the order
	/// collect, send, then info.
	/// </summary>
	public UISprite HideCollect;
	public UISprite HideSend;
	public UISprite HideDailyBonus;

	public BoxCollider BoxHideDailyBonus;

	public UISprite HideSendBtn;

	public BoxCollider BoxHideCollect;
	public BoxCollider BoxHideSend;

	public GameObject CollectPanel;
	public GameObject GiftPanel;
	public GameObject InBoxInfo;

	/// <summary>
	/// BagListRoot is the parent of every bag row. It is emptied on each bagListOK before
	/// ShowCheckBagInfo refills it.
	/// </summary>
	public UIGrid BagListGrid;
	public Transform BagListRoot;
	public GameObject BagItemObj;
	public UIDraggablePanel BagDragPanel;

	public GameObject CollectFBPanel;	// 没有FB的机型或者facebook连接失败后显示
	public GameObject CollectNoFBPanel;	// 连接FB成功后，没有收到礼物，则显示;或者FB没安装，则显示

	public Transform GiftsListRoot;
	public GameObject GiftsItemObj;
	public Transform FriendListRoot;	// the ranked friends who play (FriendListSortOk)
	public GameObject FriendBoxObj;
	public GameObject GameFriendObj;
	public UISprite GiftsSelectAll;
	public UIDraggablePanel GiftsDragPanel;

	/// <summary>
	/// Filled from string id 10100, with the daily maximum as argument 0 and the number already
	/// sent as argument 1.
	/// </summary>
	public UILabel GiftStartMsg;	//礼物数量显示
	public GameObject GiftStartBtn;	//选好好友后，启动；显示选中的好友按“确认”

	public GameObject SendFBPanel;			// 刚进入礼物系统，只能赠送礼物
	public GameObject SendFBNoFriendPanel;	// 联网后有赠送礼物，但好友列表为空，只能赠送
	public GameObject SendNoFBNoFriendPanel;// 未联网的UI显示，连接FB需要wifi，等待
	public GameObject RealSendFBPanel;	// 好友列表为空，但礼物赠送[默认好友]
	public GameObject EndSendFBPanel;	// 送礼完成
	/// <summary>
	/// New Add 
	/// </summary>
	public GameObject NewSendGiftPanel; // 送礼选择
	public GameObject CanNotSendMsg2;//还不能发礼物 第一次进入
	public GameObject CanNotSendMsg;//是否会今天的礼物发送上限了
	public GameObject CanSendMsg;//可以发送
	public UILabel FBNum1;
	public UILabel FBNum2;
	public UILabel FBNum3;
	//----------	收礼--------
	private Transform m_BagListRoot;
	private UIDraggablePanel m_BagDragPanel;
	/// <summary>
	/// Holds only the server-driven rows made by CreateOneBag, not the special FC, AD, PAY, RATE,
	/// PLAY or FL bags. GetBouns, OnDragStopBag and CleanAllObjAndRes iterate over it.
	/// </summary>
	private List<FriendInfo_pre> m_BagInfoList = new List<FriendInfo_pre>();

	private float m_BagListStartY = 145f;		// 第一个领取按钮的开始位置
	private float m_BagItemH = 100f;	// 每个领取按钮的高度

	/// <summary>
	/// GetBagOK sets m_DelayGetBagOK. Update then adds up frame time in m_DelayGetBagGo, and once
	/// the total passes this value it asks for the bag list again.
	/// </summary>
	private float m_DelayGetBagTime = 0.2f;	// 延迟获取数据时间
	private bool m_DelayGetBagOK;
	private float m_DelayGetBagGo;

	/// <summary>
	/// Daily send counters copied on GetSendGiftsOK. Their difference is the remaining quota used
	/// by ShowGiftsList.
	/// </summary>
	private int m_dayNowNum;
	private int m_dayMaxNum;

	private int m_FriendNum;	// 好友数量	[大于0不允许显示FC的收礼箱]

	private int m_BagMaxnum = 4;	//	// 当前领取箱子数量
	//----------	送礼--------
	private float m_GiftsListStartX = -207f;
	private float m_GiftsListStartY = 150f;
	private float m_GiftsItemW = 414f;		// 每个领取按钮的高度
	private float m_GiftsItemH = 100f;		// 每个领取按钮的高度

	private int m_GiftsRowIndex;
	private int m_GiftsColIndex;
	/// <summary>
	/// The column count used by CreateGiftsInfo to derive m_GiftsRowIndex and m_GiftsColIndex from
	/// the running item index.
	/// </summary>
	private int m_GiftsRowMaxNum = 2;

	private int m_GiftsMaxNum = 8;

	/// <summary>
	/// m_nowSendNum is the number of gifts still allowed today. m_nowSendNumGo counts the friends
	/// currently selected and is kept in step with m_FBIDRealGiftsList by OnAddGifts and
	/// OnRemoveGifts.
	/// </summary>
	public int m_nowSendNum;		// 礼物赠送数量
	public int m_nowSendNumGo;		// 已经确定送出去的数量

	/// <summary>
	/// Both lists hold PlayerID values. The first has every listed friend in server order, aligned
	/// by index with m_GiftsInfoScr. The second holds the selection that OnClickGifts sends.
	/// </summary>
	private List<string> m_FBIDGiftsList = new List<string>();	// 被送礼的FB好友列表代码
	private List<string> m_FBIDRealGiftsList = new List<string>();	// 被送礼的FB好友列表代码


	private List<GiftsInfo_pre> m_GiftsInfoScr = new List<GiftsInfo_pre>();	// 领取信息
	/// <summary>
	/// Taken from the first entry of V_GiftsMsg on GetSendGiftsOK and passed to F_SendGiftsFriend
	/// with the selected ids.
	/// </summary>
	private int m_giftID;
	private BagDB.GiftsMsg m_giftsMsg;
	private BagDB.GiftsFriendsMsg m_giftFriendMsg;
	/// <summary>
	/// Running count of gift rows created since the last CleanAllGiftsScr. It is used for row names
	/// and for the row and column math.
	/// </summary>
	private int m_Giftsindex = 0;

	/// <summary>
	/// Set to 0 in Start when not logged in, 1 when logged in with no ranked friends, and 2 when
	/// ranked friends exist. bagListOK and bagListNotOK read it to pick which send panels to show.
	/// </summary>
	private int m_BagListType;	// 针对领取排序，显示不同
	//----------	领取箱子--------
	public GameObject FLBag;
	public GameObject FCBag;
	public GameObject RATEBag;
	public GameObject ADBag;
	public GameObject PayBag;
	public GameObject PlayBag;

	/// <summary>
	/// Parameter "1" opens the send tab and any other value opens the collect tab. OnClickGiftsOK
	/// reopens this alert with "1".
	/// </summary>
	public void F_ShowAlert( string Parameter)
	{
		switch (Parameter)
		{
			case "1":  // 点击礼物赠送按钮
			{
				OnClickSendBG();
				break;
			}
			default:
			{
				OnClickCollectBG();
				break;
			}
		}
	}

	public void F_ClosedAlert()
	{
		// 关闭按钮提示
		safeUseDB();
		OnClickClose();
	}
	/// <summary>
	/// safeUseDB runs before any m_ControlMgr access, here and in the other entry points that touch
	/// the data layer.
	/// </summary>
	private void Start()
	{
		safeUseDB();

		// When V_IFAd is set, a rewarded video is requested ahead of time so the AD bag's button
		// can use it.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
		{
			m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
		}

		// int.Parse throws if V_fbShowBonus is not a whole number. The "n0" format adds group
		// separators with no decimals, so 5000 shows as "5,000" under an English culture.
		FBNum1.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
		FBNum2.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle(EM_GAMEEVENT.FriendListSortOk, this);
		RegisterEventHandle(EM_GAMEEVENT.FriendListSortNotOk, this);
		RegisterEventHandle(EM_GAMEEVENT.SendGiftButtenOn, this);

		RegisterEventHandle(EM_GAMEEVENT.bagListOK, this);
		RegisterEventHandle(EM_GAMEEVENT.bagListNotOK, this);
		RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);
		RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);

		// The send-gift events are registered only on this path, so without a Facebook login their
		// replies are ignored. Raising FriendListSortNotOk reaches HandleEventMsg, which calls
		// F_GetFBFriendSort. The later FriendListSortOk then sets m_BagListType and requests the
		// bag list again.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsOK, this);
			RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsNotOK, this);
			RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendOK, this);
			RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendNotOK, this);
			SendWaitAnim.SetActive(true);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortNotOk, null, null);	// asks for the friends' ranks
			m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsNew();	//第一次请求送礼信息
			m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();	// 借用领取GIFT的回调，在接收到领取MOGI发送领取礼物请求的回调后，
		}
		else
		{
			m_BagListType = 0;
			SendNoFBNoFriendPanel.SetActive(true);
			m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
		}

		if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(4))
		{
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		switch (EventId)
		{
			// Any result other than the exact string "False" clears the stored first-buy product
			// id and remainder. The popup closes in both cases.
			case EM_GAMEEVENT.CheckPay:
				{
					if (Parameter1 != "False")
					{
						m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
						m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
					}
					OnClickClose();
					break;
				}
			case EM_GAMEEVENT.EscCloseAlert:
			{
				OnClickClose();
				// 关闭All
				break;
			}

			case EM_GAMEEVENT.FriendListSortOk:	// 确认是否有人邀请过，是否有FC的收礼奖励选项
			{
				ShowInviteFriendInfo();
				ShowFriendSort();
				break;
			}

			case EM_GAMEEVENT.FriendListSortNotOk:	//FB服务器上面已经没有被邀请的好友信息
			{
				m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
				break;
			}

			// Precondition: V_GiftsMsg must have at least one entry, because element 0 is read
			// without a check. The send list is then rebuilt from the friend data held in BagDB.
			case EM_GAMEEVENT.GetSendGiftsOK:
			{
				m_dayNowNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayNowSendGifts;
				m_dayMaxNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayMaxSendGifts;
				FBNum3.text = m_ControlMgr.m_DBMgr.m_BagDB.V_InviteBonus.ToString("n0");
				GiftStartMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10100), m_dayMaxNum, m_dayNowNum);


				GiftWaitAnim.SetActive(false);
				GiftAfterWaitAnim.SetActive(true);
				m_giftsMsg = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsMsg[0];
				m_giftID = m_giftsMsg.GiftsOnlyID;
				SendNoFBNoFriendPanel.SetActive(false);
				SendFBNoFriendPanel.SetActive(false);
				SendFBPanel.SetActive(true);
				RealSendFBPanel.SetActive(false);
				EndSendFBPanel.SetActive(false);
				ShowGiftsList();
				break;
			}
			// A failed send-gift query only refreshes the small send-gift button. The list stays
			// as it was.
			case EM_GAMEEVENT.GetSendGiftsNotOK:
			{
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();	// 联网读取按键右下角送礼小按钮，提示可领取礼物
				break;
			}
			case EM_GAMEEVENT.SendGiftsFriendOK:
			{
				m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "Send Gift", "Send gift success");
				
				SendNoFBNoFriendPanel.SetActive(false);
				SendFBNoFriendPanel.SetActive(false);
				NewSendGiftPanel.SetActive(false);
				EndSendFBPanel.SetActive(true);
				break;
			}
			// After a failed send, the view returns to the collect tab and the send-gift button
			// state is requested again.
			case EM_GAMEEVENT.SendGiftsFriendNotOK:
			{
				SendNoFBNoFriendPanel.SetActive(false);
				SendFBNoFriendPanel.SetActive(false);
				SendFBPanel.SetActive(true);
				RealSendFBPanel.SetActive(false);
				EndSendFBPanel.SetActive(false);
				HideDailyBonus.enabled = false;
				HideCollect.enabled = true;
				HideSend.enabled = false;
				InitCollectGift();
				InitSendGift();
				CheckCollectOrSend();
				SendAfterWaitAnim.SetActive(false);
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();	//读取按键右下角送礼小按钮，提示可领取礼物
				break;
			}
			// For type 0, SendNoFBNoFriendPanel is left active as Start set it. Destroy in Unity
			// takes effect at the end of the frame, so childCount does not shrink while the loop
			// runs and every old child gets queued.
			case EM_GAMEEVENT.bagListOK:
			{
				if (m_BagListType == 0)
				{
					SendFBNoFriendPanel.SetActive(false);
					SendFBPanel.SetActive(false);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				else if (m_BagListType == 1)
				{
					SendNoFBNoFriendPanel.SetActive(false);
					SendFBNoFriendPanel.SetActive(true);
					SendFBPanel.SetActive(false);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				else if (m_BagListType == 2)
				{
					SendNoFBNoFriendPanel.SetActive(false);
					SendFBNoFriendPanel.SetActive(false);
					SendFBPanel.SetActive(true);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				m_BagListRoot = BagListRoot;
				for (int i = 0; i < BagListRoot.childCount; i++)
				{
					Destroy(BagListRoot.GetChild(i).gameObject);
				}
				m_BagDragPanel = BagDragPanel;
				ShowCheckBagInfo();
				// Resets the list position and clip window after the rebuild, so the new rows
				// start scrolled to the top.
				BagListRoot.transform.localPosition = new Vector3(0, 0, -10);
				BagListRoot.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, -220, 920, 545);
				GiftWaitAnim.SetActive(false);
				GiftAfterWaitAnim.SetActive(true);
				break;
			}
			// A failed bag query switches the same panels as success but builds no rows.
			case EM_GAMEEVENT.bagListNotOK:
			{
				if (m_BagListType == 0)
				{
					SendFBNoFriendPanel.SetActive(false);
					SendFBPanel.SetActive(false);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				else if (m_BagListType == 1)
				{
					SendNoFBNoFriendPanel.SetActive(false);
					SendFBNoFriendPanel.SetActive(true);
					SendFBPanel.SetActive(false);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				else if (m_BagListType == 2)
				{
					SendNoFBNoFriendPanel.SetActive(false);
					SendFBNoFriendPanel.SetActive(false);
					SendFBPanel.SetActive(true);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				GiftWaitAnim.SetActive(false);
				GiftAfterWaitAnim.SetActive(true);
				break;
			}
			// The reload is not made at once. Update waits m_DelayGetBagTime seconds before
			// calling F_GetALLGift.
			case EM_GAMEEVENT.GetBagOK:
			{
				m_DelayGetBagOK = true;
				break;
			}
			// Marks select-all as on and requests the send-gift list, which returns as
			// GetSendGiftsOK.
			case EM_GAMEEVENT.SendGiftButtenOn:
			{
				GiftsSelectAll.enabled = true;
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGifts();
				break;
			}
			default:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Runs every frame but does work only while a delayed bag reload is pending. It resets the
	/// timer before making the request, so each GetBagOK yields one reload.
	/// </summary>
	private void Update()
	{
		if (m_DelayGetBagOK)
		{
			if (m_BagListRoot.GetComponentsInChildren<Transform>() == null)
			{
				return;
			}
			m_DelayGetBagGo += Time.deltaTime;
			if (m_DelayGetBagGo > m_DelayGetBagTime)
			{
				m_DelayGetBagOK = false;
				m_DelayGetBagGo = 0;
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
				GiftWaitAnim.SetActive(true);
			}
		}
	}

	private void InitCollectGift()
	{
	}


	private void InitSendGift()
	{
	}

	private void OnClickGiftsStart()
	{
		SendFBPanel.SetActive(false);
		RealSendFBPanel.SetActive(true);
	}

	//显示收礼箱子
	private void ShowInviteFriendInfo()
	{
		safeUseDB();

		// Having ranked friends selects type 2 and also refreshes the send-gift button. The bag
		// request comes after the type is set, because the bagListOK handler reads it.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
		{
			m_BagListType = 2;
			m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
		}
		else
		{
			m_BagListType = 1;
		}

		// 接收领取箱子的回调之后，再请求收礼列表
		m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
	}

	/// <summary>
	/// Looks up the chapter by V_BagPlayId and finds the scene object named from its Index; for
	/// example, Index 3 gives "MissionBox_3". It opens that box with a one-time unlock and then
	/// closes this popup.
	/// </summary>
	public void OnClickPlay()
	{
		int mchapterid = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId)).Index;
		MissionBox_pre Mbox = GameObject.Find("MissionBox_" + mchapterid).GetComponent<MissionBox_pre>();
		Mbox.UnLockOnceTime = true;
		Mbox.OnClick();
		OnClickClose();
	}
	/// <summary>
	/// Only the wait animation is shown here. The purchase result arrives as CheckPay, which closes
	/// the popup.
	/// </summary>
	public void OnClickPay()
	{
		GiftWaitAnim.SetActive(true);
		m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 2);
	}
	public void OnClickAD()
	{
		GameObject.Find("VideoCoins").GetComponent<VideoCoins_pre>().OnClick();
		OnClickClose();
	}
	public void OnClickFL()
	{
		m_ControlMgr.m_PhoneHelper.F_LikeUs();
	}
	/// <summary>
	/// Sets canReLoad to false before showing the rate alert, then closes this popup.
	/// </summary>
	public void OnClickRate()
	{
		m_ControlMgr.m_PhoneHelper.canReLoad = false;
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate, "1", null, string.Empty, false);
		OnClickClose();
	}

	/// <summary>
	/// When logged in, the popup closes before the invite dialog opens. When not logged in, it
	/// stays open while the Facebook login runs.
	/// </summary>
	public void OnClickInviteFriend()
	{
		// 现在是invite页面进入了
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			// 已经登录
			OnClickClose();
			m_ControlMgr.m_PhoneHelper.F_FBInvitFriendDefault();
			return;
		}
		// 没有登录，则进行facebook登录
		m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
	}

	/// <summary>
	/// The collect tab has priority over send, and info shows only when neither flag is set.
	/// </summary>
	private void CheckCollectOrSend()
	{
		if (HideCollect.enabled)
		{
			CollectPanel.SetActive(true);
			GiftPanel.SetActive(false);
			InBoxInfo.SetActive(false);
		}
		else if (HideSend.enabled)
		{
			CollectPanel.SetActive(false);
			GiftPanel.SetActive(true);
			InBoxInfo.SetActive(false);
		}
		else
		{
			CollectPanel.SetActive(false);
			GiftPanel.SetActive(false);
			InBoxInfo.SetActive(true);
		}
	}

	/// <summary>
	/// Closes the popup and reopens it 0.2 seconds later on the send tab ("1"), which gives a fresh
	/// Start and new requests.
	/// </summary>
	private void OnClickGiftsOK()
	{
		OnClickClose();
		m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.GiftSystem, 0.2f, "1", null, string.Empty);
	}

	private void OnClickCollectBG()
	{
		if (!HideCollect.enabled)
		{
			HideCollect.enabled = true;
			HideSend.enabled = false;
			HideDailyBonus.enabled = false;
		}
		CheckCollectOrSend();
	}

	private void OnClickSendBG()
	{
		if (!HideSend.enabled)
		{
			HideCollect.enabled = false;
			HideSend.enabled = true;
			HideDailyBonus.enabled = false;
		}
		CheckCollectOrSend();
	}

	private void OnClickInBoxInfo()
	{
		if (!HideDailyBonus.enabled)
		{
			HideCollect.enabled = false;
			HideSend.enabled = false;
			HideDailyBonus.enabled = true;
		}
		CheckCollectOrSend();
	}

	/// <summary>
	/// Order matters. Events are unregistered before cleanup so late replies no longer reach this
	/// view, and the Cancel value is set for the alert manager. Then the gift rows and the server
	/// bag rows are destroyed.
	/// </summary>
	private void OnClickClose()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
		}

		UnregisterObjEvent(this);

		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
		CleanAllGiftsScr();
		CleanAllObjAndRes();
	}

	/// <summary>
	/// Does nothing when no friend is selected. The ids are joined with commas and no trailing
	/// comma, so ["a","b","c"] becomes "a,b,c". The selection is then cleared together with the
	/// rows.
	/// </summary>
	private void OnClickGifts()
	{
		if (m_FBIDRealGiftsList.Count > 0)	//有人被选中 
		{
			RealSendFBPanel.SetActive(false);
			string fbGiftspList = string.Empty;
			for (int i = 0; i < m_FBIDRealGiftsList.Count; i++)
			{
				fbGiftspList += m_FBIDRealGiftsList[i];
				if (i < m_FBIDRealGiftsList.Count - 1)
				{
					fbGiftspList += ",";
				}
			}
			m_ControlMgr.m_DBMgr.m_BagDB.F_SendGiftsFriend(fbGiftspList, m_giftID);
			CleanAllGiftsScr();
		}
	}

	/// <summary>
	/// The sprite's enabled state is the toggle. Turning it off calls OnClickYes on every row not
	/// yet sent to and resets the selection and its count.
	/// </summary>
	private void OnClickGiftsSelectAll()
	{
		bool isAll = GiftsSelectAll.enabled;

		if (isAll)	// 已经被选中了
		{
			GiftsSelectAll.enabled = false;
			foreach (GiftsInfo_pre Giftsindex in m_GiftsInfoScr)
			{
				if (Giftsindex.m_isSend == "true")
				{
					continue;
				}
				Giftsindex.OnClickYes();
			}
			m_FBIDRealGiftsList.Clear();
			m_nowSendNumGo = 0;
		}
		else	// 没有被选中
		{
			GiftsSelectAll.enabled = true;
			m_FBIDRealGiftsList.Clear();
			// OnClickAdd calls back into OnAddGifts, which increments m_nowSendNumGo and adds the id;
			// friends already gifted today are passed over.
			int len = (m_nowSendNum < m_FBIDGiftsList.Count) ? m_nowSendNum : m_FBIDGiftsList.Count;
			m_nowSendNumGo = 0;
			for (int i = 0; i < m_GiftsInfoScr.Count && m_nowSendNumGo < len; i++)
			{
				if (m_GiftsInfoScr[i].m_isSend == "true")
				{
					continue;
				}
				m_GiftsInfoScr[i].OnClickAdd();
			}
		}
	}

	/// <summary>
	/// Called by a bag row with its id. Every server bag row is switched off before the claim
	/// request, and the GetBagOK reply then triggers the delayed list reload.
	/// </summary>
	public void GetBouns(int bagID, int Single)
	{
		for (int i = 0, icount = m_BagInfoList.Count; i < icount; i++)
		{
			m_BagInfoList[i].F_SetOffBagInfo();
		}
		m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(bagID, Single);
	}

	// 显示 当前收礼箱子列表
	private void ShowCheckBagInfo()
	{
		// Old server rows are cleared first. Rows are then added in this order: FC (only when not
		// logged in), AD, PAY, RATE, PLAY, one per server bag, and FL last.
		CleanAllObjAndRes();
		int inum = m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum;

		if (!m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			CreateFCBag(int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0"));
		}

		if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADMail == "true")
		{
			CreateADBag("Bonus Coins");
		}

		// The shop item is initialised before the PAY row is built so that the row can show its
		// product.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid != null)
		{
			m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid);
			CreatePayBag();
		}

		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins != 0)
		{
			CreateRATEBag(m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins.ToString("n0"));
		}

		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId != null)
		{
			CreatePlayBag();
		}

		for (int i = 0; i < inum; i++)
		{
			CreateOneBag(i);
		}

		CreateFLBag("");
		// The scroll is reset and the drag hook re-attached, then called once so the first window
		// of icons loads without any drag.
		m_BagDragPanel.verticalScrollBar.scrollValue = 0;
		m_BagDragPanel.onDragFinished = OnDragStopBag;
		OnDragStopBag();
		BagListGrid.repositionNow = true;
	}

	/// <summary>
	/// Each bag factory follows the same pattern: instantiate the prefab, parent it under
	/// m_BagListRoot, reset the scale and set z to -10. It then hands the row this view's
	/// GameObject so its buttons can call back into this view.
	/// </summary>
	private void CreatePlayBag()
	{
		GameObject tempObj = Instantiate(PlayBag) as GameObject;
		tempObj.name = "bag_" + "PLAY";
		tempObj.transform.parent = m_BagListRoot.transform;
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		PlayFriendInfo_pre temp = tempObj.GetComponent<PlayFriendInfo_pre>();
		if (temp != null)
		{
			string chapterName = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayName;
			string chapterContent = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayContent;
			string leftTime = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagLeftTime;

			temp.BagInfo(chapterName, chapterContent, leftTime, gameObject);
		}
	}
	void CancelSendDesc2()
	{
		m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}
	/// <summary>
	/// Invoke finds CancelSendDesc2 by name, so renaming that method stops the call five seconds
	/// after SendDesc(2) without any compile error.
	/// </summary>
	void CreatePayBag()
	{
		m_ControlMgr.m_PhoneHelper.SendDesc(2);
		Invoke("CancelSendDesc2",5.0f);
		GameObject tempObj = Instantiate(PayBag) as GameObject;
		tempObj.name = "bag_" + "PAY";
		tempObj.transform.parent = m_BagListRoot.transform;
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		PayFriendInfo_pre temp = tempObj.GetComponent<PayFriendInfo_pre>();
		if (temp != null)
		{
			string PayContent = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagContent;
			string PayValue = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagValue;
			string PayPrice = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPrice;
			string VPIPoint = m_ControlMgr.m_DBMgr.m_SettingDB.V_VpiPoint;
			string PayLeftTime = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPayLeftTime;
			temp.BagInfo(PayContent, PayValue, VPIPoint, PayPrice, PayLeftTime, gameObject);
		}
	}

	private void CreateFCBag(string bonus)
	{
		GameObject tempObj = Instantiate(FCBag) as GameObject;
		tempObj.name = "bag_" + "FC";
		tempObj.transform.parent = m_BagListRoot.transform;
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		FCFriendInfo_pre temp = tempObj.GetComponent<FCFriendInfo_pre>();
		if (temp != null)
		{
			temp.BagInfo(bonus, gameObject);
		}
	}

	private void CreateFLBag(string bonus)
	{
		GameObject tempObj = Instantiate(FLBag) as GameObject;
		tempObj.name = "bag_" + "FL";
		tempObj.transform.parent = m_BagListRoot.transform;
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		FLFriendInfo_pre temp = tempObj.GetComponent<FLFriendInfo_pre>();
		if (temp != null)
		{
			temp.BagInfo(bonus, gameObject);
		}
	}

	private void CreateRATEBag(string bonus)
	{
		GameObject tempObj = Instantiate(RATEBag) as GameObject;
		tempObj.name = "bag_" + "RATE";
		tempObj.transform.parent = m_BagListRoot.transform;
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		RATEFriendInfo_pre temp = tempObj.GetComponent<RATEFriendInfo_pre>();
		if (temp != null)
		{
			temp.BagInfo(bonus, gameObject);
		}
	}

	private void CreateADBag(string bonus)
	{
		GameObject tempObj = Instantiate(ADBag) as GameObject;
		tempObj.name = "bag_" + "AD";
		tempObj.transform.parent = m_BagListRoot.transform;
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		ADFriendInfo_pre temp = tempObj.GetComponent<ADFriendInfo_pre>();
		if (temp != null)
		{
			temp.BagInfo(bonus, gameObject);
		}
	}

	/// <summary>
	/// Only rows that have a FriendInfo_pre join m_BagInfoList. The index passed in is the row's
	/// position in the BagDB bag data.
	/// </summary>
	private void CreateOneBag(int index)
	{
		GameObject tempObj = Instantiate(BagItemObj) as GameObject;
		tempObj.name = "bag_" + index;
		tempObj.transform.parent = m_BagListRoot.transform;
		tempObj.transform.localScale = new Vector3(1, 1, 1);
		tempObj.transform.localPosition = new Vector3(0, 0, -10);
		FriendInfo_pre temp = tempObj.GetComponent<FriendInfo_pre>();
		if (temp != null)
		{
			temp.F_initBagInfo(index, gameObject);
			m_BagInfoList.Add(temp);
		}
	}

	/// <summary>
	/// Loads icons for a window of at most 10 rows from the scroll position. With 25 rows and
	/// scroll 0.5, ceil(12.5) gives 13 and the window is 13 to 22; at scroll 1.0 the start clamps
	/// to 15. With 4 rows the start clamps to -6, is reset to 0, and the end becomes 4.
	/// </summary>
	private void OnDragStopBag()
	{
		int index = Mathf.CeilToInt(m_BagDragPanel.verticalScrollBar.scrollValue * m_BagInfoList.Count);
		if (index < 0)
		{
			index = 0;
		}
		else if (index > m_BagInfoList.Count - 10)
		{
			index = m_BagInfoList.Count - 10;
		}
		int indexEnd = index + 10;
		if (index < 0)
		{
			index = 0;
		}

		if (indexEnd >= m_BagInfoList.Count)
		{
			indexEnd = m_BagInfoList.Count;
		}

		for (int i = index; i < indexEnd; i++)
		{
			m_BagInfoList[i].F_StartGetIcon();
		}
	}

	/// <summary>
	/// Unity's bool conversion skips the unhook while the panel reference is null, for example
	/// before the first bagListOK.
	/// </summary>
	private void CleanAllObjAndRes()
	{
		if (m_BagDragPanel)
		{
			m_BagDragPanel.onDragFinished -= OnDragStopBag;
			m_BagDragPanel.verticalScrollBar.scrollValue = 0;
		}

		for (int i = 0, icount = m_BagInfoList.Count; i < icount; i++)
		{
			Destroy(m_BagInfoList[i].gameObject);
		}
		m_BagInfoList.Clear();
	}

	// One rank row and one game friend row for each ranked friend.
	private void ShowFriendSort()
	{
		for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum; i++)
		{
			LevelDB.FBFriendSort sort = m_ControlMgr.m_DBMgr.m_LvDB.F_GetFriendSortByIndex(i);
			NGUITools.AddChild(FriendListRoot.gameObject, FriendBoxObj).GetComponent<FriendListBox_pre>().F_CreatFriendBox(i);
			GameFriendInfo_pre info = NGUITools.AddChild(FriendListRoot.gameObject, GameFriendObj).GetComponent<GameFriendInfo_pre>();
			info.F_initGiftsInfo(sort.LV, sort.FBID, sort.nick, gameObject);
			info.F_StartGetIcon();
		}
	}

	void ShowGiftsList()
	{
		CleanAllGiftsScr();	// the ranks' arrival asks for the list again
		// For example, a daily maximum of 20 with 17 already sent leaves 3.
		m_nowSendNum = m_dayMaxNum - m_dayNowNum;
		int num = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsFriendsMsgNum;
		for (int i = 0; i < num; i++)
		{
			m_giftFriendMsg = m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftsFriendByIndex(i);
			m_FBIDGiftsList.Add(m_giftFriendMsg.PlayerID);
			CreateGiftsInfo(m_giftFriendMsg.PlayerID, m_giftFriendMsg.PlayerFBID, m_giftFriendMsg.PlayerName, gameObject, (m_giftFriendMsg.isSend));
		}
		// A zero quota shows the limit message. With quota left but no friends, both
		// CanNotSendMsg2 and CanSendMsg are turned on. Otherwise the messages keep their previous
		// state.
		if (m_nowSendNum == 0)
		{
			CanNotSendMsg2.SetActive(false);
			CanNotSendMsg.gameObject.SetActive(true);
			CanSendMsg.SetActive(false);
		}
		else if (num == 0)
		{
			CanNotSendMsg2.SetActive(true);
			CanNotSendMsg.gameObject.SetActive(false);
			CanSendMsg.SetActive(true);
		}
		// Pre-selection picks at most min(remaining, friend count) friends not yet gifted today.
		// m_GiftsInfoScr and m_FBIDGiftsList are read at the same index, so they stay aligned only
		// while every created item had a GiftsInfo_pre component.
		int len = (m_nowSendNum < m_FBIDGiftsList.Count) ? m_nowSendNum : m_FBIDGiftsList.Count;
		m_nowSendNumGo = 0;
		for (int i = 0; i < m_FBIDGiftsList.Count && m_nowSendNumGo < len; i++)
		{
			if (m_GiftsInfoScr[i].m_isSend == "false")
			{
				m_FBIDRealGiftsList.Add(m_FBIDGiftsList[i]);
				m_nowSendNumGo++;
			}
		}
		// The rows not yet sent to that are left out of the send list show as not picked.
		for (int i = 0; i < m_GiftsInfoScr.Count; i++)
		{
			if (m_GiftsInfoScr[i].m_isSend == "false" && !m_FBIDRealGiftsList.Contains(m_FBIDGiftsList[i]))
			{
				m_GiftsInfoScr[i].BtnYes.SetActive(false);
				m_GiftsInfoScr[i].BtnAdd.SetActive(true);
			}
		}

		// The gift list is reset and hooked the same way as the bag list.
		GiftsDragPanel.verticalScrollBar.scrollValue = 0;
		GiftsDragPanel.onDragFinished = OnDragStopGifts;
		OnDragStopGifts();
		SendWaitAnim.SetActive(false);
		NewSendGiftPanel.SetActive(true);
	}

	/// <summary>
	/// The row and column come from the running index; for example, index 5 with 2 columns gives
	/// row 2, column 1. The index is advanced even when the prefab has no GiftsInfo_pre.
	/// </summary>
	void CreateGiftsInfo(string PlayerID, string key, string name, GameObject parent, string isSend)
	{
		m_GiftsRowIndex = m_Giftsindex / m_GiftsRowMaxNum;
		m_GiftsColIndex = m_Giftsindex % m_GiftsRowMaxNum;
		GameObject tempObj = Instantiate(GiftsItemObj) as GameObject;
		tempObj.name = "Invite_" + m_Giftsindex;
		tempObj.transform.parent = GiftsListRoot;
		tempObj.transform.localPosition = new Vector3(0, 0, -1);
		tempObj.transform.localScale = new Vector3(1, 1, 1);

		GiftsInfo_pre temp = tempObj.GetComponent<GiftsInfo_pre>();
		if (temp != null)
		{
			temp.F_initGiftsInfo(PlayerID, key, name, parent, isSend);
			m_GiftsInfoScr.Add(temp);
		}
		else
		{
			Debug.LogError("没有找到sort脚本");
		}
		m_Giftsindex++;
	}

	/// <summary>
	/// Uses the same 10-row icon window as OnDragStopBag, applied to the gift rows.
	/// </summary>
	private void OnDragStopGifts()
	{
		int index = Mathf.CeilToInt(GiftsDragPanel.verticalScrollBar.scrollValue * m_GiftsInfoScr.Count);
		if (index < 0)
		{
			index = 0;
		}
		else if (index > m_GiftsInfoScr.Count - 10)
		{
			index = m_GiftsInfoScr.Count - 10;
		}
		int indexEnd = index + 10;
		if (index < 0)
		{
			index = 0;
		}

		if (indexEnd >= m_GiftsInfoScr.Count)
		{
			indexEnd = m_GiftsInfoScr.Count;
		}

		for (int i = index; i < indexEnd; i++)
		{
			m_GiftsInfoScr[i].F_StartGetIcon();
		}
	}

	/// <summary>
	/// Clears both id lists and the row index, but not m_nowSendNumGo. ShowGiftsList resets that
	/// count itself.
	/// </summary>
	private void CleanAllGiftsScr()
	{
		GiftsDragPanel.onDragFinished -= OnDragStopGifts;
		m_Giftsindex = 0;
		m_FBIDGiftsList.Clear();
		m_FBIDRealGiftsList.Clear();

		for (int i = 0, icount = m_GiftsInfoScr.Count; i < icount; i++)
		{
			Destroy(m_GiftsInfoScr[i].gameObject);
		}
		m_GiftsInfoScr.Clear();
	}

	/// <summary>
	/// Called by a gift row when it is deselected. List.Remove drops only the first matching id.
	/// </summary>
	public void OnRemoveGifts(string key)
	{
		m_FBIDRealGiftsList.Remove(key);
		m_nowSendNumGo--;
	}
	/// <summary>
	/// The select-all loop and the preselection rely on this increment to stop once the quota is
	/// filled.
	/// </summary>
	public void OnAddGifts(string key)
	{
		m_FBIDRealGiftsList.Add(key);
		m_nowSendNumGo++;
	}
}
