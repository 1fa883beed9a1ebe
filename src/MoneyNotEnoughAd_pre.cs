/*
 * Runs a rewarded-video coin flow. F_ShowAlert stores the mode and Start reads it: mode 0 shows
 * the out-of-coins panel with the reward amount and requests a video, while any other mode goes
 * straight to the waiting panel and a video request. Progress comes back as MoneyNotEnoughAd
 * events keyed by code. A ReceiveVideo777 event that follows code 3 credits the coins and shows
 * the success panel. Closing restores canReLoad and returns the forgo result.
 */
using UnityEngine;

public class MoneyNotEnoughAd_pre : ViewBase, AlertHandler, EventHandler
{
    //各個開關
    public GameObject WaitAdmin;
    public GameObject MoneyNotEnough;
    public GameObject CollectSuccess;
    public GameObject DailyAllChange;
    public GameObject GotoADObj;
    public GameObject NoADObj;

    //倍金币数
    public UILabel CollectSuccessTitle;
    public UILabel StartFather1NotE;
    public UILabel StartFather2NotE;
    public UILabel GotoADTitle;
    //0：游戏结束，1：游戏开始
    private int m_Static;

    //是否显示成功界面
    private bool DisplaySuccess;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        // Reloading is held off while the alert is open and switched back on in OnClickClose.
        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        m_Static = int.Parse(Parameter);

        if (m_Static == 0)
        {
            m_ControlMgr.m_PhoneHelper.ClickAdType = 0.ToString();
        }
    }
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);
        RegisterEventHandle(EM_GAMEEVENT.AdVideoEndAddCoin, this);
        RegisterEventHandle(EM_GAMEEVENT.ReceiveVideo777, this);
        // m_Static is set by F_ShowAlert, so that call must come before Start.
        if (m_Static == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate = string.Empty;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate = m_ControlMgr.m_DBMgr.m_SettingDB.V_ifRebate;

            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough = 1;

            StartFather1NotE.text = m_ControlMgr.m_DBMgr.F_GetStrById(10305);
            // The amount shown is the level-up bonus when ClickAdType is "3"; otherwise it is
            // V_AdCoins parsed as an int and shown with group separators.
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == 3.ToString())
            {
                StartFather2NotE.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10306), m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString("n0"));
            }
            else
            {
                StartFather2NotE.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10306), int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins).ToString("n0"));
            }

            MoneyNotEnough.SetActive(true);

            m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate = string.Empty;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate = m_ControlMgr.m_DBMgr.m_LvDB.V_ifRebate;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough = 0;
            OnClickGetFreeCoinsCollect();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.EscCloseAlert == EventId)
        {
            Debug.LogError("Close1");
            OnClickClose();
        }
        else if (EM_GAMEEVENT.MoneyNotEnoughAd == EventId)
        {
            // Codes 2, 4, 7 and 40 close the alert, 3 marks the video as watched, and 8 swaps to
            // the DailyAllChange panel and requests again; any other code is ignored.
            if (Parameter1 == 2.ToString())
            {
                OnClickClose();
            }
            else if (Parameter1 == 3.ToString())
            {
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == 3.ToString())
                {
                    CollectSuccessTitle.text = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString("n0");
                }
                else
                {
                    CollectSuccessTitle.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins).ToString("n0");
                }
                // No coins are paid here; the flag makes the next ReceiveVideo777 event call
                // OnClickCollect.
                DisplaySuccess = true;
                Debug.LogError("广告流程:视频观看完成");
            }
            else if (Parameter1 == 4.ToString())
            {
                OnClickClose();
            }
            else if (Parameter1 == 8.ToString())
            {
                WaitAdmin.SetActive(false);
                MoneyNotEnough.SetActive(false);
                CollectSuccess.SetActive(false);
                DailyAllChange.SetActive(true);
                m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
            }
            else if (Parameter1 == 40.ToString())
            {
                Debug.LogError("Close3");
                OnClickClose();
            }
            else if (Parameter1 == 7.ToString())
            {
                Debug.LogError("Close4");
                OnClickClose();
            }
        }
        else if (EM_GAMEEVENT.ReceiveVideo777 == EventId)
        {
            Debug.LogError("广告流程:getad完成:" + DisplaySuccess);
            // Undoes the TestUnityPause(true) set when the video was requested, whether or not a
            // reward follows.
            m_ControlMgr.m_DBMgr.TestUnityPause(false);
            if (DisplaySuccess)
            {
                m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);

                DisplaySuccess = false;
                WaitAdmin.SetActive(false);

                //有资金充足可领取
                OnClickCollect();
            }
        }
    }
    private void OnClickClose()
    {
        m_ControlMgr.m_PhoneHelper.canReLoad = true;

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    private void OnClickDailyChange()
    {
        OnClickClose();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, string.Empty, null, string.Empty, false);
    }

    private void OnClickCollect()
    {
        Debug.LogError("广告流程:自动领取:" + m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD);
        // The panel offering another video for V_AdCoins appears only when HasFirstNoOffersYesAD
        // is true and IsADCollect is exactly the string "true"; otherwise the plain panel is
        // shown.
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADCollect == "true")
        {
            GotoADTitle.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins).ToString("n0");
            GotoADObj.SetActive(true);
            NoADObj.SetActive(false);
        }
        else
        {
            GotoADObj.SetActive(false);
            NoADObj.SetActive(true);
        }

        DailyAllChange.SetActive(false);
        MoneyNotEnough.SetActive(false);
        CollectSuccess.SetActive(true);
        // The credit follows the same ClickAdType rule as the labels: the level-up bonus for "3",
        // otherwise V_AdCoins parsed as a long. The same amount is then sent with
        // OnlyAddCoinAdmin.
        if (m_ControlMgr.m_PhoneHelper.ClickAdType == 3.ToString())
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString(), true.ToString());
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins));
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins, true.ToString());
        }
    }

    private void OnClickGotoAD()
    {
        Debug.LogError("广告流程:再看一次");
        // A repeat video goes through the "collect" placement and the same request path as the
        // first one.
        m_ControlMgr.m_PhoneHelper.PlacementId = "collect";
        OnClickGetFreeCoinsCollect();
    }

    private void OnClickGetFreeCoinsCollect()
    {
        // Pauses through TestUnityPause and leaves only the waiting panel visible until the video
        // reports back.
        m_ControlMgr.m_DBMgr.TestUnityPause(true);
        m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd = false;
        WaitAdmin.SetActive(true);
        DailyAllChange.SetActive(false);
        CollectSuccess.SetActive(false);
        MoneyNotEnough.SetActive(false);
        m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoRequest();
    }

    private void OnDestroy()
    {
        // Calls TestUnityPause(false) on destroy, so a close while a video is still pending still
        // undoes the pause set in OnClickGetFreeCoinsCollect.
        m_ControlMgr.m_DBMgr.TestUnityPause(false);
    }
}
