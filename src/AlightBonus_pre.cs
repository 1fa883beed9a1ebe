/*
 * Runs a pick-style bonus minigame whose outcomes come from the server before play starts. Start
 * registers for the icon-boom event, requests the result XML and plays the intro music.
 * MiniInfo_CallBack stores the ordered outcome list, the pick count and the final win, then shows
 * the play panel. Once StartMiniGame enables spawning, Update drops batches of fly icons, and each
 * F_GetGameSelNum call takes the next outcome in sequence. When picks run out, the icon-boom event
 * leads to BonusEnd, the end panel and multiplier animation, a count-up in Update, and finally
 * CloseBonus, which pays the server's win and destroys the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class AlightBonus_pre : ViewBase, EventHandler
{
		public GameObject PlayMain;
		public GameObject EndMain;

		public UILabel NumberLabel;
		public UILabel DoubleLabel;
		public GameObject DoubleObj;
		public TweenPosition DoubleMoveTween;
		public TweenRotation DoubleRotationTween;
		public TweenScale DoubleScaleTween;

		public GameObject DoubleTweenEff;
		public UILabel WinLabel;
		public GameObject WinObj;

		public GameObject FlyIcon;
		/// <summary>
		/// Scratch list for one CreatIcon batch only; it is cleared after each batch, so it never
		/// tracks icons that are still alive.
		/// </summary>
		public List<GameObject> FlyIconList = new List<GameObject> ();	
		public Transform IconFatherTf;
		public UILabel EndLable;
	
		public GameObject LockUI;
		public GameObject StartObject;
		public GameObject StartButton;
		public GameObject StartLable;
		public GameObject StartEgg;
		public GameObject StartEggEff;
		public GameObject StartEnterEff;
		public bool HasClick = false;
	
		/// <summary>
		/// Picks already used; compared with m_SelectMax, which can grow when an extra-picks
		/// outcome is drawn.
		/// </summary>
		private int m_SelectTime = 0;
		private int m_SelectMax = 0;
		/// <summary>
		/// Total win reported by the server; the end count-up and the payout both use it, not the
		/// running m_PlayerScore.
		/// </summary>
		private int m_GetScoreNum = 0;
		private bool m_isPlayEnd = false;
		/// <summary>
		/// Index of the next unread entry in m_PointSort.
		/// </summary>
		private int m_selectScore = 0;
		private float CreatTimeGo = 0;
		public float CreatTime = 1.5f;
		private bool canCreat = false;
		private float m_PlayerScore = 0;
		private float nowScore = 0;
		private bool CanAddMoneyEnd = false;
		private bool HasEnter = false;
		private float AddMoneySpeed;
	
		private XmlDocument m_xmlDoc = new XmlDocument ();
		private List<string> m_PointSort = new List<string> ();
		private List<float> IconPosXList = new List<float> ();
	
	
		/// <summary>
		/// m_LeftPicks and m_LeftMutil hold label text that SetLable shows one second after a pick.
		/// </summary>
		private string m_LeftPicks = "0";
		private string m_LeftMutil = "x1";
		public string AddPicks = "0";
		public string AddMutil = "1";

		private AudioClip m_AlightBonusAudio;
		private AudioClip m_AlightBonusEndAudio;
		private AudioClip m_AlightStartBonusAudio;
		private AudioSource m_Source;
	
		private int number = 15;//临时实用
		private int doubleint = 1;//临时使用
	
		// Use this for initialization
		void Start ()
		{
				safeUseDB ();
				RegisterEventHandle (EM_GAMEEVENT.CheckAlightIconBoom, this);
				F_GetMiniGameInfo ();
				PlayAlightStartBonusSound ();
		}

		/**获取小游戏信息
		 */
		public void F_GetMiniGameInfo ()
		{
				ResetGameInfo ();
				NetManager.RequestCallbackStringTable OkCallback = MiniInfo_CallBack;
				Hashtable hashtable = new Hashtable ();
				hashtable.Add ("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
				hashtable.Add ("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
				
				m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("speacial", hashtable, OkCallback, false);

				
		}
		
		private void MiniInfo_CallBack (string xml)
		{
				m_xmlDoc.XmlResolver = null;
				m_xmlDoc.LoadXml (xml);
				Debug.Log ("小游戏：" + xml);
				XmlNode selectAll = m_xmlDoc.SelectSingleNode ("result");
				if (selectAll != null) {
						// Entries in "num" are read by F_GetGameSelNum as a plain integer score,
						// "M_n" for a multiplier, or "P_n" for n extra picks.
						string[] Colone = selectAll.Attributes ["num"].Value.Split (',');
						m_PointSort = new List<string> (Colone);
						m_SelectMax = int.Parse (selectAll.Attributes ["numFlag"].Value);
						NumberLabel.text = selectAll.Attributes ["numFlag"].Value;
						m_LeftPicks = m_SelectMax.ToString ();
						m_LeftMutil = "x1";
						m_GetScoreNum = int.Parse (selectAll.Attributes ["win"].Value);//本次可获得的奖金数		
						if (selectAll.Attributes ["gold"] != null) {
								long curPoint = long.Parse (selectAll.Attributes ["gold"].Value);
								m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint (curPoint);
						}
						// Invoke looks the method up by its string name, so renaming
						// PlayMainActive, SetLable, BonusEnd, DoubleAnim or CloseBonus breaks
						// these delayed calls.
						Invoke ("PlayMainActive", 3f);
				}
		}
		
		private void PlayMainActive ()
		{
				PlayMain.SetActive (true);
		}
	
		private void ResetGameInfo ()
		{
		}
		
		public int F_GetGameSelNum ()
		{
				// Shows the count before this pick is taken; SetLable puts the updated value on
				// screen one second later.
				NumberLabel.text = (m_SelectMax - m_SelectTime).ToString ();
				int AddNum = 0;
				// Once m_PointSort is used up, AddNum stays 0 and an error is logged instead.
				if (m_selectScore < m_PointSort.Count) {
						string nowSortName = m_PointSort [m_selectScore];
						string[] splitPro = nowSortName.Split ('_');
						if (splitPro.Length == 2) {
								if (splitPro [0] == "M") {
										m_LeftMutil = "x" + splitPro [1];
										AddMutil = splitPro [1];
										// Negative return codes mark non-score outcomes: -1 for a
										// multiplier and -2 for extra picks. Example: with 5 picks
										// and entries "100","P_2", the first call returns 100 and
										// leaves 4 picks, and the second raises m_SelectMax to 7,
										// returns -2 and leaves 5.
										AddNum = -1;
								} else if (splitPro [0] == "P") {
										m_SelectMax = m_SelectMax + int.Parse (splitPro [1]);
										AddPicks = splitPro [1];
										AddNum = -2;
								}
						} else {
								AddNum = int.Parse (nowSortName);
						}
						m_selectScore++;
				} else {
						Debug.LogError ("当前选择次数大于可选次数");
				}
				// Only positive score values add to the running total, and none are added once
				// m_isPlayEnd has latched.
				if (!m_isPlayEnd && AddNum > 0) {
						m_PlayerScore += AddNum;
				}
		
				// Checked before m_SelectTime is incremented, so this fires only on a call made
				// when no picks were left.
				if (m_SelectTime >= m_SelectMax) {
						m_isPlayEnd = true;
				}
		
				m_SelectTime++;
				m_LeftPicks = (m_SelectMax - m_SelectTime).ToString ();
				Invoke ("SetLable", 1f);
				// Exact equality: the pick that uses the last allowance locks input and stops
				// spawning right away.
				if (m_SelectMax == m_SelectTime) {
						LockUI.SetActive(true);
						canCreat = false;
				}
				return AddNum;
		}
	
		public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
		{
				if (EventId == EM_GAMEEVENT.CheckAlightIconBoom) {
						// The end is checked on each icon-boom event. BonusEnd runs 0.5 s later,
						// and its HasEnter guard makes repeated events harmless.
						if (m_SelectTime >= m_SelectMax) {
								LockUI.SetActive(true);
								canCreat = false;
								Invoke ("BonusEnd", 0.5f);
						} 
				}
		}
	
		void StartMiniGame ()
		{
				PlayAlightBonusSound ();
				StartEgg.SetActive (false);
				StartEggEff.SetActive (false);
				StartEnterEff.SetActive (true);
				canCreat = true;
				StartButton.SetActive (false);
				StartLable.SetActive (false);
				Destroy (StartObject, 0.5f);
				IconFatherTf.gameObject.SetActive (true);
		}
	
	
		// Update is called once per frame
		void Update ()
		{
				if (canCreat) {
						CreatTimeGo += Time.deltaTime;
						// The timer resets to zero, not by subtraction, so at most one batch
						// spawns per frame.
						if (CreatTimeGo >= CreatTime) {
								CreatTimeGo = 0f;
				
								CreatIcon ();
						}
				}
				if (CanAddMoneyEnd) {
			
						// Counts up at AddMoneySpeed per second until within 10 of the win, then
						// snaps to the exact amount. Example: win 5000 and score 2000 give a speed
						// of 3000 per second, so the count-up takes about one second.
						if (m_GetScoreNum > m_PlayerScore + 10f) {
								m_PlayerScore = m_PlayerScore + AddMoneySpeed * Time.deltaTime;
								EndLable.text = m_PlayerScore.ToString ("n0");
						} else {
								EndLable.text = m_GetScoreNum.ToString ("n0");
								CanAddMoneyEnd = false;
								Invoke ("CloseBonus", 3f);
						}
				}
		}
	
		void SetLable ()
		{
				NumberLabel.text = m_LeftPicks;
				DoubleLabel.text = m_LeftMutil;
				WinLabel.text = m_PlayerScore.ToString ("n0");
		}
	
		void CreatIcon ()
		{
				// Integer Random.Range excludes the maximum, so a batch has 2 to 4 icons.
				int randam = Random.Range (2, 5);
				
				while (FlyIconList.Count < randam) {
						// Seven possible columns from -330 to 330 in steps of 110. Rows run from 0
						// to 100 in steps of 20 and are lifted by 400.
						float posX = Random.Range (-3, 4) * 110;
						float posY = Random.Range (0, 6) * 20;
						// Rejects a column already used in this batch. There are more columns than
						// the largest batch, so the loop ends.
						if (!IconPosXList.Contains (posX)) {
								GameObject flyIcon = (GameObject)GameObject.Instantiate (FlyIcon);
								// Gives the new icon a reference to this view before it is
								// parented and placed.
								flyIcon.GetComponent<FlyIcon_pre> ().InfoFlyIcon (this);
								flyIcon.transform.parent = IconFatherTf;
								flyIcon.transform.localPosition = new Vector3 (posX, posY + 400, 1f);

								float randomScale = Random.Range (1.0f, 1.3f);
								flyIcon.transform.localScale = new Vector3(randomScale,randomScale,1);

								FlyIconList.Add (flyIcon);
								IconPosXList.Add (posX);
						}

				}
				FlyIconList.Clear();
				IconPosXList.Clear();
		}
	
		public void BonusEnd ()
		{
				if (HasEnter)
						return;
				HasEnter = true;
				// A rate per second equal to the remaining gap, so the count-up in Update lasts
				// about one second.
				AddMoneySpeed = m_GetScoreNum - m_PlayerScore;
				EndLable.text = WinLabel.text;
				// Notifies the remaining icons that the round is over.
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.AllAlightIconBoom, null, null);
				WinLabel.gameObject.SetActive (false);
				WinObj.SetActive (false);
				EndMain.SetActive (true);
				Invoke ("DoubleAnim", 2f);
				PlayAlightBonusEndSound ();

		}
	
		public void DoubleAnim ()
		{
				DoubleMoveTween.enabled = true;
				DoubleRotationTween.enabled = true;
				DoubleScaleTween.enabled = true;
				DoubleTweenEff.SetActive (true);
		}
	
		public void MoveEnd ()
		{
				DoubleObj.SetActive (false);
				// Starts the count-up in Update toward m_GetScoreNum.
				CanAddMoneyEnd = true;
	
		}
		public void CloseBonus ()
		{
				// Pays the server's win amount, not whatever the counting label last showed.
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.OnlyAddCoinAdmin, m_GetScoreNum.ToString (), "true");
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.CanSpin, null, null);
				Destroy (this.gameObject);
		}
		
		//开始时的音效
		public void PlayAlightStartBonusSound ()
		{
				string pName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				// Stops the current clip so the three music phases never overlap.
				if(m_Source != null && m_Source.isPlaying){
					m_Source.Stop();	
				}
				// If the clip is not in the pack, the field keeps its earlier value, which is null
				// on first use.
				if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pName,"AlightBonusStartBG") != null){
					m_AlightStartBonusAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pName,"AlightBonusStartBG");
				}
				// Plays only when the effects setting is on. The intro and end clips play once,
				// and the main clip loops.
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
					m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AlightStartBonusAudio, false);
				}
		}
	
		//正常玩法时的音效
		public void PlayAlightBonusSound ()
		{
				string pName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				if(m_Source != null && m_Source.isPlaying){
						m_Source.Stop();	
				}
				if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pName,"AlightBonusBG") != null){
						m_AlightBonusAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pName,"AlightBonusBG");
				}
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
						m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AlightBonusAudio, true);
				}
		}
	
		//玩法结束时
		public void PlayAlightBonusEndSound ()
		{
				string pName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				if(m_Source != null && m_Source.isPlaying){
						m_Source.Stop();	
				}
				if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pName,"AlightBonusEndBG") != null){
						m_AlightBonusEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(pName,"AlightBonusEndBG");
				}
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
						m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (m_AlightBonusEndAudio, false);
				}
		}
	
		void OnDestroy ()
		{
				// Balances the registration made in Start.
				UnregisterObjEvent (this);
		}
}
