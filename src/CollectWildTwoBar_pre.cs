using UnityEngine;

/// <summary>
/// Bar over the five reels with two collect dots per reel (SpriteCollects[reel * 2] and
/// [reel * 2 + 1]); a reel whose two wilds are collected gets its bar effect and a locked big
/// wild, which the game screen keeps per bet.
/// </summary>
public class CollectWildTwoBar_pre : ViewBase, EventHandler
{
    public GameObject[] SpriteCollects;
    public GameObject[] TwoDianEff;
    public GameObject[] chWildFristEff1;
    public GameObject[] chWildFristEff2;
    public AudioClip CollectAudioDef;

    /// <summary>
    /// Time the dots light before the win display goes on.
    /// </summary>
    public float CollectTime = 1f;

    private SlotsRewardMgr slotsRewardMgr;
    private MissionDB.MissionInfo m_myMission;
    private AudioClip m_CollectAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        if (GameObject.Find("RewardPanel"))
        {
            slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        }
        RegisterEventHandle(EM_GAMEEVENT.CollectTwoWild, this);
        initSoundEff();
        ShowCollects();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectTwoWild)
        {
            ShowCollects();
            if (m_CollectAudio != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CollectAudio, false);
            }
            Invoke("CollectEnd", CollectTime);
        }
    }

    /// <summary>
    /// A reel whose remaining count is "2" has both wilds: both dots and its bar effect show and
    /// it gets a locked big wild. A reel with a collect position other than "0" has one dot.
    /// </summary>
    private void ShowCollects()
    {
        string[] remaining = m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining;
        for (int i = 0; i * 2 + 1 < SpriteCollects.Length; i++)
        {
            if (remaining != null && i < remaining.Length && remaining[i] == "2")
            {
                StartTwoDianEff(i * 2, true);
                StartTwoDianEff(i * 2 + 1, true);
                StartEff(i, true);
                if (slotsRewardMgr != null)
                {
                    slotsRewardMgr.CreateLockBigWild(i);
                }
            }
            else if (m_myMission.CollectWildPos != null && i < m_myMission.CollectWildPos.Length && m_myMission.CollectWildPos[i] != "0")
            {
                StartTwoDianEff(i * 2, true);
            }
        }
    }

    public void StartEff(int i, bool act)
    {
        // ChWildEff chooses the effect set, as on OnlyWildTwoBar_pre.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildEff == 0)
        {
            if (i < chWildFristEff1.Length)
            {
                chWildFristEff1[i].SetActive(act);
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildEff == 1)
        {
            if (i < chWildFristEff2.Length)
            {
                chWildFristEff2[i].SetActive(act);
            }
        }
    }

    /// <summary>
    /// Shows or removes one collect dot; a dot that comes on plays its effect.
    /// </summary>
    public void StartTwoDianEff(int index, bool act)
    {
        if (index < 0 || index >= SpriteCollects.Length)
        {
            return;
        }
        SpriteCollects[index].SetActive(act);
        if (index < TwoDianEff.Length)
        {
            TwoDianEff[index].SetActive(false);
            TwoDianEff[index].SetActive(act);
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
