using UnityEngine;

/// <summary>
/// The free-spin intro (EM_AlertStyle.FreeSpinStart): shows how many free spins the spin won and
/// starts them on a tap, or by itself after a few seconds, calling the opener back.
/// </summary>
public class FreeSpinStart_pre : ViewBase, AlertHandler
{
    public UILabel FreeSpinNum;

    private float m_CloseTime = 3f;
    private float m_TimeGo;
    private bool m_IsClosed;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        FreeSpinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
    }

    public void F_ClosedAlert()
    {
    }

    void Update()
    {
        m_TimeGo += Time.deltaTime;
        if (m_TimeGo >= m_CloseTime)
        {
            OnClickStart();
        }
    }

    void OnClickStart()
    {
        if (m_IsClosed)
        {
            return;
        }
        m_IsClosed = true;
        // The round starts: EndFreeSpin "0" (the listeners' start of free spins, as FreeSpinSelect_pre sends it).
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "0");
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
    }
}
