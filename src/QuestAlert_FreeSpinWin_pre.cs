/*
 * Shows a paid offer panel tied to the free spin win quest. F_ShowAlert registers for the close,
 * purchase-finished and purchase-check events, blocks reloading, and fills the price, coin and VIP
 * labels from the first purchase entry. If there is no purchase entry, it closes at once. Once the
 * hashed background is found, the first product is prepared and a countdown runs from the stored
 * remaining seconds. OnClickGoto starts the purchase, a CheckPay result closes the alert, and
 * OnDestroy restores reloading.
 */
using System;
using UnityEngine;

public class QuestAlert_FreeSpinWin_pre : ViewBase,AlertHandler,EventHandler
{
    public GameObject Main;
    public UISprite ProgressUI;
    public UILabel Coins2;
    public UILabel Price2;
    public UILabel VipPoint2;
    public GameObject loadingAnim;

    private TimeSpan ts; 
    private float progressNow;
    private float speed ;
    private bool CanClick;
    private string m_BackImg = string.Empty; 
    private string lastTime = "00:00:00";
    /// <summary>
    /// Turned off once a purchase starts so that the Esc close event is ignored while the purchase
    /// is pending.
    /// </summary>
    private bool CanClickColse = true;
    /// <summary>
    /// Show Alert
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);

        // Set back to true only in OnDestroy, so it stays false for as long as this alert exists.
        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        // Later steps read m_aPurchases[0], so an empty list closes the alert before any of them
        // runs.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases.Count>0)
        {
            VipPoint2.text = "Vip Points +" + m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[0].vippo.ToString("n0");
            Price2.text = "ONLY $" + m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[0].price;
            Coins2.text = "$" + m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[0].value.ToString("n0");
        }
        else
        {
            OnClickClose();
            return;
        }
        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D newtexture = null;
            newtexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, newtexture);
            Main.SetActive(true);
        }
        else
        {
            Invoke("CheckLate", 0.5f);
        }
    }
    private void CheckLate()
    {
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D newtexture = null;
            newtexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, newtexture);
            Main.SetActive(true);
        }
        else
        {
            OnClickClose();
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // Any result other than the exact string "False" counts as paid: the first-buy offer
            // is cleared and the quest status becomes "1". Both outcomes close the alert.
            if (Parameter1 != "False")
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
                m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_FreeSpinWin = "1";
            }
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            if(CanClickColse)
            {
                OnClickClose();
            }
        }
        else if(EventId==EM_GAMEEVENT.PayOver)
        {
            DisableLoading();
        }
    }
    private void InitQusetData()
    {
        // Prepares the shop item for the same pid that OnClickGoto later buys.
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[0].pid);
        CanClick = true;
    }
    private void InitTime()
    {
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_FreeSpinWin.ToString()));
    }
    void Update()
    {
        if (CanClick)
        {
            InitTime();
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            if (lastTime == "00:00:00")
            {
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
    }
    void OnClickGoto()
    {
        CanClickColse = false;
        // The loading overlay is skipped in the Windows and macOS editors. Elsewhere it hides on
        // PayOver, or after at most 122 seconds.
        if(Application.platform!=RuntimePlatform.WindowsEditor && Application.platform!=RuntimePlatform.OSXEditor)
        {
            loadingAnim.SetActive(true);
            // Cancelling first keeps only one pending timer if the button is pressed twice.
            CancelInvoke("DisableLoading");
            Invoke("DisableLoading", 122.0f);

        }
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.m_aPurchases[0].pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 36);
    }
    /// <summary>
    /// Clears only the id, resource and time; the status set by CheckPay is left unchanged.
    /// </summary>
    private void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_FreeSpinWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_FreeSpinWin = 0;
    }
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    private void OnDestroy()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_PhoneHelper.canReLoad = true;
    } 
    void DisableLoading()
    {
        // Also cancelled here, so a PayOver that arrives before the timeout leaves no timer to
        // fire later.
        CancelInvoke("DisableLoading");
        loadingAnim.SetActive(false);
    }
}
