using UnityEngine;

/// <summary>
/// The out-of-coins offer: shows the pack of the out-of-coins reply (SettingDB's NotEnoughCoinsInfo,
/// root/pay) at the index its opener hands in and buys it through the billing; closing reports
/// Cancel, which WebHelper.CallBack_GoldNotEnoughAD2 reads to offer the ad.
/// </summary>
public class NotEnoughCoinsBox : ViewBase, AlertHandler
{
    public UILabel CoinsLabel;
    public UILabel PriceLabel;
    public UILabel VipPointsLabel;

    private string m_Pid = string.Empty;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        SettingDB.NotEnoughCoinsInfo info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNotEnoughCoinsByIndex();
        int index;
        if (!int.TryParse(Parameter, out index) || index < 0 || index >= info.info.Count)
        {
            index = 0;
        }
        if (info.info.Count > index)
        {
            m_Pid = info.info[index];
            CoinsLabel.text = long.Parse(info.coins[index]).ToString("n0");
            PriceLabel.text = "$" + info.prices[index];
            VipPointsLabel.text = string.Format("+{0} Status Points", info.points[index]);
        }
    }

    void OnClickBuy()
    {
        if (m_Pid != string.Empty)
        {
            m_ControlMgr.m_PhoneHelper.F_BuyItem(m_Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 36);
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
    }

    void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
    }
}
