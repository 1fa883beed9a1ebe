using UnityEngine;

/// <summary>
/// The top collect bar (ALLTopCollect): its marks light as the collection (NowTopCollectNum of
/// AllTopCollectNum) grows. On CollectMoveIcon it moves to the new progress and lets
/// SlotsWinLineMgr go on (DiamondPointEnd). When a full bar pays (StartRewardTopCollectNum, which
/// holds the spin button with StopCanSpin) it opens the prize: 1 the pick game, any other value
/// the prize pop-up that pays it and frees the spin button.
/// </summary>
public class MoveBar_pre : ViewBase, EventHandler
{
    public GameObject[] SpriteCollects;
    public UISlider MoveSlider;
    public float MoveTime = 1.0f;

    private MissionDB.MissionInfo m_myMission;

    private float m_SliderValue = 0;
    private float m_SliderFrom = 0;
    private float m_SliderTo = 0;
    private bool m_IfMove = false;
    private float m_MoveTimeGo = 0;
    private bool m_IfRewardShow = false;

    private AudioClip m_MoveAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        RegisterEventHandle(EM_GAMEEVENT.CollectMoveIcon, this);
        RegisterEventHandle(EM_GAMEEVENT.StopCanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        initSoundEff();
        m_SliderValue = GetProgress();
        ShowProgress(m_SliderValue);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectMoveIcon)
        {
            StartMove();
        }
        else if (EventId == EM_GAMEEVENT.StopCanSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum != 0 && !m_IfRewardShow)
            {
                ShowReward();
            }
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            m_IfRewardShow = false;
        }
    }

    void Update()
    {
        if (m_IfMove)
        {
            m_MoveTimeGo += Time.deltaTime;
            float t = Mathf.Clamp01(m_MoveTimeGo / MoveTime);
            m_SliderValue = Mathf.Lerp(m_SliderFrom, m_SliderTo, t);
            ShowProgress(m_SliderValue);
            if (t >= 1f)
            {
                m_IfMove = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
            }
        }
    }

    /// <summary>
    /// The bar's fraction: for example 6 of 20 collected gives 0.3.
    /// </summary>
    private float GetProgress()
    {
        if (m_myMission.AllTopCollectNum <= 0)
        {
            return 0;
        }
        return Mathf.Clamp01(m_myMission.NowTopCollectNum / m_myMission.AllTopCollectNum);
    }

    private void StartMove()
    {
        m_SliderFrom = m_SliderValue;
        m_SliderTo = GetProgress();
        m_MoveTimeGo = 0;
        m_IfMove = true;
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_MoveAudio != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MoveAudio, false);
        }
    }

    private void ShowProgress(float Value)
    {
        if (MoveSlider != null)
        {
            MoveSlider.sliderValue = Value;
        }
        // The marks share the bar evenly: with 5 marks, 0.3 lights the first one.
        int lit = (int)(Value * SpriteCollects.Length + 0.0001f);
        for (int i = 0; i < SpriteCollects.Length; i++)
        {
            SpriteCollects[i].SetActive(i < lit);
        }
    }

    private void ShowReward()
    {
        m_IfRewardShow = true;
        int reward = m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum;
        if (reward == 1)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarMiniGame);
        }
        else
        {
            // MoveBarWinStep shows coins for odd values and free spins for even ones.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarWinStep, reward.ToString());
        }
    }

    private void initSoundEff()
    {
        string misName = m_myMission.name;
        m_MoveAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "CollectMove");
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
