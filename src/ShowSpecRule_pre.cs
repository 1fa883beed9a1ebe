/*
 * Shows a special rule image for the current mission and fades it out after three seconds. Start
 * resets the jackpot flags, applies the configured transparency, loads the image from the
 * mission's resource pack into SpecImg, and clears V_SpecShowImg so the request is used only once.
 * Update counts time, then enables HideAnim and, when a diamond bar name is set, sends
 * EndDiaMondNOtice. Esc is ignored, and only F_ClosedAlert closes the view, with an OK result.
 */
using UnityEngine;

public class ShowSpecRule_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite SpecImg;

    public TweenAlpha HideAnim;

    public UISprite TransparentBG;

    private float m_TimeCount = 0f;
    private float m_MaxShowTime = 3f;
    private bool m_IsHideInfo = true;

    void Start()
    {
        TransparentBG.alpha = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowTransparent;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = false;

        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        string imgPath = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg;

        // The resource pack is picked by the current mission's name.
        string appPath = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D newTexture = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(appPath, imgPath);
        ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpecImg, imgPath, newTexture, "AllPngWH", "Rule");

        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg = string.Empty;
    }

    void Update()
    {
        if (m_IsHideInfo)
        {
            m_TimeCount += Time.deltaTime;
            // Fires once: clearing m_IsHideInfo stops the counting after the first time it reaches
            // three seconds.
            if (m_TimeCount >= m_MaxShowTime)
            {
                m_IsHideInfo = false;
                HideAnim.enabled = true;
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
                {
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice, "0");
                }
            }
        }
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    private void AllHide()
    {
        UnregisterObjEvent(this);
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
    }

    public void F_ShowAlert(string Parameter)
    {
        
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        AllHide();
    }
}
