using UnityEngine;

/// <summary>
/// The jackpot win shown over the reels when the jackpot bar pays: the jackpot effect and the
/// amount won count up over ShowTime, the jackpot bar is told (JackPotEnd), then SlotsRewardMgr
/// (EndJackPot) continues the spin's presentation and removes this object.
/// </summary>
public class JackPotMain_pre : ViewBase
{
    public GameObject JackPotEff;
    public UILabel WinLab;
    public float ShowTime = 3.0f;

    private GameObject m_Father;
    private bool m_IfShow = false;
    private float m_ShowTimeGo = 0;
    private long m_WinNum;

    private AudioClip m_Audio;
    private AudioSource m_Source;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        m_WinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
        if (JackPotEff != null)
        {
            JackPotEff.SetActive(true);
        }
        if (WinLab != null)
        {
            WinLab.text = "0";
        }
        initSoundEff();
        PlayJackPotEff();
        m_ShowTimeGo = 0;
        m_IfShow = true;
    }

    void Update()
    {
        if (m_IfShow)
        {
            m_ShowTimeGo += Time.deltaTime;
            if (WinLab != null)
            {
                // The amount reaches the win two thirds of the way through.
                float rate = Mathf.Clamp01(m_ShowTimeGo / (ShowTime * 2 / 3));
                WinLab.text = ((long)(m_WinNum * rate)).ToString("n0");
            }
            if (m_ShowTimeGo >= ShowTime)
            {
                m_IfShow = false;
                EndJackPot();
            }
        }
    }

    private void EndJackPot()
    {
        StopJackPotEff();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotEnd, null, null);
        if (m_Father != null)
        {
            m_Father.SendMessage("EndJackPot");
        }
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "JackPotWin");
    }

    private void PlayJackPotEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Audio != null)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    private void StopJackPotEff()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
}
