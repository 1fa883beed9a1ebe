using UnityEngine;

/// <summary>
/// The day bonus pop-up (style DayBonusNew8), opened by CollectBox_pre when the due claim is the day's bonus (progress
/// 0.8) and by RandomActiveInfoBox_pre: the five-day run of DayBonusItem_pre tiles (LevelDB.V_PlayerDayPayBonus.day).
/// Its spin turns the daily wheel (DailyTurntable_pre) and, when that closes, collects the day through
/// LevelDB.F_GetUserCollect (getSlotClaim, or getRw after a random activity of type 3 or 5), crediting the bonus the
/// reply pays; a refused collect closes it as Cancel. The extra spin is bought as the day bonus's Pid2 (Price2).
/// </summary>
public class DayBonusNew8 : ViewBase, AlertHandler, EventHandler
{
    public BoxCollider SpinButton;
    public GameObject ExtraSpin;
    public UILabel ExtraPrice;

    private bool m_Collecting = false;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectNotOk, this);
        ExtraSpin.SetActive(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2 != string.Empty);
        ExtraPrice.text = "$ " + m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Price2;
    }

    void OnClickSpin()
    {
        SpinButton.enabled = false;
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTurntable, string.Empty, gameObject, "CloseTurntable", true);
    }

    void CloseTurntable()
    {
        m_Collecting = true;
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(1);
    }

    void OnClickExtraSpin()
    {
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 31);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (!m_Collecting)
        {
            return;
        }
        m_Collecting = false;
        UnregisterObjEvent(this);
        if (EventId == EM_GAMEEVENT.CollectOk)
        {
            long bonus = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Bonus;
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(bonus);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, bonus.ToString(), "true");
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
        }
        else
        {
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
    }
}
