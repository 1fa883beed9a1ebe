/*
 * Shows a bet notice built from the current mission's MinBet times OpenRule, with a toggle sprite;
 * closing stores the toggle in HighRollerOnce and reports Cancel.
 */
using UnityEngine;

public class HighRoller_pre : ViewBase,AlertHandler
{
    public UILabel MyLab;
    public UISprite WildYes;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        MyLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10344), (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinBet * m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule).ToString("n0"));
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void F_ShowAlert(string Parameter)//弹出窗需要实现的接口方法
    {
    }
    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickShow()
    {
        if (WildYes.enabled)
        {
            WildYes.enabled = false;
        }
        else
        {
            WildYes.enabled = true;
        }
    }

    void OnClickClose()
    {
        // Only an enabled toggle sets HighRollerOnce; an off toggle leaves it as it was.
        if (WildYes.enabled)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.HighRollerOnce = true;
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }
}
