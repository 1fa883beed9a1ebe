/*
 * Runs the free-spin choice screen of a slot mission as a Unity view, with five layouts picked by
 * V_FreeSpinSelectType. Start loads or reuses the intro effect for V_FreeSpinSelectEffType, runs
 * the matching Init method and plays the intro sound. For layouts 0, 1 and 2, Update waits out a
 * timer, then swaps the intro for a panel that lists the mission's spin counts or coin bonuses.
 * Layouts 3 and 4 instead show button sets after a per-effect delay. A click handler stores the
 * chosen index, and either EndSellectFreeSpin or OnClickCloseBonusAndSpin writes it to the slots
 * DB, closes the alert and sends EndFreeSpin.
 */
using System.Collections.Generic;
using UnityEngine;
public class FreeSpinSelect_pre : ViewBase, AlertHandler, EventHandler
{
    //判断是免费中
    private UILabel EffObjLable1;
    private UILabel EffObjLable2;
    private UILabel EffObjLable3;
    public GameObject oldFreeSpinWild;
    public Transform oldEffFreeSpinWildTf;
    public Transform newEffFreeSpinWildTf;

    //////////////////////////////////////////////////
    //选择界面
    public UISprite FreeSpinWildBg;
    public UISprite FreeSpinPandasBg;
    public UISprite FreeSpinWildOnceBg;

    public GameObject FreeSpinWildObj;
    public GameObject FreeSpinWildObjClose;
    public GameObject FreeSpinPandasObj;
    public GameObject EffPandaFreeSpin;

    public GameObject FreeSpinWildOnceObj;

    //转盘中的说明文字
    public UILabel FreeSpinWildLab1;
    public UILabel FreeSpinWildLab2;
    public UILabel FreeSpinWildLab3;
    public UILabel FreeSpinWildOnceLab3;

    //背景选择游戏的文字
    public UILabel PandaLab_backgrpund1;
    public UILabel PandaLab_backgrpund2;
    public UILabel PandaLab_backgrpund3;

    public BoxCollider FreeSpinWildBox1;
    public BoxCollider FreeSpinWildBox2;
    public BoxCollider FreeSpinWildBox3;
    public BoxCollider FreeSpinWildOnceBox3;

    public BoxCollider FreeSpinCoinsBox1;
    public BoxCollider FreeSpinCoinsBox2;
    public BoxCollider FreeSpinCoinsBox3;
    //////////////////////////////////////////////////
    //主界面
    public GameObject[] EffFreeSpinWild;

    /// <summary>
    /// Button roots indexed by EffType; their children are found by names such as "btn0" and
    /// "btn4/sm/Num/...".
    /// </summary>
    public GameObject[] FreeFreeSpinBtn;

    /// <summary>
    /// Seconds, indexed by EffType, that Invoke waits before FreeFreeSpinBtnOpen shows the buttons.
    /// </summary>
    public float[] OpenFreeSpinBtnTime; //打开次数开关的时机

    /// <summary>
    /// Index of the picked option, 0-based. The SM5 button also writes 4, and the Panda clicks
    /// reuse this field as the row of the coin bonus.
    /// </summary>
    private int m_SelectedFreeSpin = 0;//记录选择几

    /// <summary>
    /// Passed to SetSellectBonusAndSpin; the only assignment in this class is its initializer.
    /// </summary>
    private int m_SelectedBonusAndSpin = 0;//记录bonus选择几

    //转盘中的数字
    private List<int> m_FreeSpinTimes = new List<int>();

    //bonus和freespin的相关数字放在一起展示
    private List<long> m_BonusAndFreeSpin = new List<long>();

    GameConsole_pre gameConsoleScript;

    /// <summary>
    /// First timer: while set, Update adds frame time until m_DelayEffTime is reached and then
    /// shows the selection panel. The Init methods may raise the 4-second default first.
    /// </summary>
    bool m_IfDelayEff = false;
    float m_DelayEffTimeGo = 0;
    float m_DelayEffTime = 4.0f;

    /// <summary>
    /// Second timer: it runs 1.5 seconds after a bonus pick before the screen closes.
    /// </summary>
    bool m_IfDelayEff2 = false;
    float m_DelayEffTimeGo2 = 0;
    float m_DelayEffTime2 = 1.5f;

    int EffType;

    /// <summary>
    /// Latch shared by OnClickStart1-5 and OnClickStartSM5, so that only the first of these clicks
    /// commits a choice.
    /// </summary>
    bool OnlyCanClickOne = false;

    /// <summary>
    /// Child object names built in OnClickFreeFreeSpinBtnSM from the mission's SM values.
    /// </summary>
    string strNum;
    string strMulitL;
    string strMulitR;
    #region 新魔改音效
    AudioClip m_Audio;
    AudioClip m_Select5Audio;
    public AudioClip m_FreeSpinSelectClick;

    private AudioSource m_Source;
    private AudioSource m_Source2;


    #endregion

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        EffType = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType;

        // The prefab is loaded only when the inspector slot for this effect type is empty. It is
        // loaded by the name "<EffType>_FreeSpinSelectPrefab", for example
        // "3_FreeSpinSelectPrefab".
        if (EffFreeSpinWild[EffType] == null)
        {

            string fileName = EffType.ToString() + "_FreeSpinSelectPrefab";
            if (Resources.Load("FreeSpinResources/FreeSpinSelectPrefab/" + fileName))
            {
                EffFreeSpinWild[EffType] = Instantiate(Resources.Load("FreeSpinResources/FreeSpinSelectPrefab/" + fileName)) as GameObject;

                // Types up to 9 go under the old effect parent, with hand-set offsets for types 2
                // and 9. Higher types go under the new parent at the origin.
                if (EffType <= 9)
                {
                    EffFreeSpinWild[EffType].transform.SetParent(oldEffFreeSpinWildTf);
                    if (EffType == 2)
                    {
                        EffFreeSpinWild[EffType].transform.localPosition = new Vector3(2.3f, 2.3f, 0);
                        EffFreeSpinWild[EffType].transform.localScale = new Vector3(0.99992f, 0.99992f, 1);
                    }
                    else if (EffType == 9)
                    {
                        EffFreeSpinWild[EffType].transform.localPosition = new Vector3(-30, 0, 0);
                        EffFreeSpinWild[EffType].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        EffFreeSpinWild[EffType].transform.localPosition = Vector3.zero;
                        EffFreeSpinWild[EffType].transform.localScale = Vector3.one;
                    }

                }
                else
                {
                    EffFreeSpinWild[EffType].transform.SetParent(newEffFreeSpinWildTf);
                    EffFreeSpinWild[EffType].transform.localPosition = Vector3.zero;
                    EffFreeSpinWild[EffType].transform.localScale = Vector3.one;
                }

                

                // The effect is created hidden, and the Init method chosen below turns it on.
                EffFreeSpinWild[EffType].SetActive(false);
            }
            else
            {
                // A missing prefab leaves the slot null, and the Init methods below then
                // dereference it.
                EffFreeSpinWild[EffType] = null;
                Debug.LogError("没有在资源文件夹中找到预制件");
            }
        }

        // Values outside 0-4 start no layout, but the sound setup and the label fill below still
        // run.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            InitFreeSpinWild();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            InitBonusAndSpinWild();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2)
        {
            InitFreeSpinWildOnce();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            InitFreeFreeSpinWild();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 4)
        {
            InitLabelFreeFreeSpinWild();
        }

        initSoundEff();
        PlayDiamondStartEff();

        //判断是免费中
        if (GameObject.Find("EffObjLable1") != null)
        {
            EffObjLable1 = GameObject.Find("EffObjLable1").GetComponent<UILabel>();

            m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
            EffObjLable1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[0].ToString());

        }
        if (GameObject.Find("EffObjLable2") != null)
        {
            EffObjLable2 = GameObject.Find("EffObjLable2").GetComponent<UILabel>();

            EffObjLable2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[1].ToString());

        }

        if (GameObject.Find("EffObjLable3") != null)
        {
            EffObjLable3 = GameObject.Find("EffObjLable3").GetComponent<UILabel>();

            EffObjLable3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[2].ToString());

        }
    }
    // Update is called once per frame
    void Update()
    {
        // Layouts 0, 1 and 2 set this timer; layouts 3 and 4 never use it.
        if (m_IfDelayEff == true)
        {
            m_DelayEffTimeGo += Time.deltaTime;
            // OnClickEnd sets the elapsed time to the limit, so this check passes on the very next
            // frame.
            if (m_DelayEffTimeGo >= m_DelayEffTime)
            {
                m_DelayEffTimeGo = 0;
                m_IfDelayEff = false;

                if (EffObjLable1 != null)
                {
                    oldFreeSpinWild.SetActive(false);
                    FreeSpinWildLab1.gameObject.SetActive(false);
                    FreeSpinWildLab2.gameObject.SetActive(false);
                    FreeSpinWildLab3.gameObject.SetActive(false);
                }
                else
                {
                    // Destroying the effect here means EffFreeSpinWild[EffType] is not valid
                    // afterwards.
                    Destroy(EffFreeSpinWild[EffType].gameObject);
                }

                FreeSpinWildObjClose.SetActive(false);

                string packName = "FreeSpinSelect";

                // The background texture comes from the resource pack of the current mission's
                // name, packed under "FreeSpinSelect".
                string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                Texture2D Dic = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resName, packName);

                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
                {
                    FreeSpinWildObj.SetActive(true);
                    //设置选择界面的背景图
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinWildBg, packName, Dic,"AllPngWH", "FreeSpinSelect");
                    FreeSpinWildBg.MakePixelPerfect();


                    m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
                    FreeSpinWildLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[0].ToString());
                    FreeSpinWildLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[1].ToString());
                    FreeSpinWildLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[2].ToString());
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
                {
                    FreeSpinPandasObj.SetActive(true);

                    //设置选择界面的背景图
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LineMultipe != string.Empty)
                    {
                        EffPandaFreeSpin.SetActive(true);
                    }

                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinPandasBg, packName, Dic, "AllPngWH", "FreeSpinSelect");
                    FreeSpinPandasBg.MakePixelPerfect();

                    m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
                    m_BonusAndFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne;

                    // Each row combines coins and spins, for example 5000 and 10 give "5,000
                    // coins\n+\n10 Free Spins", then passes through format string 10210.
                    PandaLab_backgrpund1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), (m_BonusAndFreeSpin[0].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[0].ToString() + " Free Spins"));
                    PandaLab_backgrpund2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), (m_BonusAndFreeSpin[1].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[1].ToString() + " Free Spins"));
                    PandaLab_backgrpund3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), (m_BonusAndFreeSpin[2].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[2].ToString() + " Free Spins"));
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2)
                {
                    //设置选择界面的背景图
                    FreeSpinWildOnceObj.SetActive(true);
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinWildOnceBg, packName, Dic, "AllPngWH", "FreeSpinSelect");
                    FreeSpinWildOnceBg.MakePixelPerfect();

                    m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
                    // The once layout shows only the third count, m_FreeSpinTimes[2], and uses
                    // string 10330.
                    FreeSpinWildOnceLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10330), m_FreeSpinTimes[2].ToString());
                }
            }
        }

        if (m_IfDelayEff2 == true)
        {
            m_DelayEffTimeGo2 += Time.deltaTime;
            // The check is strictly greater, so closing happens on the first frame after 1.5
            // seconds have passed.
            if (m_DelayEffTimeGo2 > m_DelayEffTime2)
            {
                m_DelayEffTimeGo2 = 0;
                m_IfDelayEff2 = false;

                // Called once because the flag is cleared above.
                OnClickCloseBonusAndSpin();
            }
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }
    /// <summary>
    /// Skips the intro wait for the timed layouts. It does nothing when the pre-placed scene labels
    /// exist, and it affects Update only while m_IfDelayEff is set.
    /// </summary>
    private void OnClickEnd()
    {
        if (EffObjLable1 != null)
        {
            return;
        }

        m_DelayEffTimeGo = m_DelayEffTime;
        StopDiamondStartEff();
    }
    /// <summary>
    /// Layout 3 keeps the intro effect visible and shows the buttons after
    /// OpenFreeSpinBtnTime[EffType] seconds.
    /// </summary>
    private void InitFreeFreeSpinWild()
    {
        EffFreeSpinWild[EffType].SetActive(true);

        // Invoke finds the method by its name string, so renaming FreeFreeSpinBtnOpen stops this
        // call silently.
        Invoke("FreeFreeSpinBtnOpen", OpenFreeSpinBtnTime[EffType]);
    }
    private void InitLabelFreeFreeSpinWild()
    {
        // Writes each spin count into "btn<i>/FreeSpinNum", so the button root needs one child per
        // list entry. For example, three counts need btn0 to btn2.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne.Count; i++)
        {
            FreeFreeSpinBtn[EffType].transform.Find("btn" + i + "/FreeSpinNum").GetComponent<UILabel>().text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[i].ToString();
        }

        EffFreeSpinWild[EffType].SetActive(true);

        Invoke("FreeFreeSpinBtnOpen", OpenFreeSpinBtnTime[EffType]);
    }
    private void FreeFreeSpinBtnOpen()
    {
        FreeFreeSpinBtn[EffType].SetActive(true);
    }
    /// <summary>
    /// Layout 0 starts the first timer. Effect types 1 and 9 have longer animations and wait 8 and
    /// 7 seconds instead of 4.
    /// </summary>
    private void InitFreeSpinWild()
    {
        m_IfDelayEff = true;
        EffFreeSpinWild[EffType].SetActive(true);

        if (EffType == 1)
        {
            m_DelayEffTime = 8f;
        }
        else if (EffType == 9)
        {
            m_DelayEffTime = 7.0f;
        }
    }
    private void InitFreeSpinWildOnce()
    {
        m_IfDelayEff = true;
        EffFreeSpinWild[EffType].SetActive(true);
    }
    private void InitBonusAndSpinWild()
    {
        // Layout 1 uses the same timer and waits 6 seconds for effect type 2.
        m_IfDelayEff = true;
        EffFreeSpinWild[EffType].SetActive(true);

        if (EffType == 2)
        {
            m_DelayEffTime = 6.0f;
        }
    }
    private void OnClickStart1()
    {
        // The click sound plays before the latch check, so repeated clicks still make a sound.
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false); 
        if (OnlyCanClickOne)
        {
            return;
        }
        // The latch is set even in layouts that do not handle this button, such as 1 and 2, which
        // blocks the other OnClickStart buttons there.
        OnlyCanClickOne = true;


        m_SelectedFreeSpin = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            // Layout 3 first reveals the chosen button and commits 2.8 seconds later, so its
            // animation can play.
            Invoke("EndSellectFreeSpin",2.8f);

            OnClickFreeFreeSpinBtn();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 4)
        {
            EndSellectFreeSpin();
        }

    }
    private void OnClickStart2()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);
        if (OnlyCanClickOne)
        {
            return;
        }
        OnlyCanClickOne = true;


        m_SelectedFreeSpin = 1;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
           
            Invoke("EndSellectFreeSpin",2.8f);

            OnClickFreeFreeSpinBtn();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 4)
        {
            EndSellectFreeSpin();
        }
    }
    private void OnClickStart3()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);
        if (OnlyCanClickOne)
        {
            return;
        }
        OnlyCanClickOne = true;

        m_SelectedFreeSpin = 2;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            
            Invoke("EndSellectFreeSpin",2.8f);

            OnClickFreeFreeSpinBtn();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 4)
        {
            EndSellectFreeSpin();
        }
    }
    private void OnClickStart4()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);
        if (OnlyCanClickOne)
        {
            return;
        }
        OnlyCanClickOne = true;


        m_SelectedFreeSpin = 3;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            
            Invoke("EndSellectFreeSpin",2.8f);

            OnClickFreeFreeSpinBtn();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 4)
        {
            EndSellectFreeSpin();
        }
    }
    private void OnClickStart5()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);
        if (OnlyCanClickOne)
        {
            return;
        }
        OnlyCanClickOne = true;

        m_SelectedFreeSpin = 4;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            
            Invoke("EndSellectFreeSpin",2.8f);

            OnClickFreeFreeSpinBtn();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 4)
        {
            EndSellectFreeSpin();
        }

    }
    /// <summary>
    /// A special fifth button in layout 3 with longer timing. Its sound stops at 3.9 seconds and
    /// the choice is committed at 5.8 seconds. Layout 4 does not commit from this button.
    /// </summary>
    private void OnClickStartSM5()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);
        if (OnlyCanClickOne)
        {
            return;
        }
        OnlyCanClickOne = true;

        m_SelectedFreeSpin = 4;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            Invoke("EndSellectFreeSpin", 5.8f);
            Invoke("StopSelect5Eff", 3.9f);

            OnClickFreeFreeSpinBtnSM();
        }

        // Runs after the latch check, so the special sound plays once whatever the layout.
        PlaySelect5Eff();
    }
    private void OnClickFreeFreeSpinBtn()
    {
        
        // Missions whose top-collect names include "WildRose" also record the pick as a 1-based
        // string, for example index 2 gives "3".
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WildRose"))
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon = (m_SelectedFreeSpin + 1).ToString();
        }

        // Hides the chosen "xuanze/btn<i>" inside the effect and shows the matching revealed
        // button in the button root.
        EffFreeSpinWild[EffType].transform.Find("xuanze/btn" + m_SelectedFreeSpin).gameObject.SetActive(false);
        FreeFreeSpinBtn[EffType].transform.Find("btn" + m_SelectedFreeSpin).gameObject.SetActive(true);
    }

    private void OnClickFreeFreeSpinBtnSM()
    {
        // Names are built from mission values, for example Num 10, MultL 2 and MultR 3 give
        // "btn4_10", "btn4_x2L" and "btn4_x3R". Each must exist as a child, or Find returns null.
        strNum = "btn4_" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinNum;
        strMulitL = "btn4_x" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultL + "L";
        strMulitR = "btn4_x" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultR + "R";

        EffFreeSpinWild[EffType].transform.Find("xuanze/btn" + m_SelectedFreeSpin).gameObject.SetActive(false);
        FreeFreeSpinBtn[EffType].transform.Find("btn" + m_SelectedFreeSpin).gameObject.SetActive(true);
        FreeFreeSpinBtn[EffType].transform.Find("btn4/sm/Num/"+strNum).gameObject.SetActive(true);
        FreeFreeSpinBtn[EffType].transform.Find("btn4/sm/Mulit/" + strMulitL).gameObject.SetActive(true);
        FreeFreeSpinBtn[EffType].transform.Find("btn4/sm/Mulit/" + strMulitR).gameObject.SetActive(true);

        // The values are reset only after the names above are built and shown. Moving this earlier
        // would select the "0" objects.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinNum = 0;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultL = 0;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultR = 0;
    }

    /// <summary>
    /// This handler has no latch and depends on EndSellectFreeSpin turning off FreeSpinWildOnceBox3
    /// to stop repeat picks.
    /// </summary>
    private void OnClickStartOnce3()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);
        m_SelectedFreeSpin = 2;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2)
        {
            EndSellectFreeSpin();
        }
    }

    private void PandaOnClickStart1()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);

        // The bonus layout stores its row in m_SelectedFreeSpin. EndSellectBonusAndSpin uses that
        // row to index the coin bonus list.
        m_SelectedFreeSpin = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            EndSellectBonusAndSpin();
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);
    }

    private void PandaOnClickStart2()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);

        m_SelectedFreeSpin = 1;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            EndSellectBonusAndSpin();
        }
    }

    private void PandaOnClickStart3()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick, false);

        m_SelectedFreeSpin = 2;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            EndSellectBonusAndSpin();
        }
    }

    //直接freespin的选择
    private void EndSellectFreeSpin()
    {
        // Turning off all four pick colliders blocks further clicks once the choice is committed.
        FreeSpinWildBox1.enabled = false;
        FreeSpinWildBox2.enabled = false;
        FreeSpinWildBox3.enabled = false;
        FreeSpinWildOnceBox3.enabled = false;

        // The choice is written before the alert closes and before EndFreeSpin is sent, so
        // listeners of that event already see it.
        m_ControlMgr.m_DBMgr.m_slotsDB.SetSellectFreeSpin(m_SelectedFreeSpin);

        StopDiamondStartEff();

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "0");

        //魔改js
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
        {
            // The flag is cleared before the rank event is sent, so AddRank "3" is raised at most
            // once for each time the flag is set.
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3");
        }
    }

    //bonus和freespin选择
    private void OnClickCloseBonusAndSpin()
    {
        //选择界面设置数据
        m_ControlMgr.m_DBMgr.m_slotsDB.SetSellectBonusAndSpin(m_SelectedBonusAndSpin, m_SelectedFreeSpin);

        StopDiamondStartEff();

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "0");

        //魔改js
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3");
        }
    }

    /// <summary>
    /// Pays the bonus at once, then waits for the second timer before committing and closing.
    /// </summary>
    private void EndSellectBonusAndSpin()
    {
        FreeSpinCoinsBox1.enabled = false;
        FreeSpinCoinsBox2.enabled = false;
        FreeSpinCoinsBox3.enabled = false;

        // Only a positive bonus is added to the player's points and announced through
        // OnlyAddCoinAdmin with the amount and "true". A zero or negative value skips the payout.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin] > 0)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin]);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin].ToString(), "true");
        }

        // Starts the 1.5-second delay. Update then calls OnClickCloseBonusAndSpin.
        m_IfDelayEff2 = true;
    }

    public void F_ShowAlert(string Parameter)
    {

    }
    public void F_ClosedAlert()
    {
    }

    /// <summary>
    /// Looks up the mission's sounds by resource name. A missing intro or special sound becomes
    /// null. A missing click sound keeps the clip set in the inspector.
    /// </summary>
    void initSoundEff()
    {
        string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "FreeSpinSelSound") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "FreeSpinSelSound");
        }
        else
        {
            m_Audio = null;
        }
		 if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "SMBG") != null)
        {
            m_Select5Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "SMBG");
        }
        else
        {
            m_Select5Audio = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "FreeSpinSelectClick") != null)
        {
            m_FreeSpinSelectClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName, "FreeSpinSelectClick");
        }

    }
    void PlayDiamondStartEff()
    {
        // With effects off, the source is never assigned, which is why the stop methods check
        // V_Effect first.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }
    void PlaySelect5Eff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source2 = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Select5Audio, false);
        }
    }

    void StopSelect5Eff()
    {
        // The V_Effect check comes first, so a null m_Source2 is not touched when effects are off.
        // With effects on, StopSelect5Eff still needs PlaySelect5Eff to have run first.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source2.isPlaying)
            m_Source2.Stop();//可以将声音调到最小还是播放在流逝的时间里
    }
    void StopDiamondStartEff()
    {
        // The same short-circuit guards m_Source. OnClickEnd and both commit paths call this, so
        // the intro sound stops once a choice is made.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source.isPlaying)
            m_Source.Stop();//可以将声音调到最小还是播放在流逝的时间里
    }
}
