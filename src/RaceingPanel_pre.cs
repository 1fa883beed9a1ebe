/*
 * Drives the race-mode game panel. Start subscribes to five game events and zeroes the session
 * counters kept on m_PhoneHelper. Update adds play time, asks RaceDB about race opening every 25
 * seconds while the race is closed, and handles the Escape key. Events toggle the back-home effect
 * and show or hide the race UI as race data arrives. Leaving for the lobby first checks free
 * spins, novice state and the player's reward rank, then logs a session record, resets the
 * counters and loads the "Scence" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DicPath = System.Collections.Generic.Dictionary<string, string>;
using DicText = System.Collections.Generic.Dictionary<int, string>;
using Hashtable = System.Collections.Hashtable;
using ArrayList = System.Collections.ArrayList;

public class RaceingPanel_pre : ViewBase, EventHandler
{
    public GameObject BackHomeEff;
    public GameObject HideminiDownObj;
    public GameObject HideminiUpObj;
    public TweenPosition ShowHideAnim3;
    public TweenScale ShowHideAnim2;
    public TweenPosition ShowHideAnim;
    public RaceNoFBLoginPanel_pre NoFBLogin;
    public RaceStartRacePanel_pre StartRacePanel;
    public RaceMorePanel_pre MorePanelControl;//更多界面的控制
    public UISprite HideBtnBackImg;
    public UISprite MoreBtnImg;
    public GameObject NewRace;
    public UISprite RaceingImg;
    public GameObject RaceHomeBtn;
    public GameObject NoRaceHomeBtn;
    public GameObject RankBtn;
    public GameObject raceObj;
    public GameObject RaceLeftRight;
    public GameObject Race2X;
    public BoxCollider Race2XBox;
    public GameObject Race2XEff;
    /// <summary>
    /// Seconds since the last race-open check, compared against m_delayTime.
    /// </summary>
    float m_delayTimeGo = 0f;//延时更新节点
    /// <summary>
    /// Gates the periodic check; nothing in this class sets it to false.
    /// </summary>
    bool m_IfRaceCheck = true;
    float m_delayTime = 25f;
    /// <summary>
    /// True while OnClickShowHide has the other panels collapsed.
    /// </summary>
    bool m_isHide = false;
    /// <summary>
    /// True while OnClickMore has the more panel expanded.
    /// </summary>
    bool m_isOpen = false;
    string m_upSprName = "hideOther";
    string m_DownSprName = "ShowAllBtn";
    string m_OpenMore = "ShowAllBtn2";
    string m_CloseMore = "hideOther2";
    public AudioClip EnterSound;
    public GameObject RaceNotice;
    /// <summary>
    /// Set by the SpinEnd event. Until a spin has ended, both back-home methods do nothing.
    /// </summary>
    private bool m_IsCanGoBackHome = false;
    /// <summary>
    /// Raised by the timer and consumed later in the same Update, so F_GetRaceOpen is called at
    /// most once per period.
    /// </summary>
    private bool m_IsNeedCheckRaceOpen = false;
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceOpenValue, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
        m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
        m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
        m_ControlMgr.m_PhoneHelper.AllPlayTime = 0f;
    }

    void Update()
    {
        // Play time grows in every frame the panel is active, including while alerts are open. It
        // is logged as whole seconds when leaving.
        m_ControlMgr.m_PhoneHelper.AllPlayTime += Time.deltaTime;
        if (m_IfRaceCheck)
        {
            m_delayTimeGo += Time.deltaTime;
            if (m_delayTimeGo > m_delayTime)
            {
                // The counter restarts at zero and discards the time past 25 seconds, so checks
                // come slightly more than 25 seconds apart.
                m_delayTimeGo = 0;
                if (!m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
                {
                    m_IsNeedCheckRaceOpen = true;
                }
            }
        }
        // Escape is ignored while free spins remain.
        if (Input.GetKeyDown(KeyCode.Escape)&& m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum<=0)
        {
            // An open alert takes the Escape press first and is closed through the EscCloseAlert
            // event instead of a new alert opening.
            if(m_ControlMgr.m_AlertMgr.F_IsHasAlert())
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null, null);
            }
           else if(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()) != null )//出队提示
            {
                // In an open race, a player ranked within the reward places gets the GoOutRank
                // warning. For example, with 5 reward places, rank "3" warns and rank "6" does
                // not. The rank is parsed with int.Parse, so it must be an integer string.
                if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace && int.Parse( m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank)<= m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum)
                {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoOutRank, string.Empty, null, string.Empty);
                }
                else
                {
                    // The alert receives this object and the method name BockToLabby, which leaves
                    // only when the last alert result is OK.
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobby, string.Empty, this.gameObject, "BockToLabby");
                }
            }
            else
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobby, string.Empty, this.gameObject, "BockToLabby");
            }

        }
        if (m_IsNeedCheckRaceOpen)
        {
            m_IsNeedCheckRaceOpen = false;
            m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceOpen();
        }
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // StartSpin and CanSpin share one rule: the back-home effect is hidden while free spins
        // remain and shown otherwise.
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                BackHomeEff.SetActive(false);
            }
            else
            {
                BackHomeEff.SetActive(true);
            }
        }
        else if(EventId == EM_GAMEEVENT.CanSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                BackHomeEff.SetActive(false);
            }
            else
            {
                BackHomeEff.SetActive(true);
            }
        }
        else if (EventId == EM_GAMEEVENT.RaceInfoChange)
        {
            CheckPanelShow();
        } 
        else if (EventId == EM_GAMEEVENT.RaceOpenValue)
        {
            CheckRaceNeedInfo();
        }
        else if(EventId == EM_GAMEEVENT.SpinEnd)
        {
            // Only this line sets the flag, and nothing in this class clears it.
            m_IsCanGoBackHome = true;
        }
    }

    void BockToLabby()
    {
        if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal== EM_AlertRetVal.OK)
        {
            OnClickBackHome();
        }
    }
    //回到主界面
    private void OnClickBackHome()
    {  
        // Free spins block every later step, including the HasCheckMission reset below.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            return;
        }
        //由于回到主界面会重新请求刷新状态
        m_ControlMgr.m_PhoneHelper.HasCheckMission = false;
        // HasCheckMission is already false when this novice check returns, so it stays false.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond==0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level<2)//新手模式下不能回到主界面
        {
            return;
        }
        // Uses the same reward-rank rule as the Escape handler; here the warning takes the place
        // of leaving.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()) != null && m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace && int.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank) <= m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum)//胜利逻辑
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoOutRank, string.Empty, null, string.Empty);
            return;
        }
        if (m_IsCanGoBackHome)
        {
            // Builds the T09 record as pipe-separated key:value pairs. It holds user id, a fixed
            // M:0, mission id, play time cast to long, level, total win, total bet, a fixed P:0
            // and spin count. The cast truncates, so 95.8 seconds played logs as D:95.
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T09", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:0" + "|G:" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id
                + "|D:" + (long)m_ControlMgr.m_PhoneHelper.AllPlayTime + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "|R:" + m_ControlMgr.m_PhoneHelper.AllSpinWin + "|C:" + m_ControlMgr.m_PhoneHelper.AllSpinBet
                + "|P:" + "0" + "|S:" + m_ControlMgr.m_PhoneHelper.AllSpinNum);
            // Counters are zeroed after logging so the next session starts from zero, as in Start.
            m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
            m_ControlMgr.m_PhoneHelper.AllPlayTime = 0;
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)//动画和声音1是关0开
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
            }
            // The interstitial shows only when "backHome" is listed and HasEnterGame is a multiple
            // of 5 (0, 5, 10 and so on). Removing the entry keeps it from firing on later returns.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains("backHome") && m_ControlMgr.m_PhoneHelper.HasEnterGame % 5 == 0)//回贷主界面的回到主界面时有广告，出现小差错时候不再出
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove("backHome");
                m_ControlMgr.m_PhoneHelper.CallbackToHomePageShow();
            }
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
        }
    }

    /// <summary>
    /// Leaves without OnClickBackHome's free-spin, novice and reward-rank checks, but still only
    /// after a spin has ended. The remaining steps match OnClickBackHome.
    /// </summary>
    public void OnClickBackHome2()
    {
        if (m_IsCanGoBackHome)
        {
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T09", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:0" + "|G:" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id
                + "|D:" + (long)m_ControlMgr.m_PhoneHelper.AllPlayTime + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "|R:" + m_ControlMgr.m_PhoneHelper.AllSpinWin + "|C:" + m_ControlMgr.m_PhoneHelper.AllSpinBet
                + "|P:" + "0" + "|S:" + m_ControlMgr.m_PhoneHelper.AllSpinNum);
            m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
            m_ControlMgr.m_PhoneHelper.AllPlayTime = 0;
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)//动画和声音1是关0开
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
            }
            if (m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains("backHome") && m_ControlMgr.m_PhoneHelper.HasEnterGame % 5 == 0)//回贷主界面的回到主界面时有广告，出现小差错时候不再出
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove("backHome");
                m_ControlMgr.m_PhoneHelper.CallbackToHomePageShow();
            }
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
        }
    }

    /// <summary>
    /// Schedules a video info request for two seconds later, then clears resource packs and loads
    /// "Scence", with no spin-end gate and no logging.
    /// </summary>
    private void EndVideo()//视频播放完成
    {
        SyncMissionAndPay();
        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)//动画和声音1是关0开
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
        }
        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
    }

    private void SyncMissionAndPay()
    {
        // Invoke finds the method by its name string on this component, so renaming
        // GetVideo777InfoLate breaks the call without a compile error.
        this.Invoke("GetVideo777InfoLate",2);
    }
    /// <summary>
    /// 拿到视屏777信息
    /// </summary>
    private void GetVideo777InfoLate()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
    }
    private void OnClickFBLogin()
    {
    }
    //点击展开或者关闭按钮
    private void OnClickMore()
    {
        // Toggling the more panel also hides the 2X effect, which OnShowHideEnd switches back on.
        Race2XEff.SetActive(false);
        m_isOpen = !m_isOpen;
        MorePanelControl.F_SetMorePanel(m_isOpen);
        if (m_isOpen)
        {
            MoreBtnImg.spriteName = m_CloseMore;
        }
        else
        {
            MoreBtnImg.spriteName = m_OpenMore;
        }
    }
    //点击了其他按钮
    private void OnClickShowHide()
    {
        // Hiding also removes the 2X button and its collider, and hides the side arrows when
        // collapsing. OnShowHideEnd restores them.
        m_isHide = !m_isHide;
        Race2X.SetActive(false);
        Race2XBox.enabled = false;
        Race2XEff.SetActive(false);
        if (m_isHide)
        {
            RaceLeftRight.SetActive(false);
        }
            // Play takes m_isHide as its direction, so the three tweens run forward when hiding
            // and in reverse when showing.
            SetShowHideAnim();
        // An expanded more panel is closed here, so it does not stay open across a show or hide.
        if (m_isOpen)
        {
            OnClickMore();
        }
        StartRacePanel.F_SelfRacePlayerInfoHide();
        // The mini arrows alternate: from hidden, one click shows both and the next hides both.
        // After OnClickShowHideUp has set hasClickHideUp, the next click hides them and clears the
        // flag.
        if (HideminiDownObj.activeSelf || hasClickHideUp)
        {
            HideminiDownObj.SetActive(false);
            HideminiUpObj.SetActive(false);
        }
        else
        {
            HideminiDownObj.SetActive(true);
            HideminiUpObj.SetActive(true);
        }
        if (hasClickHideUp)
        {
            hasClickHideUp = false;
            HideminiDownObj.SetActive(false);
            HideminiUpObj.SetActive(false);
        }
       
    }

    private bool hasClickHideUp = false;
    private void OnClickShowHideUp()
    {
        // Hides the mini arrows without changing m_isHide. The flag makes the next OnClickShowHide
        // keep them hidden instead of toggling them on.
        hasClickHideUp = true;
        Race2X.SetActive(false);
        Race2XBox.enabled = false;
        Race2XEff.SetActive(false);
        if (m_isHide)
        {
            RaceLeftRight.SetActive(false);
        }
        if (m_isOpen)
        {
            OnClickMore();
        }
        StartRacePanel.F_SelfRacePlayerInfoHide();
        HideminiDownObj.SetActive(false);
        HideminiUpObj.SetActive(false);
    }
    /// <summary>
    /// Finishes a show or hide. When hidden, the race list shows only the player and the 2X button
    /// drops to y -102. When shown, the full list and side arrows return and the button goes back
    /// to the origin. Both cases re-enable the 2X button, its collider and its effect.
    /// </summary>
    private void OnShowHideEnd()
    {
        if (m_isHide)
        {
            StartRacePanel.V_IsOnlyShowSelf = true;
            StartRacePanel.F_SelfRacePlayerInfo();
            Race2X.transform.localPosition = new Vector3(0, -102, 0);
            Race2X.SetActive(true);
            Race2XBox.enabled = true;
        }
        else
        {
            StartRacePanel.V_IsOnlyShowSelf = false;
            StartRacePanel.F_InitRacePlayerInfo2();
            RaceLeftRight.SetActive(true);
            Race2X.transform.localPosition = new Vector3(0, 0, 0);
            Race2X.SetActive(true);
            Race2XBox.enabled = true;
        }
        Race2XEff.SetActive(true);
    }
    private void SetShowHideAnim()
    {
        ShowHideAnim.Play(m_isHide);
        ShowHideAnim2.Play(m_isHide);
        ShowHideAnim3.Play(m_isHide);
        if (m_isHide)
        {
            HideBtnBackImg.spriteName = m_DownSprName;
        }
        else
        {
            HideBtnBackImg.spriteName = m_upSprName;
        }
    }
    private void SetShowHideAnim2(bool canPlay)
    {

    }
    /// <summary>
    /// Shows the race notice once, and only while the race object is visible. Setting V_RaceNotice
    /// to 1 stops it from showing again.
    /// </summary>
    public void NewPlayerNotice()
    {
        if (raceObj.activeSelf && m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice == 0)
        {
            RaceNotice.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice = 1;
        }
    }
    private void CheckPanelShow()
    {
        // Follows the same one-time rule, but requires V_NoviceTips to be 1 instead.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice == 0)
        {
            RaceNotice.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice = 1;
        }
        // Turns on the race UI and has the sub-panels initialise. The NewRace tween plays forward
        // here and in reverse in CheckRaceNeedInfo.
        raceObj.SetActive(true);
        RaceHomeBtn.SetActive(true);
        NoRaceHomeBtn.SetActive(false);
        NewRace.GetComponent<TweenScale>().Play(true);
        RaceingImg.gameObject.SetActive(true);
        NoFBLogin.gameObject.SetActive(true);
        NoFBLogin.InitRaceBegin();
        StartRacePanel.gameObject.SetActive(true);
        StartRacePanel.F_InitRacePlayerInfo();
    }
    private void CheckRaceNeedInfo()
    {
        // An open race changes nothing here; the race UI is shown only through RaceInfoChange.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
        {

        }
        else
        {
            raceObj.SetActive(false);
            RaceHomeBtn.SetActive(false);
            NoRaceHomeBtn.SetActive(true);
            NoFBLogin.gameObject.SetActive(false);
            NewRace.GetComponent<TweenScale>().Play(false);
            RaceingImg.gameObject.SetActive(false);
        }
    }
}
