/*
 * Shows three jackpot counters that glide toward targets built from mission fields and the play
 * cost, and runs the walker round of free spins. A HasFredsMisWalker event spawns one walker per
 * entry of the mission's walker info. Each walker reports back through WalkerEnd. When all have
 * reported, the code lights at most one jackpot effect from the green positions, then either
 * queues a jackpot alert whose callback is AllPlayEnd or calls AllPlayEnd directly, which clears
 * the round and sends DiamondPointEnd. During free spins, StartSpin removes walkers, shows lock
 * icons and adds green markers; SpinEnd removes lock icons; EndFreeSpin tears everything down and
 * resets the mission's walker fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class FredsMis_pre : ViewBase, EventHandler{

	private SlotsAndRewardMgr slotsAndRewardMgr;
	public GameObject[] JackpotEff;
	private MissionDB.MissionInfo m_myMission;
	public UILabel MiniValue;
	public UILabel MajorValue;
	public UILabel GrandValue;
	public GameObject FredsMisWalker;
	public GameObject LockFredsMisGreen;
	public GameObject LockFredsMisIcon;
	public Transform LockFredsMisFather;
	public Transform WalkerFather;
	/// <summary>
	/// Lock icons made by CreatLockkFredsMisIcon start hidden, are shown on the next free-spin
	/// StartSpin and are destroyed on SpinEnd.
	/// </summary>
	public List<GameObject> LockFredsMisIconList =new List<GameObject>();
	/// <summary>
	/// Green markers keyed by icon position; the key check at StartSpin keeps Add from meeting a
	/// position that is already present.
	/// </summary>
	public Dictionary<int,GameObject> LockFredsMisGreenDic =new Dictionary<int, GameObject>();
	private List<GameObject> FredsMisWalkerList =new List<GameObject>();
	/// <summary>
	/// Displayed counter values; Update moves each toward its target and the labels show them.
	/// </summary>
	private float MinorBonusGo; 
	private float MajorBonusGo; 
	private float GrandBonusGo;
	/// <summary>
	/// Seconds a counter takes to close the gap to a new target.
	/// </summary>
	private float speed =3f;
	/// <summary>
	/// Walkers that have called WalkerEnd in the current round; AllPlayEnd resets it.
	/// </summary>
	private int walkerEndNum;
	private long MinorBonus; 
	private long MajorBonus; 
	private long GrandBonus;
	private float MinorSpeed; 
	private float MajorSpeed; 
	private float GrandSpeed;

	public void InitScr(GameObject father){
		safeUseDB();
		
		m_myMission = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		
		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
		RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.HasFredsMisWalker, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
		
		// Target is the fixed part plus the per-cost part times the play cost, and the rate
		// spreads the gap over speed seconds. Example: a target of 3000 with 0 shown gives 1000
		// per second, reached in about 3 seconds.
		MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		MinorSpeed = (this.MinorBonus - this.MinorBonusGo)/ speed; 
		MajorSpeed = (this.MajorBonus - this.MajorBonusGo)/ speed; 
		GrandSpeed = (this.GrandBonus - this.GrandBonusGo)/ speed;
		
		// A zero or negative gap (target unchanged or lower) snaps the display straight to the
		// target instead of counting down.
		if (MinorSpeed <= 0)
		{
			MinorSpeed = 0;
			MinorBonusGo = MinorBonus;
		}
		if (MajorSpeed <= 0)
		{
			MajorSpeed = 0;
			MajorBonusGo = MajorBonus;
		}
		if (GrandSpeed <= 0)
		{
			GrandSpeed = 0;
			GrandBonusGo = GrandBonus;
		}
	}
	
	private Texture2D InitWildAnimRes(string resName)
	{
		string pack = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D newModel = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pack, resName);
		return newModel;
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// Recomputes targets and rates after a result or slot info change, since the play cost may
		// have changed, using the same rule as InitScr.
		if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
		{
			MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			MinorSpeed = (this.MinorBonus - this.MinorBonusGo)/ speed; 
			MajorSpeed = (this.MajorBonus - this.MajorBonusGo)/ speed; 
			GrandSpeed = (this.GrandBonus - this.GrandBonusGo)/ speed;
			
			if (MinorSpeed <= 0)
			{
				MinorSpeed = 0;
				MinorBonusGo = MinorBonus;
			}
			if (MajorSpeed <= 0)
			{
				MajorSpeed = 0;
				MajorBonusGo = MajorBonus;
			}
			if (GrandSpeed <= 0)
			{
				GrandSpeed = 0;
				GrandBonusGo = GrandBonus;
			}
		}
		if (EventId == EM_GAMEEVENT.HasFredsMisWalker)
		{
			CreatFredsMisWalker ();
		}
		// Ends free spins: destroys every walker, lock icon and green marker, hides all three
		// jackpot effects and clears the mission's walker state so a later round starts empty.
		if (EventId == EM_GAMEEVENT.EndFreeSpin) {
			foreach(GameObject wg in FredsMisWalkerList)
			{
				Destroy(wg);
			}
			
			foreach(GameObject wg in LockFredsMisIconList)
			{
				Destroy(wg);
			}
			
			foreach(GameObject wg in LockFredsMisGreenDic.Values)
			{
				Destroy(wg);
			}
			JackpotEff[0].SetActive(false);
			JackpotEff[1].SetActive(false);
			JackpotEff[2].SetActive(false);
			LockFredsMisGreenDic.Clear();
			LockFredsMisIconList.Clear();
			m_myMission.FredsMisWalkerGreen = null;
			m_myMission.FredsMisWalkerInfo =null;
			m_myMission.FredsMisJackpotBonus = 0;
			m_myMission.FredsMisJackpotIndex = "-1";
		}
		
		// Runs only while free spins remain. Old walkers go, hidden lock icons appear, and each
		// non-empty green position without a marker gets one. int.Parse throws on any entry that
		// is not a whole number.
		if (EventId == EM_GAMEEVENT.StartSpin && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0) {
			foreach(GameObject wg in FredsMisWalkerList)
			{
				Destroy(wg);
			}
			foreach(GameObject lg in LockFredsMisIconList)
			{
				if(lg != null)
				{
					lg.SetActive(true);
				}
			}
			
			if(m_myMission.FredsMisWalkerGreen != null)
			{
				foreach(string st in m_myMission.FredsMisWalkerGreen)
				{
					if(st!= string.Empty &&(!LockFredsMisGreenDic.ContainsKey(int.Parse(st)))){
						CreatLockkFredsMisGreen(int.Parse(st));
					}
				}
			}
		}
		// Lock icons last for one spin only.
		if (EventId == EM_GAMEEVENT.SpinEnd && LockFredsMisIconList.Count>0) {
			foreach(GameObject lg in LockFredsMisIconList)
			{
				Destroy(lg);
			}
			LockFredsMisIconList.Clear();
		}

	}
	
	void PlayJackPotEnd ()
	{
		// Index "0", "1" and "2" pick the Minor, Major and Grand alert and pay
		// FredsMisJackpotBonus; the alert is told to call AllPlayEnd on this object. Any other
		// value matches no case, so no alert is queued.
		switch (m_myMission.FredsMisJackpotIndex) {
		case "0":
			m_myMission.OnceRewardNum = m_myMission.FredsMisJackpotBonus;
			ViewBase.m_ControlMgr.m_AlertMgr.F_WaitForShowAlert (EM_AlertStyle.ComJackPotBonus, 1, "Minor", this.gameObject, "AllPlayEnd");
			break;
		case "1":
			m_myMission.OnceRewardNum = m_myMission.FredsMisJackpotBonus;
			ViewBase.m_ControlMgr.m_AlertMgr.F_WaitForShowAlert (EM_AlertStyle.ComJackPotBonus, 1, "Major", this.gameObject, "AllPlayEnd");
			break;
		case "2":
			m_myMission.OnceRewardNum = m_myMission.FredsMisJackpotBonus;
			ViewBase.m_ControlMgr.m_AlertMgr.F_WaitForShowAlert (EM_AlertStyle.ComJackPotBonus, 1, "Grand", this.gameObject, "AllPlayEnd");
			break;
		}
	}
	void AllPlayEnd ()
	{
		// Clears the round's counter and walker data so the next HasFredsMisWalker round counts
		// from zero; green positions are kept until EndFreeSpin.
		walkerEndNum = 0;
		m_myMission.FredsMisWalkerInfo = null;
		m_myMission.FredsMisJackpotIndex = "-1";
		m_myMission.FredsMisJackpotBonus = 0;
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.DiamondPointEnd, null, null);
	}
	void CreatFredsMisWalker(){
		// Each info entry starts with an icon index before the first '-'. The walker is placed at
		// that icon's position and is handed the whole entry and this script, so it can call
		// WalkerEnd.
		for (int i=0; i<this.m_myMission.FredsMisWalkerInfo.Length; i++) {
			string IconOnly = this.m_myMission.FredsMisWalkerInfo[i].Split('-')[0];
			GameObject walker = Instantiate(FredsMisWalker);
			walker.transform.SetParent(WalkerFather);
			walker.transform.localPosition = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex (int.Parse (IconOnly));
			// Sort depth cycles 9, 8, 7, 6 with the icon index: icon 0 gives 10-1=9, icon 2 gives
			// 7, and icon 3 gives 10-0=10, which is changed to 6.
			int depgth = 10-((int.Parse (IconOnly) + 1)%4);
			if(depgth ==10)
			{
				depgth =6;
			}
			walker.transform.Find("Icon").GetComponent<UISprite>().depth = depgth;
			walker.transform.localScale = Vector3.one;
			walker.GetComponent<FredsMisWalker_pre>().InitScr(this.m_myMission.FredsMisWalkerInfo[i],this);
			FredsMisWalkerList.Add(walker);
			// The covered icon is marked with value 11, both in the view through the event and in
			// the slots data.
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, IconOnly, 11.ToString());
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex (int.Parse (IconOnly), 11);
		}
	}

	/// <summary>
	/// Builds a hidden lock icon over the icon at pos. Depth 20-pos puts higher positions behind
	/// lower ones, e.g. pos 0 at depth 20 and pos 5 at depth 15.
	/// </summary>
	public void CreatLockkFredsMisIcon(int pos){
		GameObject GO = Instantiate(LockFredsMisIcon);
		GO.transform.SetParent(LockFredsMisFather);
		GO.GetComponent<UISprite>().spriteName = "19";
		GO.GetComponent<UISprite>().depth = 20-pos;
		GO.transform.localPosition = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex (pos);
		GO.transform.localScale = new Vector3(218,218,1);
		GO.SetActive (false);
		LockFredsMisIconList.Add (GO);
	}
	
	/// <summary>
	/// Adds a green marker over the icon at pos. Dictionary.Add throws if pos is already present,
	/// so callers check the key first.
	/// </summary>
	public void CreatLockkFredsMisGreen(int pos){
		GameObject GO = Instantiate(LockFredsMisGreen);
		GO.transform.SetParent(LockFredsMisFather);
		GO.transform.localPosition = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex (pos);
		GO.transform.localScale = Vector3.one;
		LockFredsMisGreenDic.Add (pos, GO);
	}
	
	/// <summary>
	/// Called once by each walker; only the call that brings the count up to the number of walker
	/// entries finishes the round. FredsMisWalkerGreen must be non-null then, since the List
	/// constructor throws on null.
	/// </summary>
	public void WalkerEnd(){
		walkerEndNum ++;
		if (walkerEndNum >= m_myMission.FredsMisWalkerInfo.Length) {
			List<string> greenList =new List<string>(m_myMission.FredsMisWalkerGreen);
			// Checks run in order and the first match wins: 20 or more green positions lights
			// effect 2, all of 4 to 7 lights effect 1, all of 8 to 11 lights effect 0, otherwise
			// all three stay off.
			if(greenList.Count >= 20){
				JackpotEff[0].SetActive(false);
				JackpotEff[1].SetActive(false);
				JackpotEff[2].SetActive(true);
			}else if((greenList.Contains("4") && greenList.Contains("5") && greenList.Contains("6") && greenList.Contains("7"))){
				JackpotEff[0].SetActive(false);
				JackpotEff[1].SetActive(true);
				JackpotEff[2].SetActive(false);
			}else if((greenList.Contains("8") && greenList.Contains("9") && greenList.Contains("10") && greenList.Contains("11"))){
				JackpotEff[0].SetActive(true);
				JackpotEff[1].SetActive(false);
				JackpotEff[2].SetActive(false);
			}else{
				JackpotEff[0].SetActive(false);
				JackpotEff[1].SetActive(false);
				JackpotEff[2].SetActive(false);
			}
			// "-1" means there is no jackpot this round.
			if (m_myMission.FredsMisJackpotIndex != "-1") {
				PlayJackPotEnd ();
			}else{
				AllPlayEnd();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Snaps to the target once the remaining gap is below a thousandth of the per-second rate;
		// otherwise it advances by rate times frame time. With a rate of 1000 the snap happens
		// inside 1 unit. "n0" shows a whole number with group separators.
		if ((MinorBonus - MinorBonusGo) < MinorSpeed / 1000)
		{
			MinorBonusGo = MinorBonus;
 		}else{
			MinorBonusGo = MinorBonusGo + MinorSpeed * Time.deltaTime;
		}
		if ((MajorBonus - MajorBonusGo) < MajorSpeed / 1000)
		{
			MajorBonusGo = MajorBonus;
		}else{
			MajorBonusGo = MajorBonusGo + MajorSpeed * Time.deltaTime;
		}
		if ((GrandBonus - GrandBonusGo) < GrandSpeed / 1000)
		{
			GrandBonusGo = GrandBonus;
		}else{
			GrandBonusGo = GrandBonusGo + GrandSpeed * Time.deltaTime;
		}
		MiniValue.text = MinorBonusGo.ToString ("n0");
		MajorValue.text = MajorBonusGo.ToString("n0");
		GrandValue.text = GrandBonusGo.ToString("n0");
	}
	
	void OnDestroy ()
	{
		// Unregisters so the event manager stops calling this object once it is destroyed.
		UnregisterObjEvent(this);
	}
}
