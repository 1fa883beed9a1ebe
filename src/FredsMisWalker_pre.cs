/*
 * Moves a walker sprite left in 180-unit tweened steps until it has taken walkerNum steps, then
 * hands control back to FredsMis_pre. InitScr parses a "from-count" string and arms Update. Update
 * waits walkTime, increments walkerNow and starts a tween. WalkEnd resets the icon at the current
 * index and schedules WalkEndLate, which either re-arms Update or finishes. Each step lowers the
 * tracked icon index by 4.
 */
using System;
using UnityEngine;

public class FredsMisWalker_pre : ViewBase
{
	public TweenPosition FredsMisWalkerTp ;
	
	private FredsMis_pre fatherPre ;
	
	private int walkerFrom ;
	private int walkerNum ;
	private int walkerNow ;
	private int pos ;
	private float walkTimeGo ;
	private float walkTime = 0.5f ;
	private bool canWalk = false ;
	private AudioClip AudioFredsMisWalk;
	private AudioClip AudioFredsMisWild;
	
	public void InitScr(string tempWalkerNum , FredsMis_pre tempPre)
	{
		initSoundEff();
		// E.g. "17-2" gives walkerFrom 17 and walkerNum 2; the string needs a '-' between two
		// integers or parsing throws.
		walkerFrom = int.Parse(tempWalkerNum.Split(new char[]{'-'}) [0]) ;
		walkerNum = int.Parse(tempWalkerNum.Split(new char[]{'-'}) [1]) ;
		
		fatherPre = tempPre ;
		
		// walkerNow is still 0 here, so this branch runs only for a count of 0 or less, going
		// straight to the end after one second.
		if(walkerNum <= walkerNow)
		{
			Invoke ("WalkEnd" , 1);
		}
		else
		{
			canWalk = true ;
		}
	}
	
	private void Update()
	{
		if(canWalk == true )
		{
			walkTimeGo += Time.deltaTime ;
			if(walkTimeGo >= walkTime)
			{
				walkTimeGo = 0f ;
				canWalk = false ;
				walkerNow ++ ;
				// Step n ends at x = -180n; e.g. step 2 tweens from -180 to -360.
				pos = -180 * walkerNow;
				WalkStart(pos);
			}
		}
	}
	
	private void WalkStart(int tempPos)
	{
		FredsMisWalkerTp.from = new Vector3(tempPos+180 , 0f , 0f) ;
		FredsMisWalkerTp.to = new Vector3(tempPos , 0f , 0f) ;
		
		// The tween is reset before Play so it restarts from the new from value.
		FredsMisWalkerTp.Reset ();
		
		FredsMisWalkerTp.Play(true);
		
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(AudioFredsMisWalk, false);
	}
	
	private void WalkEnd()
	{
		if(walkerNow != 0 )
		{
			// Index walkerFrom - 4*walkerNow, e.g. 17 after 2 steps gives 9; nothing is reset when
			// no step was taken.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha , (walkerFrom - 4*walkerNow).ToString() , EM_SlotsIconType.Normal.GetHashCode().ToString());
			m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex((walkerFrom - 4*walkerNow) , EM_SlotsIconType.Normal.GetHashCode());
		}
		
		//播放野生符号移动特效音效
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(AudioFredsMisWild, false);
		
		Invoke("WalkEndLate" , 1);
	}
	
	private void WalkEndLate()
	{
		
			// After the last step, a locked icon is made at the final index and the parent is told
			// the walk ended; otherwise Update resumes.
			if(walkerNum <= walkerNow )
		{
			fatherPre.CreatLockkFredsMisIcon(walkerFrom - 4*walkerNow);
			fatherPre.WalkerEnd();
		}
		else
		{
			canWalk = true ;
		}
		// The green marker is created at most once per index.
		if(!fatherPre.LockFredsMisGreenDic.ContainsKey(walkerFrom - 4*walkerNow))
			fatherPre.CreatLockkFredsMisGreen(walkerFrom - 4*walkerNow);
	}
	
    private void initSoundEff()
    {
		string tempName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        
        // Each clip stays null when the pack lacks it.
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempName, "AudioFredsMisWalk") != null )
            AudioFredsMisWalk = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempName, "AudioFredsMisWalk");
        if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempName, "WildChanger") != null )
            AudioFredsMisWild = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(tempName, "WildChanger");
    }
}
