using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the cells the spin named (V_ChangeWildIndex) into wilds: a wild animation on each cell,
/// the picture and the stored icon changed to the wild, then the reward panel is told; the panel
/// removes this object on the next spin.
/// </summary>
public class IconWildMain_pre : ViewBase
{
    public GameObject IconWildAnim;

    /// <summary>
    /// Seconds from the wild animations to the icon change, and from the change to the end.
    /// </summary>
    public float ChangeTime = 1f;
    public float EndTime = 1f;

    private GameObject m_Father;
    private List<int> m_ChangeIndex = new List<int>();

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        m_ChangeIndex = new List<int>(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex);

        for (int i = 0; i < m_ChangeIndex.Count; i++)
        {
            Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ChangeIndex[i]);
            GameObject wild = Instantiate(IconWildAnim) as GameObject;
            wild.name = "IconWild_" + m_ChangeIndex[i];
            wild.transform.parent = transform;
            wild.transform.localPosition = new Vector3(pos.x, pos.y, -1f);
            wild.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        AudioClip clip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "WildChanger");
        if (clip != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(clip, false);
        }

        Invoke("ChangeToWild", ChangeTime);
    }

    private void ChangeToWild()
    {
        // The picture is changed through the event and then the stored icon, so the reels and
        // the data end with the same icon (11 is the wild).
        for (int i = 0; i < m_ChangeIndex.Count; i++)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, m_ChangeIndex[i].ToString(), 11.ToString());
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(m_ChangeIndex[i], 11);
        }
        Invoke("ChangeEnd", EndTime);
    }

    private void ChangeEnd()
    {
        m_Father.SendMessage("EndIconWild");
    }
}
