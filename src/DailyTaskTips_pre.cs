/*
 * Chooses the daily-task indicator from the settings store: locked while the task list is empty, a
 * count while tasks remain, and finished or finished-but-uncollected once none remain. The lock
 * tip opens on click and hides after five seconds.
 */
using UnityEngine;

public class DailyTaskTips_pre : ViewBase
{
	public GameObject IdleSprite ;
	public GameObject EffDailyTask ;
	public GameObject FinshedButNotCollect ;
	public GameObject Finshed ;
	public GameObject Working ;
	public UILabel WorkingLable ;
	public GameObject Locking ;
	public GameObject LockTips ;
	
	void Start()
	{
		safeUseDB();
		ClickDailyTasks();
	}
	
	public void OnClickLock()
	{
		// The close timer is scheduled only while the tip is hidden, so repeated clicks do not
		// stack timers.
		if(LockTips.activeSelf == false)
		{
		Invoke("CloseLockTips" , 5);
		}
		LockTips.SetActive(true );
	}
	
	private void CloseLockTips()
	{
		CancelInvoke("CloseLockTips");
		LockTips.SetActive(false);
	}
	
	public void ClickDailyTasks()
	{
		// With an empty task list the lock stays on and nothing else changes.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Count != 0)
		{
			Locking.SetActive(false);
			InitDailyTasks();
		}
	}
	
	private void InitDailyTasks()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.LeftAllTasks != 0 )
		{
			Working.SetActive(true);
			Finshed.SetActive(false);
			IdleSprite.SetActive(true);
			FinshedButNotCollect.SetActive(false);
			EffDailyTask.SetActive(false);
			WorkingLable.text = m_ControlMgr.m_DBMgr.m_SettingDB.LeftAllTasks.ToString() ;
		}
		else 
		{
			// When this flag is not "false", each task is still checked, and the first uncollected
			// one found shows the uncollected state and returns.
			if(m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks == "false")
			{
				Working.SetActive(false);
				Finshed.SetActive(false);
				FinshedButNotCollect.SetActive(true);
			}
			else
			{
				foreach(int index in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
				{
					if(m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].isCollectTask == "false")
					{
						Working.SetActive(false);
						Finshed.SetActive(false);
						FinshedButNotCollect.SetActive(true);
						return;
					}
				}
				Finshed.SetActive(true );
				Working.SetActive(false);
				FinshedButNotCollect.SetActive(false);
				IdleSprite.SetActive(true);
				EffDailyTask.SetActive(false);
			}
		}
	}	
}
