/*
 * Shows one daily task's bonus. A click claims it: the task is marked in the settings store, the
 * coins are credited, an analytics record is logged and the row is destroyed.
 */
using System;
using UnityEngine;

public class DailyTaskMini_pre : ViewBase
{
	public UILabel Bonus ;

	private long AddCoins;
	private int Index ;

	public void F_InitDailyTaskMini(int tmpIndex)
	{
		safeUseDB();
		Index = tmpIndex;
		// The bonus is cached at init, so the claim credits the same amount that was shown.
		AddCoins = m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[tmpIndex].bonusTask;
		Bonus.text = AddCoins.ToString("n0");
	}
	
	private void OnClickCollect()
	{
		m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDailyTasks(Index);
		m_ControlMgr.m_EventMgr.SendEvent( EM_GAMEEVENT.OnlyAddCoinAdmin , AddCoins.ToString() , "true");
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(AddCoins);
		// The mission id falls back to 0 when no mission is active.
		int MissionId = 0 ;
		if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
		{
			MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id ;
		}
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:"+ m_ControlMgr.m_DBMgr.m_LvDB.V_UserId+"|M:"+0+"|G:"+MissionId+"|E:"+8+"|I:"+0+"|C:"+ AddCoins +"|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint +"|O:"+0 );
		Destroy(gameObject);
	}
}
