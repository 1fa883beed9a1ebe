using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's machine list, on its "ScencePanel" object: one machine tile per machine of the
/// tab shown (MissionDB.m_MissionDic), each placed by the tile itself, and an activity banner at
/// each place the list leaves for one (MissionDB.ActivityWindowDic).
/// </summary>
public class SelScenceMgr : ViewBase
{
    /// <summary>
    /// The machine tile (MissionBox_pre).
    /// </summary>
    public GameObject MissionBoxPre;
    /// <summary>
    /// The activity banner (ActivityWindow_pre).
    /// </summary>
    public GameObject ActivityWindowPre;
    private List<GameObject> m_MissionBoxes = new List<GameObject>();

    public void InitAllMissionBox()
    {
        safeUseDB();
        foreach (GameObject box in m_MissionBoxes)
        {
            if (box != null)
            {
                Destroy(box);
            }
        }
        m_MissionBoxes.Clear();
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum; i++)
        {
            GameObject box = NGUITools.AddChild(gameObject, MissionBoxPre);
            box.GetComponent<MissionBox_pre>().F_InitMission(i);
            m_MissionBoxes.Add(box);
        }
        foreach (int afterId in m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Keys)
        {
            GameObject window = NGUITools.AddChild(gameObject, ActivityWindowPre);
            window.GetComponent<ActivityWindow_pre>().InitWindows(afterId);
            m_MissionBoxes.Add(window);
        }
    }
}
