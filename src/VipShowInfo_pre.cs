/*
 * Runs a popup with three tabs: profile, badges and FAQ. Each HideX sprite marks its tab as
 * current, and one content object per tab is shown. Start fills the VIP progress panel from the
 * VIP database, then either plays a five-second level-up sequence (when F_ShowAlert passed "1") or
 * opens the profile tab directly. The profile tab's avatar picker shows ten icons per page across
 * maxPage pages, turned by buttons or by horizontal drags polled in Update. Tapping a slot places
 * a selection frame, and closing the picker applies that avatar, stores its number in PlayerPrefs
 * and posts it to the server. Slot 0 of page 0 can be the player's Facebook picture, fetched once
 * and cached to a file.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class VipShowInfo_pre : ViewBase, AlertHandler, EventHandler
{

    public GameObject PersonalMain;
    public GameObject InformationMain;
    public GameObject ChangeIconObj;
    public GameObject ChooseObj;
    public UILabel PageNum;
    public GameObject PageObj;
    public UITexture HeadIcon;
    public UITexture[] IconArr = new UITexture[10];
    public GameObject InformationObj;
    public GameObject VipObj;
    public GameObject PersonalObj;
    public GameObject Faq;
    public GameObject VipLvUp;
    public UISprite HidePersonal;
    public UISprite HideVip;
    public UISprite HideFaq;
    public UISlider VipExpSlider;
    public UISprite NowVipCard;
    public UISprite NextVipCard;
    public UILabel NowVipExp;
    public UILabel NextVipExp;
    public GameObject VipInfoLabelFather;
    public GameObject VipInfoLabelEffFather;
    public UISprite BeforVipCardEff;
    public UISprite NowVipCardEff;
    public GameObject FBButton;
    public UILabel FBCoins;
    public GameObject[] BadgeBody;

    private bool m_IsLvUp;
    /// <summary>
    /// Cached Facebook picture location; InfoIcon, SetInfo, Picture_Callback and ChangeFBIcon all
    /// read or write this one path.
    /// </summary>
    private string PathFile = "PlayerIcon/FBIcon.png";
    /// <summary>
    /// Found lazily on the object named "Camera" in OnClickProfile; icon changes toggle its coins
    /// icon only once it is set.
    /// </summary>
    private ScenceView ScenceViewObj;


    /// <summary>
    /// Seconds of holding between movement checks; with the 10-pixel threshold in TestTouchChoose,
    /// a move of 10 px or less within one such span turns no page.
    /// </summary>
    public float offsetTime = 0.1f;      
    private Vector2 lastPos;            
    private Vector2 currentPos;  
    /// <summary>
    /// Direction of the page turn made during the current press; it blocks a second turn the same
    /// way within one drag.
    /// </summary>
    private slideVector currentVector;
    private slideVector lastVector;
    private float timer;
    private enum slideVector
    {
        nullVector,
        left,
        right
    }
    /// <summary>
    /// Polls mouse button 0 each frame. Every offsetTime seconds it compares the pointer with the
    /// last sample: more than 10 px left goes to the previous page, more than 10 px right to the
    /// next.
    /// </summary>
    private void TestTouchChoose()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastPos = Input.mousePosition;
            currentPos = Input.mousePosition;
            timer = 0;
            // A new press is a new swipe, so one the same way as the last turns a page again.
            currentVector = slideVector.nullVector;
        }

        if (Input.GetMouseButton(0))
        {
            currentPos = Input.mousePosition;
            timer += Time.deltaTime;

            if (timer > offsetTime)
            {
                if (currentPos.x < lastPos.x - 10f)
                {
                    // A repeat in the same direction returns before lastPos and timer are reset,
                    // so the drag keeps being measured from where the page last turned and cannot
                    // turn twice the same way.
                    if(currentVector == slideVector.left)
                        return;
                    lastVector = slideVector.left;
                    currentVector = slideVector.left;
                    OnClickUpIcon();
                }
                if (currentPos.x > lastPos.x + 10f)
                {
                    if (currentVector == slideVector.right)
                        return;
                    lastVector = slideVector.right;
                    currentVector = slideVector.right;
                    OnClickNextIcon();
                }
                // Resetting the sample after each window means speed, not total distance, decides
                // a turn: 30 px left within one 0.1 s window turns a page, while 5 px per window
                // never does.
                lastPos = currentPos;
                timer = 0;
            }
        }



    }
    /// <summary>
    /// Two pages of ten slots, so icon names run from "0" to "19".
    /// </summary>
    private int maxPage = 2;
    public AudioClip huadong;
    /// <summary>
    /// True only while the avatar picker is open; Update polls swipes only then.
    /// </summary>
    bool beginChangeIcon = false;
    void Update()
    {
        if (beginChangeIcon)
        {
            TestTouchChoose();
        }
    }

    /// <summary>
    /// Each tab handler acts only when its HideX sprite is off, meaning the tab is not already
    /// current. It then marks itself and shows just its own content object; the badges tab refills
    /// its entries on every such switch.
    /// </summary>
    void OnClickBadges()
    {
        if (!HideVip.enabled)
        {
            SetBadge();
            HideFaq.enabled = false;
            HidePersonal.enabled = false;
            HideVip.enabled = true;
            Faq.SetActive(false);
            PersonalObj.SetActive(false);
            VipObj.SetActive(true);
        }
    }

    void OnClickFaq()
    {
        if (!HideFaq.enabled)
        {
            HideFaq.enabled = true;
            HidePersonal.enabled = false;
            HideVip.enabled = false;
            Faq.SetActive(true);
            PersonalObj.SetActive(false);
            VipObj.SetActive(false);
        }
    }
    void OnClickProfile()
    {
        if (!HidePersonal.enabled)
        {
            HideFaq.enabled = false;
            HidePersonal.enabled = true;
            HideVip.enabled = false;
            Faq.SetActive(false);
            PersonalObj.SetActive(true);
            VipObj.SetActive(false);
        }
        // Runs even when the profile tab is already current: the picker returns to page 0 and its
        // icons reload.
        page = 0;
        InfoIcon();

        if (ScenceViewObj == null)
        {
            if (GameObject.Find("Camera").GetComponent<ScenceView>())
            {
                ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
            }
        }
    }

    private GameObject ChooseKuangObj;
    /// <summary>
    /// Index 0 to 9 of the slot tapped on the current page, or -1 for no pick; opening the picker
    /// and turning a page both reset it.
    /// </summary>
    private int ChooseIconNum = -1;
    void OnClickIcon0()
    {
        ChooseIconNum = 0;
        ChooseKuang();
    }
    void OnClickIcon1()
    {
        ChooseIconNum = 1;
        ChooseKuang();
    }
    void OnClickIcon2()
    {
        ChooseIconNum = 2;
        ChooseKuang();
    }
    void OnClickIcon3()
    {
        ChooseIconNum = 3;
        ChooseKuang();

    }
    void OnClickIcon4()
    {
        ChooseIconNum = 4;
        ChooseKuang();

    }
    void OnClickIcon5()
    {
        ChooseIconNum = 5;
        ChooseKuang();

    }
    void OnClickIcon6()
    {
        ChooseIconNum = 6;
        ChooseKuang();

    }
    void OnClickIcon7()
    {
        ChooseIconNum = 7;
        ChooseKuang();

    }
    void OnClickIcon8()
    {
        ChooseIconNum = 8;
        ChooseKuang();

    }
    void OnClickIcon9()
    {
        ChooseIconNum = 9;
        ChooseKuang();
    }
    /// <summary>
    /// Keeps at most one selection frame by destroying the old one first. SetParent keeps the world
    /// transform by default, so the new copy's local scale and position are reset to sit at the
    /// chosen icon's parent origin.
    /// </summary>
    void ChooseKuang()
    {
        if (ChooseKuangObj != null)
        {
            Destroy(ChooseKuangObj);
            ChooseKuangObj = null;
        }

        ChooseKuangObj = Instantiate(ChooseObj) as GameObject;
        ChooseKuangObj.transform.SetParent(IconArr[ChooseIconNum].transform.parent);
        ChooseKuangObj.transform.localScale = Vector3.one;
        ChooseKuangObj.transform.localPosition = Vector3.zero;
    }

    void OnClickNextIcon()
    {
        // With maxPage 2 the last page is index 1, so next does nothing there; the slide sound
        // plays only when the effects setting is nonzero.
        if (page == maxPage - 1)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(huadong, false);
        }
        page++;
        InfoIcon();
    }

    void OnClickUpIcon()
    {

        // Previous does nothing on the first page, mirroring the bound in OnClickNextIcon.
        if (page == 0)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(huadong, false);
        }
        page--;
        InfoIcon();
    }
    private int page = 0;
    /// <summary>
    /// Loads ten icon textures for the current page, named by global index: on page 1, slot 3 loads
    /// "Icon/13".
    /// </summary>
    private void InfoIcon()
    {
        for (int i = 0; i < 10; i++)
        {

            string prefabName = (i + page * 10).ToString();
            // Only page 0 slot 0 may show the cached Facebook picture, and only when logged in
            // with the file present; otherwise it loads "Icon/0" like any other slot.
            if (prefabName == "0" && m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin && m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(PathFile))
            {
                IconArr[0].material.mainTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(PathFile);
            }
            else
            {
                IconArr[i].material.mainTexture = Resources.Load("Icon/" + prefabName) as Texture2D;
            }

        }
        PageNum.text = (page + 1).ToString() + "/" + maxPage.ToString();
        // Deactivating then activating PageObj runs its disable and enable callbacks again.
        PageObj.SetActive(false);
        PageObj.SetActive(true);

        // Turning the page drops any pick, since ChooseIconNum is relative to the page and would
        // otherwise point at a slot on the new one.
        if (ChooseKuangObj != null)
        {
            Destroy(ChooseKuangObj);
            ChooseKuangObj = null;
            ChooseIconNum = -1;
        }
    }

	void OnClickFb(){
		m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
	}
	
    /// <summary>
    /// The picker opens with no pick, so closing it without a tap leaves the avatar unchanged.
    /// </summary>
    void OnClickChangeIcon()
    {
        ChooseIconNum = -1;
        ChangeIconObj.SetActive(true);
        beginChangeIcon = true;
    }

    void OnClickChangeIconClose()
    {
        // SetIcon must run before page is reset to 0, since it combines ChooseIconNum with the
        // current page.
        if(ChooseIconNum != -1)
            SetIcon();

        ChangeIconObj.SetActive(false);
        page = 0;
        InfoIcon();
        beginChangeIcon = false;
    }

    void SetIcon()
    {
        // Slot 0 of page 0 goes through the Facebook path in SetInfo; every other pick loads its
        // numbered icon.
        if (ChooseIconNum == 0 && page == 0)
        {
            SetInfo();
        }
        else
        {
            ChangeIcon((ChooseIconNum + page * 10).ToString());
        }

        SendChooseIconNum();

    }

    private void SendChooseIconNum()
    {
        Hashtable newArgsHt = new Hashtable();
        // The server receives the global index: slot 3 on page 1 gives 13, and slot 0 on page 0
        // sends 0 even when the Facebook picture is shown.
        newArgsHt.Add("avatar", (ChooseIconNum + page * 10));

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("updateAvatar", newArgsHt, null, false);
    }

    /// <summary>
    /// When logged in without a cached file, the default icon "0" is shown at once, and the 512x512
    /// picture request replaces it later through Picture_Callback.
    /// </summary>
    void SetInfo()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (!m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(PathFile))
            {
                ChangeIcon("0");
                Facebook.Unity.FB.API(FBHelper.GetPictureURL(m_ControlMgr.m_DBMgr.m_LvDB.InformationFBID, 512, 512, null), Facebook.Unity.HttpMethod.GET, Picture_Callback);
            }
            else
            {
                ChangeFBIcon();
            }
        }
        else
        {
            ChangeIcon("0");
        }
    }

    void Picture_Callback(Facebook.Unity.IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            ChangeIcon("0");
            return;
        }

        // When HeadIcon reads null the callback stops without saving the picture, so a later
        // SetInfo requests it again.
        if (HeadIcon == null)
            return;

        m_ControlMgr.m_ResHelper.F_SaveImgFromTexture(PathFile, result.Texture);
        ChangeFBIcon();

    }

    /// <summary>
    /// Shows the cached Facebook picture and stores "0" as the avatar, the same value as the
    /// default icon. It differs from ChangeIcon("0") in skipping the resource check and in closing
    /// the ScenceView coins icon instead of opening it.
    /// </summary>
    public void ChangeFBIcon()
    {
        Texture2D PlayerIcon = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(PathFile);

        HeadIcon.material.mainTexture = PlayerIcon;
        HeadIcon.transform.localScale = new Vector3(185, 185, 1);

        HeadIcon.gameObject.SetActive(false);
        HeadIcon.gameObject.SetActive(true);
        if (ScenceViewObj != null)
        {
            ScenceViewObj.CoinsIconOpen(false);
        }
        PlayerPrefs.SetString("PlayIconNum", "0");
        PlayerPrefs.Save();
        Debug.Log("头像加载完成");
    }

    public void ChangeIcon(string PrefabName)
    {
        // A name with no Icon resource keeps the previous texture, yet the name is still saved to
        // PlayerPrefs below.
        if(Resources.Load("Icon/" + PrefabName) != null)
        {
            HeadIcon.material.mainTexture = Resources.Load("Icon/" + PrefabName) as Texture2D;  
        }
        HeadIcon.transform.localScale = new Vector3(185, 185, 1);

        HeadIcon.gameObject.SetActive(false);
        HeadIcon.gameObject.SetActive(true);
        if (ScenceViewObj != null)
        {
            // Only the default icon "0" opens the ScenceView coins icon; any other avatar closes
            // it.
            if (PrefabName == "0")
            {
                ScenceViewObj.CoinsIconOpen(true);
            }
            else
            {
                ScenceViewObj.CoinsIconOpen(false);
            }
        }

        PlayerPrefs.SetString("PlayIconNum", PrefabName);
        PlayerPrefs.Save();
        Debug.Log("头像加载完成");
    }



    /// <summary>
    /// Start reads this flag, so it takes effect only when set before Start runs. "1" requests the
    /// level-up sequence; anything else, null included, gives the plain view.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "1")
            m_IsLvUp = true;
        else
            m_IsLvUp = false;
    }

    /// <summary>
    /// A close from the alert manager takes the same path as the close button, after safeUseDB.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    VIPDB.VIPInfo m_NowVip;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_NowVip = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo;

        SetPersonal();

        // The level-up sequence clears the database flag and shows the before and after cards for
        // five seconds; AfterVipLvUp then opens the normal view.
        if (m_IsLvUp)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLvUp = false;
            // Card sprites are numbered from 1, so VIP level 0 uses "VIP_1".
            BeforVipCardEff.spriteName = "VIP_" + (m_NowVip.VipLevelBefor + 1);
            NowVipCardEff.spriteName = "VIP_" + (m_NowVip.VipLevel + 1);
            VipLvUp.SetActive(true);
            Invoke("AfterVipLvUp", 5);
        }
        else
        {
            InformationObj.SetActive(true);
            OnClickProfile();
        }
    }
    /// <summary>
    /// Hides InformationMain and PersonalMain, then shows InformationObj with its scale tween
    /// enabled before opening the profile tab.
    /// </summary>
    void AfterVipLvUp()
    {
        InformationMain.SetActive(false);
        PersonalMain.SetActive(false);
        InformationObj.GetComponent<TweenScale>().enabled = true;
        InformationObj.SetActive(true);
        OnClickProfile();
    }
    /// <summary>
    /// Fills BadgeBody[i] from badge entry i, so the list must not be longer than BadgeBody. The
    /// icon sprite is "Cj_" plus the type; a type outside 1 to 5 leaves Name and Title as they
    /// were.
    /// </summary>
    void SetBadge()
    {
        for(int i = 0; i <m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList.Count; i++)
        {
            switch(m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].type)
            {
                case 1:
                        BadgeBody[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = "Cj_"+ m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].type;
                        BadgeBody[i].transform.Find("Name").GetComponent<UILabel>().text = "Level Up";
                        BadgeBody[i].transform.Find("Title").GetComponent<UILabel>().text = "Level up to "+ m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint;
                    break;
                case 2:
                    BadgeBody[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = "Cj_" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].type;
                    BadgeBody[i].transform.Find("Name").GetComponent<UILabel>().text = "Win Tournaments";
                    BadgeBody[i].transform.Find("Title").GetComponent<UILabel>().text = "Win Prizes in "+ m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint + " Tournaments";
                    break;
                case 3:
                    BadgeBody[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = "Cj_" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].type;
                    BadgeBody[i].transform.Find("Name").GetComponent<UILabel>().text = "Win Free Spins";
                    BadgeBody[i].transform.Find("Title").GetComponent<UILabel>().text = "Win "+ m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint + " Free Spins";
                    break;
                case 4:
                    BadgeBody[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = "Cj_" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].type;
                    BadgeBody[i].transform.Find("Name").GetComponent<UILabel>().text = "Win 5 Of A Kinds";
                    BadgeBody[i].transform.Find("Title").GetComponent<UILabel>().text = "Win "+ m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint + " 5 Of A Kinds";
                    break;
                case 5:
                    BadgeBody[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = "Cj_" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].type;
                    BadgeBody[i].transform.Find("Name").GetComponent<UILabel>().text = "Win Big Wins";
                    BadgeBody[i].transform.Find("Title").GetComponent<UILabel>().text = "Win "+ m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint + " Win Big Wins";
                    break;
            }

            // Level 0 shows progress with a half-grey icon. A nonzero level with nextPoint 0
            // counts as complete: the bar is full, the counters are cleared and Title is
            // overwritten. Otherwise point 3 and nextPoint 10 give a 0.3 bar and "(3/10)".
            if (m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].lvl == 0)
            {
                BadgeBody[i].transform.Find("Lv").GetComponent<UILabel>().text = "Lv 0";
                BadgeBody[i].transform.Find("ExpBar").GetComponent<UISlider>().sliderValue = ((float)m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].point / (float)m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint);
                BadgeBody[i].transform.Find("Label").GetComponent<UILabel>().text = "(" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].point + "/" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint + ")";
                // The "n0" format groups digits by the current culture, e.g. 50000 shows as
                // "$50,000" under en-US.
                BadgeBody[i].transform.Find("Bonus").GetComponent<UILabel>().text = "$"+ m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].bonus.ToString("n0");
                BadgeBody[i].transform.Find("Icon").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f,1);
            }
            else if(m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint == 0)
            {
                BadgeBody[i].transform.Find("Lv").GetComponent<UILabel>().text = "Lv " + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].lvl;
                BadgeBody[i].transform.Find("ExpBar").GetComponent<UISlider>().sliderValue = 1f;
                BadgeBody[i].transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
                BadgeBody[i].transform.Find("Bonus").GetComponent<UILabel>().text = string.Empty;
                BadgeBody[i].transform.Find("Title").GetComponent<UILabel>().text = "Completed!";
            }
            else
            {
                BadgeBody[i].transform.Find("Lv").GetComponent<UILabel>().text = "Lv " + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].lvl;
                BadgeBody[i].transform.Find("ExpBar").GetComponent<UISlider>().sliderValue = ((float)m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].point / (float)m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint);
                BadgeBody[i].transform.Find("Label").GetComponent<UILabel>().text = "(" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].point + "/" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].nextPoint + ")";
                BadgeBody[i].transform.Find("Bonus").GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_LvDB.BadgesInfoList[i].bonus.ToString("n0");
            }

        }
    }
    /// <summary>
    /// Fills the VIP panel. Each VipPowerDic value is split on '_' and field 0 is skipped. Fields 1
    /// to 6 are fractions shown as percentages in label "Label{key}_{i}", and fields from 7 on are
    /// sprite names for the same label names.
    /// </summary>
    void SetPersonal()
    {
        if (!m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            FBButton.SetActive(true);
            // V_fbShowBonus is parsed as a whole number and shown grouped, e.g. "20000" as
            // "20,000" under en-US.
            FBCoins.text = int.Parse( m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
        }
        foreach (int key in m_NowVip.VipPowerDic.Keys)
        {
            string[] Power = m_NowVip.VipPowerDic[key].Split('_');
            for (int i = 1; i < Power.Length; i++)
            {
                if (i < 7)
                {
                    string s = "Label" + key + "_" + i;
                    // Fields 4 and 6 get two leading spaces for every key except 0.
                    if (i == 4 || i == 6)
                    {
                        if (key != 0)
                        {
                            // Invariant culture reads '.' as the decimal point whatever the device
                            // locale, so "0.5" shows as "50%".
                            VipInfoLabelFather.transform.Find(s).GetComponent<UILabel>().text = "  " + (float.Parse(Power[i], CultureInfo.InvariantCulture) * 100).ToString() + "%";
                        }
                        else
                        {
                            VipInfoLabelFather.transform.Find(s).GetComponent<UILabel>().text = (float.Parse(Power[i], CultureInfo.InvariantCulture) * 100).ToString() + "%";
                        }
                    }
                    else
                    {
                        VipInfoLabelFather.transform.Find(s).GetComponent<UILabel>().text = (float.Parse(Power[i], CultureInfo.InvariantCulture) * 100).ToString() + "%";
                    }
                }
                else
                {
                    string s = "Label" + key + "_" + i;
                    VipInfoLabelFather.transform.Find(s).GetComponent<UISprite>().spriteName = Power[i];
                }
            }
        }

        // Only the child named for the current level, e.g. "VIP2", is switched on here; the others
        // keep their state.
        VipInfoLabelEffFather.transform.Find("VIP" + m_NowVip.VipLevel).gameObject.SetActive(true);

        NowVipExp.text = m_NowVip.VipPoint.ToString("n0");
        // Shows the points left until the next level's threshold, e.g. 3000 - 1500 = 1500.
        NextVipExp.text = (m_NowVip.VipLevelUpExp[m_NowVip.VipLevel + 1] - m_NowVip.VipPoint).ToString("n0");
        // Example: thresholds 1000 and 3000 with 1500 points give (1500-1000)/(3000-1000) = 0.25.
        VipExpSlider.sliderValue = (float)(m_NowVip.VipPoint - m_NowVip.VipLevelUpExp[m_NowVip.VipLevel]) / (float)(m_NowVip.VipLevelUpExp[m_NowVip.VipLevel + 1] - m_NowVip.VipLevelUpExp[m_NowVip.VipLevel]);
        // A bar between 0 and 0.1 is raised to 0.1, so 0.04 becomes 0.1, while exactly 0 stays
        // empty.
        if (VipExpSlider.sliderValue > 0 && VipExpSlider.sliderValue < 0.1f)
        {
            VipExpSlider.sliderValue = 0.1f;
        }
        // Current and next cards are one and two above the level, e.g. level 2 shows VIP_3 and
        // VIP_4.
        NowVipCard.spriteName = "VIP_" + (m_NowVip.VipLevel + 1);
        NextVipCard.spriteName = "VIP_" + (m_NowVip.VipLevel + 2);
    }

    /// <summary>
    /// The Esc handler is unregistered before forgo is reported, so a later Esc event no longer
    /// reaches this view.
    /// </summary>
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    /// <summary>
    /// The shop alert is requested before this popup closes itself.
    /// </summary>
    void OnClickOpenShop()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty, false);
        OnClickClose();
    }

}
