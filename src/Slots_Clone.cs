/*
 * Plays a clone effect on one slot column. F_Init points the position tween from the current local
 * position to a target x, parses the icon value, loads the matching animated atlas into six
 * sprites, writes that value into three consecutive icon entries of the slots data and sends
 * StartClone. Start plays the sound, enables the position and scale tweens and starts the six
 * sprite animations, which Update advances each frame while m_PlayAnim is set. The object
 * registers for EndClone in Awake and, when that event arrives, unregisters and destroys itself.
 */
using UnityEngine;
using Holoville.HOTween;

public class Slots_Clone : ViewBase, EventHandler {

	/// <summary>
	/// Its from and to are filled in F_Init, and it is enabled only in Start.
	/// </summary>
	public TweenPosition ClonePosition;
	public TweenScale CloneScale;

	/// <summary>
	/// Templates for F_ChangeAnimFromTexture2d: the 8 or 9 pair is chosen by resource name, and the
	/// _256 variant is used when V_New256 is not empty.
	/// </summary>
	public UIAtlas CloneAtlas8;
	public UIAtlas CloneAtlas8_256;
	public UIAtlas CloneAtlas9;
	public UIAtlas CloneAtlas9_256;

	public UISprite Clone_1Img;
	public UISprite Clone_2Img;
	public UISprite Clone_3Img;
	public UISprite Clone_4Img;
	public UISprite Clone_5Img;
	public UISprite Clone_6Img;
	
	/// <summary>
	/// Column index; F_Init multiplies it by 3 to reach that column's three icon entries.
	/// </summary>
	private int m_changeID;
	/// <summary>
	/// Picks the animation resource and is sent with IconStopChangeClone.
	/// </summary>
	private int m_changeValue;

	private AudioClip m_Audio;
	private AudioSource m_Source;

	private bool m_PlayAnim;
	private int m_AnimCount;
	
	private AnimHandle Clone_1Anim = new AnimHandle();
	private AnimHandle Clone_2Anim = new AnimHandle();
	private AnimHandle Clone_3Anim = new AnimHandle();
	private AnimHandle Clone_4Anim = new AnimHandle();
	private AnimHandle Clone_5Anim = new AnimHandle();
	private AnimHandle Clone_6Anim = new AnimHandle();
	
	/// <summary>
	/// Call count at which PlayAnimLastFrame ends the effect.
	/// </summary>
	private int m_AnimMaxCount = 27;
	
	void Awake(){

		safeUseDB();
		// Registering here lets HandleEventMsg receive EndClone.
		m_ControlMgr.m_EventMgr.RegisterEvent(EM_GAMEEVENT.EndClone,this);
		
		initSoundEff();
	}
	void Start () {
		PlayEff();

		ClonePosition.enabled = true;
		CloneScale.enabled = true;
		SatrtPlayAnim();
	}
	
	void Update () {
		
		if (m_PlayAnim) {

			Clone_1Anim.F_Update();
			Clone_2Anim.F_Update();
			Clone_3Anim.F_Update();
			Clone_4Anim.F_Update();
			Clone_5Anim.F_Update();
			Clone_6Anim.F_Update();

		}
		
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1 ,string Parameter2){
		
		if (EventId == EM_GAMEEVENT.EndClone) {

			DestoryClone();
		}
		
	}
	
	public void  F_Init(float moveX,string iconID,int changeID){

		// Both ends keep the current y and use z = -50, so the tween moves only along x.
		ClonePosition.from.x = ClonePosition.transform.localPosition.x;
		ClonePosition.from.y = ClonePosition.transform.localPosition.y;
		ClonePosition.from.z = -50;
		
		ClonePosition.to.x = moveX;
		ClonePosition.to.y = ClonePosition.transform.localPosition.y;
		ClonePosition.to.z = -50;

		m_changeID = changeID;
		// int.Parse throws on a non-numeric iconID before any animation or data is set up.
		m_changeValue = int.Parse(iconID);

		F_InitAnim ();

		// Example: changeID 2 gives indices 6, 7 and 8.
		int arryIndex = m_changeID*3;
		m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(arryIndex,m_changeValue);
		m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(arryIndex+1,m_changeValue);
		m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(arryIndex+2,m_changeValue);

		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartClone,null,null);
	}
	void  OnCloneEnd () {

		Debug.Log ("ChangeIconAndEnd");
		ChangeIconAndEnd ();

	}
	
	void  ChangeIconAndEnd () {
		
		// Sends the icon value as text for listeners to stop on.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.IconStopChangeClone,m_changeValue.ToString(),null);

	}

	void  DestoryClone () {		

		// Unregistering before Destroy stops the event manager from calling this object after it
		// is gone.
		UnregisterObjEvent (this);

		Destroy(this.gameObject);

	}
	
	//初始化音效
	private void initSoundEff()
	{
		// The clip is looked up by the current mission name and the V_Clone key, and m_Audio is
		// set only when the lookup result tests true.
		string iconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (iconName, m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone)) {

			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (iconName, m_ControlMgr.m_DBMgr.m_slotsDB.V_Clone);
			
		}
		
	}
	
	public void PlayEff()
	{
		// Plays only when the effect setting is non-zero; if the clip is already playing, this
		// object's previous source is stopped before a new one starts.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			if(!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Audio))
			{
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio,false);
			}
			else 
			{
				if(m_Source){m_Source.Stop();}
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio,false);
			}
		}
	}

	public void  F_InitAnim () {	

		// Values other than 8 or 9 leave resName empty, and that empty name is passed on to
		// InitWildAnimRes.
		string resName = string.Empty;

		if (m_changeValue == 8) {

			resName = "icon_8_Anim";

		} 
		else if (m_changeValue == 9) {
			
			resName = "icon_9_Anim";

		}
		
		UIAtlas atlas = null;
		
		// One atlas is shared by all six sprites and their animation handles.
		atlas = InitWildAnimRes (resName);

		Clone_1Img.atlas = atlas;
		// Each sprite starts on frame "01", and MakePixelPerfect sizes it to that frame.
		Clone_1Img.spriteName = "01";
		Clone_1Img.MakePixelPerfect ();

		Clone_1Anim.F_AddAnimAtlas (Clone_1Img.atlas);
		Clone_1Anim.F_SetPlayAnimObj (Clone_1Img);
		Clone_1Anim.AnimPlaySpeed = 15;

		Clone_2Img.atlas = atlas;
		Clone_2Img.spriteName = "01";
		Clone_2Img.MakePixelPerfect ();		

		Clone_2Anim.F_AddAnimAtlas (Clone_2Img.atlas);
		Clone_2Anim.F_SetPlayAnimObj (Clone_2Img);
		Clone_2Anim.AnimPlaySpeed = 15;

		Clone_3Img.atlas = atlas;
		Clone_3Img.spriteName = "01";
		Clone_3Img.MakePixelPerfect ();

		Clone_3Anim.F_AddAnimAtlas (Clone_3Img.atlas);
		Clone_3Anim.F_SetPlayAnimObj (Clone_3Img);
		Clone_3Anim.AnimPlaySpeed = 15;

		Clone_4Img.atlas = atlas;
		Clone_4Img.spriteName = "01";
		Clone_4Img.MakePixelPerfect ();

		Clone_4Anim.F_AddAnimAtlas (Clone_4Img.atlas);
		Clone_4Anim.F_SetPlayAnimObj (Clone_4Img);
		Clone_4Anim.AnimPlaySpeed = 15;

		Clone_5Img.atlas = atlas;
		Clone_5Img.spriteName = "01";
		Clone_5Img.MakePixelPerfect ();

		Clone_5Anim.F_AddAnimAtlas (Clone_5Img.atlas);
		Clone_5Anim.F_SetPlayAnimObj (Clone_5Img);
		Clone_5Anim.AnimPlaySpeed = 15;

		Clone_6Img.atlas = atlas;
		Clone_6Img.spriteName = "01";
		Clone_6Img.MakePixelPerfect ();

		Clone_6Anim.F_AddAnimAtlas (Clone_6Img.atlas);
		Clone_6Anim.F_SetPlayAnimObj (Clone_6Img);
		Clone_6Anim.AnimPlaySpeed = 15;

	}
	
	private void  SatrtPlayAnim () {
		
		// Update advances the animations only after this flag is set.
		m_PlayAnim = true;

		Clone_1Img.enabled = true;

		if (!Clone_1Anim.IsPlayingAnim) {
			
			// Started only if not already playing, so a repeated call does not restart a running
			// animation.
			Clone_1Anim.F_StartPlayAnim (true, true, null,string.Empty);
			
		}

		Clone_2Img.enabled = true;

		if (!Clone_2Anim.IsPlayingAnim) {
			
			Clone_2Anim.F_StartPlayAnim (true, true, null,string.Empty);

		}

		Clone_3Img.enabled = true;

		if (!Clone_3Anim.IsPlayingAnim) {
			
			Clone_3Anim.F_StartPlayAnim (true, true, null,string.Empty);

		}

		Clone_4Img.enabled = true;

		if (!Clone_4Anim.IsPlayingAnim) {
			
			Clone_4Anim.F_StartPlayAnim (true, true, null,string.Empty);

		}

		Clone_5Img.enabled = true;

		if (!Clone_5Anim.IsPlayingAnim) {
			
			Clone_5Anim.F_StartPlayAnim (true, true, null,string.Empty);

		}

		Clone_6Img.enabled = true;

		if (!Clone_6Anim.IsPlayingAnim) {
			
			Clone_6Anim.F_StartPlayAnim (true, true, null,string.Empty);

		}

	}
		
	private UIAtlas InitWildAnimRes(string resName)
	{
		
		// A cached atlas is reused; otherwise one is built from the mission's texture.
		UIAtlas m_AnimAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		
		if(m_AnimAtlas == null)
		{
			
			string iconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D AnimTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( iconName, resName);
			
			// Any name other than "icon_8_Anim" takes the icon 9 templates.
			if(resName == "icon_8_Anim")
			{
				
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
				{
					
					m_AnimAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(AnimTexture, resName, CloneAtlas8,string.Empty);
				}
				else
				{
					m_AnimAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(AnimTexture, resName, CloneAtlas8_256,string.Empty);
				}
				
			}
			else
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256  == string.Empty)
				{
					
					m_AnimAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(AnimTexture, resName, CloneAtlas9,string.Empty);
				}
				else
				{	
					
					m_AnimAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(AnimTexture, resName, CloneAtlas9_256,string.Empty);
				}
				
			}
			
		}
		
		return m_AnimAtlas;
	}

	private void PlayAnimLastFrame()
	{

		// Example: with m_AnimMaxCount at 27, the 27th call ends the effect.
		m_AnimCount ++;

		if (m_AnimCount >= m_AnimMaxCount) {

			F_PlayAnimEnd();

		}

	}

	public void F_PlayAnimEnd()
	{

		// The counter is reset before the object is destroyed.
		m_AnimCount = 0;

		Destroy(this.gameObject);

	}


	
}
