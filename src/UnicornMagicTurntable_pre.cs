using UnityEngine;

/// <summary>
/// The Unicorn Magic wheel over the reels. When a spin brings the unicorn game
/// (UnicornMagicMiniGame) SlotsWinLineMgr holds the spin button (StopCanSpin); the wheel then
/// turns, stops on the prize and opens the wheel result pop-up, which leads into the mini game.
/// </summary>
public class UnicornMagicTurntable_pre : ViewBase, EventHandler
{
    public GameObject TurntableAll;
    public Transform TurntableObj;
    /// <summary>
    /// The wheel's angle for each prize: 0 wild, 1 girl, 2 man, 3 mini game.
    /// </summary>
    public float[] SetAngles = { 0f, 90f, 180f, 270f };
    public float SpinTime = 4.0f;

    private MissionDB.MissionInfo m_myMission;
    private bool m_IfBusy = false;
    private bool m_Spining = false;
    private float m_SpinTimeGo = 0;
    private float m_EndAngle = 0;
    private int m_StopIndex = 3;

    private AudioClip m_WheelAudio;
    private AudioSource m_WheelSource;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.StopCanSpin, this);
        initSoundEff();
        if (TurntableAll != null)
        {
            TurntableAll.SetActive(false);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StopCanSpin)
        {
            if (m_myMission.UnicornMagicMiniGame != null && !m_IfBusy)
            {
                StartTurntable();
            }
        }
    }

    /// <summary>
    /// The prize is the first entry of the game's data when it names one (0 to 3); otherwise the
    /// wheel stops on the mini game.
    /// </summary>
    private void StartTurntable()
    {
        m_IfBusy = true;
        m_StopIndex = 3;
        int prize;
        if (m_myMission.UnicornMagicMiniGame.Length > 0 && int.TryParse(m_myMission.UnicornMagicMiniGame[0], out prize) && prize >= 0 && prize <= 3)
        {
            m_StopIndex = prize;
        }
        if (TurntableAll != null)
        {
            TurntableAll.SetActive(true);
        }
        // Three whole turns and then the prize's angle.
        m_EndAngle = 360f * 3 + SetAngles[m_StopIndex];
        m_SpinTimeGo = 0;
        m_Spining = true;
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_WheelAudio != null)
        {
            m_WheelSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WheelAudio, true);
        }
    }

    void Update()
    {
        if (m_Spining)
        {
            m_SpinTimeGo += Time.deltaTime;
            float t = Mathf.Clamp01(m_SpinTimeGo / SpinTime);
            // Slows down towards the end: the angle follows 1 - (1 - t)^2.
            float angle = m_EndAngle * (1f - (1f - t) * (1f - t));
            if (TurntableObj != null)
            {
                TurntableObj.localEulerAngles = new Vector3(0f, 0f, angle % 360f);
            }
            if (t >= 1f)
            {
                m_Spining = false;
                if (m_WheelSource != null && m_WheelSource.isPlaying)
                {
                    m_WheelSource.Stop();
                }
                Invoke("ShowTurntableBonus", 1.0f);
            }
        }
    }

    void ShowTurntableBonus()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicTurntableBonus, m_StopIndex.ToString(), gameObject, "TurntableBonusEnd");
    }

    /// <summary>
    /// A free-spin prize ends the unicorn game here; the mini game prize leaves its data to the
    /// mini game, which clears it when it pays.
    /// </summary>
    void TurntableBonusEnd()
    {
        if (m_StopIndex != 3)
        {
            m_myMission.UnicornMagicMiniGame = null;
        }
        if (TurntableAll != null)
        {
            TurntableAll.SetActive(false);
        }
        m_IfBusy = false;
    }

    private void initSoundEff()
    {
        string misName = m_myMission.name;
        m_WheelAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "Wheel");
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
