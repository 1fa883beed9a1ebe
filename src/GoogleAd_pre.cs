/*
 * Shows a coin bonus handed in as the alert parameter and pays it on collect. F_ShowAlert stores
 * the string and fills the label; the collect button and the escape event both go through
 * OnClickCollect, which pays, logs and closes.
 */
using System;
using UnityEngine;

public class GoogleAd_pre : ViewBase, AlertHandler,EventHandler
{
    public UILabel BonusLab;
    private string m_Bonus = string.Empty;

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }
    void Update()
    {

    }
    public void F_ShowAlert(string Parameter)//弹出窗需要实现的接口方法
    {
        safeUseDB();
        m_Bonus = Parameter;
        // The parameter must parse as int, here and again at collect, or int.Parse throws.
        BonusLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10131), int.Parse(m_Bonus).ToString("n0"));
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            // Escape collects instead of just closing, so the bonus is paid either way.
            OnClickCollect();
        }
    }
    //自动调用，摧毁自己，取消注册
    void OnClickClose()
    {
        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    void OnClickCollect()
    {
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_Bonus, "true");
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(int.Parse(m_Bonus));
        int m_MissionId = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            m_MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        }
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + m_MissionId + "|E:" + 7 + "|I:" + 0
            + "|C:" + m_Bonus + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
        OnClickClose();
    }
}
