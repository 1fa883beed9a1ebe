/*
 * Runs a pop-up settings menu whose buttons open alerts, store pages or purchases. OnClickSet
 * toggles the panel, and opening it calls TSOnEnable. That plays the scale tween forward, sets the
 * sound icon from the background volume and decides whether to show the new-mail mark. Most
 * buttons close the menu by playing the tween backward, and TSPlayEnd then hides it through
 * OnClickSet once the scale reaches zero. Each button has a press and release pair that shows and
 * hides its highlight sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingSelPanel_pre : ViewBase
{
    public GameObject SettingBg;
    public GameObject SettingEff;
    public UILabel RateUsLab;
    // Use this for initialization
    void Start()
    {
        // The rate button gets localised text when m_GooglePlayAdd is set and a fixed label
        // otherwise. OnClickRate branches on the same test.
        if (m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
        {
            RateUsLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10054);
        }
        else
        {
            RateUsLab.text = "PIGGY";
        }
    }

    void TSOnEnable()
    {
        // The tween opens from a scale of 0.1, which TSPlayEnd restores after closing. A reset is
        // needed only when the panel opens from some other scale.
        if (TS.transform.localScale.x != 0.1f)
        {
            TS.Reset();
        }
        TS.Play(true);

        if (m_ControlMgr.m_SoundMgr.V_BGSoundVolume > 0)
        {
            m_IsSoundOpen = true;
        }
        else
        {
            m_IsSoundOpen = false;
        }

        if (m_IsSoundOpen)
        {
            SoundBG.spriteName = m_OnSet;
        }
        else
        {
            SoundBG.spriteName = m_OffSet;
        }

        // V_NewsTime holds the time the inbox was last opened as
        // year_month_day_hour_minute_second, the format that OnClickInBox writes.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0)
        {
            List<int> dateInt = new List<int>();
            string[] tempStr = m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime.Split('_');
            // A first field of "0" shows the mark at once and skips the date comparison.
            if (tempStr[0] == "0")
            {
                IsNewInBox.enabled = true;
                return;
            }
            foreach (string ss in tempStr)
            {
                dateInt.Add(int.Parse(ss));
            }
            for (int i = 0; i < tempStr.Length; i++)
            {
                dateInt.Add(int.Parse(tempStr[i]));
            }
            // Only the first six entries are read, as year, month, day, hour, minute and second.
            DateTime temp = new DateTime(dateInt[0], dateInt[1], dateInt[2], dateInt[3], dateInt[4], dateInt[5]);

            // Index 0 of the news list supplies the date compared against the last opening.
            tempStr = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex(0).NewsTime.Split('_');
            dateInt.Clear();
            foreach (string ss in tempStr)
            {
                dateInt.Add(int.Parse(ss));
            }
            for (int i = 0; i < tempStr.Length; i++)
            {
                dateInt.Add(int.Parse(tempStr[i]));
            }
            DateTime temp2 = new DateTime(dateInt[0], dateInt[1], dateInt[2], dateInt[3], dateInt[4], dateInt[5]);
            // The mark shows when the newest mail came after the inbox was last opened.
            IsNewInBox.enabled = temp2 > temp;
        }
    }

    public UISprite InBoxSelPic;
    void OnPressInBox()
    {
        InBoxSelPic.enabled = true;
    }
    void OnReleaseInBox()
    {
        InBoxSelPic.enabled = false;
    }
    void OnClickInBox()
    {

        // Opening the inbox stamps the current local time into V_NewsTime. TSOnEnable then keeps
        // the mark hidden until an item with a later time is at index 0.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0)
        {
            IsNewInBox.enabled = false;
            DateTime dt_now = System.DateTime.Now;
            List<int> dateInt = new List<int>();
            dateInt.Add(dt_now.Year);
            dateInt.Add(dt_now.Month);
            dateInt.Add(dt_now.Day);
            dateInt.Add(dt_now.Hour);
            dateInt.Add(dt_now.Minute);
            dateInt.Add(dt_now.Second);
            string temp = string.Empty;
            // Fields are joined with underscores and are not zero-padded. int.Parse in TSOnEnable
            // reads them back either way.
            for (int i = 0; i < dateInt.Count; i++)
            {
                temp += dateInt[i].ToString();
                if (i < dateInt.Count - 1)
                {
                    temp += "_";
                }
            }
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime = temp;
        }
        
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InBoxInfo, string.Empty, null);
        TS.Play(false);
    }

    public UISprite SettingPic;
    void OnPressSetting()
    {
        SettingPic.enabled = true;
    }
    void OnReleaseSetting()
    {
        SettingPic.enabled = false;
    }
    void OnClickSetting()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SettingGame, string.Empty, null);
        TS.Play(false);
    }
    public UISprite RatePic;
    void OnPressRate()
    {
        RatePic.enabled = true;
    }
    void OnReleaseRate()
    {
        RatePic.enabled = false;
    }
    void OnClickRate()
    {
        if (m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
        {
            m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
        }
        else
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null);
        }
        TS.Play(false);
    }
    public UISprite AboutPic;
    void OnPressAbout()
    {
        AboutPic.enabled = true;
    }
    void OnReleaseAbout()
    {
        AboutPic.enabled = false;
    }
    void OnClickAbout()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AboutUs, string.Empty, null);
        TS.Play(false);
    }

    public UISprite IsNewInBox;
    public UISprite QuitPic;
    void OnPressQuit()
    {
        QuitPic.enabled = true;
    }
    void OnReleaseQuit()
    {
        QuitPic.enabled = false;
    }
    void OnClickQuit()
    {
        TS.Play(false);
        m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuitConfirm, string.Empty, null);
    }

    public UISprite TrackPic;
    void OnPressTrack()
    {
        // Pressing this button starts the close tween already, before the click arrives.
        TrackPic.enabled = true;
        TS.Play(false);
    }
    void OnReleaseTrack()
    {
        TrackPic.enabled = false;
    }
    void OnClickTrack()
    {
        TS.Play(false);
    }

    public UISprite BUYPic;

    void OnPressBUY()
    {
        BUYPic.enabled = true;
    }
    void OnReleaseBUY()
    {
        BUYPic.enabled = false;
    }
    void OnClickBUY()
    {
        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay(0);
        TS.Play(false);
    }

    public UISprite FANPic;

    void OnPressFAN()
    {
        FANPic.enabled = true;
    }
    void OnReleaseFAN()
    {
        FANPic.enabled = false;
    }
    void OnClickFAN()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
        TS.Play(false);
    }

    public UISprite SoundBG;
    bool m_IsSoundOpen = false;

    /// <summary>
    /// Sprite names for the sound button in its on and off states.
    /// </summary>
    string m_OnSet = "SetNo";
    string m_OffSet = "SetOf";
    void OnClickSound()
    {
        // One toggle drives both music and effects. The saved settings and the SoundMgr volumes
        // are all set to 1 or 0 together, and a ChangeSound event carrying "1" or "0" informs
        // other listeners.
        m_IsSoundOpen = !m_IsSoundOpen;

        if (m_IsSoundOpen)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 1;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 1;

            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 0;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 0;

            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }

        if (m_IsSoundOpen)
        {
            SoundBG.spriteName = m_OnSet;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1");
        }
        else
        {
            SoundBG.spriteName = m_OffSet;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0");
        }
    }

    void OnClickChangePF()
    {
    }

    private bool m_ShowSetting = false;
    public void OnClickSet()
    {
        // m_ShowSetting tracks whether the panel is visible. TSPlayEnd relies on it being true
        // when it calls this method to hide the panel.
        m_ShowSetting = !m_ShowSetting;

        if (m_ShowSetting)
        {
            TS.gameObject.SetActive(true);
            SettingEff.SetActive(true);
            SettingBg.SetActive(false);
            TSOnEnable();
        }
        else
        {
            TS.gameObject.SetActive(false);
            SettingEff.SetActive(false);
            SettingBg.SetActive(true);
        }
    }

    public TweenScale TS;

    public void OnClickClose()
    {
        TS.Play(false);
    }

    public void TSPlayEnd()
    {
        // A scale x of zero means the backward play has finished. The panel is then hidden and the
        // scale set to 0.1, the starting point that TSOnEnable expects.
        if (TS.transform.localScale.x == 0)
        {
            OnClickSet();
            TS.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        }
    }
}
