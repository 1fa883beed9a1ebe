/*
 * Shows the accumulated daily bar bonus, credits it on close and tears down after a delay. Start
 * signals DailyBar "0", displays V_DailyBarBonusAll and plays a win sound. OnClickClose hides the
 * panel and pays out. Three seconds later Update zeroes the total, returns forgo and signals
 * DailyBar "1".
 */
using UnityEngine;

public class DailyBarBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public AudioClip DoubleGameWinEff;
    public GameObject main;
    public UILabel TimeBarT;
    private bool m_IfDelay5 = false;
    private float m_DelayGo5 = 0;
    private float m_DelayTime5 = 3.0f;

    void Start()
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyBar, "0", null);
        InitTimaBarBonus();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DoubleGameWinEff, false);

        // While auto spins remain, OnClickClose is invoked after three seconds without player
        // input.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0)
            Invoke("OnClickClose", 3.0f);
    }

    private void Update()
    {
        if (m_IfDelay5)
        {
            m_DelayGo5 += Time.deltaTime;
            if (m_DelayGo5 > m_DelayTime5)
            {
                m_IfDelay5 = false;
                UnregisterObjEvent(this);
                m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyBar, "1", null);
            }
        }
    }

    /// <summary>
    /// 初始化累加奖励数据
    /// </summary>
    private void InitTimaBarBonus()
    {
        TimeBarT.text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll.ToString("n0");
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickClose()
    {
        // The flag turns any later call, such as the auto-close Invoke after a manual click, into
        // a no-op, so the bonus is credited only once.
        if (m_IfDelay5)
            return;
        m_IfDelay5 = true;
        main.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.0f);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll.ToString(), "true");
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        
    }
}
