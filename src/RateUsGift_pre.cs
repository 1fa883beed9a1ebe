/// <summary>
/// Shows a rate-us gift popup. Escape, the collect click and an outside close all run OnClickClose,
/// which sends an OnlyAddCoinAdmin event for 5000 coins, passes 5000 to F_ChangePlayerPointOnly,
/// unregisters and returns forgo.
/// </summary>
public class RateUsGift_pre : ViewBase , AlertHandler, EventHandler
{

	public void F_ShowAlert(string Parameter)
	{
	}

	void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		 if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}

	public void F_ClosedAlert()
	{
		safeUseDB();
		OnClickClose();
	}

	void OnClickCollect()
	{
		OnClickClose();
	}
	
	void OnClickClose()
	{
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,"5000","true");
		//默认5000 弹出后修改玩家状态开关
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(5000);
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty);
	}
}
