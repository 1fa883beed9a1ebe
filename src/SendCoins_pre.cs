/*
 * Shows a send-coins popup whose three labels come from the comma-separated V_SendCoinStr.
 * Collecting calls F_SendCoin, and both collecting and Escape close the popup with Cancel.
 */
using System.Security.Cryptography;
using System;

public class SendCoins_pre : ViewBase , AlertHandler, EventHandler
{
	public UILabel InfoLab1;
	public UILabel InfoLab2;
	public UILabel InfoLab3;

	private string m_SendCoinsValue=string.Empty;
	private string m_SendCoinsValueNow=string.Empty;
	private string m_SendCoinsValueAll=string.Empty;

	void Start ()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		// The string needs at least three fields; "500,2,10" puts 500 in the second label and 2
		// and 10 in the third.
		string [] tempArray=m_ControlMgr.m_WebHelper.V_SendCoinStr.Split(',');
		m_SendCoinsValue=tempArray[0];
		m_SendCoinsValueNow=tempArray[1];
		m_SendCoinsValueAll=tempArray[2];

		InfoLab1.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10211));
		InfoLab2.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10212),m_SendCoinsValue);
		InfoLab3.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10213),m_SendCoinsValueNow,m_SendCoinsValueAll);

	}

	void Update ()
	{

	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}

	public void F_ShowAlert(string Parameter)
	{

	}

	public void F_ClosedAlert()
	{

	}

	void OnClickCollect()
	{
		// F_ClosedAlert is empty, so a close from outside neither sends coins nor unregisters the
		// event handler.
		m_ControlMgr.m_DBMgr.m_LvDB.F_SendCoin();
		OnClickClose();
	}

	void OnClickClose()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel,string.Empty);
	}
}
