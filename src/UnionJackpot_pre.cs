/*
 * Shows four jackpot tiers whose values count up toward targets computed from mission data.
 * InfoJackpot sets each target and a per-second rate that closes the gap in speed seconds. Update
 * advances the shown values every frame once a mission has been set.
 */
using UnityEngine;

public class UnionJackpot_pre : ViewBase
{
	public UILabel MiniValue ;
	public UILabel MinorValue ;
	public UILabel MajorValue ;
	public UILabel GrandValue ;
    
	
	private MissionDB.MissionInfo m_myMission ;
	private float speed = 15f ;
	private float MiniBonusGo ;
	private float MinorBonusGo ;
	private float MajorBonusGo ;
	private float GrandBonusGo ;
	private long MiniBonus ;
	private long MinorBonus ;
	private long MajorBonus ;
	private long GrandBonus ;
	private float MiniSpeed ;
	private float MinorSpeed;
	private float MajorSpeed;
	private float GrandSpeed;
	
	public void InfoJackpot(MissionDB.MissionInfo tmpMission)
	{
		safeUseDB();
		m_myMission = tmpMission;
		// Target = added amount + base × OpenRule × LastUseBet; e.g. add 1000, base 2, rule 5 and
		// bet 100 give 2000.
		MiniBonus = m_myMission.JackPotFourAdd[0] + m_myMission.JackPotFourBase[0] * m_myMission.OpenRule * m_myMission.LastUseBet ;
		MinorBonus = m_myMission.JackPotFourAdd[1] + m_myMission.JackPotFourBase[1] * m_myMission.OpenRule * m_myMission.LastUseBet ;
		MajorBonus = m_myMission.JackPotFourAdd[2] + m_myMission.JackPotFourBase[2] * m_myMission.OpenRule * m_myMission.LastUseBet ;
		GrandBonus = m_myMission.JackPotFourAdd[3] + m_myMission.JackPotFourBase[3] * m_myMission.OpenRule * m_myMission.LastUseBet ;
		
		// The rate spreads the gap over speed (15) seconds; e.g. counting from 0 to 3000 gives 200
		// per second.
		MiniSpeed = (MiniBonus - MiniBonusGo) / speed;
		MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
		MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
		GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
		// A target at or below the shown value sets the display to it at once, with no counting.
		if(MiniSpeed <= 0f)
		{
			MiniSpeed = 0f ;
			MiniBonusGo = MiniBonus;
		}
		if(MinorSpeed <= 0f)
		{
			MinorSpeed = 0f ;
			MinorBonusGo = MinorBonus ;
		}
		if(MajorSpeed <= 0f)
		{
			MajorSpeed = 0f ;
			MajorBonusGo = MajorBonus;
		}
		if(GrandSpeed <= 0f)
		{
			GrandSpeed = 0f ;
			GrandBonusGo = GrandBonus;
		}
	}
	
	
	private void Update()
	{
		if(m_myMission != null )
		{
			// Otherwise a tier advances by rate × frame time; e.g. rate 200 in a 0.02 s frame adds
			// 4.
			if((MiniBonus - MiniBonusGo) < MiniSpeed/1000)
				MiniBonusGo = MiniBonus/2;
			else
				MiniBonusGo = MiniBonusGo + MiniSpeed * Time.deltaTime ;
			
			if((MinorBonus - MinorBonusGo) < MinorSpeed/1000)
				MinorBonusGo = MinorBonus/2 ;
			else
				MinorBonusGo = MinorBonusGo + MinorSpeed * Time.deltaTime ;
			
			if((MajorBonus - MajorBonusGo) < MajorSpeed/1000)
				MajorBonusGo = MajorBonus/2;
			else
				MajorBonusGo = MajorBonusGo + MajorSpeed * Time.deltaTime ;
			
			if((GrandBonus - GrandBonusGo) < GrandSpeed/1000)
				GrandBonusGo = GrandBonus/2;
			else
				GrandBonusGo = GrandBonusGo + GrandSpeed * Time.deltaTime ;

			// "n0" shows whole numbers with group separators.
			MiniValue.text = MiniBonusGo.ToString("n0");
			MinorValue.text = MinorBonusGo.ToString("n0");
			MajorValue.text = MajorBonusGo.ToString("n0");
			GrandValue.text = GrandBonusGo.ToString("n0");
		}
	}
}
