/*
 * Slides in a jackpot notice for a tournament running in the scene. Once MissionDB reports a
 * tournament, Update waits eight seconds and fetches it, skipping it if its id was already shown.
 * Otherwise it records the id, fills the labels and plays the tween forward. The end callbacks
 * hold the notice, play it back, then clear m_startMove. A JackPotMissonOk event with Parameter1
 * "2" restarts the wait once it has stopped.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaceMove_pre : ViewBase,EventHandler
{
	public bool IfScence = false;
    public UILabel JackPotStr;
    public UILabel JackPotBonus;
    public TweenPosition JackPotTween;
    MissionDB.ScenceJackPotInfo m_JackPotNoticeInfo;
    float m_StartMoveTime = 8;
    float m_StartMoveGo;
    /// <summary>
    /// m_StartMove runs the eight-second wait, and m_StartMoving marks a forward slide not yet
    /// reversed. m_startMove blocks a new notice until the reverse slide ends.
    /// </summary>
    bool m_StartMove;
    bool m_StartMoving = false;
    bool m_startMove = false;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);
        if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
        {
            m_StartMove = true;
        }
    }

    void Update()
    {
        if (m_StartMove)
        {
            m_StartMoveGo += Time.deltaTime;
            if (m_StartMoveGo > m_StartMoveTime)
            {
                if (IfScence)
                {
                    if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
                    {
                        m_StartMoveGo = 0;
                        m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournament(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournamentIndex());
                        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID.Count; i++)
                        {
                            if (m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID[i] == m_JackPotNoticeInfo.id)
                            {
                                // Setting the timer past the eight-second limit makes the very
                                // next frame check again. So an id that was already shown is
                                // polled every frame until another id comes up or no tournament is
                                // reported.
                                m_StartMoveGo = 9;
                                return;
                            }
                        }
                        // Keeps a rolling history of shown ids. Once the list holds more than 20,
                        // the oldest is dropped as the new one is added, so a list of 21 stays at
                        // 21.
                        if (m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID.Count > 20)
                        {
                            List<string> tempMess = m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID;
                            tempMess.RemoveAt(0);
                            tempMess.Add(m_JackPotNoticeInfo.id);
                            m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID = tempMess;
                        }
                        else
                        {
                            List<string> tempMess = m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID;
                            tempMess.Add(m_JackPotNoticeInfo.id);
                            m_ControlMgr.m_DBMgr.m_MissionDB.HasPlayJackPotID = tempMess;
                        }
                        if (m_JackPotNoticeInfo != null && !m_startMove && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
                        {
                            string tempName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
                            // Characters between '/' and ':' are the digits '0' to '9', so a
                            // single trailing digit is cut from the chapter name. For example,
                            // "Chapter3" becomes "Chapter".
                            if (tempName[tempName.Length - 1] > '/' && tempName[tempName.Length - 1] < ':')
                            {
                                tempName = tempName.Substring(0, tempName.Length - 1);
                            }
                            JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10325), m_JackPotNoticeInfo.name, tempName);
                            // The bonus text is parsed as a float and shown with group separators
                            // and no decimals. For example, "1500000" shows as "1,500,000" in a
                            // culture that groups with commas.
                            JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
                            m_startMove = true;
                            m_StartMoving = true;
                            JackPotTween.Play(true);
                        }
                    }
                    else
                    {
                        m_StartMoveGo = 0;
                        m_StartMove = false;
                    }
                }
                else
                {
                    m_StartMoveGo = 0;
                    m_StartMove = false;
                }
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.JackPotMissonOk && Parameter1 == "2" && !m_StartMove && m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
        {
            m_StartMove = true;
        }
    }
    void JackPotMoveEnd()
    {
        Invoke("JackPotMoveEndLate", 2);
    }
    void JackPotMoveEndLate()
    {
        // After the forward slide, this waits two seconds and then plays the tween in reverse.
        // After the reverse slide m_StartMoving is already false, so the notice is marked finished
        // instead.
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
