/*
 * Runs the shop popup: Start registers event handlers, asks the shop data for its info and shows a
 * loading spinner, and the ShopOk handler then fills the whole view (monthly card panel,
 * background, title, free-coin panel, item labels, level and VIP progress) and sends the product
 * id list to the phone helper. Buying an item or the monthly card goes through the phone helper
 * behind a loading overlay, which PayOver or a 122-second timer hides. A CheckPay result closes
 * the view. Monthly coins and free mall coins are claimed by web posts, and their XML callbacks
 * credit the coins. The parameter given to F_ShowAlert sets m_IsEnough and CloseAd, which pick the
 * title text and the follow-up alert shown on close.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class ShopNew2_pre : ViewBase, AlertHandler, EventHandler
{

    /// <summary>
    /// VIP progress widgets, filled at the end of the ShopOk handling from the VIP data.
    /// </summary>
    public UISlider VipExpSlider;
    public UILabel NextVipExp;
    public UISprite NowVipCard;
    public UISprite NextVipCard;

    /// <summary>
    /// Monthly card panel, shown only when ShopMonthBuy_type is "buy" or "get" and hidden for any
    /// other value.
    /// </summary>
    public GameObject MonthPlane;
    public UILabel MonthLabel;
    public UILabel MonthButtomLabel;
    /// <summary>
    /// Set active when the monthly coins can't be collected, and also as soon as a monthly claim is
    /// posted.
    /// </summary>
    public GameObject NoMonthButtom;


    public UILabel CollectGoldLabel;
    public GameObject CollectPlane;

    public UILabel ShopTitle;
    public GameObject ShopFather;
    /// <summary>
    /// CoinsLoading covers shop loading and purchases, while CoinsLoading2 covers the two web
    /// claims until their callbacks run.
    /// </summary>
    public GameObject CoinsLoading;
    public GameObject CoinsLoading2;
    /// <summary>
    /// Shown together with CoinsLoading during a purchase and hidden again by DisableLoading.
    /// </summary>
    public GameObject backgroundObject;

    /// <summary>
    /// These label arrays are indexed by shop item index minus one, so each needs at least
    /// V_ShopItemNum entries.
    /// </summary>
    public UILabel[] CoinsAll;
    public UILabel[] CoinsPrice;
    public UILabel[] CoinsVip;
    public UILabel[] CoinsAllOld;
    public UILabel[] CoinsExtra;

    public UILabel LevelValue2;
    public UILabel LevelValue;
    public UISprite Level;

    /// <summary>
    /// Resource path of the downloaded background, "shopNew/" plus the MD5 hash of its URL; set by
    /// IsShopImgExit and read by ShowShopImg once the download ends.
    /// </summary>
    private string m_BackImg = string.Empty;


    /// <summary>
    /// Shared by both claim callbacks; each LoadXml replaces whatever the previous response left in
    /// it.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>
    /// Scratch holder, overwritten by the ShopOk id loop, SetPopIsSelect and OnSelItem.
    /// </summary>
    private ShopDB.ShopItem m_ItemInfo;
    /// <summary>
    /// Stays true unless F_ShowAlert gets "0" or "3"; false changes the title text and lets
    /// OnClickClose show a follow-up alert.
    /// </summary>
    private bool m_IsEnough = true;

    public ShopItem_pre Item1;
    public ShopItem_pre Item2;
    public ShopItem_pre Item3;
    public ShopItem_pre Item4;
    public ShopItem_pre Item5;
    public ShopItem_pre Item6;

    public UISprite ShopBackImg;
    /// <summary>
    /// Set by parameter "3" and cleared by a CheckPay "Success"; it is one of the conditions for
    /// the BackToLobbyAd alert on close.
    /// </summary>
    bool CloseAd = false;

    private List<string> m_ItemPid = new List<string>();
    /// <summary>
    /// The pids in this list go first in the product id string built in the ShopOk handler.
    /// </summary>
    private List<ShopDB.DiamItem> m_DiamInfo = new List<ShopDB.DiamItem>();

    void Start()
    {
        // Database access has to be ready before the handlers below run.
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult, this);
        RegisterEventHandle(EM_GAMEEVENT.ShopOk, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);


        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd==true)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
        }
        // The spinner shown next stays up until the ShopOk handler hides it.
        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo();
        CoinsLoading.SetActive(true);
        backgroundObject.SetActive(false);

        ViewBase.m_ControlMgr.m_PhoneHelper.SendDesc(5);
        // Five seconds after SendDesc, CancelSendDesc2 calls CancelCloseShop.
        Invoke("CancelSendDesc2", 5f);
    }

    void CancelSendDesc2()
    {
        ViewBase.m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }


    /// <summary>
    /// "0" only clears m_IsEnough; "3" also sets CloseAd; any other parameter leaves both at their
    /// defaults.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "0")
        {
            m_IsEnough = false;
        }
        if (Parameter == "3")
        {
            m_IsEnough = false;
            CloseAd = true;
        }
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
        else if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // Any result other than the literal "False" clears the first-buy pid and remainder.
            // Only "Success" clears CloseAd, and every CheckPay closes the view with the forgo
            // result.
            if (Parameter1 != "False")
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }
            if (Parameter1 == "Success")
            {
                CloseAd = false;
            }
            OnClickClose2();
        }
        else if (EventId == EM_GAMEEVENT.ShopOk)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "buy")
            {
                MonthPlane.SetActive(true);
                MonthLabel.text = string.Format("Receive {0} every day for 30 days", ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_value.ToString("n0"));
                MonthButtomLabel.text = "$" + ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_price;

            }
            else if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "get")
            {
                MonthPlane.SetActive(true);
                // canGet is compared as the string "true"; both branches show the same text and
                // differ only in whether NoMonthButtom is active.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_canGet == "true")
                {
                    NoMonthButtom.SetActive(false);
                    MonthLabel.text = string.Format("Receive {0} every day for 30 days", ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_coins.ToString("n0"));
                    MonthButtomLabel.text = "COLLECT";
                }
                else
                {
                    NoMonthButtom.SetActive(true);
                    MonthLabel.text = string.Format("Receive {0} every day for 30 days", ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_coins.ToString("n0"));
                    MonthButtomLabel.text = "COLLECT";
                }
            }
            else
            {
                MonthPlane.SetActive(false);
            }

            // A nonzero bonus rate switches to the downloaded background. In that branch the title
            // text is left as it was.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
            {
                ShopBackImg.spriteName = "ShopBG2";
                IsShopImgExit();
            }
            else
            {
                ShopBackImg.spriteName = "ShopBG";

                if (m_IsEnough)
                {
                    ShopTitle.text = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60062);
                }
                else
                {
                    // With too few coins the server description is preferred, and the localized
                    // string is used only when that description is empty.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc != string.Empty)
                    {
                        ShopTitle.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc;
                    }
                    else
                    {
                        ShopTitle.text = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60067);
                    }
                }

                ((UnityEngine.MonoBehaviour)ShopTitle).enabled = true;
            }

            ShopFather.SetActive(true);
            CoinsLoading.SetActive(false);
            // The mall's free coins (root/freeCoins), collected with OnClickCollect.
            CollectPlane.SetActive(!string.IsNullOrEmpty(ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins));
            if (CollectPlane.activeSelf)
            {
                CollectGoldLabel.text = long.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins).ToString("n0");
            }

            LevelValue.text = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString("n0");
            ((UnityEngine.MonoBehaviour)LevelValue).enabled = true;
            ((UnityEngine.MonoBehaviour)LevelValue2).enabled = true;
            ((UnityEngine.MonoBehaviour)Level).enabled = true;

            // Product ids are joined with commas: each m_DiamInfo pid is followed by a comma, then
            // the shop items follow with no comma after the last index. With no m_DiamInfo entries
            // and items A, B, C the result is "A,B,C". Null items are skipped.
            string item = string.Empty;
            InitShopValue();
            SetPopIsSelect();
            for (int i = 0; i < m_DiamInfo.Count; ++i)
            {
                item += m_DiamInfo[i].DiamPid;
                item += ",";
            }
            for (int i = 1; i <= ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum; ++i)
            {
                m_ItemInfo = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
                if (m_ItemInfo != null)
                {
                    item += m_ItemInfo.Pid;
                    if (i < ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum)
                        item += ",";
                }
            }
            ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(item);

            VIPDB.VIPInfo VI = ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo;

            // Reads VipLevelUpExp at VipLevel + 1, so the table must hold an entry for the next
            // level.
            NextVipExp.text = (VI.VipLevelUpExp[VI.VipLevel + 1] - VI.VipPoint).ToString("n0");
            // Points above the current threshold divided by the gap to the next. Thresholds 1000
            // and 5000 with 1800 points give 800 / 4000 = 0.2.
            VipExpSlider.sliderValue =
              (float)(VI.VipPoint - VI.VipLevelUpExp[VI.VipLevel]) / (float)(VI.VipLevelUpExp[VI.VipLevel + 1] - VI.VipLevelUpExp[VI.VipLevel]);
            // Progress above zero but under 10% is raised to 0.1, while exactly zero stays zero.
            if (VipExpSlider.sliderValue > 0 && VipExpSlider.sliderValue < 0.1f)
            {
                VipExpSlider.sliderValue = 0.1f;
            }

            // Card sprites are offset by one, so VIP level 0 shows VIP_1 now and VIP_2 next.
            NowVipCard.spriteName = "VIP_" + (VI.VipLevel + 1).ToString();
            NextVipCard.spriteName = "VIP_" + (VI.VipLevel + 2).ToString();
        }
        else if (EventId == EM_GAMEEVENT.PayOver)
        {
            // PayOver ends the purchase overlay early and cancels its pending timeout.
            DisableLoading();
        }
    }

    void OnClickVipBonus()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, string.Empty, null, string.Empty, true);
    }


    void OnClickMonth()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "buy")
        {
            Debug.LogError("买月卡买买买");
            BuyMonthBonus();
        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "get")
        {
            // The "get" case posts getMonthlyCoins and blocks the button with NoMonthButtom and
            // CoinsLoading2 until GetMonthBonus_CallBackEff runs.
            ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMonthlyCoins", null, GetMonthBonus_CallBackEff);

            NoMonthButtom.SetActive(true);
            CoinsLoading2.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing when the monthly pid is null. Outside the Windows and macOS editors it shows
    /// the overlay, cancels any pending timeout and starts a new one of 12 × 10 + 2 = 122 seconds,
    /// so repeated taps restart the timer.
    /// </summary>
    private void BuyMonthBonus()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_pid != null)
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                CoinsLoading.SetActive(true);
                backgroundObject.SetActive(true);
                CancelInvoke("DisableLoading");
                Invoke("DisableLoading", 12f * 10.0f + 2f);
            }
            ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 33);
        }

    }

    /// <summary>
    /// Only a root/result node with suc="true" credits the gold, through the OnlyAddCoinAdmin event
    /// plus F_ChangePlayerPointOnly. Both scene branches do the same thing, and CoinsLoading2 is
    /// hidden whatever the result.
    /// </summary>
    private void GetMonthBonus_CallBackEff(string xml)
    {
        Debug.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("root/result");
        if (node != null && node.Attributes["suc"].Value == "true")
        {
            long SendCoins = long.Parse(node.Attributes["gold"].Value);
            long plg = long.Parse(node.Attributes["plg"].Value);
            if (GameObject.Find("Camera").GetComponent<GameView>() != null)
            {
                Debug.Log("当前是游戏场景");
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, SendCoins.ToString(), "true");
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(SendCoins);
            }
            else
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, SendCoins.ToString(), "true");
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(SendCoins);
            }
        }
        CoinsLoading2.SetActive(false);
    }

    /// <summary>
    /// The free coins are cleared locally before the server answers, so the collect panel stays
    /// hidden on the next ShopOk even if the claim fails.
    /// </summary>
    void OnClickCollect()
    {
        ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMallFreeCoins", null, GetBonus_CallBackEff);
        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins = null;
        CollectPlane.SetActive(false);
        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = "false";

        CoinsLoading2.SetActive(true);
    }

    /// <summary>
    /// Credits coins the same way as the monthly callback, and also logs a pipe-separated analytics
    /// record with event type 12.
    /// </summary>
    private void GetBonus_CallBackEff(string xml)
    {
        Debug.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("root/result");
        if (node != null && node.Attributes["suc"].Value == "true")
        {
            long SendCoins = long.Parse(node.Attributes["gold"].Value);
            long plg = long.Parse(node.Attributes["plg"].Value);
            if(GameObject.Find("Camera").GetComponent<GameView>() != null)
            {
                Debug.Log("当前是游戏场景");
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, SendCoins.ToString(), "true");
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(SendCoins);

                //行为统计模块
                int slotID = 0;
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    slotID = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                string value = "U:" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|"
                    + "M:" + 0 + "|"
                    + "G:" + slotID + "|"
                    + "E:" + 12 + "|"			//行为类型ID
                    + "I:" + 0 + "|"  
                    + "C:" + SendCoins + "|"		//金额
                    + "A:" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|"
                    + "O:" + 0;
                ViewBase.m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", value);
            }
            else
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, SendCoins.ToString(), "true");
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(SendCoins);

                //行为统计模块
                int slotID = 0;
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    slotID = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                string value = "U:" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|"
                    + "M:" + 0 + "|"
                    + "G:" + slotID + "|"
                    + "E:" + 12 + "|"			//行为类型ID
                    + "I:" + 0 + "|"  
                    + "C:" + SendCoins + "|"		//金额
                    + "A:" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|"
                    + "O:" + 0;
                ViewBase.m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", value);
            }
        }
        CoinsLoading2.SetActive(false);
    }

    /// <summary>
    /// Closes with a Cancel result. When m_IsEnough is false, F_IsDouble(3) takes priority and
    /// shows the TimePurchase box. Otherwise the ad alert appears only if CloseAd,
    /// HasFirstNoOffersYesAD and IsADCloseBuy == "true" all hold. An m_ifShop of 1 is reset to 0
    /// and opens NotEnoughCoinsBox.
    /// </summary>
    void OnClickClose()
    {
        UnregisterObjEvent(this);

        if (!m_IsEnough)
        {
            if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_IsDouble(3))
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, "TimePurchase");
            }
            else if(CloseAd == true && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD == true && ViewBase.m_ControlMgr.m_PhoneHelper.IsADCloseBuy == "true")
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobbyAd, "closebuy");
            }
        }

        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);

        if (ViewBase.m_ControlMgr.m_WebHelper.m_ifShop == 1)
        {
            ViewBase.m_ControlMgr.m_WebHelper.m_ifShop = 0;
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox);
        }
    }

    /// <summary>
    /// The close path used after CheckPay: it returns forgo and skips the follow-up alerts that
    /// OnClickClose can show.
    /// </summary>
    void OnClickClose2()
    {
        UnregisterObjEvent(this);

        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);

        if (ViewBase.m_ControlMgr.m_WebHelper.m_ifShop == 1)
        {
            ViewBase.m_ControlMgr.m_WebHelper.m_ifShop = 0;
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox);
        }
    }

    void OnDestroy()
    {
        // Unregisters again here, so the handlers are removed even when neither close method ran.
        UnregisterObjEvent(this);
    }


    void InitShopValue()
    {
    }
    /// <summary>
    /// Uses the same 1-based index as SetPopIsSelect; an index with no item does nothing. The
    /// overlay and its 122-second timeout follow the same rules as BuyMonthBonus.
    /// </summary>
    void OnSelItem(int index)
    {
        m_ItemInfo = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(index);
        if (m_ItemInfo != null)
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                CoinsLoading.SetActive(true);
                backgroundObject.SetActive(true);
                CancelInvoke("DisableLoading");
                Invoke("DisableLoading", 12f * 10.0f + 2f);
            }
            ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ItemInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 5);
        }
    }

    /// <summary>
    /// Reached from the timer or from PayOver. Cancelling here stops a pending timer from firing
    /// after an early PayOver.
    /// </summary>
    private void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        CoinsLoading.SetActive(false);
        backgroundObject.SetActive(false);
    }

    /// <summary>
    /// Writes the labels for item i into slot i - 1. With a nonzero bonus rate, an item giving
    /// 100000 coins at rate 1 shows 100000 as the old amount, 200000 as the new total and "100%" as
    /// the extra.
    /// </summary>
    private void SetPopIsSelect()
    {
        for (int i = 1; i <= ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum; ++i)
        {
            m_ItemInfo = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
            if (m_ItemInfo != null)
            {
                CoinsPrice[i - 1].text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10328), m_ItemInfo.NeedMoney);
                CoinsVip[i - 1].text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10329), long.Parse(m_ItemInfo.AddVipExp).ToString("n0"));

                if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
                {
                    CoinsAllOld[i - 1].text = m_ItemInfo.GiveNum.ToString("n0");
                    CoinsAll[i - 1].text = (m_ItemInfo.GiveNum * (1 + ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra)).ToString("n0");
                    CoinsExtra[i - 1].text = (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra * 100).ToString() + "%";
                    CoinsExtra[i - 1].enabled = true;
                    CoinsAllOld[i - 1].enabled = true;
                    CoinsAll[i - 1].transform.localScale = new Vector3(47, 47, 1f);
                }
                else
                {
                    CoinsAll[i - 1].text = m_ItemInfo.GiveNum.ToString("n0");
                    CoinsAll[i - 1].transform.localPosition = new Vector3(-282f, 7f, -2f);

                }
            }
        }
    }

    /// <summary>
    /// The cached file name is the MD5 of the URL, so a new URL misses the cache. On a miss the
    /// whole shopNew folder is emptied before downloading, leaving only the newest background, and
    /// ShowShopImg runs when the download ends.
    /// </summary>
    private void IsShopImgExit()
    {
        string url = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopBGPic;
        m_BackImg = "shopNew/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(url);

        if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            //从文件中读取
            ShowShopImg();
        }
        else //不存在
        {
            string resPath = Path.Combine(ViewBase.m_ControlMgr.m_DBMgr.V_ResPath, "shopNew");
            ViewBase.m_ControlMgr.m_ResHelper.F_DelPathAllFile(resPath);
            //联网下载
            ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(url, m_BackImg, DownFinsh_CallBack);

        }
    }

    void DownFinsh_CallBack(string xml)
    {
        ShowShopImg();
    }


    /// <summary>
    /// Loads the texture saved at m_BackImg and swaps it into ShopBackImg's atlas, then repositions
    /// the sprite.
    /// </summary>
    void ShowShopImg()
    {
        Texture2D newTexture = null;
        newTexture = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ShopBackImg, m_BackImg, newTexture, "AllPngWH", "shop");

        if (ShopBackImg != null)
        {
            ShopBackImg.transform.localPosition = new Vector3(0f, 10f, -1.1f);
        }
    }
}
