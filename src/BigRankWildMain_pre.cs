/*
 * Runs a two-phase timed effect for a big-rank wild marker. Init shows one marker animation picked
 * by an index string, starts the icon sound and arms the first timer. After 5 seconds, or right
 * after OnClickEnd, Update stops that sound, plays the wild sound, destroys the marker, spawns one
 * child animation per row group of V_BigRankWildIndex and arms a 4-second second timer. When that
 * runs out, the wild sound stops and the object passed to Init gets an "EndBigRankWild" message,
 * so Init must run before either timer fires.
 */
using UnityEngine;






/*用于StandWild和Eway标志的展示*/
public class BigRankWildMain_pre : ViewBase
{
	public GameObject[] BigRankWildEffs;//标示动画
	public GameObject IconAdnim;//标示icon动画
	private GameObject m_Father;
	private BigRankWildAnim_pre m_BigRankWildScp;

	/// <summary>
	/// Length in seconds of the first phase, while the icon sound plays.
	/// </summary>
	private float m_EffTimeSound0 = 5;
	private bool m_IfEffSound0 = false;
	private float m_EffTimeSoundGo0;
	/// <summary>
	/// Length in seconds of the second phase, after the child animations are spawned.
	/// </summary>
	private float m_EffTimeSound1 = 4;
	private bool m_IfEffSound1 = false;
	private float m_EffTimeSoundGo1;
	/// <summary>
	/// Index into BigRankWildEffs set by Init; the same entry is shown there and destroyed when the
	/// first phase ends.
	/// </summary>
	private int m_index;

	AudioClip m_WildAudio;
	AudioSource m_WildSource;
	AudioClip m_IconAudio;
	AudioSource m_IconSource;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_IfEffSound0)
		{
			m_EffTimeSoundGo0 += Time.deltaTime;
			if(m_EffTimeSoundGo0 > m_EffTimeSound0)
			{
				m_EffTimeSoundGo0 = 0;
				m_IfEffSound0 = false;
				StopIconSound();
				PlayWildSound();
				Destroy(BigRankWildEffs[m_index].gameObject);
				m_IfEffSound1 = true;
				// One child is made per full row: with 6 entries and 3 icons per row, index is 2
				// and children go to the icon positions of entries 0 and 3; a partial last row is
				// dropped by the integer division.
				int index = m_ControlMgr.m_DBMgr.m_slotsDB.V_BigRankWildIndex.Count / m_ControlMgr.m_DBMgr.m_slotsDB.V_IconInRowCount;
				for(int i = 0;i<index;i++)
				{
					Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigRankWildIndex[i*m_ControlMgr.m_DBMgr.m_slotsDB.V_IconInRowCount]);
					CreateBigRankWildSon(pos);
				}
			}
		}
		if(m_IfEffSound1)
		{
			m_EffTimeSoundGo1 += Time.deltaTime;
			if(m_EffTimeSoundGo1 > m_EffTimeSound1)
			{
				m_EffTimeSoundGo1 = 0;
				m_IfEffSound1 = false;
				EndBigRankWild();
			}
		}
	}

	void OnClickEnd()
	{
		// Because Update tests with a strict greater-than, the first phase ends on the next frame
		// that adds a positive deltaTime.
		m_EffTimeSoundGo0 = m_EffTimeSound0;
	}
	/*
	 * 初始化外部传入的效果，比如声音或者其他都在这里传入
	 * */
	public void Init(GameObject father , string index)
	{
		safeUseDB();
		initSoundEff();
		m_IfEffSound0 = true;
		// int.Parse throws on text that is not a number, and the result must be a valid index into
		// BigRankWildEffs.
		m_index = int.Parse(index);
		BigRankWildEffs[m_index].SetActive(true);
		m_Father = father;

		PlayIconSound();
	}

	//=================生成wild动画--standWild，eway，BigRank=================
	private void CreateBigRankWildSon(Vector3 pos)
	{
		GameObject StandWild = GameObject.Instantiate(IconAdnim) as GameObject;
		StandWild.name = "BigRankWildSon";
		StandWild.transform.parent = transform;
		// Only x comes from the icon position; y is fixed at 59.5 and z at -1 in this object's
		// local space.
		StandWild.transform.localPosition = new Vector3(pos.x,59.5f,-1);
		StandWild.transform.localScale = new Vector3(1,1,1);
		// Holds just the most recently spawned child, so earlier children are not referenced
		// afterwards.
		m_BigRankWildScp = StandWild.GetComponent<BigRankWildAnim_pre>();

		if(m_BigRankWildScp != null)
		{
			m_BigRankWildScp.InitBigRankWildAnim(1);
		}
		else
		{
			Debug.LogError("没有找到standWild动画");
		}
	}
	//=================生成wild动画--standWild，eway，BigRank=================
	private void EndBigRankWild()
	{
		StopWildSound();
		// SendMessage reaches every script on m_Father that has an EndBigRankWild method.
		m_Father.SendMessage("EndBigRankWild");
	}


	/*
	 * 获取声音文件
	 * */
	private void initSoundEff()
	{
		string LordName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// Each clip is fetched twice, once for the null test and once to store it; a missing clip
		// leaves the field null.
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "BigRankWildSound") != null)
		{
			m_IconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "BigRankWildSound");
		}
		else
		{
			m_IconAudio = null;
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "BigRankWildSound2") != null)
		{
			m_WildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(LordName, "BigRankWildSound2");
		}
		else
		{
			m_WildAudio = null;
		}
	}

	/*开始wild icon音效*/
	private void PlayIconSound()
	{
		// When effects are off, m_IconSource keeps its earlier value, and StopIconSound's null
		// check covers the case where nothing was ever played.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)//关闭音效
		{
			m_IconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_IconAudio,false);
		}
	}
	/*开始wild音效*/
	private void PlayWildSound()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)//关闭音效
		{
			m_WildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WildAudio,false);
		}
	}
	/*关闭wild icon音效*/
	private void StopIconSound()
	{
		if(m_IconSource != null && m_IconSource.isPlaying)
		{
			m_IconSource.Stop();
		}
	}
	/*关闭wild音效*/
	private void StopWildSound()
	{
		if(m_WildSource != null && m_WildSource.isPlaying)
		{
			m_WildSource.Stop();
		}
	}
}
