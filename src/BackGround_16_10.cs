/*
 * At wake, reads the screen width and height from the shared DB. When the inspector flag
 * IfChangeAlertsPic is set, it clears the flag and loads the current mission's background texture
 * into the background sprite. It then scales that sprite for the full-screen height and the aspect
 * ratio. Last, if the slot icon list contains "1", it swaps the sprite's atlas for
 * BackgroundAlert. The atlas swap runs after the texture change.
 */
using UnityEngine;
public class BackGround_16_10 : ViewBase
{
    public Transform RactMainTrans;                  //主要Icon位置
    public Transform BackgroundTrans;                //背景图片位置
    public UIAtlas BackgroundAlert;                  //需要改变的背景资源
    public GameObject FullScreenHeiDi;               //全面屏黑底
    public bool IfChangeAlertsPic = false;           //是否需要修改背景

    private float m_ScenceWidth;                     //场景宽度,全系列场景高度经过缩放都是1000；
    private float m_ScenceHigh;                      //场景高度
    void Awake()
    {
        safeUseDB();
        // Both values must be read before ChangeAlertsSprite runs, because it divides width by
        // height to get the aspect ratio.
        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;
        if (IfChangeAlertsPic)
        {
            //Alerts才可以修改背景图片
            IfChangeAlertsPic = false;
            ChangeAlertsSprite();
            // This is the same "1" test GameView uses to pick the card-letter background
            // BackGroundIcon3.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
                ChangeBackgroundAlert();
        }
    }

    #region Alert添加
    /// <summary>
    /// Alert添加
    /// </summary>
    private void ChangeBackgroundAlert()
    {
        BackgroundTrans.GetComponent<UISprite>().atlas = BackgroundAlert;
    }


    /// <summary>
    /// 修改背景图片
    /// </summary>
    private void ChangeAlertsSprite()
    {
        string nowSlot = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        UISprite thisUi = BackgroundTrans.GetComponent<UISprite>();
        // The lookup falls back within the current mission's pack from "slots3" to "slots2" to
        // "slots"; whatever the last lookup returns is passed on.
        Texture2D ChangeUi = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(nowSlot, "slots3");
        if (ChangeUi == null)
        {
            ChangeUi = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(nowSlot, "slots2");
            if (ChangeUi == null)
            {
                ChangeUi = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(nowSlot, "slots");
            }
        }
        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(thisUi, ChangeUi);
        //全面屏适配
        if (m_ControlMgr.m_DBMgr.m_slotsDB.FullScreenHeight == 1560)
        {
            //超非全面型2160*1080手机
            if (m_ScenceWidth / m_ScenceHigh > 1.8f)
            {
                // Width over height above 1.8, e.g. 2160/1080 = 2.0, gets the widest 1560x1000
                // scale and also moves the main icon group.
                FullScreenHeiDi.SetActive(false);
                BackgroundTrans.localScale = new Vector3(1560, 1000, 0);
                if (RactMainTrans != null)
                {
                    // Only the widest branch moves RactMainTrans, and the null check lets scenes
                    // without that transform use this component.
                    RactMainTrans.transform.localPosition = new Vector3(60, 390, -82);
                }
            }
            else if (m_ScenceWidth / m_ScenceHigh < 1.4)
            {
                // A ratio below 1.4, e.g. 1024/768 ≈ 1.33, keeps the full 1000 height at 1285
                // width.
                FullScreenHeiDi.SetActive(false);
                BackgroundTrans.localScale = new Vector3(1285, 1000, 0);
            }
            else
            {
                // Ratios from 1.4 through 1.8, e.g. 1920/1080 ≈ 1.78, land here with the shorter
                // 1285x800 scale.
                FullScreenHeiDi.SetActive(false);
                BackgroundTrans.localScale = new Vector3(1285, 800, 0);
            }
        }
        else
        {
            // Any FullScreenHeight other than 1560 shows the black full-screen backing and uses
            // 1285x800, whatever the aspect ratio.
            FullScreenHeiDi.SetActive(true);
            BackgroundTrans.localScale = new Vector3(1285, 800, 0);
        }
    }
    #endregion
}
