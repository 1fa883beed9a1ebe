using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the pop-ups. Each style's view is the prefab Resources "Alert/" + its class, whose class is
/// named after the style ("_pre" added, or the style's own name, or the table below). The view gets
/// the parameter through AlertHandler.F_ShowAlert and reports through F_SetAlertRetVal, which closes
/// it and calls the opener's method on the opener's object by name. A pop-up asked for while another
/// is open waits until none is, unless it is asked to show over it.
/// </summary>
public class AlertManager : ViewBase
{
    class AlertInfo
    {
        public EM_AlertStyle Style;
        public string Parameter;
        public GameObject View;
        public GameObject CallBackObj;
        public string CallBackFun;
    }

    /// <summary>
    /// Styles whose view class is not the style's name with or without "_pre".
    /// </summary>
    static readonly Dictionary<EM_AlertStyle, string> m_ViewNames = new Dictionary<EM_AlertStyle, string>
    {
        { EM_AlertStyle.UnLockNewMissionNew, "UnLockNewMission_pre" },
        { EM_AlertStyle.MoveBarMiniGame, "MoveBarMniGame_pre" },
        { EM_AlertStyle.MoveBarWinStep, "MoveBarWinStep_Pre" },
        // The jackpot panel's win (SlotsWinLineMgr) shows the common jackpot-win pop-up.
        { EM_AlertStyle.OneJackPotBonus, "ComJackPotBonus_pre" },
        // So does the once-jackpot bar's (OnceJackPotBar_pre).
        { EM_AlertStyle.OnceJackPotBonus, "ComJackPotBonus_pre" },
    };

    /// <summary>
    /// The dimmed background behind the open pop-ups.
    /// </summary>
    public UIWidget m_AlertBack;
    private float m_BackAlpha = 1f;
    private List<AlertInfo> m_OpenAlerts = new List<AlertInfo>();
    private List<AlertInfo> m_WaitAlerts = new List<AlertInfo>();
    private EM_AlertRetVal m_LastRetVal = EM_AlertRetVal.OK;

    void Awake()
    {
        if (m_AlertBack != null)
        {
            m_BackAlpha = m_AlertBack.alpha;
            m_AlertBack.gameObject.SetActive(false);
        }
    }

    public EM_AlertRetVal V_getLastAlertRetVal
    {
        get { return m_LastRetVal; }
    }

    public static string F_GetViewName(EM_AlertStyle Style)
    {
        string name;
        if (m_ViewNames.TryGetValue(Style, out name))
        {
            return name;
        }
        name = Style.ToString();
        if (typeof(AlertManager).Assembly.GetType(name + "_pre") != null)
        {
            return name + "_pre";
        }
        return name;
    }

    public void F_ShowAlert(EM_AlertStyle Style, string Parameter = "", GameObject CallBackObj = null, string CallBackFun = "", bool IsOver = false)
    {
        AlertInfo info = new AlertInfo();
        info.Style = Style;
        info.Parameter = Parameter;
        info.CallBackObj = CallBackObj;
        info.CallBackFun = CallBackFun;
        if (!IsOver && m_OpenAlerts.Count > 0)
        {
            m_WaitAlerts.Add(info);
            return;
        }
        OpenAlert(info);
    }

    public void F_WaitForShowAlert(EM_AlertStyle Style, float WaitTime, string Parameter = "", GameObject CallBackObj = null, string CallBackFun = "")
    {
        StartCoroutine(WaitForShowAlert(Style, WaitTime, Parameter, CallBackObj, CallBackFun));
    }

    IEnumerator WaitForShowAlert(EM_AlertStyle Style, float WaitTime, string Parameter, GameObject CallBackObj, string CallBackFun)
    {
        yield return new WaitForSeconds(WaitTime);
        F_ShowAlert(Style, Parameter, CallBackObj, CallBackFun, false);
    }

    void OpenAlert(AlertInfo info)
    {
        string viewName = F_GetViewName(info.Style);
        GameObject prefab = Resources.Load("Alert/" + viewName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("No pop-up for " + info.Style + " (Alert/" + viewName + ")");
            return;
        }
        info.View = Instantiate(prefab, transform);
        // Named as the engine names a copy of the style's prefab; the game looks for "BigWinNew(Clone)".
        info.View.name = info.Style + "(Clone)";
        m_OpenAlerts.Add(info);
        if (m_AlertBack != null)
        {
            m_AlertBack.alpha = m_BackAlpha;
            m_AlertBack.gameObject.SetActive(true);
        }
        AlertHandler handler = info.View.GetComponentInChildren<AlertHandler>(true);
        if (handler != null)
        {
            handler.F_ShowAlert(info.Parameter);
        }
    }

    /// <summary>
    /// Closes the pop-up opened last, keeps its result for V_getLastAlertRetVal and calls the
    /// opener's method with RetStr; then a waiting pop-up opens if none is left open.
    /// </summary>
    public void F_SetAlertRetVal(EM_AlertRetVal RetVal, string RetStr = "")
    {
        m_LastRetVal = RetVal;
        if (m_OpenAlerts.Count == 0)
        {
            return;
        }
        AlertInfo info = m_OpenAlerts[m_OpenAlerts.Count - 1];
        m_OpenAlerts.RemoveAt(m_OpenAlerts.Count - 1);
        Destroy(info.View);
        if (m_AlertBack != null && m_OpenAlerts.Count == 0)
        {
            m_AlertBack.gameObject.SetActive(false);
        }
        if (info.CallBackObj != null && !string.IsNullOrEmpty(info.CallBackFun))
        {
            info.CallBackObj.SendMessage(info.CallBackFun, RetStr ?? string.Empty, SendMessageOptions.DontRequireReceiver);
        }
        if (m_OpenAlerts.Count == 0 && m_WaitAlerts.Count > 0)
        {
            AlertInfo next = m_WaitAlerts[0];
            m_WaitAlerts.RemoveAt(0);
            OpenAlert(next);
        }
    }

    /// <summary>
    /// Sets the result that V_getLastAlertRetVal reports, with no pop-up to close.
    /// </summary>
    public void F_AfterSetAlertRetVal(EM_AlertRetVal RetVal)
    {
        m_LastRetVal = RetVal;
    }

    public void F_SetAlertBackAlpha(float Alpha)
    {
        if (m_AlertBack != null)
        {
            m_AlertBack.alpha = Alpha;
        }
    }

    public bool F_IsHasAlert()
    {
        return m_OpenAlerts.Count > 0;
    }
}
