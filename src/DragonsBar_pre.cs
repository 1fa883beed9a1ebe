/*
 * Shows four collectable dragon counters. Each has a progress label, a target label, and a ring
 * effect that shows when progress reaches the target. InitDragons fills the labels from the slots
 * database. A DargonsEnd event then plays a dragon's tween as if it had been clicked, and the
 * tween's end handler applies the new count through ChangeStatus before playing the tween back. A
 * slotsResultOk event only refreshes the cached data, which the settle-all path later writes into
 * the labels. The click flags, move flags and the two add-point flags are shared by the event
 * handler, the click methods and the tween end handlers, so the order of these calls matters.
 */
using System;
using UnityEngine;
using System.Collections;
using DB = global::DataBaseMgr;
using Hashtable = System.Collections.Hashtable;
using Random = UnityEngine.Random;

public class DragonsBar_pre  : ViewBase, EventHandler
{
    public GameObject Dragons1Around;
    public GameObject Dragons2Around;
    public GameObject Dragons3Around;
    public GameObject Dragons4Around;
    public UILabel Dragons1Go;
    public UILabel Dragons1All;
    public GameObject Dragons1Eff;

    public UILabel Dragons2Go;
    public UILabel Dragons2All;
    public GameObject Dragons2Eff;

    public UILabel Dragons3Go;
    public UILabel Dragons3All;
    public GameObject Dragons3Eff;

    public UILabel Dragons4Go;
    public UILabel Dragons4All;
    public GameObject Dragons4Eff;

    /// <summary>
    /// Mission read in InitDragons; its Dragons value is handed to the slots database before any
    /// dragon data is read.
    /// </summary>
    private MissionDB.MissionInfo m_myMission;
    /// <summary>
    /// Cached per-dragon counts, refreshed on slotsResultOk and in InitDragons, and written to the
    /// labels only by the settle-all branch of ChangeStatus.
    /// </summary>
    private SlotsMachineDB.DragonsData m_DragonsData1;
    private SlotsMachineDB.DragonsData m_DragonsData2;
    private SlotsMachineDB.DragonsData m_DragonsData3;
    private SlotsMachineDB.DragonsData m_DragonsData4;

    public TweenPosition TweenDragons1;
    public TweenPosition TweenDragons2;
    public TweenPosition TweenDragons3;
    public TweenPosition TweenDragons4;

    public BoxCollider BoxDragons1;
    public BoxCollider BoxDragons2;
    public BoxCollider BoxDragons3;
    public BoxCollider BoxDragons4;

    /// <summary>
    /// True from a click until the reversed tween has finished; while it is set, further clicks or
    /// events for that dragon are ignored.
    /// </summary>
    private bool m_IfClickDragons1;
    private bool m_IfClickDragons2;
    private bool m_IfClickDragons3;
    private bool m_IfClickDragons4;

    /// <summary>
    /// True while the forward tween runs, so the next MoveEndDragons call applies the count and
    /// plays back instead of resetting.
    /// </summary>
    private bool m_MoveDragons1;
    private bool m_MoveDragons2;
    private bool m_MoveDragons3;
    private bool m_MoveDragons4;

    /// <summary>
    /// Set by a single-dragon DargonsEnd event and consumed by the first ChangeStatus call that
    /// runs after it.
    /// </summary>
    private bool m_IfAddPoint;
    /// <summary>
    /// Set by the settle event; the first dragon tween to end writes all four dragons and clears
    /// it. It stays set until some dragon's forward tween next ends.
    /// </summary>
    private bool m_IfAddPointEndAll;

    /// <summary>
    /// Finish sound for a collected dragon, or null when there is no mission or the mission's
    /// resource pack has no such clip.
    /// </summary>
    private AudioClip m_NtoNAudioF;

	// Use this for initialization
	void Start () 
    {
        RegisterEventHandle(EM_GAMEEVENT.DargonsEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    #region 监听消息处理

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.DargonsEnd)
        {
            if (Parameter1 == "999")    //结算事件
            {
                // The flag is set before the clicks so whichever tween ends first sees it; clicks
                // on dragons that are already animating are skipped by their guards.
                m_IfAddPointEndAll = true;
                OnClickDragons1();
                OnClickDragons2();
                OnClickDragons3();
                OnClickDragons4();
            }
            else
            {
                // Parameter1 "0" to "3" selects one dragon; any other value leaves m_IfAddPoint
                // set with no tween started, so the next dragon tween to end adds its points.
                m_IfAddPoint = true;
                if (Parameter1 == "0")
                {
                    OnClickDragons1();
                }
                else if (Parameter1 == "1")
                {
                    OnClickDragons2();
                }
                else if (Parameter1 == "2")
                {
                    OnClickDragons3();
                }
                else if (Parameter1 == "3")
                {
                    OnClickDragons4();
                }
            }
            
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // Only caches the new data; the labels change later, when a settle event routes
            // through ChangeStatus. Indices 8, 9, 10 and 20 feed dragons one to four, as in
            // InitDragons.
            m_DragonsData1 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(8);
            m_DragonsData2 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(9);
            m_DragonsData3 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(10);
            m_DragonsData4 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(20);
        }
    }

    #endregion

    /// <summary>
    /// Called from a tween end handler with the dragon's index 0 to 3. The settle path copies all
    /// four cached counts into the labels and restarts every effect. The single path adds that
    /// dragon's per-spin amount from the database to the number already shown, e.g. label "3" plus
    /// V_Dragon1Num 2 becomes "5". Either way the ring effects are recomputed at the end.
    /// </summary>
    private void ChangeStatus(int index)
    {
        if (m_IfAddPointEndAll)
        {
            PlayDragonsCollectFEff();
            m_IfAddPointEndAll = false;

            Dragons1Go.text = m_DragonsData1.DragonsGo.ToString();
            Dragons1All.text = m_DragonsData1.DragonsAll.ToString();
            // Turning the effect off and then on restarts it even if it was still active.
            Dragons1Eff.SetActive(false);
            Dragons1Eff.SetActive(true);

            Dragons2Go.text = m_DragonsData2.DragonsGo.ToString();
            Dragons2All.text = m_DragonsData2.DragonsAll.ToString();
            Dragons2Eff.SetActive(false);
            Dragons2Eff.SetActive(true);

            Dragons3Go.text = m_DragonsData3.DragonsGo.ToString();
            Dragons3All.text = m_DragonsData3.DragonsAll.ToString();
            Dragons3Eff.SetActive(false);
            Dragons3Eff.SetActive(true);

            Dragons4Go.text = m_DragonsData4.DragonsGo.ToString();
            Dragons4All.text = m_DragonsData4.DragonsAll.ToString();
            Dragons4Eff.SetActive(false);
            Dragons4Eff.SetActive(true);
        }
        else
        {
            // m_IfAddPoint is cleared by the first match, so only one dragon gains points per
            // single event; int.Parse needs the label to hold a plain integer.
            if (index == 0 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons1Go.text = (int.Parse(Dragons1Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num).ToString();
                Dragons1Eff.SetActive(false);
                Dragons1Eff.SetActive(true);
            }
            if (index == 1 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons2Go.text = (int.Parse(Dragons2Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num).ToString();
                Dragons2Eff.SetActive(false);
                Dragons2Eff.SetActive(true);
            }
            if (index == 2 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons3Go.text = (int.Parse(Dragons3Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num).ToString();
                Dragons3Eff.SetActive(false);
                Dragons3Eff.SetActive(true);
            }
            if (index == 3 && m_IfAddPoint)
            {
                PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons4Go.text = (int.Parse(Dragons4Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num).ToString();
                Dragons4Eff.SetActive(false);
                Dragons4Eff.SetActive(true);
            }
        }
        ReflushAroundEff();
    }

    /// <summary>
    /// Needs the current mission set in the slots database. It hands the mission's dragon setting
    /// over, then fills the labels only when the bar is named DragonsBar and exactly four dragons
    /// exist; otherwise the labels keep what they held. The sound lookup runs in every case.
    /// </summary>
    public void InitDragons()
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        if (m_myMission != null)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetDragonsMission(m_myMission.Dragons);
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar" && m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsCount() == 4)
            {
                m_DragonsData1 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(8);
                Dragons1Go.text = m_DragonsData1.DragonsGo.ToString();
                Dragons1All.text = m_DragonsData1.DragonsAll.ToString();

                m_DragonsData2 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(9);
                Dragons2Go.text = m_DragonsData2.DragonsGo.ToString();
                Dragons2All.text = m_DragonsData2.DragonsAll.ToString();

                m_DragonsData3 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(10);
                Dragons3Go.text = m_DragonsData3.DragonsGo.ToString();
                Dragons3All.text = m_DragonsData3.DragonsAll.ToString();

                m_DragonsData4 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(20);
                Dragons4Go.text = m_DragonsData4.DragonsGo.ToString();
                Dragons4All.text = m_DragonsData4.DragonsAll.ToString();

                ReflushAroundEff();
            }
        }
        initSoundEff();
    }

    /// <summary>
    /// All rings are hidden first, then each is shown when its progress is at least its target:
    /// with Go "5" and All "5" the ring shows, with "4" it does not. Every label must parse as an
    /// integer.
    /// </summary>
    private void ReflushAroundEff()
    {
        Dragons1Around.SetActive(false);
        Dragons2Around.SetActive(false);
        Dragons3Around.SetActive(false);
        Dragons4Around.SetActive(false);
        if (int.Parse(Dragons1Go.text) >= int.Parse(Dragons1All.text))
        {
            Dragons1Around.SetActive(true);
        }
        if (int.Parse(Dragons2Go.text) >= int.Parse(Dragons2All.text))
        {
            Dragons2Around.SetActive(true);
        }
        if (int.Parse(Dragons3Go.text) >= int.Parse(Dragons3All.text))
        {
            Dragons3Around.SetActive(true);
        }
        if (int.Parse(Dragons4Go.text) >= int.Parse(Dragons4All.text))
        {
            Dragons4Around.SetActive(true);
        }
    }

    /// <summary>
    /// Disables the collider and plays the tween forward; the guard turns repeat clicks or events
    /// into no-ops until the reversed tween has finished.
    /// </summary>
    void OnClickDragons1()
    {
        if (!m_IfClickDragons1)
        {
            //对象Tween
            BoxDragons1.enabled = false;
            m_IfClickDragons1 = true;
            TweenDragons1.Play(true);
            m_MoveDragons1 = true;
        }
    }

    void OnClickDragons2()
    {
        if (!m_IfClickDragons2)
        {
            //对象Tween                       
            BoxDragons2.enabled = false;
            m_IfClickDragons2 = true;
            TweenDragons2.Play(true);
            m_MoveDragons2 = true;
        }
    }

    void OnClickDragons3()
    {
        if (!m_IfClickDragons3)
        {
            //对象Tween
            BoxDragons3.enabled = false;
            m_IfClickDragons3 = true;
            TweenDragons3.Play(true);
            m_MoveDragons3 = true;
        }
    }

    void OnClickDragons4()
    {
        if (!m_IfClickDragons4)
        {
            //对象Tween
            BoxDragons4.enabled = false;
            m_IfClickDragons4 = true;
            TweenDragons4.Play(true);
            m_MoveDragons4 = true;
        }
    }

     //-------------------------------动画结束接收事件----------------------------------
    void MoveEndDragons1()
    {
        // A forward-tween end, with m_MoveDragons1 set, plays the tween back and applies the
        // count; the end that follows the reversed tween finds the flag clear and re-enables
        // clicking.
        if (m_MoveDragons1)
        {
            //MoveEnd
            m_MoveDragons1 = false;
            //复位
            TweenDragons1.Play(false);
            // ChangeStatus runs after the reverse has started, so the label updates while the
            // dragon returns.
            ChangeStatus(0);
        }
        else            
        {
            //复位
            m_IfClickDragons1 = false;
            BoxDragons1.enabled = true;
        }        
    }

    void MoveEndDragons2()
    {
        // Same two-phase handling as MoveEndDragons1, for dragon index 1.
        if (m_MoveDragons2)
        {
            //MoveEnd
            m_MoveDragons2 = false;
            //复位
            TweenDragons2.Play(false);
            ChangeStatus(1);
        }
        else
        {
            //复位
            m_IfClickDragons2 = false;
            BoxDragons2.enabled = true;
        }
    }

    void MoveEndDragons3()
    {
        if (m_MoveDragons3)
        {
            //MoveEnd
            m_MoveDragons3 = false;
            //复位
            TweenDragons3.Play(false);
            ChangeStatus(2);
        }
        else
        {
            //复位
            m_IfClickDragons3 = false;
            BoxDragons3.enabled = true;
        }
    }

    void MoveEndDragons4()
    {
        if (m_MoveDragons4)
        {
            //MoveEnd
            m_MoveDragons4 = false;
            //复位
            TweenDragons4.Play(false);
            ChangeStatus(3);
        }
        else
        {
            //复位
            m_IfClickDragons4 = false;
            BoxDragons4.enabled = true;
        }
    }

    //----------------------------------音频处理----------------------------------
    private void initSoundEff()
    {
        // Without a mission there is nothing to look up, so the clip is cleared.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission == null)
        {
            m_NtoNAudioF = null;
            return;
        }
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The clip is looked up by name in the current mission's resource pack; a missing clip
        // leaves the field null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "DragonsFinish") != null)
        {
            m_NtoNAudioF = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "DragonsFinish");
        }
        else
        {
            m_NtoNAudioF = null;
        }
    }

    private void PlayDragonsCollectFEff()
    {
        // Plays only when the effects setting is nonzero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NtoNAudioF, false);
        }
    }
}
