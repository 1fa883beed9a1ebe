using UnityEngine;

/// <summary>
/// The big-win pop-up (EM_AlertStyle.BigWinNew). Its parameter is the tier the win's size gives
/// (SlotsWinLineMgr.IsPlayWinRewardAnim): "0" big, "1" mega, "2" super and "3" the top tier for a
/// spin's win, "4" to "7" the same tiers for a win brought back from a mini game. It shows the
/// tier's title and counts the win up, marks the big win as shown (the game console then shows the
/// win at once and speeds up its coin count), turns the spin sounds down, and closes on a tap or by
/// itself, calling the opener back.
/// </summary>
public class BigWinNew_pre : ViewBase, AlertHandler
{
    public GameObject[] Titles;
    public UILabel WinNum;

    private long m_Win;
    private float m_CountTime = 3f;
    private float m_CloseTime = 6f;
    private float m_TimeGo;
    private bool m_IsClosed;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        int style = int.Parse(Parameter);
        for (int i = 0; i < Titles.Length; i++)
        {
            Titles[i].SetActive(i == style % 4);
        }
        if (style >= 4)
        {
            m_Win = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp;
        }
        else
        {
            m_Win = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "0.5", null);
        WinNum.text = "0";
    }

    public void F_ClosedAlert()
    {
    }

    void Update()
    {
        m_TimeGo += Time.deltaTime;
        WinNum.text = ((long)(m_Win * Mathf.Min(1f, m_TimeGo / m_CountTime))).ToString("n0");
        if (m_TimeGo >= m_CloseTime)
        {
            OnClickClose();
        }
    }

    void OnClickClose()
    {
        if (m_IsClosed)
        {
            return;
        }
        m_IsClosed = true;
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
}
