/*
 * Runs a five-row pick game in which the player opens one of three tiles per row, starting with
 * the top row, and each pick shows a value multiplied by the play cost. Awake gathers the 15 tile
 * objects and splits the mission's data string into one entry per row. Start opens row 0 and
 * starts a looping clip. A click on an open row goes through OnClickMain, which locks the row and
 * fills all three labels via SetzhuanshiInfo. One second later a string-named Invoke runs the
 * matching EndFly step, which reveals that row's labels and opens the next row; the last row also
 * schedules GameEnd, which closes the view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BigIconFly2MiniGame_pre : ViewBase, EventHandler, AlertHandler
{
	private MissionDB.MissionInfo m_myMission;

	private SlotsWinLineMgr slotsWinLineMgr;

	private SlotsRewardMgr slotsRewardMgr;

	public GameObject MainObj;

	public Transform zhuanshiFather;

	public GameObject[] FlyEff;

	public GameObject[] dianjiEff;

	public GameObject[] SelectEff;

	private List<GameObject> zhuanshiArr = new List<GameObject>();

	private List<UISprite> zhuanshiSprite = new List<UISprite>();

	private List<UILabel> zhuanshilableArr = new List<UILabel>();

	/// <summary>
	/// There is one '|'-separated entry per row. Each entry is split on '-': field 1 is a comma
	/// list of at least three numbers, field 2 is the value shown for the picked tile, and field 0
	/// is not read in this class.
	/// </summary>
	private string[] zhuanshiData;

	/// <summary>
	/// These are row gates: unLockN lets exactly one tile in row N be picked. Row 0 opens in Start,
	/// and each EndFly step opens the next row.
	/// </summary>
	private bool unLock0;

	private bool unLock1;

	private bool unLock2;

	private bool unLock3;

	private bool unLock4;

	private AudioClip m_HasMiniGameAudio;

	private AudioClip m_MiniGameClickAudio;

	private AudioClip m_MiniGameAfterClickAudio;

	private AudioSource m_Source;

	private void Awake()
	{
		this.m_myMission = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		// The children must be named zhanshi0 to zhanshi14. Find returns null for a missing name,
		// and the .gameObject access then throws. Labels start hidden and are revealed row by row
		// in EndFly.
		for (int i = 0; i < 15; i++)
		{
			this.zhuanshiArr.Add(this.zhuanshiFather.Find("zhanshi" + i).gameObject);
			this.zhuanshilableArr.Add(this.zhuanshiArr[i].GetComponentInChildren<UILabel>());
			this.zhuanshiSprite.Add(this.zhuanshiArr[i].GetComponentInChildren<UISprite>());
			this.zhuanshilableArr[i].enabled = false;
		}
		// Only element 1 of DiamondMiniGameAll is used. It must hold at least five '|' entries, or
		// OnClickMain indexes past the array.
		this.zhuanshiData = this.m_myMission.DiamondMiniGameAll[1].Split(new char[]
		{
			'|'
		});
		this.initSoundEff();
	}

	private void Start()
	{
		// Start runs after Awake, so zhuanshiData is already parsed before row 0 accepts clicks.
		this.unLock0 = true;
		this.m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_HasMiniGameAudio, true);
		// Copies scale and position from the slot panel. GameObject.Find returns null when no such
		// object exists, and the next line would then throw.
		GameObject gameObject = GameObject.Find("SlotPanelFatherFather");
		base.transform.localScale = gameObject.transform.localScale;
		base.transform.localPosition = gameObject.transform.localPosition;
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// Both paths end without any action, including for EscCloseAlert.
		if (EM_GAMEEVENT.EscCloseAlert != EventId)
		{
			return;
		}
	}

	/// <summary>
	/// The fifteen handlers map tile i to row i/3. Each tests and clears its row's flag before
	/// calling the shared OnClickMain, so a second click in the same row is ignored.
	/// </summary>
	private void OnClickMain0()
	{
		if (this.unLock0)
		{
			this.unLock0 = false;
			this.OnClickMain(0);
		}
	}

	private void OnClickMain1()
	{
		if (this.unLock0)
		{
			this.unLock0 = false;
			this.OnClickMain(1);
		}
	}

	private void OnClickMain2()
	{
		if (this.unLock0)
		{
			this.unLock0 = false;
			this.OnClickMain(2);
		}
	}

	private void OnClickMain3()
	{
		if (this.unLock1)
		{
			this.unLock1 = false;
			this.OnClickMain(3);
		}
	}

	private void OnClickMain4()
	{
		if (this.unLock1)
		{
			this.unLock1 = false;
			this.OnClickMain(4);
		}
	}

	private void OnClickMain5()
	{
		if (this.unLock1)
		{
			this.unLock1 = false;
			this.OnClickMain(5);
		}
	}

	private void OnClickMain6()
	{
		if (this.unLock2)
		{
			this.unLock2 = false;
			this.OnClickMain(6);
		}
	}

	private void OnClickMain7()
	{
		if (this.unLock2)
		{
			this.unLock2 = false;
			this.OnClickMain(7);
		}
	}

	private void OnClickMain8()
	{
		if (this.unLock2)
		{
			this.unLock2 = false;
			this.OnClickMain(8);
		}
	}

	private void OnClickMain9()
	{
		if (this.unLock3)
		{
			this.unLock3 = false;
			this.OnClickMain(9);
		}
	}

	private void OnClickMain10()
	{
		if (this.unLock3)
		{
			this.unLock3 = false;
			this.OnClickMain(10);
		}
	}

	private void OnClickMain11()
	{
		if (this.unLock3)
		{
			this.unLock3 = false;
			this.OnClickMain(11);
		}
	}

	private void OnClickMain12()
	{
		if (this.unLock4)
		{
			this.unLock4 = false;
			this.OnClickMain(12);
		}
	}

	private void OnClickMain13()
	{
		if (this.unLock4)
		{
			this.unLock4 = false;
			this.OnClickMain(13);
		}
	}

	private void OnClickMain14()
	{
		if (this.unLock4)
		{
			this.unLock4 = false;
			this.OnClickMain(14);
		}
	}

	/// <summary>
	/// The branches pick the row by index range: 12–14, 9–11, 6–8, 3–5 and 0–2. Each reads
	/// zhuanshiData[row] and puts field 2 times V_PlayCost on the clicked tile. It then plays that
	/// tile's tweens and destroys its sprite after 1.1 s, just after the 1 s EndFly callback.
	/// </summary>
	private void OnClickMain(int i)
	{
		this.dianjiEff[i].SetActive(true);
		ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_MiniGameClickAudio, false);
		if (i >= 12)
		{
			this.SetzhuanshiInfo(12, i);
			// long.Parse throws on a non-numeric field 2, and indexing [2] throws if the entry has
			// fewer than three '-' fields.
			this.zhuanshilableArr[i].text = this.ChangeKM(long.Parse(this.zhuanshiData[4].Split(new char[]
			{
				'-'
			})[2]) * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			this.zhuanshiArr[i].GetComponent<TweenPosition>().Play(true);
			this.zhuanshiSprite[i].GetComponent<TweenRotation>().Play(true);
			UnityEngine.Object.Destroy(this.zhuanshiSprite[i].gameObject, 1.1f);
			// Invoke takes method names as strings, so renaming EndFly1–5 or GameEnd breaks these
			// calls without a compile error. GameEnd fires 1.5 s after EndFly5.
			base.Invoke("EndFly5", 1f);
			base.Invoke("GameEnd", 2.5f);
		}
		else if (i >= 9)
		{
			this.SetzhuanshiInfo(9, i);
			this.zhuanshilableArr[i].text = this.ChangeKM(long.Parse(this.zhuanshiData[3].Split(new char[]
			{
				'-'
			})[2]) * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			this.zhuanshiArr[i].GetComponent<TweenPosition>().Play(true);
			this.zhuanshiSprite[i].GetComponent<TweenRotation>().Play(true);
			UnityEngine.Object.Destroy(this.zhuanshiSprite[i].gameObject, 1.1f);
			base.Invoke("EndFly4", 1f);
		}
		else if (i >= 6)
		{
			this.SetzhuanshiInfo(6, i);
			this.zhuanshilableArr[i].text = this.ChangeKM(long.Parse(this.zhuanshiData[2].Split(new char[]
			{
				'-'
			})[2]) * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			this.zhuanshiArr[i].GetComponent<TweenPosition>().Play(true);
			this.zhuanshiSprite[i].GetComponent<TweenRotation>().Play(true);
			UnityEngine.Object.Destroy(this.zhuanshiSprite[i].gameObject, 1.1f);
			base.Invoke("EndFly3", 1f);
		}
		else if (i >= 3)
		{
			this.SetzhuanshiInfo(3, i);
			this.zhuanshilableArr[i].text = this.ChangeKM(long.Parse(this.zhuanshiData[1].Split(new char[]
			{
				'-'
			})[2]) * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			this.zhuanshiArr[i].GetComponent<TweenPosition>().Play(true);
			this.zhuanshiSprite[i].GetComponent<TweenRotation>().Play(true);
			UnityEngine.Object.Destroy(this.zhuanshiSprite[i].gameObject, 1.1f);
			base.Invoke("EndFly2", 1f);
		}
		else
		{
			this.SetzhuanshiInfo(0, i);
			this.zhuanshilableArr[i].text = this.ChangeKM(long.Parse(this.zhuanshiData[0].Split(new char[]
			{
				'-'
			})[2]) * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			this.zhuanshiArr[i].GetComponent<TweenPosition>().Play(true);
			this.zhuanshiSprite[i].GetComponent<TweenRotation>().Play(true);
			UnityEngine.Object.Destroy(this.zhuanshiSprite[i].gameObject, 1.1f);
			base.Invoke("EndFly1", 1f);
		}
	}

	/// <summary>
	/// Runs one second after a row-0 pick. It restyles row 1's sprites, fades in row 0's three
	/// labels, opens row 1 and leaves SelectEff[1] as the only active highlight. EndFly2–4 repeat
	/// this pattern one row further down each time.
	/// </summary>
	private void EndFly1()
	{
		this.zhuanshiSprite[3].spriteName = "2";
		this.zhuanshiSprite[4].spriteName = "2";
		this.zhuanshiSprite[5].spriteName = "2";
		this.zhuanshilableArr[0].enabled = true;
		this.zhuanshilableArr[1].enabled = true;
		this.zhuanshilableArr[2].enabled = true;
		this.zhuanshilableArr[0].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[1].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[2].GetComponent<TweenAlpha>().Play(true);
		this.unLock1 = true;
		this.FlyEff[0].SetActive(true);
		this.SelectEff[0].SetActive(false);
		this.SelectEff[1].SetActive(true);
		this.SelectEff[2].SetActive(false);
		this.SelectEff[3].SetActive(false);
		this.SelectEff[4].SetActive(false);
		ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_MiniGameAfterClickAudio, false);
	}

	private void EndFly2()
	{
		this.zhuanshiSprite[6].spriteName = "2";
		this.zhuanshiSprite[7].spriteName = "2";
		this.zhuanshiSprite[8].spriteName = "2";
		this.zhuanshilableArr[3].enabled = true;
		this.zhuanshilableArr[4].enabled = true;
		this.zhuanshilableArr[5].enabled = true;
		this.zhuanshilableArr[3].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[4].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[5].GetComponent<TweenAlpha>().Play(true);
		this.unLock2 = true;
		this.FlyEff[1].SetActive(true);
		this.SelectEff[0].SetActive(false);
		this.SelectEff[1].SetActive(false);
		this.SelectEff[2].SetActive(true);
		this.SelectEff[3].SetActive(false);
		this.SelectEff[4].SetActive(false);
		ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_MiniGameAfterClickAudio, false);
	}

	private void EndFly3()
	{
		this.zhuanshiSprite[9].spriteName = "2";
		this.zhuanshiSprite[10].spriteName = "2";
		this.zhuanshiSprite[11].spriteName = "2";
		this.zhuanshilableArr[6].enabled = true;
		this.zhuanshilableArr[7].enabled = true;
		this.zhuanshilableArr[8].enabled = true;
		this.zhuanshilableArr[6].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[7].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[8].GetComponent<TweenAlpha>().Play(true);
		this.unLock3 = true;
		this.FlyEff[2].SetActive(true);
		this.SelectEff[0].SetActive(false);
		this.SelectEff[1].SetActive(false);
		this.SelectEff[2].SetActive(false);
		this.SelectEff[3].SetActive(true);
		this.SelectEff[4].SetActive(false);
		ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_MiniGameAfterClickAudio, false);
	}

	private void EndFly4()
	{
		this.zhuanshiSprite[12].spriteName = "2";
		this.zhuanshiSprite[13].spriteName = "2";
		this.zhuanshiSprite[14].spriteName = "2";
		this.zhuanshilableArr[9].enabled = true;
		this.zhuanshilableArr[10].enabled = true;
		this.zhuanshilableArr[11].enabled = true;
		this.zhuanshilableArr[9].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[10].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[11].GetComponent<TweenAlpha>().Play(true);
		this.unLock4 = true;
		this.FlyEff[3].SetActive(true);
		this.SelectEff[0].SetActive(false);
		this.SelectEff[1].SetActive(false);
		this.SelectEff[2].SetActive(false);
		this.SelectEff[3].SetActive(false);
		this.SelectEff[4].SetActive(true);
		ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_MiniGameAfterClickAudio, false);
	}

	/// <summary>
	/// Row 4 has no row after it to open, so this step only reveals row 4's labels and clears the
	/// highlight. GameEnd is already scheduled.
	/// </summary>
	private void EndFly5()
	{
		this.FlyEff[4].SetActive(true);
		this.zhuanshilableArr[12].enabled = true;
		this.zhuanshilableArr[13].enabled = true;
		this.zhuanshilableArr[14].enabled = true;
		this.zhuanshilableArr[12].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[13].GetComponent<TweenAlpha>().Play(true);
		this.zhuanshilableArr[14].GetComponent<TweenAlpha>().Play(true);
		this.SelectEff[4].SetActive(false);
		ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_MiniGameAfterClickAudio, false);
	}

	/// <summary>
	/// Fills the two unpicked labels of row pos/3 with values from field 1 that differ from field
	/// 2. The comparison is between strings, so "0250" and "250" count as different.
	/// </summary>
	private void SetzhuanshiInfo(int pos, int i)
	{
		this.zhuanshiSprite[pos].spriteName = "3";
		this.zhuanshiSprite[pos + 1].spriteName = "3";
		this.zhuanshiSprite[pos + 2].spriteName = "3";
		// Disabling the colliders blocks further clicks on the row, in addition to the cleared
		// unlock flag.
		this.zhuanshiSprite[pos].GetComponent<BoxCollider>().enabled = false;
		this.zhuanshiSprite[pos + 1].GetComponent<BoxCollider>().enabled = false;
		this.zhuanshiSprite[pos + 2].GetComponent<BoxCollider>().enabled = false;
		List<long> list = new List<long>();
		for (int j = 0; j < 3; j++)
		{
			if (this.zhuanshiData[pos / 3].Split(new char[]
			{
				'-'
			})[1].Split(new char[]
			{
				','
			})[j] != this.zhuanshiData[pos / 3].Split(new char[]
			{
				'-'
			})[2])
			{
				list.Add(long.Parse(this.zhuanshiData[pos / 3].Split(new char[]
				{
					'-'
				})[1].Split(new char[]
				{
					','
				})[j]));
			}
		}
		// Example: the entry "a-100,250,500-250" with tile pos+1 picked gives list [100,500], so
		// label pos shows 100×cost and label pos+2 shows 500×cost. If two listed values equal
		// field 2, field 2 is appended once; if all three do, it fills both slots. If none match,
		// three values remain and only the first two are used.
		if (list.Count == 1)
		{
			list.Add(long.Parse(this.zhuanshiData[pos / 3].Split(new char[]
			{
				'-'
			})[2]));
		}
		else if (list.Count == 0)
		{
			list.Add(long.Parse(this.zhuanshiData[pos / 3].Split(new char[]
			{
				'-'
			})[2]));
			list.Add(long.Parse(this.zhuanshiData[pos / 3].Split(new char[]
			{
				'-'
			})[2]));
		}
		// Walks the row's three tiles, skipping the picked one. Each remaining tile takes and
		// removes the head of the list, so the list must hold at least two values at this point.
		for (int k = 0; k < 3; k++)
		{
			if (i != k + pos)
			{
				this.zhuanshilableArr[k + pos].text = this.ChangeKM(list[0] * ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
				list.RemoveAt(0);
			}
		}
	}

	private void GameEnd()
	{
		// The loop plays whatever the effects setting, so it is stopped whatever it is too.
		if (this.m_Source != null && this.m_Source.isPlaying)
		{
			this.m_Source.Stop();
		}
		// Notifies listeners that the diamond mini-game finished. The mission's data is then set
		// to null, so it cannot be read again from this mission.
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasDiamondMiniGame, null, null);
		this.m_myMission.DiamondMiniGameAll = null;
		base.UnregisterObjEvent(this);
		// Hands control back to the alert manager with the result forgo.
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
	}

	/// <summary>
	/// Uses integer division, so values are truncated: 2,500 gives "2K", 2,500,000 gives "2M" and
	/// 999 gives "999". Values below 1,000, including zero and negatives, use the "n0" format,
	/// which adds culture-specific group separators; for example, -5,000 gives "-5,000" under
	/// en-US.
	/// </summary>
	public string ChangeKM(long money)
	{
		string text = string.Empty;
		if (money / 1000L >= 1L)
		{
			if (money / 1000000L >= 1L)
			{
				text = "M";
			}
			else
			{
				text = "K";
			}
		}
		else
		{
			text = string.Empty;
		}
		if (text == "K")
		{
			money /= 1000L;
			return money + text;
		}
		if (text == "M")
		{
			money /= 1000000L;
			return money + text;
		}
		return money.ToString("n0");
	}

	/// <summary>
	/// Only dims the alert backdrop to 0.3 alpha; the parameter is ignored.
	/// </summary>
	public void F_ShowAlert(string Parameter)
	{
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.3f);
	}

	/// <summary>
	/// Each clip is looked up twice in the mission's resource pack. A null result leaves the field
	/// null, and that null is later passed to F_PlayNewAudioClip.
	/// </summary>
	private void initSoundEff()
	{
		if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name, "HasMiniGameAudio") != null)
		{
			this.m_HasMiniGameAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name, "HasMiniGameAudio");
		}
		if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name, "MiniGameClickAudio") != null)
		{
			this.m_MiniGameClickAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name, "MiniGameClickAudio");
		}
		if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name, "MiniGameAfterClickAudio") != null)
		{
			this.m_MiniGameAfterClickAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name, "MiniGameAfterClickAudio");
		}
	}
}
