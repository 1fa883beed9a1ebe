/*
 * Fills a fixed set of title/value label pairs with LvDB's coin-track list when the CoinsTrack
 * event arrives. Clicking toggles the parent panel, and opening it calls F_GetCoinsTrack.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CoinsTrack_pre : ViewBase, EventHandler
{

    public GameObject Father;

	public List<UILabel> m_TrackTitleLab;
	public List<UILabel> m_TrackValueLab;
	new void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.CoinsTrack, this);
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId==EM_GAMEEVENT.CoinsTrack)
		{
			// Blanks every pair first, so rows beyond the list length show empty. m_TrackValueLab
			// must be at least as long as m_TrackTitleLab.
			for(int i=0;i<m_TrackTitleLab.Count;i++)
			{
				m_TrackTitleLab[i].text=string.Empty;
				m_TrackValueLab[i].text=string.Empty;
			}
			for(int i=0;i<m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList.Count;i++)
			{
				// Entries beyond the number of labels are not shown.
				if(i<m_TrackTitleLab.Count)
				{
					m_TrackTitleLab[i].text=m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList[i].m_CoinsTrackTitle;
					// "n0" adds group separators and no decimals, e.g. 12345 becomes "+12,345"
					// under an en-US culture.
					m_TrackValueLab[i].text="+"+m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList[i].m_CoinsTrackValue.ToString("n0");
				}
			}
		}
	}

    new void Update()
    {
    }

    void OnClickClose()
    {
        Father.SetActive(false);
    }

    void OnClickTrack()
    {
	    if(!Father.activeSelf)
		{
		    Father.SetActive(true);
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetCoinsTrack();
		}
		else
		{
			Father.SetActive(false);
		}
    }

	void OnDestroy()
	{
		UnregisterObjEvent (this);
	}
}
