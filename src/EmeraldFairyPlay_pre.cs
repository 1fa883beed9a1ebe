/*
 * Drives a slot machine's jackpot counters and its respin and locked-wild overlays. InitScr
 * connects the view to the database, the reward manager and the scene's GameConsole, registers the
 * events it handles and starts the counters, which Update then eases toward their targets each
 * frame. HandleEventMsg recomputes the targets on result or bet changes, shows the respin title,
 * toggles and moves the locked wild strips during free spins, and ends a community jackpot through
 * PlayJackPotEnd and AllPlayEnd. Respin lock icons are kept in a dictionary keyed by icon index,
 * so each is created once and all are destroyed together.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DB = global::DataBaseMgr;
using Hashtable = System.Collections.Hashtable;
using Random = UnityEngine.Random;

public class EmeraldFairyPlay_pre : ViewBase, EventHandler
{
    //普杰Jcakpot变量
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    private MissionDB.MissionInfo m_myMission;

    private SlotsAndRewardMgr slotsRewardMgr;

    /// <summary>
    /// Values currently shown on the counters; each moves toward its long target below at the
    /// matching speed.
    /// </summary>
    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;

    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;

    /// <summary>
    /// Units per second, set so the shown value reaches its target in about speed seconds.
    /// </summary>
    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;

    /// <summary>
    /// Seconds a counter takes to reach a new target.
    /// </summary>
    private float speed = 3;

    private GameConsole_pre gameConsole;


    //美杜莎变量
    public GameObject LockWildFather;             //三个固定层总体
    public UISpriteAnimation[] LockWildAnim;      //三个固定层动画
    public TweenPosition[] LockWildTp;            //三个长条层移动

    public Transform LockIconFather;              //被锁定的图标图标
    public GameObject ReSpinTitle;                //respin的title动画
    public GameObject WinRespinLockIcon;          //获奖后变成respin的图标
    /// <summary>
    /// Lock icons by icon index; the key stops duplicates and lets AllPlayEnd destroy them all.
    /// </summary>
    Dictionary<int, GameObject> WinRespinLockIconDic = new Dictionary<int, GameObject>();

    private bool m_JPrespin;
    private AudioClip RespinTitle;
    private AudioClip Respinjihuo;
    public GameObject[] jihuo;
    private AudioClip LongMoveAudio;
    private AudioSource m_Source;
    private float AudioTime;

    //--------------------------------Jackpot部分-----------------------------------

    public void InitScr(GameObject father)
    {
        // safeUseDB is called before the mission or any other database value is read.
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        // Found by object name; GetComponent on a missing object throws, so the scene needs an
        // object named GameConsole carrying GameConsole_pre.
        gameConsole = GameObject.Find("GameConsole").GetComponent<GameConsole_pre>();
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.ComJackpotWin, this);

        RegisterEventHandle(EM_GAMEEVENT.WinRespinLock, this);

        RegisterEventHandle(EM_GAMEEVENT.HasMoveLongWild, this);
        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);

        initSoundEff();

        // Target is the fixed part plus the per-cost part times the current play cost, e.g.
        // OnceMinor 1000, OnceMinorBase 50 and PlayCost 10 give 1500.
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        // With 0 shown and a target of 1500, speed is 500 per second. A target at or below the
        // shown value sets speed to 0 and jumps straight to it, so counters never count down.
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

        // Openjihuo also calls CreatLockIcon; the dictionary check makes the second call add
        // nothing.
        Openjihuo();
        CreatLockIcon();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Same target and speed recompute as InitScr, rerun whenever the result or the bet
        // changes, so a higher bet raises each counter over the next three seconds.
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

        if (EventId == EM_GAMEEVENT.ComJackpotWin)
        {
            PlayJackPotEnd();
        }

        if (EventId == EM_GAMEEVENT.WinRespinLock)
        {
            StartMedusaReSpinTitle();
        }

        if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            LockWildFather.gameObject.SetActive(false);
        }

        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            
            // Only during free spins: the strips are shown, and their animations stop looping
            // until StartPlayIconAnim.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0)
            {
                LockWildFather.gameObject.SetActive(true);
                // The loop runs to LockWildTp.Length but indexes LockWildAnim, so LockWildAnim
                // needs at least as many entries.
                for (int i = 0; i < LockWildTp.Length; i++)
                {
                    LockWildAnim[i].loop = false;
                }
            }
        }

        if (EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {
            for (int i = 0; i < LockWildTp.Length; i++)
            {
                // Only non-looping animations are switched back to looping and restarted, so a
                // repeated event does not restart a running loop.
                if (!LockWildAnim[i].loop)
                {
                    LockWildAnim[i].loop = true;
                    LockWildAnim[i].Reset();
                } 
            }
        }

        if (EventId == EM_GAMEEVENT.HasMoveLongWild)
        {
            for (int i = 0; i < LockWildTp.Length; i++)
            {
                // Each strip tweens from where it stands to column MoveLongWild[i] times 186 on x,
                // e.g. "2" gives x 372. The sound is scheduled one second ahead for each strip
                // whose position changes, so two moved strips schedule it twice.
                LockWildTp[i].from = LockWildTp[i].transform.localPosition;
                if (LockWildTp[i].transform.localPosition.x != int.Parse(m_myMission.MoveLongWild[i]) * 186)
                {
                    Invoke("PlayLongMoveEndEff", 1f);
                }
                LockWildTp[i].to = new Vector3(int.Parse(m_myMission.MoveLongWild[i]) * 186, 0, 0);
                LockWildTp[i].Reset();
                LockWildTp[i].Play(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Snaps to the target when the remaining gap is below a thousandth of the speed, which
        // also catches a step that overshot; otherwise advances by speed times frame time. With
        // speed 500 and deltaTime 0.02, each frame adds 10.
        if (MinorBonus - MinorBonusGo < MinorSpeed / 1000)
        {
            MinorBonusGo = MinorBonus;
        }
        else
        {
            MinorBonusGo = MinorBonusGo + MinorSpeed * Time.deltaTime;
        }

        if (MajorBonus - MajorBonusGo < MajorSpeed / 1000)
        {
            MajorBonusGo = MajorBonus;
        }
        else
        {
            MajorBonusGo = MajorBonusGo + MajorSpeed * Time.deltaTime;
        }

        if (GrandBonus - GrandBonusGo < GrandSpeed / 1000)
        {
            GrandBonusGo = GrandBonus;
        }
        else
        {
            GrandBonusGo = GrandBonusGo + GrandSpeed * Time.deltaTime;
        }

        // "n0" formats with group separators and no decimals, so 1500.7 shows as 1,501 in an
        // English culture.
        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }

    private void PlayJackPotEnd()
    {
        // Indices "0" to "2" pick Minor, Major or Grand: the bonus becomes the reward, and an
        // alert is queued with this object and the name AllPlayEnd. Any other index, including the
        // "-1" left by AllPlayEnd, goes straight to AllPlayEnd.
        switch (m_myMission.ComJackpotIndex)
        {
            case "0":
                {
                    m_myMission.OnceRewardNum = m_myMission.ComJackpotBonus;
                    m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.ComJackPotBonus, 1.0f, "Minor", this.gameObject, "AllPlayEnd");
                    break;
                }
            case "1":
                {
                    m_myMission.OnceRewardNum = m_myMission.ComJackpotBonus;
                    m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.ComJackPotBonus, 1.0f, "Major", this.gameObject, "AllPlayEnd");
                    break;
                }
            case "2":
                {
                    m_myMission.OnceRewardNum = m_myMission.ComJackpotBonus;
                    m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.ComJackPotBonus, 1.0f, "Grand", this.gameObject, "AllPlayEnd");
                    break;
                }
            default:
                {
                    AllPlayEnd();
                    break;
                }
        }
    }

    /// <summary>
    /// Sends MedusaReSpinEnd first and DiamondPointEnd last. In between, the jackpot index and
    /// bonus are reset so a later ComJackpotWin without new data falls to the default branch. The
    /// activation markers are hidden, and every lock icon is destroyed and forgotten so
    /// CreatLockIcon can build them again.
    /// </summary>
    void AllPlayEnd()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MedusaReSpinEnd);
        m_myMission.ComJackpotIndex = "-1";
        m_myMission.ComJackpotBonus = 0;
        CloseAlljihuo();

        //删掉respin可用列表
        foreach (GameObject op in WinRespinLockIconDic.Values)
        {
            Destroy(op);
        }
        WinRespinLockIconDic.Clear();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd);
    }

    //----------------------------------Respin部分------------------------------------------
    public void Openjihuo()
    {
        PlayjihuoStartEff();
        // Stops and drops the console's current spin sound before InitScenceSpinEff sets it up
        // again.
        if (gameConsole.m_SpinSource != null)
        {
            gameConsole.m_SpinSource.Stop();
        }
        gameConsole.m_SpinSource = null;
        gameConsole.InitScenceSpinEff();
        // Turns on the first WinRespinLockLv markers; that level must not exceed jihuo.Length.
        for (int i = 0; i < m_myMission.WinRespinLockLv; i++)
        {
            jihuo[i].SetActive(true);
        }
        CreatLockIcon();
    }

    private void CloseAlljihuo()
    {
        for (int i = 0; i < jihuo.Length; i++)
        {
            jihuo[i].SetActive(false);
        }
    }

    private void StartMedusaReSpinTitle()
    {
        PlayTitleStartEff();
        ReSpinTitle.SetActive(true);
        // The title hides itself 2.5 seconds later through Invoke.
        Invoke("EndMedusaReSpinTitle", 2.5f);
    }

    private void EndMedusaReSpinTitle()
    {
        ReSpinTitle.SetActive(false);
    }

    private void CreatLockIcon()
    {
        // Each entry is "icon-sprite": the part before the first '-' is the icon index and the
        // next part is the sprite name, e.g. "12-Wild" places sprite Wild at icon 12's position.
        // Only the first entry for an index is used.
        for (int i = 0; i < m_myMission.WinRespinLockPos.Count; i++)
        {
            int IconNum = int.Parse(m_myMission.WinRespinLockPos[i].Split('-')[0]);
            if (!WinRespinLockIconDic.ContainsKey(IconNum))
            {
                GameObject Op = Instantiate(WinRespinLockIcon);
                // The parent is set first, so the position and scale that follow are relative to
                // LockIconFather.
                Op.transform.SetParent(LockIconFather);
                Op.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IconNum);
                Op.transform.localScale = Vector3.one;

                Op.transform.Find("Sprite").GetComponent<UISprite>().spriteName = m_myMission.WinRespinLockPos[i].Split('-')[1];
                Op.transform.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
                WinRespinLockIconDic.Add(IconNum, Op);
            }
        }
    }

    //------------------------------------------音频部分--------------------------------------

    private void initSoundEff()
    {
        // Needs a current mission; each clip is null when the resource pack lacks it.
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinTitleAudio") != null)
        {
            RespinTitle = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinTitleAudio");
        }
        else
        {
            RespinTitle = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinjihuoAudio") != null)
        {
            Respinjihuo = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "RespinjihuoAudio");
        }
        else
        {
            Respinjihuo = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "LongMoveAudio") != null)
        {
            LongMoveAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "LongMoveAudio");
        }
        else
        {
            LongMoveAudio = null;
        }
    }

    private void PlayTitleStartEff()
    {
        // Each play helper sounds only when the effects setting is nonzero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(RespinTitle, false);
        }
    }

    private void PlayjihuoStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(Respinjihuo, false);
        }
    }

    private void PlayLongMoveEndEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(LongMoveAudio, false);
        }
    }


    //--------------------------------------------------------------------------
    void OnDestroy()
    {
        // Paired with the RegisterEventHandle calls in InitScr.
        UnregisterObjEvent(this);
    }
}
