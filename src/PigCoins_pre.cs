/*
 * Runs a piggy-bank purchase alert. F_ShowAlert registers four game events and requests piggy
 * data; the GetPigCoins reply either fills the coin, price and multiplier labels or, with index 1,
 * closes the alert. The first pig click plays an effect with both colliders disabled, and Update
 * starts the purchase four seconds later, while any later click buys at once. A CheckPay reply
 * that grants gold switches to the after-buy view; six seconds later Update credits the coins,
 * logs the purchase and closes with forgo.
 */
using System;
using UnityEngine;

public class PigCoins_pre : ViewBase, AlertHandler, EventHandler
{
	public GameObject MultObj;
	public UILabel MultLable;

	public GameObject All;
	public GameObject LoadingAdmin;
	public BoxCollider BoxBuy;
	public BoxCollider BoxPig;

	public GameObject BeforeBuy;
	public GameObject AfterBuy;
	public GameObject BtnPig;
	public GameObject BtnPigEff;
	public GameObject CloseObj;

	public UILabel PigCoins;
	public UILabel PigPid;
	public UILabel PigX2;

	private LevelDB.PigInfo m_myPig;

	private bool m_IfPigEff;
	private bool m_IfDelayBuy;
	private float m_DelayBuyGo;
	private float m_DelayBuyTime = 4f;

	private bool m_IfDelayBuyEnd;
	private float m_DelayBuyEndGo;
	private float m_DelayBuyEndTime = 6f;
	private bool m_NoClose;
	private bool BuyPigFrist;

	public void F_ShowAlert(string Parameter)
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle(EM_GAMEEVENT.GetPigCoins, this);
		RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetPiggyInfo();
		m_ControlMgr.m_PhoneHelper.SendDesc(30);
		// CancelSendDesc2 runs five seconds after the SendDesc call above.
		base.Invoke("CancelSendDesc2", 5f);

		if (Parameter == "1")
		{
			// Makes the GetPigCoins handler start the pig effect on its own once the data has
			// arrived.
			BuyPigFrist = true;
		}
	}

	public void F_ClosedAlert()
	{

	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{

		}
		else if (EventId == EM_GAMEEVENT.CheckPay)
		{
			// Any value except "False" clears the stored first-buy product and remainder.
			if (Parameter1 != "False")
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0L;
			}
			// With no gold granted there is nothing to show, so the alert closes straight away.
			if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0L)
			{
				BoxBuy.enabled = false;
				BoxPig.enabled = false;

				m_IfDelayBuyEnd = true;
				BeforeBuy.SetActive(false);
				AfterBuy.SetActive(true);
			}
			else
			{
				OnClickClose();
			}
		}
		else if (EventId == EM_GAMEEVENT.GetPigCoins)
		{
			int _index = int.Parse(Parameter1);
			if (_index == 0)
			{
				m_myPig = m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo;
				// PigCoins arrives as a numeric string; "1234567" is shown as 1,234,567 under an
				// English culture.
				PigCoins.text = long.Parse(m_myPig.PigCoins).ToString("n0");
				PigPid.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10205)) + m_myPig.PigPrice;
				// The multiplier badges appear only for rates above 1, so a rate of "1" leaves
				// them hidden.
				if (float.Parse(m_myPig.PigRate) > 1f)
				{
					MultLable.text = "X " + m_myPig.PigRate;
					MultObj.SetActive(true);
					PigX2.text = "X" + m_myPig.PigRate;
					PigX2.enabled = true;
				}
				All.SetActive(true);
				LoadingAdmin.SetActive(false);
				m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_myPig.PigPid);
				if (BuyPigFrist)
				{
					// The loading overlay covers the view while the effect started by OnClickPig
					// plays.
					LoadingAdmin.SetActive(true);
					OnClickPig();
				}
			}
			else if (_index == 1)
			{
				OnClickClose();
			}
		}
		else if (EventId == EM_GAMEEVENT.PayOver)
		{
			DisableLoading();
		}
	}

	private void CancelSendDesc2()
	{
		m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}

	private void Update()
	{
		if (m_IfDelayBuy)
		{
			m_DelayBuyGo = m_DelayBuyGo + Time.deltaTime;
			if (m_DelayBuyGo > m_DelayBuyTime)
			{
				// The timer is reset and its flag cleared so that one click leads to exactly one
				// purchase call.
				m_DelayBuyGo = 0f;
				m_IfDelayBuy = false;
				BoxBuy.enabled = true;
				BoxPig.enabled = true;
				OnClickBuy();
			}
		}

		if (m_IfDelayBuyEnd)
		{
			m_DelayBuyEndGo = m_DelayBuyEndGo + Time.deltaTime;
			if (m_DelayBuyEndGo > m_DelayBuyEndTime)
			{
				m_DelayBuyEndGo = 0f;
				m_IfDelayBuyEnd = false;
				// The granted gold is sent as a string together with "true", before the analytics
				// entry and the close.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString(), "true");
				int _mission = 0;
				if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
				{
					_mission = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
				}
				m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G",
					"U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
					"|M:" + 0 +
					"|G:" + _mission +
					"|E:" + 3 +
					"|I:" + 0 +
					"|C:" + m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold +
					"|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint +
					"|O:" + 0);
				OnClickClose();
			}
		}
	}

	private void OnClickBuy()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem(m_myPig.PigPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 30);
		// The loading overlay is used only outside the editors. The earlier timer is cancelled
		// first, so a repeated buy restarts the 122-second fallback that hides the overlay if
		// PayOver never comes.
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			LoadingAdmin.SetActive(true);
			base.CancelInvoke("DisableLoading");
			base.Invoke("DisableLoading", 122f);
		}
	}

	private void DisableLoading()
	{
		base.CancelInvoke("DisableLoading");
		LoadingAdmin.SetActive(false);
	}

	private void OnClickPig()
	{
		// The first click only starts the effect; Update calls OnClickBuy after m_DelayBuyTime.
		if (!m_IfPigEff)
		{
			BoxBuy.enabled = false;
			BoxPig.enabled = false;

			m_IfPigEff = true;
			m_IfDelayBuy = true;
			MultObj.SetActive(false);
			BtnPig.SetActive(false);
			BtnPigEff.SetActive(true);
		}
		else
		{
			OnClickBuy();
		}
	}

	private void OnClickClose()
	{
		// The events are unregistered before the result is returned, so no further messages reach
		// this object after it closes.
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
	}
}
