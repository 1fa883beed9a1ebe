/*
 * Shows a tip for a wild or double prop, chosen by the alert parameter, with a tick the player can
 * toggle; closing with the tick on sets the matching setting flag.
 */
using UnityEngine;

public class PropTips_pre : ViewBase, AlertHandler
{
    public GameObject WildObj;
    public GameObject DoubleObj;

    public UISprite WildYes;
    public UISprite DoubleYes;

    private int m_PropTypeIndex;

    void Start()
    {
        

    }
    void Update()
    {

    }

    //Alert通知
    public void F_ShowAlert(string Parameter)
    {
        // Any other parameter shows no panel and leaves the index at 0, so closing then checks the
        // wild tick.
        if (Parameter == "0")
        {
            m_PropTypeIndex = 0;
            WildObj.SetActive(true);
        }
        else if (Parameter == "1")
        {
            m_PropTypeIndex = 1;
            DoubleObj.SetActive(true);
        }
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }


    /// <summary>
    /// Toggles the tick of whichever panel is shown.
    /// </summary>
    void OnClickShow()
    {
            if (m_PropTypeIndex == 0)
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
            else if (m_PropTypeIndex == 1)
            {
                if (DoubleYes.enabled)
                {
                    DoubleYes.enabled = false;
                }
                else
                {
                    DoubleYes.enabled = true;
                }
            }
        
    }

    //关闭当前提示界面
    void OnClickClose()
    {
        if (m_PropTypeIndex == 0)
        {
            // The flag only moves from 0 to 1; closing with the tick off never clears it.
            if (WildYes.enabled)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips == 0)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips = 1;
                }
            }
        }
        else if (m_PropTypeIndex == 1)
        {

            if (DoubleYes.enabled)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips == 0)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips = 1;
                }
            }
        }

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }
}
