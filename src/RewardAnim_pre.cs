/*
 * Drives a slot symbol's looping wild animation and its one-off entry effects. Start reads the
 * slots database to pick an animation texture name and an atlas size, builds the sprite animation
 * and plays a start sound. Update advances the animation only while m_PlayAnim is set.
 * PlayAnimLastFrame counts callbacks and restarts the loop after m_AnimMaxCount of them.
 * F_InitBoom or F_InitFristEff must run before Start, because Start reads m_ifBoom,
 * OnlyFristEffNum and iconIndex. Game events resume the loop for winning positions and show or
 * hide the wild tip.
 */
using UnityEngine;

public class RewardAnim_pre : ViewBase, EventHandler
{

    /// <summary>
    /// Frame player for WildSpr; Update advances it and it calls PlayAnimLastFrame back by name.
    /// </summary>
    AnimHandle m_SpeedUpAnim = new AnimHandle();

    public UISprite WildSpr;
    public UIAtlas WildAtlas;
    public UIAtlas WildAtlas256;
    public UIAtlas WildAtlas256_5;
    /// <summary>
    /// Number of PlayAnimLastFrame callbacks before the loop is restarted; Start sets it to 16 or
    /// 24 from the atlas choice.
    /// </summary>
    private int m_AnimMaxCount = 16;

    private bool m_ifBoom = false;
    public GameObject wild_Tips;
    public GameObject Boom;
    public GameObject WolfKuang;
    public GameObject[] OnlyFristEff;
    /// <summary>
    /// Entry effect code from "1" to "4"; the value minus one indexes OnlyFristEff, so "4" needs at
    /// least four entries.
    /// </summary>
    string OnlyFristEffNum;
    public GameObject changeWild;
    SlotsAndRewardMgr slotsAndRewardMgr;

    /// <summary>
    /// Gate for Update: while false the animation is frozen on its current frame.
    /// </summary>
    private bool m_PlayAnim;

    private int m_AnimCount;

    /// <summary>
    /// Board position of this symbol, matched against AllWinPos as a string.
    /// </summary>
    private int iconIndex;

    private AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondStartAudio;

    private AudioSource m_DiamondStartSource;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        initSoundEff();
        PlayDiamondStartEff();

        // In the "bg" lock-wild mode with no WolfWild entries, only the tip events are wired and
        // Start returns early. The animation, Boom and entry effects are then never set up.
        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundType == "bg" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WolfWild.Count < 1)
        {
            RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
            return;
        }
        else
        {
            UIAtlas a = null;
            RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);
            if (a == null)
            {
                string IconAnim = "WildAnim";
                // Later checks overwrite IconAnim, so the last matching rule wins; a non-empty
                // V_NewWildAnim overrides all of them.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "14")
                {
                    IconAnim = "icon_9_Anim";
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectIconJackPot"))
                {
                    // The symbol index is the text after the first underscore of the object name,
                    // e.g. "Icon_3" gives 3; a name without an underscore throws here.
                    int jpcollect = int.Parse(this.gameObject.name.Split('_')[1]);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(jpcollect) == 8)
                    {
                        IconAnim = "icon_8_Anim";
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(jpcollect) == 9)
                    {
                        IconAnim = "icon_9_Anim";
                    }
                }
                // && binds tighter than ||, so WildMardiGras qualifies alone, while CollectTitle 9
                // also needs SpriteBarObj in the scene.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9 && GameObject.Find("SpriteBarObj") || 
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WildMardiGras")
                {
                    int jpcollect = int.Parse(this.gameObject.name.Split('_')[1]);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(jpcollect) == 8)
                    {
                        IconAnim = "icon_8_AnimEff";
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(jpcollect) == 9)
                    {
                        IconAnim = "icon_9_AnimEff";
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(jpcollect) == 7)
                    {
                        IconAnim = "icon_7_AnimEff";
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(jpcollect) == 10)
                    {
                        IconAnim = "icon_10_AnimEff";
                    }
                }
                if(m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12 && GameObject.Find("SpriteBarObj"))
                {
                    IconAnim = "icon_"+m_ControlMgr.m_DBMgr.m_slotsDB.ChIconNum+"_Anim";
                }
                if (OnlyFristEffNum == "1")
                {
                    IconAnim = "icon_no_Anim";
                }
                else if (OnlyFristEffNum == "2")
                {
                    // Sprite stays hidden until SetWildSprOn runs two seconds later.
                    WildSpr.gameObject.SetActive(false);
                }
                else if(OnlyFristEffNum == "3")
                {
                    IconAnim = "icon_no_Anim";
                }

                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NewWildAnim != string.Empty)
                {
                    IconAnim = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewWildAnim;
                }
                
                string misN = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                // The texture is looked up in the current mission's resource pack under the chosen
                // animation name.
                Texture2D textureCb = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(misN, IconAnim);
                
                // Wonderland missions pick the atlas from WonderlandSpc and leave m_AnimMaxCount
                // at its current value.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
                    {
                        a = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(textureCb, IconAnim, WildAtlas, IconAnim);
                        WildSpr.transform.localScale = new Vector3(184, 184, 1);
                    }
                    else
                    {
                        a = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(textureCb, IconAnim, WildAtlas256, IconAnim);
                        WildSpr.transform.localScale = new Vector3(256, 256, 1);
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    a = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(textureCb, IconAnim, WildAtlas, IconAnim);
                    WildSpr.transform.localScale = new Vector3(184, 184, 1);

                    m_AnimMaxCount = 16;
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    a = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(textureCb, IconAnim, WildAtlas256, IconAnim);
                    WildSpr.transform.localScale = new Vector3(256, 256, 1);
                    m_AnimMaxCount = 16;
                }
                else
                {
                    // Any V_New256 value other than empty or "0" selects the 256x170 atlas with 24
                    // callbacks per loop instead of 16.
                    a = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(textureCb, IconAnim, WildAtlas256_5, IconAnim);
                    WildSpr.transform.localScale = new Vector3(256, 170, 1);
                    m_AnimMaxCount = 24;
                }
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    WildSpr.transform.localScale = new Vector3(184, 184, 1);
                    m_AnimMaxCount = 16;
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    m_AnimMaxCount = 16;
                    WildSpr.transform.localScale = new Vector3(256, 256, 1);
                }
                else
                {
                    m_AnimMaxCount = 24;
                    WildSpr.transform.localScale = new Vector3(256, 170, 1);
                }
            }
            WildSpr.atlas = a;

            // Frames are assumed to be named from "01" upward, so the sprite starts on the first
            // frame.
            WildSpr.spriteName = "01";

            m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
            m_SpeedUpAnim.AnimPlaySpeed = 8;

            WildSpr.enabled = true;

            m_PlayAnim = true;

            // Counting starts at zero only when a fresh play begins, so an animation already
            // running keeps its count.
            if (!m_SpeedUpAnim.IsPlayingAnim)
            {
                m_AnimCount = 0;

                m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
            }
        }
        if (m_ifBoom)
        {
            Boom.SetActive(true);
        }

        // With a collect effect set, the loop is paused until a StartPlayIconAnim event for a
        // winning position. Codes "1", "3" and "4" show their effect plus changeWild for 1.5
        // seconds. Code "2" shows its effect and reveals the sprite later. Any other code keeps
        // the loop running with only changeWild.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty)
        {  
            m_PlayAnim = false;
            if (OnlyFristEffNum == "1")
            {
                OnlyFristEff[int.Parse(OnlyFristEffNum) - 1].SetActive(true);
                changeWild.SetActive(true);
                  Destroy(changeWild,1.5f);
            }
            else if (OnlyFristEffNum == "2")
            {
                OnlyFristEff[int.Parse(OnlyFristEffNum) - 1].SetActive(true);
                  Invoke("SetWildSprOn",2f);
            }
            else if(OnlyFristEffNum == "3")
            {
                OnlyFristEff[int.Parse(OnlyFristEffNum) - 1].SetActive(true);
                changeWild.SetActive(true);
                  Destroy(changeWild,1.5f);
            }
            else if(OnlyFristEffNum == "4")
            {
                OnlyFristEff[int.Parse(OnlyFristEffNum) - 1].SetActive(true);
                changeWild.SetActive(true);
                  Destroy(changeWild,1.5f);
            }
            else
            {
                m_PlayAnim = true;
                changeWild.SetActive(true);
                Destroy(changeWild,1.5f);
            }
        }
    }
    /// <summary>
    /// Invoked by name two seconds after entry effect "2" starts: removes that effect 0.2 seconds
    /// later and shows the sprite hidden in Start.
    /// </summary>
    private void SetWildSprOn()
    {
              Destroy(OnlyFristEff[int.Parse(OnlyFristEffNum) - 1], 0.2f);
                WildSpr.gameObject.SetActive(true);
    }


    /// <summary>
    /// Shows a still wolf background instead of the animation: index 2 loads "WolfBg2" from the
    /// mission pack into WildSpr. It fades the image in through the sprite's TweenAlpha, which must
    /// be present, and scales it to 184x138.
    /// </summary>
    public void SetWolfBg(int index)
    {
        string AnimName = "WolfBg" + index;
        Texture2D textureCb = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, AnimName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(WildSpr, AnimName, textureCb, "AllPngWH", string.Empty);
        WildSpr.gameObject.SetActive(true);
        WolfKuang.SetActive(true);
        WildSpr.gameObject.GetComponent<TweenAlpha>().enabled = true;
        WildSpr.transform.localScale = new Vector3(184, 138, 1);
        changeWild.SetActive(true);
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {
            // Resumes the loop only when this symbol's index is one of the win positions.
            if(m_ControlMgr.m_DBMgr.m_slotsDB.AllWinPos.Contains(iconIndex.ToString()))
            {
                m_PlayAnim = true;
            }
            

            // Tip appears only in the same "bg" lock-wild mode that registers StartSpin, and
            // StartSpin hides it again.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundType == "bg" && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WolfWild.Count < 1)
            {
                wild_Tips.SetActive(true);
            }
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
              wild_Tips.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Freezing here does not reset m_AnimCount, so a resumed loop continues its count.
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }



    /// <summary>
    /// Callback named in F_StartPlayAnim. Each call counts one pass, and at m_AnimMaxCount (16 or
    /// 24) the animation is stopped and started again.
    /// </summary>
    void PlayAnimLastFrame()
    {

        ++m_AnimCount;

        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }

    /// <summary>
    /// Stopping before starting resets the frame player, and the same callback is passed again so
    /// counting continues into the next loop.
    /// </summary>
    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;

        m_SpeedUpAnim.F_StopPlayAnim();

        m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
    }

    /// <summary>
    /// Must be called before Start, which shows Boom only if this flag is already set.
    /// </summary>
    public void F_InitBoom(int index)
    {
        m_ifBoom = true;
        iconIndex = index;
        
    }

    /// <summary>
    /// Must be called before Start for the entry effect and icon choice to take effect.
    /// </summary>
    public void F_InitFristEff(string i, int index)
    {
        OnlyFristEffNum = i;
        iconIndex = index;    
    }

     
    /// <summary>
    /// Reads the mission's "ChWildStart" clip, leaving null when the pack has none so playback is
    /// skipped.
    /// </summary>
    void initSoundEff()
    {
        string sceneN = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(sceneN, "ChWildStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(sceneN, "ChWildStart");
        }
        else
        {
            m_DiamondStartAudio = null;
        }
    }
    void PlayDiamondStartEff()
    {
        // Plays only when sound effects are switched on in settings and a clip was found.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_DiamondStartAudio != null)
        {
            m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
        }
    }

    private void OnDestroy()
    {
        // Removes every event registration made in Start so no events reach a destroyed object.
        UnregisterObjEvent(this);
    }
}
