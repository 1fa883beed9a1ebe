/*
 * Switches the mission selection screen among four list types kept in V_NeedMissionType ("0" to
 * "3"). The click handlers set the type, toggle the category, back, lobby and VIP buttons, and
 * show ChangeEff; CloseAll then resets the slider target and scroll position and calls
 * InitMission. InitMission copies the matching source dictionaries into m_MissionDic and
 * ActivityWindowDic, picks the background and light effects, and rebuilds the mission boxes. After
 * 0.2 s, ReSetPos shows ChildRoot and lets Update slide the scroll bar toward
 * PhoneHelper.MissionBoxSliderValue. Whenever string id 50000 reads "101", MainButton stays
 * hidden.
 */
using UnityEngine;

public class ScencePanelController_pre : ViewBase
{
    public GameObject LianziHide;
    public UISprite[] buttonSprite;
    public GameObject MainButton;
    public GameObject BackButton;
    public GameObject BigChuanglian;
    public GameObject VipBg2;
    public GameObject LightEff;
    public GameObject LightEff2;
    public GameObject ChangeEff;
    public UISprite VipRoomButtomIdel;
    public GameObject VipButtom;
    public GameObject LobbyButton;
    public UISprite BackGround;
    public SelScenceMgr SelScenceMgrScr;
    public GameObject ChildRoot;
    public UIScrollBar ScrollBar;

    private string ComBgName = "big_bg";
    private string VipBgName = "big_bg_Vip";

    /// <summary>
    /// Set by ReSetPos and cleared by Update once the scroll bar reaches its target.
    /// </summary>
    private bool CanResetMissionBoxSlider;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        // Type "3" rebuilds the lists now and hides ChildRoot until InitMission's delayed
        // ReSetPos. Other types keep the current dictionaries and call ReSetPos at once.
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3")
        {
            //初始化
            if (m_ControlMgr.m_DBMgr.F_GetStrById(50000) != "101")
            {
                MainButton.SetActive(false);
            }
            VipRoomButtomIdel.enabled = false;
            VipButtom.SetActive(false);
            LobbyButton.SetActive(true);
            InitMission();
            ChildRoot.SetActive(false);
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.F_GetStrById(50000) != "101")
            {
                MainButton.SetActive(true);
            }
            // Type "0" shows the three category buttons; any other type shows the back button
            // instead.
            if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "0")
            {
                buttonSprite[0].gameObject.SetActive(true);
                buttonSprite[1].gameObject.SetActive(true);
                buttonSprite[2].gameObject.SetActive(true);
                BackButton.SetActive(false);
            }
            else
            {
                buttonSprite[0].gameObject.SetActive(false);
                buttonSprite[1].gameObject.SetActive(false);
                buttonSprite[2].gameObject.SetActive(false);
                BackButton.SetActive(true);
            }
            ReSetPos();
        }

        // Runs after both branches, so a "101" value always ends with MainButton hidden.
        if (m_ControlMgr.m_DBMgr.F_GetStrById(50000) == "101")
        {
            MainButton.SetActive(false);
        }
    }

    void ResetMissionBoxSlider()
    {
        CanResetMissionBoxSlider = true;
    }
    /// <summary>
    /// Raises scrollValue by the frame time, about 1 per second, until it reaches the stored
    /// target, then sets it exactly. Example: a target of 0.6 from 0 takes about 0.6 s. After
    /// CloseAll the target is 0, so the first frame already stops at 0.
    /// </summary>
    void Update()
    {
        if (CanResetMissionBoxSlider)
        {
            if (ScrollBar.scrollValue >= m_ControlMgr.m_PhoneHelper.MissionBoxSliderValue)
            {
                CanResetMissionBoxSlider = false;
                ScrollBar.scrollValue = m_ControlMgr.m_PhoneHelper.MissionBoxSliderValue;
            }
            else
            {
                ScrollBar.scrollValue += Time.deltaTime;
            }
        }
    }


    void CloseChangeEff()
    {
        ChangeEff.SetActive(false);
    }
    /// <summary>
    /// Sends ChangeSound "1" as the effect closes, pairing with the ChangeSound "0" sent when
    /// ClickHighLimit begins.
    /// </summary>
    void CloseChangeEff2()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
        ChangeEff.SetActive(false);
    }
    /// <summary>
    /// Toggles between type "3" and type "0". ChangeEff shows at once, CloseAll rebuilds the lists
    /// at 1.2 s while the effect is still shown, and CloseChangeEff2 hides it at 2.5 s. Entering
    /// type "3" leaves the category buttons as they were.
    /// </summary>
    public void ClickHighLimit()
    {
        m_ControlMgr.m_ResHelper.IconDownLoadNum = 0;
        m_ControlMgr.m_ResHelper.IconDownLoadStart = true;
        LianziHide.SetActive(true);
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T06", "08");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
        VipRoomButtomIdel.enabled = false;
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType != "3")
        {
            m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "3";
            VipButtom.SetActive(false);
            LobbyButton.SetActive(true);
            ChangeEff.SetActive(true);
            Invoke("CloseChangeEff2", 2.5f);
        }
        else
        {
            m_ControlMgr.m_ResHelper.IconDownLoadNum = 0;
            m_ControlMgr.m_ResHelper.IconDownLoadStart = true;
            m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "0";
            buttonSprite[0].gameObject.SetActive(true);
            buttonSprite[1].gameObject.SetActive(true);
            buttonSprite[2].gameObject.SetActive(true);
            BackButton.SetActive(false);
            VipButtom.SetActive(true);
            LobbyButton.SetActive(false);
            ChangeEff.SetActive(true);
            Invoke("CloseChangeEff2", 2.5f);
        }
        Invoke("CloseAll", 1.2f);
    }

    /// <summary>
    /// Types "1" (OnClickTour) and "2" (here) share one layout: category buttons hidden and back
    /// button shown. CloseAll rebuilds the lists at once, and the effect is hidden after 0.5 s.
    /// </summary>
    void OnClickJackpot()
    {
        m_ControlMgr.m_ResHelper.IconDownLoadNum = 0;
        m_ControlMgr.m_ResHelper.IconDownLoadStart = true;
        LianziHide.SetActive(false);
        m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "2";
        buttonSprite[0].gameObject.SetActive(false);
        buttonSprite[1].gameObject.SetActive(false);
        buttonSprite[2].gameObject.SetActive(false);
        BackButton.SetActive(true);
        ChangeEff.SetActive(true);
        Invoke("CloseChangeEff", 0.5f);
        CloseAll();

    }
    void OnClickTour()
    {
        m_ControlMgr.m_ResHelper.IconDownLoadNum = 0;
        m_ControlMgr.m_ResHelper.IconDownLoadStart = true;
        LianziHide.SetActive(false);
        buttonSprite[0].gameObject.SetActive(false);
        buttonSprite[1].gameObject.SetActive(false);
        buttonSprite[2].gameObject.SetActive(false);
        BackButton.SetActive(true);
        m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "1";
        ChangeEff.SetActive(true);
        Invoke("CloseChangeEff", 0.5f);
        CloseAll();

    }
    /// <summary>
    /// Returns the screen from type "1" or "2" to type "0". The early return skips all work when
    /// the category buttons already show.
    /// </summary>
    void OnClickFeatur()
    {
        //如果当前是返回键当前是 常规界面
        if (buttonSprite[0].gameObject.activeSelf)
            return;

        m_ControlMgr.m_ResHelper.IconDownLoadNum = 0;
        m_ControlMgr.m_ResHelper.IconDownLoadStart = true;
        LianziHide.SetActive(false);
        buttonSprite[0].gameObject.SetActive(true);
        buttonSprite[1].gameObject.SetActive(true);
        buttonSprite[2].gameObject.SetActive(true);
        BackButton.SetActive(false);
        m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "0";
        ChangeEff.SetActive(true);
        Invoke("CloseChangeEff", 0.5f);
        CloseAll();

    }
    /// <summary>
    /// Zeroes the stored slider target and the scroll bar before InitMission, so the list reopens
    /// at its start.
    /// </summary>
    void CloseAll()
    {
        m_ControlMgr.m_PhoneHelper.MissionBoxSliderValue = 0;
        // MainButton is shown for every type except "3", unless id 50000 reads "101".
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3")
        {
            if (m_ControlMgr.m_DBMgr.F_GetStrById(50000) != "101")
            {
                MainButton.SetActive(false);
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.F_GetStrById(50000) != "101")
            {
                MainButton.SetActive(true);
            }
        }
        ScrollBar.scrollValue = 0;
        InitMission();
        ChildRoot.SetActive(false);
    }
    /// <summary>
    /// Clear runs before the copies, so Add never meets a duplicate key from an earlier fill. Types
    /// "1" and "2" copy no activity windows, which leaves ActivityWindowDic empty. A value outside
    /// "0" to "3" leaves both dictionaries empty and the background unchanged.
    /// </summary>
    public void InitMission()
    {
        m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Clear();
        m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Clear();
        switch (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType)
        {
            case "0":
                foreach (int item in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0.Keys)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(item, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[item]);
                }
                foreach (int item in m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic0.Keys)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Add(item, m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic0[item]);
                }
                BackGround.spriteName = ComBgName;
                VipBg2.SetActive(false);
                LightEff.SetActive(true);
                LightEff2.SetActive(false);
                BigChuanglian.SetActive(false);
                break;
            case "1":
                foreach (int item in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1.Keys)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(item, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[item]);
                }
                BackGround.spriteName = ComBgName;
                VipBg2.SetActive(false);
                LightEff.SetActive(true);
                LightEff2.SetActive(false);
                BigChuanglian.SetActive(false);
                break;
            case "2":
                foreach (int item in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2.Keys)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(item, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[item]);
                }
                BackGround.spriteName = ComBgName;
                VipBg2.SetActive(false);
                LightEff.SetActive(true);
                LightEff2.SetActive(false);
                BigChuanglian.SetActive(false);
                break;
            case "3":
                foreach (int item in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3.Keys)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(item, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[item]);
                }
                foreach (int item in m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic3.Keys)
                {
                    m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Add(item, m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic3[item]);
                }
                // Only type "3" uses the VIP background, the second VIP layer, the second light
                // and BigChuanglian.
                BackGround.spriteName = VipBgName;
                VipBg2.SetActive(true);
                LightEff.SetActive(false);
                LightEff2.SetActive(true);
                BigChuanglian.SetActive(true);
                break;
        }
        // Resets the selected index and rebuilds the boxes, then moves the panel back to its
        // origin and restores a 1300 by 600 clip area centred on it, all before the delayed
        // ReSetPos.
        m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal = 0;
        SelScenceMgrScr.InitAllMissionBox();
        SelScenceMgrScr.gameObject.transform.localPosition = Vector3.zero;
        SelScenceMgrScr.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 1300, 600);
        Invoke("ReSetPos", 0.2f);
    }
    void ReSetPos()
    {
        // ChildRoot is shown first, then the slider animation is armed for Update.
        ChildRoot.SetActive(true);
        ResetMissionBoxSlider();
    }
}
