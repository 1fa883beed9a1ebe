/*
 * Offers a store ad button whose SpeedUp effect is lit only when HasFirstNoOffersYesAD holds and
 * IsADMall is "true". A click while lit sets the ad type and placement, shows the ad alert with
 * EndVideo as the callback name, and closes the shop alert.
 */
using UnityEngine;

public class VideoCoins2_pre : ViewBase
{
    //开启按钮的特效
    public GameObject SpeedUp;
    public GameObject FatherAlert;

    void Start()
    {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADMall == "true")
        {
            SpeedUp.SetActive(true);
        }
    }

    void OnClick()
    {
            if (SpeedUp.activeSelf)
            {
                m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
                m_ControlMgr.m_PhoneHelper.PlacementId = "store";
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", gameObject, "EndVideo", false);
                FatherAlert.GetComponent<ShopNew2_pre>().F_ClosedAlert();
            }

    }
    void EndVideo()
    {
        SpeedUp.SetActive(false);
    }
}
