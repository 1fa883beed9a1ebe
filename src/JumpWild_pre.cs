/*
 * Runs the jumping-wild feature. On hasJumpWild it spawns one JumpEffArr token per JumpWildIconPos
 * entry, passing its start index and step list. When tokens report through CheckMoveEnd, it
 * notifies LinePanel's SlotsWinLineMgr and broadcasts jumpWildEnd once the dictionary is empty.
 * When V_JumpWildFreeSpinMult is 1 it also drives a free-spin multiplier display, which is created
 * on CanSpin during free spins, reset with a looping sound on StartSpin and set to the mission
 * multiplier on slotsResultOk.
 */
using UnityEngine;

public class JumpWild_pre : ViewBase,EventHandler {
    public GameObject JumpEffArr; 
    public GameObject JumpFreespinMultEff; 
    private MissionDB.MissionInfo m_myMission;
    private SlotsAndRewardMgr slotsAndRewardMgr;
    private GameObject FresspinMultObj; 
    private GameObject jiabeimultObj; 
    private  AudioClip m_AudioMultZhuandong;
    private  AudioSource m_Source;

    /// <summary>
    /// Must run before events arrive, since it registers the handlers and sets the mission and
    /// slotsAndRewardMgr. The multiplier events are registered only when V_JumpWildFreeSpinMult is
    /// 1; otherwise the multiplier object is never created.
    /// </summary>
    public void InitScr (GameObject father) {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.hasJumpWild,this);
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildFreeSpinMult == 1)
        {
            RegisterEventHandle(EM_GAMEEVENT.CanSpin,this); 
            RegisterEventHandle(EM_GAMEEVENT.StartSpin,this); 
            RegisterEventHandle(EM_GAMEEVENT.slotsResultOk,this); 
        }
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        initSoundEff();
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.hasJumpWild)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 10;
            // Each key is a start icon index and each value a comma-separated step list, e.g.
            // "3_1,7_2" gives two steps. Tokens remove their keys later through the Invoke'd
            // MoveEnd, so the dictionary is not changed during this loop.
            foreach (int key in m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Keys)
            {
               string tmp = m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos[key];
               CreatJumpEff (key,tmp);
            }
        }
        if (EventId == EM_GAMEEVENT.StartSpin && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            ResetMultObj();
        }
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 )
            {
                // Created once per run of free spins; minify goes to "min" here and back to "max"
                // when free spins end.
                if (FresspinMultObj == null)
                {
                   slotsAndRewardMgr.minify = "min";
                   FresspinMultObj = GameObject.Instantiate(JumpFreespinMultEff) as GameObject;
                   FresspinMultObj.transform.parent = transform;
                   FresspinMultObj.transform.localPosition = new Vector3(0,80,0);
                   FresspinMultObj.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                if (FresspinMultObj != null)
                {
                    Destroy(FresspinMultObj);
                    FresspinMultObj = null;
                    jiabeimultObj = null;
                }
                slotsAndRewardMgr.minify = "max";
            }
        }
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // CreatJumpFresspinMultEff zeroes JumpFreespinMult, so each nonzero value is shown
            // once.
            if (m_myMission.JumpFreespinMult != 0)
            {
               CreatJumpFresspinMultEff (m_myMission.JumpFreespinMult);
               StopDiamondStartEff ();
            }           
        }
    }

    /// <summary>
    /// Before a free spin, restarts the looping sound and the jiabeizhuandong child when the object
    /// exists, and hides the multiplier child shown for the last result.
    /// </summary>
    private void ResetMultObj()
    {
        if (FresspinMultObj != null)
        {
            PlayDiamondStartEff ();
            FresspinMultObj.transform.Find("jiabeizhuandong").gameObject.SetActive(true);      
        }
        if (jiabeimultObj != null)
        {
            jiabeimultObj.SetActive(false);
        }
    }


    /// <summary>
    /// Shows child "jiabei"+mult, e.g. mult 2 gives "jiabei2"; if the prefab lacks it, Find returns
    /// null and this throws. It creates the object itself if CanSpin had not.
    /// </summary>
    private void CreatJumpFresspinMultEff(int mult)
    {
        if (FresspinMultObj != null)
        {
            jiabeimultObj = FresspinMultObj.transform.Find("jiabei"+mult).gameObject;
        }
        else
        { 
            FresspinMultObj = GameObject.Instantiate(JumpFreespinMultEff) as GameObject;
            FresspinMultObj.transform.parent = transform;
            FresspinMultObj.transform.localPosition = new Vector3(0,80,0);
            FresspinMultObj.transform.localScale = new Vector3(1, 1, 1);
            jiabeimultObj = FresspinMultObj.transform.Find("jiabei"+mult).gameObject;
        } 
        jiabeimultObj.SetActive(true);
        FresspinMultObj.transform.Find("jiabeizhuandong").gameObject.SetActive(false);
        m_myMission.JumpFreespinMult = 0;
    }

	private void CreatJumpEff(int indexPos, string target) {
		GameObject JumpObj = GameObject.Instantiate(JumpEffArr) as GameObject;
		JumpObj.transform.parent = transform;
		JumpObj.transform.localScale = new Vector3(1, 1, 1);
		// PosArr must be set before SetPos, which parses it at once.
		JumpObj.GetComponent<JumpEffArr_pre>().PosArr = target.Split(',');
        JumpObj.GetComponent<JumpEffArr_pre>().SetPos (indexPos);
	}

    /// <summary>
    /// Called by each token's MoveEnd after it removes its key.
    /// </summary>
    public void CheckMoveEnd ()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count == 0)
        {
           GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().JumpWildOK ();
           m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.jumpWildEnd,null,null);
        }           
    }

    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultZhuandong") != null)
        {
            m_AudioMultZhuandong = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMultZhuandong");
        }  
        else
        {
           m_AudioMultZhuandong = null; 
        }
    }

    /// <summary>
    /// Loops the clip and keeps its source so StopDiamondStartEff can stop it; the clip is null if
    /// the pack lacks it.
    /// </summary>
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
           m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMultZhuandong, true);
        }
    }

    private void StopDiamondStartEff()
    {
        // Stops only when effects are on, matching PlayDiamondStartEff, which only starts the
        // sound then.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying)
        {
           m_Source.Stop();
        }
    }
   
    private void OnDestroy()
    {
        // Empties the shared dictionary so this object's start indices do not outlive it.
        m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Clear();
        UnregisterObjEvent(this);
    }      
}
