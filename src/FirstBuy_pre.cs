/*
 * First-purchase offer alert. Start registers for payment events, prepares the shop item from
 * FiristBuy_pid, fills the coin, price and status point labels, and calls CancelCloseShop five
 * seconds after SendDesc(1). Update redraws a countdown label every frame, OnClickGoto starts the
 * purchase behind a loading object, and a CheckPay result closes the alert, clearing the offer
 * unless the payment reported "False".
 */
using UnityEngine;
using System;

public class FirstBuy_pre : ViewBase,AlertHandler,EventHandler
{
    public UILabel VipPointsLabel;
    public UILabel TimeLabel;
    public UILabel CoinsLabel;
    public UILabel PricesLabel;
    public GameObject loadingObj;

	// Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid);
        CoinsLabel.text = m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_value.ToString("n0");
        PricesLabel.text = "$" + m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_price;
        VipPointsLabel.text = string.Format("+{0} Status Points", m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_vippo);
        m_ControlMgr.m_PhoneHelper.SendDesc(1);
        Invoke("CancelSendDesc2", 5);
    }
	
	// Update is called once per frame
	void Update ()
	{
        InitTime();
        // Hours come from TotalHours, so they do not wrap at 24, e.g. 90061 seconds shows as
        // "25:01:01".
        lastTime = ((int)ts.TotalHours).ToString().PadLeft(2,'0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2,'0');
        TimeLabel.text = lastTime;
	}

    private System.TimeSpan ts;
    private string lastTime = "00:00:00";
    private void InitTime()
    {
        // The span is rebuilt from FirstBuy_remainder every frame, so the label shows whatever
        // that value currently holds.
        ts = new System.TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder.ToString()));
    }

    private void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
	{
	    if (EventId == EM_GAMEEVENT.CheckPay)
	    {
	        // Any Parameter1 other than exactly "False" counts as paid, which empties the product
	        // id and the remaining time.
	        if (Parameter1 != "False")
	        {
	            m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
	            m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
	        }
            OnClickClose();
	    }
	    else if (EventId == EM_GAMEEVENT.PayOver)
	    {
	        // PayOver only hides the loading object shown by OnClickGoto; the alert stays open.
	        loadingObj.SetActive(false);
	    }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
	    {
            OnClickClose();
        }
	}

    public void F_ShowAlert(string Parameter)
    {
        
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);        
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }

    private void OnClickGoto()
    {
        loadingObj.SetActive(true);   
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
    }
}
