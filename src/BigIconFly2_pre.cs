/*
 * Flies "big icon" sprites onto slot cells and drives the gem mini-game's prize titles, multiplier
 * labels and win popup, all in response to game events. InitScr must run first: it registers the
 * handled events, caches the current mission and sound clips, and parks the fly effect hidden
 * under this object. On hasBigIconFly, HasFly builds a fresh parent and lengthens StopSpinTime;
 * after canFlyTime, InitFlyObj turns each entry of the shared BigIconFlyPos list into one tweened
 * icon. StartSpin destroys that parent and clears BigIconFlyPos, DiamondMiniGameAll and
 * StopRankNum. BeginStop events spawn multiplier labels whose rank matches, and HasMultIconFly
 * later shows the total that OnClickCollect pays out.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigIconFly2_pre : ViewBase,EventHandler
{
	public GameObject[] BigIconXArr;
	public GameObject BigIconFather;
	public GameObject[] FlyEff;
	public GameObject MultWin; 
	public UILabel MultWinLabel;

	public Transform FlyMultFather;
	public GameObject FlyMult;
	public GameObject TitleObj;
	public UILabel[] TitleLabel;
	private SlotsAndRewardMgr slotsAndRewardMgr;
	private MissionDB.MissionInfo myMission;
	private GameObject FlyObj;

	/// <summary>
	/// Index into BigIconXArr that InitFlyObj sets just before each CreatFlyObj call; an unknown
	/// shape keeps the previous value.
	/// </summary>
	private int iconType;
	private int iconPosNum;
	private List<GameObject> BigIconList=new List<GameObject>();
	private float x;
	private float y;
	private float canFlyTime = 0.1f;
	/// <summary>
	/// Lowered by 0.1 for every icon created and never reset, so each new icon gets a slightly
	/// smaller z than the one before.
	/// </summary>
	private float z=-5;
	private string resName;
	private GameObject IconFather;
	/// <summary>
	/// Counts BeginStop events since the last StartSpin; BeginStop compares it with the rank field
	/// of each multiplier entry.
	/// </summary>
	private int StopRankNum;

	//sound
	AudioClip m_BigIconFlyAudio;
	AudioClip m_MultWinAudio;
	AudioClip m_FlyMultAudio;
	AudioClip m_FlyEndMultAudio;
	AudioSource m_Source;

	public void InitScr(GameObject father)
	{
		safeUseDB ();
		RegisterEventHandle(EM_GAMEEVENT.StartSpin , this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd , this);
		RegisterEventHandle(EM_GAMEEVENT.hasBigIconFly, this);
		RegisterEventHandle(EM_GAMEEVENT.BigIconFlyEnd , this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
		RegisterEventHandle(EM_GAMEEVENT.HasDiamondMiniGame, this);
		RegisterEventHandle(EM_GAMEEVENT.HasMultIconFly, this);
		RegisterEventHandle (EM_GAMEEVENT.BeginStop, this);

		slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr> ();
		myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

		//sound
		initSoundEff ();

		FlyObj = FlyEff[0];
		FlyObj.transform.SetParent(this.transform);
		FlyObj.transform.localPosition = new Vector3(0f,0f,-200);
		FlyObj.transform.localScale = new Vector3 (1f,1f,1f);
		FlyObj.SetActive(false);
	}

	void Start () 
	{
		// Gem game data (entry 0 "0"): entry 1 holds five '|'-separated "a-b-c" items; c times the
		// play cost becomes that title, e.g. "x-y-20" at cost 500 shows "10K".
		if(myMission.DiamondMiniGameAll != null && myMission.DiamondMiniGameAll[0] == "0"){
			for(int i = 0; i < 5; i++ )
			{
				TitleLabel[i].text = ChangeKM(long.Parse(myMission.DiamondMiniGameAll[1].Split('|')[i].Split('-')[2])*m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
				TitleObj.SetActive(true);
			}
		}
	}
	public void InitFlyObj()
	{
		// Each entry holds '|'-separated items of the form "shape-pos,...", and only the first
		// position is used. For example, "2*2-7,8" gives iconType 2 and iconPosNum 7.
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
				iconPosNum=int.Parse(XiugGaiIconArr[1].Split(',')[0]);
				CreatFlyObj();
			}
		}
		Invoke("PlayBigIconFlyFlyAudioSound",0.5f);
	}

	private void CreatFlyObj()
	{
		// Random.Range with int arguments excludes the upper bound, so x is a whole number from
		// -1000 to 999.
		x = UnityEngine.Random.Range(-1000, 1000);
		y = 900f;
		z = z - 0.1f;
		GameObject Icon =Instantiate(BigIconXArr[iconType])as GameObject;
		Icon.name = "BigIconX";
		Icon.transform.parent=IconFather.transform;
		Icon.transform.localScale = new Vector3(1f,1f,1f);
		Icon.transform.localPosition = new Vector3(x,y,z);
		Icon.GetComponent<TweenPosition>().from = Icon.transform.localPosition;
		// If BigIconFlySuccess is "false", the icon crosses to the mirrored point (-x, -900) over
		// 4 seconds instead of landing. Otherwise it tweens to its cell, and the landing sound is
		// scheduled for 1.5 seconds later.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlySuccess == "false"){
			Icon.GetComponent<TweenPosition>().duration=4f;
			Icon.GetComponent<TweenPosition>().to =new Vector3 (-x,-y,z);
		}
		else
		{
			Icon.GetComponent<TweenPosition>().to = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(iconPosNum);
			Invoke("FlyEndSound",1.5f);
		}

		Icon.GetComponent<TweenPosition>().Play(true);
		BigIconList.Add(Icon);
	}

	private void FlyEndSound()
	{
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_FlyEndMultAudio, false);
	}

	public void HasFly()
	{
		IconFather = Instantiate(BigIconFather)as GameObject;
		IconFather.name="BigIconFather";
		IconFather.transform.parent=this.transform;
		IconFather.transform.localScale=new Vector3(1,1,1);
		IconFather.transform.localPosition=new Vector3(1,1,1);

		// Stops are held back for the icon delay plus 2 seconds, which is 2.1 seconds with the
		// default canFlyTime of 0.1.
		m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 2f + canFlyTime;
		FlyObj.SetActive(true);
		Invoke ("InitFlyObj",canFlyTime);
	}

	public void FlyEnd()
	{
		m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0;
		FlyObj.SetActive(false);
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1 , string Parameter2)
	{
		// Each event is checked with its own if, so only the branch that matches EventId runs.
		if(EventId ==EM_GAMEEVENT.StartSpin)
		{
			if(IconFather!=null)
			{
				Destroy(IconFather);
				IconFather=null;
				BigIconList.Clear();
			}
			m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
			myMission.DiamondMiniGameAll = null;
			StopRankNum = 0;
		}
		if(EventId == EM_GAMEEVENT.SpinEnd)
		{
			foreach(var Icon in BigIconList)
			{
				Icon.GetComponentInChildren<TweenAlpha>().Play(true);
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

		if(EventId == EM_GAMEEVENT.HasDiamondMiniGame)
		{
			// Uses the same entry layout as Start, but without the null or "0" check, so
			// DiamondMiniGameAll must already hold at least two entries.
			for(int i = 0; i < 5; i++ ){
				TitleLabel[i].text = ChangeKM(long.Parse(myMission.DiamondMiniGameAll[1].Split('|')[i].Split('-')[2])*m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			}
			TitleObj.SetActive(true);
		}
		if(EventId == EM_GAMEEVENT.EndFreeSpinStart)
		{
			TitleObj.SetActive(false);
		}
		if (EventId == EM_GAMEEVENT.HasMultIconFly) 
		{
			Invoke("WinMultLate", 1.0f);
		}
		if (EventId == EM_GAMEEVENT.BeginStop) 
		{
			// Entry 2 holds comma-separated "rank-pos-mult" items. For example, "0-3-2,2-9-5"
			// spawns "x2" at cell 3 on the first stop and "x5" at cell 9 on the third stop.
			if(myMission.DiamondMiniGameAll != null && myMission.DiamondMiniGameAll[0] == "1" && myMission.DiamondMiniGameAll[2] != string.Empty){
				for(int i = 0; i < myMission.DiamondMiniGameAll[2].Split(',').Length; i++){
					if(int.Parse(myMission.DiamondMiniGameAll[2].Split(',')[i].Split('-')[0]) == StopRankNum){
						CreatMultFly(int.Parse(myMission.DiamondMiniGameAll[2].Split(',')[i].Split('-')[1]),int.Parse(myMission.DiamondMiniGameAll[2].Split(',')[i].Split('-')[2]));
					}
				}
			}
			// The counter is incremented after matching, so the first BeginStop after StartSpin
			// matches rank 0.
			StopRankNum++;
		}
	}
	private void WinMultLate()
	{
		// Entry 3 is the total win, shown with group separators, for example 125000 becomes
		// "$125,000".
		MultWinLabel.text = "$"+long.Parse(myMission.DiamondMiniGameAll[3]).ToString("n0");
		MultWin.SetActive(true);
		// Reset comes before Play so the popup scales in from its start state every time it is
		// shown.
		MultWin.GetComponent<TweenScale>().Reset();
		MultWin.GetComponent<TweenScale>().Play(true);
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_MultWinAudio, false);
	}
	private void OnClickCollect()
	{
		MultWin.SetActive (false);
		// The amount must be read from entry 3 before the mission's DiamondMiniGameAll is cleared
		// on the next line.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,myMission.DiamondMiniGameAll[3],"true");
		m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.DiamondMiniGameAll = null;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd , null , null);
	}

	private void CreatMultFly(int pos,int mult)
	{
		GameObject Mults =Instantiate(FlyMult)as GameObject;
		Mults.transform.SetParent(FlyMultFather);
		Mults.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
		Mults.transform.localScale = Vector3.zero;
		Mults.GetComponentInChildren<UILabel>().text = "x"+mult;
		Mults.GetComponent<TweenPosition>().from = Mults.transform.localPosition;
		// The label rises straight up to y 375 and keeps the x and z of its cell.
		Mults.GetComponent<TweenPosition>().to = new Vector3(Mults.transform.localPosition.x,375,Mults.transform.localPosition.z);
		Mults.GetComponent<TweenPosition>().Play(true);
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_FlyMultAudio, false);
	}
	/// <summary>
	/// Integer division truncates: 1999 gives "1K", 2500000 gives "2M", and anything under 1000
	/// (including negatives) uses "n0", so 750 gives "750".
	/// </summary>
	public string ChangeKM(long money)
	{
		string Kors = string.Empty;
		if(money/1000>=1)
		{
			if(money/1000000>=1)
			{
				Kors="M";
			}
			else
			{
				Kors="K";
			}
		}
		else
		{
			Kors=string.Empty;
		}
		
		if(Kors == "K")
		{
			money/=1000;
			return money+Kors;
		}
		
		if(Kors == "M")
		{
			money/=1000000;
			return money+Kors;
		}
		
		return money.ToString("n0");
	}

	//sound----------------------------------------------------------
	void initSoundEff()
	{
		// Each clip is looked up twice, and a clip missing from the resource pack leaves its field
		// null.
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMission.name,"BigIconFlyAudio") != null)
		{
			m_BigIconFlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (myMission.name, "BigIconFlyAudio");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMission.name,"MultWinAudio") != null)
		{
			m_MultWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (myMission.name, "MultWinAudio");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMission.name,"FlyMultAudio") != null)
		{
			m_FlyMultAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (myMission.name, "FlyMultAudio");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMission.name,"FlyEndMultAudio") != null)
		{
			m_FlyEndMultAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (myMission.name, "FlyEndMultAudio");
		}
	}
	public void PlayBigIconFlyFlyAudioSound()
	{
		// Only this sound checks the effect setting; the landing, win and multiplier sounds play
		// regardless of it.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_BigIconFlyAudio, false);
		}
	}
	//sound----------------------------------------------------------
	void OnDestroy()
	{
		// BigIconFlyPos lives in the shared slots DB, so it is cleared here as well as on
		// StartSpin.
		m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
		UnregisterObjEvent (this);
	}

}
