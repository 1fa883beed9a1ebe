/*
 * For each wolf-wild entry "code-time", switches on the wolf animation that matches the code and
 * starts its fade after a delay derived from the time. Codes 16 to 19 map to WolfRun[3] down to
 * WolfRun[0], and any other code is ignored.
 */
using UnityEngine;

public class Changing12_pre : ViewBase
{
		public GameObject[] WolfRun;
		private MissionDB.MissionInfo m_myMission;
	
		void Start ()
		{
				safeUseDB ();
				m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
				foreach (string per in m_myMission.WolfWild ) {
						int name = int.Parse (per.Split ('-') [0]);
						int time = int.Parse (per.Split ('-') [1]);

						switch (name) {
						case 16://4
								WolfRun [3].SetActive (true);
								DestoryWolf (WolfRun [3], time);
								break;
						case 17://3
								WolfRun [2].SetActive (true);
								DestoryWolf (WolfRun [2], time);
								break;
						case 18://2
								WolfRun [1].SetActive (true);
								DestoryWolf (WolfRun [1], time);
								break;
						case 19://1
								WolfRun [0].SetActive (true);
								DestoryWolf (WolfRun [0], time);
								break;
						}

				}
		}

		void DestoryWolf (GameObject WolfObj, float dTime)
		{
				// The delay is half the given time plus one second. Example: "17-4" fades
				// WolfRun[2] after 3 s.
				WolfObj.GetComponent<TweenAlpha> ().delay = dTime / 2 + 1f;
				WolfObj.GetComponent<TweenAlpha> ().enabled = true;
		}

}
