/*
 * Shows a settings popup for the Facebook account, notifications, quick spin and sound. Start
 * reads the current state into three flags through CheckSet and renders it with ShowSetInfo. Each
 * toggle handler flips its flag, stores the new state in its own place and renders again. Every
 * render also sends a ChangeSound event carrying the current sound flag.
 */
using Facebook.Unity;
using UnityEngine;

public class SettingGame_pre : ViewBase , AlertHandler, EventHandler
{
	public UISprite FBAccountBG;//FaceBook账号Bg
	public UISprite SoundBG;//声音设置Bg
	public UILabel SoundStr;//声音设置
	public UISprite NotifBG;
	public UILabel NotifStr;//允许通知设置
	
	public UISprite TouchSpinBG;
	public UILabel TouchSpinStr;//快速旋转设置
	public UILabel AccountStr;//账户名称
	public UILabel MIDStr;//玩家标识ID

	public UILabel VersionStr;//版本号
	
	/// <summary>
	/// CheckSet only ever sets these to true and relies on their false defaults.
	/// </summary>
	private bool m_IsNotifOpen=false;
	private bool m_IsSoundOpen=false;
	private bool m_IfTouchSpin=false;
	
	/// <summary>
	/// FCbutton2 marks a logged-in account and FCbutton1 any other; below, SetNo is the on sprite
	/// and SetOf the off sprite for each toggle.
	/// </summary>
	private string m_ConFB="FCbutton1";
	private string m_SwitchFB="FCbutton2";
	
	private string m_OnSet="SetNo";
	private string m_OffSet="SetOf";

	private string PathFile="PlayerIcon/FBIcon.png";
	
	void Start ()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		CheckSet();
		ShowSetInfo();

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
		safeUseDB();
		OnClickClose();
	}
	
	#region------------赋值------------
	void CheckSet()
	{
		// Sound counts as on when the background volume is above zero, whatever the effect volume
		// is.
		if(m_ControlMgr.m_SoundMgr.V_BGSoundVolume > 0)
		{
			m_IsSoundOpen=true;
		}
		
		if(m_ControlMgr.m_PhoneHelper.F_GetGcmState())
		{
			m_IsNotifOpen=true;
		}

		if(m_ControlMgr.m_PhoneHelper.IfTouchSpin)
		{
			m_IfTouchSpin=true;
		}
	}
	
	void ShowSetInfo()
	{
		//fb状态
		 if(m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			FBAccountBG.spriteName=m_SwitchFB;
			AccountStr.text=m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
		}
		else
		{
			FBAccountBG.spriteName=m_ConFB;
			//lastuserid和nickname存在用户显示，不存在显示id
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName != "0")
			{
				AccountStr.text=m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
			}
			else 
			{
				AccountStr.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10195))+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;

			}
		}
		//游戏服唯一id
		MIDStr.text=m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
			
		//通知开关
		if(m_IsNotifOpen)
		{
			NotifBG.spriteName=m_OnSet;
			NotifStr.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
		}
		else 
		{
			NotifBG.spriteName=m_OffSet;
			NotifStr.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));

		}
		//快速旋转开关
		if(m_IfTouchSpin)
		{
			TouchSpinBG.spriteName=m_OnSet;
			TouchSpinStr.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
		}
		else 
		{
			TouchSpinBG.spriteName=m_OffSet;
			TouchSpinStr.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
			
		}
		//声音开关 
		if(m_IsSoundOpen)
		{
			SoundBG.spriteName=m_OnSet;
			SoundStr.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
			// Sent on every render, so toggling notifications or quick spin also re-sends the
			// current sound state.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound,"1");
		}
		else 
		{
			SoundBG.spriteName=m_OffSet;
			SoundStr.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound,"0");

		}

	}
	#endregion
	
	#region----------------点击响应------------
	void OnClickFB()
	{
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			// 删除图片 退出状态置为0
			m_ControlMgr.m_ResHelper.F_DeleteFile(PathFile);
			m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId="0";
			m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName="0";
			m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId="0";
			m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false,"0");
			m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState=EM_AccoutStyle.Guest;
			m_ControlMgr.m_DBMgr.m_SettingDB.F_CleanUseBetInfo();

			Facebook.Unity.FB.LogOut();
			m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
		}
		else
		{
			m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
		}

		
	}

	void OnClickNotif()
	{
		m_IsNotifOpen=!m_IsNotifOpen;
		ShowSetInfo();
		// The flag and the display change before F_SetGcmState stores the new state.
		m_ControlMgr.m_PhoneHelper.F_SetGcmState(m_IsNotifOpen);
	}

	void OnClickSound()
	{
		m_IsSoundOpen=!m_IsSoundOpen;
		// Music and effects switch together: both SettingDB values and both sound manager volumes
		// become 1 or 0.
		if(m_IsSoundOpen)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound=1;
			m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect=1;
			m_ControlMgr.m_SoundMgr.V_BGSoundVolume=1;
			m_ControlMgr.m_SoundMgr.V_EffSoundVolume=1;
		}
		else 
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound=0;
			m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect=0;
			m_ControlMgr.m_SoundMgr.V_BGSoundVolume=0;
			m_ControlMgr.m_SoundMgr.V_EffSoundVolume=0;
		}
		ShowSetInfo();
	}

	void OnClickTouchSpin()
	{
		m_IfTouchSpin=!m_IfTouchSpin;

		
		// The choice is saved as "open" or "close" under the TouchSpin key. SpinBox2 is shown or
		// hidden only when a GameConsole object exists in the scene.
		if(m_IfTouchSpin)
		{
			PlayerPrefs.SetString("TouchSpin","open");
			if(GameObject.Find("GameConsole"))
				GameObject.Find("GameConsole").GetComponent<GameConsole_pre>().SpinBox2.gameObject.SetActive(true);
		}
		else 
		{
			PlayerPrefs.SetString("TouchSpin","close");
			if(GameObject.Find("GameConsole"))
				GameObject.Find("GameConsole").GetComponent<GameConsole_pre>().SpinBox2.gameObject.SetActive(false);
		}
		PlayerPrefs.Save();
		ShowSetInfo();
		m_ControlMgr.m_PhoneHelper.IfTouchSpin=m_IfTouchSpin;
	}
	
	void OnClickClose()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty);

		// The tracking call runs after the alert result has been set.
		m_ControlMgr.m_PhoneHelper.GetEventTrack("back_settings","QUIT","QUIT",1);

	}
	#endregion
}
