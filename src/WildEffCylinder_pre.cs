/*
 * Turns on one of two effect objects and a matching base sprite, chosen by whether the current
 * mission has one particular name. EffObj needs at least two entries.
 */
using UnityEngine;

public class WildEffCylinder_pre : ViewBase
{
	public UISprite di ;
	public GameObject[] EffObj ;
	void Start () 
	{
		safeUseDB();
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FabulousPeter")
		{
			EffObj[1].SetActive(true);
			di.spriteName = "di1";
		}
		else
		{
			EffObj[0].SetActive(true);
			di.spriteName = "di0";
		}
	}
	
	public void SetDiFalse()
	{
		di.enabled = false;
	}
}
