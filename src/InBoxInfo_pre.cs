using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inbox pop-up (style InBoxInfo), opened from the settings menu (SettingSelPanel_pre): one InBoxListBox_pre row
/// per news message of SettingDB, each row below the one before by its height. It asks for the news again (getNews,
/// which SettingDB skips for 30 minutes after the last reply) and shows them anew when they come (AllNewsOk).
/// </summary>
public class InBoxInfo_pre : ViewBase, AlertHandler, EventHandler
{
    public Transform ListRoot;
    public GameObject ListItemObj;

    private List<InBoxListBox_pre> m_Rows = new List<InBoxListBox_pre>();

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.AllNewsOk, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        ShowNews();
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllNews();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.AllNewsOk)
        {
            ShowNews();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void ShowNews()
    {
        for (int i = 0; i < m_Rows.Count; i++)
        {
            Destroy(m_Rows[i].gameObject);
        }
        m_Rows.Clear();
        float y = 0;
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum; i++)
        {
            GameObject tempObj = Instantiate(ListItemObj) as GameObject;
            tempObj.name = "InBox_" + i;
            tempObj.transform.parent = ListRoot;
            tempObj.transform.localScale = new Vector3(1, 1, 1);
            tempObj.transform.localPosition = new Vector3(0, -y, -1);
            InBoxListBox_pre temp = tempObj.GetComponent<InBoxListBox_pre>();
            temp.F_InitInfo(i);
            y += temp.V_BoxH;
            m_Rows.Add(temp);
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }
}
