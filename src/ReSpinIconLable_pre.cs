/*
 * Shows one respin symbol's sprite-sheet animation and its prize label, and plays its sounds.
 * Awake builds the background atlas and subscribes to spin events. SetIconLable starts the appear
 * animation and writes either a shortened dollar amount or a jackpot tier name. The event handler
 * stops the animation when a spin starts or ends, and replays it at 8 frames per second on a
 * respin reset. At spin start it destroys the object once the current mission has no respins and
 * no respin bonus left. PlayAnim and StopSpriteAnim share the UISpriteAnimation component on
 * ReSpinBg's object.
 */
using UnityEngine;

// Type 0:不是指标的数字，直接显示
// Type 1:展示Mini,Major,Grand那种指标

public class ReSpinIconLable_pre : ViewBase, EventHandler
{
    //小图标序列帧动画
    UISpriteAnimation SpriteAnim;
    public UISprite ReSpinBg;
    public UIAtlas ReSpinAtlas;//respinlabel atlas
    public UILabel ReSpinLable;
    public TweenScale LableTween;
    /// <summary>
    /// Holds the parsed bonus. For type "0" it is divided down to the shown value, so after
    /// SetIconLable it no longer holds the full amount.
    /// </summary>
    private long money = 0;
    private string postfix= string.Empty;
    AudioClip m_AppearAudio;
    AudioClip m_ActivateAudio;
    AudioSource m_Source;


	void Awake () 
	{
        // Runs before the atlas lookup below, which reads the current mission through
        // m_ControlMgr.
        safeUseDB();
        //注册消息
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.ReSpinNewReset, this);

        //设置背景
        string BaseName = "ReSpinAnim";
        // The atlas is null when it is neither cached nor found in the mission's resource pack.
        // Frame "01" is the resting frame, which StopSpriteAnim also restores.
        ReSpinBg.atlas = InitWildAnimRes(BaseName, ReSpinAtlas, false);
        ReSpinBg.MakePixelPerfect();
        ReSpinBg.spriteName = "01";
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            StopSpriteAnim();
        }
        if (EventId == EM_GAMEEVENT.ReSpinNewReset)
        {
            //设置归位动画及特效
            this.LateReSpinNewReset();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            StopSpriteAnim();
            
            //如果刚好出结算两格图需要销毁自己
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow <= 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus <= 0)
            {
                // Both the current respin count and the respin bonus must be used up; otherwise
                // the symbol stays for the next respin.
                Destroy(this.gameObject);
            }
        }

    }
    //设置归位动画及特效
    private void LateReSpinNewReset() 
    {
        //归位动画
        PlayAnim(8, false);
        PlayActivateAudioSound();
    }


    /// <summary>
    /// 播放指定帧速度
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="loop"></param>
    public void PlayAnim(int speed, bool loop) {

        // Adds an animation component on each call with the given frames per second: 8 for the
        // reset, 12 for the appear animation, and 18 looping for the bonus. StopSpriteAnim removes
        // it again.
        SpriteAnim = ReSpinBg.gameObject.AddComponent<UISpriteAnimation>();
        SpriteAnim.loop = loop;
        SpriteAnim.framesPerSecond = speed;
    }

    /// <summary>
    /// 播放一次小图标出来的动画
    /// </summary>
    void OneSpriteAnim() {
        
            PlayAnim(12, false);
            // Invoke finds the method by its name string, so renaming PlayAppearAudioSound stops
            // the appear sound without an error. The sound starts 0.3 seconds after the animation.
            Invoke("PlayAppearAudioSound", 0.3f);
    }
    //清除动画
    void StopSpriteAnim() {
        //是否有动画后面那个不替换
        if (ReSpinBg.gameObject.GetComponent<UISpriteAnimation>())
        {
            // The component is removed only when present, so on an idle symbol this just resets
            // the frame.
            Destroy(ReSpinBg.gameObject.GetComponent<UISpriteAnimation>());
        }

        ReSpinBg.spriteName = "01";
    }
    #region 动画测试

	/// <summary>
	/// 设置文字内容及图片
	/// </summary>
    public void SetIconLable(string Type, string bonus)
    {
        OneSpriteAnim();

        if(Type == "0")
        {
            // long.Parse throws on text that is not a whole number, so bonus must hold digits.
            money = long.Parse(bonus);
            // Integer division picks the suffix. 2,500,000 gives "M" and shows $2M, 45,000 gives
            // "K" and shows $45K, and 999 shows $999. Fractions are dropped, so 1,999 shows $1K.
            // Zero and negative amounts get no suffix.
            if (money / 1000 >= 1)
            {
                if (money / 1000000 >= 1)
                {
                    postfix = "M";
                }
                else
                {
                    postfix = "K";
                }
            }
            else
            {
                postfix = string.Empty;
            }
            if (postfix == "K")
            {
                money = money / 1000;
            }
            else if (postfix == "M")
            {
                money = money / 1000000;
            }
            ReSpinLable.text = "$" + money.ToString() + postfix;
        }else if(Type == "1"){
            money = long.Parse(bonus);
            // Tier index 0 shows Minor, 1 Major and 2 Grand. Any other value leaves the label's
            // previous text.
            switch (money) {  
                                case 0:  
                                    ReSpinLable.text = "Minor"; 
                                    break;  
                                case 1:  
                                    ReSpinLable.text = "Major"; 
                                    break;
                                case 2:  
                                    ReSpinLable.text = "Grand"; 
                                    break;
                                default:  
                                    break;  
                            } 
        }else{
            return;
        }
    }

    /// <summary>
    /// 读取图片资源
    /// </summary>
    /// <param name="resName">资源名</param>
    /// <param name="modelAtlas">模型图集(标准模型图集可自定义提供)</param>
    /// <param name="ifDel">是否删除资源</param>
    /// /// <param name="ifBox">是否是选择框</param> 
    /// <returns></returns>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
     // Reuses an atlas already registered under resName. Only when none exists is one built from
     // the mission's resource-pack texture.
     UIAtlas result = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
     if(result == null)
     {
      string POnLinename = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
      Texture2D TextureII = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(POnLinename, resName);
      if(TextureII != null)
      {
       // ifDel only chooses the last argument passed to the atlas builder, "line" or empty. When
       // the texture is missing, the method returns null.
       if(ifDel)
        result = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(TextureII, resName, modelAtlas, "line");
       else
        result = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(TextureII, resName, modelAtlas, "");
      }
     }
     return result;
    }
    #endregion

    void OnDestroy()
    {
        // Drops the registrations made in Awake so a destroyed symbol receives no more event
        // messages.
        UnregisterObjEvent(this);
    }
    //刚出现的时候的声音播放
    public void PlayAppearAudioSound()
    {
        string POnLinename = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The stored clip is replaced only when the pack has one; otherwise the previous clip, or
        // null on first use, is passed to the sound manager.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(POnLinename, "RespinAppear") != null)
        {
            m_AppearAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(POnLinename, "RespinAppear");
        }
        // Plays only when the effects setting is nonzero, and keeps the returned source in
        // m_Source.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AppearAudio, false);
        }
    }
    //激活的时候的声音播放
    public void PlayActivateAudioSound()
    {
        string POnLinename = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(POnLinename, "RespinActivate") != null)
        {
            m_ActivateAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(POnLinename, "RespinActivate");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ActivateAudio, false);
        }
    }

    public void PlayBonusAnim()
    {
        // Plays the label's scale tween forward and loops the background at 18 frames per second
        // until the next SpinEnd or StartSpin stops it.
        LableTween.Play(true);
        PlayAnim(18, true);
    }
}
