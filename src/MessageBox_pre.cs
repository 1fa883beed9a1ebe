/*
 * Shows a title-and-message dialog. F_ShowAlert stores the two texts and Start copies them into
 * the labels, so F_ShowAlert must run before Start. Esc or F_ClosedAlert unregisters the handler
 * and closes with the Cancel result.
 */
using System;
using UnityEngine;

public class MessageBox_pre : ViewBase, AlertHandler, EventHandler
{
    #region 定义变量
    //定义标题
    public UILabel TitleLab;
    //定义描述标签
    public UILabel InfoLab;
    //定义标题
    private string m_titleStr = string.Empty;
    //定义描述
    private string m_InfoStr = string.Empty;
    #endregion
    #region 初始化
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        TitleLab.text = m_titleStr;
        InfoLab.text = m_InfoStr;
    }
    #endregion

    // Update is called once per frame
    void Update()
    {

    }

    #region 接收并处理参数
    //显示提示框
    public void F_ShowAlert(string Parameter)
    {
        // Parameter has the form "title^info"; text after a second '^' is dropped, and a parameter
        // without '^' makes strs[1] throw.
        string[] strs = Parameter.Split('^');
        m_titleStr = strs[0];
        m_InfoStr = strs[1];
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.EscCloseAlert == EventId)
        {
            OnClickClose();
        }
    }
    #endregion

    #region 数据扩展
    void SplitPar(string title, string info)
    {

    }
    #endregion

    #region 控件功能函数
    //关闭提示框
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }
    #endregion
}
