/*
 * Shows the entry for limited-time double activity 14. Start and each ActiveOk event reload the
 * activity info, and the entry is shown when CountTime is positive. While it is active, Update
 * switches between Title and CoolDown every 3 seconds and refreshes the countdown text once a
 * second. Every 10 seconds it checks whether the activity image, named by the MD5 of its address
 * under "active/", exists, and if so enables the click box. The entry is hidden whenever the info
 * is null or CountTime is not positive, and OnClick opens the activity alert.
 */
using UnityEngine;



/*限时双倍活动的入口展示*/
public class RaceDouble_pre : ViewBase, EventHandler
{
	public GameObject Father;
	public UILabel Title;
	public UILabel CoolDown;
	public BoxCollider CollBox;
	public GameObject Eff;

	private SettingDB.ActivityInfo m_LimitInfo;
	private float m_Refresh = 0;

	//=================标题和倒计时的切换=================
	private bool m_IfStartChange = false;
	private float m_ChangeTimeGo = 0;
	private float m_ChangeTime = 3;
	//=================标题和倒计时的切换=================

	//=================活动图片的检测=================
	private float m_checkPicTimeGo = 10;
	private float m_checkPicTime = 10;
	private string m_BackImg = "";
	//=================活动图片的检测=================

	void Start () 
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
		m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(14);
		if(m_LimitInfo != null && m_LimitInfo.CountTime > 0)
		{
			SetInfoOn();
		}
	}

	void Update () 
	{
		if(m_IfStartChange)
		{
			m_ChangeTimeGo += Time.deltaTime;
			if(m_ChangeTimeGo > m_ChangeTime)
			{
				m_ChangeTimeGo = 0;
				if(Title.gameObject.activeSelf)
				{
					CoolDown.gameObject.SetActive(true);
					Title.gameObject.SetActive(false);
				}
				else
				{
					CoolDown.gameObject.SetActive(false);
					Title.gameObject.SetActive(true);
				}
			}
		}
		m_checkPicTimeGo += Time.deltaTime;
		if(m_LimitInfo != null)
		{
			if(m_LimitInfo.CountTime > 0)
			{
				m_Refresh += Time.deltaTime;
				if(m_Refresh >= 1)
				{
					// Subtracting one rather than resetting keeps the leftover fraction, so
					// refreshes stay on a one-second beat.
					m_Refresh--;
					SetInfoStr();
				}
				if(m_checkPicTimeGo > m_checkPicTime)
				{
					m_checkPicTimeGo = 0;
					m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);
					if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
					{
						SetInfoOnBox();
					}
				}
			}
			else
			{
				// SetInfoOff is called on every frame while the activity has no time left.
				SetInfoOff();
			}
		}
		else
		{
			SetInfoOff();
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.ActiveOk)
		{
			m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(14);
			if(m_LimitInfo != null && m_LimitInfo.CountTime > 0)
			{
				SetInfoOn();
			}
		}
	}

	/*刷新倒计时*/
	private void SetInfoStr()
	{
		// Days are folded into hours: CountTime 90061 is 1 day, 1 hour, 1 minute and 1 second,
		// which shows as "25:01:01".
		System.TimeSpan span = new System.TimeSpan(0, 0, m_LimitInfo.CountTime);
		if(span.Days > 0)
		{
			CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", span.Days * 24 + span.Hours, span.Minutes, span.Seconds);
		}
		else
		{
			CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
		}
	}

	public void SetInfoOn()
	{
		m_IfStartChange = true;
		m_ChangeTimeGo = 0;
		Father.SetActive(true);
		Eff.SetActive(true);
		// Title is shown first only when both labels are hidden; if one is already visible, the
		// current switching is left alone.
		if(!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
		{
			CoolDown.gameObject.SetActive(false);
			Title.gameObject.SetActive(true);
		}
	}

	public void SetInfoOnBox()
	{
		CollBox.enabled = true;
	}

	public void SetInfoOff()
	{
		m_IfStartChange = false;
		Father.SetActive(false);
		Eff.SetActive(false);
		CoolDown.gameObject.SetActive(false);
		Title.gameObject.SetActive(false);
		CollBox.enabled = false;
	}

	void OnClick()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(14), null, "", false);
	}
}
