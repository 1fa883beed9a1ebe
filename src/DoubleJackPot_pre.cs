using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pop-up of the double jackpot's choice (EM_AlertStyle.DoubleJackPot): SlotsWinLineMgr.CheckIsDoubleJackPot opens it
/// on entering a machine whose SlotsSet OneJackPot section lists double-jackpot icons (V_DoubleJackPotIconList) while
/// none is chosen. It shows the icons; the one tapped is the choice (V_SelectedDoubleJackPot, its index), which the
/// next spin sends as selJackpot, and it hands back so the opener's start checks go on.
/// </summary>
public class DoubleJackPot_pre : ViewBase, AlertHandler
{
    public UISprite[] Icons;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        List<int> icons = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleJackPotIconList;
        for (int i = 0; i < Icons.Length; i++)
        {
            Icons[i].gameObject.SetActive(i < icons.Count);
            if (i < icons.Count)
            {
                Icons[i].spriteName = icons[i].ToString();
            }
        }
    }

    void OnClickIcon(int index)
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot = index;
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
    }
}
