/*
 * Builds the rows only once the ranking request answers with AllRankOk; the Week, Month and All
 * handlers then rebuild from the ranking already held, changing just m_Style. Closing, by the
 * close button, by Esc or through F_ClosedAlert, unregisters both events and hands forgo back as
 * the alert's result.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard pop-up (GameView.OnClickRank, EM_AlertStyle.Top100): asks for the ranking and shows this
/// week's, this month's or the all-time list, one at a time, a TopInfo_pre row for each rank up to 100.
/// </summary>
public class Top100_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject TopInfoPre;
    public GameObject ListRoot;
    public UIDraggablePanel ListDrag;

    EM_TopStyle m_Style = EM_TopStyle.ThisWeek;
    List<TopInfo_pre> m_Rows = new List<TopInfo_pre>();
    /// <summary>
    /// Rows step down by 90 from y 200: row 0 sits at 200, row 1 at 110 and row 4 at -160.
    /// </summary>
    int m_BoxHeght = -90;
    int m_StartY = 200;
    int m_MaxNum = 100;
    /// <summary>
    /// The list becomes draggable only with more than this many rows, so five or fewer stay fixed.
    /// </summary>
    int m_CanDragMaxNum = 5;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.AllRankOk, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRank(0);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.AllRankOk)
        {
            ShowRows();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void ShowRows()
    {
        // Old rows are destroyed first, so a tab switch or a second reply never stacks two lists.
        foreach (TopInfo_pre row in m_Rows)
        {
            Destroy(row.gameObject);
        }
        m_Rows.Clear();
        // Stops at the first rank with no entry or after 100 rows; row i shows rank i + 1, so 3
        // entries give rows 0 to 2.
        for (int i = 0; i < m_MaxNum && GetInfo(i + 1) != null; i++)
        {
            GameObject rowObj = Instantiate(TopInfoPre) as GameObject;
            rowObj.name = "TopInfo_" + i;
            rowObj.transform.parent = ListRoot.transform;
            rowObj.transform.localPosition = new Vector3(0, m_StartY + i * m_BoxHeght, -1);
            rowObj.transform.localScale = new Vector3(1, 1, 1);
            TopInfo_pre row = rowObj.GetComponent<TopInfo_pre>();
            row.F_initTopInfo(i, m_Style, m_Style);
            m_Rows.Add(row);
        }
        ListDrag.enabled = m_Rows.Count > m_CanDragMaxNum;
    }

    /// <summary>
    /// Ranks are looked up by their number as a string, starting at 1; any style other than week or
    /// month reads the all-time list.
    /// </summary>
    SettingDB.RankInfo GetInfo(int rank)
    {
        if (m_Style == EM_TopStyle.ThisWeek)
        {
            return m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWeekRankByIndex(rank.ToString());
        }
        else if (m_Style == EM_TopStyle.ThisMonth)
        {
            return m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMonthRankByIndex(rank.ToString());
        }
        return m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRankByIndex(rank.ToString());
    }

    void OnClickWeek()
    {
        m_Style = EM_TopStyle.ThisWeek;
        ShowRows();
    }

    void OnClickMonth()
    {
        m_Style = EM_TopStyle.ThisMonth;
        ShowRows();
    }

    void OnClickAll()
    {
        m_Style = EM_TopStyle.AllTime;
        ShowRows();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
}
