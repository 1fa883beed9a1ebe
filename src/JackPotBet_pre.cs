using UnityEngine;

/// <summary>
/// Pop-up of a machine's jackpot bets (EM_AlertStyle.JackPotBet): SlotsWinLineMgr.CheckIsJackPotBet opens it on
/// entering a machine whose lobby entry lists jackpot bets (bj, V_NowMission.JackpotBet), once it has added them to
/// the bets. It shows them as the console's total bet shows a bet (times the lines played) and hands back on a tap,
/// so the opener's start checks go on.
/// </summary>
public class JackPotBet_pre : ViewBase, AlertHandler
{
    public UILabel BetLab;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        MissionDB.MissionInfo mission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        string bets = string.Empty;
        foreach (long bet in mission.JackpotBet)
        {
            if (bets != string.Empty)
            {
                bets += "\n";
            }
            bets += (bet * mission.OpenRule).ToString("n0");
        }
        BetLab.text = bets;
    }

    public void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
    }
}
