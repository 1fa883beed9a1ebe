using UnityEngine;

/// <summary>
/// Big animation over a block of cells: plays the machine's animation of the given type once,
/// then calls the caller back.
/// </summary>
public class BigIconAnim_pre : ViewBase
{
    public UISprite AnimSprite;
    public UIAtlas ModelAtlas;

    /// <summary>
    /// How long the animation shows when the machine's pack has no frames for it.
    /// </summary>
    public float NoAnimTime = 2f;

    private AnimHandle m_Anim = new AnimHandle();
    private bool m_PlayAnim = false;
    private bool m_IsEnd = false;
    private GameObject m_BackObj;
    private string m_BackFun = string.Empty;

    public void Init(EM_BigAdminType type, GameObject backObj, string backFun)
    {
        safeUseDB();
        m_BackObj = backObj;
        m_BackFun = backFun;

        // The pack holds the frames and the sound under the type's own name.
        string resName = type.ToString();
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        UIAtlas animAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (animAtlas == null)
        {
            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
            if (tex != null)
            {
                animAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, ModelAtlas, "BigIconAnim");
            }
        }

        AudioClip clip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, resName + "Sound");
        if (clip != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(clip, false);
        }

        if (animAtlas != null && animAtlas.GetListOfSprites().Count > 1)
        {
            AnimSprite.atlas = animAtlas;
            m_Anim.F_AddAnimAtlas(animAtlas);
            m_Anim.F_SetPlayAnimObj(AnimSprite);
            m_Anim.F_StartPlayAnim(true, false, gameObject, "AnimFrame");
            m_PlayAnim = true;
        }
        else
        {
            Invoke("PlayEnd", NoAnimTime);
        }
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_Anim.F_Update();
        }
    }

    private void AnimFrame()
    {
        if (!m_Anim.IsPlayingAnim)
        {
            m_PlayAnim = false;
            PlayEnd();
        }
    }

    private void PlayEnd()
    {
        if (m_IsEnd)
        {
            return;
        }
        m_IsEnd = true;
        if (m_BackObj != null && m_BackFun != string.Empty)
        {
            m_BackObj.SendMessage(m_BackFun);
        }
    }
}
