/*
 * Two-tier first-purchase offer built from the setting DB's V_PurchInfo. Start closes the alert
 * when that info is missing, uses the offer's background image from local resources or downloads
 * it first, fills two coin and price labels, and passes all product ids to F_InitShopItem as one
 * comma-separated list. Each buy button buys its product id and sends a tracking event; a CheckPay
 * result or Escape closes the alert with Cancel.
 */
using UnityEngine;

public class FirstPurch_pre : ViewBase,AlertHandler,EventHandler
{
    public UILabel[] CoinsList;
    public UILabel[] PricesList;
    public UISprite backImg;

    private SettingDB.FirstPurchInfo m_FirstPurchInfo;
    private int m_BtnCount;
    private string m_BackImg = string.Empty;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        
        m_FirstPurchInfo = m_ControlMgr.m_DBMgr.m_SettingDB.V_PurchInfo;
        // This is the number of product ids, or 0 without offer info; it bounds the sku list loop.
        m_BtnCount = m_FirstPurchInfo != null ? m_FirstPurchInfo.Pid.Count : 0;
        if (m_FirstPurchInfo != null)
        {
            ShowNotEnoughCoinsInfo();
        }
        else
        {
            OnClickClose();
            // The return is needed because everything below reads m_FirstPurchInfo.
            return;
        }

        // The labels need at least two coin entries; with fewer, the alert is closed, but Start
        // still runs the shop setup below.
        if (m_FirstPurchInfo.Coins.Count >= 2)
        {
            CoinsList[0].text = int.Parse(m_FirstPurchInfo.Coins[0]).ToString("n0");
            CoinsList[1].text = int.Parse(m_FirstPurchInfo.Coins[1]).ToString("n0");           
            PricesList[0].text = "$ " + m_FirstPurchInfo.Price[0];
            PricesList[1].text = "$ " + m_FirstPurchInfo.Price[1];
        }
        else
        {
            OnClickClose();
        }
       
        string skuList = string.Empty;
        if (m_FirstPurchInfo != null)
        {
            // Joins the ids with commas and no trailing comma, e.g. ids A, B, C give "A,B,C".
            for (int i = 0; i < m_BtnCount; i++)
            {
                skuList = skuList + m_FirstPurchInfo.Pid[i];
                if (i < m_BtnCount - 1)
                {
                    skuList += ",";
                }
            }

            m_ControlMgr.m_PhoneHelper.F_InitShopItem(skuList);
        }
        m_ControlMgr.m_PhoneHelper.SendDesc(1);
        Invoke("CancelSendDesc2", 5);
    }

    private void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // As in the first-buy offer, any Parameter1 other than "False" clears the FirstBuy
            // product id and remaining time.
            if (Parameter1 != "False")
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }
            OnClickClose();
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

    /// <summary>
    /// Buys the first product id; OnClickGoto2 buys the second, so both buttons need at least two
    /// ids.
    /// </summary>
    private void OnClickGoto1()
    {        
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_FirstPurchInfo.Pid[0], 10001,
                "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
    }

    private void OnClickGoto2()
    {       
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_FirstPurchInfo.Pid[1], 10001,
                "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
    }

    private void ShowNotEnoughCoinsInfo()
    {
        // The cache path comes from the offer ID, e.g. ID 12 gives "FirstPurch/12.png"; an
        // existing file is used directly, otherwise BG is downloaded to that path first.
        m_BackImg = "FirstPurch/" + m_FirstPurchInfo.ID + ".png";
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            //简介背景图
            DownFinsh_CallBack(string.Empty);
        }
        else
        {
            //简介背景图
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_FirstPurchInfo.BG, m_BackImg,
                                              DownFinsh_CallBack);
        }
    }

    /// <summary>
    /// The argument is ignored; the texture is read from m_BackImg and swapped into backImg's
    /// atlas.
    /// </summary>
    private void DownFinsh_CallBack(string xml)
    {
        Texture2D t2d = null;

        t2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(backImg, m_BackImg, t2d, "AllPngWH", "active");
    }


}
