/*
 * Runs a slot mission's bonus view: three jackpot counters that count up on screen, a turntable
 * bonus round that ends in either a multiplier prefab or a jackpot alert, and a large icon
 * animation for runs of three to five. InitScr must run first: it caches the mission and owner,
 * registers for game events, loads sounds and sets the counter targets. HandleEventMsg then reacts
 * to events, and Update moves each shown value toward its target. A turntable round goes
 * PlayMultGame, then PlayMultEnd or PlayJackPotEnd, then AllPlayEnd, which sends DiamondPointEnd,
 * as AnimPlayEnd does after a big animation. The mission's CuddlyPlayOldLv string holds the
 * turntable index that these methods share.
 */
using UnityEngine;
using System.Timers;
public class CuddlyPlay_pre : ViewBase, EventHandler
{
    private SlotsAndRewardMgr slotsAndRewardMgr;
    private MissionDB.MissionInfo m_myMission;

    public GameObject[] NowBonus;
    public GameObject MultObj;
    public GameObject[] MutilPre;
    public UISprite JackPotBg;
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    public Transform AnimFather;

    public GameObject[] Anim8;
    public GameObject[] Anim9;
    public GameObject[] Anim10;
    public GameObject[] Anim11;
    public GameObject[] Anim13;

   


    public GameObject[] TurntableAnimatorArr;
    GameObject TurntableGameObject;
    Animator TurntableAnimator;
    public Transform[] TurntableFather;
    public GameObject[] TurntableAnimatorIdel;

    string AnimIcon = "0";
    /// <summary>
    /// Seconds a counter takes to close its gap: per-second speed is gap / speed, so a 9000 gap
    /// climbs at 3000 per second.
    /// </summary>
    float speed = 3;
    /// <summary>
    /// Values shown on screen; they start at 0 and trail the Bonus targets below.
    /// </summary>
    float MinorBonusGo;
    float MajorBonusGo;
    float GrandBonusGo;

    int AnimNum;
    int AnimRow;
    int TurntableNum;

    long MinorBonus;
    long MajorBonus;
    long GrandBonus;
    float MinorSpeed;
    float MajorSpeed;
    float GrandSpeed;

    AudioClip m_AudioMultZhuandong;    //转盘、特效旋转声音
    AudioClip m_AudioCreatMult;        //倍数生成声音
    AudioClip m_AudioCreatBigAnim;     //大动画生成声音
    AudioSource m_Source = null;       //转盘、特效旋转声音实例

    /// <summary>
    /// Each clip is looked up in the mission's resource pack and stays null when the pack lacks it.
    /// </summary>
    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultZhuandong") != null)
            m_AudioMultZhuandong = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultZhuandong");
        else
            m_AudioMultZhuandong = null;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatMult") != null)
            m_AudioCreatMult = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatMult");
        else
            m_AudioCreatMult = null;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatBigAnim") != null)
            m_AudioCreatBigAnim = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatBigAnim");
        else
            m_AudioCreatBigAnim = null;
    }

   
    public void InitScr(GameObject father)
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.HasCuddlyPlay, this);
        RegisterEventHandle(EM_GAMEEVENT.HasBigAnim345, this);

        initSoundEff();

        // Target is the fixed part plus base times current play cost, e.g. OnceMinor 1000,
        // OnceMinorBase 20, cost 50 gives 2000.
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
        // When a target is not above the shown value, the counter snaps to it instead of counting
        // down.
        if(MinorSpeed <= 0)
        {
            MinorSpeed = 0;
            MinorBonusGo = MinorBonus;
        }
        if(MajorSpeed <= 0)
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

    /// <summary>
    /// The two string parameters are not read; each event is checked by its own if, so handlers run
    /// independently.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if(EventId==EM_GAMEEVENT.slotsResultOk || EventId==EM_GAMEEVENT.slotsInfoChange)
        {
            // Same target and speed calculation as InitScr, rerun after a spin result or info
            // change so counters follow a new play cost.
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
        if(EventId==EM_GAMEEVENT.HasBigAnim345)
        {
            // BigAnim345AllDate holds the icon id at [0], run length at [1], and at [2] a comma
            // list whose first entry is the row.
            AnimIcon = m_myMission.BigAnim345AllDate[0];
            AnimNum = int.Parse(m_myMission.BigAnim345AllDate[1]);
            AnimRow = int.Parse(m_myMission.BigAnim345AllDate[2].Split(',')[0]);
            CreatBigAnim();
        }
        if (EventId==EM_GAMEEVENT.HasCuddlyPlay)
        {
            PlayMultGame();
            // More than one entry in m_winLineBonus selects the multi-gold reward style.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_winLineBonus.Count > 1)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.multiGoldReward;
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.goldReward;
            }

        }
        if(EventId==EM_GAMEEVENT.CanSpin)
        {
            // The multiplier object shows only during free spins; outside them the turntable level
            // resets to "0".
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0)
            {
                MultObj.SetActive(true);
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv = "0";
                MultObj.SetActive(false);
            }
        }
        if (EventId==EM_GAMEEVENT.StartSpin)
        {
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)//新加免费游戏时显示当前那个转盘
            {
                SetNowBonus();
            }
            
        }
    }
    /// <summary>
    /// Shows only the NowBonus entry at the parsed CuddlyPlayOldLv index and hides the rest; the
    /// index must fall within NowBonus.
    /// </summary>
    void SetNowBonus()
    {
        for(int i = 0; i < NowBonus.Length; i++)
        {
            if(i!=int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv))
            {
                NowBonus[i].SetActive(false);
            }
        }
        NowBonus[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv)].SetActive(true);
    }
    void PlayMultGame()
    {
        // This index also selects from TurntableAnimatorArr, TurntableFather and
        // TurntableAnimatorIdel, so those arrays line up by position.
        TurntableNum = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv);
        TurntableGameObject = Instantiate(TurntableAnimatorArr[TurntableNum]);
        TurntableGameObject.transform.SetParent(TurntableFather[TurntableNum]);
        TurntableGameObject.transform.localPosition = Vector3.zero;
        TurntableGameObject.transform.localScale = Vector3.one;
        // The instantiated turntable needs a child named "donghua" carrying the Animator.
        TurntableAnimator = TurntableGameObject.transform.Find("donghua").GetComponent<Animator>();
        // A [5] value other than "-1" picks the jackpot branch, which plays "mult2" and goes to
        // PlayJackPotEnd after 2 seconds.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[5] != "-1")
        {
            TurntableAnimator.SetBool("mult2", true);
            Invoke("PlayJackPotEnd", 2.0f);
        }
        else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[3].Split('|')[TurntableNum].Split(',')[0]== m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[4])
        {
            TurntableAnimator.SetBool("mult1", true);
            Invoke("PlayMultEnd", 2.0f);
        }
        else
        {
            TurntableAnimator.SetBool("mult2", true);
            Invoke("PlayMultEnd", 2.0f);
        }
        // Starts the looping spin sound; the idle turntable stays hidden until AllPlayEnd.
        PlayDiamondStartEff();
        TurntableAnimatorIdel[TurntableNum].SetActive(false); 
    }
    void PlayMultEnd()
    {
        // Maps the multiplier text 2, 3, 5, 8, 20 to MutilPre indexes 0 to 4; any other text keeps
        // index 0.
        int mult = 0;
        switch(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[4])
        {
            case "2":
                mult = 0;
                break;
            case "3":
                mult = 1;
                break;
            case "5":
                mult = 2;
                break;
            case "8":
                mult = 3;
                break;
            case "20":
                mult = 4;
                break;
        }
        GameObject MutilObj = Instantiate(MutilPre[mult]);
        MutilObj.transform.SetParent(transform);
        // z of -50 places the multiplier prefab at that depth relative to this view.
        MutilObj.transform.localPosition = new Vector3(0, 0, -50);
        MutilObj.transform.localScale = new Vector3(1, 1, 1);
        StopDiamondStartEff();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioCreatMult, false);
        Invoke("AllPlayEnd", 2.0f);
    }
    void PlayJackPotEnd()
    {
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[5])
        {
            case "0":
                // The reward uses the same formula as the shown jackpot target; "0", "1" and "2"
                // stand for Minor, Major and Grand.
                m_myMission.OnceRewardNum = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                // Passes this gameObject and the method name AllPlayEnd to the alert; for any
                // other [5] value no alert is shown and only the spin sound stops.
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ComJackPotBonus, "Minor", gameObject, "AllPlayEnd", false);
                break;
            case "1":
                m_myMission.OnceRewardNum = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ComJackPotBonus, "Major", gameObject, "AllPlayEnd", false);
                break;
            case "2":
                m_myMission.OnceRewardNum = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ComJackPotBonus, "Grand", gameObject, "AllPlayEnd", false);
                break;
        }
        StopDiamondStartEff();
    }
    void AllPlayEnd()
    {
        // Removes the turntable instance and brings back the idle one hidden in PlayMultGame.
        Destroy(TurntableGameObject);
        TurntableAnimator = null;
        TurntableAnimatorIdel[TurntableNum].SetActive(true);
        // Entry [2] becomes the stored level, so the next round and SetNowBonus use that
        // turntable.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[2];
        // Round data is cleared once used, and DiamondPointEnd is sent after it.
        m_myMission.CuddlyPlayAllDate = null;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd,null,null);
        
    }
    void CreatBigAnim()
    {
        GameObject AnimObj = null;
        // AnimRow selects the icon index from V_AddIconEachRow; only the x of that icon's position
        // is used.
        int AnimAnim = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[AnimRow];
        Vector3 AnimPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(AnimAnim);
        switch (AnimIcon)
        {
            case "8":
                // AnimNum - 3 turns run lengths 3, 4, 5 into prefab indexes 0, 1, 2.
                AnimObj = Instantiate(Anim8[AnimNum - 3]);
                break;
            case "9":
                AnimObj = Instantiate(Anim9[AnimNum - 3]);
                break;
            case "10":
                AnimObj = Instantiate(Anim10[AnimNum - 3]);
                break;
            case "11":
                AnimObj = Instantiate(Anim11[AnimNum - 3]);
                break;
            case "13":
                AnimObj = Instantiate(Anim13[AnimNum - 3]);
                break;
        }
        AnimObj.transform.SetParent(AnimFather);
        AnimObj.transform.localPosition = new Vector3(AnimPos.x,0,0);
        AnimObj.transform.localScale = Vector3.one;
        // The data is cleared once used; AnimPlayEnd fires 3 seconds later.
        m_myMission.BigAnim345AllDate = null;
        Invoke("AnimPlayEnd",3.0f);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioCreatBigAnim, false);
    }
    void AnimPlayEnd()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }
    void Update()
    {
        // A gap smaller than a thousandth of the per-second speed snaps to the target. A step that
        // overshoots leaves a negative gap, which snaps back on the next frame. With speed 0 the
        // step adds nothing.
        if (MinorBonus - MinorBonusGo < MinorSpeed / 1000)
            MinorBonusGo = MinorBonus;
        else
            MinorBonusGo += MinorSpeed * Time.deltaTime;

        if (MajorBonus - MajorBonusGo < MajorSpeed / 1000)
            MajorBonusGo = MajorBonus;
        else
            MajorBonusGo += MajorSpeed * Time.deltaTime;

        if (GrandBonus - GrandBonusGo < GrandSpeed / 1000)
            GrandBonusGo = GrandBonus;
        else
            GrandBonusGo += GrandSpeed * Time.deltaTime;

        // "n0" prints the value rounded with no decimals and with group separators of the current
        // culture.
        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }

    void PlayDiamondStartEff()
    {
        // A V_Effect of 0 turns off the looping sound; the source is kept so StopDiamondStartEff
        // can stop it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMultZhuandong, true);
        }
    }
    void StopDiamondStartEff()
    {
        // Stops only a source that is still playing and only when effects are on.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
    void OnDestroy()
    {
        // Drops the event registrations made in InitScr.
        UnregisterObjEvent(this);
    }
}
