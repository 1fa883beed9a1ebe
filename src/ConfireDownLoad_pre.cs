/*
 * Asks the player to confirm a resource download and reports OK or forgo to the alert manager.
 * F_ShowAlert stores the text passed in. Start fills the title, message and button labels from
 * string ids and formats that text into the message.
 */
using UnityEngine;

public class ConfireDownLoad_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel TitleLab;
    public UILabel InfoLab;
    public UILabel YesBtnLab;
    public UILabel NoBtnLab;
    private string m_Info = string.Empty;

    /// <summary>
    /// 资源更新信息
    /// </summary>
    private enum DownLoadInfo
    {
        /// <summary>
        /// 1.想下载资源么？
        /// </summary>
        WantDownLoad = 1,
        /// <summary>
        /// 2.仅支持资源包一个一下下载
        /// </summary>
        DownLoadResOnlyOneByOne = 2,
        /// <summary>
        /// 3.存储空间不足无法更新
        /// </summary>
        DownLoadResSpaceNotEnough = 3,
        /// <summary>
        /// 4.下载大小为*MB
        /// </summary>
        DownLoadHowMuch = 4,
    }

    /// <summary>
    /// ShowDownLoadConfirm reads m_Info, so F_ShowAlert must run before Start. Otherwise the
    /// message is formatted with an empty string.
    /// </summary>
    void Start()
    {
        safeUseDB();
        ShowDownLoadConfirm();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    void Update()
    {

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
            return;
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        m_Info = Parameter;
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    /// <summary>
    /// Yes is the only path that returns OK. No, Esc and F_ClosedAlert all end in OnClickClose with
    /// forgo.
    /// </summary>
    void OnClickYes()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
    }
    void OnClickNo()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    private void ShowDownLoadConfirm()
    {
        TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(60026);
        InfoLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10062), m_Info);
        YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30021);
    }
}
