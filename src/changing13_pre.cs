/*
 * Shows the icon animation and fills IconArr with sprite names from the comma list in
 * RagingBuffaloData[1]. After 2 s it swaps to the title, and 2.5 s later it plays the title's
 * scale tween in reverse and clears the mission's RagingBuffaloData.
 */
using UnityEngine;

public class Changing13_pre : ViewBase
{
		public GameObject AnimIcon;
		public GameObject Title;
		public GameObject OtherEff;
		public UISprite[] IconArr;
		private MissionDB.MissionInfo m_myMission;

		void Start ()
		{
				m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
				AnimIcon.SetActive(true);
	
				// IconArr needs at least as many entries as the list has names.
				for (int i = 0; i < m_myMission.RagingBuffaloData[1].Split(',').Length; i++) {
						IconArr[i].spriteName = m_myMission.RagingBuffaloData[1].Split(',')[i];
						IconArr[i].gameObject.SetActive(true);
				}
				Invoke ("OpenTitle",2f);
		}

		void OpenTitle(){
				AnimIcon.SetActive(false);
				Title.SetActive (true);
				Invoke("CloseTitle",2.5f);
		}

		void CloseTitle ()
		{
				Title.GetComponent<TweenScale>().Play (false);
				// Clearing the data means any later read of this field finds null.
				m_myMission.RagingBuffaloData = null;
		}

		
}
