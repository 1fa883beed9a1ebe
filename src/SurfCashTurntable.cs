/*
 * Runs a bonus wheel from the current mission's SurfCashTurntableAll strings. Start lays out the
 * 20 wheel slots and sums the multipliers of the winning slots. After a 3-second intro,
 * CreatSurfCashEffEnd shows the amounts and starts the spin 5 seconds later unless a tap comes
 * first. OnClickTurntable sets up an arctangent ease that Update plays for 10 seconds, and SpinEnd
 * then either counts up the jackpot or reveals the total. The steps are chained by Invoke timers,
 * and OnClickClose credits the total and clears the mission's array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SurfCashTurntable : ViewBase, EventHandler, AlertHandler
{
    public UILabel CoinsBonus;
    public UILabel JackpotBonus;
    public UILabel AllBonus;
    public GameObject AllBonusObj;
    public GameObject JackpotBonusObj;
    public UILabel JackpotEffLabel;
    public GameObject AllTurntable;
    public GameObject[] SurfCashEffArr;
    public TweenPosition Tf;

    public GameObject TurntableObj;
    public GameObject TurntableFather;
    public GameObject[] Finger;
    public UISprite TurntableBg;
    //Turntable bottom Multiple
    GameObject[] MultFather = new GameObject[20];
    // Turn table CurveParam
    float m_fCurveMid = 2f;
    float m_fCurveParam = 2f;
    /// <summary>
    /// Degrees per slot: 360 / 20 slots = 18, used to turn StopPos into an angle.
    /// </summary>
    float m_fRotateOffsetNow = 18f;
    /// <summary>
    /// Holds 180 until OnClickTurntable replaces it with the full spin in degrees; Update's curve
    /// reaches the negative of that value at m_fwRotateTime.
    /// </summary>
    float m_fRotateAngle = 180f;
    /// <summary>
    /// Spin length in seconds, and also the multiplier of 180° in the total spin.
    /// </summary>
    float m_fwRotateTime = 10;
    float m_fCurAngle;
    float m_fTime;
    /// <summary>
    /// Stays 0 until a spin is set up, which is how OnClickTurntable tells that it already ran.
    /// </summary>
    float m_fCurveScale;
    float m_fCurveOffset;
    MissionDB.MissionInfo m_myMission; 
    int BonusNum = 0;
    int StopPos = 0;
    List<string> MultLabelData;
    /// <summary>
    /// Sum of the multipliers of the slots listed as shown; multipliers "2,5,-1" with shown "1,2"
    /// give 5 and set HasJackpot.
    /// </summary>
    float AllMult = 0;
    bool HasJackpot;
   
    /// <summary>
    /// Total win minus the coin part; a total of 5000 with play cost 100 and AllMult 5 gives 4500.
    /// </summary>
    long JackPotBonus = 0;
    string JackpotType = "0";
    bool m_bCanSpin = false;
    bool EndToGetBonus = false;
    double AddSpeed;
    double BonusAll;
    double GoBonus;
    bool CanShowJackpotEff = false;
    float AddBonus = 0f;
    public AudioClip WheelSound;
    AudioSource m_wheelSound;
    AudioSource m_Source;

    AudioClip SurfCashBigAnim;
    AudioClip SurfCashWheelBgm;
    AudioClip EndWheelSound1;
    AudioClip EndWheelSound2;

    /// <summary>
    /// The parameter is unused; this only sets the alert backdrop alpha to 0.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
    }

    void Start()
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // Index 1 is only counted: its comma-separated entry count picks the finger and the
        // wheel's start offset.
        BonusNum = m_myMission.SurfCashTurntableAll[1].Split(',').Length;    
        JackpotType = m_myMission.SurfCashTurntableAll[2];
        List<string> BonusArr = new List<string>(m_myMission.SurfCashTurntableAll[3].Split(','));
        List<string> ShowArr = new List<string>(m_myMission.SurfCashTurntableAll[4].Split(','));
        // The first shown index is the slot the wheel stops on; int.Parse throws if it is not
        // numeric.
        StopPos = int.Parse(m_myMission.SurfCashTurntableAll[4].Split(',')[0]);
        // Needs BonusNum between 1 and Finger.Length.
        Finger[BonusNum - 1].SetActive(true);
        initSoundEff();
        for (int i = 0; i < MultFather.Length; i++)
        {
            MultFather[i] = transform.Find("AllTurntable/FatherPanel/main/Turntable/TurntableFather/MultMain/"+ i).gameObject;
        }
        // Three entries turn the slot ring by one 18° slot and two by half a slot; other counts
        // leave it at 0.
        if (BonusNum == 3)
        {
            TurntableFather.transform.localEulerAngles = new Vector3(0, 0, 18);
        }
        else if (BonusNum == 2)
        {
            TurntableFather.transform.localEulerAngles = new Vector3(0, 0, 9);
        }
        TurntableBg.spriteName = "zhuan" + JackpotType;
        for (int i = 0; i < BonusArr.Count; i++)
        {
            // -1 marks a jackpot slot drawn with sprites chosen by JackpotType; any other entry is
            // shown as text and must parse as a float if it is shown.
            if (BonusArr[i] != "-1")
            {
                MultFather[i].transform.Find("LabelFather").gameObject.SetActive(true);
                MultFather[i].transform.Find("SpriteFather").gameObject.SetActive(false);
                MultFather[i].transform.Find("LabelFather/mult").GetComponent<UILabel>().text = BonusArr[i];
                // Indexes are matched as strings, so a shown index must be written exactly as i
                // prints, such as 3 and not 03.
                if (ShowArr.Contains(i+""))
                {
                    AllMult = float.Parse(BonusArr[i]) + AllMult;
                }                     
            }
            else
            {
                MultFather[i].transform.Find("SpriteFather").gameObject.SetActive(true);
                MultFather[i].transform.Find("LabelFather").gameObject.SetActive(false);
                MultFather[i].transform.Find("SpriteFather/Sprite").GetComponent<UISprite>().spriteName = "jackpot" +JackpotType;
                MultFather[i].transform.Find("SpriteFather/conglang").GetComponent<UISprite>().spriteName = "jackpotbg" + JackpotType;
            
                if (ShowArr.Contains(i + ""))
                {
                    HasJackpot = true;
                }
            }
        }

        // Mirrors the same values onto slots 10 to 19, so BonusArr can hold at most 10 entries
        // before MultFather runs out.
        for (int i = 0; i < BonusArr.Count; i++)
        {
            if (BonusArr[i] != "-1")
            {
                MultFather[i + 10].transform.Find("LabelFather").gameObject.SetActive(true);
                MultFather[i + 10].transform.Find("SpriteFather").gameObject.SetActive(false);
                MultFather[i + 10].transform.Find("LabelFather/mult").GetComponent<UILabel>().text = BonusArr[i];
            }
            else
            {
                MultFather[i + 10].transform.Find("SpriteFather").gameObject.SetActive(true);
                MultFather[i + 10].transform.Find("LabelFather").gameObject.SetActive(false);
                MultFather[i + 10].transform.Find("SpriteFather/Sprite").GetComponent<UISprite>().spriteName = "jackpot" + JackpotType;
                MultFather[i + 10].transform.Find("SpriteFather/conglang").GetComponent<UISprite>().spriteName = "jackpotbg" + JackpotType;
            }
        }

        // JackpotType must also be a numeric index within SurfCashEffArr.
        SurfCashEffArr[int.Parse(JackpotType)].SetActive(true);
        Invoke("CreatSurfCashEffEnd",3f);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SurfCashBigAnim,false);
    }
    void CreatSurfCashEffEnd()
    {
        // Index 5 holds the whole win; the coin part is play cost times AllMult, and the rest is
        // shown as jackpot.
        JackPotBonus = (long)(long.Parse(m_myMission.SurfCashTurntableAll[5]) - m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * AllMult);
        AllBonus.text = long.Parse(m_myMission.SurfCashTurntableAll[5]).ToString("n0");
        JackpotBonus.text = JackPotBonus.ToString("n0");
        CoinsBonus.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * AllMult).ToString("n0");
        AllTurntable.SetActive(true);
        // Auto-spin fallback; OnClickTurntable cancels this timer when a tap gets there first.
        Invoke("OnClickTurntable", 5f);
    }
    


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        
    }
    
    void Update()
    {
        if (m_bCanSpin)
        {
            m_fTime += Time.deltaTime;
            // The offset makes the angle 0 at time 0 and the scale makes it reach -m_fRotateAngle
            // at 10 s; the slope of atan peaks at m_fCurveMid, so the wheel is fastest at 2 s and
            // slows over the last 8.
            if (m_fTime <= m_fwRotateTime)
            {
                m_fCurAngle = -m_fCurveScale * (Mathf.Atan((m_fTime - m_fCurveMid) / m_fCurveParam) - m_fCurveOffset);
                TurntableObj.transform.localEulerAngles = new Vector3(0, 0, m_fCurAngle);
            }
            else
            {
                // Clearing m_fTime and m_bCanSpin ends the spin; SpinEnd follows 1 s later.
                m_fTime = 0;
                m_bCanSpin = false;
                Invoke("SpinEnd", 1f);
                if (m_wheelSound != null)
                {
                    if (m_wheelSound.isPlaying)
                    {
                        m_wheelSound.Stop();
                    }
                }
            }
        }
        if (CanShowJackpotEff)
        {

            // Counts up by a third of the jackpot per second, about 3 s in all, and snaps to the
            // exact value once within 10; JackPotBonus/3 is integer division.
            if (JackPotBonus - AddBonus < 10)
            {
                AddBonus = JackPotBonus;
            }
            else
            {
                AddBonus = AddBonus + (JackPotBonus/3)*Time.deltaTime;
            }
            JackpotEffLabel.text = AddBonus.ToString("n0");

        }
    }

    void SpinEnd()
    {
        StopDiamondStartEff();
        // Plays the position tween backwards.
        Tf.Play(false);
        // A jackpot shows its counter for 5 s before JackpotEffEnd reveals the total; otherwise
        // the total appears after 2 s.
        if (HasJackpot == true)
        {
            JackpotBonusObj.SetActive(true);
            CanShowJackpotEff = true;
            Invoke("JackpotEffEnd",5);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound1, false);
        }
        else
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound2, false);
            Invoke("AllBonusLate", 2);
        }
    }

    void OnClickTurntable()
    {
        // A tap turns it before the wait ends; it turns once, since this overwrites m_fRotateAngle.
        if (m_fCurveScale != 0)
        {
            return;
        }
        CancelInvoke("OnClickTurntable");
        // With the defaults it gives
        // 180*10 = 1800° of spin plus 360 - 18*StopPos, which lands slot StopPos under the
        // pointer; for example StopPos 3 gives 1800 + 306 = 2106°.
        m_fRotateAngle = m_fRotateAngle * m_fwRotateTime + (360 - (m_fRotateOffsetNow) * StopPos);
        // At t=0 the bracket in Update is atan(-1)-atan(-1)=0, and at t=10 it is
        // atan(4)+0.785≈2.111 rad, so for StopPos 3 the scale is about 2106/2.111≈998.
        m_fCurveOffset = Mathf.Atan(-m_fCurveMid / m_fCurveParam);
        m_fCurveScale = m_fRotateAngle / (Mathf.Atan((m_fwRotateTime - m_fCurveMid) / m_fCurveParam) - m_fCurveOffset);
        m_bCanSpin = true;
        // The wheel sound and looping music start only when the effect setting is nonzero; the
        // spin runs either way.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
            PlayDiamondStartEff();
        }
    }

    void AllBonusLate()
    {
        AllBonusObj.SetActive(true);
    }

    void JackpotEffEnd()
    {
        JackpotBonusObj.SetActive(false);
        AllBonusObj.SetActive(true);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound2, false);
    }
    void OnClickClose()
    {
        // Credits the whole win from index 5 through OnlyAddCoinAdmin.
        if (StopPos != -1)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.SurfCashTurntableAll[5], "true");
        }
            // Runs after the credit event, which reads index 5 of this array.
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SurfCashTurntableAll = null;
            UnregisterObjEvent(this);
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);  
    }

    void initSoundEff()
    {
       
        // Each clip comes from the mission's resource pack; a missing clip stays null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "SurfCashBigAnim") != null)
        {
            SurfCashBigAnim = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "SurfCashBigAnim");
        }
        else
        {
            SurfCashBigAnim = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "SurfCashWheelBgm") != null)
        {
            SurfCashWheelBgm = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "SurfCashWheelBgm");
        }
        else
        {
            SurfCashWheelBgm = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "EndWheelSound1") != null)
        {
            EndWheelSound1 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "EndWheelSound1");
        }
        else
        {
            EndWheelSound1 = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "EndWheelSound2") != null)
        {
            EndWheelSound2 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "EndWheelSound2");
        }
        else
        {
            EndWheelSound2 = null;
        }
    }

    void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Looped music; the returned source is kept so StopDiamondStartEff can stop it.
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SurfCashWheelBgm, true);
        }
    }

    void StopDiamondStartEff()
    {
        // Checks the same effect setting as PlayDiamondStartEff, since m_Source is set only when
        // that setting was nonzero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }
}
