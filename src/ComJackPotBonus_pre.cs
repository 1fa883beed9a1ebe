/*
 * Shows a jackpot win alert that counts the current mission's OnceRewardNum up on screen and pays
 * it out on close. Awake caches the mission held by slotsDB and starts that mission's
 * JackPotSelect clip. F_ShowAlert then picks the panel and label, and Update raises the figure
 * every frame. Closing stops the clip, sends the amount as an OnlyAddCoinAdmin event, zeroes the
 * reward and returns forgo.
 */
using UnityEngine;

public class ComJackPotBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] winJackPotAlert;
    public UILabel[] WinBonus;
    public AudioClip[] WinSoundEff;

    private int JackpotIndex;					//奖池的类型
    private MissionDB.MissionInfo m_myMission;//当前情景的数据
    private float AddBonus = 0;				//奖池装饰奖励的变化
    private float MinorBonus = 0;				//minor奖池
    private float MajorBonus = 0;				//major奖池
    private float GrandBonus = 0;				//grand奖池
    private float MinorBonusGo = 0;				//minor奖池
    private float MajorBonusGo = 0;				//major奖池
    private float GrandBonusGo = 0;				//grand奖池
    private AudioClip m_Audio;					//音效
    private AudioSource m_Source;				//music引用
    private float AudioTime;					//音效的持续时间

    void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        initSoundEff();
        PlayDiamondStartEff();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
            return;
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        // Unrecognised text falls back to index 0, and "Grand" uses index 3, so winJackPotAlert
        // and WinBonus need four entries.
        if (Parameter == "Minor")
            JackpotIndex = 1;
        else if (Parameter == "Major")
            JackpotIndex = 2;
        else if (Parameter == "Grand")
            JackpotIndex = 3;
        else
            JackpotIndex = 0;

        winJackPotAlert[JackpotIndex].SetActive(true);

        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.3f);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
    }


    public void Update()
    {
        // The reward is spread over the clip length minus two seconds, and once the gap is under
        // 10 the figure snaps to the exact value. Example: a reward of 6000 with a 5-second clip
        // adds 2000 per second and lands after about 3 seconds. With the 3-second fallback the
        // divisor is 1, so the count takes about one second.
        if (m_myMission.OnceRewardNum - AddBonus < 10)
            AddBonus = m_myMission.OnceRewardNum;
        else
            AddBonus += m_myMission.OnceRewardNum / (AudioTime - 2) * Time.deltaTime;

        WinBonus[JackpotIndex].text = AddBonus.ToString("n0");
    }

   
    public void OnClickClose()
    {
        StopDiamondStartEff();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.OnceRewardNum.ToString(), "true");
        // Zeroed after sending so the same shared mission reward is not credited again.
        m_myMission.OnceRewardNum = 0;
        // OneJackPotBar holds the next spin (allJackPotPlaying) while a jackpot that came with its pickups plays; closing
        // ends it, as AllJackPotReward's close does.
        m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = false;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    void OnClickGoto()
    {
        OnClickClose();
    }

    private void initSoundEff()
    {
        string MissionType = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // With no JackPotSelect clip for this mission, AudioTime falls back to 3 seconds, which
        // keeps Update's divisor positive.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionType, "JackPotSelect") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionType, "JackPotSelect");
            AudioTime = m_Audio.length;
        }
        else
        {
            m_Audio = null;
            AudioTime = 3;
        }
    }

    //播放
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != SwitchType.Off)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }
    //停止
    private void StopDiamondStartEff()
    {
        // Stops only a clip this alert started. When effects are off, PlayDiamondStartEff never
        // assigned m_Source.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != SwitchType.Off && m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
}
