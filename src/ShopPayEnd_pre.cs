/*
 * Shows the result of a purchase. F_ShowAlert turns its parameter into one of three flags and then
 * picks a panel, with the flags checked in the order cancel ("false"), try ("try"), fails
 * ("Received"). With no flag set, the success panel appears only when V_GetGold is above zero, and
 * the cancel panel appears otherwise. On success, showInfo fills the coin breakdown and VIP
 * progress and plays the collect sound. Closing, by button or Esc, returns OK and queues the VIP
 * info alert 0.2 seconds later when a successful purchase raised the VIP level.
 */
using UnityEngine;

public class ShopPayEnd_pre : ViewBase, AlertHandler, EventHandler
{

    public UISlider VipExpSlider;
    public UILabel NextVipExp;
    public UISprite NowVipCard;
    public UISprite NextVipCard;

    public UILabel FirstBuyStr;
    public UILabel FirstBuyNum;
    public UILabel BuyCoins;

    public UILabel TotalNum;
    public UILabel VipExp;

    public AudioClip GetCollectAudioClip;

    public GameObject SucessObj;
    public GameObject CancelObj;
    public GameObject TryObj;
    public GameObject FailsObj;
    /// <summary>
    /// Set only by F_ShowAlert and never reset, so each instance shows one result.
    /// </summary>
    bool IfFlase = false;
    bool IfTry = false;
    bool IfReceived = false;

    /// <summary>
    /// Runs at the end of F_ShowAlert, after the flags are set, because the panel choice depends on
    /// them.
    /// </summary>
    void F_ShowAlertLate()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (IfFlase == true)
        {
            CancelObj.SetActive(true);
        }
        else if (IfTry == true)
        {
            TryObj.SetActive(true);
        }
        else if (IfReceived == true)
        {
            FailsObj.SetActive(true);
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
            {
                showInfo();
                SucessObj.SetActive(true);
            }
            else
            {
                CancelObj.SetActive(true);

            }
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }


    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "false")
        {
            IfFlase = true;

        }
        if (Parameter == "try")
        {
            IfTry = true;

        }
        if (Parameter == "Received")
        {
            IfReceived = true;

        }
        F_ShowAlertLate();
    }
    void showInfo()
    {

        BuyCoins.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_NorGold.ToString("n0");


        // The second line shows the first-buy bonus when there is one, and the VIP bonus
        // otherwise.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_FirstBuy > 0)
        {
            FirstBuyStr.text = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30032);
            FirstBuyNum.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_FirstBuy.ToString("n0");
        }
        else
        {

            FirstBuyStr.text = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30034);

            FirstBuyNum.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus.ToString("n0");
        }
        TotalNum.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");

        VIPDB.VIPInfo VI = ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo;
        VipExp.text = VI.VipAddExp;
        // Reset to "0" after display so the same gain isn't shown again by a later popup.
        ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipAddExp = "0";
        NextVipExp.text = (VI.VipLevelUpExp[VI.VipLevel + 1] - VI.VipPoint).ToString("n0");

        // Same progress formula and 0.1 floor as the shop view: the share of the gap between the
        // current and next thresholds already earned.
        VipExpSlider.sliderValue =
          (float)(VI.VipPoint - VI.VipLevelUpExp[VI.VipLevel]) / (float)(VI.VipLevelUpExp[VI.VipLevel + 1] - VI.VipLevelUpExp[VI.VipLevel]);
        if (VipExpSlider.sliderValue > 0 && VipExpSlider.sliderValue < 0.1f)
        {
            VipExpSlider.sliderValue = 0.1f;
        }

        NowVipCard.spriteName = "VIP_" + (VI.VipLevel + 1).ToString();
        NextVipCard.spriteName = "VIP_" + (VI.VipLevel + 2).ToString();

        ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(GetCollectAudioClip, false);
    }



    public void OnClickClose()
    {
        // The VIP info alert is queued only for a success case (no flag set and gold above zero)
        // in which VipLvUp is true.
        if (IfFlase == false && IfTry == false && IfReceived == false && ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLvUp == true)
        {

            ViewBase.m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.VipShowInfo,
                0.2f,
                "1");
        }
        UnregisterObjEvent(this);
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
    }
    public void OnClickVipBonus()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, string.Empty, null, string.Empty, true);
    }


    void OnClickContactUs()
    {
        ViewBase.m_ControlMgr.m_PhoneHelper.F_SendEmail();
        Debug.Log("已进入邮件");
    }
}
