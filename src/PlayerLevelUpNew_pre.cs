/*
 * Shows a level-up alert with the new level, the VIP-multiplied bonus, VIP points and the maximum
 * bet. Start plays the level sound when effects are on and broadcasts a player-info change.
 * Closing announces which coin animation to play, stops the sound and returns forgo.
 */
using System;
using UnityEngine;

public class PlayerLevelUpNew_pre : ViewBase, AlertHandler ,EventHandler
{
	public GameObject ButtomMain;
	public GameObject LevelUpNew;
	public GameObject Collect;

	public UILabel LvNum2;
	public UILabel BonusNum2;
	public UILabel BetNUm2;
	public UILabel VipPointNUm2;

	public AudioClip LevelSoundEff;
	private AudioSource m_EffSource;

	private float m_DelayCloseGo0;
	private float m_DelayCloseTime0 = 30f;

	private bool m_IfDelayTop;
	private float m_DelayGoTop;
	private float m_DelayTimeTop = 1f;

	public void F_ShowAlert(string Parameter)
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0)
		{
			// While autospin is running, the alert closes itself after five seconds.
			base.Invoke("OnClickclose", 5f);
		}
		LvNum2.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();

		// For example, a bonus of 1000 with multiplier 2 reads "$1,000 x 2 = $2,000".
		BonusNum2.text = "$" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString("n0") + " x " + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonusVipMult + " = $" + (m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus * m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonusVipMult).ToString("n0");

		VipPointNUm2.text = "Vip Points +" + m_ControlMgr.m_DBMgr.m_LvDB.V_LevelVipPoint;

		float m_NewBet2 = m_ControlMgr.m_DBMgr.m_LvDB.V_NewBet;

		// A positive new bet is shown; otherwise the current maximum bet is used.
		if (m_NewBet2 > 0f)
		{
			BetNUm2.text = "Max Bet "+string.Format( m_ControlMgr.m_DBMgr.F_GetStrById(10050),m_NewBet2.ToString("n0")) + " Per Line";

		}
		else
		{
			BetNUm2.text = "Max Bet " + string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0")) + " Per Line";
		}

		if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADlvlup =="true")
		{
			ButtomMain.transform.localPosition = Vector3.zero;
		}
	}

	public void OnClickclose()
	{
		// Cancels the pending automatic close, so a manual close does not run twice.
		base.CancelInvoke("OnClickclose");
		// "2" is sent when the last win is nonzero and at least ten times the play cost: with a
		// cost of 50, a win of 500 sends "2" and a win of 400 sends "1".
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin != 0L && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f <= m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "2", null);
		}
		else
		{
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "1", null);
		}
		
		if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        OnClickClose2();
	}

	private void OnClickClose2()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
	}

	private void Start()
	{
		this.safeUseDB();
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(LevelSoundEff, false);
		}
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// Escape is ignored, so this alert stays open until it is closed some other way.
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			return;
		}
	}
}
