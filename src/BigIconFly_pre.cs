/*
 * Flies "big icon" sprites onto slot cells and runs a "collect three" wild feature that shows
 * counters and locks wild columns during free spins. InitScr must run first: it instantiates the
 * fly effect chosen by V_BigIconFlyEffNum, sets the fly delay to match, and finds the RewardPanel
 * that creates and destroys locked wilds. It handles CanSpin and CollectThreesStart only when
 * HasCollectThreePlay is "1". When hasBigIconFly fires, HasFly creates a parent and plays the
 * effect, and InitFlyObj later spawns one tweened icon per BigIconFlyPos item; StartSpin destroys
 * that parent. On CanSpin, BeginToCollect shows counters and locks while free spins remain, and
 * ResetAllCollect clears them otherwise. CollectThreesStart places wild animations and, after
 * staggered counter reveals, locks columns and sends DiamondPointEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BigIconFly_pre : ViewBase,EventHandler
{
	public TweenScale CollectThreeWild;
	public GameObject CollectThreeObjAnim;
	public GameObject[] CollectObj;
	public GameObject[] CollectMan;
	public GameObject[] BigIconXArr;
	public GameObject BigIconFather;
	public GameObject[] FlyEff;
	private SlotsAndRewardMgr slotsAndRewardMgr;
	private MissionDB.MissionInfo myMission;
	private GameObject FlyObj;
	private SlotsRewardMgr rewardPanel;

	private int iconType;
	private int iconPosNum;
	private List<GameObject> BigIconList=new List<GameObject>();
	private float x;
	private float y;
	/// <summary>
	/// InitScr overwrites this value with 2 or 3.5 seconds, depending on the chosen fly effect.
	/// </summary>
	private float canFlyTime = 0.2f;
	private float z=-5;
	private string resName;
	private GameObject IconFather;
	/// <summary>
	/// Keyed by wild position string, so a position listed twice gets only one animation. The
	/// dictionary is cleared once the collection sequence finishes.
	/// </summary>
	private Dictionary<string,GameObject> CollectThreeObjAnimDic=new Dictionary<string, GameObject>();

	//sound
	AudioClip m_AlightFlyAudio;
	AudioClip m_AlightFlyEndAudio;
	AudioClip m_AlightEffAudio;
	AudioClip m_AlightChangeEffAudio;
	AudioClip m_CollectThreeIconOne;
	AudioClip m_CreatCollectThreeIcon;
	AudioSource m_Source;
	/// <summary>
	/// Cached mission name used for every texture and audio lookup in the resource pack.
	/// </summary>
	private string MissionName;

	public void InitScr(GameObject father)
	{
		safeUseDB ();
		RegisterEventHandle(EM_GAMEEVENT.StartSpin , this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd , this);
		RegisterEventHandle(EM_GAMEEVENT.hasBigIconFly, this);
		RegisterEventHandle(EM_GAMEEVENT.BigIconFlyEnd , this);
		if(m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectThreePlay == "1")
		{
			RegisterEventHandle(EM_GAMEEVENT.CanSpin , this);
			RegisterEventHandle(EM_GAMEEVENT.CollectThreesStart , this);
		}
		
		slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr> ();
		myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

		// V_BigIconFlyEffNum is parsed as an index into FlyEff, so it must be a valid index. The
		// switch below waits 3.5 seconds for effect "1" and 2 seconds for any other value.
		FlyObj =Instantiate(FlyEff[int.Parse (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFlyEffNum)])as GameObject;
		FlyObj.transform.SetParent(this.transform);
		FlyObj.transform.localPosition = new Vector3(0f,0f,-200);
		FlyObj.transform.localScale = new Vector3 (1f,1f,1f);
		FlyObj.SetActive(false);
		switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFlyEffNum)
		{
		case "0":
			canFlyTime = 2f;
			break;
		case "1":
			canFlyTime = 3.5f;
			break;
		default:
			canFlyTime = 2f;
			break;
		}

		// RewardPanel is found by name, so it must already exist in the scene when InitScr runs.
		rewardPanel = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();

		//sound
		initSoundEff ();

	}

	public void InitFlyObj()
	{
		foreach(string IconStr in m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos)
		{
			string[] IconArr= IconStr.Split('|');
			for(int j=0;j<IconArr.Length;j++)
			{
				string[] XiugGaiIconArr=IconArr[j].Split('-');
				switch(XiugGaiIconArr[0])
				{
				case "1*1":
					iconType=0;
					break;
				case "1*3":
					iconType=1;
					break;
				case "2*2":
					iconType=2;
					break;
				case "3*3":
					iconType=3;
					break;
				}
				// Each item has the form "shape-pos,..." and only the first position is used. For
				// example, "1*3-2,7,12" gives iconType 1 at cell 2.
				iconPosNum=int.Parse(XiugGaiIconArr[1].Split(',')[0]);
				CreatFlyObj();
			}
		}
		Invoke("PlayAlightFlyAudioSound", 0.5f);
		// The landing sound is timed at 2 seconds after spawn. Unlike the other fly code, this
		// icon always tweens to its cell and has no failure path.
		Invoke("PlayAlightFlyEndSound",2f);
	}

	private void CreatFlyObj()
	{
		x = UnityEngine.Random.Range(-1000, 1000);
		y = 850f;
		z = z - 0.1f;
		GameObject Icon =Instantiate(BigIconXArr[iconType])as GameObject;
		Icon.name = "BigIconX";
		Icon.transform.parent=IconFather.transform;
		Icon.transform.localScale = new Vector3(1f,1f,1f);
		Icon.transform.localPosition = new Vector3(x,y,z);
		Icon.GetComponent<TweenPosition>().from = Icon.transform.localPosition;
		Icon.GetComponent<TweenPosition>().to =m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(iconPosNum);
		// Only the 1*3 shape uses the "1x3" texture; every other shape, including 1*1 and 2*2,
		// loads "3x3" and differs only by the scale set below.
		if(iconType==1)
		{
			resName = "1x3";
		}
		else
		{
			resName="3x3";
		}
		UISprite DiamondMiniGame=Icon.GetComponentInChildren<UISprite>();
		Texture2D list=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName,resName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(DiamondMiniGame,
		                                                      resName, 
		                                                      list, "AllPngWH", string.Empty);
		switch (iconType)
		{
		case 0:
			DiamondMiniGame.gameObject.transform.localScale=new Vector3(183.5f,183.5f,1);
			break;
		case 1:
			DiamondMiniGame.gameObject.transform.localScale=new Vector3(278f,550f,1);
			break;
		case 2:
			DiamondMiniGame.gameObject.transform.localScale=new Vector3(365f,365f,1);
			break;
		case 3:
			DiamondMiniGame.gameObject.transform.localScale=new Vector3(550f,550f,1);
			break;
		}

		Icon.GetComponent<TweenPosition>().Play(true);
		BigIconList.Add(Icon);
	}

	public void HasFly()
	{
		IconFather = Instantiate(BigIconFather)as GameObject;
		IconFather.name="BigIconFather";
		IconFather.transform.parent=this.transform;
		IconFather.transform.localScale=new Vector3(1,1,1);
		IconFather.transform.localPosition=new Vector3(1,1,1);
		// With effect "1", stops are held back for 2.5 + 3.5 = 6 seconds.
		m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 2.5f + canFlyTime;
		FlyObj.SetActive(true);
		PlayAlightEffAudioSound ();
		Invoke ("InitFlyObj",canFlyTime);
	}

	public void FlyEnd()
	{
		m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0;
		FlyObj.SetActive(false);
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1 , string Parameter2)
	{
		if(EventId ==EM_GAMEEVENT.StartSpin)
		{
			if(IconFather!=null)
			{
				Destroy(IconFather);
				IconFather=null;
				BigIconList.Clear();
			}
			m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
		}
		if(EventId == EM_GAMEEVENT.SpinEnd)
		{
			foreach(var Icon in BigIconList)
			{
				Icon.GetComponentInChildren<TweenAlpha>().Play(true);
				// Plays once per icon, so N landed icons start the change sound N times.
				PlayAlightChangeEffAudioSound();
			}
		}
		if(EventId == EM_GAMEEVENT.hasBigIconFly)
		{
			HasFly();
		}
		if(EventId == EM_GAMEEVENT.BigIconFlyEnd)
		{
			FlyEnd();
		}
		if(EventId ==  EM_GAMEEVENT.CanSpin)
		{
			
			// Free spins remaining means the collection is shown. The minify value is set only
			// when V_ALLTopCollectName does not contain "SurfCashJackpot".
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum >0){
				if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("SurfCashJackpot")){
					slotsAndRewardMgr.minify = "min";
				}
				BeginToCollect();			
			}
			else	
			{
				if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("SurfCashJackpot")){
					slotsAndRewardMgr.minify = "max";
				}
				ResetAllCollect();
			}

		}
		if(EventId ==  EM_GAMEEVENT.CollectThreesStart)
		{
			CreatCollectThreeIcon();
		}
	}
	private void CreatCollectThreeIcon()
	{
		for(int i = 0; i < myMission.CollectThreeWildPos.Length; i++)
		{
			if(CollectThreeObjAnimDic.ContainsKey(myMission.CollectThreeWildPos[i]) == false){
				GameObject CollectThreeObjAnimOne = Instantiate(CollectThreeObjAnim)as GameObject;
				CollectThreeObjAnimOne.transform.SetParent(this.transform);
				CollectThreeObjAnimOne.transform.localPosition=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(myMission.CollectThreeWildPos[i]));
				// Lower cell indices get a higher depth, so they draw on top: cell 0 gets depth 15
				// and cell 14 gets depth 1.
				CollectThreeObjAnimOne.transform.Find ("Icon").GetComponent<UISprite>().depth = 15 - int.Parse(myMission.CollectThreeWildPos[i]);
				CollectThreeObjAnimOne.transform.localScale = Vector3.one;
				CollectThreeObjAnimDic.Add(myMission.CollectThreeWildPos[i],CollectThreeObjAnimOne);
			}
		}
		m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_CreatCollectThreeIcon, false);
		StartCoroutine (CreatCollectThreeIconOK ());
	}

	IEnumerator CreatCollectThreeIconOK()
	{
		yield return new WaitForSeconds(1f);
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_CollectThreeIconOne, false);
		// Reveals counters 0 to CollectThreeWildNum-1 that are still hidden, waiting 0.5 seconds
		// after each one. Counters that are already active are skipped with no wait.
		for(int i = 0; i < myMission.CollectThreeWildNum; i++)
		{
				if(CollectObj[i].activeSelf == false)
				{
					CollectObj[i].SetActive(true);
					yield return new WaitForSeconds(0.5f);
				}
		}
		// The column locks and DiamondPointEnd follow 1 second after the last reveal.
		Invoke ("CreatCollectThreeIconOKOK", 1f);
	}
	IEnumerator CreatCollectThreeIconFrist()
	{
		for(int i = 0; i < myMission.CollectThreeWildNum; i++)
		{
			if(CollectObj[i].activeSelf == false)
			{
				CollectObj[i].SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
		}
	}
	private void CreatCollectThreeIconOKOK()
	{
		for(int i = 0; i < 5; i++)
		{
			// Columns 0 to 4 are checked against CollectThreeWildLock; each match shows its marker
			// and asks RewardPanel for a locked wild there.
			if(myMission.CollectThreeWildLock != null && myMission.CollectThreeWildLock.Contains(i.ToString()))
			{
				CollectMan[i].SetActive(true);
				rewardPanel.CreateLockBigWild(i);
			}
		}
		// Clearing the dictionary and the positions lets the next CollectThreesStart create fresh
		// animations.
		CollectThreeObjAnimDic.Clear();
		m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectThreeWildPos = null;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd , null , null);
	}
	private void BeginToCollect()
	{
		CollectThreeWild.Play(true);
		// A count of zero means the collection is starting, so it starts at 2 and those counters
		// appear one by one. Otherwise, all counters up to the stored count appear at once.
		if(myMission.CollectThreeWildNum == 0)
		{
			myMission.CollectThreeWildNum = 2;
			StartCoroutine(CreatCollectThreeIconFrist());
		}
		else
		{
			for(int i = 0; i < myMission.CollectThreeWildNum; i++)
			{
				if(CollectObj[i].activeSelf == false)
				{
					CollectObj[i].SetActive(true);
				}
			}
		}
		if(myMission.CollectThreeWildLock != null)
		{
			for(int i = 0; i < 5; i++)
			{
				if(myMission.CollectThreeWildLock.Contains(i.ToString()))
				{
					CollectMan[i].SetActive(true);
					rewardPanel.CreateLockBigWild(i);
				}
			}
		}
		// The wild positions are dropped here too, so they are not reused by a later
		// CollectThreesStart.
		m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectThreeWildPos = null;
	}
	private void ResetAllCollect()
	{
		// Playing the tween backwards returns the collect display to its start state. The counts
		// and locks are reset so the next free-spin round begins at zero.
		CollectThreeWild.Play(false);
		myMission.CollectThreeWildNum = 0;
		myMission.CollectThreeWildLock = null;
		for(int i = 0; i < CollectObj.Length; i++)
		{
			CollectObj[i].SetActive(false);
		}
		for(int i = 0; i < 5; i++)
		{
			// Destroys the locked wild in all five columns, whether or not a column was locked.
			rewardPanel.DestoryLockBigWild(i);
		}
		
		for(int i = 0; i < 5; i++)
		{
			CollectMan[i].SetActive(false);
		}
	}

	//--------------------------------------------------sound--------------------------------------
	void initSoundEff()
	{
		// A clip missing from the resource pack leaves its field null.
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightEffSource") != null){
			m_AlightEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightEffSource");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightFly") != null){
			m_AlightFlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightFly");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightFlyEnd") != null){
			m_AlightFlyEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightFlyEnd");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightChangeEffSource") != null){
			m_AlightChangeEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"AlightChangeEffSource");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CollectThreeIconOne") != null){
			m_CollectThreeIconOne = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CollectThreeIconOne");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CreatCollectThreeIcon") != null){
			m_CreatCollectThreeIcon = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName,"CreatCollectThreeIcon");
		}
	}
	public void PlayAlightEffAudioSound()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			// Each play method keeps the returned source in m_Source, so it holds only the most
			// recent sound. These four check the effect setting, while both collect sounds play
			// regardless of it.
			m_Source =  m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AlightEffAudio, false);
		}
	}
	public void PlayAlightFlyAudioSound()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source=  m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AlightFlyAudio, false);
		}
	}
	public void PlayAlightFlyEndSound()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source=  m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AlightFlyEndAudio, false);
		}
	}
	public void PlayAlightChangeEffAudioSound()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source=  m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AlightChangeEffAudio, false);
		}
	}


	void OnDestroy()
	{
		// BigIconFlyPos lives in the shared slots DB, so it is cleared on destroy as well as on
		// StartSpin.
		m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
		UnregisterObjEvent (this);
	}
}
