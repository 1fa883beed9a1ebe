/*
 * Shows one clickable diamond on a jackpot pick screen. InitAllJackpotDia stores the parent object
 * and this diamond's index, then skins the cover sprite from the current mission's resource pack.
 * A click forwards the index to the parent, and the parent later calls DiamondResult, which
 * reveals the content sprite once. Start sets the click sound when the pack has one and sound
 * effects are on.
 */
using UnityEngine;

public class AllJackPotDiamond_pre : ViewBase
{
    public UISprite Covert;
    public UISprite Content;
    public TweenAlpha Contentalpha;
    public BoxCollider BoxClick;
    GameObject m_Father;
    int m_Index;
    /// <summary>
    /// Latches after the first reveal, so any later DiamondResult call does nothing.
    /// </summary>
    bool m_IfOpen;

    void Start()
    {
        SetSoundEff();
    }

    public void InitAllJackpotDia(GameObject Father, int Index, string JackpotName)
    {
        safeUseDB();

        m_Index = Index;
        m_Father = Father;

        string atlasResName = "JackpotDiaBg";
        string resPackageName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPackageName, atlasResName);
        if (tex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Covert, atlasResName, tex, "AllPngWH", "AllJackpot");
            Covert.MakePixelPerfect();
        }
    }

    void OnClickDiamond()
    {
        // Sends this diamond's index so the parent can tell which diamond was picked.
        // DontRequireReceiver keeps the call silent if no script on the parent handles it.
        m_Father.SendMessage("OnClickDiamond",m_Index,SendMessageOptions.DontRequireReceiver);
    }

    public void DiamondResult(bool Result, int result2)
    {
        if (!m_IfOpen)
        {
            m_IfOpen = true;
            // Turning off the collider stops further clicks, and hiding the cover exposes the
            // content beneath it.
            BoxClick.enabled = false;
            Covert.enabled = false;

            // result2 picks the revealed image. For example, 3 loads "JackpotDia3".
            string atlasResName = "JackpotDia" + result2;
            string resPackageName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPackageName, atlasResName);
            if (tex != null)
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Content, atlasResName, tex, "AllPngWH", "AllJackpot");
                Content.MakePixelPerfect();
            }

            Content.enabled = true;
            Contentalpha.enabled = true;

            // A false Result dims the revealed content to half grey at full opacity.
            if (!Result)
            {
                Content.color = new Color(0.5f,0.5f,0.5f,1);
            }
        }
    }

    void SetSoundEff()
    {
        string resPackageName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The clip is set only when the pack has "JackPotClick" and the effect setting is
        // non-zero. Otherwise UIButtonSound keeps the clip it already had.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackageName, "JackPotClick") != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            GetComponent<UIButtonSound>().audioClip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackageName, "JackPotClick");
        }
    }
}
