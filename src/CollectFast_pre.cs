/*
 * Shows or hides a turbo marker and a speed-up button according to the activity record that
 * SettingDB.F_GetDouble(9) returns, and reloads that record on ActiveOk. While the record has
 * CountTime above zero, Update checks every ten seconds for a resource file named by the MD5 hash
 * of the record's image address under "active/", and turns the marker on if the file exists. With
 * no record or no time left, it turns the marker off. MoneyNotEnoughAd events show the speed-up
 * button only while m_IfSpeedUp allows it, and SetInfoOn and SetInfoOff switch that flag.
 */
using UnityEngine;
using System.Collections;

public class CollectFast_pre : ViewBase,EventHandler
{
    public GameObject TruboIsOn;
    public GameObject SpeedUp;
    public BoxCollider CollBox;

    SettingDB.ActivityInfo m_LimitInfo;
    float m_Refresh = 0;
    bool m_IfSpeedUpCheck = false;
    /// <summary>
    /// Starts equal to m_checkPicTime, so the first Update already passes the check and the image
    /// test runs at once rather than ten seconds later.
    /// </summary>
    float m_checkPicTimeGo = 10;
    float m_checkPicTime = 10;
    string m_BackImg = string.Empty;
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(9);
    }
    float m_ChangeTimeGo = 10;
    float m_ChangeTime = 30;
    bool m_IfSpeedUp = true;
    void Update()
    {
        m_checkPicTimeGo += Time.deltaTime;
        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;
                if (m_Refresh >= 1)
                {
                    // Subtracting one instead of zeroing keeps the leftover fraction of a second.
                    m_Refresh--;
                }
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);

                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg) == true)
                    {
                        SetInfoOn();
                    }
                }
            }
            else
            {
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
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(9);
        }
        else if (EventId == EM_GAMEEVENT.MoneyNotEnoughAd)
        {
            // Parameter1 carries a view index as text, so the enum is cast to int and formatted
            // before comparing.
            if (Parameter1 == ((int)EM_GameViewIndext._PartyCollectionMachineView).ToString())
            {
                if (m_IfSpeedUp && !TruboIsOn.activeSelf)
                {
                    CollBox.enabled = true;
                    SpeedUp.SetActive(true);
                }
            }
            else if (Parameter1 == ((int)EM_GameViewIndext._MainView).ToString())
            {
                SpeedUp.SetActive(false);
            }
        }
    }

    public void SetInfoOn()
    {
        CollBox.enabled = true;
        TruboIsOn.SetActive(true);
        SpeedUp.SetActive(false);
        m_IfSpeedUp = false;
    }

    public void SetInfoOff()
    {
        // While the speed-up button is showing, its collider stays enabled so the button remains
        // clickable. The flag is reset only once the button is hidden.
        if (SpeedUp.activeSelf == false)
        {
            CollBox.enabled = false;
            m_IfSpeedUp = true;
        }
        TruboIsOn.SetActive(false);
    }

    void OnClick()
    {
    }
    void SyncMissionAndPay()
    {
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable.Add("box", "1");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo", hashtable, MissionAndPay_CallBack, false);
    }
    void MissionAndPay_CallBack(string xml)
    {
        m_ChangeTimeGo = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
    }

}
