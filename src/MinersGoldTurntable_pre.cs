/*
 * Runs a slot game's mine bonus: three jackpot counters that count up toward bet-scaled targets,
 * covers that break away when the mission lists them as broken, a 20-step cart meter for each
 * stage, and a prize wheel spun once for each queued stop. Game events arrive in HandleEventMsg,
 * where data changes retarget the counters, StartPlayIconAnim plays the break animation while the
 * DB flag is set, and StopCanSpin builds the wheel from MinersTurntableArr entries of the form
 * "type-value". Each spin targets the first entry of MinersTurntablePos; Update slows the wheel
 * and stops it on that slot's angle, then StopSpinNow and SetText apply the prize through timed
 * Invoke calls and pop the entry. When the queue is empty the total is shown, collect pays it or
 * just closes, and ResetLate and ResetAll restore the board. All of this reads and writes the
 * shared mission record, which InitScr fetches before it registers the handlers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class MinersGoldTurntable_pre : ViewBase, EventHandler
{
    public UISprite JackPotBg;
    public UIAtlas MinersAtlas, MinersBoomAtlas, MinersBigBoomAtlas, MinersBoomWildAtlas, MinersGaiAtlas;
    /// <summary>
    /// Seconds a jackpot counter takes to climb from its shown value to a new target; the
    /// per-second rate is the gap divided by this.
    /// </summary>
    private float speed = 3f;
    private SlotsAndRewardMgr slotsAndRewardMgr;
    private MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// Values the counters show, kept as floats so they can advance by fractions each frame;
    /// MinorBonus, MajorBonus and GrandBonus are the targets.
    /// </summary>
    private float MinorBonusGo, MajorBonusGo, GrandBonusGo;
    private Int64 MinorBonus, MajorBonus, GrandBonus;
    /// <summary>
    /// Counting rates in units per second; zero means the counter was already at or above its
    /// target and has been snapped to it.
    /// </summary>
    private float MinorSpeed, MajorSpeed, GrandSpeed;

    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    public GameObject GaiObj;

    public UISprite BonusTitle;
    public UILabel MiniTurntableValue1;
    public UILabel MiniTurntableValue2;
    public GameObject FingerEff, FingerEff1, FingerEff2;
    public GameObject MinersCarEff;
    public GameObject MiniTurntableEff;

    public UILabel BonusWin;
    public UILabel BonusWinAll;
    public UILabel BonusMult;
    public UISprite BonusCollect;

    public GameObject TurntableAll;
    public GameObject SpinObj;
    public GameObject TurntableObj;
    public GameObject TurntableLableObj;
    /// <summary>
    /// Label prefabs indexed by entry type: 0 jackpot, 1 multiplier, 2 coins, 3 free spins.
    /// </summary>
    public GameObject[] TurntableLablePre;
    public GameObject[] TurntableBg;
    public GameObject[] TurntableLable;
    public GameObject[] MinersCar;
    /// <summary>
    /// Covers indexed by position; MinersBrokenPos holds these indexes as strings.
    /// </summary>
    public GameObject[] Gai;
    /// <summary>
    /// Resting Z angle for each wheel slot, indexed by the slot number taken from
    /// MinersTurntablePos.
    /// </summary>
    public float[] SetAngles;
    private int StopIndex;

    /// <summary>
    /// Wheel angular velocity in degrees per second; it is negative, so m_NowRondY keeps falling
    /// while the wheel spins.
    /// </summary>
    private float m_PlaySpeed;
    /// <summary>
    /// Accumulated Z angle, never wrapped here; the stop test compares the value read back from
    /// localEulerAngles, which Unity reports in the 0 to 360 range.
    /// </summary>
    private float m_NowRondY;
    private bool Spining;

    /// <summary>
    /// Label instances created by InfoTurntable; ResetAll destroys them.
    /// </summary>
    private List<GameObject> LablePreList = new List<GameObject>();
    private GameObject LablePre;

    /// <summary>
    /// Set by BrokenBegin when at least one visible cover starts its break animation; BrokenEnd
    /// clears it.
    /// </summary>
    private bool HasBroken;

    public AudioClip m_Wheel;

    // Use this for initialization
    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        // Clips are loaded before any step here can play one.
        initSoundEff();

        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.StopCanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.MinersGoldBrokening, this);

        // Animates the covers the mission already lists as broken, with no sound; 2 s later
        // ResetGaiFrist hides them and draws the cart meter.
        BrokenBeginFrist();

        // Covers are hidden while free spins remain; the StartSpin event repeats this check.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            GaiObj.SetActive(false);
        else
            GaiObj.SetActive(true);

        // Target is the fixed part plus the per-bet part times the current bet. Example: OnceMinor
        // 1000, OnceMinorBase 20 and PlayCost 100 give 3000.
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        // Rate that closes the gap in `speed` seconds: going from 0 shown to a 3000 target gives
        // 1000 per second.
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

        // A target at or below the shown value snaps to it at once instead of counting down.
        if (MinorSpeed <= 0)
        {
            MinorSpeed = 0f;
            MinorBonusGo = MinorBonus;
        }

        if (MajorSpeed <= 0)
        {
            MajorSpeed = 0f;
            MajorBonusGo = MajorBonus;
        }

        if (GrandSpeed <= 0)
        {
            GrandSpeed = 0f;
            GrandBonusGo = GrandBonus;
        }

        // Replaces each atlas texture with the one of the same name from the current mission's
        // resource pack.
        MinersAtlas.spriteMaterial.mainTexture = InitWildAnimRes("MinersGoldPic");
        MinersBigBoomAtlas.spriteMaterial.mainTexture = InitWildAnimRes("BigBoomPic");
        MinersBoomAtlas.spriteMaterial.mainTexture = InitWildAnimRes("BoomPic");
        MinersBoomWildAtlas.spriteMaterial.mainTexture = InitWildAnimRes("BoomWildPic");
        MinersGaiAtlas.spriteMaterial.mainTexture = InitWildAnimRes("GaiPic");

        // Scene type "2" places the whole wheel group at a fixed local position; other values keep
        // the prefab's position.
        if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
        {
            TurntableAll.transform.localPosition = new Vector3(0f, 100f, -255f);
        }
    }

    /// <summary>
    /// Loads a texture by name from the pack named after the current mission.
    /// </summary>
    private Texture2D InitWildAnimRes(string resName)
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        return m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, resName);
    }

    /// <summary>
    /// Receives the events registered in InitScr; each branch checks its own event id.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Bet or data changed: targets and rates are recomputed as in InitScr, starting from
        // whatever value is shown now.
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
                MinorSpeed = 0f;
                MinorBonusGo = MinorBonus;
            }

            if (MajorSpeed <= 0)
            {
                MajorSpeed = 0f;
                MajorBonusGo = MajorBonus;
            }

            if (GrandSpeed <= 0)
            {
                GrandSpeed = 0f;
                GrandBonusGo = GrandBonus;
            }
        }

        if (EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {
            // The flag is cleared before BrokenBegin, so each time it is set the break animation
            // plays once.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.MinersGoldBrokening)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.MinersGoldBrokening = false;
                BrokenBegin();
            }
        }

        if (EventId == EM_GAMEEVENT.StopCanSpin)
        {
            // A wheel with fewer than two entries is not shown. The delay is 1 s when
            // MinersTurntableAllWin holds a total and 0.5 s otherwise.
            if (m_myMission.MinersTurntableArr != null && m_myMission.MinersTurntableArr.Length > 1)
            {
                if (m_myMission.MinersTurntableAllWin != "0")
                {
                    Invoke("InfoTurntable", 1f);
                }
                else
                {
                    Invoke("InfoTurntable", 0.5f);
                }
            }
        }

        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                GaiObj.SetActive(false);
            else
                GaiObj.SetActive(true);
        }
    }

    void Update()
    {
        // Counter step: when the remaining gap is under a thousandth of the per-second rate, snap
        // to the target; otherwise move by rate times frame time. At 1000 per second the snap
        // window is 1 unit.
        if (MinorBonus - MinorBonusGo < MinorSpeed / 1000)
        {
            MinorBonusGo = MinorBonus;
        }
        else
        {
            MinorBonusGo += MinorSpeed * Time.deltaTime;
        }

        if (MajorBonus - MajorBonusGo < MajorSpeed / 1000)
        {
            MajorBonusGo = MajorBonus;
        }
        else
        {
            MajorBonusGo += MajorSpeed * Time.deltaTime;
        }

        if (GrandBonus - GrandBonusGo < GrandSpeed / 1000)
        {
            GrandBonusGo = GrandBonus;
        }
        else
        {
            GrandBonusGo += GrandSpeed * Time.deltaTime;
        }


        // "n0" gives whole numbers with the culture's group separators; SetText copies these
        // strings as a jackpot win, and TurntableBouns parses them back.
        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");

        if (Spining)
        {
            // Advance the angle, then test whether the wheel is within 1 degree either side of the
            // target slot's angle.
            m_NowRondY += m_PlaySpeed * Time.deltaTime;
            TurntableObj.transform.localEulerAngles = new Vector3(0f, 0f, m_NowRondY);
            if (TurntableObj.transform.localEulerAngles.z < SetAngles[StopIndex] + 1
                && TurntableObj.transform.localEulerAngles.z > SetAngles[StopIndex] - 1)
            {
                // Passes over the target are ignored until the speed has fallen to about -80
                // deg/s. A hit after that snaps the wheel exactly onto the slot angle, stops the
                // wheel sound, plays the tick and schedules StopSpinNow 1 s later.
                if (m_PlaySpeed > -81f)
                {
                    Spining = false;
                    TurntableObj.transform.localEulerAngles = new Vector3(0f, 0f, SetAngles[StopIndex]);
                    StopDiamondStartEff();
                    m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFinger);
                    Invoke("StopSpinNow", 1);
                }
            }
            else
            {
                // Slows by 100 deg/s each second only while at or below -80: from -380 this takes
                // about 3 s, and afterwards the wheel coasts just under 80 deg/s until it reaches
                // the target window.
                if (m_PlaySpeed <= -80f)
                {
                    m_PlaySpeed += Time.deltaTime * 100f;
                }
            }
        }
    }

    /// <summary>
    /// Reads the type of the entry at the first queued position (the text before '-') and plays
    /// that type's sound and highlight: 1 multiplier, 2 coins, 3 free spins; type 0, the jackpot,
    /// gets neither. SetText applies the prize 1.5 s later.
    /// </summary>
    private void StopSpinNow()
    {
        FingerEff.SetActive(true);
        if (m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[0] == "1")
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFingerMult);
            FingerEff2.SetActive(true);
        }
        if (m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[0] == "2")
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFingerGold);
            FingerEff1.SetActive(true);
        }
        if (m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[0] == "3")
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFingerFree);
            FingerEff1.SetActive(true);
        }
        Invoke("SetText", 1.5f);
    }

    private void SetText()
    {
        FingerEff2.SetActive(false);
        if (m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[0] == "1")
        {
            // BonusMult "1" is the reset state, so the first multiplier replaces it and later ones
            // are added: landing on 2 and then 3 shows "2" and then "5".
            if (BonusMult.text != "1")
                BonusMult.text = (float.Parse(BonusMult.text) + float.Parse(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[1])).ToString();
            else
                BonusMult.text = m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[1];
        }
        else if (m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[0] == "0")
        {
            // MinersTurntableNum picks Minor, Major or Grand for the current stage. The shown
            // counter text becomes the win, OnceRewardNum gets the full target from the formula,
            // and the alert receives this object and the name "TurntableBouns".
            switch (m_myMission.MinersTurntableNum)
            {
                case "0":
                    BonusWin.text = MiniValue.text;
                    m_myMission.OnceRewardNum = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Minor", gameObject, "TurntableBouns", false);
                    break;
                case "1":
                    BonusWin.text = MajorValue.text;
                    m_myMission.OnceRewardNum = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Major", gameObject, "TurntableBouns", false);
                    break;
                case "2":
                    BonusWin.text = GrandValue.text;
                    m_myMission.OnceRewardNum = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Grand", gameObject, "TurntableBouns", false);
                    break;
            }
            BonusTitle.spriteName = "jack";
        }
        else if (m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[0] == "2")
        {
            // Coin entry: the value is shown as a whole amount with separators; the final branch,
            // for type 3, shows the free-spin count the same way.
            BonusWin.text = long.Parse(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[1]).ToString("n0");
            BonusTitle.spriteName = "coins";
        }
        else
        {
            BonusWin.text = long.Parse(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split('-')[1]).ToString("n0");
            BonusTitle.spriteName = "free";
        }
        // Pops the resolved stop. If stops remain, the spin button returns; on the last stop a
        // non-jackpot result goes straight to the total, while a jackpot leaves TurntableBouns
        // uncalled here.
        m_myMission.MinersTurntablePos.RemoveAt(0);
        if (m_myMission.MinersTurntablePos.Count > 0)
        {
            SpinObj.SetActive(true);
        }
        else
        {
            if (BonusTitle.spriteName != "jack")
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonus);
                FingerEff1.SetActive(true);
                TurntableBouns();
            }
        }
    }

    private void TurntableBouns()
    {
        // A total in MinersTurntableAllWin is shown as given, with the "Collect2" button.
        // Otherwise the total is the shown win times the multiplier: "12,000" times "3" gives
        // 36000, with the "StartNow1" button.
        if (m_myMission.MinersTurntableAllWin != "0")
        {
            BonusWinAll.text = long.Parse(m_myMission.MinersTurntableAllWin).ToString("n0");
            BonusCollect.spriteName = "Collect2";
        }
        else
        {
            // NumberStyles.Number accepts the group separators that the "n0" format put into
            // BonusWin.
            BonusWinAll.text = ((int)(long.Parse(BonusWin.text, NumberStyles.Number) * float.Parse(BonusMult.text))).ToString();
            BonusCollect.spriteName = "StartNow1";
        }
        BonusCollect.gameObject.SetActive(true);
    }

    private void OnClickTurntableCollect()
    {
        BonusCollect.gameObject.SetActive(false);

        // Only a total given in MinersTurntableAllWin is sent as OnlyAddCoinAdmin, with "true" as
        // the second parameter; in that case ResetLate waits 3 s instead of 0.6 s.
        if (m_myMission.MinersTurntableAllWin != "0")
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.MinersTurntableAllWin, "true");
            Invoke("ResetLate", 3f);
        }
        else
        {
            Invoke("ResetLate", 0.6f);
        }
    }

    private void ResetLate()
    {
        // Re-enables reel spins before the wheel UI is cleared and hidden; the wheel held them
        // (StartRewardTopCollectNum) until now, and CanSpin counts the spin's win.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
        // Restores the defaults SetText depends on: an empty win, a multiplier of "1" as its reset
        // value, and the "coins" title.
        BonusWin.text = string.Empty;
        BonusWinAll.text = string.Empty;
        BonusMult.text = "1";
        BonusTitle.spriteName = "coins";
        MinersCarEff.SetActive(false);
        MiniTurntableEff.SetActive(false);
        FingerEff.SetActive(false);
        FingerEff1.SetActive(false);

        BonusCollect.gameObject.SetActive(false);

        // Hides the wheel group, then ResetAll restores covers, carts and meter labels and
        // destroys the wheel labels.
        TurntableAll.SetActive(false);
        ResetAll();
    }

    private void OnClickTurntableSpin()
    {
        // The target slot is the first queued position, which stays queued until SetText pops it.
        // The wheel starts at -380 deg/s, and the spin button stays hidden until SetText shows it
        // again for the next stop.
        StopIndex = int.Parse(m_myMission.MinersTurntablePos[0]);
        m_PlaySpeed = -380f;
        Spining = true;
        SpinObj.SetActive(false);
        FingerEff.SetActive(false);
        PlayDiamondStartEff();
    }

    private void InfoTurntable()
    {
        TurntableObj.transform.localEulerAngles = Vector3.zero;
        // Stage 0 shows all three backgrounds, stage 1 hides the first and stage 2 shows only the
        // last, each with a slightly larger label ring.
        switch (m_myMission.MinersTurntableNum)
        {
            case "0":
                TurntableBg[0].SetActive(true);
                TurntableBg[1].SetActive(true);
                TurntableBg[2].SetActive(true);
                TurntableLableObj.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case "1":
                TurntableBg[0].SetActive(false);
                TurntableBg[1].SetActive(true);
                TurntableBg[2].SetActive(true);
                TurntableLableObj.transform.localScale = new Vector3(1.02f, 1.02f, 1f);
                break;
            case "2":
                TurntableBg[0].SetActive(false);
                TurntableBg[1].SetActive(false);
                TurntableBg[2].SetActive(true);
                TurntableLableObj.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
                break;
        }
        // Each wheel entry gets one label chosen by its type; its index i is also its slot, so
        // TurntableLable needs at least as many slots as there are entries.
        for (int i = 0; i < m_myMission.MinersTurntableArr.Length; i++)
        {
            switch (m_myMission.MinersTurntableArr[i].Split('-')[0])
            {
                case "0":
                    LablePre = Instantiate(TurntableLablePre[0]);
                    LablePre.transform.localEulerAngles = Vector3.zero;
                    LablePre.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Jackpot" + m_myMission.MinersTurntableNum;
                    break;
                case "1":
                    LablePre = Instantiate(TurntableLablePre[1]);
                    LablePre.transform.Find("Label").GetComponent<UILabel>().text = m_myMission.MinersTurntableArr[i].Split('-')[1] + "x";
                    break;
                case "2":

                    LablePre = Instantiate(TurntableLablePre[2]);
                    LablePre.transform.Find("Label").GetComponent<UILabel>().text = "$ " + ChangeKM(long.Parse(m_myMission.MinersTurntableArr[i].Split('-')[1]));
                    break;
                case "3":
                    LablePre = Instantiate(TurntableLablePre[3]);
                    LablePre.transform.Find("Label").GetComponent<UILabel>().text = m_myMission.MinersTurntableArr[i].Split('-')[1] + " FREESPIN";
                    break;
            }
            // Setting transform.parent keeps the world transform, so the local position, scale and
            // rotation are reset afterward to sit exactly on the slot.
            LablePre.transform.parent = TurntableLable[i].transform;
            LablePre.transform.localPosition = Vector3.zero;
            LablePre.transform.localScale = Vector3.one;
            LablePre.transform.localEulerAngles = Vector3.zero;
            LablePreList.Add(LablePre);
        }

        SpinObj.SetActive(true);
        TurntableAll.SetActive(true);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioTurntable);
    }

    public string ChangeKM(Int64 money)
    {
        string sufix = string.Empty;
        // Amounts of a million or more become whole millions with "M", dropping the remainder
        // (2,500,000 gives "2M"); smaller ones, negatives included, use "n0" (750000 gives
        // "750,000").
        if (money / 1000000 >= 1)
            sufix = "M";
        else
            sufix = string.Empty;
        if (sufix == "M")
        {
            money /= 1000000;
            return (money) + sufix;
        }
        return money.ToString("n0");
    }


    public void InfoMinersCar()
    {
        // "0" hides every cart; any other count shows the first N carts and leaves the others as
        // they are, so N must not exceed MinersCar.Length.
        if (m_myMission.MinersBrokenNum == "0")
        {
            for (int i = 0; i < MinersCar.Length; i++)
            {
                MinersCar[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < int.Parse(m_myMission.MinersBrokenNum); i++)
            {
                MinersCar[i].SetActive(true);
            }
        }

        // A full meter plays the cart effect, and the mini wheel effect with its sound follows 1 s
        // later.
        if (m_myMission.MinersBrokenNum == "20")
        {
            MinersCarEff.SetActive(true);
            Invoke("SetMiniTurntableEff", 1f);
        }
        // Stage labels count from 1, so stage index 0 shows "MINE 1".
        MiniTurntableValue1.text = "MINE " + (int.Parse(m_myMission.MinersTurntableNum) + 1);
        MiniTurntableValue2.text = m_myMission.MinersBrokenNum + "/20";

        // The broken positions are cleared once drawn; BrokenBegin and BrokenBeginFrist copy this
        // list with new List<string>(...), which throws on null, so it must be set again before
        // either runs.
        m_myMission.MinersBrokenPos = null;
    }

    private void SetMiniTurntableEff()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniTurntable);
        MiniTurntableEff.SetActive(true);
    }

    public void BrokenBegin()
    {
        // Starts the break animation on each listed cover that is still visible, so covers already
        // hidden are not replayed. If any started, the break sound plays and the cart sound
        // follows 1 s later; otherwise the cart sound plays at once. ResetGai runs after 1.5 s
        // either way.
        List<string> tempBrokenPos = new List<string>(m_myMission.MinersBrokenPos);
        for (int i = 0; i < Gai.Length; i++)
        {
            if (tempBrokenPos.Contains(i.ToString()))
            {
                if (Gai[i].activeSelf)
                {
                    Gai[i].GetComponent<UISpriteAnimation>().enabled = true;
                    HasBroken = true;
                }
            }
        }
        if (HasBroken)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioGai);
            Invoke("BrokenEnd", 1f);
        }
        else
        {
            BrokenEnd();
        }
        Invoke("ResetGai", 1.5f);
    }

    private void BrokenEnd()
    {
        // Clears the flag for the next BrokenBegin and plays the cart sound.
        HasBroken = false;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMinersCar);
    }

    public void BrokenBeginFrist()
    {
        // Uses the same selection as BrokenBegin for the state present at setup, with no sound and
        // a 2 s wait before ResetGaiFrist.
        List<string> tempBrokenPos = new List<string>(m_myMission.MinersBrokenPos);
        for (int i = 0; i < Gai.Length; i++)
        {
            if (tempBrokenPos.Contains(i.ToString()))
            {
                if (Gai[i].activeSelf)
                {
                    Gai[i].GetComponent<UISpriteAnimation>().enabled = true;
                }
            }
        }
        Invoke("ResetGaiFrist", 2f);
    }

    private void ResetGaiFrist()
    {
        // Hides every cover whose animation is enabled, rewinding the animation first, then
        // redraws the cart meter.
        for (int i = 0; i < Gai.Length; i++)
        {
            if (Gai[i].GetComponent<UISpriteAnimation>().enabled)
            {
                Gai[i].GetComponent<UISpriteAnimation>().enabled = false;
                Gai[i].GetComponent<UISpriteAnimation>().Reset();
                Gai[i].SetActive(false);
            }
        }
        InfoMinersCar();
    }

    private void ResetGai()
    {
        // Same cleanup as ResetGaiFrist, reached from BrokenBegin.
        for (int i = 0; i < Gai.Length; i++)
        {
            if (Gai[i].GetComponent<UISpriteAnimation>().enabled)
            {
                Gai[i].GetComponent<UISpriteAnimation>().enabled = false;
                Gai[i].GetComponent<UISpriteAnimation>().Reset();
                Gai[i].SetActive(false);
            }
        }
        InfoMinersCar();
    }

    private void ResetAll()
    {
        // Every cover comes back on frame "01" and every cart is hidden, ready for the next stage.
        for (int i = 0; i < Gai.Length; i++)
        {
            Gai[i].GetComponent<UISprite>().spriteName = "01";
            Gai[i].SetActive(true);
        }
        for (int i = 0; i < MinersCar.Length; i++)
        {
            MinersCar[i].SetActive(false);
        }
        // Label for the next stage after collect, numbered from 1 as InfoMinersCar shows it. Stage
        // index 2 is the last and wraps to "MINE 1". Otherwise the shown number is index + 2.
        if (int.Parse(m_myMission.MinersTurntableNum) == 2)
        {
            MiniTurntableValue1.text = "MINE 1";
        }
        else
        {
            MiniTurntableValue1.text = "MINE " + (int.Parse(m_myMission.MinersTurntableNum) + 2);
        }
        MiniTurntableValue2.text = "0/20";

        // Destroys the wheel labels made by InfoTurntable.
        foreach (GameObject go in LablePreList)
        {
            Destroy(go);
        }
    }
    void OnDestroy()
    {
        // Stops event delivery to this object once it is destroyed.
        UnregisterObjEvent(this);
    }

    //音频分配
    private AudioClip m_AudioMinersCar;
    private AudioClip m_AudioGai;
    private AudioClip m_AudioMiniTurntable;
    private AudioClip m_AudioFinger;
    private AudioClip m_AudioFingerGold;
    private AudioClip m_AudioFingerFree;
    private AudioClip m_AudioFingerMult;
    private AudioClip m_AudioTurntable;
    private AudioClip m_AudioBonus;


    /// <summary>
    /// Source returned when the wheel sound starts; StopDiamondStartEff stops it.
    /// </summary>
    private AudioSource m_Source;

    /// <summary>
    /// Loads each clip by name from the pack named after the mission; a missing clip leaves its
    /// field null, and the play calls pass that field on as it is.
    /// </summary>
    void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMinersCar") != null)
        {
            m_AudioMinersCar = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMinersCar");
        }
        else
        {
            m_AudioMinersCar = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioGai") != null)
        {
            m_AudioGai = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioGai");
        }
        else
        {
            m_AudioGai = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniTurntable") != null)
        {
            m_AudioMiniTurntable = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniTurntable");
        }
        else
        {
            m_AudioMiniTurntable = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFinger") != null)
        {
            m_AudioFinger = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFinger");
        }
        else
        {
            m_AudioFinger = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioTurntable") != null)
        {
            m_AudioTurntable = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioTurntable");
        }
        else
        {
            m_AudioTurntable = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonus") != null)
        {
            m_AudioBonus = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonus");
        }
        else
        {
            m_AudioBonus = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerMult") != null)
        {
            m_AudioFingerMult = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerMult");
        }
        else
        {
            m_AudioFingerMult = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerFree") != null)
        {
            m_AudioFingerFree = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerFree");
        }
        else
        {
            m_AudioFingerFree = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerGold") != null)
        {
            m_AudioFingerGold = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerGold");
        }
        else
        {
            m_AudioFingerGold = null;
        }
    }

    /// <summary>
    /// 转盘启动音效
    /// </summary>
    private void PlayDiamondStartEff()
    {
        // The wheel sound plays, and m_Source is kept, only when V_Effect is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Wheel);
    }

    /// <summary>
    /// 停止转盘启动音效
    /// </summary>
    private void StopDiamondStartEff()
    {
        // m_Source is set only when a wheel sound was started with effects on. If effects are off,
        // this check skips the m_Source read, and it is also skipped when no wheel sound was started.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying)
            m_Source.Stop();
    }
}
