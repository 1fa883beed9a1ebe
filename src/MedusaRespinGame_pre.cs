using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Medusa overlay over the reels: the cells held during a Medusa respin (lit by Openjihuo),
/// the respin title, the expanded reels of OpenLongIcon, and the shell pick bonus, which it opens
/// on MedusaGamePlay. When a respin series is over it clears the held cells and reports
/// MedusaReSpinEnd.
/// </summary>
public class MedusaRespinGame_pre : ViewBase, EventHandler
{
    public GameObject LockIconPre;
    public Transform LockIconFather;
    public GameObject ReSpinTitle;
    public GameObject[] jihuo;
    public GameObject LongIconPre;
    public float LongIconTime = 2.0f;

    private MissionDB.MissionInfo m_myMission;
    private GameConsole_pre gameConsole;

    private Dictionary<int, GameObject> m_LockIconDic = new Dictionary<int, GameObject>();
    private List<GameObject> m_LongIconList = new List<GameObject>();

    private AudioClip RespinTitle;
    private AudioClip Respinjihuo;
    private AudioClip LongIconAudio;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        GameObject consoleObj = GameObject.Find("GameConsole");
        if (consoleObj != null)
        {
            gameConsole = consoleObj.GetComponent<GameConsole_pre>();
        }
        RegisterEventHandle(EM_GAMEEVENT.MedusaGamePlay, this);
        RegisterEventHandle(EM_GAMEEVENT.MedusaReSpinTitle, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);

        initSoundEff();
        if (ReSpinTitle != null)
        {
            ReSpinTitle.SetActive(false);
        }
        CloseAlljihuo();
        // A machine opened in the middle of a respin shows its held cells at once.
        if (m_myMission.HasMedusaRespin)
        {
            CreatLockIcon();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.MedusaGamePlay)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MedusaRespinGameBonus);
        }
        else if (EventId == EM_GAMEEVENT.MedusaReSpinTitle)
        {
            StartMedusaReSpinTitle();
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            CleanLongIcon();
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            // The reply of the last respin turns HasMedusaRespin off; the held cells go with it.
            if (!m_myMission.HasMedusaRespin && m_LockIconDic.Count > 0)
            {
                CleanLockIcon();
                CloseAlljihuo();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MedusaReSpinEnd);
            }
        }
    }

    /// <summary>
    /// Lights the held cells for the next respin and switches the spin sound to the respin one.
    /// </summary>
    public void Openjihuo()
    {
        PlaySound(Respinjihuo);
        if (gameConsole != null)
        {
            if (gameConsole.m_SpinSource != null)
            {
                gameConsole.m_SpinSource.Stop();
            }
            gameConsole.m_SpinSource = null;
            gameConsole.InitScenceSpinEff();
        }
        CreatLockIcon();
        for (int i = 0; i < jihuo.Length; i++)
        {
            if (jihuo[i] != null)
            {
                jihuo[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the reels listed in ExpandingRowArr grown to full height, then lets SlotsWinLineMgr
    /// go on with the spin's presentation. The expanded reels stay until the next spin.
    /// </summary>
    public void OpenLongIcon()
    {
        string[] rows = m_myMission.ExpandingRowArr;
        m_myMission.ExpandingRowArr = null;
        CleanLongIcon();
        if (rows != null && LongIconPre != null)
        {
            SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
            for (int i = 0; i < rows.Length; i++)
            {
                int row;
                if (!int.TryParse(rows[i], out row) || row < 0 || row >= slotsDB.V_RowCount)
                {
                    continue;
                }
                GameObject longIcon = Instantiate(LongIconPre) as GameObject;
                longIcon.name = "LongIcon_" + row;
                longIcon.transform.parent = transform;
                Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(slotsDB.V_AddIconEachRow[row]);
                longIcon.transform.localPosition = new Vector3(pos.x, 0, -5);
                longIcon.transform.localScale = Vector3.one;
                m_LongIconList.Add(longIcon);
            }
        }
        PlaySound(LongIconAudio);
        Invoke("LongIconEnd", LongIconTime);
    }

    void LongIconEnd()
    {
        GameObject linePanel = GameObject.Find("LinePanel");
        if (linePanel != null)
        {
            linePanel.SendMessage("SpinEndShowWinRule");
        }
    }

    private void StartMedusaReSpinTitle()
    {
        PlaySound(RespinTitle);
        if (ReSpinTitle != null)
        {
            ReSpinTitle.SetActive(true);
        }
        Invoke("EndMedusaReSpinTitle", 2.5f);
    }

    void EndMedusaReSpinTitle()
    {
        if (ReSpinTitle != null)
        {
            ReSpinTitle.SetActive(false);
        }
    }

    /// <summary>
    /// One held cell per MedusaRespinLockPos entry, showing the held symbol MedusaRespinLockIcon.
    /// Cells already shown are kept.
    /// </summary>
    private void CreatLockIcon()
    {
        if (m_myMission.MedusaRespinLockPos == null || LockIconPre == null)
        {
            return;
        }
        for (int i = 0; i < m_myMission.MedusaRespinLockPos.Length; i++)
        {
            int index;
            if (!int.TryParse(m_myMission.MedusaRespinLockPos[i], out index) || m_LockIconDic.ContainsKey(index))
            {
                continue;
            }
            GameObject lockIcon = Instantiate(LockIconPre) as GameObject;
            lockIcon.name = "MedusaLock_" + index;
            lockIcon.transform.parent = LockIconFather != null ? LockIconFather : transform;
            lockIcon.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            lockIcon.transform.localScale = Vector3.one;
            UISprite iconSpr = lockIcon.GetComponentInChildren<UISprite>();
            if (iconSpr != null)
            {
                iconSpr.spriteName = m_myMission.MedusaRespinLockIcon.ToString();
                iconSpr.MakePixelPerfect();
            }
            m_LockIconDic.Add(index, lockIcon);
        }
    }

    private void CleanLockIcon()
    {
        foreach (GameObject lockIcon in m_LockIconDic.Values)
        {
            Destroy(lockIcon);
        }
        m_LockIconDic.Clear();
    }

    private void CleanLongIcon()
    {
        for (int i = 0; i < m_LongIconList.Count; i++)
        {
            Destroy(m_LongIconList[i]);
        }
        m_LongIconList.Clear();
    }

    private void CloseAlljihuo()
    {
        for (int i = 0; i < jihuo.Length; i++)
        {
            if (jihuo[i] != null)
            {
                jihuo[i].SetActive(false);
            }
        }
    }

    private void initSoundEff()
    {
        string misName = m_myMission.name;
        RespinTitle = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "RespinTitleAudio");
        Respinjihuo = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "RespinjihuoAudio");
        LongIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "LongIconAudio");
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
