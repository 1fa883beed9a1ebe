/*
 * Shows a rotating carousel of promotional panels for the propaganda entries tied to one level,
 * and acts on whichever panel is showing when it is clicked. InitWindows destroys the previous
 * panels, then creates a panel and an indicator dot for each matching SettingDB entry, and records
 * the type-0 entries that ActiveOk later reads. Update advances the carousel every ChangeTime
 * seconds through ChangeActivityPanel, which tweens panels, lights the matching dot and sets
 * NowClickNum; CloseOtherActivity hides the rest one second later. OnClick branches on the entry
 * type at NowClickNum, and a loading overlay covers purchases until PayOver arrives or a timeout
 * runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ActivityWindow_pre : ViewBase, EventHandler {
    public GameObject loading;
    /// <summary>
    /// Registers for ActiveOk and PayOver, so a finished payment can hide the loading overlay. Then
    /// it clears the propaganda-change flag, hides loading, calls SendDesc and schedules
    /// CancelSendDesc2 two seconds later.
    /// </summary>
    new public void Start() {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
		if(m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda=false;
		}

        DisableLoading();
		m_ControlMgr.m_PhoneHelper.SendDesc(888888);
		// Invoke looks the method up by this string, so renaming CancelSendDesc2 would quietly
		// stop the call.
		Invoke("CancelSendDesc2",2);
    }
	void CancelSendDesc2()
	{
		m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}
	/// <summary>
	/// Rebuilds m_ActiveIndex_List and m_activeInfo in step with m_current_intList, so position i
	/// in each list refers to the same propaganda entry. An entry with an empty PropagandaValue
	/// gets -1 and null, which keeps later positions aligned.
	/// </summary>
	public void ActiveOk()
	{
        if (m_current_intList.Count > 0)
        {
            m_activeInfo.Clear();
            m_ActiveIndex_List.Clear();
            for (int i = 0; i < m_current_intList.Count; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_current_intList[i]).PropagandaValue == string.Empty)
                {
                    m_ActiveIndex_List.Add(-1);
                    m_activeInfo.Add(null);
                }
                else
                {
                    // PropagandaValue is parsed as an int and passed to F_GetActiveByEidIndex;
                    // int.Parse throws FormatException on non-numeric text.
                    m_ActiveIndex_List.Add(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByEidIndex(int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_current_intList[i]).PropagandaValue)));
                    // The stored index minus one selects the activity, e.g. a stored 3 reads
                    // F_GetActiveByIndex(2).
                    m_activeInfo.Add(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(m_ActiveIndex_List[i] - 1));
                }
            }
        }
	}
    /// <summary>
    /// Only PayOver has an effect here, hiding the overlay that OnClick showed for a purchase; the
    /// ActiveOk branch takes no action.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {

        }
        else if (EventId == EM_GAMEEVENT.PayOver)
        {
            DisableLoading();
        }
    }
    new public void Update() {
        // The carousel timer runs only while panels exist. Resetting to 0 rather than subtracting
        // drops the overshoot, so a frame at 5.03 s starts the next interval at 0.
        if (m_ActivityPanelList.Count > 0) {
            ChangeTimeGo += Time.deltaTime;
            if (ChangeTimeGo > ChangeTime) {
                ChangeTimeGo = 0;
                ChangeActivityPanel();
            }
        }
		// The timer started by a type-9 click clears the two GoogleNum values stored in SettingDB
		// after m_UrlTime (2 s).
		if(m_IfStartUrl)
		{
			m_UrlGo+=Time.deltaTime;
			if(m_UrlGo>=m_UrlTime)
			{
				m_IfStartUrl=false;
				m_UrlGo=0;
				m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = string.Empty;	
			}
		}

    }
    //创建活动图片窗口
    private int m_ActivityWindowNum;
    
    /// <param name="AfterId">通关多少关后出现活动窗口</param>
    public void InitWindows(int AfterId) {
        // Destroys the earlier panels and dots and resets m_ActivityWindowNum and m_NowIndex, so
        // each call starts a fresh carousel.
        ClearAllPanel();

        // Position comes from the ActivityWindowDic entry keyed by AfterId; a missing key throws
        // KeyNotFoundException.
        transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic[AfterId].IconPosX, m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic[AfterId].IconPosY, 0);
        transform.localScale = Vector3.one;
        m_current_intList.Clear();
        m_Dic.Clear();
        // Keeps only the entries whose afterLevelId equals AfterId. A type-0 entry's index goes
        // into m_current_intList, and m_Dic maps that index to its list position, e.g. entries 2
        // and 5 give {2:0, 5:1}.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_SettingDB.V_PropagandaInfoNum; i++) {
            m_PropagandaInfo=m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(i);
            if (m_PropagandaInfo.afterLevelId != AfterId) {
                continue;
            }

            //创建活动图片
            CreatActivityPanel(i, m_PropagandaInfo.Id, m_PropagandaInfo.type, m_PropagandaInfo.PropagandaImg, m_PropagandaInfo.randomPurchases);
            if (m_PropagandaInfo.type == 0) {
                m_current_intList.Add(i);
                m_Dic.Add(i, m_current_intList.Count - 1);
            } else if (m_PropagandaInfo.type == 9) {
                // A type-9 value is split on '_', and its first part labels the panel; OnClick
                // later reads parts 1 and 2 of the same value.
                string[] updateVer = m_PropagandaInfo.PropagandaValue.Split('_');
                // Labels the last panel in the list, which is the one just created only if
                // CreatActivityPanel found an ActivityPanel_pre on it.
                m_ActivityPanelList[m_ActivityPanelList.Count - 1].InitLab(updateVer[0]);
            }
            if (m_PropagandaInfo.type == 0) {
                m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_PropagandaInfo.PropagandaValue);
            }
        }
		
				
		// Shifts the dot row 10 units left for each panel created, e.g. 3 panels put it at x =
		// -20.
		PointFt.transform.localPosition = new Vector3(10 - (m_ActivityWindowNum * 10), -230f, -50f);
		// Lights the first dot to match the panel CreatActivityPanel shows first; with no matching
		// entries PointList is empty and this index throws.
		PointList[0].GetComponent<UISprite>().spriteName="dianOn";
        return;
    }
    private SettingDB.PropagandaInfo m_PropagandaInfo;
    private SettingDB.PropagandaInfo m_PropagandaInfo2;
    //编辑器内替换
    public UnityEngine.Transform ActivityRoot;
    public UnityEngine.Transform PointFt;
    public UnityEngine.GameObject PointObj;
	private GameObject m_MovePoint;
	/// <summary>
	/// Position in m_ActivityPanelList of the next panel to show; ChangeActivityPanel advances and
	/// wraps it.
	/// </summary>
	private int m_NowIndex=0;
    /// <summary>
    /// 控制图片的滚动坐标
    /// </summary>
    List<Vector2> m_MovePointList = new List<Vector2>();
    /// <summary>
    /// 图片容器
    /// </summary>
    List<ActivityPanel_pre> m_ActivityPanelList = new List<ActivityPanel_pre>();
	List<GameObject> PointList = new List<GameObject>();
    List<SettingDB.ActivityInfo> m_activeInfo = new List<SettingDB.ActivityInfo>();
    /// <summary>
    /// Propaganda indices of type-0 entries in creation order; ActiveOk walks this list.
    /// </summary>
    List<int> m_current_intList = new List<int>();
    List<int> m_ActiveIndex_List = new List<int>();
    float[] m_PassTime;
    bool m_IfStartUrl = false;
    float m_UrlGo = 0;
    float m_UrlTime = 2f;
    System.Collections.Generic.Dictionary<int, int> m_Dic = new System.Collections.Generic.Dictionary<int, int>();
	int m_AmaZonType=0;//点击按钮类型
	string m_AmaZonPid="";
	bool  m_StartBuy=false;
    public GameObject ActivityPre;
    /// <summary>
    /// Seconds between carousel advances in Update.
    /// </summary>
    float ChangeTime = 5f;
    private float ChangeTimeGo = 0;
	/// <summary>
	/// Propaganda index of the panel now showing; OnClick reads the entry at this index. It is set
	/// when the first panel is created and on each rotation.
	/// </summary>
	int NowClickNum = 0;
	void OnClick()
	{
		switch(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).type){
        case 0://购买
			{
				// Outside the editors, shows the overlay and reschedules DisableLoading for 122 s,
				// so the overlay closes on PayOver or at that timeout. Cancelling first leaves
				// only one pending timeout.
				if(Application.platform!=RuntimePlatform.WindowsEditor&&Application.platform!=RuntimePlatform.OSXEditor)
				{
					loading.SetActive(true);
					CancelInvoke("DisableLoading");
					Invoke("DisableLoading", 122f);
				}
				Debug.LogError("2添加付费点的随机支付来了"+m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue);
				// Starts a purchase of the product named by PropagandaValue.
				m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 36);
            }
            break;
        case 10://OPEN URL 
            m_ControlMgr.m_PhoneHelper.canReLoad = false;
            Application.OpenURL(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue);
            break;
		//分享按钮
		case 11:
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null);
			m_ControlMgr.m_PhoneHelper.GetEventTrack("click_facebook", "CLICK", "UI", 1L);
			break;
        case 2:
            break;
		case 1:
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, string.Empty, null);
			break;
		case 3:
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CardInfo,"0",null);
			break;
		case 4:
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FirstPurch, string.Empty, null);
			break;
		case 5:
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FundInfo,"0",null);
			break;
		case 6:
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2,"0",null);
			break;

        //安卓 弹窗去购买
        case 7:
			{
				if(Application.platform!=RuntimePlatform.WindowsEditor&&Application.platform!=RuntimePlatform.OSXEditor)
				{
					loading.SetActive(true);
					CancelInvoke("DisableLoading");
					Invoke("DisableLoading", 122f);
				}
                // Same purchase path as type 0 but with a different last argument, followed by an
                // analytics event.
                m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 888888);
				m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1L);
            }
			break;//打开机台
		case 8:
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnClickMissionInWindow, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue, null);
            break;
        case 9:
            // The value is read as at least three '_'-separated parts, e.g. "A_12_U" gives version
            // "12" and URL "U"; fewer parts throw IndexOutOfRangeException.
            string[] updateVer = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue.Split('_');
            //请求打开
            {
                // Starts the Update timer that clears the stored GoogleNum values after two
                // seconds.
                m_IfStartUrl = true;
                m_UrlGo = 0;

                m_ControlMgr.m_PhoneHelper.IfGoogleBag = true;
                m_ControlMgr.m_PhoneHelper.canReLoad = false;
                m_ControlMgr.m_PhoneHelper.GoogleNum = updateVer[1];       //更新版本的 版本号
                m_ControlMgr.m_PhoneHelper.GoogleFileNum = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).Id;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = m_ControlMgr.m_PhoneHelper.GoogleNum;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = m_ControlMgr.m_PhoneHelper.GoogleFileNum;
                Application.OpenURL(updateVer[2]);
            }
            break;
		case 12:
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, "1", null);
			break;
        }
	}
    void DisableLoading() {
        // Cancels any pending timed call, so a timeout scheduled earlier cannot fire after the
        // overlay has already been hidden.
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }
    /// <summary>
    /// 创建活动窗体
    /// </summary>
    /// <param name="index"></param>
    /// <param name="type">0单一商品,1一级,3首充,4fund</param>
    /// <param name="image"></param>
	 void CreatActivityPanel(int index,string id, int type, string image,int value)
    {
		GameObject p = null;
        p = GameObject.Instantiate(ActivityPre) as GameObject;
        // The name carries the propaganda index after '_', and ChangeActivityPanel parses it back
        // with Split('_')[1], so the prefix must stay free of underscores.
        p.name = "ActivityPre_" + index;
        p.transform.parent = ActivityRoot.transform;
        p.transform.localPosition = Vector3.zero;
        p.transform.localScale = Vector3.one;
		
		// Points each UIButtonMessage on the panel at this object, so panel clicks reach OnClick
		// here.
		UIButtonMessage[] Messages = p.GetComponents<UIButtonMessage>();
		foreach(UIButtonMessage message in Messages){
			message.target = this.gameObject;
		}
		
        ActivityPanel_pre script = p.GetComponent<ActivityPanel_pre>();
        if (script != null)
		{
            script.InitActivityPanel(index,id, type, image, value);
			
            m_ActivityPanelList.Add(script);
			
			
			// A dot is added only when the panel has the script, which keeps PointList aligned
			// index for index with m_ActivityPanelList.
			GameObject pointTemp = GameObject.Instantiate(PointObj) as GameObject;
		    pointTemp.transform.SetParent(PointFt);
			pointTemp.transform.localScale = new Vector3(15f, 15f, 1);
						
			PointList.Add(pointTemp);
        }
		
        // Counts every instantiated panel, including one without the script; InitWindows uses the
        // count to place the dots.
        m_ActivityWindowNum++;
        // Panels start hidden. The first registered one is shown at once and becomes the click
        // target, so the window has content before the first rotation.
        p.SetActive(false);
		if(m_ActivityPanelList.Count==1)
		{
			m_ActivityPanelList[0].gameObject.SetActive(true);
			NowClickNum = index;
		}
    }
	void ChangeActivityPanel()
	{
        // With a single panel nothing rotates, and it stays as CreatActivityPanel left it.
        if (m_ActivityPanelList.Count == 1)
        {
            return;
        }
		// Pushes every panel back to z = 0 and turns every dot off before the current one is
		// chosen.
		for(int t=0;t<m_ActivityPanelList.Count;t++)
		{
            m_ActivityPanelList[t].gameObject.transform.localPosition = Vector3.zero;
			PointList[t].GetComponent<UISprite>().spriteName="dianOff";
		}
        if (m_NowIndex >= m_ActivityPanelList.Count)
        {
            m_NowIndex = 0;
        }
		PointList[m_NowIndex].GetComponent<UISprite>().spriteName="dianOn";
        
        // The outgoing panel is the one before m_NowIndex, wrapping to the last, e.g. with 3
        // panels showing index 0 tweens out panel 2.
        if (m_NowIndex != 0)
        {
            m_ActivityPanelList[m_NowIndex - 1].PlayTweenAnim(false);

        }else
        {
            m_ActivityPanelList[m_ActivityPanelList.Count - 1].PlayTweenAnim(false);
        }
		
        m_ActivityPanelList[m_NowIndex].gameObject.SetActive(true);

        m_ActivityPanelList[m_NowIndex].PlayTweenAnim(true);
		NowClickNum=int.Parse(m_ActivityPanelList[m_NowIndex].gameObject.name.Split('_')[1]);
        // z = -2 draws the incoming panel in front of the outgoing one during the tween.
        m_ActivityPanelList[m_NowIndex].gameObject.transform.localPosition = new Vector3(0, 0, -2);
		
        m_NowIndex ++;
        
        if (m_NowIndex >= m_ActivityPanelList.Count)
        {
            m_NowIndex = 0;
        }
        // Hiding the other panels waits one second so both tweens can finish first.
        Invoke("CloseOtherActivity",1f);
    }
    void CloseOtherActivity()
    {
        // m_NowIndex has already advanced, so the panel just shown sits at m_NowIndex - 1, or at
        // the last position when m_NowIndex is 0. For example, with 3 panels, after showing 2 the
        // index wraps to 0 and only panel 2 stays active.
        for (int i = 0; i < m_ActivityPanelList.Count; i++)
        {
            if (m_NowIndex == 0)
            {
                if (i != m_ActivityPanelList.Count - 1)
                {
                    m_ActivityPanelList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                if (i != m_NowIndex - 1)
                {
                    m_ActivityPanelList[i].gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 销毁所有图片窗体
    /// </summary>
    void ClearAllPanel() {
        //清空上次的
        m_ActivityWindowNum = 0;
        // Resetting the carousel position here keeps ChangeActivityPanel from indexing past the
        // list that is being rebuilt.
        m_NowIndex = 0;
        if (m_ActivityPanelList.Count > 0) {
            for (int i = 0; i < m_ActivityPanelList.Count; i++) {
                Destroy(m_ActivityPanelList[i].gameObject);
            }
            m_ActivityPanelList.Clear();
        }
        for (int i = 0; i < PointList.Count; i++) {
            Destroy(PointList[i]);
        }
        PointList.Clear();
    }
    void OnDestroy() {
        // Removes this object's event registrations so the event manager stops calling a destroyed
        // view.
        UnregisterObjEvent(this);
    }
}
