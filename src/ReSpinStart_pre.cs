/*
 * Shows a respin start popup in one of two panels and closes it on a timer. Start fills the first
 * panel with the remaining spin count and the mission icon, then starts a 2.5-second timer.
 * F_ShowAlert("1") switches to the second panel, takes its background from the mission's resource
 * pack or falls back to the icon, and starts a 3-second timer. Update advances both timers; either
 * one, like the Escape event, ends in OnClickStart, which stops the effect sound and returns OK.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

public class ReSpinStart_pre : ViewBase , AlertHandler, EventHandler
{
	public GameObject FirstObj;//UI第一个
	public GameObject SecondObj;//UI第二个
	public UILabel FreeSpinNumTitle;
	public UILabel FreeSpinNum;
	public UIAtlas [] PrefabIconAtlas;
	public UISprite MissionIcon;
	
	public UILabel FreeSpinNumTitle2;
	public UILabel FreeSpinNum2;
	public UISprite MissionIcon2;
	
	public AudioClip SoundEff;
	private AudioSource m_EffSource = null;

	public UISprite BGUp;
	
	/// <summary>
	/// While m_Ifdelay is set, Update adds deltaTime to m_TimeGo and closes the popup once it
	/// passes m_Time.
	/// </summary>
	private bool m_Ifdelay = false;
	private float m_TimeGo = 0f;
	private float m_Time = 2.5f;

	/// <summary>
	/// The same scheme for the second panel; F_ShowAlert sets the flag.
	/// </summary>
	private bool m_Ifdelay2 = false;
	private float m_TimeGo2 = 0f;
	private float m_Time2 = 3f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		// When F_ShowAlert("1") has already set the second timer's flag, the first-panel setup and
		// its timer are skipped.
		if(!m_Ifdelay2)
		{
		// Shows one less than V_RespinAll; with V_RespinAll 4 the label reads 3.
		FreeSpinNum.text=(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll-1).ToString();
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) 
		{
			m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
		}
		bool ifhaveAtlaspic=false;
		// The first pass only checks whether any atlas holds a sprite named after the mission; the
		// second pass assigns the first such atlas in array order.
		for(int i=0;i<PrefabIconAtlas.Length;i++)
		{
			if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
				ifhaveAtlaspic=true;
		}
		if(ifhaveAtlaspic)
		{
			for(int i=0;i<PrefabIconAtlas.Length;i++)
			{
				if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
				{
					MissionIcon.atlas=PrefabIconAtlas[i];
					break;
				}
			}
			MissionIcon.spriteName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		}
		else
		{
			
			// Without an atlas sprite, the icon loads from icon/<mission name>.png if that file
			// exists; otherwise the sprite is left unchanged, though the scale below still
			// applies.
			string tempPath="icon/"+m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name+".png";
			if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(tempPath))
			{
				Texture2D headTex=m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(tempPath);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon,tempPath,headTex,"AllPngWH","icon");
			}
		}
		MissionIcon.transform.localScale=new Vector3(250,250,1);

		m_Ifdelay = true;
		}
	}
	
	void Update ()
	{
		if(m_Ifdelay)
		{
			m_TimeGo += Time.deltaTime;
			// The comparison is strict, so the close fires in the first frame after more than
			// m_Time seconds have accumulated. Clearing the flag first makes OnClickStart run once
			// per timer.
			if(m_TimeGo > m_Time)
			{
				m_Ifdelay = false;
				m_TimeGo = 0f;
				OnClickStart();
			}
		}

		if(m_Ifdelay2)
		{
			m_TimeGo2 += Time.deltaTime;
			if(m_TimeGo2 > m_Time2)
			{
				m_Ifdelay2 = false;
				m_TimeGo2 = 0f;
				OnClickStart();
			}
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickStart();
		}
	}

	void OnClickStart()
	{
		if (m_EffSource != null) 
		{
			m_EffSource.Stop();
		}
		UnregisterObjEvent(this);
		// Escape and F_ClosedAlert also reach this method, so every exit reports OK.
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,string.Empty);
	}
	
	public void F_ShowAlert(string Parameter)
	{
		if (Parameter == "1") 
		{
			string bgname=string.Empty;
			// A non-empty V_RespinLab selects ReSpinBG2. Within that case, the title with the
			// total appears only when V_RespinNum equals V_RespinAll - 1; otherwise the count
			// label moves to its parent's origin.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinLab!=string.Empty)
			{
				
				bgname="ReSpinBG2";
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll-1)
				{
					FreeSpinNum2.transform.localPosition=Vector3.zero;
				}
				else
				{
					FreeSpinNumTitle2.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10300),(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll-1).ToString());
					FreeSpinNumTitle2.enabled =true;
				}
			}
			else{
				bgname="ReSpinBG";
			}
			
			
			string tempPath=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			// The background is looked up by mission name and background name. When found, it
			// replaces BGUp at native pixel size; when missing, the title and the mission icon are
			// shown instead, found as in Start.
			Texture2D tex=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempPath,bgname);
			if(tex!= null)
			{
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp,bgname,tex,"AllPngWH","icon");
				BGUp.MakePixelPerfect();
			}
			else
			{
				FreeSpinNumTitle.enabled=true;
				bool ifhaveAtlaspic=false;
				for(int i=0;i<PrefabIconAtlas.Length;i++)
				{
					if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
						ifhaveAtlaspic=true;
				}
				if(ifhaveAtlaspic)
				{
					for(int i=0;i<PrefabIconAtlas.Length;i++)
					{
						if(PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
						{
							MissionIcon2.atlas=PrefabIconAtlas[i];
							break;
						}
					}
					MissionIcon2.spriteName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				}
				else
				{
					
					string tempPath2="icon/"+m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name+".png";
					if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(tempPath2))
					{
						Texture2D headTex=m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(tempPath2);
						m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon2,tempPath2,headTex,"AllPngWH","icon");
					}
				}

				MissionIcon2.transform.localScale=new Vector3(250,250,1);

			}
			FirstObj.SetActive (false);
			SecondObj.SetActive (true);
			// Text 10283 receives V_RespinAll - V_RespinNum and V_RespinAll - 1; with 4 and 2
			// these are 2 and 3.
			FreeSpinNum2.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10283),(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll-m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum).ToString(),(m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll-1).ToString());
			
			
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) 
			{
				m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
			}



			m_Ifdelay2=true;
		}
	}
	
	public void F_ClosedAlert()
	{
		safeUseDB();
		OnClickStart();
	}
}
