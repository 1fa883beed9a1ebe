/*
 * Plays explosion effects on the reels for TNT hits. Start loads both sounds and reads the index
 * before '_' in each MinersTNTPos entry. It sorts that index by the icon there: "19" goes to the
 * small-blast list and "20" to the big one, and any other icon is skipped. SetBoomPos then plays
 * each sound once if its list is non-empty and switches on the effect object at each recorded
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Changing8_pre : ViewBase
{
		private MissionDB.MissionInfo m_myMission;
		public GameObject[] BoomUI;
		public GameObject[] BigBoomUI;
		private AudioClip m_AudioBoom;
		private AudioClip m_AudioBoomBig;
		
		private List<int> BoomPos = new List<int>();
		private List<int> BigBoomPos = new List<int>();
	
		void Start ()
		{
				safeUseDB ();
				m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
				InitSoundEff ();
				for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinersTNTPos.Length; i++) {
						int posToCal = int.Parse (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinersTNTPos [i].Split ('_') [0]);
						if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex (posToCal) == "19") {
								BoomPos.Add (posToCal);
						} else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex (posToCal) == "20") {
								BigBoomPos.Add (posToCal);
						}
				}
				
				SetBoomPos ();
		}
		
		//给对应指定高价值icon播放一个爆炸效果，消失
		void SetBoomPos ()
		{
				
				if (BoomPos.Count != 0) {
						m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AudioBoom, false);
						for (int i = 0; i < BoomPos.Count; i++) {
								// The reel index is used directly as the array index, so BoomUI
								// and BigBoomUI must cover every position.
								BoomUI [BoomPos [i]].gameObject.SetActive (true);
						}
				}
				if (BigBoomPos.Count != 0) {
						m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AudioBoomBig, false);
						for (int j = 0; j < BigBoomPos.Count; j++) {
								BigBoomUI [BigBoomPos [j]].gameObject.SetActive (true);
						}
				}
		}

		void InitSoundEff ()
		{


				if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (m_myMission.name, "AudioBoom") != null) {
						m_AudioBoom = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (m_myMission.name, "AudioBoom");
				} else {
						// A missing clip leaves the field null, and it is still passed to the
						// sound manager.
						m_AudioBoom = null;
				}

				if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (m_myMission.name, "AudioBoomBig") != null) {
						m_AudioBoomBig = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (m_myMission.name, "AudioBoomBig");
				} else {
						m_AudioBoomBig = null;
				}

		}
}
