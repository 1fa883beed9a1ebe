/*
 * Shows the count of saved respin bets and plays the multiplier feature of a slot mission. InitScr
 * registers three events and loads the sound. It then reapplies the bet through CountUseBet,
 * costNeedUseInfo and CheckRespinSave when no free spins remain, no free selection is pending and
 * saved respins exist; EndFreeSpin with "1" does the same. SoaringEagleMutil spawns one multiplier
 * prefab, and three seconds later MutilEnd removes it and notifies the LinePanel's
 * SlotsWinLineMgr.
 */
using UnityEngine;

public class SoaringEaglePlayer_pre : ViewBase, EventHandler {
    private SlotsAndRewardMgr slotsAndRewardMgr;
    private MissionDB.MissionInfo m_myMission;


    public UILabel RespinNum;

    public GameObject[] MutilPre;

    private int MutilNum;
    private GameObject MutilObj;

    private AudioClip m_Audio;
    private AudioSource m_Source;

    public void InitScr(GameObject father) {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();

        RegisterEventHandle(EM_GAMEEVENT.SoaringEagleMutil, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        InitBG();
        initSoundEff();
        SetRespinNum(m_myMission.SaveRespinBet.Count);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && !m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel && m_myMission.SaveRespinBet.Count > 0)
        {
            SetBet();
            m_ControlMgr.m_DBMgr.m_slotsDB.CheckRespinSave();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.SoaringEagleMutil) {
            CreatMutil();
        }

        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            // Refreshes the respin count and clears UockSpin at the start of every spin.
            SetRespinNum(m_myMission.SaveRespinBet.Count);
            m_ControlMgr.m_DBMgr.m_slotsDB.UockSpin = false;
        }
        if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            if (Parameter1 == "1"&& m_myMission.SaveRespinBet.Count>0)
            {
                SetBet();
                m_ControlMgr.m_DBMgr.m_slotsDB.CheckRespinSave();
            }
        }
    }

    public void SetRespinNum(int index)
    {
        // Any count of zero or less shows "0".
        if(index>0)
        {
            RespinNum.text = index.ToString();
        }
        else
        {
            RespinNum.text = "0";
        }
    }

    void SetBet()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
        m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
    }

    void CreatMutil()
    {
        // Maps the multiplier to a prefab index: 5, 8, 18, 38 and 88 pick entries 0 to 4, so
        // MutilPre needs five prefabs in that order. Example: V_MutilNum 18 spawns MutilPre[2].
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum)
        {
            case 5:
                MutilNum = 0;
                break;
            case 8:
                MutilNum = 1;
                break;
            case 18:
                MutilNum = 2;
                break;
            case 38:
                MutilNum = 3;
                break;
            case 88:
                MutilNum = 4;
                break;
        }
        // The multiplier is set back to 1 once read, before the effect appears.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum = 1;
        MutilObj = GameObject.Instantiate(MutilPre[MutilNum]);
        MutilObj.transform.SetParent(transform);
        MutilObj.transform.localPosition = new Vector3(0, 0, -50);
        MutilObj.transform.localScale = new Vector3(1, 1, 1);
        // Invoke finds MutilEnd by name, so renaming it silently stops the cleanup.
        Invoke("MutilEnd", 3);

        PlayDiamondStartEff();
    }

    void MutilEnd()
    {
        if (MutilObj != null)
        {
            Destroy(MutilObj);
        }
        // GameObject.Find only matches an active object named LinePanel; if none exists, the
        // component call on the null result throws.
        GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().CheckSoaringEaglePlayOK();
    }

    #region 声音
    void initSoundEff()
    {
        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "SMMultBG") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "SMMultBG");
        }
        else
        {
            m_Audio = null;
        }
    }

    void PlayDiamondStartEff()
    {
        // The sound plays only when the effect setting is non-zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
    }
    #endregion

    private void InitBG()
    {
        
    }

    void OnDestroy() {
        UnregisterObjEvent(this);
    }
}
