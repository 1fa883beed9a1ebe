/*
 * Init places one marker on each cell listed in V_PositionBonusPos, each labelled with the same
 * V_PositionBonusBonusOne amount. It plays the level's PositionBonus sound once and starts a
 * timer. Update sends EndPositionBonus to the father once ShowTime has passed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The position bonus (hero card bonus): each bonus cell of this spin (V_PositionBonusPos) gets a
/// marker with the bonus it pays, shown for ShowTime, then SlotsRewardMgr (EndPositionBonus)
/// continues the spin's presentation and removes this object.
/// </summary>
public class PositionBonusMain_pre : ViewBase
{
    public GameObject BonusPre;
    public float ShowTime = 2.5f;

    private GameObject m_Father;
    private List<GameObject> m_BonusList = new List<GameObject>();
    private bool m_IfShow = false;
    private float m_ShowTimeGo = 0;

    private AudioClip m_Audio;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
        // An empty list places no markers, yet the timer still runs and the step ends after
        // ShowTime.
        for (int i = 0; i < slotsDB.V_PositionBonusPos.Count; i++)
        {
            CreateBonus(slotsDB.V_PositionBonusPos[i], slotsDB.V_PositionBonusBonusOne);
        }
        initSoundEff();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Audio != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
        m_ShowTimeGo = 0;
        m_IfShow = true;
    }

    void Update()
    {
        if (m_IfShow)
        {
            m_ShowTimeGo += Time.deltaTime;
            if (m_ShowTimeGo >= ShowTime)
            {
                // The flag is cleared before the message, so later frames do not send it again.
                m_IfShow = false;
                m_Father.SendMessage("EndPositionBonus");
            }
        }
    }

    private void CreateBonus(int Index, float Bonus)
    {
        // Without a prefab the cells get no markers, but the timing and the end message are
        // unchanged.
        if (BonusPre == null)
        {
            return;
        }
        GameObject bonusObj = Instantiate(BonusPre) as GameObject;
        bonusObj.name = "PositionBonus_" + Index;
        bonusObj.transform.parent = transform;
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(Index);
        bonusObj.transform.localPosition = new Vector3(pos.x, pos.y, -1);
        // Scale is set after reparenting so the marker is drawn at unit scale under this object.
        bonusObj.transform.localScale = Vector3.one;
        UILabel bonusLab = bonusObj.GetComponentInChildren<UILabel>();
        if (bonusLab != null)
        {
            // The amount is grouped with no decimals: a bonus of 1500 shows as 1,500 under a
            // culture that uses comma separators.
            bonusLab.text = Bonus.ToString("n0");
        }
        m_BonusList.Add(bonusObj);
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "PositionBonus");
    }
}
