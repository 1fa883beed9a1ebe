/*
 * Plays the free-spin buffalo sequence. HasBuffaloFreespin shows a popup of icons named in the
 * mission's RagingBuffaloDataFreeSpin. Two seconds later the popup shrinks and the buffalo prefab
 * spawns, and two seconds after that everything is hidden and the data cleared. StartSpin hides
 * the BuffaloKuang frame while free spins remain and shows it otherwise.
 */
using UnityEngine;

public class RangingBuffaloPlay_pre : ViewBase, EventHandler
{
    MissionDB.MissionInfo m_myMission;

    public GameObject BuffaloKuang;

    public GameObject BuffaloMain;   //水牛出现时的特效

    public UISprite[] IconArr;  //特效中的几个图标

    public GameObject BuffaloFather;  //水牛父物体

    public GameObject Buffalo;//水牛预制体

    GameObject buffaloObj;

    private AudioClip m_ChangeIconTipsAudio;
    private AudioClip m_ChangeIconEffAudio;

    private AudioSource m_Source;
    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.HasBuffaloFreespin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        initSoundEff();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.HasBuffaloFreespin)
        {
            StartBuffaloMain();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                BuffaloKuang.SetActive(false);
            }
            else
            {
                BuffaloKuang.SetActive(true);
            }
        }
    }

    private void StartBuffaloMain()
    {
        //设置特效上的图标
        for (int i = 0; i < m_myMission.RagingBuffaloDataFreeSpin[0].Split(',').Length; i++)
        {
            IconArr[i].spriteName = m_myMission.RagingBuffaloDataFreeSpin[0].Split(',')[i];
            IconArr[i].gameObject.SetActive(true);
        }
        BuffaloMain.SetActive(true);
        BuffaloMain.GetComponent<TweenScale>().Play(true);
        // Invoke finds the method by its name string, so renaming StartBuffaloEff or EndEff stops
        // the sequence without a compile error.
        Invoke("StartBuffaloEff", 2f);

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconTipsAudio, false);
    }

    private void StartBuffaloEff()
    {
        // Play(false) runs the scale tween backwards, shrinking the popup.
        BuffaloMain.GetComponent<TweenScale>().Play(false);
        CreatBuffalo();             //生成水牛特效
        Invoke("EndEff", 2f);
    }

    private void CreatBuffalo()
    {
        buffaloObj = (GameObject)Instantiate(Buffalo);
        buffaloObj.transform.SetParent(BuffaloFather.transform);
        buffaloObj.transform.localPosition = Vector3.zero;
        buffaloObj.transform.localScale = Vector3.one;

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconEffAudio, false);
    }

    private void EndEff()
    {
        // Hides IconArr slots 0 to 3, then the popup, and clears the mission's free-spin data.
        for (int i = 0; i < 4; i++)
        {
            IconArr[i].gameObject.SetActive(false);
        }
        BuffaloMain.SetActive(false);
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RagingBuffaloDataFreeSpin = null;
        if (buffaloObj != null)
        {
            Destroy(buffaloObj);
        }
    }

    void initSoundEff()
    {
        // A clip missing from the mission pack leaves its field null, since no default is set.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ChangeIconTipsAudio") != null)
        {
            m_ChangeIconTipsAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ChangeIconTipsAudio");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ChangeIconEffAudio") != null)
        {
            m_ChangeIconEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "ChangeIconEffAudio");
        }
    }

    void OnDestroy()
    {
        // Clears the free-spin data and unregisters, so no further events reach this destroyed
        // object.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RagingBuffaloDataFreeSpin = null;
        UnregisterObjEvent(this);
    }
}
