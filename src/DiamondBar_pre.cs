using UnityEngine;

/// <summary>
/// Collect bar of the machine (diamond, tellers, genies or wallet style): collected icons over
/// the count that fills it, and what a full bar pays at the current bet. A spin that collects
/// moves the bar and then lets the win display go on.
/// </summary>
public class DiamondBar_pre : ViewBase, EventHandler
{
    public UISprite BarBg;
    public UISlider DiamondSlide;
    public UILabel NumLab;
    public UILabel BonusLab;
    public GameObject CollectEff;
    public AudioClip CollectAudioDef;

    /// <summary>
    /// Seconds the slider takes to reach the new fill.
    /// </summary>
    public float MoveTime = 0.5f;

    private MissionDB.MissionInfo m_myMission;
    private AudioClip m_CollectAudio;
    private float m_SlideValue;
    private float m_SlideTarget;
    private float m_SlideSpeed;
    private bool m_IfMove = false;

    public void InitDiamond()
    {
        InitBar("DiamondBar");
    }

    public void InitTellers()
    {
        InitBar("TellersBar");
    }

    public void InitGenies()
    {
        InitBar("GeniesBar");
    }

    public void InitWallet()
    {
        InitBar("WalletBar");
    }

    /// <summary>
    /// The style name is also the bar's picture in the machine's pack.
    /// </summary>
    private void InitBar(string barName)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.DiamondPoint, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);

        Texture2D barTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_myMission.name, barName);
        if (barTex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BarBg, barName, barTex, "AllPngWH", string.Empty);
            BarBg.MakePixelPerfect();
        }
        m_CollectAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CollectFinish");
        if (m_CollectAudio == null)
        {
            m_CollectAudio = CollectAudioDef;
        }

        m_SlideValue = GetFill();
        DiamondSlide.sliderValue = m_SlideValue;
        ShowInfo();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.DiamondPoint)
        {
            StartCollect();
        }
        else if (EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            ShowInfo();
        }
    }

    void Update()
    {
        if (m_IfMove)
        {
            m_SlideValue += m_SlideSpeed * Time.deltaTime;
            if ((m_SlideSpeed >= 0 && m_SlideValue >= m_SlideTarget) || (m_SlideSpeed < 0 && m_SlideValue <= m_SlideTarget))
            {
                m_SlideValue = m_SlideTarget;
                m_IfMove = false;
                CollectEnd();
            }
            DiamondSlide.sliderValue = m_SlideValue;
        }
    }

    private void StartCollect()
    {
        ShowInfo();
        if (CollectEff != null)
        {
            CollectEff.SetActive(false);
            CollectEff.SetActive(true);
        }
        if (m_CollectAudio != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CollectAudio, false);
        }
        m_SlideTarget = GetFill();
        m_SlideSpeed = (m_SlideTarget - m_SlideValue) / MoveTime;
        m_IfMove = true;
    }

    private float GetFill()
    {
        if (m_myMission.IconFullNum <= 0)
        {
            return 0f;
        }
        // A bar collected past full shows full.
        return Mathf.Clamp01((float)m_myMission.IconNowNum / m_myMission.IconFullNum);
    }

    private void ShowInfo()
    {
        NumLab.text = m_myMission.IconNowNum + "/" + m_myMission.IconFullNum;
        // IconBonus is a multiple of the bet, e.g. 50 at a bet of 200 pays 10,000.
        if (m_myMission.IconBonus > 0)
        {
            BonusLab.text = (m_myMission.IconBonus * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost).ToString("n0");
        }
        else
        {
            BonusLab.text = string.Empty;
        }
    }

    private void CollectEnd()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
