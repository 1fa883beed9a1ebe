/*
 * Finds the cells of the last spin that show the machine's mystery icon, puts a reveal effect on
 * each and plays the reveal sound if any cell matched. After ShowTime seconds it tells the father
 * object (EndReveal) once. Init must run first: it sets the father object and starts the timer
 * that Update counts. Each Init starts the timer again from zero, but effects made by an earlier
 * Init are not removed here.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The reveal: every cell showing the level's mystery symbol (V_Reveal) opens with a reveal
/// effect, then SlotsRewardMgr (EndReveal) continues the spin's presentation and removes this
/// object.
/// </summary>
public class RevealMain_pre : ViewBase
{
    public GameObject RevealEffPre;
    public float ShowTime = 2.0f;

    private GameObject m_Father;
    private List<int> m_RevealPos = new List<int>();
    private bool m_IfShow = false;
    private float m_ShowTimeGo = 0;

    private AudioClip m_Audio;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;

        int revealIcon;
        // If V_Reveal is not a number, the icon becomes -1, so a cell matches only if its result
        // icon is -1.
        if (!int.TryParse(slotsDB.V_Reveal, out revealIcon))
        {
            revealIcon = -1;
        }
        m_RevealPos.Clear();
        // Positions run over every reel, in the order of the result list: reel after reel, top to
        // bottom.
        for (int i = 0; i < slotsDB.V_AllIconCount; i++)
        {
            if (slotsDB.F_GetIconIntByIndex(i) == revealIcon)
            {
                m_RevealPos.Add(i);
                CreateRevealEff(i);
            }
        }
        initSoundEff();
        // The sound plays only when at least one cell matched, the effect setting is not 0 and the
        // pack has a "Reveal" clip.
        if (m_RevealPos.Count > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Audio != null)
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
                // The flag is cleared before the message is sent, so EndReveal goes out once per
                // Init.
                m_IfShow = false;
                m_Father.SendMessage("EndReveal");
            }
        }
    }

    private void CreateRevealEff(int Index)
    {
        if (RevealEffPre == null)
        {
            return;
        }
        GameObject effObj = Instantiate(RevealEffPre) as GameObject;
        effObj.name = "Reveal_" + Index;
        effObj.transform.parent = transform;
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(Index);
        effObj.transform.localPosition = new Vector3(pos.x, pos.y, -1);
        effObj.transform.localScale = Vector3.one;
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "Reveal");
    }
}
