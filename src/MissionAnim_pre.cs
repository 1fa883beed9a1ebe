/*
 * Plays a short frame animation on a sprite, using an atlas built from a single image file. One of
 * the F_InitAtlas methods either reuses a cached atlas by name or builds one from a streamed or
 * resource texture. It then shows frame "01" and hands the atlas and sprite to an AnimHandle.
 * F_StartPlay starts playback, Update advances it while m_IsStartPlay is set, and PlayingCallBack
 * stops it after the set number of passes.
 */
using UnityEngine;

public class MissionAnim_pre : ViewBase
{
    public UIAtlas AnimAtlas;
    public UISprite AnimSprite;
    private AnimHandle m_AddAnim = new AnimHandle();
    int m_countMax = 0;

    // Use this for initialization

    void Start()
    {
        safeUseDB();

    }

    private bool m_IsStartPlay = false;
    /// <summary>
    /// With 18 frames per pass and m_AllMaxPic at 1, playback stops after a single pass.
    /// </summary>
    private int m_PlayMaxPic = 18;              // 本次动画最大图片数量
    private int m_playSpeed = 10;
    private int m_AllMaxPic = 1;

    // Update is called once per frame
    void Update()
    {
        if (m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }

    }

    #region StopPlay(函数介绍)

    /// <summary>
    /// Also resets the pass count, so a later F_StartPlay runs a full set of passes again.
    /// </summary>
    public void StopPlay()
    {
        m_IsStartPlay = false;
        m_countMax = 0;
        AnimSprite.enabled = false;
        m_AddAnim.F_StopPlayAnim();
    }

    #endregion

    #region InitWildAnimStream(函数介绍)

    /// <summary>
    /// The atlas manager's cache is checked first, so a name already built is not reloaded; only a
    /// miss loads the stream texture and slices it against the model atlas in "line" mode.
    /// </summary>
    UIAtlas InitWildAnimStream(string resName, UIAtlas modelAtlas)
    {
        // 某个野兽的通用动画制作成atlas
        UIAtlas tem = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        // 野兽atlas
        if (tem == null)
        {
            // 野兽Teuxture2d
            Texture2D tex2D = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(resName);
            // 野兽通用atlas
            tem = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex2D, resName, modelAtlas, "line");
        }
        return tem;
    }

    #endregion

    #region InitWildAnimRes(函数介绍)

    /// <summary>
    /// Follows the same cache-then-build flow, but reads the texture from resources instead of the
    /// stream folder.
    /// </summary>
    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // 某个野兽的通用动画制作成atlas
        UIAtlas tem = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        // 野兽atlas
        if (tem == null)
        {
            // 野兽Teuxture2d
            Texture2D tex2D = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(resName);
            // 野兽通用atlas
            tem = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex2D, resName, modelAtlas, "line");
        }
        return tem;
    }

    #endregion

    #region F_StartPlay(函数介绍)

    /// <summary>
    /// Calls made while the handle is already playing are ignored, so playback is not restarted
    /// mid-pass.
    /// </summary>
    public void F_StartPlay()
    {
        // 播放动画
        if (!m_AddAnim.IsPlayingAnim)
        {
            m_AddAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayingCallBack");

            AnimSprite.enabled = true;
            m_IsStartPlay = true;
        }
    }

    #endregion


    #region F_InitAtlasFromStream(函数介绍)

    public void F_InitAtlasFromStream(string animSpriteName)
    {
        safeUseDB();
        // 生成
        AnimSprite.atlas = InitWildAnimStream(animSpriteName, AnimAtlas);

        // Frame "01" is shown and sized to its pixels before play, so the sprite has a size before
        // the first update.
        AnimSprite.spriteName = "01";
        AnimSprite.MakePixelPerfect();

        m_AddAnim.F_AddAnimAtlas(AnimSprite.atlas);
        m_AddAnim.F_SetPlayAnimObj(AnimSprite);

        // m_playSpeed is copied into the handle here, so a later change to the field has no effect
        // until the next init.
        m_AddAnim.AnimPlaySpeed = m_playSpeed;

    }

    #endregion

    #region F_InitAtlasFromRes(函数介绍)

    public void F_InitAtlasFromRes(string animSpriteName)
    {
        safeUseDB();
        // 生成
        AnimSprite.atlas = InitWildAnimRes(animSpriteName, AnimAtlas);

        AnimSprite.spriteName = "01";
        AnimSprite.MakePixelPerfect();

        m_AddAnim.F_AddAnimAtlas(AnimSprite.atlas);
        m_AddAnim.F_SetPlayAnimObj(AnimSprite);

        m_AddAnim.AnimPlaySpeed = m_playSpeed;

    }

    #endregion


    #region PlayingCallBack(函数介绍)

    void PlayingCallBack()
    {

        // When the frame index reaches 18 it wraps to 0 and one pass is counted; once the passes
        // reach m_AllMaxPic, StopPlay hides the sprite and stops the handle.
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
            m_countMax++;

            if (m_countMax >= m_AllMaxPic)
            {
                StopPlay();
            }
        }


    }
    #endregion

}
