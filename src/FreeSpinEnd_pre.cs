using UnityEngine;

/// <summary>
/// The free-spin summary (EM_AlertStyle.FreeSpinEnd): shows the round's free spins and what they
/// won, and closes on a tap or by itself after a few seconds, telling the round's end (EndFreeSpin "1");
/// the opener then credits the win.
/// </summary>
public class FreeSpinEnd_pre : ViewBase, AlertHandler
{
    public UILabel FreeSpinNum;
    public UILabel WinNum;

    private float m_CloseTime = 5f;
    private float m_TimeGo;
    private bool m_IsClosed;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        FreeSpinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString();
        WinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll.ToString("n0");
    }

    public void F_ClosedAlert()
    {
    }

    void Update()
    {
        m_TimeGo += Time.deltaTime;
        if (m_TimeGo >= m_CloseTime)
        {
            OnClickCollect();
        }
    }

    void OnClickCollect()
    {
        if (m_IsClosed)
        {
            return;
        }
        m_IsClosed = true;
        // The round is over: EndFreeSpin "1" (the listeners' end of free spins; "0" is their start).
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "1");
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
    }
}
