using UnityEngine;

/// <summary>
/// Pop-up of a full collect bar (SlotsWinLineMgr opens it when a spin fills DiamondBar_pre): shows the bar's
/// bonus, IconBonus x the bet, as the spin paid it (V_IconColl). Closing it hands back to the opener, whose
/// CloseDiamondBonus has GameConsole_pre count the bonus into the coins and then goes on with the spin.
/// </summary>
public class DiamondBonus_pre : ViewBase, AlertHandler
{
    public UILabel BonusLab;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        BonusLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl.ToString("n0");
    }

    public void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
    }
}
