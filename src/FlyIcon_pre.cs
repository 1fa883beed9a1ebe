/*
 * A bonus-game icon that drifts down the screen. When clicked, it reveals a prize from its
 * AlightBonus_pre owner and flies to the matching spot. InfoFlyIcon must supply the owner before
 * any click; the owner's HasClick flag guards the click body. The tween end sends
 * CheckAlightIconBoom before the icon is destroyed, and an AllAlightIconBoom event bursts and
 * removes every icon still listening.
 */
using System;
using UnityEngine;
using System.Collections;
using DB = global::DataBaseMgr;
using Hashtable = System.Collections.Hashtable;
using Random = UnityEngine.Random;

public class FlyIcon_pre : ViewBase, EventHandler
{
    public UILabel lable;
    public GameObject Eff;
    public GameObject sprite;
    public GameObject button;
    public TweenPosition TP;
    private bool Stop = false;
    /// <summary>
    /// Negative, so the icon moves down 0.7 units per second along its own up axis until clicked.
    /// </summary>
    private float MoveSpeed = -0.7f;
    private AlightBonus_pre allightPre;
    private int index;

    private AudioClip m_MoneyAudio;
    private AudioClip m_MutilAudio;
    private AudioClip m_PicksAudio;
    private AudioSource m_Source;
	// Use this for initialization
	void Start () 
    {
        RegisterEventHandle(EM_GAMEEVENT.AllAlightIconBoom, this);

        UISprite tempSprite = sprite.GetComponent<UISprite>();
        // The sprite is replaced by the egg texture from the current mission's resource pack.
        string tempIconName = "egg";
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, tempIconName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(tempSprite, tempIconName, tempTexture, "AllPngWH", string.Empty);
        tempSprite.MakePixelPerfect();
	}

    public void InfoFlyIcon(AlightBonus_pre tmpAllightPre)
    {
        allightPre = tmpAllightPre;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.AllAlightIconBoom)
        {
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            // Destroyed half a second later so the effect can show.
            Destroy(this.gameObject,0.5f);
        }
    }

    // Update is called once per frame
    void Update () 
    {
        if (!Stop)
        {
            this.transform.Translate(Vector3.up * MoveSpeed * Time.deltaTime);
            // An icon that falls to local y -400 without a click is removed.
            if (this.transform.localPosition.y <= -400)
            {
                Destroy(this.gameObject);
            }
        }
	}
    void ClickIcon()
    {
        // HasClick is held for the length of this method and cleared at its end.
        if (allightPre.HasClick)
        {
            return;
        }
        allightPre.HasClick = true;
        // The owner decides the prize: a positive number is coins, -1 a win multiplier and -2
        // extra picks. Each flies to its own target at y -265, with x 0, 238 and -235.
        index = allightPre.F_GetGameSelNum() ;
        string MutilCount = allightPre.AddMutil;
        string PicksCount = allightPre.AddPicks;
        if (index > 0 )
        {
            Stop = true;
            lable.text = "+" + index.ToString("n0");
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            TP.from = this.transform.localPosition;
            TP.to = new Vector3(0,-265,-20);
            // Enabling the tween starts the flight from the icon's current position.
            TP.enabled = true;
        }
        else if (index == -1 )
        {
            Stop = true;
            lable.text = "Win x" + MutilCount;
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            TP.from = this.transform.localPosition;
            TP.to = new Vector3(238, -265, -20);
            TP.enabled = true;
        }
        else if (index == -2)
        {
            Stop = true;
            lable.text = "+" + PicksCount + " Picks";
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            TP.from = this.transform.localPosition;
            TP.to = new Vector3(-235, -265, -20);
            TP.enabled = true;
        }

        else
        {
            // Zero or below -2 only logs and starts no flight, yet the default case below still
            // plays the money sound.
            Debug.LogError("不能点了");
        }

        switch (index)
        {
            case -1:                
                PlayMutilAudioSound();
                break;
            case -2:
                PlayPicksAudioSound();
                break;
            default:
                PlayMoneyAudioSound();
                break;
        }
        allightPre.HasClick = false;
    }

    /// <summary>
    /// Reports the finished flight with CheckAlightIconBoom, then destroys the icon 0.1 seconds
    /// later.
    /// </summary>
    void TPend()
    {   
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckAlightIconBoom);
        Destroy(this.gameObject, 0.1f);
    }
   
    //----------------------------------音频处理----------------------------------
    public void PlayMoneyAudioSound()
    {
        // The clip is looked up on each play; if the pack lacks it, the last clip found, or null,
        // is played when effects are on.
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "AlightMoney") != null)
        {
            m_MoneyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "AlightMoney");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MoneyAudio, false);
        }
    }

    public void PlayMutilAudioSound()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "AlightMutil") != null)
        {
            m_MutilAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "AlightMutil");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MutilAudio, false);
        }
    }

    public void PlayPicksAudioSound()
    {
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "AlightPicks") != null)
        {
            m_PicksAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "AlightPicks");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PicksAudio, false);
        }
    }

//----------------------------------------------------------

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }

}
