/*
 * Shows a promotional popup that is either a first-purchase offer (index -1) or an activity read
 * from the settings database by index, and turns its button click into a purchase, a link, a login
 * or another alert. F_ShowAlert must run before Start, since Start, Update and the click handlers
 * all branch on the m_ActiveIndex and m_activeInfo it sets. A purchase shows a loading overlay
 * that the PayOver event or a 122 second timer hides, and the CheckPay event then closes the
 * popup. Closing unregisters events, may show a BackToLobbyAd alert, and returns Cancel.
 */
using System;
using System.Collections.Generic;

public class ActiveInfoBox_pre : ViewBase, AlertHandler, EventHandler
{
    public UnityEngine.GameObject  loading;
    public UILabel         TimeCoins;
    public UILabel         TimePrice;
    public UnityEngine.Transform   VipPointAndCoinsTf;
    public UILabel     VipPoint2;
    public UILabel     Coins2;
    public UILabel     Coins3;
    public UILabel     Price2;

    public UnityEngine.BoxCollider BtnBox;
    public UnityEngine.BoxCollider CloseBox;
    public UISprite    BtnImg;
    public UISprite    backImg;

    public UnityEngine.GameObject loadingAnim;

    public UILabel CloseTime;

    //优惠弹窗
    public UnityEngine.GameObject FirstPay30000;

    public UnityEngine.GameObject FirstPay60000;
    public UnityEngine.GameObject FirstPay90000;

    /// <summary>
    /// Filled by F_ShowAlert from the settings database; a null result closes the popup at once.
    /// </summary>
    private SettingDB.ActivityInfo m_activeInfo;

    /// <summary>
    /// -1 selects the first-purchase layout and products; any other value is an activity index from
    /// F_ShowAlert.
    /// </summary>
    private int m_ActiveIndex = 0;
    /// <summary>
    /// Counts finished image loads; DownFinsh_CallBack applies the images only once this reaches 2,
    /// so presetting it to 2 lets a single call apply them.
    /// </summary>
    private int m_FinshNum = 0;

    /// <summary>
    /// Armed only by the TimePurchase parameter and cleared by a Success payment; when still set at
    /// close, and both ad flags allow it, OnClickClose shows a BackToLobbyAd alert.
    /// </summary>
    private bool CloseAd = false;

    /// <summary>
    /// Resource paths under active/ named by the MD5 hash of the image URL, so each URL maps to one
    /// cached file.
    /// </summary>
    private string m_BackImg = string.Empty;
    private string m_GoToImg = string.Empty;

    public UnityEngine.GameObject  FirstBuyObj;
    public UnityEngine.GameObject  OtherObj;
    public UnityEngine.GameObject  NotEnoughObj;
    /// <summary>
    /// Product ids read from the comma-separated Config/FirstPay text and indexed by
    /// GetFirstBackGround.
    /// </summary>
    private System.Collections.Generic.List<string> m_ItemPid = new System.Collections.Generic.List<string>();

    // Use this for initialization
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesNum();
        // The first-purchase path loads the product list and initializes the entry chosen by
        // GetFirstBackGround; for example a text of a,b,c with background 1 initializes b.
        if (m_ActiveIndex == -1)
        {
            m_ControlMgr.m_PhoneHelper.SendDesc(1);
            // Five seconds after SendDesc, CancelSendDesc2 calls CancelCloseShop on the phone
            // helper.
            Invoke("CancelSendDesc2", 5f);
            ShowActiveInfo();

            m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesShowIndex("0");

            UnityEngine.TextAsset txt = (UnityEngine.TextAsset) UnityEngine.Resources.Load("Config/FirstPay", typeof(UnityEngine.TextAsset));
            string[] ArrTmp = txt.text.Split(',');
            m_ItemPid.Clear();
            for (int i = 0; i < ArrTmp.Length; i++)
            {
                m_ItemPid.Add(ArrTmp[i]);
            }

            m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ItemPid[m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround()]);
        }
        else
        {
            if (m_activeInfo != null)
            {
                // Activity ids are numeric strings here; int.Parse throws on any other text.
                m_ControlMgr.m_PhoneHelper.SendDesc((int.Parse(m_activeInfo.Id)));
                Invoke("CancelSendDesc2", 5f);
                m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesShowIndex(m_activeInfo.Id);

                // An activity whose first ActType is 7 also opens the ShopNew2 alert on top of
                // this one.
                if (m_activeInfo.ActType.Count > 0 && m_activeInfo.ActType[0] == 7)
                {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty);
                }
                ShowActiveInfo();

                // Types 3, 8, 9 and 12 initialize the product in info ahead of the click; in
                // OnClickGoto types 8, 9 and 12 then buy that same id.
                if (m_activeInfo.type == 3 || m_activeInfo.type == 8 || m_activeInfo.type == 9 || m_activeInfo.type == 12)
                {
                    m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_activeInfo.info);
                }

                if (m_activeInfo.BtnType == 1)
                {
                    m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_activeInfo.Pid);
                }

                // The time-limited labels show only for type 3 with both strings set; TimeCoins
                // must parse as a long, and with comma grouping 1500000 is shown as 1,500,000.
                if (m_activeInfo.type == 3 && m_activeInfo.TimeCoins != string.Empty && m_activeInfo.TimePrice != string.Empty)
                {
                    TimeCoins.enabled = true;
                    TimePrice.enabled = true;
                    TimeCoins.text = long.Parse(m_activeInfo.TimeCoins).ToString("n0");
                    TimePrice.text = "$ " + m_activeInfo.TimePrice;
                }
            }
        }
    }

    private void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }

    private void Update()
    {
        // Only activities have a countdown, and a TimePos of 99999,99999 marks an activity without
        // one.
        if (m_ActiveIndex == -1)
        {
            return;
        }

        if (m_activeInfo.TimePos == new UnityEngine.Vector2(99999, 99999))
        {
            return;
        }

        // CountTime is in seconds and days are folded into the hour field: 90061 seconds is 1 day
        // 1:01:01 and shows as 25:01:01.
        TimeSpan ts = new TimeSpan(0, 0, m_activeInfo.CountTime);
        if (ts.Days > 0)
        {
            CloseTime.text = string.Format("{0:00}:{1:00}:{2:00}", ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
            return;
        }

        CloseTime.text = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Parameter1 carries the payment result: anything other than False clears the stored
        // first-buy product and remainder, only Success also disarms the closing ad, and every
        // result closes the popup.
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
            if (Parameter1 != "False")
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }

            if (Parameter1 == "Success")
            {
                this.CloseAd = false;
            }
            this.OnClickClose();
            return;
        }

        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            // Esc and ActiveOk are ignored while the loading overlay is active, which keeps the
            // popup open during a purchase.
            if (!loading.activeSelf)
            {
                this.OnClickClose();
            }

            return;
        }

        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            if (!loading.activeSelf)
            {
                this.OnClickClose();
            }

            return;
        }

        // PayOver only hides the overlay; the popup stays open until CheckPay arrives.
        if (EventId == EM_GAMEEVENT.PayOver)
        {
            DisableLoading();
            return;
        }
    }

    public void F_ShowAlert(string Parameter1)
    {
        // TimePurchase takes its index from F_GetDoubleIndex(3) and arms the closing ad; any other
        // parameter must be an integer index, -1 meaning the first-purchase offer.
        if (Parameter1 == "TimePurchase")
        {
            CloseAd = true;
            m_ActiveIndex = int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(3));
        }
        else
        {
            m_ActiveIndex = int.Parse(Parameter1);
        }
        m_activeInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex((int)m_ActiveIndex);
        if (m_activeInfo != null)
        {
            // Type 0 overwrites Pid with the m_aPurchases entry at randomPurchases, so the
            // purchase in OnClickGoto uses that entry's product and the labels show its price,
            // value and vip points.
            if (m_activeInfo.type == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count > 0)
            {
                m_activeInfo.Pid = m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[m_activeInfo.randomPurchases].pid;
                VipPoint2.text = "Vip Points +" + m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[m_activeInfo.randomPurchases].vippo.ToString("n0");

                Price2.text = "ONLY $" + m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[m_activeInfo.randomPurchases].price;
                Coins2.text = "$" + m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[m_activeInfo.randomPurchases].value.ToString("n0");
            }
            else if (m_activeInfo.type == 7 && m_activeInfo.piggy != string.Empty)
            {
                // The piggy string needs at least five underscore-separated fields, the last three
                // parsing as long: p_4.99_1000_5000_20 gives Pid p, ONLY $4.99, SAVED $1,000,
                // TOTAL $5,000 and Vip Points +20.
                m_activeInfo.Pid = m_activeInfo.piggy.Split('_')[0];

                Price2.text = "ONLY $" + m_activeInfo.piggy.Split('_')[1];
                Coins3.text = "SAVED $" + long.Parse(m_activeInfo.piggy.Split('_')[2]).ToString("n0");
                Coins2.text = "TOTAL $" + long.Parse(m_activeInfo.piggy.Split('_')[3]).ToString("n0");
                VipPoint2.text = "Vip Points +" + long.Parse(m_activeInfo.piggy.Split('_')[4]).ToString("n0");
            }
        }
        else
        {
            // With no activity record there is nothing to show, so the popup closes immediately.
            this.OnClickClose();
        }
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    private void OnClickClose()
    {
        // Unregistering comes first so no further events reach this view while it closes.
        this.UnregisterObjEvent(this);

        // All three must hold for the ad: CloseAd set, HasFirstNoOffersYesAD true, and
        // IsADCloseBuy equal to the string true.
        if (CloseAd && m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADCloseBuy == "true")
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobbyAd, "closebuy", null, string.Empty);
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);

        // After a type 2 activity closes, m_FbHelper.F_CheckIsLike runs.
        if (m_ActiveIndex != -1 && m_activeInfo != null)
        {
            if (m_activeInfo.type == 2)
            {
                m_ControlMgr.m_FbHelper.F_CheckIsLike();
            }
        }
    }

    private void OnClickGoto()
    {
        // Every click is tracked before the branch, including clicks that only open another alert
        // or do nothing.
        m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickNum();

        if (m_ActiveIndex == -1)
        {
            // Off the Windows player and editor, the overlay blocks the popup until PayOver or the
            // 122 second timer calls DisableLoading; cancelling first restarts the timer on a
            // repeated click.
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsPlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsEditor)
            {
                loading.SetActive(true);
                loadingAnim.SetActive(true);
                CancelInvoke("DisableLoading");
                Invoke("DisableLoading", 122.0f);
            }
            m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickIndex("0");
            // Buys the same product id that Start initialized for this background index.
            m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ItemPid[m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround()], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickIndex(m_activeInfo.Id);
            // Type picks the action: 0, 3, 8, 9 and 12 buy a product, 1 calls F_GotoPlayLike, 5
            // opens GotoUrl, 2 and 4 need a login first, 7 opens the PigCoins alert and 10 checks
            // a cost against V_GetNowDaim; any other type does nothing.
            switch (m_activeInfo.type)
            {
                case 0:
                    if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsPlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsEditor)
                    {
                        loading.SetActive(true);
                        loadingAnim.SetActive(true);
                        CancelInvoke("DisableLoading");
                        Invoke("DisableLoading", 122.0f);
                    }
                    UnityEngine.Debug.LogError("1添加付费点的随机支付来了" + m_activeInfo.Pid);
                    // The last F_BuyItem argument differs by path: 36 here, the activity id for
                    // types 3 and 8, 7 for type 9, 33 for type 12 and 1 for the first-purchase
                    // offer.
                    m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 36);
                break;
                case 1:
                    OnClickClose();
                    m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
                break;
                case 2:
                    // When already logged in this returns without closing; otherwise it starts the
                    // login and leaves the popup open.
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
                    {
                        m_ControlMgr.m_PhoneHelper.F_LikeUs();
                        return;
                    }
                    m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
                break;
                case 3:
                    if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsPlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsEditor)
                    {
                        loading.SetActive(true);
                        loadingAnim.SetActive(true);
                        CancelInvoke("DisableLoading");
                        Invoke("DisableLoading", 122.0f);
                    }

                    m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1);
                    // Type 3 buys the product from effect string 3, not from info.
                    m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEffString(3), 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(this.m_activeInfo.Id));
                break;
                case 4:
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
                    {
                        OnClickClose();
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null, string.Empty);
                        return;
                    }
                    m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
                break;
                case 5:
                    OnClickClose();
                    m_ControlMgr.m_PhoneHelper.canReLoad = false;
                    UnityEngine.Application.OpenURL(this.m_activeInfo.GotoUrl);
                break;
                case 7:
                    OnClickClose();
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, "1", null, null,true);
                break;
                case 8:
                    if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsPlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsEditor)
                    {
                        loading.SetActive(true);
                        loadingAnim.SetActive(true);
                        CancelInvoke("DisableLoading");
                        Invoke("DisableLoading", 122.0f);
                    }

                    m_ControlMgr.m_PhoneHelper.F_BuyItem(this.m_activeInfo.info, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(this.m_activeInfo.Id));

                    m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1);
                break;
                case 9:
                    if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsPlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsEditor)
                    {
                        loading.SetActive(true);
                        loadingAnim.SetActive(true);
                        CancelInvoke("DisableLoading");
                        Invoke("DisableLoading", 122.0f);
                    }

                    m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.info, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 7);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1);
                break;
                case 10:
                    // Effect string 20 holds a prop id and a cost, as in 1001,50, which grants
                    // prop 1001 when V_GetNowDaim is at least 50; otherwise OtherObj is hidden and
                    // the popup stays open.
                    string[] args = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEffString(20).Split(',');
                    int PropId = int.Parse(args[0]);
                    int Coins = int.Parse(args[1]);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= Coins)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_GetPropPurchase(PropId);
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1);
                        OnClickClose();
                    }
                    else
                    {
                        OtherObj.SetActive(false);
                    }
                break;
                case 12:
                    // Type 12 buys only when info is set, and shows no overlay otherwise.
                    if (m_activeInfo.info != null)
                    {
                        if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsPlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.WindowsEditor)
                        {
                            loading.SetActive(true);
                            loadingAnim.SetActive(true);
                            CancelInvoke("DisableLoading");
                            Invoke("DisableLoading", 122.0f);
                        }

                        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.info, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 33);
                    }
                break;
                default:
                break;
            }
        }
    }

    /// <summary>
    /// Runs from PayOver and from the fallback timer; cancelling first stops a pending timer when
    /// PayOver arrives first.
    /// </summary>
    private void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }

    private void OnclickBuyDiam()
    {
        OnClickClose();
    }

    private void ShowActiveInfo()
    {
        // The first-purchase layout swaps OtherObj for FirstBuyObj and shows the banner for
        // GetFirstBackGround 0, 1 or 2; other values show no banner.
        if (m_ActiveIndex == -1)
        {
            OtherObj.SetActive(false);
            FirstBuyObj.SetActive(true);
            if (m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 0)
            {
                FirstPay30000.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 1)
            {
                FirstPay60000.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 2)
            {
                FirstPay90000.SetActive(true);
            }
            if (loadingAnim != null)
            {
                loadingAnim.SetActive(false);
            }
        }
        else
        {
            // Any BtnType other than -1 uses the built-in FirstBuyObj banners instead of
            // downloaded images.
            if (m_activeInfo.BtnType != -1)
            {
                OtherObj.SetActive(false);
                FirstBuyObj.SetActive(true);

                if (m_activeInfo.BtnType == 0)
                {
                    // With int bounds Random.Range excludes the maximum, so r is 1, 2 or 3 with
                    // equal odds.
                    int r = UnityEngine.Random.Range(1, 4);
                    if (r == 1)
                    {
                        FirstPay30000.SetActive(true);
                    }
                    else if (r == 2)
                    {
                        FirstPay60000.SetActive(true);
                    }
                    else if (r == 3)
                    {
                        FirstPay90000.SetActive(true);
                    }
                }
                else if (m_activeInfo.BtnType == 1)
                {
                    // Gold picks the banner; 45000 and 60000 both use FirstPay60000, and any other
                    // value shows none.
                    if (m_activeInfo.Gold == "30000")
                    {
                        FirstPay30000.SetActive(true);
                    }
                    else if (m_activeInfo.Gold == "45000")
                    {
                        FirstPay60000.SetActive(true);
                    }
                    else if (m_activeInfo.Gold == "60000")
                    {
                        FirstPay60000.SetActive(true);
                    }
                    else if (m_activeInfo.Gold == "90000")
                    {
                        FirstPay90000.SetActive(true);
                    }
                }

                if (m_activeInfo.TimePos != new UnityEngine.Vector2(99999, 99999))
                {
                    CloseTime.enabled = true;
                }

                m_FinshNum = 2;
                if (loadingAnim != null)
                {
                    loadingAnim.SetActive(false);
                }
            }
            else
            {
                // BtnType -1 takes its art from two URLs, cached under active/ by the MD5 hash of
                // each.
                m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activeInfo.ActiveImgAdd);
                m_GoToImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activeInfo.GotoImgAdd);
                // Only the background file is checked; when it is cached, m_FinshNum is preset to
                // 2 so this one direct call reaches 3 and applies both images.
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                {
                    m_FinshNum = 2;
                    DownFinsh_CallBack(string.Empty);
                }
                else
                {
                    // Otherwise both files are downloaded, each completion adding one to
                    // m_FinshNum, and the popup is closed right away.
                    m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activeInfo.ActiveImgAdd,
                    m_BackImg, DownFinsh_CallBack);
                    m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activeInfo.GotoImgAdd,
                    m_GoToImg, DownFinsh_CallBack);
                    OnClickClose();
                }
                // The button collider is 2000 by 2000 and centred on GotoInfo, where the vip and
                // coins labels also sit; only the z and w of CloseInfo are used, as the close
                // collider size.
                BtnBox.size = new UnityEngine.Vector3(2000, 2000, 1);
                BtnBox.transform.localPosition = new UnityEngine.Vector3(m_activeInfo.GotoInfo.x, m_activeInfo.GotoInfo.y, -1.0f);
                VipPointAndCoinsTf.localPosition = new UnityEngine.Vector3(m_activeInfo.GotoInfo.x, m_activeInfo.GotoInfo.y, -5.0f);
                CloseBox.size = new UnityEngine.Vector3(m_activeInfo.CloseInfo.z, m_activeInfo.CloseInfo.w, 1);

                // The countdown label moves to TimePos unless TimePos is the no-timer marker.
                if (m_activeInfo.TimePos != new UnityEngine.Vector2(99999, 99999))
                {
                    CloseTime.transform.localPosition = new UnityEngine.Vector3(m_activeInfo.TimePos.x, m_activeInfo.TimePos.y, -2.0f);
                }
            }
        }
    }

    private void DownFinsh_CallBack(string xml)
    {
        // Images are applied from the second call on, after both downloads or the cached shortcut;
        // a later call applies them again.
        m_FinshNum++;
        if (m_FinshNum >= 2)
        {
            // Returns early when the loading object no longer exists, as a destroyed Unity object
            // compares equal to null.
            if (loading == null)
            {
                return;
            }
            UnityEngine.Texture2D tmpTexture = null;
            tmpTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(backImg, m_BackImg, tmpTexture, "AllPngWH", "active");
            // Types 0 and 7 keep BtnImg as it is and swap only the background.
            if(m_activeInfo.type != 0&& m_activeInfo.type != 7)
            { 
                tmpTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_GoToImg);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BtnImg, m_GoToImg, tmpTexture, "AllPngWH", "active");
            }
            loading.SetActive(false);
            backImg.enabled = true;
            BtnImg.enabled = true;

            if (m_activeInfo.TimePos != new UnityEngine.Vector2(99999, 99999))
            {
                CloseTime.enabled = true;
            }
        }
    }

    #region FirstBuy
    public class FirstBuuyInfo
    {
        public string gold;
        public string productId;
    }
    #endregion
}
