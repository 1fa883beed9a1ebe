using UnityEngine;

/// <summary>
/// Overlay of the Glorious machine: the four jackpot values (Mini, Minor, Major, Grand), which
/// follow the bet, and the super collect bar, which a full 100 turns into the bonus game.
/// </summary>
public class GloriousPlay_pre : ViewBase, EventHandler
{
    public UILabel[] JackPotLab;
    public UISlider CollectSlide;
    public UILabel CollectLab;

    private MissionDB.MissionInfo m_myMission;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.RevealEnd, this);
        ShowJackPot();
        ShowCollect();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            ShowJackPot();
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.RevealEnd)
        {
            ShowJackPot();
            ShowCollect();
        }
    }

    /// <summary>
    /// Each value is its per-bet part times the bet plus its fixed part, e.g. 50 and 1,000 at a
    /// bet of 20 give 2,000.
    /// </summary>
    private void ShowJackPot()
    {
        long playCost = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        for (int i = 0; i < JackPotLab.Length; i++)
        {
            long value = 0;
            if (i < m_myMission.JackPotFourBase.Count)
            {
                value += m_myMission.JackPotFourBase[i] * playCost;
            }
            if (i < m_myMission.JackPotFourAdd.Count)
            {
                value += m_myMission.JackPotFourAdd[i];
            }
            JackPotLab[i].text = value.ToString("n0");
        }
    }

    private void ShowCollect()
    {
        float collect = Mathf.Clamp(m_myMission.GloriousPlayCollectNum, 0f, 100f);
        CollectSlide.sliderValue = collect / 100f;
        CollectLab.text = ((int)collect) + "%";
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
