/*
 * Sets up and animates wild effects on five reels. InitScr asks the RewardPanel's SlotsRewardMgr
 * for a locked big wild on each reel whose CollectWildSurplusNum entry is "1". StartEff toggles
 * one of two effect sets chosen by ChWildEff, and CreatMult spawns a multiplier badge with a
 * sound.
 */
using UnityEngine;


public class OnlyWildTwoBar_pre : ViewBase, EventHandler{

    public GameObject[] chWildFristEff1;
    public GameObject[] chWildFristEff2;
    public GameObject[] WildMultLong;
    SlotsRewardMgr slotsRewardMgr;



    private AudioClip m_AudioCreatMult;

    MissionDB.MissionInfo m_myMission;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        if (GameObject.Find("RewardPanel"))
            slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();

        // Only the first five entries are checked. If there is no RewardPanel with a
        // SlotsRewardMgr, no big wilds are created.
        for (int i = 0; i < 5; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSurplusNum[i] == "1")
            {
                if (slotsRewardMgr != null)
                    slotsRewardMgr.CreateLockBigWild(i);
            }
        }
        initSoundEff();
    }
	
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

    }

    //开始动画
    public void StartEff(int i, bool act)
    {
        // ChWildEff 0 uses the first effect set and 1 uses the second; any other value toggles
        // nothing.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildEff == 0)
        {
            chWildFristEff1[i].SetActive(act);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildEff == 1)
        {
            chWildFristEff2[i].SetActive(act);
        }
    }

    //生成角标
    public void CreatMult(int index,string pos)
    {
        // index is 1-based, so index 1 picks WildMultLong[0]. The badge sits at the first effect
        // set's position for reel pos; for example, "2" uses chWildFristEff1[2].
        GameObject WildMultPoint = (GameObject)Instantiate(WildMultLong[index - 1]);
        WildMultPoint.transform.SetParent(transform);
        WildMultPoint.transform.localPosition = chWildFristEff1[int.Parse(pos)].transform.localPosition;
        WildMultPoint.transform.localScale = Vector3.one;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioCreatMult, false);
    }


    #region SoundEff
    private void initSoundEff()
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatMult") != null)
        {
            m_AudioCreatMult = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatMult");
        }
        else
        {
            // When the pack lacks the clip, there is no default sound.
            m_AudioCreatMult = null;
        }
        
    }
    #endregion
}
