/*
 * Offers a level-up ad button whose SpeedUp effect is lit only when HasFirstNoOffersYesAD holds
 * and IsADlvlup is "true". A click while lit shows CoverAlert if one is assigned, records ad type
 * "3" and placement "levelUp", queues the ad alert through F_WaitForShowAlert and closes the
 * level-up alert.
 */
using UnityEngine;

public class VideoCoins3_pre : ViewBase
{
    //开启按钮的特效
    public GameObject SpeedUp;
    public GameObject CoverAlert;
    public GameObject FatherAlert;
    void Start()
    {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADlvlup == "true")
        {
            SpeedUp.SetActive(true);
        }
    }

    public void OnClick()
    {
            if (SpeedUp.activeSelf)
            {
                if (CoverAlert != null)
                {
                    CoverAlert.SetActive(true);
                }
                m_ControlMgr.m_PhoneHelper.ClickAdType = "3";
                m_ControlMgr.m_PhoneHelper.PlacementId = "levelUp";
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoneyNotEnoughAd, 2, "1", gameObject, "EndVideo");
                FatherAlert.GetComponent<PlayerLevelUpNew_pre>().OnClickclose();
            }

    }
    void EndVideo()
    {
    }
}
