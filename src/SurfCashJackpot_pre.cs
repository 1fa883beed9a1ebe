/*
 * Shows five jackpot values that count up smoothly toward targets computed from the current
 * mission and bet. Each target is a fixed part plus a per-bet part times V_PlayCost; InitScr and
 * every slotsResultOk or slotsInfoChange event recompute the targets and a per-second rate that
 * closes the gap in about speed (3) seconds. Update moves each shown value on by its rate and
 * writes all five labels every frame. CanSpin plays the panel's scale tween according to free-spin
 * state, and HasSurfCashTurntable spawns animated icons on the listed reel positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurfCashJackpot_pre : ViewBase, EventHandler
{
    SlotsAndRewardMgr slotsAndRewardMgr;
    MissionDB.MissionInfo m_myMission;

    public TweenScale SurfCashJackpotTS;
    public GameObject[] SurfCashIconAnim;
    public UILabel MiniValue;
    public UILabel MinorValue;
    public UILabel MajorValue;
    public UILabel GrandValue;
    public UILabel MegaValue;
    /// <summary>
    /// Keyed by the icon index string; it only deduplicates within one CreatSurfCashIcon call,
    /// since that method clears it at the end.
    /// </summary>
    Dictionary<string, GameObject> SurfCashIconObjAnimDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Values currently shown; they start at 0, so the first InitScr counts up from zero.
    /// </summary>
    float MiniBonusGo;
    float MinorBonusGo;
    float MajorBonusGo;
    float GrandBonusGo;
    float MegaBonusGo;

    /// <summary>
    /// Seconds a count-up takes; each rate is gap / speed.
    /// </summary>
    float speed = 3f;
    GameObject ThunderPlayObj;

    long MiniBonus;
    long MinorBonus;
    long MajorBonus;
    long GrandBonus;
    long MegaBonus;

    /// <summary>
    /// Per-second increase for each value; 0 when the target is not above the shown value.
    /// </summary>
    float MiniSpeed;
    float MinorSpeed;
    float MajorSpeed;
    float GrandSpeed;
    float MegaSpeed;
    public void InitScr(GameObject father)
    {
        safeUseDB();

        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.HasSurfCashTurntable, this);

        // E.g. OnceMini 1000, OnceMiniBase 20 and V_PlayCost 50 give a target of 2000.
        MiniBonus = m_myMission.OnceMini + m_myMission.OnceMiniBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MegaBonus = m_myMission.OnceMega + m_myMission.OnceMegaBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        // A target of 30000 from 0 gives 10000 per second, so about 3 s.
        MiniSpeed = (MiniBonus - MiniBonusGo) / speed;
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
        MegaSpeed = (MegaBonus - MegaBonusGo) / speed;

        // A lower or equal target gets no rate and the shown value jumps to it, so values never
        // count down.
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
        if (MegaSpeed <= 0)
        {
            MegaSpeed = 0;
            MegaBonusGo = MegaBonus;
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Same recomputation as InitScr; the count-up restarts from whatever is shown now.
        if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            MiniBonus = m_myMission.OnceMini + m_myMission.OnceMiniBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MegaBonus = m_myMission.OnceMega + m_myMission.OnceMegaBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

            MiniSpeed = (MiniBonus - MiniBonusGo) / speed;
            MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
            MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
            GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
            MegaSpeed = (MegaBonus - MegaBonusGo) / speed;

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
            if (MegaSpeed <= 0)
            {
                MegaSpeed = 0;
                MegaBonusGo = MegaBonus;
            }
        }
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            // During free spins the tween plays backwards; otherwise it plays forwards unless the
            // x scale is already exactly 1.1.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SurfCashJackpotTS.Play(false);
            }
            else
            {
                if (SurfCashJackpotTS.gameObject.transform.localScale.x != 1.1f)
                {
                    SurfCashJackpotTS.Play(true);
                }
            }
        }
        if (EventId == EM_GAMEEVENT.HasSurfCashTurntable)
        {
            CreatSurfCashIcon();
        }
    }

    void CreatSurfCashIcon()
    {
        // SurfCashTurntableAll[1] holds comma-separated icon indexes and [2] the index into
        // SurfCashIconAnim of the prefab to use.
        for (int i = 0; i < m_myMission.SurfCashTurntableAll[1].Split(',').Length; i++)
        {
            // A repeated index in the list, e.g. "3,3", makes only one icon.
            if (!SurfCashIconObjAnimDic.ContainsKey(m_myMission.SurfCashTurntableAll[1].Split(',')[i]))
            {
                int animIndex = int.Parse(m_myMission.SurfCashTurntableAll[2]);
                GameObject SurfCashIconObj = GameObject.Instantiate(SurfCashIconAnim[animIndex]) as GameObject;
                SurfCashIconObj.transform.SetParent(transform);
                SurfCashIconObj.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(m_myMission.SurfCashTurntableAll[1].Split(',')[i]));
                // Depth is 15 minus the icon index, so lower indexes draw above higher ones: index
                // 3 gets 12, index 10 gets 5.
                SurfCashIconObj.transform.Find("Icon").GetComponent<UISprite>().depth = 15 - int.Parse(m_myMission.SurfCashTurntableAll[1].Split(',')[i]);
                SurfCashIconObj.transform.localScale = Vector3.one;
                SurfCashIconObjAnimDic.Add(m_myMission.SurfCashTurntableAll[1].Split(',')[i], SurfCashIconObj);
            }
        }

        // After clearing, a later event spawns icons again for the same indexes.
        SurfCashIconObjAnimDic.Clear();
    }

    void Update()
    {
        // Snaps to the target once the gap falls below one thousandth of the rate; at 10000 per
        // second that is under 10. With a rate of 0 the gap is already 0, so the add below changes
        // nothing.
        if (MiniBonus - MiniBonusGo < MiniSpeed / 1000.0f)
        {
            MiniBonusGo = MiniBonus;
        }
        else
        {
            MiniBonusGo += (MiniSpeed * Time.deltaTime);
        }

        if (MinorBonus - MinorBonusGo < MinorSpeed / 1000.0f)
        {
            MinorBonusGo = MinorBonus;
        }
        else
        {
            MinorBonusGo += (MinorSpeed * Time.deltaTime);
        }

        if (MajorBonus - MajorBonusGo < MajorSpeed / 1000.0f)
        {
            MajorBonusGo = MajorBonus;
        }
        else
        {
            MajorBonusGo += (MajorSpeed * Time.deltaTime);
        }

        if (GrandBonus - GrandBonusGo < GrandSpeed / 1000.0f)
        {
            GrandBonusGo = GrandBonus;
        }
        else
        {
            GrandBonusGo += (GrandSpeed * Time.deltaTime);
        }

        if (MegaBonus - MegaBonusGo < MegaSpeed / 1000.0f)
        {
            MegaBonusGo = MegaBonus;
        }
        else
        {
            MegaBonusGo += (MegaSpeed * Time.deltaTime);
        }

        // n0 rounds to whole numbers with group separators in the current culture, e.g. 12345.6
        // shows as 12,346 in en-US.
        MiniValue.text = MiniBonusGo.ToString("n0");
        MinorValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
        MegaValue.text = MegaBonusGo.ToString("n0");
    }
    void OnDestroy()
    {
        // Stops event delivery once the object is destroyed.
        UnregisterObjEvent(this);
    }
}
