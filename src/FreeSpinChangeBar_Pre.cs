/*
 * Plays the free-spin change sequence: a fly marker steps rightward across the EffArr slots,
 * lights the effect of each slot listed in FreeSpinCopyTo, then unlocks spinning.
 * HasFreeSpinChange starts it on its first call: it locks spin, sets every icon sprite to
 * FreeSpinCopyIcon and turns on the first effect after half a second. Update then moves the marker
 * and pauses FlyToNextWaitTime at each slot. After slot 5 it calls ResetAll, which also sets
 * m_isPanelShow2 on the SlotsAndRewardMgr taken from InitScr's father. StartSpin hides the effects
 * and the lock, and FastMode changes the marker speed.
 */
using UnityEngine;

public class FreeSpinChangeBar_Pre : ViewBase, EventHandler {

	
	private SlotsAndRewardMgr slotsAndRewardMgr;
	
	/// <summary>
	/// Replaced in InitScr by the JIHUOArr entry for FreeSpinChangeTitle, and shown on every
	/// StartSpin.
	/// </summary>
	public GameObject MainJIHUO;
	public GameObject[] JIHUOArr;
	public GameObject[] EffArr;
	public UISprite[] IconPicArr;
	public UIAtlas SlotsAtlas;
	public Transform FlyTf;
	public GameObject LockSpin;
	
	private MissionDB.MissionInfo m_myMission;
	
	public UISprite FreeSpinChangeBg;
	
	private AudioClip ChangeAudio;
	private AudioClip MoveAudio;

	private AudioSource m_Source;
	
	/// <summary>
	/// Stops any clip this script started, so the change and move sounds never overlap. The clip is
	/// replaced only when the pack has it, and it plays only when the effect setting is non-zero.
	/// </summary>
	public void PlayChangeAudioSound()
	{
		if(m_Source != null)
		if (m_Source.isPlaying)
			m_Source.Stop();//释放音乐位
		
		string pack = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "FreeSpinChangeChange") != null)
			ChangeAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "FreeSpinChangeChange");
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ChangeAudio, false);//载入音乐
		
	}
	public void PlayMoveAudioSound()
	{
		if(m_Source != null)
		if (m_Source.isPlaying)
			m_Source.Stop();//释放音乐位
		
		string pack = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "FreeSpinChangeMove") != null)
			MoveAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pack, "FreeSpinChangeMove");
		if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(MoveAudio, false);//载入音乐
		
	}

	public void InitScr(GameObject father){
		safeUseDB();
		
		m_myMission = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		
		slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
		
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.FastMode, this);
		InitBG ();
		// The title value is offset by 3: title 3 picks element 0 and title 5 picks element 2.
		MainJIHUO = JIHUOArr[ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle - 3];
	}
	
	void InitBG ()
	{
		string bgName = "FreeSpinChangeBg";
		string pack = m_myMission.name;
		
		Texture2D newModel = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pack, bgName); // 从资源包 取图片
		//替/添加图片
		ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinChangeBg, bgName, newModel,"AllPngWH", string.Empty);
		// The scale sets the background's on-screen size.
		FreeSpinChangeBg.transform.localScale = new Vector3(182,548,1);
	}
	
	//return true if can continue spin
	public bool HasFreeSpinChange()
	{
		// Returns false on the call that starts the sequence, and true on later calls until
		// ResetAll clears IsStart.
		if (!IsStart)
		{
			LockSpin.SetActive(true);
			SetIconPic(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyIcon);
			// Slot 0's effect comes on half a second later, while setting StartTOFly lets Update
			// start moving the marker toward slot 0 at once.
			Invoke ("LateToEffArr", 0.5f);
			StartTOFly = true;
			IsStart = true;
			return false;
		}else{
			return true;
		}
	}
	
	private void SetIconPic(string iconName)
	{
		foreach (UISprite Item in IconPicArr)
		{
			string resName = "slots3";
			// Every sprite gets the "slots3" atlas, reused from the atlas manager if it is already
			// built.
			Item.atlas = InitWildAnimRes ( resName, SlotsAtlas, false);
			Item.spriteName = iconName;
			Item.MakePixelPerfect();
		}
	}
	
	public  bool PlayEff(int index)
	{
		// Checks FreeSpinCopyTo for the index's text. On a match the marker's scale tween plays
		// backward, the slot's effect lights and the change sound plays.
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyTo.Contains(index.ToString()))
		{
			FlyTf.gameObject.GetComponent<TweenScale>().Play(false);
			EffArr[index].SetActive(true);
			PlayChangeAudioSound();
			return true;
		}else{
			return false;
		}
	}
	public void StopEffAll()
	{
		for(int i=0;i<EffArr.Length;i++)
		{
			EffArr[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Multiplier on the marker's 184 units per second; FastMode sets 0.85 or 1.
	/// </summary>
	private float FlySpeed = 0.85f;
	public float FlyToNextWaitTime =0.85f;
	/// <summary>
	/// Time waited so far at the current slot, compared with FlyToNextWaitTime.
	/// </summary>
	private float FlyToNextWaitTimeGo;
	
	private bool IsStart;
	private bool FlyToNext;
	private bool StartTOFly;
	private float lerp;
	/// <summary>
	/// Index of the slot the marker is heading for; 5 is the last.
	/// </summary>
	private int FlyTONum;
	
	void Update () {	
		
		if (FlyToNext) {
			FlyToNextWaitTimeGo += Time.deltaTime;
			if (FlyToNextWaitTimeGo >= FlyToNextWaitTime)
			{
				// The marker is made visible only when it leaves slot 0, so after ResetAll the
				// first leg runs with it hidden.
				if (FlyTONum == 0) {
					FlyTf.gameObject.SetActive(true);
				}
				FlyTf.gameObject.GetComponent<TweenScale>().Play(true);
				FlyToNextWaitTimeGo = 0;
				FlyTONum++;
				FlyToNext = false;
				StartTOFly = true;
				this.PlayMoveAudioSound();
			}
		}
		
		if (StartTOFly) {
			// At FlySpeed 0.85 the marker covers 156.4 units per second; the leg to slot 5 is five
			// times faster.
			if(FlyTONum ==5){
				lerp = FlyTf.localPosition.x + 184 * Time.deltaTime * FlySpeed * 5;
			}else{
				lerp = FlyTf.localPosition.x + 184 * Time.deltaTime * FlySpeed;
			}
			FlyTf.localPosition = new Vector3(lerp,FlyTf.localPosition.y,FlyTf.localPosition.z);
			// Arrival allows 0.1 units of slack, then snaps the marker's world x onto the slot so
			// overshoot does not build up from leg to leg. EffArr needs at least six entries.
			if (lerp + 0.1f >= EffArr[FlyTONum].transform.localPosition.x) {
				FlyTf.position = new Vector3(EffArr[FlyTONum].transform.position.x,FlyTf.position.y,FlyTf.position.z);
				StartTOFly = false; 
				
				if (FlyTONum == 5) {
					ResetAll();
				}else{
					FlyToNext = true;
					PlayEff(FlyTONum);
				}
			}
		}
		
	}
	void LateToEffArr ()
	{
		EffArr [0].SetActive (true);
	}
	
	
	#region HandleEventMsg
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EndFreeSpin)
		{
		}
		
		if(EventId == EM_GAMEEVENT.StartSpin)
		{
			//下一次旋转重置
			StopEffAll();
			LockSpin.SetActive(false);
			MainJIHUO.SetActive(true);
		}
		
		if (EventId == EM_GAMEEVENT.FastMode) {
			// "0" selects normal speed; any other value selects the faster 1.
			if(Parameter1 == "0")
			{
				FlySpeed = 0.85f;
			}else{
				FlySpeed = 1;
			}
		}
		
	}
	
	/// <summary>
	/// Returns to idle: unlocks spin, lets HasFreeSpinChange start a new sequence, hides the marker
	/// and puts it back at its start position.
	/// </summary>
	private void ResetAll()
	{
		slotsAndRewardMgr.m_isPanelShow2 = true;
		LockSpin.SetActive(false);
		IsStart = false;
		FlyTONum = 0;
		StartTOFly = false;
		FlyToNext = false;
		FlyTf.gameObject.SetActive(false);
		FlyTf.transform.localPosition = new Vector3(-120,0,10);
	}
	
	
	
	private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
	{
		// Returns the cached atlas if one exists. Otherwise it builds one from the pack texture,
		// passing "line" when ifDel is set, and returns null if the texture is missing.
		UIAtlas newAtlas = ViewBase.m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if (newAtlas == null)
		{
			string pack = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D newModel = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pack, resName);
			if (newModel != null)
			{
				if(ifDel)
					newAtlas = ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(newModel, resName, modelAtlas, "line");
				else
					newAtlas = ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(newModel, resName, modelAtlas, string.Empty);
			}
		}
		return newAtlas;
	}
	
	#endregion
	
	/// <summary>
	/// ResetAll runs before unregistering, so the lock is released and m_isPanelShow2 is set.
	/// </summary>
	void OnDestroy ()
	{
		ResetAll ();
		UnregisterObjEvent(this);
	}
}
