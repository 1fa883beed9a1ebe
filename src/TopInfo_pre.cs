/*
 * Shows one leaderboard row. It picks the rank entry for the row's index from the weekly, monthly
 * or general list, and fills in the badge, name, level, and the bonus with its countdown. The
 * avatar comes from bundled resources, the atlas cache or a single Graph API fetch. F_initTopInfo
 * must run before Start, because Start looks up the entry by the stored index and style.
 */
using UnityEngine;
using Facebook.Unity;
using System;

public class TopInfo_pre : ViewBase
{
    public GameObject Btn;
    public UISprite UserHeadIcon;
    public UISprite UserRank;
    public UILabel RankNum;
    public UILabel UserLevel;
    public UILabel UserName;
    public UILabel UserBonus;
    public UILabel UserTime;


    SettingDB.RankInfo m_info;
    string m_index;
    EM_TopStyle m_styleLeft;
    private bool m_IsDownLoadIcon = false;

    /// <summary>
    /// Badge sprite names for ranks 1 to 3; other ranks keep the sprite set in the scene.
    /// </summary>
    string m_top1 = "Top11";
    string m_top2 = "Top22";
    string m_top3 = "Top33";

    /// <summary>
    /// index is zero-based and is stored one-based as a string, so 0 becomes "1". Only left is
    /// stored, and it alone chooses the list.
    /// </summary>
    public void F_initTopInfo(int index, EM_TopStyle style, EM_TopStyle left)
    {
        safeUseDB();

        m_index = (index+1).ToString();
        m_styleLeft = left;

    }

	void Start () {
        safeUseDB();
        GetInfoByStyle();
        if (m_info != null)
        {
            ShowInfo();
        }
        
	}
    void ShowInfo()
    {
        if (m_info.Index == "1")
        {
            UserRank.spriteName = m_top1;
        }
        else if (m_info.Index == "2")
        {
            UserRank.spriteName = m_top2;
        }
        else if (m_info.Index == "3")
        {
            UserRank.spriteName = m_top3;
        }

        RankNum.text = m_info.Index;
        RankNum.enabled = true;

        UserName.text = m_info.Nick;
        UserLevel.text = m_info.info;
        // An empty bonus hides the button and the countdown; otherwise the row shows "$" plus the
        // bonus and the time left.
        if (m_info.bonus == string.Empty)
        {
            Btn.SetActive(false);
        }
        else
        {
            Btn.SetActive(true);
            UserBonus.text = "$" + m_info.bonus;
            ReflushTime();
        }
    }
    public void ReflushTime()
    {
        int seconds = 0;
        // Styles other than ThisWeek and ThisMonth leave seconds at 0.
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            seconds = m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankTime;
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            seconds = m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankTime;
        }

        // Negative remaining time is shown as zero.
        if (seconds < 0)
        {
            seconds = 0;
        }
        // 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second. These fill text 10395, whose
        // result is then placed into text 10355.
        TimeSpan time1 = new TimeSpan(0, 0, seconds);

        string timeStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10395), time1.Days, time1.Hours, time1.Minutes, time1.Seconds);        

        UserTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10355), timeStr);
    }

    public void F_StartGetIcon()
    {
        if (m_info == null)
        {
            return;
        }

        // A non-"0" avatar with a matching texture under Resources/Icon takes priority and ends
        // the method. Its cache key gets an "FBICON" prefix, so it differs from the bare FBId keys
        // used below.
        if (m_info.avatar != "0" && Resources.Load("Icon/" + m_info.avatar) != null)
        {
            Texture2D text2d = Resources.Load("Icon/" + m_info.avatar) as Texture2D;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, text2d, "FBICON" + m_info.avatar, "AllPngWH", "FBHead");
            UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
            return;
        }


        // An FBId of "0" or empty means no avatar is shown.
        if (m_info.FBId != "0" && m_info.FBId != string.Empty)
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBId, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(UserHeadIcon, m_info.FBId, "AllPngWH", string.Empty);
                UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
            }
            else
            {
                // One request per row; the flag is not reset on error.
                if (!m_IsDownLoadIcon)
                {
                    m_IsDownLoadIcon = true;

                    FB.API(FBHelper.GetPictureURL(m_info.FBId, 64, 64), HttpMethod.GET, Picture_Callback);
                }
            }                     
        }
    }
    void Picture_Callback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        Debug.Log("排行头像加载完成");

        if (UserHeadIcon != null)
        {
            // Cached under the FBId so that later rows hit the atlas branch above.
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, result.Texture, m_info.FBId, "AllPngWH", "TopFBHead");
            UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);

        }
    }
    /// <summary>
    /// Any style other than ThisWeek or ThisMonth uses the general ranking.
    /// </summary>
    void GetInfoByStyle()
    {
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWeekRankByIndex(m_index);
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMonthRankByIndex(m_index);
        }
        else
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRankByIndex(m_index);
        }
    }
}
