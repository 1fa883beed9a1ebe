using UnityEngine;

/// <summary>
/// Bar over the reels counting the collected icons of the four jackpot tiers (Mini, Minor, Major,
/// Grand); a spin that collects lights the tier that changed and then lets the win display go on.
/// </summary>
public class CollectIconJackPotBar_pre : ViewBase, EventHandler
{
    public UILabel[] BonusLab;
    public GameObject[] BonusEff;
    public UILabel BonusNowLab;
    public AudioClip CollectAudioDef;

    /// <summary>
    /// Time the tier effect shows before the win display goes on.
    /// </summary>
    public float CollectTime = 1f;

    private MissionDB.MissionInfo m_myMission;
    private AudioClip m_CollectAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.CollectIconJackPot, this);
        initSoundEff();
        ShowBonus();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectIconJackPot)
        {
            ShowBonus();
            int pos = m_myMission.CollectIconBonusPos;
            if (pos >= 0 && pos < BonusEff.Length)
            {
                // Off and on again restarts the effect when it is already showing.
                BonusEff[pos].SetActive(false);
                BonusEff[pos].SetActive(true);
            }
            if (m_CollectAudio != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CollectAudio, false);
            }
            Invoke("CollectEnd", CollectTime);
        }
    }

    private void ShowBonus()
    {
        if (m_myMission.CollectIconBonus != null)
        {
            for (int i = 0; i < BonusLab.Length && i < m_myMission.CollectIconBonus.Length; i++)
            {
                BonusLab[i].text = m_myMission.CollectIconBonus[i];
            }
        }
        if (BonusNowLab != null && m_myMission.CollectIconBonusNow != null)
        {
            BonusNowLab.text = m_myMission.CollectIconBonusNow;
        }
    }

    private void CollectEnd()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    private void initSoundEff()
    {
        m_CollectAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CollectFinish");
        if (m_CollectAudio == null)
        {
            m_CollectAudio = CollectAudioDef;
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
