using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Phoenix overlay: when a spin ignites cells (AlightIconPos) the phoenix flies over the reels
/// and leaves a wild on each ignited cell; a mini-game on this machine opens the AlightBonus
/// pick game under this bar instead of the mini-game pop-up.
/// </summary>
public class Alight_pre : ViewBase, EventHandler
{
    public GameObject FlyEff;
    public GameObject WildAnimPre;
    public GameObject AlightBonusPre;
    public float FlyTime = 2f;

    private List<GameObject> m_WildList = new List<GameObject>();
    private GameObject m_BonusObj;
    private string m_MissionName;

    private AudioClip m_FlyAudio;
    private AudioClip m_FlyEndAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.hasAlightFly, this);
        RegisterEventHandle(EM_GAMEEVENT.AlightFlyEnd, this);

        m_MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (FlyEff != null)
        {
            FlyEff.SetActive(false);
        }
        initSoundEff();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            CleanWild();
            m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
        }
        else if (EventId == EM_GAMEEVENT.hasAlightFly)
        {
            HasFly();
        }
        else if (EventId == EM_GAMEEVENT.AlightFlyEnd)
        {
            FlyEnd();
        }
    }

    /// <summary>
    /// Opens the phoenix pick game once; AlightBonus_pre pays its win, lets the reels spin again
    /// and destroys itself.
    /// </summary>
    public void HasMiniGame()
    {
        if (m_BonusObj != null)
        {
            return;
        }
        m_BonusObj = Instantiate(AlightBonusPre) as GameObject;
        m_BonusObj.name = "AlightBonus";
        m_BonusObj.transform.parent = transform;
        m_BonusObj.transform.localPosition = new Vector3(0f, 0f, -100f);
        m_BonusObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void HasFly()
    {
        // The reels wait for the flight and the wilds before they report the stop.
        m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 2.5f + FlyTime;
        if (FlyEff != null)
        {
            FlyEff.SetActive(true);
        }
        PlaySound(m_FlyAudio);
        Invoke("CreateAllWild", FlyTime);
    }

    private void FlyEnd()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0;
        if (FlyEff != null)
        {
            FlyEff.SetActive(false);
        }
    }

    private void CreateAllWild()
    {
        foreach (string posStr in m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Keys)
        {
            int pos = int.Parse(posStr);
            Vector3 iconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
            GameObject wild = Instantiate(WildAnimPre) as GameObject;
            wild.name = "AlightWild_" + pos;
            wild.transform.parent = transform;
            wild.transform.localPosition = new Vector3(iconPos.x, iconPos.y, -5f);
            wild.transform.localScale = new Vector3(1f, 1f, 1f);
            m_WildList.Add(wild);
        }
        PlaySound(m_FlyEndAudio);
    }

    private void CleanWild()
    {
        for (int i = 0; i < m_WildList.Count; i++)
        {
            Destroy(m_WildList[i]);
        }
        m_WildList.Clear();
    }

    private void initSoundEff()
    {
        m_FlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_MissionName, "AlightFly");
        m_FlyEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_MissionName, "AlightFlyEnd");
    }

    private void PlaySound(AudioClip clip)
    {
        if (clip != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(clip, false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
