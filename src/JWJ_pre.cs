/*
 * Counts down to a collectable coin bonus, then enables the collect collider and a rotation tween
 * at zero. Start and the JWJInfoOver event both show or hide the panel depending on whether a
 * bonus exists, and the handler is unregistered on destroy. Collecting credits the bonus and
 * requests the next one; tapping while locked shows a tip with the countdown.
 */
using System;
using UnityEngine;


public class JWJ_pre : ViewBase, EventHandler
{
	public GameObject Main ;
	public UILabel TimeToUnCollect ;
	public BoxCollider Buttom ;
	public BoxCollider NoButtom ;
	public TweenRotation JWJTR ;
	public TweenAlpha JWJTipsTA ;
	public UILabel JWJTipsLabel ;
	private TimeSpan ts ;
	private float speed ;
	private string lastTime = "00:00:00";
	private bool CanClick ;
	
	void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.JWJInfoOver , this);
		// The locked collider starts active, so early taps show the countdown tip.
		Buttom.enabled = false ;
		NoButtom.enabled = true ;
		CanClick = false ;
		if(m_ControlMgr.m_DBMgr.m_LvDB.JWJ_Bonus != 0 )
		{
			CanClick = true ;
			Main.SetActive(true);
		}
		else 	
		{
			NoButtom.enabled = true ;
			Buttom.enabled = false ;
			CanClick = false ;
			Main.SetActive(false);
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.JWJInfoOver)
        {
        	if(m_ControlMgr.m_DBMgr.m_LvDB.JWJ_Bonus != 0 )
			{
				CanClick = true ;
				Main.SetActive(true);
			}
			else 	
			{
				NoButtom.enabled = true ;
				Buttom.enabled = false ;
				CanClick = false ;
				Main.SetActive(false);
			}
        }
    }
	
	private void InitTime()
	{
		// The remaining seconds are read again from the store every frame, and their text must
		// parse as an int.
		ts = new TimeSpan(0 , 0 , int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.JWJ_leftTime.ToString()));
	}
	
	private void Update()
	{
		if(CanClick)
		{
			InitTime();
			// Hours do not wrap at 24; e.g. 90061 seconds gives "25:01:01".
			lastTime = ((int)ts.TotalHours).ToString().PadLeft(2,'0') + ":" + ts.Minutes.ToString().PadLeft(2,'0') + ":" + ts.Seconds.ToString().PadLeft(2,'0');
			TimeToUnCollect.text = lastTime;
			// At zero, QuestEnd clears CanClick, so Update stops rewriting the label and "TAP ME"
			// stays.
			if(lastTime == "00:00:00")
			{
				TimeToUnCollect.text = "TAP ME" ;
				QuestEnd();
			}
		}
	}
	
	private void QuestEnd()
	{
		CanClick = false ;
		Buttom.enabled = true ;
		NoButtom.enabled = false ;
		JWJTR.enabled = true ;
		JWJTR.Play(true);
	}
	
	private void OnClickJwJ()
	{
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin , m_ControlMgr.m_DBMgr.m_LvDB.JWJ_Bonus.ToString() , "true" );
		JWJTR.enabled = false ;
		// Clears any rotation left by the stopped tween.
		this.gameObject.transform.localEulerAngles = Vector3.zero;
		NoButtom.enabled = true ;
		Buttom.enabled = false ;
		// The label stays "WAIT" until a JWJInfoOver event with a nonzero bonus restarts the
		// countdown.
		TimeToUnCollect.text = "WAIT" ;
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetCocktailBonus();
	}
	
	private void OnClickNoJwJ()
	{
		JWJTipsTA.Reset();
		JWJTipsTA.Play(true);
		JWJTipsLabel.text = "Hourly cocktail available in " + TimeToUnCollect.text;
	}
	
	void OnDestroy()
	{
		UnregisterObjEvent(this);	
	}
}
