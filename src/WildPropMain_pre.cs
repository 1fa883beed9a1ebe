/*
 * Runs the wild prop sequence for the result count in V_UseWildResult. Init registers for
 * PropWildAnim and starts the matching effect and intro sound. Once WildTime for that count has
 * passed, StartAnim broadcasts PropWildAnim for that many distinct random icon positions.
 * HandleEventMsg counts replies and re-broadcasts round by round until the last round lands on the
 * result positions; after a short delay it sends PropWildEndAnim, notifies the father object and
 * unregisters. EndWildProp separately counts finished child objects and turns the result positions
 * into icon 11.
 */
using UnityEngine;
using System.Collections.Generic;

public class WildPropMain_pre : ViewBase ,EventHandler{
    public GameObject WildBg;
    public GameObject IconAdnim;
    public GameObject[] WildEff;
    public float[] WildTime;
    private List<WildPropSon_pre> m_WildPropScpList = new List<WildPropSon_pre>();
    private GameObject m_Father;

    //开始wild特效
    bool m_IfWildEff = false;
    float m_WIldEffGo = 0;
    float m_WildEffTime = 0;
    //统计wild减掉活着几个
    int m_WildPropScpListCount = 0;
    
    //随机数
    int m_WildIndex = 0;
    int m_AnimTimes = 0; //wild转几圈
    int RandomNumWild = 0; //wild概率
    private List<int> m_WildPosList = new List<int>();  //wild目标位置
    int m_ReceiveNum = 0;//转动的时候已转完的数量

    //延时一会
    bool m_IfWildDelay = false;
    float m_WIldDelayGo = 0;
    float m_WildDelayTime = 0.5f;

    public AudioClip[] m_Audios;
    private AudioSource m_Source;
    public AudioClip m_AudioWait;
    private AudioSource m_SourceWait;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //wild特效显示
        if (m_IfWildEff)
        {
            m_WIldEffGo += Time.deltaTime;
            if(m_WIldEffGo>=m_WildEffTime)
            {
                m_IfWildEff = false; 
                m_WIldEffGo = 0;
                WildBg.SetActive(false);
                // WildEff and the sounds are indexed by the result count minus one, the same slot
                // that Init switched on.
                WildEff[m_WildIndex-1].SetActive(false);
                StartAnim();
                StopDiamondStartEff();
                PlayDiamondStartEffWait();
            }
        }

        //转动结束后延时一会，为了让前面的转动stop
        if (m_IfWildDelay)
        {
            m_WIldDelayGo += Time.deltaTime;
            if (m_WIldDelayGo >= m_WildDelayTime)
            {
                m_WIldDelayGo = 0;
                m_IfWildDelay = false;
                StopDiamondStartEffWait();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildEndAnim, null, null);
                m_Father.SendMessage("EndWildProp");
                // Unregistering comes last so no further PropWildAnim replies are counted once the
                // sequence has ended.
                UnregisterObjEvent(this);
            }
        }
	}
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if(EventId == EM_GAMEEVENT.PropWildAnim)
        {
            // Only replies whose Parameter1 is "0" are counted. This class's own broadcasts carry
            // m_AnimTimes, which is at least 1 when sent, so they are ignored here.
            if(Parameter1=="0")
            {
                m_ReceiveNum += 1;
                // A round ends when one reply per position has arrived. With m_AnimTimes starting
                // at 15, rounds 14 down to 2 use fresh random positions, round 1 uses
                // V_UseWildResult, and reaching 0 starts the end delay.
                if(m_ReceiveNum>=m_WildPosList.Count)
                {
                    m_AnimTimes -= 1;
                    if(m_AnimTimes<=0)
                    {
                        m_ReceiveNum = 0;
                        m_IfWildDelay = true;
                    }
                    else
                    {
                        m_WildPosList.Clear();
                        //转动速度降低的时候，将设定概率放在速度减低之前
                        if (m_AnimTimes == 1)
                        {
                            m_WildPosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult;                           
                        }
                        else
                        {
                            // Draws until m_WildIndex distinct positions are held, so
                            // V_AllIconCount must be at least m_WildIndex or the loop never ends.
                            while (m_WildPosList.Count < m_WildIndex)
                            {
                                RandomNumWild = Random.Range(0, m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount);
                                if (!m_WildPosList.Contains(RandomNumWild))
                                {
                                    m_WildPosList.Add(RandomNumWild);
                                }
                            }
                        }
                        // Reset before broadcasting so the new round's replies are counted from
                        // zero.
                        m_ReceiveNum = 0;
                        for (int i = 0; i < m_WildPosList.Count; i++)
                        {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, m_AnimTimes.ToString(), m_WildPosList[i].ToString());
                        }
                    }
                }
            }
        }
    }
    void StartAnim()
    {
        // The int Range excludes 20, so 15 to 19 rounds are broadcast in all, counting this first
        // one.
        m_AnimTimes = Random.Range(15, 20);
        m_WildPosList.Clear();
        while (m_WildPosList.Count < m_WildIndex)
        {
            // The int overload excludes the max, so with V_AllIconCount 15 this draws 0 to 14.
            RandomNumWild = Random.Range(0, m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount);
            if (!m_WildPosList.Contains(RandomNumWild))
            {
                m_WildPosList.Add(RandomNumWild);
            }
        }
        m_ReceiveNum = 0;
        for (int i = 0; i < m_WildPosList.Count; i++)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, m_AnimTimes.ToString(), m_WildPosList[i].ToString());
        }
    }

    public void Init(GameObject father)
    {
        safeUseDB();        
        RegisterEventHandle(EM_GAMEEVENT.PropWildAnim, this);
        // V_UseWildResult must hold at least one entry, since the count minus one indexes
        // WildTime, WildEff and m_Audios; with 3 results, slot 2 of each is used.
        m_WildIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult.Count;
        m_WildEffTime = WildTime[m_WildIndex-1];
        m_WIldEffGo = 0;
        WildEff[m_WildIndex - 1].SetActive(true);
        m_IfWildEff = true;
        m_Father = father;
        PlayDiamondStartEff(m_WildIndex-1);
    }    
    /// <summary>
    /// Spawns a child icon at the position of a random icon index, slightly in front at z -1, and
    /// gives it pos as its flight target. The child is kept in the list so EndWildProp can destroy
    /// it.
    /// </summary>
    void CreateWildPropSon(Vector3 pos,int InconIndex)
    {
        GameObject temp = Instantiate(IconAdnim) as GameObject;
        temp.name = "WildPropSon";
        temp.transform.parent = this.transform;
        Vector3 temp1 = Vector3.zero;
        temp1 = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(Random.Range(0, m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount));
        temp.transform.localPosition = new Vector3(temp1.x, temp1.y, -1);
        temp.transform.localScale = new Vector3(1,1,1);
        WildPropSon_pre tempScp = temp.GetComponent<WildPropSon_pre>();
        if (tempScp != null)
        {
            tempScp.Init(pos, InconIndex, gameObject);
            m_WildPropScpList.Add(tempScp);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }
    void EndWildEff()
    {
        if(m_IfWildEff)
        {
            // Pushing the elapsed time to the limit makes the next Update end the effect early
            // through its normal path.
            m_WIldEffGo = m_WildEffTime;
        }
    }
    void EndWildProp()
    {
        m_WildPropScpListCount += 1;
        // Each finished child reports once. When the reports reach the result count, the i-th
        // result position is paired with the i-th child, so m_WildPropScpList must be at least
        // that long.
        if (m_WildPropScpListCount >= m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult.Count)
        {
            int ChangeIconIndex = 11;
            List<int> z_wildPos = m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult;
            for (int i = 0; i < z_wildPos.Count; i++)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPic, z_wildPos[i].ToString(), ChangeIconIndex.ToString());
                // The icon change is both announced for display and written into the slot data.
                m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(z_wildPos[i], ChangeIconIndex);
                Destroy(m_WildPropScpList[i].gameObject);
            }
            m_WildPropScpList.Clear();
            m_Father.SendMessage("EndWildProp");
        }
    }

    //声音初始化
   void initSoundEff()
   {
   }

    void PlayDiamondStartEff(int index)
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Sounds play only when V_Effect is nonzero, and the returned source is kept so the
            // matching Stop method can cut it off.
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audios[index], false);
        }
    }

    void StopDiamondStartEff()
    {
        // Does nothing when the sound was never started or has already ended.
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }

    void PlayDiamondStartEffWait()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_SourceWait = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioWait, false);
        }
    }

    void StopDiamondStartEffWait()
    {
        if (m_SourceWait != null && m_SourceWait.isPlaying)
        {
            m_SourceWait.Stop();
        }
    }

}
