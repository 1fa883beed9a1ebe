/*
 * Coordinates the compass wild feature. Init shows picture 25 on the start icon, spawns a
 * CompassWildSon child at that icon and plays the diamond start sound. The child calls back
 * PlayCompassSound and later EndCompassWild through SendMessage, and the latter starts a stepped
 * sequence in Update, one step every 2 seconds. The first step comes on the next frame: every end
 * position becomes icon 11 and the wild sound plays. Two seconds later the child is destroyed, and
 * two seconds after that the sounds stop and the parent gets "EndCompassWild".
 */
using UnityEngine;  
using System;




/*指南针主控制类*/
public class CompassWildMain_pre : ViewBase
{
	public GameObject IconAdnim;
	private GameObject m_Father;
	private CompassWildSon_pre m_CompassWildScp;

	/// <summary>
	/// Seconds between steps of the icon-change sequence.
	/// </summary>
	private float m_ChangeWildTime = 2;

	/*指南针喝动画 变化的逻辑*/
	private bool m_IfStartChangeWild = false;
	private float m_ChangeWildTimeGo;
	/// <summary>
	/// Step counter: 0, then the number of end positions after the icon change, one more after the
	/// child is destroyed, and one more after the end message.
	/// </summary>
	private int m_ChangeWildNum = 0;

	AudioClip m_Audio;
	AudioSource m_Source;
	AudioClip m_WildAudio;
	AudioSource m_WildSource;
	AudioClip m_CompassAudio;
	AudioSource m_CompassSource;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		/*钻石动画 转花的表示*/
		if(m_IfStartChangeWild)
		{
			m_ChangeWildTimeGo += Time.deltaTime;
			// Trace with 3 end positions: counter 0 takes the else branch and jumps to 3, then 3
			// equals the count and destroys the child (4), then 4 is greater and ends (5). With no
			// end positions, the first step destroys the child and the second ends.
			if(m_ChangeWildTimeGo >= m_ChangeWildTime)
			{
				m_ChangeWildTimeGo = 0;
				//=================花的变化=================

				if(m_ChangeWildNum > m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count)
				{
					StopDiamondStartEff();
					// The parent's EndCompassWild runs here; this class's own EndCompassWild is
					// reached by the child's message instead.
					m_Father.SendMessage("EndCompassWild");
					// Clearing the flag stops Update from running further steps.
					m_IfStartChangeWild = false;
					m_ChangeWildNum++;
				}
				else if(m_ChangeWildNum == m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count)
				{
					Destroy(m_CompassWildScp.gameObject);
					m_ChangeWildNum ++;
				}
				else
				{
					PlayWildStartEff();
					for(int i = 0;i<m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count;i++)
					{
						// The visible icon and the slot data are both set to 11 so that display
						// and data agree.
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha,m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos[i].ToString(),11.ToString());
						m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos[i],11);
					}
					// Setting the counter to the count makes the next step take the destroy
					// branch.
					m_ChangeWildNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildEndPos.Count;

				}
				//=================花的变化=================
			}
		}
		/*钻石动画 转花的表示*/
	}

	/*对指定Icon生成指南针*/
	public void Init(GameObject father)
	{
		safeUseDB();
		initSoundEff();
		/*生成指南针*/
		//=================生成StandWild=================
		Vector3 pos =m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildStartPos);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPic,m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildStartPos.ToString(),"25");
		CreateCompassWildSon(pos);
		//=================生成StandWild=================
		m_Father = father;
		PlayDiamondStartEff();
		/*生成指南针*/
	}



	//=================生成指南针=================
	private void CreateCompassWildSon(Vector3 pos)
	{
		GameObject StandWild = GameObject.Instantiate(IconAdnim) as GameObject;
		StandWild.name = "CompassWildSon";
		StandWild.transform.parent = transform;
		// The child is placed at the local origin first; its Init then moves it to the icon
		// position.
		StandWild.transform.localPosition = new Vector3(0,0,-1);
		StandWild.transform.localScale = new Vector3(1,1,1);
		m_CompassWildScp = StandWild.GetComponent<CompassWildSon_pre>();
		if(m_CompassWildScp != null)
		{
			// Passing this object lets the child send PlayCompassSound and EndCompassWild back
			// here.
			m_CompassWildScp.Init(pos,this.gameObject);
		}
		else
		{
			Debug.LogError("没有找到standWild动画");
		}
	}
	//=================生成指南针=================

	/*对每个ICON实行转换*/
	private void EndCompassWild()
	{
		m_IfStartChangeWild = true;
		StopCompassSound();
		// Presetting the elapsed time to the 2-second interval makes the first step fire on the
		// next frame, because Update compares with greater-or-equal.
		m_ChangeWildTimeGo = 2;
	}

	/*
	 * 获取声音文件
	 * */
	private void initSoundEff()
	{
		string LordName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "CompassWildSound") != null)
		{
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "CompassWildSound");
		}
		else
		{
			m_Audio = null;
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "CompassSound") != null)
		{
			m_CompassAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "CompassSound");
		}
		else
		{
			m_CompassAudio = null;
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "WildChanger") != null)
		{
			m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "WildChanger");
		}
		else
		{
			m_WildAudio = null;
		}
	}

	/*开始钻石开始动画*/
	private void PlayDiamondStartEff()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)//关闭音效
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio,false);
		}
	}

	/// <summary>
	/// Called by the child through SendMessage; the clip loops until StopCompassSound runs in
	/// EndCompassWild.
	/// </summary>
	private void PlayCompassSound()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)//关闭音效
		{
			m_CompassSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CompassAudio,true);
		}
	}

	private void StopCompassSound()
	{
		if(m_CompassSource != null && m_CompassSource.isPlaying)
		{
			m_CompassSource.Stop();
		}
	}
	/*停止钻石开始动画*/
	private void StopDiamondStartEff()
	{
		if(m_Source != null && m_Source.isPlaying)
		{
			m_Source.Stop();
		}
		if(m_WildSource != null && m_WildSource.isPlaying)
		{
			m_WildSource.Stop();
		}
	}
	/*钻石转wild的声音效果*/
	private void PlayWildStartEff()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)//关闭音效
		{
			// Any wild sound still playing is stopped first, so a new one does not overlap it.
			if(m_WildSource != null && m_WildSource.isPlaying)
			{
				m_WildSource.Stop();
			}
			m_WildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WildAudio,false);
		}
	}
}
