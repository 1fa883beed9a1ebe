/*
 * Shows one day of a five-day bonus row. Start reads how many days the player has collected and
 * gives this item one of three looks for its DayNum: collected, collectable or not yet. It then
 * fills the bonus amount from that day's entry in dayBonus and sets the day and coin texts from
 * string entries 10043 and 10044. ShowBGImg gives the first day its own background sprites.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class DayBonusItem_pre : ViewBase {
    public UISprite BackGround;
    public UISprite Collected;
    public UISprite GoldDay;
    public UILabel DayNumStr;
    public UILabel BonusStr;
    public UILabel CoinsStr;
    /// <summary>
    /// The day this item stands for, counted from 1; it must be set before Start runs.
    /// </summary>
    public int DayNum = 1;
    private string m_notCollect = "DefaultBg";
    private string m_CanCollect = "CanCollectBg";
    private string m_notCollectFirst = "DefaultBgFirst";
    private string m_CanCollectFirst = "CanCollectBgFirst";
    private int m_CollectDay = 0;

    private void Start()
    {
        safeUseDB();
        ShowDayBonusInfo();
        ShowCanGetGold();
        DayNumStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10043), DayNum);
        CoinsStr.text = m_ControlMgr.m_DBMgr.F_GetStrById(10044);
    }

    private void ShowDayBonusInfo() {
        // day is the number of days already collected. With day 2, days 1 and 2 show as collected,
        // day 3 as collectable, and days 4 and 5 as not yet.
        m_CollectDay = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.day;
        if (m_CollectDay < 5)
        {
            if (m_CollectDay >= DayNum)
            {
                ShowCollected();
            }
            else if (m_CollectDay + 1 == DayNum)
            {
                ShowCanCollect();
            }
            else
            {
                ShowNotCollect();
            }
        }
        else
        {
            // Once day reaches 5, only the fifth item stays collectable and every other item shows
            // as collected.
            if (DayNum == 5)
            {
                ShowCanCollect();
            }
            else
            {
                ShowCollected();
            }
        }
    }

    private void ShowCollected() {
        ShowBGImg(false);
        // The grey tint marks a claimed day; nothing in this class sets the colour back.
        BackGround.color = new Color(128f/255f, 128f/255f, 128f/255f);
        Collected.enabled = true;
        BonusStr.enabled = false;
        CoinsStr.enabled = false;
    }

    private void ShowCanCollect() {
        ShowBGImg(true);
        Collected.enabled = false;
        BonusStr.enabled = true;
        CoinsStr.enabled = true;
    }

    private void ShowNotCollect() {
        ShowBGImg(false);
        Collected.enabled = false;
        BonusStr.enabled = true;
        CoinsStr.enabled = true;
    }

    private void ShowBGImg(bool canCollect) {
        if (DayNum == 1)
        {
            if (canCollect)
            {
                BackGround.spriteName = m_CanCollectFirst;
            }
            else
            {
                BackGround.spriteName = m_notCollectFirst;
            }
        }
        else
        {
            if (canCollect)
            {
                BackGround.spriteName = m_CanCollect;
            }
            else
            {
                BackGround.spriteName = m_notCollect;
            }
        }
    }

    private void ShowCanGetGold() {
        // The day's bonus, from the run's values the claim (or a random activity) brings.
        System.Collections.Generic.List<string> dayBonus = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus;
        if (dayBonus.Count >= DayNum)
        {
            // DayNum is 1-based and dayBonus is 0-based. Items past the end of the list keep their
            // label text. Entries must parse as long.
            BonusStr.text = long.Parse(dayBonus[DayNum - 1]).ToString("n0");
        }
    }
}
