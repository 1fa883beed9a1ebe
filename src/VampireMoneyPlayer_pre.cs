using UnityEngine;

/// <summary>
/// The Vampire Money top bar: the Minor, Major and Grand jackpots counting to their values at the
/// current bet, the winning line shown while the lines are shown one by one, and the jackpot win:
/// on VampireMoneyJackPot it opens the jackpot pop-up for the tier won, whose close pays the win
/// and lets SlotsWinLineMgr go on (CheckVampireMoneyPlayOK).
/// </summary>
public class VampireMoneyPlayer_pre : ViewBase, EventHandler
{
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;
    public GameObject[] JackPotEff;
    public GameObject LineObj;
    public UILabel LineLab;

    private MissionDB.MissionInfo m_myMission;

    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;

    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;

    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;

    private float speed = 3;

    private AudioClip m_JackPotAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.VampireMoneyJackPot, this);
        RegisterEventHandle(EM_GAMEEVENT.VampireMoneyShowLine, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        initSoundEff();
        SetJackPotValue();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            SetJackPotValue();
        }
        else if (EventId == EM_GAMEEVENT.VampireMoneyJackPot)
        {
            PlayJackPot();
        }
        else if (EventId == EM_GAMEEVENT.VampireMoneyShowLine)
        {
            // Parameter1 is the line id, Parameter2 "true" while all lines show together.
            ShowLine(Parameter1, Parameter2 != "true");
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            ShowLine(string.Empty, false);
        }
    }

    private void ShowLine(string LineId, bool IsShow)
    {
        if (LineObj != null)
        {
            LineObj.SetActive(IsShow);
        }
        if (LineLab != null)
        {
            LineLab.text = IsShow ? LineId : string.Empty;
        }
    }

    void Update()
    {
        MinorBonusGo = MoveTo(MinorBonusGo, MinorBonus, MinorSpeed);
        MajorBonusGo = MoveTo(MajorBonusGo, MajorBonus, MajorSpeed);
        GrandBonusGo = MoveTo(GrandBonusGo, GrandBonus, GrandSpeed);

        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }

    /// <summary>
    /// Each jackpot is a fixed part plus a part per bet; the shown value counts up to it in
    /// speed seconds and jumps straight down when it falls.
    /// </summary>
    private void SetJackPotValue()
    {
        long playCost = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * playCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * playCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * playCost;

        MinorSpeed = GetSpeed(ref MinorBonusGo, MinorBonus);
        MajorSpeed = GetSpeed(ref MajorBonusGo, MajorBonus);
        GrandSpeed = GetSpeed(ref GrandBonusGo, GrandBonus);
    }

    private float GetSpeed(ref float ShowValue, long Target)
    {
        float jackSpeed = (Target - ShowValue) / speed;
        if (jackSpeed <= 0)
        {
            ShowValue = Target;
            return 0;
        }
        return jackSpeed;
    }

    private float MoveTo(float ShowValue, long Target, float jackSpeed)
    {
        if (Target - ShowValue < jackSpeed / 1000)
        {
            return Target;
        }
        return ShowValue + jackSpeed * Time.deltaTime;
    }

    /// <summary>
    /// The tier won is the one whose value is nearest the amount won (OnceRewardNum).
    /// </summary>
    private void PlayJackPot()
    {
        long win = m_myMission.OnceRewardNum;
        string[] tierNames = { "Minor", "Major", "Grand" };
        long[] tierValues = { MinorBonus, MajorBonus, GrandBonus };
        int tier = 0;
        for (int i = 1; i < tierValues.Length; i++)
        {
            if (System.Math.Abs(tierValues[i] - win) < System.Math.Abs(tierValues[tier] - win))
            {
                tier = i;
            }
        }
        if (JackPotEff != null && tier < JackPotEff.Length && JackPotEff[tier] != null)
        {
            JackPotEff[tier].SetActive(false);
            JackPotEff[tier].SetActive(true);
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_JackPotAudio != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JackPotAudio, false);
        }
        m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 1.0f, tierNames[tier]);
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_JackPotAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "JackPotStart");
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
