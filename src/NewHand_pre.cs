/*
 * For players below level 2, shows a hint panel once after StartTime seconds (30 by default). At
 * level 2 or above the object is destroyed in Start, and reaching level 2 later pauses the timer.
 */
using UnityEngine;

public class NewHand_pre : ViewBase
{
	public GameObject Main ;
	public float StartTimeGo ;
	public float StartTime = 30f;
	public bool CanStart = true ;
	
	void Start () 
	{
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_Level >= 2)
		{
			Destroy(this.gameObject) ;
		}
		else 
		{
			StartTimeGo = 0f ;
			CanStart = true;
			Main.SetActive(false);
		}
	}
	
	void Update()
	{
		if(CanStart == true )
		{
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_Level >= 2)
			{
				return ;
			}
			
			StartTimeGo += Time.deltaTime;
			if(StartTimeGo >= StartTime)
			{
				StartTimeGo = 0f ;
				CanStart = false ;
				Main.SetActive(true);
			}
		}
	}
}
