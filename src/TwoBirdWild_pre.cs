/*
 * Runs as a two-stage timer in Update: a flight that moves each bird from its recorded start to
 * its reel over FlyTime, then a one-second wait after the reels are rewritten before
 * SlotsWinLineMgr is resumed. InitScr must run first, since it records the birds' start positions
 * and loads the sounds the later steps play. Wild effects spawned on the changed cells stay until
 * the next StartSpin clears them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The two wild birds over the reels. On hasTwoBirdWild each bird flies to one of this spin's
/// reels (V_FlyRankNum) and turns it wild, then SlotsWinLineMgr goes on (TwoBirdWildOK).
/// FlyOneEff plays a single bird's flight for the one-bird change-wild effect.
/// </summary>
public class TwoBirdWild_pre : ViewBase, EventHandler
{
    public GameObject[] BirdObj;
    public GameObject OneBirdEff;
    public GameObject WildEffPre;
    public float FlyTime = 1.0f;

    private const int WildIcon = 11;

    /// <summary>
    /// The reels of the current flight; FlyEnd walks this list, not the DB's, which StartFly has
    /// already emptied.
    /// </summary>
    private List<int> m_FlyRows = new List<int>();
    private List<GameObject> m_EffList = new List<GameObject>();
    private Vector3[] m_BirdStart;
    private Vector3[] m_BirdEnd;
    private bool m_IfFly = false;
    private float m_FlyTimeGo = 0;
    private bool m_IfEnd = false;
    private float m_EndTimeGo = 0;
    /// <summary>
    /// Seconds between the reels turning wild and TwoBirdWildOK being called.
    /// </summary>
    private float m_EndTime = 1.0f;

    private AudioClip m_FlyAudio;
    private AudioClip m_WildAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.hasTwoBirdWild, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        initSoundEff();

        // Sized to BirdObj, so bird i always has a start and an end slot.
        m_BirdStart = new Vector3[BirdObj.Length];
        m_BirdEnd = new Vector3[BirdObj.Length];
        for (int i = 0; i < BirdObj.Length; i++)
        {
            m_BirdStart[i] = BirdObj[i].transform.localPosition;
            BirdObj[i].SetActive(false);
        }
        if (OneBirdEff != null)
        {
            OneBirdEff.SetActive(false);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.hasTwoBirdWild)
        {
            StartFly();
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            CleanWildEff();
        }
    }

    public void FlyOneEff()
    {
        if (OneBirdEff != null)
        {
            // Turning the effect off and on again restarts it even while it still shows.
            OneBirdEff.SetActive(false);
            OneBirdEff.SetActive(true);
        }
        PlaySound(m_FlyAudio);
        // Cancelling the pending hide means repeated calls keep the bird shown until 2 s after the
        // last call.
        CancelInvoke("EndOneEff");
        Invoke("EndOneEff", 2.0f);
    }

    void EndOneEff()
    {
        if (OneBirdEff != null)
        {
            OneBirdEff.SetActive(false);
        }
    }

    /// <summary>
    /// The reels are taken from the DB list and the list is emptied, so SlotsWinLineMgr does not
    /// start the birds again when it walks its checks anew.
    /// </summary>
    private void StartFly()
    {
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
        m_FlyRows.Clear();
        m_FlyRows.AddRange(slotsDB.V_FlyRankNum);
        slotsDB.V_FlyRankNum.Clear();

        for (int i = 0; i < BirdObj.Length; i++)
        {
            BirdObj[i].SetActive(false);
            BirdObj[i].transform.localPosition = m_BirdStart[i];
            // Setting each end to its start keeps a bird without a valid reel in place, so the
            // shared lerp in Update leaves it still.
            m_BirdEnd[i] = m_BirdStart[i];
        }
        // Only as many reels as there are birds get one; a reel outside 0 to V_RowCount - 1 is
        // skipped and its bird stays hidden.
        for (int i = 0; i < m_FlyRows.Count && i < BirdObj.Length; i++)
        {
            int row = m_FlyRows[i];
            if (row < 0 || row >= slotsDB.V_RowCount)
            {
                continue;
            }
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(slotsDB.V_AddIconEachRow[row]);
            // The bird ends over the reel's first cell at y 0, keeping its own depth.
            m_BirdEnd[i] = new Vector3(pos.x, 0, m_BirdStart[i].z);
            BirdObj[i].SetActive(true);
        }
        PlaySound(m_FlyAudio);
        m_FlyTimeGo = 0;
        m_IfFly = true;
    }

    void Update()
    {
        if (m_IfFly)
        {
            m_FlyTimeGo += Time.deltaTime;
            // t runs from 0 to 1 over FlyTime: with FlyTime 1 and 0.25 s gone, the birds are a
            // quarter of the way there.
            float t = Mathf.Clamp01(m_FlyTimeGo / FlyTime);
            for (int i = 0; i < BirdObj.Length; i++)
            {
                BirdObj[i].transform.localPosition = Vector3.Lerp(m_BirdStart[i], m_BirdEnd[i], t);
            }
            if (t >= 1f)
            {
                // Clearing the flag before FlyEnd makes the reel change happen once per flight.
                m_IfFly = false;
                FlyEnd();
            }
        }
        if (m_IfEnd)
        {
            m_EndTimeGo += Time.deltaTime;
            if (m_EndTimeGo >= m_EndTime)
            {
                m_IfEnd = false;
                // If no LinePanel is found, the wait ends without resuming SlotsWinLineMgr.
                GameObject linePanel = GameObject.Find("LinePanel");
                if (linePanel != null)
                {
                    linePanel.GetComponent<SlotsWinLineMgr>().TwoBirdWildOK();
                }
            }
        }
    }

    /// <summary>
    /// Every cell of each reel a bird reached becomes wild, in the picture and in the DB.
    /// </summary>
    private void FlyEnd()
    {
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
        for (int i = 0; i < m_FlyRows.Count; i++)
        {
            int row = m_FlyRows[i];
            if (row < 0 || row >= slotsDB.V_RowCount)
            {
                continue;
            }
            int first = slotsDB.V_AddIconEachRow[row];
            // A reel's cells run from its first index for V_IconEachRow[row] cells: a first index
            // of 8 with 4 cells gives indexes 8 to 11.
            for (int index = first; index < first + slotsDB.V_IconEachRow[row]; index++)
            {
                // The picture is changed by event and the DB value is written next, so the shown
                // icon and the stored one agree.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, index.ToString(), WildIcon.ToString());
                slotsDB.F_SetIconIntByIndex(index, WildIcon);
                CreateWildEff(index);
            }
        }
        for (int i = 0; i < BirdObj.Length; i++)
        {
            BirdObj[i].SetActive(false);
            BirdObj[i].transform.localPosition = m_BirdStart[i];
        }
        PlaySound(m_WildAudio);
        m_EndTimeGo = 0;
        m_IfEnd = true;
    }

    private void CreateWildEff(int Index)
    {
        if (WildEffPre == null)
        {
            return;
        }
        // Nothing is spawned when no effect prefab is set.
        GameObject eff = Instantiate(WildEffPre) as GameObject;
        eff.transform.parent = transform;
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(Index);
        // Placed at the cell's position and kept in m_EffList, so CleanWildEff can remove it at
        // the next StartSpin.
        eff.transform.localPosition = new Vector3(pos.x, pos.y, -1);
        eff.transform.localScale = Vector3.one;
        m_EffList.Add(eff);
    }

    private void CleanWildEff()
    {
        for (int i = 0; i < m_EffList.Count; i++)
        {
            Destroy(m_EffList[i]);
        }
        m_EffList.Clear();
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_FlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "BirdFly");
        m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "WildChanger");
    }

    private void PlaySound(AudioClip Clip)
    {
        // Sounds play only with effects on (V_Effect not 0) and a clip found in the mission's
        // pack, and each plays once, not looped.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && Clip != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(Clip, false);
        }
    }

    void OnDestroy()
    {
        // Unregistering stops the event manager from calling this handler after it is destroyed.
        UnregisterObjEvent(this);
    }
}
