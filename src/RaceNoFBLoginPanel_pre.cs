/*
 * Shows a running race's prize pool, reward count, progress bar and countdown. InitRaceBegin takes
 * the race info from RaceDB and arms the per-second tick in Update. Each whole second decrements
 * m_endLenth on that shared RaceInfo object and redraws, and every 20 ticks it asks RaceDB to
 * refetch. When fewer than 1 second remains it ends the race: it sets the RaceDB flags, plays the
 * end tween, clears the rank boxes and sends RaceOpenValue.
 */
using UnityEngine;
using System;

public class RaceNoFBLoginPanel_pre : ViewBase
{
    public TweenPosition MoveEndRace;
    public UISlider GameEndProg;
    public UISprite ProgBackImg;
    public UILabel GameEndTime;
    public UILabel GameRewardPool;
    public UILabel GameRewardNum;

    public AudioClip RaceStopAudio;


    RaceDB.RaceInfo m_raceInfo;

    bool m_IsRaceBegin;

    float m_Refresh;
    int m_RefreshRank;
    /// <summary>
    /// Number of one-second ticks between refetch requests to RaceDB.
    /// </summary>
    int m_IntervalRank = 20;

    public RaceRank_pre RankInfo;

    string m_GreenBack = "RaceTimeFont";
    string m_YellowBack = "RaceTimeYello";
    string m_RedBack = "RaceTimeRed";

    void Update()
    {
        if (m_IsRaceBegin == true)
        {
            // Subtracting 1 instead of zeroing keeps the leftover fraction. For example, 1.3 s
            // leaves 0.3 s toward the next tick.
            m_Refresh += Time.deltaTime;
            if (m_Refresh >= 1)
            {
                m_Refresh -= 1;
                m_RefreshRank++;
                m_raceInfo.m_endLenth--;
                ShowRaceInfo();

                if (m_RefreshRank >= m_IntervalRank)
                {
                    m_RefreshRank = 0;
                    m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceInfo();
                }
                
                if (m_raceInfo.m_endLenth < 1)
                {
                    m_IsRaceBegin = false;

                    m_ControlMgr.m_DBMgr.m_RaceDB.V_JustEndRace = true;

                    RaceEndMove();

                    RankInfo.CleanBox();

                    m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null, null);
                }
            }
        }
        else
        {
            // With no race running, the counters still tick and wrap every 20 s but trigger
            // nothing.
            m_Refresh += Time.deltaTime;
            if (m_Refresh >= 1)
            {
                m_Refresh -= 1;
                m_RefreshRank++;
                if (m_RefreshRank >= m_IntervalRank)
                {
                    m_RefreshRank = 0;
                }
            }
        }
    }

    /// <summary>
    /// 比赛结束动画
    /// </summary>
    void RaceEndMove()
    {
        MoveEndRace.Reset();
        MoveEndRace.Play(true);
    }

    void JackPotMoveEnd()
    {
        MoveEndRace.Play(false);
    }

    public void InitRaceBegin()
    {
        safeUseDB();
        // A null race info leaves Update in the idle branch, so nothing counts down.
        m_raceInfo = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceInfo;
        if (m_raceInfo != null)
        {
            ShowRaceInfo();
            m_IsRaceBegin = true;
        }
        else
        {
            m_IsRaceBegin = false;
        }
    }

    void OnClickFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    /// <summary>
    /// 界面显示比赛信息
    /// </summary>
    void ShowRaceInfo()
    {
        GameRewardPool.text = m_raceInfo.m_poolNum;
        GameRewardNum.text = "TOP " + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum + " WIN";
        ShowRaceProg();
    }

    void ShowRaceProg()
    {
        // The cast avoids integer division. For example, m_raceLenth 600 and m_endLenth 120 give 1
        // - 0.2 = 0.8, which selects the yellow background.
        float Prog = 1 - m_raceInfo.m_endLenth / (float)m_raceInfo.m_raceLenth;

        GameEndProg.sliderValue = Prog;

        if (Prog <= 0.7f)
        {
            ProgBackImg.spriteName = m_GreenBack;
        }
        else if (Prog > 0.7 && Prog <= 0.9f)
        {
            ProgBackImg.spriteName = m_YellowBack;
        }
        else
        {
            ProgBackImg.spriteName = m_RedBack;
        }
        // Above 10 s the countdown shows as hh:mm:ss, so 75 becomes 00:01:15. At 10 or below it
        // shows the bare number and plays the stop sound on every tick.
        if (m_raceInfo.m_endLenth > 10)
        {
            TimeSpan ts1 = new TimeSpan(0, 0, m_raceInfo.m_endLenth);
            GameEndTime.text = ts1.ToString();
        }
        else
        {
            GameEndTime.text = m_raceInfo.m_endLenth.ToString();
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(RaceStopAudio,false);
        }
    }
}
