/*
 * Fills one row of the race history list. The owning panel calls F_InitHistoryBox with the row's
 * index right after creating it. Start runs later and uses that index to read the entry from
 * SettingDB, then writes rank, reward, mission name, win time and icon.
 */
using UnityEngine;

/// <summary>
/// Race场景的历史信息
/// </summary>
public class RaceScenceHistoryBox_pre : ViewBase
{
    public UILabel RewardNum;//奖励数量
    public UILabel RankNum;//奖励名次
    public UILabel MissionName;//关卡名字
    public UILabel WinTime;//胜利时间
    public UISprite MissionIcon;//胜利的关卡图片
    int m_HistoryIndex;//数据索引
    /// <summary>
    /// 历史信息
    /// </summary>
    SettingDB.ScenceHistoryInfo m_info;
    public void F_InitHistoryBox(int index)
    {
        safeUseDB();
        m_HistoryIndex = index;
    }

    private void Start()
    {
        setHistoryInfo();
    }

    private void Update()
    {
    }
    private void setHistoryInfo()
    {
        // A null entry leaves every label and the icon as the prefab has them.
        m_info=m_ControlMgr.m_DBMgr.m_SettingDB.F_GetScenceHistoryByIndex(m_HistoryIndex);
        if (m_info != null)
        {
            RankNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30029),m_info.rank);
            RewardNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30030), m_info.reward);
            MissionName.text = m_info.missionName;
            WinTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30031), m_info.WinTime);
            // The icon path is icon/<missionName>.png and the file is loaded only if it exists.
            // The 120 by 120 scale is applied either way.
            string path = "icon/"+m_info.missionName+ ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(path))
            {
                Texture2D assetImg = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(path);//加载原图
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, path, assetImg, "AllPngWH", "icon");//改变图片uvRect
            }
            MissionIcon.transform.localScale = new Vector3(120, 120, 1);
        }
    }
}
