/*
 * Init keeps the distinct row numbers of cells holding WildIcon and arms a timer. Update then
 * turns one row per m_ChangeTime tick, lowest row first, and after the last row waits m_EndTime
 * before sending EndNtoNWild to the father given to Init. Until Init runs, Update does nothing,
 * because both phase flags start false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// N-to-N wild: every reel that shows a wild turns wild from top to bottom. The reels are swept
/// one after another, each cell's picture changed to the level's NtoNWild picture and its symbol
/// to wild, then SlotsRewardMgr (EndNtoNWild) continues the spin's presentation.
/// </summary>
public class NtoNWildMain_pre : ViewBase
{
    public GameObject WildEffPre;

    private const int WildIcon = 11;

    private GameObject m_Father;
    private List<int> m_Rows = new List<int>();
    private int m_RowGo = 0;
    private bool m_IfChange = false;
    private float m_ChangeTimeGo = 0;
    private float m_ChangeTime = 0.6f;
    private bool m_IfEnd = false;
    private float m_EndTimeGo = 0;
    private float m_EndTime = 1.0f;

    private AudioClip m_Audio;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        initSoundEff();
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;

        m_Rows.Clear();
        for (int i = 0; i < slotsDB.V_AllIconCount; i++)
        {
            int row = slotsDB.F_GetRowNum(i);
            // Each row is listed once however many wilds it holds: wilds in two cells of row 2 add
            // a single 2.
            if (slotsDB.F_GetIconIntByIndex(i) == WildIcon && !m_Rows.Contains(row))
            {
                m_Rows.Add(row);
            }
        }
        m_Rows.Sort();
        m_RowGo = 0;
        // Starting the timer full makes the first row turn on the first Update instead of one
        // interval later.
        m_ChangeTimeGo = m_ChangeTime;
        m_IfChange = true;
    }

    void Update()
    {
        if (m_IfChange)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo >= m_ChangeTime)
            {
                // The timer is reset to zero rather than reduced, so at most one row turns per
                // frame. Three rows turn at about 0, 0.6 and 1.2 seconds, and EndNtoNWild follows
                // near 2.8.
                m_ChangeTimeGo = 0;
                if (m_RowGo < m_Rows.Count)
                {
                    ChangeRow(m_Rows[m_RowGo]);
                    m_RowGo++;
                }
                else
                {
                    // With no wild rows this branch runs on the first frame, so the step still
                    // ends after m_EndTime.
                    m_IfChange = false;
                    m_IfEnd = true;
                }
            }
        }
        if (m_IfEnd)
        {
            m_EndTimeGo += Time.deltaTime;
            if (m_EndTimeGo >= m_EndTime)
            {
                m_IfEnd = false;
                m_Father.SendMessage("EndNtoNWild");
            }
        }
    }

    private void ChangeRow(int Row)
    {
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
        // The level names the wild picture the reel turns into; a non-number keeps the plain wild.
        int picture;
        if (!int.TryParse(slotsDB.V_NtoNWild, out picture))
        {
            picture = WildIcon;
        }
        // A row's cells are contiguous: a row that starts at cell 6 with 3 cells changes cells 6,
        // 7 and 8.
        int first = slotsDB.V_AddIconEachRow[Row];
        for (int i = first; i < first + slotsDB.V_IconEachRow[Row]; i++)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, i.ToString(), picture.ToString());
            // The stored symbol becomes the plain wild even when a different picture is shown.
            slotsDB.F_SetIconIntByIndex(i, WildIcon);
            if (WildEffPre != null)
            {
                GameObject eff = Instantiate(WildEffPre) as GameObject;
                eff.transform.parent = transform;
                Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
                eff.transform.localPosition = new Vector3(pos.x, pos.y, -1);
                eff.transform.localScale = Vector3.one;
            }
        }
        // One sound plays per row, only while effects are on.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Audio != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "NtoNWild");
    }
}
