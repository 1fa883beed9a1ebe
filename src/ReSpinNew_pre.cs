/*
 * Drives the jackpot and respin panel: it slides the jackpot and respin bars in and out, shows the
 * respin counter, and counts the Minor, Major and Grand values up toward their targets. InitScr
 * must run first, since Start reads the mission and reward manager that it stores. Events choose
 * the bar to show (free spins hide both), refresh the jackpot targets, and update the counter
 * after SpinEnd. A respin reset ends, after timed Invokes, in DoRespinSpin, which notifies the
 * win-line manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReSpinNew_pre : ViewBase, EventHandler
{
    [HideInInspector]
    public Dictionary<int, GameObject> ReSpinNewIconLableDic = new Dictionary<int, GameObject>();
    public GameObject ReSpinBigAnim;
    public Transform MiniTf;
    public Transform MajorTf;
    public Transform GrandTf;
    public UISprite JackPotBg;
    public UISprite RespinBg;
    public GameObject freespinEff;
    public TweenPosition JackPotTP;
    public TweenPosition RespinTP;
    public UILabel ReSpinNewNumLabel;
    public GameObject ReSpinNewIconObj;
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;
    public GameObject[] JackPotEff;
    MissionDB.MissionInfo m_myMission;
    SlotsAndRewardMgr slotsAndRewardMgr;
    /// <summary>
    /// Latch for CheckOpenBar. It is true while no free-spin run is active, so the bar size
    /// switches once when free spins start and once when they end.
    /// </summary>
    private bool ifPlayAnim = true;
    /// <summary>
    /// Displayed jackpot values, which Update moves toward the targets below.
    /// </summary>
    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;
    /// <summary>
    /// Targets, each being the mission's fixed amount plus its per-bet base times V_PlayCost.
    /// </summary>
    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;
    //滚动时长
    private float speed = 3.0f;
    /// <summary>
    /// Counting rates per second, chosen so the gap to the target closes in speed seconds.
    /// </summary>
    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;
    //等待特效播放时长
    private float DoRespinSpinTime = 4f;
    AudioClip m_ResetAudio;
    AudioClip m_BonusAudio;
    AudioClip m_ReadyAudio;
    /// <summary>
    /// Source of the last sound started here, so a new reset sound or a bonus event can stop it.
    /// </summary>
    AudioSource m_Source;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpinStart, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewReset, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        
        // Needs the slotsAndRewardMgr and m_myMission fields that InitScr sets.
        CheckOpenBar();

        //jackpot光条特效
        JackPotEff[m_ControlMgr.m_DBMgr.m_slotsDB.JackPotEffNum].SetActive(true);

        // Each position array is read at indices 0 to 2 as x, y and z, so a non-null array must
        // hold at least three values. A null array keeps the editor position.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr != null)
        {
            MiniTf.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr[0], m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr[1], m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr[2]);
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr != null)
        {
            MajorTf.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr[0], m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr[1], m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr[2]);
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr != null)
        {
            GrandTf.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr[0], m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr[1], m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr[2]);
        }

        // Example: OnceMinor 1000, OnceMinorBase 5 and V_PlayCost 200 give a target of 2000. With
        // 0 shown, the rate is 2000 / 3, about 667 per second, reaching the target in about three
        // seconds.
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
        // A target at or below the shown value is not counted down; the display jumps straight to
        // it.
        if (MinorSpeed <= 0)
        {
            MinorSpeed = 0;
            MinorBonusGo = MinorBonus;
        }
        if (MajorSpeed <= 0)
        {
            MajorSpeed = 0;
            MajorBonusGo = MajorBonus;
        }
        if (GrandSpeed <= 0)
        {
            GrandSpeed = 0;
            GrandBonusGo = GrandBonus;
        }
    }

    public void InitScr(GameObject father)
    {
        // Start and CheckOpenBar read these two fields, so InitScr has to be called before Start
        // runs.
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        InitBG();
        // respin
        if (m_myMission.RespinSpinNumNow > 0)
        {
            // With respins pending, JackPotTP plays in reverse and RespinTP plays forward.
            JackPotTP.Play(false);
            RespinTP.Play(true);
        }
        else	// jackpot
        {
            StartToJackPot();
        }
        //freespin
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            // Free spins win over the choice above, because StartToFreeSpin reverses both tweens
            // afterwards.
            StartToFreeSpin();
        }
    }
    //设置各个背景图
    private void InitBG()
    {
        //jackpot底部
        string BaseNameOne = "JackPotBg";
        string POnLinename = m_myMission.name;
        Texture2D TextureOne = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(POnLinename, BaseNameOne);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(JackPotBg, BaseNameOne, TextureOne, "AllPngWH");

        //Respind底部
        string BaseNameTwo = "RespinBg";
        TextureOne = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(POnLinename, BaseNameTwo);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(RespinBg, BaseNameTwo, TextureOne, "AllPngWH");
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            // After a spin finishes, the bar size is checked again, and the jackpot bar returns
            // once no respins remain.
            CheckOpenBar();
            if (m_myMission.RespinSpinNumNow <= 0)
            {
                StartToJackPot();
            }
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
        }
        if (EventId == EM_GAMEEVENT.FreeSpinClickSpinStart)
        {

            StartToFreeSpin();
        }
        if (EventId == EM_GAMEEVENT.EndFreeSpinStart)
        {
        }
        if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            // The counter updates three seconds after the spin ends. Invoke uses the method name
            // as a string, so LateSetReSpinNewNum must keep its name.
            Invoke("LateSetReSpinNewNum", 3f);
        }
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // A new result hides the effect that SetReSpinNewNum turns on when the count is 3.
            PlayFreeSpinEff(false);
        }
        if (EventId == EM_GAMEEVENT.ReSpinNewBouns)
        {
            // A bonus cuts off any reset sound still playing.
            if (m_Source != null && m_Source.isPlaying == true)
            {
                m_Source.Stop();
            }
        }
        if (EventId == EM_GAMEEVENT.ReSpinNewReset)
        {
            StartToRespin();

        }

        // The bet or slot info may have changed, so targets and rates are recomputed from the
        // displayed values, the same way as in Start.
        if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

            MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
            MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
            GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
            if (MinorSpeed <= 0)
            {
                MinorSpeed = 0;
                MinorBonusGo = MinorBonus;
            }
            if (MajorSpeed <= 0)
            {
                MajorSpeed = 0;
                MajorBonusGo = MajorBonus;
            }
            if (GrandSpeed <= 0)
            {
                GrandSpeed = 0;
                GrandBonusGo = GrandBonus;
            }
        }
    }
    //是否显示bar
    private void CheckOpenBar()
    {

        // Acts only on a change of state. It sets "max" when free spins begin. When they end, it
        // sets "min" and returns to the jackpot bar if no respins remain. Repeated calls in the
        // same state do nothing.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && ifPlayAnim == true)
        {
            slotsAndRewardMgr.minify = "max";
            ifPlayAnim = false;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && ifPlayAnim == false)
        {
            if (m_myMission.RespinSpinNumNow <= 0)
            {
                StartToJackPot();
            }
            slotsAndRewardMgr.minify = "min";
            ifPlayAnim = true;
        }
    }

    void Update()
    {
        // Snaps to the target once the gap is smaller than a thousandth of the rate, for example
        // under 0.667 at 667 per second. With a zero rate the gap is already zero, so the value
        // stays put.
        if ((MinorBonus - MinorBonusGo) < (MinorSpeed / 1000))
        {
            MinorBonusGo = MinorBonus;
        }
        else
        {
            MinorBonusGo = MinorBonusGo + (MinorSpeed * Time.deltaTime);
        }
        if ((MajorBonus - MajorBonusGo) < (MajorSpeed / 1000))
        {
            MajorBonusGo = MajorBonus;
        }
        else
        {
            MajorBonusGo = MajorBonusGo + (MajorSpeed * Time.deltaTime);
        }
        if ((GrandBonus - GrandBonusGo) < (GrandSpeed / 1000))
        {
            GrandBonusGo = GrandBonus;
        }
        else
        {
            GrandBonusGo = GrandBonusGo + (GrandSpeed * Time.deltaTime);
        }
        // "n0" formats with group separators and no decimals, so 1234567.8 shows as 1,234,568 in
        // an English culture.
        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }

    private void LateSetReSpinNewNum()
    {
        SetReSpinNewNum(m_myMission.RespinSpinNumNow, m_myMission.RespinSpinNumAll);
    }

    public void SetReSpinNewNum(int now, int All)
    {
        // A count of 3 triggers the effect and reset sound. They play at once if the respin bar
        // already sits at y 325; otherwise they wait 2.5 seconds while the bar slides in.
        if (now == 3)
        {
            if (RespinTP.transform.localPosition.y == 325)
            {
                LatePlayFreeSpinEff();
            }
            else
            {
                Invoke("LatePlayFreeSpinEff", 2.5f);
            }
        }
        // Negative counts show as zero, so now -1 with All 3 displays 0/3.
        if (now < 0) { now = 0; }
        ReSpinNewNumLabel.text = now + "/" + All;
    }

    private void LatePlayFreeSpinEff()
    {
        PlayFreeSpinEff(true);
        PlayResetAudioSound();
    }

    public void PlayFreeSpinEff(bool playNow)
    {
        freespinEff.gameObject.SetActive(playNow);
    }

    public void StartToRespin()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            return;
        }

        // Equality with 325 is taken to mean the respin bar has finished sliding in.
        if (RespinTP.transform.localPosition.y == 325)
        {
            // The wait is 4 seconds when the count is 3, which covers the effect started by
            // SetReSpinNewNum, and 3 seconds otherwise.
            if (m_myMission.RespinSpinNumNow != 3)
            {
                DoRespinSpinTime = 3f;
            }
            else
                DoRespinSpinTime = 4f;

            Invoke("DoRespinSpin", DoRespinSpinTime);
        }
        else
        {
            // Coming from the jackpot bar, the big respin animation shows for 2 seconds while the
            // bars swap. The respin spin follows after 5 seconds.
            ReSpinBigAnim.SetActive(true);
            Invoke("ReSpinBigAnimClose", 2f);
            JackPotTP.Play(false);
            RespinTP.Play(true);
            Invoke("DoRespinSpin", 5f);
        }
    }

    private void ReSpinBigAnimClose()
    {
        ReSpinBigAnim.SetActive(false);
    }

    private void DoRespinSpin()
    {
        // Shows the count one lower, for the spin about to be used. For example, 3 of 3 shows 2/3.
        SetReSpinNewNum(m_myMission.RespinSpinNumNow - 1, m_myMission.RespinSpinNumAll);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewBGM, "false", null);
        // GameObject.Find needs an active object named LinePanel that carries a SlotsWinLineMgr.
        GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().RespinNewAnimOK();
    }

    public void StartToJackPot()
    {
        // During free spins both bars stay hidden instead of showing the jackpot bar.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            StartToFreeSpin();
        }
        else
        {
            JackPotTP.Play(true);
            RespinTP.Play(false);
        }
    }

    public void StartToFreeSpin()
    {
        JackPotTP.Play(false);
        RespinTP.Play(false);
    }

    void OnDestroy()
    {
        // Removes the registrations made in Start so that no events reach a destroyed panel.
        UnregisterObjEvent(this);
    }
    //播放重置声音
    public void PlayResetAudioSound()
    {
        string POnLinename = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Stops the previous sound first so reset sounds do not overlap. The stored clip is
        // replaced only when the pack provides one.
        if (m_Source != null && m_Source.isPlaying == true)
        {
            m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(POnLinename, "RespinReset") != null)
        {
            m_ResetAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(POnLinename, "RespinReset");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ResetAudio, false);
        }
    }
}
