/*
 * Plays a timed effect before a big win. Start loads the mission's "BeforeBigWinSound", plays it
 * if effects are on, sends SpinSound "3", and shows the effect chosen by V_BeforeBigWinEff. After
 * 4 seconds, Update destroys that effect, stops the sound, sends SpinSound "10" and closes with
 * Cancel. Esc closes at once without this cleanup.
 */
using UnityEngine;

public class BeforeBigWin_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] EffList;

    /// <summary>
    /// Length of the effect in seconds before the popup closes itself.
    /// </summary>
    float m_EffTimeSound0 = 4f;

    bool m_IfEffSound0 = false;
    float m_EffTimeSoundGo0 = 0;

    //声音
    private AudioClip m_IconAudio;
    private AudioSource m_IconSource;
    //声音

    public void F_ShowAlert(string Parameter)
    {

    }
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        initSoundEff();

        m_IfEffSound0 = true;
        PlayIconSound();

        // V_BeforeBigWinEff must be a valid index into EffList.
        EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff].gameObject.SetActive(true);
    }
    public void F_ClosedAlert()
    {
       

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

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
        
    }

    private void Update()
    {
        if (m_IfEffSound0)
        {
            m_EffTimeSoundGo0 += Time.deltaTime;
            // The timer resets to 0 before closing, so the cleanup runs only once.
            if (m_EffTimeSoundGo0 > m_EffTimeSound0)
            {
                m_EffTimeSoundGo0 = 0;
                m_IfEffSound0 = false;
                Destroy(this.EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff]);
                StopIconSound();
                OnClickClose();
            }
        }
    }

    void OnClickEnd()
    {
        // Sets elapsed time to the limit, so the next frame adds a little more, passes the check
        // and closes.
        m_EffTimeSoundGo0 = m_EffTimeSound0;
    }

    //声音

    void initSoundEff()
    {
        string curMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curMissionName, "BeforeBigWinSound") != null)
        {
            m_IconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curMissionName, "BeforeBigWinSound");
        }
        else
        {
            m_IconAudio = null;
        }
    }

    void PlayIconSound()
    {
        // m_IconAudio is null when the pack has no clip, and it is still passed to the sound
        // manager.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_IconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_IconAudio, false);
        }
        // The SpinSound event is sent even when effects are off.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
    }
    void StopIconSound()
    {
        if (m_IconSource != null && m_IconSource.isPlaying)
        {
            m_IconSource.Stop();
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "10");
    }
    //声音
}
