/*
 * Runs a random-activity popup. Start registers for three events and asks the settings store for a
 * random activity. The ActiveOk2 event then copies the shared activity record, lays out buttons
 * and labels, and fetches two images. m_FinshNum counts the images that are ready; when it reaches
 * 2 the images are applied and Update reveals RactObj. A go-to click acts on the activity type (a
 * purchase, another alert or a coin grant) and is throttled by a two-second window. Each close
 * path clears the random activity type in both the slot and race stores and returns forgo.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;

public class RandomActiveInfoBox_pre : ViewBase , AlertHandler, EventHandler
{
	public UILabel Coins;
	public UILabel Price;
	public BoxCollider BtnBox;
	public BoxCollider CloseBox;
	public UISprite BtnImg;
	public UISprite backImg;
	public GameObject RactObj;//等俩张图都显示出来才显示游戏按钮
	public GameObject loadingAnim;

	/// <summary>
	/// Reused for each bonus response; LoadXml replaces its previous contents.
	/// </summary>
	private  XmlDocument m_xmlDoc = new XmlDocument ();

	private SettingDB.ActivityInfo2 m_activeInfo = null;
	private int m_ActiveIndex = 0;
	private int m_FinshNum = 0;//两张图是否下载完成

	private string m_BackImg=string.Empty; // 打开图
	private string m_GoToImg=string.Empty; // 跳转按钮图
	private List<string> m_ItemPid=new List<string>(); //已存在store中的道具Pid

	/// <summary>
	/// Seconds that HasClickOnce stays set after a go-to click. Update adds deltaTime to
	/// ClickTimeGo and clears the flag once it reaches this value.
	/// </summary>
	private float ClickTime=2f;
	private float ClickTimeGo=0f;
	private bool HasClickOnce=false;
	/// <summary>
	/// The first go-to click sets this false, after which the Escape event no longer closes the
	/// popup; a CheckPay event still does.
	/// </summary>
	private bool CanClickColse=true;

	
	void  Start ()
	{
		safeUseDB();	
		RegisterEventHandle(EM_GAMEEVENT.CheckPay,this);
		RegisterEventHandle(EM_GAMEEVENT.ActiveOk2,this);
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesNum();
		// canReLoad stays false while this popup exists and is set back to true in OnDestroy.
		m_ControlMgr.m_PhoneHelper.canReLoad = false;

		Coins.text=string.Empty;
		Price.text=string.Empty;
		// m_activeInfo is assigned only in the ActiveOk2 handler, so the labels stay empty until
		// that event arrives.
		m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRandomAct(m_ControlMgr.m_PhoneHelper.waitPar);

	}
	
	void Update ()
	{
		// Checked every frame, so RactObj appears in the first frame after the second image is
		// counted.
		if(m_FinshNum>=2)
		{
			RactObj.SetActive(true);
		}
		if(HasClickOnce)//限制点击时间避免连续弹出支付
		{
			ClickTimeGo += Time.deltaTime;
			if(ClickTimeGo >= ClickTime)
			{
				ClickTimeGo=0;
				HasClickOnce=false;
			}
		}
	}

	void CancelSendDesc2()
	{
		m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}


	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		//支付结束,处理支付
		if(EventId == EM_GAMEEVENT.CheckPay)
		{
			// Any value other than the exact string "False" counts as a completed payment and
			// clears the pending first-buy item; the popup closes either way.
			if(Parameter1 != "False")
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid=string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder=0L;
			}
			OnClickClose();
		}
		else if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			if(CanClickColse)
		   OnClickClose();
		}
		else if(EventId == EM_GAMEEVENT.ActiveOk2)
		{
			m_activeInfo=SettingDB.m_RActiveInfo;
			ShowActiveInfo();
			// Id must parse as an int. Unity's Invoke runs CancelSendDesc2 five seconds later.
			m_ControlMgr.m_PhoneHelper.SendDesc(int.Parse(m_activeInfo.Id));
			Invoke("CancelSendDesc2",5f);
			if(m_activeInfo.type ==1)
				m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_activeInfo.Pid);//后台唤醒时优先加载一遍 item catlogue
			
		}
	}
	
	public void F_ShowAlert(string Parameter)
	{

	}

	public void F_ClosedAlert()
	{
		// Unlike OnClickClose, this path leaves the shared activity type, StopRandomCallBack and
		// the collect request untouched. The go-to branches for types 2 to 5 call it before
		// opening their next alert.
		m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
		safeUseDB();
		m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType=string.Empty;
		m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType=string.Empty;
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty);
	}
	
	void OnClickClose()
	{
		//每个大厅重进只显示1次
		m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
		// Writes type 0 on the shared record in SettingDB, which ActiveOk2 reads from.
		SettingDB.m_RActiveInfo.type=0;
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
		m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = true;

		m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType=string.Empty;
		m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType=string.Empty;
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty);
	}

	void OnDestroy()
	{	
		UnregisterObjEvent(this);
		// Restores the reload flag cleared in Start, whichever way the popup ends.
		m_ControlMgr.m_PhoneHelper.canReLoad = true;
	}

	void OnClickGoto()
	{
		// HasClickOnce is set before any branch runs, so a second click within ClickTime seconds
		// is ignored for every type.
		if(HasClickOnce)//避免连续大量点击
			return;
		else 
			HasClickOnce=true;
		CanClickColse=false;
		if(m_activeInfo.type == 1)//支付
		{
			// The loading overlay is shown only outside the Windows and macOS editors.
			// DisableLoading hides it after 122 seconds, and cancelling the earlier pending call
			// makes a repeated purchase restart that timer.
			if(Application.platform!=RuntimePlatform.WindowsEditor&&Application.platform!=RuntimePlatform.OSXEditor)
			{
				loadingAnim.SetActive (true);
				CancelInvoke("DisableLoading");
				Invoke("DisableLoading",122);
			}
			m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.Pid,10001,"PRODUCT_SKU_AND_USER_ID_AND_DATE",int.Parse(m_activeInfo.Id));
			m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies","CLICK","BUY",1L);
		}
		else if(m_activeInfo.type == 2)//跳转小猪
		{
			F_ClosedAlert();
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins,"",null);
			m_ControlMgr.m_PhoneHelper.GetEventTrack("click_pig","CLICK","UI",1L);

		}
		else if(m_activeInfo.type == 3)//跳转hc
		{
			F_ClosedAlert();
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBonusNew8,"",gameObject);
		}
		else if(m_activeInfo.type == 4)//常规金币
		{
			F_ClosedAlert();
			// Types 4 and 5 post getRb and immediately send the coin event with
			// m_activeInfo.Coins, without waiting for the server reply.
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRb",null,new NetManager.RequestCallbackStringTable(GetBonus_CallBackEff),false);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_activeInfo.Coins,"true");

		}
		else if(m_activeInfo.type == 5)//金币hc
		{
			F_ClosedAlert();
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRb",null,new NetManager.RequestCallbackStringTable(GetBonus_CallBackEff),false);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_activeInfo.Coins,"true");
			// Type 5 also queues the DayBonusNew8 alert, passing 2.5 to F_WaitForShowAlert.
			m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.DayBonusNew8,2.5f);

		}
	}
	
	private void GetBonus_CallBackEff(string xml)
	{
		Debug.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
		m_xmlDoc.XmlResolver = null;
		m_xmlDoc.LoadXml(xml);
		// gold and plg are parsed only when root/result exists and its suc attribute is "true".
		XmlNode temp = m_xmlDoc.SelectSingleNode("root/result");
		if (temp != null)
		{
			if (temp.Attributes["suc"].Value == "true") 
			{
				long gold = long.Parse(temp.Attributes["gold"].Value);
				long plg = long.Parse(temp.Attributes["plg"].Value);
			}
		}
	}

	void OnclickBuyDiam()
	{
		OnClickClose();
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2,"2",null);
	}

	void ShowActiveInfo()//下新图片
	{
		// Local names are "active/" plus CalculateMD5Hash of each image address, so an address
		// seen before maps to the file already stored and the download is skipped.
		m_BackImg="active/"+m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activeInfo.ActiveImgAdd);
		m_GoToImg="active/"+m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activeInfo.GotoImgAdd);
		
		if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg)&&m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_GoToImg))
		{
			// When both files are present, the count is set to 2 and the callback raises it to 3,
			// which still passes its >= 2 check. Otherwise each download callback adds one.
			m_FinshNum=2;
			DownFinsh_CallBack("");
			Debug.Log("文件都存在直接显示："+m_BackImg);
			
		}
		else 
		{
			m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activeInfo.ActiveImgAdd,m_BackImg,DownFinsh_CallBack);
			m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activeInfo.GotoImgAdd,m_GoToImg,DownFinsh_CallBack);

		}
		
		// The 2000 by 2000 collider makes nearly the whole screen a go-to target, centred on
		// GotoInfo x and y. CloseBox takes its width and height from CloseInfo z and w.
		BtnBox.size=new Vector3(2000,2000,1);
		BtnBox.transform.localPosition=new Vector3(m_activeInfo.GotoInfo.x,m_activeInfo.GotoInfo.y,-1);//BtnBox可以点击不限范围
		CloseBox.size=new Vector3(m_activeInfo.CloseInfo.z,m_activeInfo.CloseInfo.w,1);//CloseBox bg图大小或很大关闭都行
		
		// CoinsInfo and PriceInfo hold position in x and y and scale in z and w. Types 1 and 2
		// show coins and price, types 4 and 5 show coins only, and type 3 leaves both labels empty
		// as Start set them.
		if(m_activeInfo.type == 1||m_activeInfo.type == 2)
		{
			Coins.transform.localScale=new Vector3(m_activeInfo.CoinsInfo.z,m_activeInfo.CoinsInfo.w,1);
			Coins.transform.localPosition=new Vector3(m_activeInfo.CoinsInfo.x,m_activeInfo.CoinsInfo.y,-2);
			Price.transform.localScale=new Vector3(m_activeInfo.PriceInfo.z,m_activeInfo.PriceInfo.w,1);
			Price.transform.localPosition=new Vector3(m_activeInfo.PriceInfo.x,m_activeInfo.PriceInfo.y,-2);
			
			// Coins must parse as an int; "1500000" becomes "1,500,000" under a culture that
			// groups digits with commas.
			Coins.text=int.Parse(m_activeInfo.Coins).ToString("n0");
			Price.text="$ "+m_activeInfo.Price;
		}
		if(m_activeInfo.type == 4||m_activeInfo.type == 5)
		{
			Coins.transform.localScale=new Vector3(m_activeInfo.CoinsInfo.z,m_activeInfo.CoinsInfo.w,1);
			Coins.transform.localPosition=new Vector3(m_activeInfo.CoinsInfo.x,m_activeInfo.CoinsInfo.y,-2);
			Coins.text=int.Parse(m_activeInfo.Coins).ToString("n0");
		}
		
	}
	
	private void DownFinsh_CallBack(string xml)
	{
		// Called once per finished download; the second call applies both textures to backImg and
		// BtnImg.
		m_FinshNum++;
		if(m_FinshNum >= 2)
		{
			Texture2D headTex = null;
			headTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(backImg,m_BackImg,headTex,"AllPngWH","active");
			headTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_GoToImg);
			m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BtnImg,m_GoToImg,headTex,"AllPngWH","active");
			// If loadingAnim is null, the method returns here before enabling the two sprites.
			if(loadingAnim!=null)
				loadingAnim.SetActive (false);
			else return;
			backImg.enabled=true;
			BtnImg.enabled=true;
		}

	}
	private void DisableLoading()
	{
		// Cancels any remaining scheduled call, so a direct call leaves no later hide pending.
		CancelInvoke("DisableLoading");
		loadingAnim.SetActive (false);
	}
}
