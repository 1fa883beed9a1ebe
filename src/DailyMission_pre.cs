/*
 * Fills one daily-task row from the settings store's entry at a given index and passes its button
 * clicks to the parent task list. F_InitDailyMission must run before any click, because it sets
 * the index and parent the handlers use. Init switches on one of the three state objects.
 */
using System;
using UnityEngine;

public class DailyMission_pre :ViewBase
{
	public UILabel Describe ;
	public Img_MissionIcon_pre Icon ;
	public UISlider Progress ;
	public UILabel ProgressLable ;
	public UILabel REWARD1 ;
	public UILabel REWARD2 ;
	public UISprite STARTButton ;
	public GameObject HasCollectState ;
	public GameObject FinshedState ;
	public GameObject WorkingState ;

	private SettingDB.DailyTasks DailyTask = new SettingDB.DailyTasks();
	private GameObject FatherObj ;
	private int index ;
	
	public void F_InitDailyMission(int tmpIndex , GameObject tmpFather)
	{
		index = tmpIndex;
		FatherObj = tmpFather ;
		DailyTask = m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index];
		// The icon is skipped when the scene type is "2" or the task targets any slot.
		if(m_ControlMgr.m_PhoneHelper.ScenceType != "2" && DailyTask.iconTask != "any_slot")
		{
			Icon.SetPicPrefab(DailyTask.iconTask + "_1");
		}
		Describe.text = DailyTask.contentTask;
		// Both operands are cast to float so the ratio is not cut to zero by integer division;
		// e.g. 3 of 10 gives 0.3.
		Progress.sliderValue = (float)DailyTask.finishTask/(float)DailyTask.targetTask;
		// Any progress above zero switches the start button to its continue sprite.
		if(Progress.sliderValue != 0)
		{
			STARTButton.spriteName = "Continue1";
		}
		ProgressLable.text = DailyTask.finishTask.ToString() + "/" + DailyTask.targetTask.ToString();
		
		REWARD1.text = "REWARD $ " + DailyTask.bonusTask.ToString("n0");
		REWARD2.text = "REWARD $ " + DailyTask.bonusTask.ToString("n0");

		// Task flags are strings, so only the exact texts "true" and "false" match; any other
		// combination falls through to the working state.
		if(DailyTask.isFinishTask == "true" && DailyTask.isCollectTask == "false")
		{
			FinshedState.SetActive(true);
		}
		else if(DailyTask.isFinishTask == "true" && DailyTask.isCollectTask == "true")
		{
			HasCollectState.SetActive(true);
		}
		else
		{
			WorkingState.SetActive(true);
		}

		// Keeps the x and y set by the parent layout, but pins z to -10 and resets the scale.
		transform.localPosition = new Vector3(transform.localPosition.x , transform.localPosition.y , -10);
		transform.localScale = Vector3.one;
	}

	private void OnClickStart()
	{
		if(FatherObj != null)
		{
			FatherObj.GetComponent<DailyTasks_pre>().F_ClosedAlert();
			// Type "13" also opens the rate alert after the parent's alert is closed.
			if(DailyTask.type == "13")
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate , "2" , null , string.Empty , false);
			}
		}
		
	}

	private void OnClickCollect()
	{
		if(FatherObj != null)
		{
			FatherObj.GetComponent<DailyTasks_pre>().OnClickCollect(index);
		}
		// The collected state is shown here at once, even when no parent was set.
		FinshedState.SetActive(false);
		HasCollectState.SetActive(true);
	}
}
