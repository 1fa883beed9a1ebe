/*
 * A pick-one bonus view with three boxes. On Start it pulls the DB references, keeps UILock up for
 * 2.5 s, finds the LinePanel's SlotsWinLineMgr and starts looping background audio. A box click
 * plays a win or fail sound depending on whether the first entry of ScatterSelectIcon is "13". It
 * then reveals that box's icon and schedules EndBonus for 2 s later. EndBonus reveals every box
 * whose scale is not zero and closes 2 s after that. Icons are handed out in list order through
 * the shared index counter, and closing clears the list and returns forgo to the alert manager.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Linq;
using System.Runtime;

public class TwoScatterSelect_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] SelectBox;
    public UIAtlas SlotsAtlas;
    public UISprite[] IconSprite;
    public GameObject UILock;

    /// <summary>
    /// Found by name in Start, so a LinePanel object with this component must exist when the view
    /// opens.
    /// </summary>
    SlotsWinLineMgr slotsWinLineMgr;                           //返奖

    private MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// Next read position in ScatterSelectIcon, shared by every reveal, so the first box revealed
    /// gets entry 0 and the next gets entry 1.
    /// </summary>
    int index;

    private AudioClip m_TwoScatterSelectBGAudio = null;// 2wild选择背景音乐
    private AudioClip m_TwoScatterSelectWinAudio = null;// 2wild选择中音效
    private AudioClip m_TwoScatterSelectFailAudio = null;// 2wild选择没中音效

    private AudioSource m_Source;

    void Start()
    {
        // Fills m_ControlMgr before anything below reads from it.
        safeUseDB();

        // UILock starts active and is hidden after 2.5 s; ClickIcon shows it again and nothing
        // here hides it a second time.
        Invoke("UnLock",2.5f);

        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();

        TwoScatterSelectBGSound();
    }

    void UnLock()
    {
        UILock.SetActive(false);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
    }

    public void F_ShowAlert(string Parameter)
    {
        
    }

    public void OnClickClose()
    {
        // Only the looping background source is kept in m_Source; the win and fail one-shots are
        // not stored and are not stopped here.
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }

        // Clears the picks so the next bonus starts from a freshly filled list.
        m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Clear();

        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    private void ClickIcon1()
    {
        // The outcome is read from entry 0 no matter which box was clicked, because the clicked
        // box is always the first to draw from the list.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
        {
            TwoScatterSelectWinSound();
            // Set only on the win branch; the fail branch leaves the win line manager's timing
            // unchanged.
            slotsWinLineMgr.m_showBoxAnimTimeAll = 2f;

        }
        else
        {
            PlayTwoBirdWildEndSound();
        }
        ClickIcon(0);
        // The three click handlers differ only in the box index passed to ClickIcon.
        Invoke("EndBonus", 2f);
    }
    private void ClickIcon2()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
        {
            TwoScatterSelectWinSound();
            slotsWinLineMgr.m_showBoxAnimTimeAll = 2f;

        }
        else
        {
            PlayTwoBirdWildEndSound();
        }
        ClickIcon(1);
        Invoke("EndBonus", 2f);
    }
    private void ClickIcon3()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
        {
            TwoScatterSelectWinSound();
            slotsWinLineMgr.m_showBoxAnimTimeAll = 2f;

        }
        else
        {
            PlayTwoBirdWildEndSound();
        }
        ClickIcon(2);
        Invoke("EndBonus", 2f);
    }

    /// <summary>
    /// Returns entries in order and then "0" once the list runs out. For example, with
    /// {"13","5","7"} the calls yield "13", "5", "7" and then "0", and index stops at 3.
    /// </summary>
    private string GetIconNum()
    {
        if (index < m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Count)
        {
            index++;
            return m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[index - 1];
        }
        else
        {
            return "0";
        }
    }

    private void ClickIcon(int i)
    {
        // Shows the lock at once so no further box can be clicked during the reveal.
        UILock.SetActive(true);

        SelectBox[i].GetComponent<TweenScale>().Play(true);

        string missioName = "slots3";

        // Always uses the atlas named "slots3" and passes ifDel false, so the atlas is built with
        // an empty suffix argument.
        IconSprite[i].atlas = InitWildAnimRes(missioName, SlotsAtlas, false);

        // The sprite name is the icon value itself, taken from the next list position.
        IconSprite[i].spriteName = GetIconNum();

        IconSprite[i].MakePixelPerfect();

        IconSprite[i].gameObject.SetActive(true);
    }
    private void EndBonus()
    {
        for (int i = 0; i < IconSprite.Length; i++)
        {
            // Boxes whose scale has reached zero are skipped; each other box is revealed and draws
            // the next icon from the list.
            if (SelectBox[i].transform.localScale != Vector3.zero)
            {
                ClickIcon(i);
            }
        }
        // The close runs 2 s after this pass, which is 4 s after the click.
        Invoke("OnClickClose", 2f);
    }

    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
        // A cached atlas with this name is reused; otherwise one is built from the current
        // mission's resource pack.
        UIAtlas tempUat = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);

        if (tempUat == null)
        {
            string packName_ = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName_, resName);

            if (tempTex != null)
            {
                // ifDel only chooses the last argument, "line" or empty; ifBox is never read.
                if (ifDel)
                {
                    tempUat = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTex, resName, modelAtlas,
                    "line");
                }
                else
                {
                    tempUat = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTex, resName, modelAtlas,
                    string.Empty);
                }
            }
        }

        // Null when the atlas is not cached and the pack has no texture of that name.
        return tempUat;
    }

    public void TwoScatterSelectBGSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        // The field is overwritten only when the pack has the clip, so a missing clip leaves the
        // earlier value, which is null on first use.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectBGAudio") != null)
        {
            m_TwoScatterSelectBGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectBGAudio");
        }
        // Plays only when effects are on; m_Source keeps the looping source so OnClickClose can
        // stop it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectBGAudio, true);
        }

    }

    public void TwoScatterSelectWinSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectWinAudio") != null)
        {
            m_TwoScatterSelectWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectWinAudio");
        }
        // One-shot clip, played only when the effect setting is not zero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectWinAudio, false);
        }

        

    }

    public void PlayTwoBirdWildEndSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectFailAudio") != null)
        {
            m_TwoScatterSelectFailAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectFailAudio");
        }
        // The fail sound follows the same lookup rules as the win sound, and its source is not
        // kept either.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectFailAudio, false);
        }
    }
}
