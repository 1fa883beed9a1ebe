/*
 * Runs the four jackpot counters and the thunder feature effects of a slot mission. InitScr must
 * run first: it caches the current mission, registers five events, sets each jackpot target to the
 * mission's fixed amount plus its base times the play cost, and loads sounds. After that, Update
 * eases each shown value toward its target every frame. HandleEventMsg recomputes targets, spawns
 * or fades the spin effect, and starts the feature sequence. That sequence reads RhinoThunderData,
 * swaps the icon texture, waits two seconds, and ends by clearing that data and sending
 * DiamondPointEnd.
 */
using UnityEngine;
using System;

public class RhinoThunderPlay_pre : ViewBase, EventHandler
{
    private SlotsAndRewardMgr slotsAndRewardMgr;
    private MissionDB.MissionInfo m_myMission;

    public UILabel MiniValue;
    public UILabel MinorValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    public UIAtlas RhinoThunderIconAtlas;
    public GameObject ThunderEff;
    public GameObject ThunderPlayEff;
    public GameObject ThunderPlayIcon;

    /// <summary>
    /// These are the values currently shown on the labels. They start at 0, so after the first
    /// InitScr each counter climbs from zero to its target.
    /// </summary>
    private float MiniBonusGo;
    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;

    private GameObject ThunderPlayObj;

    private long MiniBonus;
    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;
    /// <summary>
    /// Per-second increments: the gap between target and shown value divided by speed, so any gap
    /// closes in about speed (3) seconds.
    /// </summary>
    private float MiniSpeed;
    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;

    private string resName = string.Empty;

    private float speed = 3;

    private AudioClip m_ThunderBonusIconAudio;
    private AudioClip m_HasThunderJackpotAudio;
    private AudioClip m_ThunderSpinAudio;

    private AudioSource m_Source;
    public void InitScr(GameObject father)
    {
        safeUseDB();
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;


        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.HasRhinoThunderSpinPlay, this);
        RegisterEventHandle(EM_GAMEEVENT.HasRhinoThunderPlay, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        // Example: OnceMini 500, OnceMiniBase 2 and V_PlayCost 100 give MiniBonus 700.
        MiniBonus = m_myMission.OnceMini + m_myMission.OnceMiniBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        MiniSpeed = (MiniBonus - MiniBonusGo) / speed;
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

        // A zero or negative gap sets the speed to 0 and snaps the shown value to its target, so a
        // lower target appears at once instead of counting down.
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

        initSoundEff();
    }

    /// <summary>
    /// Loads a texture by name from the current mission's resource pack.
    /// </summary>
    Texture2D InitWildAnimRes(string resName)
    {
        return m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_myMission.name, resName);
    }
    /// <summary>
    /// Each event id has its own if block. slotsResultOk and slotsInfoChange repeat InitScr's
    /// target and speed calculation, restarting each counter's three-second glide from the value
    /// now shown.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            MiniBonus = m_myMission.OnceMini + m_myMission.OnceMiniBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

            MiniSpeed = (MiniBonus - MiniBonusGo) / speed;
            MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
            MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
            GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

            if (MiniSpeed <= 0)
            {
                MiniSpeed = 0;
                MiniBonusGo = MiniBonus;
            }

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
        if (EventId == EM_GAMEEVENT.HasRhinoThunderPlay)
        {
            RhinoThunderPlaySecond();
        }

        if(EventId == EM_GAMEEVENT.HasRhinoThunderSpinPlay)
        {
            // The spin effect stays under this object until the next StartSpin; only the latest
            // instance is kept in ThunderPlayObj.
            ThunderPlayObj = GameObject.Instantiate(ThunderPlayEff);
            ThunderPlayObj.transform.SetParent(transform);
            ThunderPlayObj.transform.localPosition = Vector3.zero;
            ThunderPlayObj.transform.localScale = Vector3.one;

            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ThunderSpinAudio, false);
        }

        // Unity's overloaded null check treats a destroyed object as null, so once the 0.5 s
        // destroy has run, later StartSpin events skip this block.
        if(EventId == EM_GAMEEVENT.StartSpin&&ThunderPlayObj!=null)
        {
            ThunderPlayObj.GetComponentInChildren<TweenAlpha>().Play(true);
            Destroy(ThunderPlayObj, 0.5f);
        }
    }

    /// <summary>
    /// Reads RhinoThunderData as a string array: index 1 picks the feature kind, and index 2 picks
    /// the icon texture within kinds "0" and "1". Kind "2" always uses "WildAnim", and kinds "0"
    /// and "1" also spawn the thunder effect. Example: data[1] "1" with data[2] "2" loads
    /// "icon_19_Anim".
    /// </summary>
    void RhinoThunderPlaySecond()
    {
        resName = string.Empty;
        switch (m_myMission.RhinoThunderData[1])
        {
            case "0":
                CreatThunder();

                if(m_myMission.RhinoThunderData[2] == "2")
                {
                    resName = "icon_10_Anim";
                }
                else if (m_myMission.RhinoThunderData[2] == "5")
                {
                    resName = "icon_21_Anim";
                }
                else if (m_myMission.RhinoThunderData[2] == "7")
                {
                    resName = "icon_6_Anim";
                }
                else if (m_myMission.RhinoThunderData[2] == "10")
                {
                    resName = "icon_15_Anim";
                }
                else if (m_myMission.RhinoThunderData[2] == "20")
                {
                    resName = "icon_16_Anim";
                }
                break;

            case "1":
                CreatThunder();

                if (m_myMission.RhinoThunderData[2] == "0")
                {
                    resName = "icon_22_Anim";
                }
                else if (m_myMission.RhinoThunderData[2] == "1")
                {
                    resName = "icon_23_Anim";
                }
                else if (m_myMission.RhinoThunderData[2] == "2")
                {
                    resName = "icon_19_Anim";
                }
                else if (m_myMission.RhinoThunderData[2] == "3")
                {
                    resName = "icon_20_Anim";
                }
                break;
            case "2":
                resName = "WildAnim";
                break;
        }

        // Replaces the texture on the atlas's material, so every sprite drawn from
        // RhinoThunderIconAtlas shows the loaded texture.
        RhinoThunderIconAtlas.spriteMaterial.mainTexture = InitWildAnimRes(resName);

        GameObject Eff = GameObject.Instantiate(ThunderPlayIcon);
        Eff.transform.SetParent(transform);
        Eff.transform.localPosition = Vector3.zero;
        Eff.transform.localScale = Vector3.one;
        Destroy(Eff, 2);

        // Invoke calls by method name, so renaming RhinoThunderPlayEnd breaks this call with no
        // compile error; the two-second delay matches the icon effect's lifetime.
        Invoke("RhinoThunderPlayEnd", 2);

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ThunderBonusIconAudio, false);
    }

    /// <summary>
    /// Spawns the thunder effect for two seconds and schedules the jackpot sound at 1.5 s, inside
    /// that window.
    /// </summary>
    void CreatThunder()
    {
        Invoke("PlayThunderSound", 1.5f);
        GameObject Eff = GameObject.Instantiate(ThunderEff);
        Eff.transform.SetParent(transform);
        Eff.transform.localPosition = Vector3.zero;
        Eff.transform.localScale = Vector3.one;
        Destroy(Eff, 2);
        
    }

    /// <summary>
    /// Kind "1" first stores RhinoThunderData[3] as OnceRewardNum and shows the jackpot alert,
    /// handing it this object and the name AllPlayEnd. Other kinds finish at once. long.Parse
    /// throws if that entry is not a whole number.
    /// </summary>
    void RhinoThunderPlayEnd()
    {
        if (m_myMission.RhinoThunderData[1] == "1")
        {
            m_myMission.OnceRewardNum = long.Parse(m_myMission.RhinoThunderData[3]);
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ComJackPotBonus, string.Empty, gameObject, "AllPlayEnd", false);
        }
        else
        {
            AllPlayEnd();
        }
    }

    /// <summary>
    /// Clears the feature data, then broadcasts DiamondPointEnd. RhinoThunderPlaySecond indexes
    /// RhinoThunderData directly, so it needs new data before the next HasRhinoThunderPlay.
    /// </summary>
    void AllPlayEnd()
    {
        m_myMission.RhinoThunderData = null;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    /// <summary>
    /// Each counter adds speed times frame time until the remaining gap is below a thousandth of
    /// the per-second speed, then snaps to the target. Example: with target 900 and speed 300,
    /// about 300 is added per second, and the snap happens once less than 0.3 remains. With speed 0
    /// and no gap, nothing changes.
    /// </summary>
    void Update()
    {
        if (MiniBonus - MiniBonusGo < MiniSpeed / 1000)
            MiniBonusGo = MiniBonus;
        else
            MiniBonusGo += MiniSpeed * Time.deltaTime;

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

        // "n0" formats with group separators and no decimals in the current culture, so 12345.6
        // shows as "12,346" in English cultures.
        MiniValue.text = MiniBonusGo.ToString("n0");
        MinorValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }

    void OnDestroy()
    {
        // Undoes the event registrations made in InitScr.
        UnregisterObjEvent(this);
    }

    #region 音效
    /// <summary>
    /// Each clip is looked up twice, once to test for null and once to store it; a missing clip
    /// leaves its field null.
    /// </summary>
    void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ThunderBonusIconAudio") != null)
        {
            m_ThunderBonusIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ThunderBonusIconAudio");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "HasThunderJackpotAudio") != null)
        {
            m_HasThunderJackpotAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "HasThunderJackpotAudio");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ThunderSpinAudio") != null)
        {
            m_ThunderSpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ThunderSpinAudio");
        }
    }
    /// <summary>
    /// Runs 1.5 s after CreatThunder, through Invoke by name.
    /// </summary>
    void PlayThunderSound()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_HasThunderJackpotAudio, false);
    }
    #endregion
}
