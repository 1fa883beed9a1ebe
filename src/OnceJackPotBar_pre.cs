using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The once-jackpot bar over the reels: the Minor, Major and Grand jackpots counting to their
/// values at the current bet, and the collect row. On CollectSprite for this bar the collected
/// symbols fly from their cells into the row; when the collection pays (OnceRewardNum) the
/// jackpot pop-up opens, and afterwards SlotsWinLineMgr goes on (DiamondPointEnd).
/// </summary>
public class OnceJackPotBar_pre : ViewBase, EventHandler
{
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;
    public GameObject CollectSpriteIcon;
    public GameObject[] SpriteCollects;

    private MissionDB.MissionInfo m_myMission;

    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;

    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;

    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;

    private float speed = 3;

    private int m_PointNum = 0;
    private bool m_IfCollecting = false;

    private AudioClip m_CollectStartAudio;
    private AudioClip m_CollectFinishAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectSprite, this);

        initSoundEff();
        SetJackPotValue();
        ShowCollect();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            SetJackPotValue();
        }
        else if (EventId == EM_GAMEEVENT.CollectSprite)
        {
            // The sprite bar takes the same event; this bar answers only to its own number.
            if (Parameter1 == m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen.ToString())
            {
                StartCollect();
            }
        }
    }

    void Update()
    {
        MinorBonusGo = MoveTo(MinorBonusGo, MinorBonus, MinorSpeed);
        MajorBonusGo = MoveTo(MajorBonusGo, MajorBonus, MajorSpeed);
        GrandBonusGo = MoveTo(GrandBonusGo, GrandBonus, GrandSpeed);

        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }

    private void SetJackPotValue()
    {
        long playCost = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * playCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * playCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * playCost;

        MinorSpeed = GetSpeed(ref MinorBonusGo, MinorBonus);
        MajorSpeed = GetSpeed(ref MajorBonusGo, MajorBonus);
        GrandSpeed = GetSpeed(ref GrandBonusGo, GrandBonus);
    }

    private float GetSpeed(ref float ShowValue, long Target)
    {
        float jackSpeed = (Target - ShowValue) / speed;
        if (jackSpeed <= 0)
        {
            ShowValue = Target;
            return 0;
        }
        return jackSpeed;
    }

    private float MoveTo(float ShowValue, long Target, float jackSpeed)
    {
        if (Target - ShowValue < jackSpeed / 1000)
        {
            return Target;
        }
        return ShowValue + jackSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Lights one slot of the row per symbol collected so far (OnceCollectNum).
    /// </summary>
    private void ShowCollect()
    {
        for (int i = 0; i < SpriteCollects.Length; i++)
        {
            SpriteCollects[i].SetActive(i < m_myMission.OnceCollectNum);
        }
    }

    /// <summary>
    /// One pickup flies from each collected cell (OnceCollectPos) to the next free slot. Each
    /// reports EndWalletPoint when it lands; the collection ends with the last one, or after a
    /// while if a pickup never reports.
    /// </summary>
    private void StartCollect()
    {
        if (m_IfCollecting)
        {
            return;
        }
        m_IfCollecting = true;
        m_PointNum = 0;
        PlaySound(m_CollectStartAudio);

        string[] collectPos = m_myMission.OnceCollectPos;
        if (collectPos == null)
        {
            collectPos = m_ControlMgr.m_DBMgr.m_slotsDB.m_collectPosIndexStr.ToArray();
        }
        int slot = Mathf.Clamp(m_myMission.OnceCollectNum - 1, 0, SpriteCollects.Length - 1);
        Vector3 target = SpriteCollects.Length > 0 ? SpriteCollects[slot].transform.localPosition : Vector3.zero;
        for (int i = 0; i < collectPos.Length; i++)
        {
            int index;
            if (CollectSpriteIcon != null && int.TryParse(collectPos[i], out index))
            {
                CreateCollectPoint(m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index), target);
                m_PointNum++;
            }
        }
        if (m_PointNum == 0)
        {
            CollectEnd();
        }
        else
        {
            Invoke("CollectEnd", 3.0f);
        }
    }

    private void CreateCollectPoint(Vector3 Pos, Vector3 Target)
    {
        GameObject pointObj = Instantiate(CollectSpriteIcon) as GameObject;
        pointObj.name = "CollectSpriteIcon";
        pointObj.transform.parent = transform;
        pointObj.transform.localPosition = new Vector3(Pos.x * 0.9f - transform.localPosition.x, Pos.y * 0.9f - transform.localPosition.y, -1);
        pointObj.transform.localScale = Vector3.one;
        CollectSpriteIcon_pre pointScr = pointObj.GetComponent<CollectSpriteIcon_pre>();
        if (pointScr != null)
        {
            pointScr.F_Init(pointObj.transform.localPosition.x, pointObj.transform.localPosition.y, Target.x, Target.y);
        }
    }

    public void EndWalletPoint()
    {
        m_PointNum--;
        if (m_PointNum <= 0)
        {
            CollectEnd();
        }
    }

    void CollectEnd()
    {
        if (!m_IfCollecting)
        {
            return;
        }
        CancelInvoke("CollectEnd");
        m_IfCollecting = false;
        PlaySound(m_CollectFinishAudio);
        ShowCollect();
        if (m_myMission.OnceRewardNum > 0)
        {
            m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.OnceJackPotBonus, 1.0f, GetJackPotName(m_myMission.OnceRewardNum), gameObject, "OnceJackPotBonusEnd");
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
        }
    }

    /// <summary>
    /// The pop-up has paid OnceRewardNum; the row starts again empty.
    /// </summary>
    void OnceJackPotBonusEnd()
    {
        m_myMission.OnceRewardNum = 0;
        m_myMission.OnceCollectNum = 0;
        ShowCollect();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }

    /// <summary>
    /// The tier won is the one whose value is nearest the amount won.
    /// </summary>
    private string GetJackPotName(long Win)
    {
        string[] tierNames = { "Minor", "Major", "Grand" };
        long[] tierValues = { MinorBonus, MajorBonus, GrandBonus };
        int tier = 0;
        for (int i = 1; i < tierValues.Length; i++)
        {
            if (System.Math.Abs(tierValues[i] - Win) < System.Math.Abs(tierValues[tier] - Win))
            {
                tier = i;
            }
        }
        return tierNames[tier];
    }

    private void initSoundEff()
    {
        string misName = m_myMission.name;
        m_CollectStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "CollectStart");
        m_CollectFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "CollectFinish");
    }

    private void PlaySound(AudioClip Clip)
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && Clip != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(Clip, false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
