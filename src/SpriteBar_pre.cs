/*
 * Shows a row of collection slots for the current mission and fills them as collected items
 * arrive. InitScr picks one of three slot sets by CollectTitle (9 or 12, with a separate 12 set
 * for WolfTotem), caps the saved count at that size and turns on that many slots. A CollectSprite
 * event plays the start sound and spawns one CollectSpriteIcon per position in
 * m_collectPosIndexStr, each given a target above the slots already lit. EndWalletPoint then
 * starts two chained 0.1 s timers in Update: the first plays the finish sound, the second lights
 * m_collectNum slots and sends DiamondPointEnd. An EndFreeSpin event with "1" resets the counts
 * and removes the bar.
 */
using UnityEngine;

public class SpriteBar_pre : ViewBase, EventHandler
{
    /// <summary>
    /// The slot set in use, pointed at one of the three public arrays by InitScr; slot i is lit
    /// once i + 1 items are collected.
    /// </summary>
    GameObject[] SpriteCollects;
    public GameObject[] SpriteCollects9;
    public GameObject[] SpriteCollects12_1;
    public GameObject[] SpriteCollects12_2;
    public GameObject CollectSpriteIcon;

    SlotsAndRewardMgr slotsAndRewardMgr;

    /// <summary>
    /// Set by EndWalletPoint; Update counts m_DiamondFinishTimeGo past m_DiamondFinishTime before
    /// playing the finish sound.
    /// </summary>
    bool m_IfPointFinish;
    float m_DiamondFinishTimeGo;
    float m_DiamondFinishTime = 0.1f;

    /// <summary>
    /// Second stage, armed when the first timer ends; after m_DelayCollectTime more seconds Update
    /// calls CreatCollect.
    /// </summary>
    bool m_IfDelayCollect = false;
    float m_DelayCollectTimeGo;
    float m_DelayCollectTime = 0.1f;

    /// <summary>
    /// Each flag stops its sound from starting again until it is cleared; the callers clear it just
    /// before playing.
    /// </summary>
    bool m_IsPlayedDiamondStartEff = false;
    bool m_IsPlayedDiamondFinishEff = false;
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    /// <summary>
    /// Clips are chosen by initSoundEff; the sources returned on play are kept so the Stop methods
    /// can halt them.
    /// </summary>
    AudioClip m_DiamondFinishAudio;
    AudioSource m_DiamondFinishSource;
    AudioClip m_DiamondStartAudio;
    AudioSource m_DiamondStartSource;

    MissionDB.MissionInfo m_myMission;

    GameObject m_Father;

    public UISprite SpriteBarBg;

    public void InitScr(GameObject father)
    {
        // Called first, before m_ControlMgr is read below.
        safeUseDB();

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        initSoundEff();

        // Both registrations are dropped by UnregisterObjEvent, on EndFreeSpin "1" or on destroy.
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectSprite, this);

        InitBG();

        m_Father = father;
        slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr>();

        // WolfTotem is tested before the general 12 case, otherwise it would get
        // SpriteCollects12_1. The saved count comes from the string field for that size, e.g. a
        // CollectSprite12 of "7" gives 7.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12 && m_myMission.name == "WolfTotem")
        {
            SpriteCollects = SpriteCollects12_2;
            m_myMission.CollectSprite = int.Parse(m_myMission.CollectSprite12);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12)
        {
            SpriteCollects = SpriteCollects12_1;
            m_myMission.CollectSprite = int.Parse(m_myMission.CollectSprite12);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9)
        {
            SpriteCollects = SpriteCollects9;
            m_myMission.CollectSprite = int.Parse(m_myMission.CollectSprite9);
        }

        // Caps the count at the slot count so the loop below stays in range: a saved 15 with
        // CollectTitle 12 becomes 12, lighting slots 0 to 11.
        if (m_myMission.CollectSprite >= m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle)
        {
            m_myMission.CollectSprite = m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle;
        }

        for (int i = 0; i < m_myMission.CollectSprite; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            // Parameter1 "1" ends the collection: counts reset to zero in both numeric and string
            // form, the tween plays backwards and the object is destroyed 1.1 s later, having
            // stopped receiving events at once.
            if (Parameter1 == "1")
            {
                slotsAndRewardMgr.m_isPanelShow = true;
                m_myMission.CollectSprite = 0;
                this.GetComponent<TweenPosition>().Play(false);
                Destroy(this.gameObject, 1.1f);
                m_myMission.CollectSprite12 = "0";
                m_myMission.CollectSprite9 = "0";
                slotsAndRewardMgr.minify = "max";
                UnregisterObjEvent(this);
            }
        }

        //接收WildPoint事件
        if (EventId == EM_GAMEEVENT.CollectSprite)
        {
            InitWildSpritePoint();
        }
    }

    /// <summary>
    /// Each string in m_collectPosIndexStr is parsed as an icon index and mapped to a reel position
    /// by F_GetPosByIconIndex, giving one flying icon per collected position.
    /// </summary>
    private void InitWildSpritePoint()
    {
        //开始Diamond特效
        m_IsPlayedDiamondStartEff = false;
        // The flag was cleared just above, so the start sound plays on every CollectSprite event.
        PlayDiamondStartEff();

        //创建Wild
        foreach (string indexStr in m_ControlMgr.m_DBMgr.m_slotsDB.m_collectPosIndexStr)
        {
            Debug.LogError("在这里创建收集物：" + indexStr);
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(indexStr));

            CreateOneJackPotPoint(pos);
        }
    }

    /// <summary>
    /// 创建一个wild图标
    /// </summary>
    /// <param name="Pos"></param>
    private void CreateOneJackPotPoint(Vector3 Pos)
    {
        GameObject mDiamondObj = GameObject.Instantiate(CollectSpriteIcon) as GameObject;
        mDiamondObj.name = "CollectSpriteIcon";
        mDiamondObj.transform.parent = this.transform;
        // Converts the reel position into this bar's local space: scaled by 0.9, offset by the
        // bar's world position, with z -1. E.g. Pos (100, 200) with the bar at (0.5, 0) gives
        // (89.5, 180, -1).
        mDiamondObj.transform.localPosition = new Vector3(Pos.x * 0.9f - this.transform.position.x, Pos.y * 0.9f - this.transform.position.y, -1.0f);
        mDiamondObj.transform.localScale = new Vector3(1f, 1f, 1f);
        CollectSpriteIcon_pre mPar = mDiamondObj.GetComponent<CollectSpriteIcon_pre>();
        float bx = mDiamondObj.transform.localPosition.x;
        float by = mDiamondObj.transform.localPosition.y;

        // The target depends on how far the row is filled, testing the highest marker slot first.
        // With CollectTitle 9 and four collected, slots 0 to 3 are lit, slot 5 is off and slot 2
        // is on, so the target is (-100, 310).
        float fx = -400;
        float fy = 310;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9)
        {
            fx = -400;
            fy = 310;
            if (SpriteCollects[5].activeSelf)
            {
                fx = 200;
                fy = 310;
            }
            else if (SpriteCollects[2].activeSelf)
            {
                fx = -100;
                fy = 310;
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12)
        {
            // Same scheme for 12 slots: -300 by default, then -100, 100 or 300 once slot 2, 5 or 8
            // is lit.
            fx = -300;
            fy = 310;
            if (SpriteCollects[8].activeSelf)
            {
                fx = 300;
                fy = 310;
            }
            else if (SpriteCollects[5].activeSelf)
            {
                fx = 100;
                fy = 310;
            }
            else if (SpriteCollects[2].activeSelf)
            {
                fx = -100;
                fy = 310;
            }
        }

        // F_Init gets the start (bx, by) and the target (fx, fy); a prefab without
        // CollectSpriteIcon_pre is left where it was spawned.
        if (mPar != null)
        {
            mPar.F_Init(bx, by, fx, fy);
        }
    }

    /// <summary>
    /// Lights slots 0 to m_collectNum - 1 from the DB count, then sends DiamondPointEnd.
    /// </summary>
    void CreatCollect()
    {
        Debug.LogError("已经收集了：" + m_ControlMgr.m_DBMgr.m_slotsDB.m_collectNum + "个");
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.m_collectNum; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    void Update()
    {
        // The delay stage is checked before the finish stage, so it begins counting on the frame
        // after it is armed; with both 0.1 s waits the slots light at least about 0.2 s after
        // EndWalletPoint.
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0.0f;
                CreatCollect();
            }
        }

        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0.0f;
                m_IfPointFinish = false;

                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();

                //播放创建收集物的音效 再创建真的收集物
                m_IfDelayCollect = true;
            }
        }
    }

    /// <summary>
    /// Loads a texture named after the current mission from the SpriteBar resource pack into
    /// SpriteBarBg, then MakePixelPerfect sizes the sprite to it.
    /// </summary>
    private void InitBG()
    {
        string ResPackName = "SpriteBar";
        string BgResPath = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        //创建背景图
        //小块背景
        Texture2D smallBarBgTex = (Texture2D)m_ControlMgr.m_ResHelper.F_GetTextureInResPack(BgResPath, ResPackName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpriteBarBg, ResPackName, smallBarBgTex, "AllPngWH", string.Empty);
        SpriteBarBg.MakePixelPerfect();
    }

    /// <summary>
    /// 钻石收集点结束
    /// </summary>
    public void EndWalletPoint()
    {
        // Only arms the timer; Update does the rest, so the slots change on later frames, not
        // during this call.
        m_IfPointFinish = true;
    }

    /// <summary>
    /// 初始化音效
    /// </summary>
    private void initSoundEff()
    {
        // Audio comes from the pack named after the mission; a missing CollectStart or
        // CollectFinish clip falls back to the matching inspector default.
        string ResPackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        //初始化开始音效
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }

        //初始化结束音效
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }



    }

    /// <summary>
    /// 播放结束特效
    /// </summary>
    private void PlayDiamondFinishEff()
    {
        // Plays nothing when the V_Effect setting is 0.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_IsPlayedDiamondFinishEff == false)
            {
                m_IsPlayedDiamondFinishEff = true;
                m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
            }
        }
    }

    /// <summary>
    /// 播放开始特效
    /// </summary>
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_IsPlayedDiamondStartEff == false)
            {
                m_IsPlayedDiamondStartEff = true;
                m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
            }
        }
    }

    /// <summary>
    /// 停止结束特效
    /// </summary>
    private void StopDiamondFinishEff()
    {
        // Only stops a source returned by an earlier play that is still sounding.
        if (m_DiamondFinishSource != null)
        {
            if (m_DiamondFinishSource.isPlaying)
            {
                m_DiamondFinishSource.Stop();

            }
        }

    }

    private void StopDiamondStartEff()
    {
        if (m_DiamondStartSource != null)
        {
            if (m_DiamondStartSource.isPlaying)
            {
                m_DiamondStartSource.Stop();
            }
        }
    }
    void OnDestroy()
    {
        // Runs on any destruction, including the delayed Destroy from EndFreeSpin.
        UnregisterObjEvent(this);
    }
}
