/*
 * Controls a timed reward-video button and the piggy shown while the button is hidden. Start reads
 * three times from interstitialArr and registers for MoneyNotEnoughAd events, whose handler sets
 * the HasFirstNoOffersYesAD flag that gates the button. Update then cycles: while no free spins
 * remain an open timer runs and the button appears when it expires. After a further delay a
 * countdown label starts, and when the countdown reaches the close time the button hides and the
 * piggy returns. OnClick opens the video alert with a placement that depends on which objects are
 * present.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

public class VideoCoins_pre : ViewBase, EventHandler {

    public GameObject SpeedUp;
    public GameObject SpeedUpPig;
    public UILabel SpeedUpCloseLabel;
    public BoxCollider VideoCoins;
    private float SpeedOpenTimeGo;
    private float SpeedOpenTime;
    private float SpeedCloseTimeGo;
    private float SpeedCloseTime;
    private float SpeedLabelTimeGo;
    private float SpeedLabelTime;

    private void Start() {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);
        if (m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr != null) {
            // The open timer starts 10 seconds short of the interval, so the first showing comes
            // after 10 seconds. With interstitialArr[2] of "60", the button appears at 10 s and
            // then every 60 s. float.Parse uses the current culture and throws on bad text.
            SpeedOpenTimeGo = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr[2]) - 10;
            SpeedOpenTime = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr[2]);
            SpeedLabelTime = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr[1]);
            SpeedCloseTime = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr[0]);
        }
    }

    private void Update() {
        // IsADgame is compared as text, so only the exact string "true" enables the cycle.
        if (m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr != null && SpeedUp != null && SpeedUpCloseLabel != null && m_ControlMgr.m_PhoneHelper.IsADgame == "true") {
            if (SpeedUp.activeSelf == false) {
                // The open timer runs only outside free spins; during free spins it pauses rather
                // than resets.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0) {
                    // 计算开关广告的时间
                    SpeedOpenTimeGo += Time.deltaTime;
                    SpeedCloseTimeGo = 0;
                    SpeedLabelTimeGo = 0;
                    SpeedUpCloseLabel.text = string.Empty;
                    
                    if (SpeedOpenTime <= SpeedOpenTimeGo) {
                        SpeedOpenTimeGo = 0;

                        // The timer resets even when the flag is false, so the button waits a full
                        // interval before the next try.
                        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD == true) {
                            SpeedUp.SetActive(true);
                            VideoCoins.enabled = true;
                            SpeedUpPig.SetActive(false);
                        }
                    }
                }
            }
            else {
                // 先留存一点时间 打开gamobject之后过几秒才开启label
                if (SpeedUpCloseLabel.text == string.Empty)
                {
                    // An empty label marks the delay phase. Writing the close time into the label
                    // ends that phase and starts the countdown phase below.
                    SpeedLabelTimeGo += Time.deltaTime;
                    if (SpeedLabelTime <= SpeedLabelTimeGo) {
                        SpeedLabelTimeGo = 0;
                        SpeedUpCloseLabel.text = SpeedCloseTime.ToString();
                    }
                }
                else if (SpeedUpCloseLabel.text != string.Empty)
                {
                    SpeedCloseTimeGo += Time.deltaTime;
                    // Shows whole seconds left, truncated: with a close time of 15 and 3.7 s
                    // elapsed, the label shows 12.
                    SpeedUpCloseLabel.text = ((int)SpeedCloseTime - (int)SpeedCloseTimeGo).ToString();

                    if (SpeedCloseTime <= SpeedCloseTimeGo) {
                        SpeedCloseTimeGo = 0;
                        SpeedUpCloseLabel.text = string.Empty;
                        // Hiding the button brings back the piggy and turns the click collider
                        // off; the open timer was already reset when the button appeared.
                        SpeedUp.SetActive(false);
                        SpeedUpPig.SetActive(true);
                        VideoCoins.enabled = false;
                    }
                }
            }
        }
        else if (SpeedUpPig != null) {
            // Without the ad cycle, the piggy is kept visible and the collider stays off.
            if (SpeedUpPig.activeSelf == false) {
                SpeedUpPig.SetActive(true);
                VideoCoins.enabled = false;
            }
        } else if (SpeedUp != null) {
            if (SpeedUp.activeSelf == true) {
                SpeedUp.SetActive(false);
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.MoneyNotEnoughAd) {
            // Parameter1 holds the button's enum value as a number string. NOOff enables the
            // button for later cycles and YesAD disables it.
            if (Parameter1 == ((int)NoOffers_YesAdBTN.NOOff).ToString()) {
                m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD = true;
            }
            else if (Parameter1 == ((int)NoOffers_YesAdBTN.YesAD).ToString()) {
                m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD = false;
            }
        }
    }

    private void DownFinsh_CallBack(string xml) {

    }

    public void OnClick() {
        if (SpeedUp == null) {
            // Without a SpeedUp object, a click always opens the alert with the mail placement.
            m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
            m_ControlMgr.m_PhoneHelper.PlacementId = "mail";
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", this.gameObject, "EndVideo", false);
        }
        else {
            // With SpeedUp present, clicks only count while the button is showing.
            if (SpeedUp.activeSelf == true) {
                m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
                m_ControlMgr.m_PhoneHelper.PlacementId = "treasureBox";
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", this.gameObject, "EndVideo", false);
            }
            else {
                return;
            }
        }
    }

    private void OnClickMore() {
        // Opens the store link held in V_Video777.
        m_ControlMgr.m_PhoneHelper.F_GotoGolgleShop(m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_Url777);
    }

    private void EndVideo() {
    }
}
