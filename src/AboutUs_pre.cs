/*
 * Shows an about panel whose copy label is built from two database strings and the game version,
 * and sends the like, support and email buttons to the phone helper. Closing, by the Esc event or
 * by the alert manager, unregisters this handler and returns Cancel as the alert result.
 */
using System;

public class AboutUs_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel CopyInfo;
    #region AlertHandler接口
    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #endregion

    #region EventHandler接口
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
            return;
        }
    }
    #endregion

    #region Start

    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // The text of id 10037 is the format string, with the version as argument 0 and the text
        // of id 50017 as argument 1.
        string labcopy = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10037), m_ControlMgr.m_PhoneHelper.V_gameVerSetting, m_ControlMgr.m_DBMgr.F_GetStrById(50017));
        CopyInfo.text = labcopy;
    }

    #endregion

    private void OnClickClose()
    {
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }

    private void OnClickFBLike()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
    }

    private void OnClickSupport()
    {
        m_ControlMgr.m_PhoneHelper.F_SupportUser();
    }

    private void OnClickEmail()
    {
        m_ControlMgr.m_PhoneHelper.F_SendEmail();
    }
}
