/*
 * Shows the first pending badge reward and, on close, credits its bonus and removes it from the
 * list.
 */
using UnityEngine;

public class BadgeGet_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite IconSprite;
    public UILabel BonusLabel;
    public UILabel VipPointLabel;
    public GameObject wenzi1;
    public GameObject wenzi2;
    private MissionDB.MissionInfo m_myMission;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();


        // Reads element 0 without a count check, so BadgesBonusList must be non-empty when this
        // alert is shown.
        IconSprite.spriteName = "Cj_" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList[0].type;
        BonusLabel.text = "$" + (m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList[0].bonus).ToString("n0");
        VipPointLabel.text = "+" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList[0].vp;
        // Badges above level 1 swap the first text object for the second.
        if (m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList[0].lvl>1)
        {
            wenzi1.SetActive(false);
            wenzi2.SetActive(true);
        }


    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Nothing is credited if the list is already empty; the alert still closes with forgo.
    /// </summary>
    public void OnClickClose()
    {
        // Credits the first badge's bonus, then removes it so the next badge is shown first.
        if (m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList.Count > 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList[0].bonus.ToString(), "true");
            m_ControlMgr.m_DBMgr.m_LvDB.BadgesBonusList.RemoveAt(0);
        }

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }

}
