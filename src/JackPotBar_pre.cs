using UnityEngine;

/// <summary>
/// The jackpot bar under the reels: how many of each jackpot symbol the player holds on this level
/// (the level's JackPot list: mega, grand, major, minor, bell), each entry a count or
/// "count_target". A slot lights once its count reaches its target. It is refreshed after each
/// spin and when a jackpot has been paid (JackPotEnd).
/// </summary>
public class JackPotBar_pre : ViewBase, EventHandler
{
    public UILabel[] JackPotNumLab;
    public GameObject[] JackPotFullEff;

    private MissionDB.MissionInfo m_myMission;

    public void InitJackPot()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.JackPotEnd, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        ShowJackPot();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.JackPotEnd)
        {
            ShowJackPot();
        }
    }

    private void ShowJackPot()
    {
        if (m_myMission == null)
        {
            return;
        }
        string[] entries = m_myMission.JackPot == null || m_myMission.JackPot == string.Empty
            ? new string[0] : m_myMission.JackPot.Split(',');
        for (int i = 0; i < JackPotNumLab.Length; i++)
        {
            int num = 0;
            int all = 0;
            if (i < entries.Length)
            {
                string[] info = entries[i].Split('_');
                int.TryParse(info[0], out num);
                if (info.Length > 1)
                {
                    int.TryParse(info[1], out all);
                }
            }
            JackPotNumLab[i].text = all > 0 ? num + "/" + all : num.ToString();
            if (JackPotFullEff != null && i < JackPotFullEff.Length && JackPotFullEff[i] != null)
            {
                JackPotFullEff[i].SetActive(all > 0 && num >= all);
            }
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
