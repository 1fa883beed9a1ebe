/*
 * Moves one jumping token across reel cells and leaves spawned objects along its path. SetPos
 * places it at a start icon index, and then RefurbishPos, Update, MoveTweenEnd and CreatWild loop
 * over PosArr. Each step waits, turns toward the next cell, tweens there and, after a pause, acts
 * on that step's change code. When the steps run out it scales out its effect, and MoveEnd removes
 * its key from the shared slotsDB.JumpWildIconPos before asking the parent JumpWild_pre to check
 * whether every key is gone. The jumpWildEnd event starts the sprite animations on everything it
 * spawned, and StartSpin destroys those objects and the token.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpEffArr_pre : ViewBase,EventHandler 
{
    public Animator animator;
    public GameObject JumpEff;
    public GameObject[] EffArr; 
    public GameObject JumpAminObj;

    public GameObject WildAnim;
    public GameObject MoveWildAnim;

    /// <summary>
    /// Set in Start and used only as the resource pack name for the audio lookups.
    /// </summary>
    private MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// Holds the WildAnim copy made in Start plus one per step with change code 1; on jumpWildEnd
    /// only the first UISpriteAnimation under each copy is enabled.
    /// </summary>
    private List<GameObject> WildAnimList = new List<GameObject>();
    private List<GameObject> MoveWildAnimList = new List<GameObject>();

    /// <summary>
    /// m_DelayTimeGo accumulates frame time until it passes m_DelayTime. Starting at 0.5 makes the
    /// first wait 1.0 s. The reset to 0 after a jump makes the next wait 1.5 s, and CreatWild's
    /// case 0 sets it back to 0.5 for a 1.0 s wait.
    /// </summary>
    private float m_DelayTime = 1.5f;
    private float m_DelayTimeGo = 0.5f;

    public GameObject frogPic; 
    /// <summary>
    /// Filled by JumpWild_pre before SetPos. Each entry is "iconIndex_changeCode", e.g. "5_1" moves
    /// to icon 5 and then leaves a WildAnim copy there.
    /// </summary>
    public string[] PosArr;

    /// <summary>
    /// Reused for every step: RefurbishPos rewrites from, to and duration, and Update replays it.
    /// </summary>
    public TweenPosition DiaPointAnim;
    private bool m_IfStartMove;
    private bool m_IfDelay;
    private float rotateSpeed = 123.456f; 
    private Vector3 NextPos; 
    private int NextChange;
    private GameObject Eff;
    private float moveTime = 0.5f;
    /// <summary>
    /// Start icon index; MoveEnd removes it as a key from JumpWildIconPos.
    /// </summary>
    private int loacalPos;
    /// <summary>
    /// Index of the next PosArr entry to run.
    /// </summary>
    private int WildNum = 0;
    private int NowIconNum;

    private AudioClip m_JumpEffAudio;
    private AudioClip m_JumpEffEndAudio;
    private AudioClip m_JumpEffCreatAudio;
    private AudioClip m_CreatIconAudio1;
    private AudioClip m_CreatIconAudio2;
    private AudioClip m_CreatIconAudio3;
    private AudioSource m_Source;
    /// <summary>
    /// Unity calls Start before the first Update, which is after the SetPos call made right after
    /// instantiation. So the WildAnim copy below lands on the start cell SetPos chose, offset 0.1
    /// in z. V_JumpWildNum must be a valid EffArr index.
    /// </summary>
    private void Start()
    {
        safeUseDB();
        EffArr[m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildNum].SetActive(true);    
        RegisterEventHandle(EM_GAMEEVENT.jumpWildEnd,this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin,this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        PlayJumpEffCreatSound();
        GameObject tmp = GameObject.Instantiate(WildAnim) as GameObject;
        tmp.transform.parent = transform.parent;
        tmp.transform.localScale = new Vector3(1, 1, 1);
        tmp.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z+0.1f);
        WildAnimList.Add(tmp);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.jumpWildEnd)
        {
            PlayWildAnimList();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            CleanIcon();
        }
    } 

    /// <summary>
    /// Runs on jumpWildEnd, which JumpWild_pre.CheckMoveEnd sends once JumpWildIconPos is empty, so
    /// spawned objects stay still until then. MoveWildAnim copies get every child UISpriteAnimation
    /// enabled.
    /// </summary>
    private void PlayWildAnimList()
    {
        if (WildAnimList.Count != 0)
        {
            foreach(GameObject tmp in WildAnimList) 
            {
                tmp.GetComponentInChildren<UISpriteAnimation>().enabled = true;
            }
        }
        if (MoveWildAnimList.Count != 0)
        {
            foreach (GameObject tmp in MoveWildAnimList)
            {
                for (int i = 0; i < tmp.GetComponentsInChildren<UISpriteAnimation>().Length; i++)
                {
                    tmp.GetComponentsInChildren<UISpriteAnimation>()[i].enabled = true;
                }
            }
        }
    }

	/// <summary>
	/// Called by JumpWild_pre.CreatJumpEff only after PosArr is assigned, because RefurbishPos
	/// parses it right away.
	/// </summary>
	public void SetPos (int indexPos) {
		loacalPos = indexPos;
		transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(loacalPos);
        RefurbishPos();
	}

    /// <summary>
    /// Prepares one step: it parses the next entry and aims DiaPointAnim from the current position
    /// to that icon at z -20 over moveTime. It then arms the delay in Update. After the last entry,
    /// or at once if PosArr is empty, JumpOut fires after 1.5 s and MoveEnd after 2.5 s, so the
    /// scale-out plays before the token reports done.
    /// </summary>
    private void RefurbishPos()
    {    
        if (WildNum < PosArr.Length)
        {
            // An entry without '_' or with non-numeric parts makes the index or int.Parse throw.
            string[] tmp_arr = PosArr[WildNum].Split('_');
            NowIconNum = int.Parse(tmp_arr[0]);
            NextPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(NowIconNum);
            NextChange = int.Parse(tmp_arr[1]);
            DiaPointAnim.from = transform.localPosition;
            DiaPointAnim.to = new Vector3(NextPos.x, NextPos.y, -20);
            DiaPointAnim.duration = moveTime;
            m_IfDelay = true;
            WildNum++;
        }
        else
        {
            // Invoke takes method names as strings, so renaming JumpOut or MoveEnd breaks these
            // calls without a compile error.
            Invoke("JumpOut",1.5f);
            Invoke("MoveEnd",2.5f);
        }
    }


    private void JumpOut()
    {
       // Scales out the same EffArr element that Start activated.
       EffArr[m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWildNum].GetComponent<TweenScale>().enabled = true;
       PlayJumpEffAudioSound();
    }

	// Update is called once per frame
	private void Update () 
	{
        if (m_IfDelay)
        {
            m_DelayTimeGo += Time.deltaTime;  
            if (m_DelayTimeGo > m_DelayTime)
            {
                // Direction to the next cell in the xy plane. Vector3.Angle is unsigned (0 to
                // 180), so the sign of the cross product along transform.forward decides between
                // turning left and right.
                Vector3 v = new Vector3(NextPos.x - transform.localPosition.x, NextPos.y - transform.localPosition.y, 0);
                float angle = Vector3.Angle(transform.up, v);
                Vector3 cross = Vector3.Cross(transform.up, v);
                var sin = Mathf.Sign(Vector3.Dot(cross, transform.forward));
                angle *= sin;
                // The turn is undone in MoveTweenEnd, so each step rotates from zero.
                JumpAminObj.transform.Rotate(JumpAminObj.transform.forward,angle);
                // Mathf.Sign returns 1 for 0, so a zero cross product takes the else branch, which
                // mirrors frogPic with a y rotation of -180.
                if (sin == -1)
                {
                   frogPic.transform.localEulerAngles = new Vector3(0,0,55);
                } 
                else
                {
                    frogPic.transform.localEulerAngles = new Vector3(0,-180,55);
                }
                m_DelayTimeGo = 0;
                m_IfDelay = false;
                m_IfStartMove = true;
                JumpEff.SetActive(false);
                animator.SetBool("canJump", true);                
            }
        }

        // Set true just above, so the tween starts in the same frame the delay expires; clearing
        // the flag keeps it to once per step.
        if (m_IfStartMove)
        {
           m_IfStartMove = false;
           PlayJumpEffAudioSound();
           DiaPointAnim.Reset();
           DiaPointAnim.Play(true);
        }
	}


    /// <summary>
    /// Ends a step's motion: it undoes the turn, shows JumpEff again, clears canJump and disables
    /// the tween. After 1 s, CreatWild acts on the change code and calls RefurbishPos for the next
    /// step.
    /// </summary>
    private void MoveTweenEnd()
    {
       JumpAminObj.transform.localEulerAngles = new Vector3(0,0,0);
       JumpEff.SetActive(true);
       animator.SetBool("canJump", false);
       DiaPointAnim.enabled = false;
       Invoke("CreatWild",1.0f);
       PlayJumpEffEndSound();
    }


    private void CreatWild()
    {
        // Code 0 spawns nothing and shortens the next wait, 1 leaves a WildAnim copy, and 2 leaves
        // a trimmed MoveWildAnim copy. Other codes spawn nothing and play no sound but still
        // continue.
        switch(NextChange)
        {
           case 0:
           m_DelayTimeGo = 0.5f;
           PlayCreatIconSound1();
           break;
           case 1:
           GameObject tmp = GameObject.Instantiate(WildAnim) as GameObject;
           tmp.transform.parent = transform.parent;
           tmp.transform.localScale = new Vector3(1, 1, 1);
           tmp.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z+0.1f);
           WildAnimList.Add(tmp);
           PlayCreatIconSound2();
           break;
           case 2:
           GameObject luckytmp = GameObject.Instantiate(MoveWildAnim) as GameObject;
           luckytmp.transform.parent = transform.parent;
           luckytmp.transform.localScale = new Vector3(1, 1, 1);
           luckytmp.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z+0.1f);
           // Removes named children depending on the destination icon index, and indices without a
           // case keep every child. If a named child is missing, Find returns null and .gameObject
           // throws before RefurbishPos runs.
           switch(NowIconNum)
            {
                case 0:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim2").gameObject);
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim3").gameObject);
                break;
                case 1:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim3").gameObject);
                break;
                case 2:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim3").gameObject);
                break;
                case 3:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim1").gameObject);
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim3").gameObject);
                break;
                case 4:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim2").gameObject);
                break;
                case 7:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim1").gameObject);
                break;
                case 8:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim2").gameObject);
                break;
                case 11:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim1").gameObject);
                break;
                case 12:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim2").gameObject);
                break;
                case 15:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim1").gameObject);
                break;
                case 16:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim2").gameObject);
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim4").gameObject);
                break;
                case 17:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim4").gameObject);
                break;
                case 18:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim4").gameObject);
                break;
                case 19:
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim1").gameObject);
                Destroy(luckytmp.transform.Find("JumpMoveWildAnim4").gameObject);
                break;
            }
           MoveWildAnimList.Add(luckytmp);
           PlayCreatIconSound3();
           break;          
        }
        // Runs for every change code, advancing to the next entry or ending the sequence.
        RefurbishPos();      
    }


	/// <summary>
	/// Removing the key must come before CheckMoveEnd, which acts only when JumpWildIconPos is
	/// empty, so the last token to finish triggers jumpWildEnd. The parent must carry JumpWild_pre,
	/// and CreatJumpEff parents tokens to itself.
	/// </summary>
	private void MoveEnd()
	{
        m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Remove(loacalPos);
        transform.parent.gameObject.GetComponent<JumpWild_pre>().CheckMoveEnd();
	}

    /// <summary>
    /// On StartSpin, destroys every spawned object and then the token; OnDestroy unregisters its
    /// events.
    /// </summary>
    private void CleanIcon()
    {
        if (WildAnimList.Count != 0)
        {
            foreach(GameObject tmp in WildAnimList)
            {
                Destroy(tmp.gameObject);
            }
        }
        if (MoveWildAnimList.Count != 0)
        {
            foreach (GameObject tmp in MoveWildAnimList)
            {
                Destroy(tmp.gameObject);
            }
        }
        MoveWildAnimList.Clear();
        WildAnimList.Clear();
        Destroy(gameObject);
    }

    /// <summary>
    /// Stops the previous jump or landing sound in m_Source so the two don't overlap. The cached
    /// clip changes only when the lookup is non-null, so a missing clip keeps the last one, which
    /// starts as null. Nothing plays when V_Effect is 0.
    /// </summary>
    private void PlayJumpEffAudioSound()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
           m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffAudio") != null)
        {
           m_JumpEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffAudio");
        }   
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {   
          m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffAudio, false);
        } 
    }

    private void PlayJumpEffEndSound()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
           m_Source.Stop();
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffEndAudio") != null)
        {
           m_JumpEffEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffEndAudio");
        }   
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {   
          m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffEndAudio, false);
        }    
    }

    /// <summary>
    /// Creation sounds neither stop nor replace m_Source, so they can overlap the jump sounds.
    /// </summary>
    private void PlayJumpEffCreatSound()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffCreatAudio") != null)
        {
           m_JumpEffCreatAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "JumpEffCreatAudio");
        }   
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {   
           m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_JumpEffCreatAudio, false);
        }    
    }

    private void PlayCreatIconSound1()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio1") != null)
        {
           m_CreatIconAudio1 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio1");
        }   
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {   
           m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio1, false);
        }    
    }

    private void PlayCreatIconSound2()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio2") != null)
        {
           m_CreatIconAudio2 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio2");
        }   
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {   
          m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio2, false);
        }    
    }

    private void PlayCreatIconSound3()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio3") != null)
        {
           m_CreatIconAudio3 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "CreatIconAudio3");
        }   
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {   
          m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatIconAudio3, false);
        }    
    }
  
    private void OnDestroy()
    {
        UnregisterObjEvent(this);
    }

}
