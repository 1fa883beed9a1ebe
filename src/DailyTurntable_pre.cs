/*
 * Runs a daily prize-wheel popup. Start fills the wheel labels from level data, switches other
 * sound off, starts background music and requests the wheel result, with the spin button kept
 * unclickable until a DailyTurntable event with "1" arrives. Clicking spin picks the slot whose
 * value equals the won bonus, then Update eases the wheel onto it along an arctangent curve over a
 * fixed time. SpinEnd then fills the bonus breakdown, highlights the matching multiplier rows and
 * sums the payout into AddAllWin, which Collect credits before the popup closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyTurntable_pre : ViewBase, AlertHandler, EventHandler {
	
	public GameObject Main;
	public GameObject EndEff;
	public GameObject EndObj;
	public Animator TurntableAnimator;
	public Transform TurntablePre;
	public GameObject SpinButton;

	public List<UILabel> TurntableList;
	public List<UILabel> DailyRule1;
	public List<UILabel> DailyRule2;
	public List<UILabel> FriendsRule1;
	public List<UILabel> FriendsRule2;
	public List<UILabel> VipRule1;

	public UILabel DailyNum;
	public UILabel FriendsNum;
	public UISprite VipNum;
	public UILabel CashBackNum;

	public UILabel TotalWin;
	public UILabel DailyBonus;
	public UILabel FriendsBonus;
	public UILabel VipBonus;
	public UILabel TurntableBonus;
	public UILabel CashBackBonus;
	public UILabel VipPoint;

	public AudioClip BgSound;
	private AudioSource m_BgSound;

	public AudioClip WheelSound;
	private AudioSource m_wheelSound;

	public AudioClip EndWheelSound;
	private AudioSource m_EndWheelSound;

	public AudioClip RevealSound;
	/// <summary>
	/// Wheel angle and seconds elapsed since the spin began; Update advances the time each frame
	/// while m_IfStartRotation is set.
	/// </summary>
	private float m_fCurAngle;
	private float m_fTime;
	private float m_fCurveScale;
	private float m_fCurveOffset;
	/// <summary>
	/// Time in seconds of the curve's peak speed, and how wide the speed-up and slow-down are.
	/// </summary>
	private float m_fCurveMid = 2.0f;
	private float m_fCurveParam = 2.0f;
	private float m_dCurveScale;
	private float m_dCurveOffset;
	/// <summary>
	/// Degrees between neighbouring wheel slots.
	/// </summary>
	private float m_fRotateOffsetNow = 36.0f;
	/// <summary>
	/// Starts as degrees per second of base spin; StartSpinTurntable overwrites it with the total
	/// travel in degrees.
	/// </summary>
	private float m_fRotateAngle = 180.0f;
	private float m_fwRotateTime = 8.0f;
	private bool m_IfStartRotation;
	public GameObject[] EffArr1;
	public GameObject[] EffArr2;
	public GameObject[] EffArr3;

	/// <summary>
	/// Winning slot; stays -1 if no slot value matches the bonus.
	/// </summary>
	private int index = -1;

	private long AddAllWin;

	void Start () 
	{
		safeUseDB ();

		RegisterEventHandle( EM_GAMEEVENT.EscCloseAlert, this );
		RegisterEventHandle( EM_GAMEEVENT.DailyTurntable, this );
		
		for (int i= 0; i < TurntableList.Count; i++) 
		{
			// Each slot text must parse as an int, shown with group separators.
			TurntableList[i].text = int.Parse (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable [i]).ToString("n0");
		}

		m_ControlMgr.m_EventMgr.SendEvent( EM_GAMEEVENT.ChangeSound, "0", null );

		PlayBGSound ();
		SpinButton.GetComponent<BoxCollider> ().enabled = false;
		// The response arrives as a DailyTurntable event handled in HandleEventMsg.
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetDailyTruetable ();
	}

	void Update () 
	{
		if (m_IfStartRotation) 
		{
			m_fTime += Time.deltaTime;

			if (m_fTime <= m_fwRotateTime) {
				// At t=0 this gives 0 and at t=m_fwRotateTime it gives -m_fRotateAngle, so the
				// wheel turns that far in the negative direction, fastest at m_fCurveMid and
				// slowing to a stop.
				m_fCurAngle = -m_fCurveScale * (Mathf.Atan ((m_fTime - m_fCurveMid) / m_fCurveParam) - m_fCurveOffset);
				TurntablePre.localEulerAngles = new Vector3 (0, 0, m_fCurAngle);
			} 
			else 
			{
				m_fTime = 0;
				m_IfStartRotation = false;
				// Results appear half a second after the wheel stops.
				Invoke ("SpinEnd",0.5f);

				if(m_wheelSound != null && m_wheelSound.isPlaying) m_wheelSound.Stop();
				if(m_BgSound != null && m_BgSound.isPlaying) m_BgSound.Stop();

				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) 
					m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound,false);
			}
		}
	}

	void OnClickSpin()
	{
		SpinButton.SetActive (false);
		StartSpinTurntable ();
	}
	
	/// <summary>
	/// EscCloseAlert is ignored. For DailyTurntable, "0" shuts the popup and restores other sound,
	/// while "1" means the result is loaded and spinning may start.
	/// </summary>
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) 
		{

		}
		else if (EventId == EM_GAMEEVENT.DailyTurntable) 
		{
			if (Parameter1 == "0") 
			{
				StopBGSound();
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.ChangeSound, "1", null);
				UnregisterObjEvent (this);
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty );
			} 
			else if (Parameter1 == "1") 
			{
				SpinButton.GetComponent<BoxCollider>().enabled = true;
				UnregisterObjEvent(this);
			}
		}
	}

	void StartSpinTurntable()
	{

		// The winner is found by comparing the slot string with the bonus as text; if several
		// match, the last one wins.
		for (int i= 0; i < TurntableList.Count; i++) 
		{
			TurntableList[i].text = int.Parse (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable [i]).ToString("n0");
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable [i] == m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableBonus.ToString()) 
			{
				index = i;
			}
		}

		// Example with index 3: 180*8 + (360 - 36*3) = 1440 + 252 = 1692 degrees, four full turns
		// plus the offset that lands slot 3 under the pointer. With index -1 it is 1440 + 396 =
		// 1836.
		m_fRotateAngle = m_fRotateAngle * m_fwRotateTime + (360 - m_fRotateOffsetNow * index);
		// The offset and scale pin the curve to 0 at t=0 and to the full travel at
		// t=m_fwRotateTime. With mid 2, param 2 and time 8, offset = atan(-1) and scale = 1692 /
		// (atan(3) + π/4) ≈ 831.9.
		m_fCurveOffset = Mathf.Atan (-m_fCurveMid / m_fCurveParam);
		m_fCurveScale = m_fRotateAngle / (Mathf.Atan ((m_fwRotateTime - m_fCurveMid) / m_fCurveParam) - m_fCurveOffset);
		m_IfStartRotation = true;

		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) 
		{
			m_BgSound.volume = 0.5f;
			m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (WheelSound, false);
		}
	}

	void SpinEnd()
	{
		// Daily and friends rows use the first six entries and VIP rows use all seven. Each rule
		// is "label_multiplier", so "3_1.2" shows "3" and "+20%".
		for (int ii = 0; ii < 7; ii++) 
		{
			if (ii < 6) 
			{
				DailyRule1[ii].text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableDaysRule [ii].Split ('_')[0];
				DailyRule2[ii].text = "+" + ((float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableDaysRule [ii].Split ('_')[1]) * 100.0f) - 100.0f) + "%";
				FriendsRule1[ii].text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableFriendsRule [ii].Split ('_')[0];
				FriendsRule2[ii].text = "+" + ((float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableFriendsRule [ii].Split ('_')[1]) * 100.0f) - 100.0f) + "%";

				// Current multipliers are matched to rule rows after rounding both to two
				// decimals, which turns on that row's highlight.
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableDaysMul.ToString("0.00") == float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableDaysRule [ii].Split ('_')[1]).ToString("0.00"))
				{
					EffArr1[ii].SetActive(true);
				}

				if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableFriendsMul.ToString("0.00") == float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableFriendsRule [ii].Split ('_')[1]).ToString("0.00"))
				{
					EffArr2[ii].SetActive(true);
				}
			}
			VipRule1[ii].text = "+" + ((float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVipRule [ii].Split ('_')[1]) * 100.0f) - 100.0f)+ "%";

			if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVipMul.ToString("0.00") == float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVipRule [ii].Split ('_')[1]).ToString("0.00"))
			{
				EffArr3[ii].SetActive(true);
			}
		}
		DailyNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableDaysNum.ToString ("n0");
		FriendsNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableFriendsNum.ToString ("n0");
		// The sprite name uses the VIP number plus one.
		VipNum.spriteName = "VIP_" + (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVipNum + 1).ToString ("n0");
		CashBackNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_CashBackBase + " x " + m_ControlMgr.m_DBMgr.m_LvDB.V_CashBackMul;

		// The total payout is the sum of the wheel, friends, VIP, daily-streak and cashback
		// bonuses, and it is credited on collect.
		AddAllWin = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableBonus + m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableFriendsBonus + m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVipBonus + m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableDaysBonus + m_ControlMgr.m_DBMgr.m_LvDB.V_CashBackBonus;

		TotalWin.text = AddAllWin.ToString ("n0");
		TurntableBonus.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableBonus.ToString ("n0");
		FriendsBonus.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableFriendsBonus.ToString ("n0");
		VipBonus.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVipBonus.ToString ("n0");
		DailyBonus.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableDaysBonus.ToString ("n0");
		CashBackBonus.text = m_ControlMgr.m_DBMgr.m_LvDB.V_CashBackBonus.ToString ("n0");

		VipPoint.text ="+"+ m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipAddExp;
		// The pending VIP experience is shown once and then reset to "0".
		m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipAddExp = "0";

		EndObj.SetActive (true);
		EndEff.SetActive (true);
		TurntableAnimator.SetBool ("StopSpin", true);
		Invoke ("PlayRevealSound",1f);
		Invoke ("PlayRevealSound",4f);
		Invoke ("PlayRevealSound",7f);
		Invoke ("PlayRevealSound",10.5f);
	}

	/// <summary>
	/// Credits the total, hides the main panel and closes three seconds later.
	/// </summary>
	void OnClickCollect()
	{
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly (AddAllWin);
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.OnlyAddCoinAdmin, AddAllWin.ToString(),"true");
		Main.SetActive (false);
		Invoke ("OnClickClose",3f);
	}

	void OnClickClose()
	{
		// Stops any reveal sounds still scheduled by SpinEnd from playing after close.
		CancelInvoke ("PlayRevealSound");
		if(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLvUp)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert( EM_AlertStyle.VipShowInfo, "1", null, string.Empty , false );
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound,"1",null);
		StopBGSound();
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.Cancel, string.Empty );
	}

	void OnClickVipBonus()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.VipShowInfo, string.Empty , null , string.Empty , true );
	}
	
	void PlayRevealSound()
	{
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (RevealSound, false);
	}
	
	void PlayBGSound()
	{
		m_BgSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip (BgSound, false);
	}
	
	void StopBGSound()
	{
		if(m_BgSound != null && m_BgSound.isPlaying) m_BgSound.Stop();
	}
	
	public void F_ShowAlert( string Parameter ){}
	
	public void F_ClosedAlert(){}

}
