/*
 * Drives one compass. Init moves it to its icon and builds its sprite animation atlas from the
 * mission's resource pack, and Start plays that animation, counting finished loops through the
 * PlayAnimLastFrame callback. After 15 loops, F_PlayAnimEnd stops it, starts the needle spin and
 * asks the parent to play the compass sound. Update eases the needle along an arctangent curve for
 * m_dwRotateTime seconds, then shows Eff[0], and after another 1.5 seconds sends "EndCompassWild"
 * to the parent.
 */
using UnityEngine;








/*用于单个指南针的控制*/
public class CompassWildSon_pre : ViewBase
{
	public UIAtlas m_speedUpAtlas;
	public UISprite SpecAnimImg;
	public UISprite NorthPic;
	public Transform NorthTra;
	public GameObject[] Eff;

	//=================进度条的动画=================
	private AnimHandle m_SpeedUpAnim = new AnimHandle();
	private bool m_PlayAnim = false;
	private int m_AnimCount = 0;
	/// <summary>
	/// Number of PlayAnimLastFrame callbacks that make one round.
	/// </summary>
	private int m_AnimMaxCount = 15;
	
	private int m_AnimGo = 0;
	/// <summary>
	/// Rounds needed before the wheel starts; with 1, the first round ends the animation.
	/// </summary>
	private int m_AnimAll = 1;
	//=================进度条的动画=================


	//=================适用于方向盘=================
	private GameObject m_Father;
	
	private float m_dCurAngle;
	private float m_dTime;
	public bool m_IfStartRotation = false;
	/// <summary>
	/// Time in seconds at which the spin is fastest; m_dCurveParam sets how sharp the curve is
	/// around it.
	/// </summary>
	public float m_dCurveMid = 7;
	public float m_dCurveParam = 1;
	private float m_dCurveScale;
	private float m_dCurveOffset;
	/// <summary>
	/// Base spin of ten full turns; StartWheel adds a direction offset to it with +=, so calling it
	/// again adds more.
	/// </summary>
	public float m_dRotateAngle = 3600;
	public float m_dwRotateTime = 15;
	//=================适用于方向盘=================

	//=================等待下标志表现=================
	private bool m_IfDelay = false;
	private float m_DelayTime = 1.5f;
	private float m_DelayGo = 0;
	//=================等待下标志表现=================

	public void Init(Vector3 Pos , GameObject father)
	{
		safeUseDB();
		transform.localPosition = Pos;
		string LordName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		string wildPicName = m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWild;
		
		// InitWildAnimRes returns null when the texture is missing from the pack.
		SpecAnimImg.atlas = InitWildAnimRes(wildPicName,m_speedUpAtlas);
		SpecAnimImg.spriteName = "01";
		m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
		m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
		m_SpeedUpAnim.AnimPlaySpeed = 16;
		m_Father = father;
	}

	// Use this for initialization
	void Start () 
	{
		
		m_PlayAnim = true;
		SpecAnimImg.enabled = true;
		if(!m_SpeedUpAnim.IsPlayingAnim)
		{
			m_AnimCount = 0;
			m_SpeedUpAnim.F_StartPlayAnim(true,true,this.gameObject,"PlayAnimLastFrame");
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(m_PlayAnim)
		{
			m_SpeedUpAnim.F_Update();
		}

		if(m_IfStartRotation)
		{
			m_dTime += Time.deltaTime;
			if(m_dTime <= m_dwRotateTime)
			{
				// offset makes the angle 0 at t=0, and scale makes it reach m_dRotateAngle at
				// t=m_dwRotateTime. With mid 7, param 1 and 15 s: atan(8) - atan(-7) ≈ 2.875, so
				// 3600 degrees gives a scale of about 1252.
				m_dCurAngle = m_dCurveScale * (Mathf.Atan((m_dTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
				// The angle is negated, so the needle turns toward negative z.
				m_dCurAngle = -m_dCurAngle;
				NorthTra.transform.localEulerAngles = new Vector3(0,0,m_dCurAngle);
			}
			else
			{
				// The needle keeps the angle from the last frame inside the window, which is close
				// to the target but not set to it exactly.
				m_IfStartRotation = false;
				m_dTime = 0;
				m_dCurAngle = 0;
				m_IfDelay = true;
				Eff[0].SetActive(true);
			}
		}


		if(m_IfDelay)
		{
			m_DelayGo += Time.deltaTime;
			if(m_DelayGo > m_DelayTime)
			{
				m_IfDelay = false;
				m_DelayGo = 0;
				m_Father.SendMessage("EndCompassWild");
			}
		}
	}

	/*开始方向盘动画 + 声音*/
	void StartWheel()
	{
		NorthPic.enabled = true;
		int index = m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWildDir;
		//=================方向信息=================
		if(index == 4)
		{
			m_dRotateAngle += 45;
		}
		else if(index == 3)
		{
			m_dRotateAngle += 90;
		}
		else if(index == 2)
		{
			m_dRotateAngle += 135;
		}
		else if(index == -1)
		{
			m_dRotateAngle += 180;
		}
		else if(index == -4)
		{
			m_dRotateAngle += 225;
		}
		else if(index == -3)
		{
			m_dRotateAngle += 270;
		}
		else if(index == -2)
		{
			m_dRotateAngle += 315;
		}
		//=================方向信息=================

		m_dCurveOffset = Mathf.Atan(-m_dCurveMid / m_dCurveParam);
		m_dCurveScale = m_dRotateAngle / (Mathf.Atan((m_dwRotateTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
		m_IfStartRotation = true;
	}

	
	//创建state动画的声音，贴图等
	UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas)
	{
		// A cached atlas is used when found; otherwise one is built from the pack texture with
		// modelAtlas.
		UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if(atlas == null)
		{
			string LordName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D t2d = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(LordName,resName);
			if(t2d == null)
			{
				return null;
			}
			atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(t2d,resName,modelAtlas , "Compass");
		}
		return atlas;
	}

	void PlayAnimLastFrame()
	{
		m_AnimCount ++;
		// Fires F_PlayAnimEnd on the 15th loop-end callback.
		if(m_AnimCount >= m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}

	/*每次动画结束会调用（音阶上升动画）*/
	public void F_PlayAnimEnd()
	{
		m_AnimCount = 0;
		m_AnimGo ++;
		if(m_AnimGo >= m_AnimAll)
		{
			m_SpeedUpAnim.F_StopPlayAnim();
			StartWheel();
			m_Father.SendMessage("PlayCompassSound");
		}
		else
		{
			m_SpeedUpAnim.F_StopPlayAnim();
			m_SpeedUpAnim.F_StartPlayAnim(true,true,this.gameObject,"PlayAnimLastFrame");
		}
	}
}
