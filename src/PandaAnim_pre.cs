/*
 * Reveals up to five collected icons one after another on a timer, then closes itself. Start reads
 * an underscore-separated list of icon indices from the slots database, sets each icon's sprite
 * and places its tween at that icon's reward position, shifted by 67 on every axis when race mode
 * was set through F_ShowAlert. Update advances one shared clock. As each threshold passes, it
 * activates the next tween and replays the collect sound. The sixth threshold returns OK to the
 * alert manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PandaAnim_pre : ViewBase, AlertHandler
{
	public TweenPosition[] PandaTween;
	public UISprite[] PandaIcon;

	/// <summary>
	/// One elapsed-time counter is compared against all six thresholds, so each threshold is
	/// measured from the first frame, not from the step before it.
	/// </summary>
	private float m_DelayEffTimeGo;
	public float m_DelayEffTime1;
	public float m_DelayEffTime2;
	public float m_DelayEffTime3;
	public float m_DelayEffTime4;
	public float m_DelayEffTime5;
	public float m_DelayEffTime6;

	/// <summary>
	/// Each flag lets its step fire once; Update clears a flag when its step runs, so a threshold
	/// already passed is not triggered again on later frames.
	/// </summary>
	private bool m_IfDelayEff1 = true;
	private bool m_IfDelayEff2 = true;
	private bool m_IfDelayEff3 = true;
	private bool m_IfDelayEff4 = true;
	private bool m_IfDelayEff5 = true;
	private bool m_IfDelayEff6 = true;

	private bool m_IfRace;

	private List<int> m_PandaList = new List<int>();

	public AudioClip m_Collect;
	private AudioSource m_CollecuSource;

	private void Start()
	{
		safeUseDB();
		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
		// For example "3_7_12" becomes [3, 7, 12]; int.Parse throws if any part is not a number.
		string[] _array = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(0).Split(new char[] { '_' });

		for (int i = 0; i < _array.Length; i++)
		{
			m_PandaList.Add(int.Parse(_array[i]));
		}
		// Icons and tweens are indexed by list position, so PandaIcon and PandaTween must each be
		// at least as long as the parsed list.
		for (int i = 0; i < m_PandaList.Count; i++)
		{
			Vector3 _pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_PandaList[i]);
			PandaIcon[i].spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_PandaList[i]);;
			// m_IfRace only changes placement if F_ShowAlert received "1" before Start runs.
			if (m_IfRace)
			{
				PandaTween[i].from = new Vector3(_pos.x + 67f, _pos.y + 67f, _pos.z + 67f);
				PandaTween[i].transform.localPosition = new Vector3(_pos.x + 67f, _pos.y + 67f, _pos.z + 67f);
			}
			else
			{
				PandaTween[i].from = _pos;
				PandaTween[i].transform.localPosition = new Vector3(_pos.x, _pos.y, _pos.z);
			}
		}
		m_IfDelayEff1 = true;
	}

	private void Update()
	{
		m_DelayEffTimeGo = m_DelayEffTimeGo + UnityEngine.Time.deltaTime;
		if (m_IfDelayEff1 && m_DelayEffTimeGo > m_DelayEffTime1)
		{
			m_IfDelayEff1 = false;
            PandaTween[0].gameObject.SetActive(true);
			PlayMusic();
		}
		if (m_IfDelayEff2 && m_DelayEffTimeGo > m_DelayEffTime2)
		{
			m_IfDelayEff2 = false;
            PandaTween[1].gameObject.SetActive(true);
			PlayMusic();
		}
		if (m_IfDelayEff3 && m_DelayEffTimeGo > m_DelayEffTime3)
		{
			m_IfDelayEff3 = false;
            PandaTween[2].gameObject.SetActive(true);
			PlayMusic();
		}
		if (m_IfDelayEff4 && m_DelayEffTimeGo > m_DelayEffTime4)
		{
			m_IfDelayEff4 = false;
            PandaTween[3].gameObject.SetActive(true);
			PlayMusic();
		}
		if (m_IfDelayEff5 && m_DelayEffTimeGo > m_DelayEffTime5)
		{
			m_IfDelayEff5 = false;
            PandaTween[4].gameObject.SetActive(true);
			PlayMusic();
		}
		// The sixth threshold reveals nothing and ends the alert; Update only activates tweens 0
		// to 4.
		if (m_IfDelayEff6 && m_DelayEffTimeGo > m_DelayEffTime6)
		{
			m_IfDelayEff6 = false;
			OnClickClose();
		}
	}

	private void OnClickClose()
	{
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
	}

	public void F_ShowAlert(string Parameter)
	{
		if (Parameter == "1")
		{
			m_IfRace = true;
		}
	}

	public void F_ClosedAlert()
	{

	}

	/// <summary>
	/// Does nothing when sound effects are off. A collect clip that is still playing is stopped and
	/// started again, so quick reveals restart the sound instead of layering it.
	/// </summary>
	private void PlayMusic()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Collect))
			{
				m_CollecuSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Collect, false);
			}
			else
			{
				m_CollecuSource.Stop();
				m_CollecuSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Collect, false);
			}
		}
	}
}
