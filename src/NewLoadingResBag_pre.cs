/*
 * Shows a bet chooser for the current mission. `Start` rebuilds the shared `m_Multiple` and
 * `m_MultipleOld` lists, then fills up to one button slot per `btc` entry and locks slots whose
 * level is above the player's. A bet click blocks all input, stores the multiplier and, 0.2 s
 * later, calls `CanLoadEnd`. `CanLoadEnd` records the mission and pack fields and arms a short
 * timer in `Update` that switches scenes. Closing plays the scale tween backwards and reports
 * `forgo` after 0.5 s.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bet-level chooser: fills the bet lists for the mission, locks bets above the player's level,
/// then enters through the Loading scene, which loads the pack fields set here.
/// </summary>
public class NewLoadingResBag_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] ClickBetDisable;
    public UILabel[] ClickBetLable;
    public UILabel[] LockLable;
    public GameObject[] Lock;
    public GameObject[] JackPotBet;
    public UILabel[] UnlockLable;
    public GameObject LockAll;

    /// <summary>
    /// Multipliers parsed from `btc`, indexed the same way as the button slot arrays.
    /// </summary>
    List<int> m_selMultList = new List<int>();
    /// <summary>
    /// Set by `CanLoadEnd` and polled by `Update`, which changes scene once more than
    /// `m_delayEnterTime` seconds of frame time have built up.
    /// </summary>
    bool m_delayEnter = false;
    float m_delayEnterTimeGo = 0;
    float m_delayEnterTime = 0.1f;
    public AudioClip EnterSound;
    string[] canUseBit;
    public void F_ShowAlert(string Parameter)
    {
        // Sets the backdrop alpha to 0.9. The enter sound plays only when the effect setting is
        // non-zero.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.9f);
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// Runs through `Invoke` after the 0.5 s close tween, so the alert result is reported only once
    /// the shrink has played.
    /// </summary>
    public void CloseEnd()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    public void OnClickClose()
    {
        GetComponent<TweenScale>().Play(false);
        Invoke("CloseEnd", 0.5f);
    }

    void Start()
    {
        safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
        {
            JackPotBet[0].SetActive(true);
            JackPotBet[1].SetActive(true);
            JackPotBet[2].SetActive(true);
        }

        #region  取精細度(無法玩心關卡)
        // A non-empty `NewBet` is a comma list of longs that replaces both bet lists. For example
        // "100,200" gives [100, 200] in each list. Otherwise both lists are copied from the `...2`
        // lists, indexed by `m_Multiple2`'s count, so `m_MultipleOld2` must be at least that long.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            canUseBit = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet.Split(',');
            for (int i = 0; i < canUseBit.Length; i++)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(long.Parse(canUseBit[i]));
                m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(long.Parse(canUseBit[i]));
            }
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Count; i++)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2[i]);
                m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2[i]);
            }
            m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
        }
        #endregion
        #region   取icon顯示需使用精細度和解鎖等級
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc != string.Empty)
        {
            string[] UseBetAndLv = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc.Split(',');
            for (int i = 0; i < UseBetAndLv.Length; i++)
            {
                // Each `btc` entry has the form "level-multiplier". For example, "5-2" with
                // `OpenRule` 1000 shows "PLAY 2,000" and "UNLOCKS AT LEVEL 5", and it locks the
                // slot while `V_Level` is below 5.
                m_selMultList.Add(int.Parse(UseBetAndLv[i].Split('-')[1]));
                long bet = m_selMultList[i] * m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule;
                ClickBetLable[i].text = "PLAY " + bet.ToString("n0");
                LockLable[i].text = string.Format(UseBetAndLv[i].Split('-')[0]);
                UnlockLable[i].text = "UNLOCKS AT LEVEL " + UseBetAndLv[i].Split('-')[0];
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level < int.Parse(UseBetAndLv[i].Split('-')[0]))
                {
                    Lock[i].SetActive(true);
                    ClickBetDisable[i].SetActive(true);
                }
            }
        }
        else
        {
            // With no `btc`, `m_selMultList` stays empty and no slot labels are filled.
            m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
        }
        #endregion 
    }

    void Update()
    {
        if (m_delayEnter)
        {
            m_delayEnterTimeGo += Time.deltaTime;
            if (m_delayEnterTimeGo > m_delayEnterTime)
            {
                #region  延遲進入遊戲迴圈
                m_delayEnter = false;
                m_delayEnterTimeGo = 0;
                m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoadingStart();
                m_ControlMgr.m_EventMgr.SendEvent((EM_GAMEEVENT.ChangeSound), "0", null);
                // Reached only once per arming, because the flag and timer are reset above. The
                // scene change follows the timing-track call and the `ChangeSound` event.
                m_ControlMgr.m_DBMgr.F_ChangeScence("Loading");
                #endregion
            }
        }
    }

    /// <summary>
    /// `LockAll` blocks further clicks, and the other three slots are greyed out. Needs at least
    /// four `btc` entries so that index 3 exists. `CanLoadEnd` runs 0.2 s later.
    /// </summary>
    public void SetBetClick3()
    {
        LockAll.SetActive(true);
        ClickBetDisable[0].SetActive(true);
        ClickBetDisable[1].SetActive(true);
        ClickBetDisable[2].SetActive(true);
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[3]);
        Invoke("CanLoadEnd", 0.2f);
    }
    /// <summary>
    /// Same pattern as slot 3, for slot 2.
    /// </summary>
    public void SetBetClick2()
    {
        LockAll.SetActive(true);
        ClickBetDisable[0].SetActive(true);
        ClickBetDisable[1].SetActive(true);
        ClickBetDisable[3].SetActive(true);
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[2]);
        Invoke("CanLoadEnd", 0.2f);
    }
    /// <summary>
    /// Same pattern, for slot 1.
    /// </summary>
    public void SetBetClick1()
    {
        LockAll.SetActive(true);
        ClickBetDisable[0].SetActive(true);
        ClickBetDisable[2].SetActive(true);
        ClickBetDisable[3].SetActive(true);
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[1]);
        Invoke("CanLoadEnd", 0.2f);
    }
    /// <summary>
    /// Same pattern, for slot 0.
    /// </summary>
    public void SetBetClick0()
    {
        LockAll.SetActive(true);
        ClickBetDisable[1].SetActive(true);
        ClickBetDisable[2].SetActive(true);
        ClickBetDisable[3].SetActive(true);
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[0]);
        Invoke("CanLoadEnd", 0.2f);
    }
    /// <summary>
    /// Entry is armed only when `V_WantEnterMission` is -1, so a mission already chosen is not
    /// overwritten. The popup closes in either case. For a mission named "Foo" with `IconType` 2,
    /// `PackNameRes` is "Foo_2" and `PackPath` is "ms2/Foo.ab".
    /// </summary>
    void CanLoadEnd()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
        m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission == -1)
        {
            m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Index;

            m_delayEnter = true;

            m_ControlMgr.m_DBMgr.Packindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Index;
            m_ControlMgr.m_DBMgr.PackName = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.name;
            m_ControlMgr.m_DBMgr.PackNameRes = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.name + "_" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.IconType;
            m_ControlMgr.m_DBMgr.PackPath = "ms2/" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.name + ".ab";
        }

        OnClickClose();
    }
    /// <summary>
    /// Shows slot 3's unlock-level label for 3 s. Repeated clicks queue more hide calls, and the
    /// earliest one hides the label.
    /// </summary>
    void ClickLock3()
    {
        UnlockLable[3].enabled = true;
        Invoke("CloseLock3", 3f);
    }
    void ClickLock2()
    {
        UnlockLable[2].enabled = true;
        Invoke("CloseLock2", 3f);
    }
    void ClickLock1()
    {
        UnlockLable[1].enabled = true;
        Invoke("CloseLock1", 3f);
    }
    void ClickLock0()
    {
        UnlockLable[0].enabled = true;
        Invoke("CloseLock0", 3f);
    }
    /// <summary>
    /// Scheduled by `ClickLock3` to hide the label again.
    /// </summary>
    void CloseLock3()
    {
        UnlockLable[3].enabled = false;
    }
    void CloseLock2()
    {
        UnlockLable[2].enabled = false;
    }
    void CloseLock1()
    {
        UnlockLable[1].enabled = false;
    }
    void CloseLock0()
    {
        UnlockLable[0].enabled = false;
    }
}
