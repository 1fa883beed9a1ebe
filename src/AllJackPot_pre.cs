using UnityEngine;

/// <summary>
/// Panel over the reels showing the machine's shared jackpot pools, top tier first; it follows
/// the pool values getJackpot brings (JackPotMissonOk).
/// </summary>
public class AllJackPot_pre : ViewBase, EventHandler
{
    public UILabel[] JackPotLab;

    private MissionDB.MissionInfo m_myMission;

    public void LabelInit()
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);
        ShowValue();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.JackPotMissonOk)
        {
            ShowValue();
        }
    }

    private void ShowValue()
    {
        if (m_myMission == null)
        {
            return;
        }
        // The pools are listed lowest first, so label 0 shows the last pool.
        for (int i = 0; i < JackPotLab.Length; i++)
        {
            int index = m_myMission.AllJackPot.Count - 1 - i;
            if (index >= 0)
            {
                JackPotLab[i].text = m_myMission.AllJackPot[index].ToString("n0");
            }
            else
            {
                JackPotLab[i].text = string.Empty;
            }
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
