/*
 * Shows a jackpot win alert and counts the shown amounts up in time with the selection sound.
 * Awake registers for the Escape-close event, caches the current mission, loads the sound and
 * plays it. Its length sets the count-up duration. For missions with a turntable it hides the
 * collect button and closes itself after 6 s. F_ShowAlert opens the panel named by its parameter,
 * and "Super" first builds one medallion per super-jackpot entry. OnClickClose either clears the
 * reward (turntable) or pays it and notifies the line manager, then returns the forgo result to
 * the alert manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class WildRoseJackPotBonus_pre : ViewBase,AlertHandler,EventHandler {
	public GameObject[] winJackPotAlert;
	public UILabel MinorWinBonus;
	public UILabel MajorWinBonus;
	public UILabel GrandWinBonus;
	public AudioClip[] WinSoundEff;

	public GameObject[] SuperJackObj;
	public GameObject[] SuperJackTitle;
	public GameObject CollectObj;

	private MissionDB.MissionInfo m_myMission;

	/// <summary>
	/// Set by SetSuperJackpot. Until then Update leaves the per-tier counters alone.
	/// </summary>
	private bool superJackIsDone = false;
	private float AddBonus = 0f;
	private List<int> SuperJackpotIndex = new List<int>();
	private List<GameObject> SuperJackObjList = new List<GameObject>();
	private List<UILabel> SuperJackLableList = new List<UILabel>();

	private float MinorBonus = 0f;
	private float MajorBonus = 0f;
	private float GrandBonus = 0f;
	private float MinorBonusGo = 0f;
	private float MajorBonusGo = 0f;
	private float GrandBonusGo = 0f;

	AudioClip m_Audio;
	AudioSource m_Source;
	float AudioTime = 0f;
	// Use this for initialization
	void Awake(){
		safeUseDB ();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		initSoundEff ();
		PlayDiamondStartEff ();
		if (m_myMission.MinersTurntableArr != null) {
			CollectObj.SetActive(false);
			Invoke("OnClickClose",6f);
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2){
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose();
		}
	}
	
	public void F_ShowAlert(string Parameter){
		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha (0.5f);
		// Panel indices are 0 for Minor, 1 for Major, 2 for Grand and 3 for Super. Any other
		// string opens nothing but still plays the sound.
		if (Parameter == "Minor") {
			winJackPotAlert[0].SetActive(true);
		}else if(Parameter == "Major"){
			winJackPotAlert[1].SetActive(true);
		}else if(Parameter == "Grand"){
			winJackPotAlert[2].SetActive(true);
		}else if(Parameter == "Super"){
			SetSuperJackpot();
			winJackPotAlert[3].SetActive(true);
		}
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (WinSoundEff [0], false);
	}

	public void SetSuperJackpot(){
		foreach (string jpName in m_myMission.SuperJackpot) {
			// The number after the dash selects the prefab in SuperJackObj. Update reads 0 as
			// minor, 1 as major and 2 as grand.
			int index = int.Parse(jpName.Split('-')[1]);
			SuperJackpotIndex.Add(index);
		}
		// Sorting fixes the order, so list positions match the layout cases below.
		SuperJackpotIndex.Sort ();

		for (int i = 0; i < SuperJackpotIndex.Count; i++) {
			CreatSuperJackpot(i,SuperJackpotIndex[i]);
		}
	
		// Hand-placed layouts for 2 to 5 medallions. Other counts keep their default position and
		// the 0.8 scale from CreatSuperJackpot.
		switch (SuperJackpotIndex.Count) {
		case 2:
			SuperJackObjList[1].transform.localPosition = new Vector3(-280f,0f ,0f);
			SuperJackObjList[0].transform.localPosition = new Vector3(280f,0f ,0f);
			break;
		case 3:
			SuperJackObjList[2].transform.localPosition = new Vector3(0f,120f ,0f);
			SuperJackObjList[1].transform.localPosition = new Vector3(-280f,-100f ,0f);
			SuperJackObjList[0].transform.localPosition = new Vector3(280f,-100f ,0f);
			break;
		case 4:
			SuperJackObjList[3].transform.localPosition = new Vector3(280f,130f ,0f);
			SuperJackObjList[2].transform.localPosition = new Vector3(-280f,130f ,0f);
			SuperJackObjList[1].transform.localPosition = new Vector3(-280f,-100f ,0f);
			SuperJackObjList[0].transform.localPosition = new Vector3(280f,-100f ,0f);
			break;
		case 5:
			SuperJackObjList[4].transform.localPosition = new Vector3(0f,20f ,0f);
			SuperJackObjList[3].transform.localPosition = new Vector3(280f,180f ,0f);
			SuperJackObjList[2].transform.localPosition = new Vector3(-280f,180f ,0f);
			SuperJackObjList[1].transform.localPosition = new Vector3(-280f,-130f ,0f);
			SuperJackObjList[0].transform.localPosition = new Vector3(280f,-130f ,0f);

			SuperJackObjList[0].transform.localScale = new Vector3(0.6f,0.6f,1f);
			SuperJackObjList[1].transform.localScale = new Vector3(0.6f,0.6f,1f);
			SuperJackObjList[2].transform.localScale = new Vector3(0.6f,0.6f,1f);
			SuperJackObjList[3].transform.localScale = new Vector3(0.6f,0.6f,1f);
			SuperJackObjList[4].transform.localScale = new Vector3(0.6f,0.6f,1f);
			break;
		}
		superJackIsDone = true;
		// Each tier amount is a fixed part plus a base times the current bet. Example: 1000 + 50 ×
		// 20 = 2000.
		MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		if (SuperJackpotIndex.Count >= 2) {
			// Title slots start at two medallions, so a count of 2 uses title 0.
			SuperJackTitle [SuperJackpotIndex.Count - 2].SetActive (true);
		}
	}
	public void CreatSuperJackpot(int i,int index){
		SuperJackObjList.Add( (GameObject)GameObject.Instantiate (SuperJackObj [index]));
		SuperJackObjList [i].transform.SetParent(winJackPotAlert[3].transform);
		SuperJackObjList [i].transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		// Each medallion prefab must have this exact child path to its number label.
		UILabel temLabel = SuperJackObjList [i].transform.Find ("anmintion/02/minor02/Num").GetComponent<UILabel> ();
		SuperJackLableList.Add (temLabel);
	}

	// Update is called once per frame
	public void Update () {
		// Reapplied every frame, so any other placement of this alert is overridden.
		transform.localPosition = new Vector3 (0f, 180f, -100f);
		if(m_myMission.OnceRewardNum - AddBonus < 10){
			AddBonus = m_myMission.OnceRewardNum;
		}else{
			// The rate fills the full reward over AudioTime - 2 seconds, then it snaps once within
			// 10. Example: 9000 with a 5 s clip rises 3000 per second for about 3 s.
			AddBonus = AddBonus + m_myMission.OnceRewardNum/(AudioTime-2f) * Time.deltaTime;
		}
		MinorWinBonus.text = AddBonus.ToString("n0");
		MajorWinBonus.text = AddBonus.ToString("n0");
		GrandWinBonus.text = AddBonus.ToString("n0");

		if (superJackIsDone) {
			if (MinorBonus - MinorBonusGo < 10) {
				MinorBonusGo = MinorBonus;
			} else {
				MinorBonusGo = MinorBonusGo + MinorBonus / (AudioTime-2f) * Time.deltaTime;
			}
			if (MajorBonus - MajorBonusGo < 10) {
				MajorBonusGo = MajorBonus;
			} else {
				MajorBonusGo = MajorBonusGo + MajorBonus / (AudioTime-2f) * Time.deltaTime;
			}
			if (GrandBonus - GrandBonusGo < 10) {
				GrandBonusGo = GrandBonus;
			} else {
				GrandBonusGo = GrandBonusGo + GrandBonus / (AudioTime-2f) * Time.deltaTime;
			}
			// Label i belongs to sorted entry i, and the switch picks which tier's count it shows.
			for (int i = 0; i<SuperJackpotIndex.Count; i++) {
				switch(SuperJackpotIndex[i]){
				case 0:
					SuperJackLableList[i].text = MinorBonusGo.ToString("n0");
					break;
				case 1:
					SuperJackLableList[i].text = MajorBonusGo.ToString("n0");
					break;
				case 2:
					SuperJackLableList[i].text = GrandBonusGo.ToString("n0");
					break;
				}
			}
		}
	}

	public void OnClickClose(){
		StopDiamondStartEff ();
		if (m_myMission.MinersTurntableArr != null) {
			// Turntable missions clear the reward here instead of paying it.
			m_myMission.OnceRewardNum = 0;
		} else {
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_myMission.OnceRewardNum.ToString (),"true");
			// Which line-manager check runs depends on the collect name containing "WildRose" or
			// "VampireMoney".
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains ("WildRose")) {
				GameObject.Find ("LinePanel").GetComponent<SlotsWinLineMgr> ().CheckWildRosePlayOK ();
			} else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains ("VampireMoney")) {
				GameObject.Find ("LinePanel").GetComponent<SlotsWinLineMgr> ().CheckVampireMoneyPlayOK ();
			}
		}
		// Unregisters before returning the result, so a later Escape event does not close it a
		// second time.
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, string.Empty);	
	}

	private void OnClickGoto(){
		OnClickClose ();
	}

	void initSoundEff(){
		string pName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (pName, "JackPotSelect") != null) {
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (pName, "JackPotSelect");
			AudioTime = m_Audio.length;
		} else {
			m_Audio = null;
			// Without the clip, a 3 s duration is used, so counters fill in about one second.
			AudioTime = 3f;
		}
	}

	void PlayDiamondStartEff(){
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0){
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_Audio, false);
		}
	}
	void StopDiamondStartEff(){
		// Stops only when effects are on and the clip is still playing.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying){
			m_Source.Stop();
		}
	}
}
