/*
 * Drives the spin-mission panel: target counts, win target, a win progress slider and a
 * collectible bonus popup. HasCheckSpinMission refreshes the labels, and StartSpin closes the
 * popup. CanSpin starts the slider fill and checks the bonus, but only while
 * StartRewardTopCollectNum is zero. Collecting the bonus credits points, sends a coin event and
 * posts getTargetBonus. The callback then reloads the mission data, resets the slider and
 * refreshes the labels.
 */
using UnityEngine;
using System.Collections;

public class SpinMission_pre : ViewBase,EventHandler {

    public GameObject FatherObj;

    //bonus
    public GameObject bonusMainObj;
    public TweenScale bonusMainTs;
    public GameObject bonusCollect;

    public UILabel targetCount1;
    public UILabel targetCount2;
    public UILabel bonus;
    public UILabel targetWin;
    public UILabel Details;

    public UISlider sliderObj;

    bool canCollect;

    float NowWinsliderValue;

    bool canAddSliderValue;

	void Start () {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.HasCheckSpinMission, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if(EventId == EM_GAMEEVENT.HasCheckSpinMission)
        {
            CheckSpinMission();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            bonusMainTs.Play(false);
        }
        if (EventId == EM_GAMEEVENT.CanSpin && m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
        {
            canAddSliderValue = true;
            CheckBonus();
        }
    }

    void Update()
    {
        // A zero target skips the slider update entirely, which avoids dividing by zero.
        if(m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin != 0 && canAddSliderValue)
        {
            // For example, 3000 won of 10000 gives 0.3, and the slider climbs toward it at 0.2 per
            // second.
            NowWinsliderValue = m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_win * 1.0f / m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin * 1.0f;
            if (NowWinsliderValue > 0 && sliderObj.sliderValue < NowWinsliderValue)
            {
                sliderObj.sliderValue += Time.deltaTime * 0.2f;
            }
            else
            {
                // When the ratio is zero or the slider has caught up, the slider is set to the
                // ratio plus 0.01 and filling stops.
                sliderObj.sliderValue = NowWinsliderValue + 0.01f;
                canAddSliderValue = false;
            }
        }
    }

    void CheckBonus()
    {
        // The collect flag is stored as a string and compared with "true".
        if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_canCollect == "true")
        {
            // Opens the popup, which closes itself after five seconds.
            OnClickOpen();
            bonus.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus.ToString("n0");
            Details.gameObject.SetActive(false);
            bonusCollect.SetActive(true);
        }
        else
        {
            bonus.text = "0";
            bonusMainTs.Play(false);
            bonusCollect.SetActive(false);
            Details.gameObject.SetActive(true);
        }
    }

    void OnClickBonus()
    {
        Details.gameObject.SetActive(true);
        bonusMainTs.Play(false);
        bonusCollect.SetActive(false);
        // The bonus is credited locally before the server request is sent.
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus.ToString(), "true");
        System.Collections.Hashtable varPars = new System.Collections.Hashtable();
        varPars.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getTargetBonus", varPars, getTargetBonusCallBack, false);
    }

    void getTargetBonusCallBack(string xml)
    {
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission(xml);
        sliderObj.sliderValue = 0;
        CheckSpinMission();
    }

    void OnClickOpen()
    {
        bonusMainTs.Play(true);
        // Clicking again before the popup closes queues another delayed close. OnClickClose
        // cancels every pending one.
        Invoke("OnClickClose",5);
    }

    void OnClickClose()
    {
        CancelInvoke("OnClickClose");
        bonusMainTs.Play(false);
    }

    void CheckSpinMission()
    {
        FatherObj.SetActive(true);
        targetCount1.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_spinCount + "/" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetCount;
        targetCount2.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_spinCount + "/" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetCount;
        targetWin.text = ChangeKM(m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin);
        // The remaining amount is targetWin minus win. For example, 10000 − 3000 gives "Win
        // another 7,000 …".
        Details.text = string.Format("Win another {0} to add {1} to your prize", (m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin - m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_win).ToString("n0"), m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus.ToString("n0"));
    }

    /// <summary>
    /// Amounts of a million or more are cut to whole millions with "M", so 2,500,000 shows "2M".
    /// Smaller amounts use group separators, so 999,999 shows "999,999".
    /// </summary>
    public string ChangeKM(long money)
    {
        string dw = string.Empty;
        if(money/1000000 >= 1)
        {
            dw = "M";
        }
        else
        {
            dw = string.Empty;
        }

        if(dw == "M")
        {
            money /= 1000000;
            return money + dw;
        }
        else
        {
            return money.ToString("n0");
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
