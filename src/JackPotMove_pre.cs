/*
 * Shows a jackpot notice that slides in with a tween while the mission data has scene jackpot
 * entries. A 10-second timer in Update is started either in Start or by a JackPotMissonOk event
 * with parameter "1". When it fires, it picks the current scene jackpot, skips ids already in the
 * mission data's HasPlayJackPotID list, fills the labels and plays the tween forward.
 * JackPotMoveEnd and JackPotMoveEndLate reverse the tween after a 2-second hold and later clear
 * the flag that blocks the next notice.
 */
using UnityEngine;
using System.Collections.Generic;

public class JackPotMove_pre : ViewBase, EventHandler
{

    public bool IfScence;
    private MissionDB.ScenceJackPotInfo m_JackPotNoticeInfo;
    public UILabel JackPotStr;
    public UILabel JackPotBonus;
    public TweenPosition JackPotTween;
    void Start()
    {

        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);

        if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex())
        {
            m_StartMove = true;
        }

    }


    /// <summary>
    /// m_StartMove drives the timer loop and is a separate field from m_startMove below, which
    /// marks a notice as on screen.
    /// </summary>
    bool m_StartMove;
    float m_StartMoveGo;
    float m_StartMoveTime = 10.0f;
    bool m_StartMoving;

    void Update()
    {
        try
        {
            if (m_StartMove)
            {
                m_StartMoveGo += Time.deltaTime;
                // With m_StartMoveTime at 10, a check runs once the accumulated time passes 10
                // seconds.
                if (m_StartMoveGo > m_StartMoveTime)
                {
                    if (IfScence)
                    {
                        if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex())
                        {
                            m_StartMoveGo = 0;
                            m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPot(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPotIndex());

                            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID.Count; i++)
                            {
                                if (m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID[i] == m_JackPotNoticeInfo.id)
                                {
                                    // Setting 9 instead of 0 makes the next check come about one
                                    // second later, so an already-seen jackpot is passed over
                                    // quickly instead of after another full 10 seconds.
                                    m_StartMoveGo = 9;
                                    return;
                                }
                            }

                            // Keeps the history bounded: an add at 20 entries makes 21, and from
                            // 21 onward the oldest entry is dropped for each new id, so the list
                            // stays at 21.
                            if (m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID.Count > 20)
                            {
                                List<string> NewHasPlayJackPotIDArr = m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID;
                                NewHasPlayJackPotIDArr.RemoveAt(0);
                                NewHasPlayJackPotIDArr.Add(m_JackPotNoticeInfo.id);
                                m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID = NewHasPlayJackPotIDArr;
                            }
                            else
                            {
                                List<string> NewHasPlayJackPotIDArr = m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID;
                                NewHasPlayJackPotIDArr.Add(m_JackPotNoticeInfo.id);
                                m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID = NewHasPlayJackPotIDArr;
                            }

                            if (m_JackPotNoticeInfo != null && !m_startMove)
                            {
                                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
                                {
                                    string chapGoal = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
                                    // Characters strictly between '/' and ':' are the ASCII
                                    // digits, so one trailing digit is stripped: "Forest3" becomes
                                    // "Forest" and "Forest12" becomes "Forest1".
                                    if (chapGoal[chapGoal.Length - 1] > '/' && chapGoal[chapGoal.Length - 1] < ':')
                                    {
                                        chapGoal = chapGoal.Substring(0, chapGoal.Length - 1);
                                    }
                                    JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10272), m_JackPotNoticeInfo.name, chapGoal);
                                    // The bonus string is parsed as a float and formatted with
                                    // group separators and no decimals, e.g. "1500000" shows as
                                    // 1,500,000 under a culture that uses commas.
                                    JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
                                    m_startMove = true;

                                    m_StartMoving = true;

                                    JackPotTween.Play(true);

                                }
                            }

                        }
                        else
                        {
                            // With no jackpot index available the loop stops, and it stays stopped
                            // until a JackPotMissonOk event restarts it.
                            m_StartMoveGo = 0;
                            m_StartMove = false;
                        }
                    }
                    else
                    {
                        // Outside scene mode the loop runs once and stops.
                        m_StartMoveGo = 0;
                        m_StartMove = false;
                    }
                }
            }
        }
        catch
        {
            // Any exception in the timer work, such as a bonus that float.Parse rejects, removes
            // the whole notice object.
            Destroy(gameObject);
        }
    }
    bool m_startMove;



    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

        if (EventId == EM_GAMEEVENT.JackPotMissonOk)
        {

            if (Parameter1 == "1")
            {
                // The loop starts only if it is not already running, so repeated events don't
                // reset the 10-second timer.
                if (!m_StartMove)
                {
                    if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex())
                    {
                        m_StartMove = true;

                    }
                }
            }

        }
    }


    void JackPotMoveEnd()
    {

        // Waits 2 seconds before JackPotMoveEndLate, holding the notice on screen.
        Invoke("JackPotMoveEndLate", 2);

    }

    void JackPotMoveEndLate()
    {
        // The first call after a forward play reverses the tween. A later call, with m_StartMoving
        // already cleared, releases m_startMove so the next notice can show.
        if (m_StartMoving)
        {
            JackPotTween.Play(false);
            m_StartMoving = false;
        }
        else
        {
            m_startMove = false;
        }


    }

}
