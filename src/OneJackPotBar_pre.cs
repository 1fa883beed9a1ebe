/*
 * Drives a slot mission's collect bar, which has two parts: three bonus labels that count up
 * toward targets scaled by the bet, and a progress slider fed by flying points. Start and the
 * slotsResultOk/slotsInfoChange events recompute the targets, and Update moves the shown values
 * toward them. A OneJackPot event with Parameter1 "0" spawns icons or point objects at reel
 * positions. A later EndWalletPoint call starts two 0.1-second timers in Update; these play the
 * finish sound, recompute the slider ratio in ChangeWalletValue and, when the one-jackpot bonus
 * flag is set, raise DiamondPointEnd.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneJackPotBar_pre : ViewBase, EventHandler
{
    public GameObject MainObj;
    public GameObject Icon_16Pre;
    public GameObject OneJackPotPointPre;

    /// <summary>
    /// Maps an icon index, which F_GetPosByIconIndex turns into a position, to the number handed to
    /// that spawned point's F_Init. It is filled from V_OneJackPotPos when a OneJackPot "0" event
    /// arrives.
    /// </summary>
    private Dictionary<int, int> m_CreatPosList = new Dictionary<int,int>();
    
    private List<Icon_16Anim_pre> Icon_16Scr = new List<Icon_16Anim_pre>();
    private List<OneJackPotPoint_pre> OneJackPotPoitnScr = new List<OneJackPotPoint_pre>();
    public UISprite BGUp;
    public UISprite BGDown;
    public GameObject BGDownFather;
    public UISprite BGOld;
    public UISlider DiamondSlide;
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel MegaValue;
    public UILabel MegaMinBetLab;
    public GameObject MegaMinBet;

    private MissionDB.MissionInfo m_myMission;

    //需要移动的jackpot数据
    private long m_JackPotDataMini;
    private long m_JackPotDataMajor;
    private long m_JackPotDataMega;

    private bool m_IsPlayedDiamondStartEff;
    private bool m_IsPlayedDiamondFinishEff;
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondFinishAudio;
    private AudioSource m_DiamondFinishSource;
    private AudioClip m_DiamondStartAudio;
    private AudioSource m_DiamondStartSource;

    private bool m_IfPointFinish = false;
    private float m_DiamondFinishTimeGo = 0;
    /// <summary>
    /// Delay after EndWalletPoint before the finish sound plays. The collect step then waits
    /// another m_DelayCollectTime, so the whole sequence takes about 0.2 s.
    /// </summary>
    private float m_DiamondFinishTime = 0.1f;
    private bool m_IfDelayCollect = false;
    private float m_DelayCollectTimeGo = 0;
    private float m_DelayCollectTime = 0.1f;

    #region jackpot
    private double m_JackPotValue1;
    private double m_JackPotValueSpeed1;
    private bool m_IfStartJackPot1 = false;
    private float m_StartJackPotTime1 = 40f;
    private float m_StartJackPotGo1 = 0f;

    private double m_JackPotValue2;
    private double m_JackPotValueSpeed2;
    private bool m_IfStartJackPot2 = false;
    private float m_StartJackPotTime2 = 40f;
    private float m_StartJackPotGo2 = 0f;

    private double m_JackPotValue3;
    private double m_JackPotValueSpeed3;
    private bool m_IfStartJackPot3 = false;
    private float m_StartJackPotTime3 = 40f;
    private float m_StartJackPotGo3 = 0f;

    /// <summary>
    /// Current slider fraction and its target, both derived from OneJackPotGo / OneJackPotAll. The
    /// slider eases from the current value to the target over m_StartJackPotTime4 seconds.
    /// </summary>
    private float m_JackPotValue4;
    private float m_JackPotValue4All;
    private float m_JackPotValueSpeed4;
    private bool m_IfStartJackPot4 = false;
    private float m_StartJackPotTime4 = 0.5f;
    private float m_StartJackPotGo4 = 0f;

    #endregion

    #region New


    /// <summary>
    /// Values currently shown on the Mini, Major and Mega labels. Each one chases MinorBonus,
    /// MajorBonus or GrandBonus at the per-second rate below.
    /// </summary>
    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;

    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;

    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;

    /// <summary>
    /// Seconds a count-up takes. Each rate is the remaining gap divided by this value.
    /// </summary>
    private float speed = 3;

    #endregion

	void Start ()
    {
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.JackPotEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.OneJackPot, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        // Bonus type "1" uses a different layout, so the three labels, the min-bet marker, the bar
        // head and the progress strip move to fixed positions.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            MiniValue.transform.localPosition = new Vector3(390, 336, -12);
            MajorValue.transform.localPosition = new Vector3(-350, 336, -12);
            MegaValue.transform.localPosition = new Vector3(18, 336, -12);

            MegaMinBet.transform.localPosition = new Vector3(44, -14, 0);

            BGOld.transform.localPosition = new Vector3(0, -235, 0);
            BGDown.transform.localPosition = new Vector3(-2.5f, -240, 1);
            BGDown.transform.localScale = new Vector3(755, 15, 1);
        }

        // Each target is a fixed amount plus a per-bet base multiplied by the current play cost,
        // so changing the bet changes all three targets.
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        // Example: a target of 3000 with 0 shown gives a rate of 1000 per second, which reaches
        // 3000 in about three seconds.
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

        // A zero or negative gap (target unchanged or lowered) snaps the label straight to the
        // target instead of counting down.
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
	void Update ()
    {
        #region New
        // Snaps once the remaining gap falls below a thousandth of the per-second rate. With a
        // rate of 1000 that means a gap under 1, and any overshoot from a long frame (a negative
        // gap) also snaps.
        if (MinorBonus - MinorBonusGo < (MinorSpeed / 1000))
        {
            MinorBonusGo = MinorBonus;
        }
        else
        {
            MinorBonusGo += MinorSpeed * Time.deltaTime;
        }
        if (MajorBonus - MajorBonusGo < (MajorSpeed / 1000))
        {
            MajorBonusGo = MajorBonus;
        }
        else
        {
            MajorBonusGo += MajorSpeed * Time.deltaTime;
        }
        if (GrandBonus - GrandBonusGo < (GrandSpeed / 1000))
        {
            GrandBonusGo = GrandBonus;
        }
        else
        {
            GrandBonusGo += GrandSpeed * Time.deltaTime;
        }

        // n0 prints the value with group separators and no decimals, so 1234.6 shows as 1,235 in
        // an en-US culture.
        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        MegaValue.text = GrandBonusGo.ToString("n0");
        #endregion

        #region Diamond
        // Slider ease: the value advances by rate × frame time until m_StartJackPotTime4 elapses,
        // then takes the exact target and stops. jackPotCollectFlag is cleared on every frame
        // while this runs.
        if (m_IfStartJackPot4)
        {
            m_StartJackPotGo4 += Time.deltaTime;
            m_JackPotValue4 += Time.deltaTime * m_JackPotValueSpeed4;

            if (m_StartJackPotGo4 >= m_StartJackPotTime4)
            {
                m_JackPotValue4 = m_JackPotValue4All;
                m_IfStartJackPot4 = false;
                m_StartJackPotGo4 = 0;
            }
            DiamondSlide.sliderValue = m_JackPotValue4;

            m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
        }
        // Second stage of the collect sequence. After m_DelayCollectTime, ChangeWalletValue
        // updates the slider; with the one-jackpot bonus, this stage also marks the all-jackpot
        // sequence as playing and raises DiamondPointEnd.
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;

            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0;
                ChangeWalletValue();

                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = true;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
                }
            }
        }
        // First stage, armed by EndWalletPoint. The played flag is reset before
        // PlayDiamondFinishEff so the finish sound plays once per collection, and then the delayed
        // collect stage is armed.
        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;

            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0;
                m_IfPointFinish = false;
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
        #endregion
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.OneJackPot)
        {
            // Parameter1 "0" spawns the collect visuals. With V_OneJackPotAnim set, icon
            // animations come first and points are spawned only when EndIcon16_Anim is called;
            // otherwise points are spawned at once.
            if (Parameter1 == "0")
            {
                m_CreatPosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos;
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotAnim)
                {
                    InitIcon_16Point();
                }
                else
                {
                    InitOneJackPotPoint();
                }
            }
            else if (Parameter1 == "1")
            {
                
            }
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            // Repeats Start's target and rate calculation after every spin result or info change,
            // so a higher bet animates the labels upward and a lower one snaps them down.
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
    #region JackPot
    //隐藏jackPot相关信息
    public void ActiveTitle(bool IfActive)
    {
        MainObj.SetActive(IfActive);
    }

    private void ChangeWalletValue()
    {
        // Wraps the collected count once it passes the total: Go 120 with All 100 becomes 20, a
        // ratio of 0.2. Only one total is subtracted, and an exact match stays at ratio 1.
        if (m_myMission.OneJackPotGo > m_myMission.OneJackPotAll)
        {
            m_myMission.OneJackPotGo = m_myMission.OneJackPotGo - m_myMission.OneJackPotAll;
        }

        m_JackPotValue4All = (float)m_myMission.OneJackPotGo / (float)m_myMission.OneJackPotAll;

        // If the new ratio is lower, as after a wrap, the slider jumps down at once. Otherwise it
        // eases up; from 0.2 to 0.5, for example, it moves at 0.6 per second over 0.5 s.
        if (m_JackPotValue4 > m_JackPotValue4All)
        {
            m_JackPotValue4 = m_JackPotValue4All;
        }
        else
        {
            m_IfStartJackPot4 = true;
            m_StartJackPotGo4 = 0f;
            m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
        }
        DiamondSlide.sliderValue = m_JackPotValue4;
        m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
    }

    /// <summary>
    /// Arms the finish timer in Update. The sound and slider update follow about 0.1 s and 0.2 s
    /// later, along with DiamondPointEnd when the bonus flag is set.
    /// </summary>
    public void EndWalletPoint()
    {
        m_IfPointFinish = true;
    }
    #endregion

    #region Icon_16Anim
    private void InitIcon_16Point()
    {
        // Each key of m_CreatPosList becomes one icon animation at that icon's position.
        Icon_16Scr.Clear();
        foreach (int key in m_CreatPosList.Keys)
        {
            Vector3 IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(key);
          
            CreateIcon_16Point(IconPos);
        }
    }

    private void CreateIcon_16Point(Vector3 Pos)
    {
        GameObject WalletPoint = (GameObject)Instantiate(Icon_16Pre);

        WalletPoint.name = "new_Icon_16";
        // Setting parent keeps the world position. The icon is therefore placed in the parent's
        // space first, then moved under this bar at the same world spot.
        WalletPoint.transform.parent = transform.parent;
        WalletPoint.transform.localPosition = new Vector3(Pos.x, Pos.y, -5);
        WalletPoint.transform.localScale = new Vector3(1, 1, 1);
        WalletPoint.transform.parent = transform;
        Icon_16Anim_pre temp = WalletPoint.GetComponent<Icon_16Anim_pre>();

        if (temp != null)
        {
            // Hands this bar's GameObject to the icon. An icon without an Icon_16Anim_pre
            // component stays in the scene but is not tracked.
            temp.F_Init2(gameObject);
            Icon_16Scr.Add(temp);
        }
    }
    public void EndIcon16_Anim()
    {
        InitOneJackPotPoint();
    }
    #endregion
    #region OneJackPotPoint
    private void InitOneJackPotPoint()
    {
        // Without the one-jackpot bonus, DiamondPointEnd is raised immediately. With it, the event
        // waits for the delayed collect stage in Update.
        if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
        }
        // Resetting the flag lets the start sound play once for this batch of points.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        OneJackPotPoitnScr.Clear();
        foreach (int key in m_CreatPosList.Keys)
        {
            Vector3 IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(key);
           
            CreateOneJackPotPoint(IconPos, m_CreatPosList[key]);
        }
    }

    //生成OneJackPoteffect
    private void CreateOneJackPotPoint(Vector3 Pos,int Num)
    {
        GameObject DiamondPoint = (GameObject)Instantiate(OneJackPotPointPre);
        
        DiamondPoint.name = "WalletPointPre";
        DiamondPoint.transform.parent = transform;
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
        {
           
            // Scales the reel position by 0.9 and subtracts this bar's local position to express
            // it relative to the bar. For example, Pos (100, 200) with the bar at (0, 300) gives
            // (90, -120, -1).
            DiamondPoint.transform.localPosition = new Vector3(
                                                               Pos.x * 0.9f - transform.localPosition.x,
                                                               Pos.y * 0.9f - transform.localPosition.y,
                                                              -1);
        }
        else
        {
            
           DiamondPoint.transform.localPosition = new Vector3(
                                                      Pos.x * 0.9f - transform.localPosition.x,
                                                      Pos.y * 0.9f - transform.localPosition.y,
                                                      -1);
        }
        DiamondPoint.transform.localScale = new Vector3(1, 1, 1);
        OneJackPotPoint_pre temp = DiamondPoint.GetComponent<OneJackPotPoint_pre>();
        float startPosX = DiamondPoint.transform.localPosition.x;
        float startPosY = DiamondPoint.transform.localPosition.y;
        // Points fly from their spawn spot to 30 units right of the bar head, each carrying its
        // Num from m_CreatPosList.
        float endPosX = BGOld.transform.localPosition.x + 30;
        float endPosY = BGOld.transform.localPosition.y;
        if (temp != null)
        {
            temp.F_Init(startPosX, startPosY, endPosX, endPosY, Num);
            OneJackPotPoitnScr.Add(temp);
        }
    }
    #endregion
    //赋值jackpot为实际大小
    void OnEndMove()
    {
        // Writes each stored jackpot value through the format string with id 10235, using two
        // decimals only when the value has a fractional part. Update rewrites these same labels
        // every frame from the animated bonus values.
        double tempValue;

        tempValue = m_JackPotDataMini;

        if (tempValue - (int)tempValue > 0)
        {
            MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), tempValue.ToString("n2"));
        }
        else
        {
            MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), tempValue.ToString("n0"));
        }

        tempValue = m_JackPotDataMajor;

        if (tempValue - (int)tempValue > 0)
        {
            MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), tempValue.ToString("n2"));
        }
        else
        {
            MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), tempValue.ToString("n0"));
        }

        tempValue = m_JackPotDataMega;

        if (tempValue - (int)tempValue > 0)
        {
            MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), tempValue.ToString("n2"));
        }
        else
        {
            MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235), tempValue.ToString("n0"));
        }
    }
    //初始化JackPot
    public void InitOneJackPot()
    {
        safeUseDB();
        initSoundEff();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        string sprintName = "OneJackPotBar";
        // All three bar images come from the resource pack named after the current mission. Each
        // image is swapped into its sprite's atlas with "AllPngWH".
        string AtlasResPackPath = m_myMission.name;
       
        Texture2D BarTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(AtlasResPackPath, sprintName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp, sprintName, BarTexture, "AllPngWH", string.Empty);
        BGUp.MakePixelPerfect();
        sprintName = "OneJackPotPro";
        BarTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(AtlasResPackPath, sprintName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGDown, sprintName, BarTexture, "AllPngWH", string.Empty);
        // The progress strip gets the same 755 × 15 scale that Start uses for bonus type "1".
        BGDown.transform.localScale = new Vector3(755, 15, 1);
        sprintName = "OneJackPotHead";
        BarTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(AtlasResPackPath, sprintName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGOld, sprintName, BarTexture, "AllPngWH", string.Empty);
        BGOld.MakePixelPerfect();
        if (m_myMission != null)
        {
            m_JackPotDataMini = m_myMission.OneJackPotMinor;

            m_JackPotDataMajor = m_myMission.OneJackPotMajor;

            m_JackPotDataMega = m_myMission.OneJackPotMega;

            m_JackPotValue1 = m_JackPotDataMini;

            m_JackPotValue2 = m_JackPotDataMajor;

            m_JackPotValue3 = m_JackPotDataMega;

            OnEndMove();

            // Starting slider fraction, set directly with no easing. For example, Go 30 of All 120
            // gives 0.25.
            m_JackPotValue4 = (float)m_myMission.OneJackPotGo / (float)m_myMission.OneJackPotAll;
        
            DiamondSlide.sliderValue = m_JackPotValue4;
            m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
        }
    }

    #region SoundEff
    private void initSoundEff()
    {
        string AtlasResPackPath = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        // Each sound prefers the mission pack's clip and falls back to the inspector default when
        // the pack has none.
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(AtlasResPackPath, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(AtlasResPackPath, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(AtlasResPackPath, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(AtlasResPackPath, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }
    private void PlayDiamondFinishEff()
    {
        // An effect setting of 0 suppresses the sound. Otherwise the played flag allows a single
        // play until a caller resets it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect == 0)
        {

        }
        else
        {
            if (true == m_IsPlayedDiamondFinishEff)
            {

            }
            else
            {
                m_IsPlayedDiamondFinishEff = true;
                // The returned AudioSource is kept so StopDiamondFinishEff can halt it.
                m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
            }
        }
    }
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect == 0)
        {

        }
        else
        {
            if (true == m_IsPlayedDiamondStartEff)
            {

            }
            else
            {
                m_IsPlayedDiamondStartEff = true;
                m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
            }
        }
    }
    private void StopDiamondFinishEff()
    {
        // Stops the source only if it exists and is still playing.
        if (null != m_DiamondFinishSource)
        {
            if (m_DiamondFinishSource.isPlaying)
            {
                m_DiamondFinishSource.Stop();
            }
        }
    }
    private void StopDiamondStartEff()
    {
        if (null != m_DiamondStartSource)
        {
            if (m_DiamondStartSource.isPlaying)
            {
                m_DiamondStartSource.Stop();
            }
        }
    }
    #endregion
}
