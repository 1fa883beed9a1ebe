/*
 * Shows a paid wheel popup. Start fills the multiplier and value labels from the settings and
 * readies the store item, and a tap starts the purchase. When the CheckPay event finds gold above
 * zero in the shop data, it sets up an arctan ease-out spin that Update plays for m_fwRotateTime
 * seconds. The stop segment comes from the shop's V_RaceIndex, so the wheel only displays a result
 * held in the shop data. SpinEnd then counts the bonus label up to that gold, and closing credits
 * it and clears the wheel's settings.
 */
using System;
using UnityEngine;

public class SpinTurntable2_pre : ViewBase,EventHandler,AlertHandler {

    //属性
    #region 属性
    public UILabel TitleBonus;
    public GameObject Close;
    public GameObject Collect;
    public GameObject TurntableBtn;
    public GameObject loading;

    public GameObject TurntableObj;

    public UILabel Bonus;//奖励数值
    public UILabel Mult;//奖励倍数
    public UILabel Price;//转盘价格
    public UILabel Value;//对应盘面上部数值
    public UILabel[] MultLabel;

    public AudioClip BgSound;
    private AudioSource m_BgSound;
    public AudioClip WheelSound;
    private AudioSource m_wheelSound;
    public AudioClip EndWheelSound;
    private AudioSource m_EndWheelSound;

    public GameObject winEff;
    #endregion


    //变量
    #region 变量

    private float m_fCurAngle;
    /// <summary>
    /// Time in seconds where the arctan curve is steepest, so the wheel turns fastest near 2 s and
    /// slows for the rest of the run.
    /// </summary>
    private float m_fCurveMid = 2f;//曲线拐点处X值
    /// <summary>
    /// Divides the time offset inside the arctan; a larger value flattens the curve and spreads the
    /// slowdown over more time.
    /// </summary>
    private float m_fCurveParam = 2f;//曲线参数调整值
    private float m_fTime;//计时
    private float m_fCurveScale;//曲线缩放
    private float m_fCurveOffset;//曲线偏移
    /// <summary>
    /// Degrees the stop point moves back per segment index: index 2 stops 80 degrees short of a
    /// whole turn.
    /// </summary>
    private float m_fRotateOffsetNow = 40f;//转盘错位
    /// <summary>
    /// Starts as the base value that CheckPay multiplies by the spin time to give 1800 degrees of
    /// whole turns; CheckPay then replaces it with the total target angle.
    /// </summary>
    private float m_fRotateAngle = 180f;//旋转角度
    /// <summary>
    /// Spin length in seconds; the curve is scaled so the full angle is reached exactly at this
    /// time, and Update stops the wheel once the timer passes it.
    /// </summary>
    private float m_fwRotateTime = 10f;
    private bool m_bCanSpin;//是否已点击开始旋转
    private bool EndToGetBonus = false;//是否启动加分效果到Bonus
    /// <summary>
    /// Segment index from the shop; -1 means no paid result yet, which SpinEnd and OnClickClose
    /// check before showing or crediting anything.
    /// </summary>
    private int index = -1;

    /// <summary>
    /// Count-up speed in coins per second, set to a fifth of the total so the count-up lasts about
    /// five seconds.
    /// </summary>
    private double AddSpeed;
    private double BonusAll = 0;//赠送的钱
    private double GoBonus = 0;//加钱过程中
    #endregion

    public SpinTurntable2_pre() { }

	private void Awake () 
    {
	}
    public void F_ShowAlert(string Parameter)
    {
    }

	// Use this for initialization
	void Start () 
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        InitTurntable();
        // MultLabel needs at least as many entries as the wheel array.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_wheel.Length; i++)
        {
            MultLabel[i].text = "X" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_wheel[i];
        }
        Value.text = long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_value).ToString("n0");
        // The ceiling shown is the base value times ten, e.g. a value of 50000 shows $500,000.
        TitleBonus.text = "Spin to win 2X to 10X Up to $" + (long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_value) * 10).ToString("n0");
        m_BgSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BgSound,false);
    }

    #region 事件接口
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {

        }
        else if (EventId == EM_GAMEEVENT.CheckPay)
        {
            DisableLoading();
            Debug.LogError("转盘买好啦" + m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold);
            
            // Any reply other than the literal "False" clears the first-purchase offer fields.
            if (Parameter1 != "False")
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }
            // Zero gold means no granted reward, so the wheel stays idle and the buttons stay
            // visible.
            if(m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
            {
                Close.SetActive(false);
                TurntableBtn.SetActive(false);
                index = m_ControlMgr.m_DBMgr.m_ShopDB.V_RaceIndex;
                // Total angle is 1800 degrees of whole turns plus 360 minus 40 per index; index 2
                // gives 1800 + 280 = 2080.
                m_fRotateAngle = m_fRotateAngle * m_fwRotateTime + (360 - m_fRotateOffsetNow * index);
                m_fCurveOffset = Mathf.Atan(-m_fCurveMid / m_fCurveParam);
                // The offset makes the curve zero at t = 0, and the divisor is the arctan span
                // from t = 0 to t = 10, atan(4) - atan(-1), about 2.11 radians, so the curve ends
                // on the full angle; 2080 degrees gives a scale near 985.
                m_fCurveScale = m_fRotateAngle / (Mathf.Atan((m_fwRotateTime - m_fCurveMid) / m_fCurveParam) - m_fCurveOffset);
                m_bCanSpin = true;
                if (m_BgSound != null && m_BgSound.isPlaying)
                {
                    m_BgSound.volume = 0.5f;
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Type == "freespin")
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll = 0;
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.PayOver)
        {
            
                DisableLoading();
            

          
        }
    }
    #endregion



    // Update is called once per frame
    void Update () 
    {
        if (m_bCanSpin) 
        {     
            m_fTime += Time.deltaTime;
            if (m_fTime <= m_fwRotateTime) 
            {
                // The angle runs from 0 at t = 0 to minus the full angle at the end, in the
                // negative z direction, changing fastest near t = 2.
                m_fCurAngle = -m_fCurveScale * (Mathf.Atan((m_fTime - m_fCurveMid) / m_fCurveParam) - m_fCurveOffset);
                TurntableObj.transform.localEulerAngles = new Vector3(0, 0, m_fCurAngle);
            } 
            else 
            {
                // Clearing the timer and flag makes this branch run once per spin; SpinEnd follows
                // half a second later.
                m_fTime = 0;
                m_bCanSpin = false;
                Invoke("SpinEnd", 0.5f);
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }
                if (m_BgSound != null && m_BgSound.isPlaying)
                {
                    m_BgSound.Stop();
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }
            }
        }
        if (EndToGetBonus)
        {
            // The last step can overshoot the total by one frame's increment; the else branch then
            // clamps to the exact total on the next frame.
            if (GoBonus < BonusAll)
            {
                GoBonus += Time.deltaTime * AddSpeed;
            }
            else
            {
                GoBonus = BonusAll;
                EndToGetBonus = false;
            }
            Bonus.text = GoBonus.ToString("n0");
        }
	}

    private void SpinEnd() 
    {
        if (index != -1)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.m_BuyTurntablShow = true;
            winEff.SetActive(true);
            Collect.GetComponent<UISprite>().spriteName = "Collect2";
            Collect.GetComponent<BoxCollider>().enabled = true;
            Mult.text = "X" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_wheel[index];
            Bonus.text = "0";
            BonusAll = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold;
            AddSpeed = BonusAll / 5;
            EndToGetBonus = true;
            
        }
    }

    private void OnClickTurntable()
    {
        // Result comes back through the CheckPay and PayOver events, both of which hide the
        // loading cover.
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 35);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        // Fallback hides the loading cover after 122 s if no pay event arrives; DisableLoading
        // cancels it when one does.
        Invoke("DisableLoading", 122f);
    }
    private void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }
    private void OnClickClose()
    {
        // Gold is credited only after a paid result, and before V_GetGold is zeroed below.
        if (index != -1)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString(), "true");
        }
        if (m_BgSound != null && m_BgSound.isPlaying)
        {
            m_BgSound.Stop();
        }
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Active = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_value = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_pid = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_price = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_wheel = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_vippo = null;
        m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold = 0;
        // CanSpin is sent only when StartRewardTopCollectNum is zero; otherwise the count is just
        // logged.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
        else
        {
            Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
        }
        // Unregistering before returning the alert result stops this view from taking further pay
        // events.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty);
    }
    /// <summary>
    /// Clears the same settings as OnClickClose plus the wheel type, but credits nothing.
    /// </summary>
    private void OnDestroy()
    {
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Active = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_Type = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_value = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_pid = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_price = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_wheel = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_vippo = null;
        m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold = 0;
    }
    private void InitTurntable()
    {
        Price.text = "FOR $" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_price;
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_pid);
    }
}
