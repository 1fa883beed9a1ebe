/*
 * Shows quest banners whose images come from addresses held in m_LvDB, in two slots that rotate
 * through their banners. For each of eight quest types, a loader returns early if its banner
 * exists or its address is empty; otherwise it uses a cached file under quest/ or downloads one. A
 * callback then puts the texture on the type's material and clones the type's prefab under a slot
 * parent. Slot 0 takes type 1, FreeSpinWin, MathUpWin, MegaWin and Battle, and slot 1 takes type
 * 2, CashBack and VIP. Update swaps the visible banner of each slot on its own timer, and each
 * quest event reruns one loader.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements EventHandler so the events registered in Start reach HandleEventMsg.
/// </summary>
public class QuestMgr : ViewBase,EventHandler
{
    /// <summary>
    /// Prefabs cloned once their texture is ready; each pairs with the material of the same name
    /// below.
    /// </summary>
    public GameObject QuestType_1Object;
    public GameObject QuestType_2Object;
    public GameObject QuestType_VIPObject;
    public GameObject QuestType_CashBackObject;
    public GameObject QuestType_FreeSpinWinObject;   
    public GameObject QuestType_MathUpWinObject;    
    public GameObject QuestType_MegaWinObject; 
    public GameObject QuestType_BattleObject;

    /// <summary>
    /// Materials that receive the loaded textures; each texture is set before the matching prefab
    /// is cloned.
    /// </summary>
    public Material QuestType_1Material;
    public Material QuestType_2Material;
    public Material QuestType_VIPMaterial;
    public Material QuestType_CashBackMaterial;
    public Material QuestType_FreeSpinWinMaterial;
    public Material QuestType_MathUpWinMaterial;   
    public Material QuestType_MegaWinMaterial;
    public Material QuestType_BattleMaterial;

    /// <summary>
    /// Index 0 animates slot 0 and index 1 animates slot 1. Update plays forward, and the
    /// FatherTPPlayEnd methods play back.
    /// </summary>
    public TweenPosition[] FatherTP;
    /// <summary>
    /// Parents for the cloned banners: index 0 is slot 0 and index 1 is slot 1.
    /// </summary>
    public Transform[] QuestType_Father;

    /// <summary>
    /// Built banner for each type. A non-null value makes that type's loader return early, so a
    /// repeated event does not clone it again. The value is set only inside the matching callback.
    /// </summary>
    GameObject QuestType_1;
    GameObject QuestType_2;
    GameObject QuestType_VIP;
    GameObject QuestType_CashBack;
    GameObject QuestType_FreeSpinWin;
    GameObject QuestType_MathUpWin;
    GameObject QuestType_MegaWin;
    GameObject QuestType_Battle;

    /// <summary>
    /// Banners of each slot in the order their callbacks finished. The first one added stays active
    /// and later ones start hidden; the rotation expects one active entry at a time.
    /// </summary>
    List<GameObject> QuestList1=new List<GameObject>();
    List<GameObject> QuestList2=new List<GameObject>();

    /// <summary>
    /// All eight events are registered before anything is built, and banners are built right away
    /// only when IsGame is set.
    /// </summary>
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.Quest_1InfoOver, this);
        RegisterEventHandle(EM_GAMEEVENT.Quest_2InfoOver, this);
        RegisterEventHandle(EM_GAMEEVENT.Quest_VIPInfoOver, this);
        RegisterEventHandle(EM_GAMEEVENT.Quest_CashBackInfoOver, this);
        RegisterEventHandle(EM_GAMEEVENT.Quest_FreeSpinWinInfoOver, this);
        RegisterEventHandle(EM_GAMEEVENT.Quest_MathUpWinInfoOver, this);
        RegisterEventHandle(EM_GAMEEVENT.Quest_MegaWinInfoOver, this);
        RegisterEventHandle(EM_GAMEEVENT.Quest_BattleInfoOver, this);
        if (IsGame)
            InitQuest();
    }

    /// <summary>
    /// When false, banners appear only once InitQuest is called or a quest event arrives.
    /// </summary>
    public bool IsGame = false;

    /// <summary>
    /// Clears the type fields so every loader passes its guard again, destroys the banners of both
    /// slots and empties the lists, then starts the loaders. Seven loaders run here; the MathUpWin
    /// banner is built only through its event. Cached images are built within this call, and
    /// downloads finish later through their callbacks.
    /// </summary>
    public void InitQuest()
    {     
        QuestType_1 = null;
        QuestType_2 = null;
        QuestType_VIP = null;
        QuestType_CashBack = null;
        QuestType_FreeSpinWin = null;
        QuestType_MathUpWin = null;
        QuestType_MegaWin = null;
        QuestType_Battle = null;

        foreach (GameObject go in QuestList1)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }
        foreach (GameObject go in QuestList2)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }
        QuestList1.Clear();
        QuestList2.Clear();

        InitQuset_1Bg();
        InitQuset_2Bg();     
        InitQuset_VIPBg();

        InitQuset_CashBackBg();
        InitQuset_FreeSpinWinBg();
        InitQuset_MegaWinBg();      
        InitQuset_BattleBg();
    }

    /// <summary>
    /// Seconds since the last swap in each slot.
    /// </summary>
    float m_PassTime1 = 0f;
    float m_PassTime2 = 0f;
    /// <summary>
    /// Swap periods in seconds: slot 0 every 10, slot 1 every 15.
    /// </summary>
    private float m_GoTime1 = 10f;
    private float m_GoTime2 = 15f;

    /// <summary>
    /// Each timer resets on reaching its period even when the slot has nothing to rotate. With more
    /// than one banner, the first active one is found, the tween is played forward and its index
    /// saved, and the swap is run 0.6 seconds later through Invoke by method name. The strings must
    /// match the method names. Every entry must be a live object, since activeSelf is read on each.
    /// </summary>
    void Update()
    {
        m_PassTime1 += Time.deltaTime;
        if (m_PassTime1 >= m_GoTime1)
        {
            m_PassTime1 = 0;
            if (QuestList1.Count > 1)
            {
                for (int i = 0; i < QuestList1.Count; i++)
                {
                    if (QuestList1[i].activeSelf)
                    {
                        FatherTP[0].Play(true);//旋转滚动                        
                        ChangeIndex1 = i;
                        this.Invoke("FatherTPPlayEnd1", 0.6f);
                        break;
                    }
                }
            }
        }

        // Same steps for slot 1, with its own timer, tween and saved index.
        m_PassTime2 += Time.deltaTime;
        if (m_PassTime2 >= m_GoTime2)
        {
            m_PassTime2 = 0;
            if (QuestList2.Count > 1)
            {
                for (int i = 0; i < QuestList2.Count; i++)
                {
                    if (QuestList2[i].activeSelf)
                    {
                        FatherTP[1].Play(true);//旋转滚动                        
                        ChangeIndex2 = i;
                        this.Invoke("FatherTPPlayEnd2", 0.6f);
                        break;
                    }
                }
            }
        }
    
    }

    /// <summary>
    /// Index of the banner that was visible when the tween started; the delayed swap reads it.
    /// </summary>
    int ChangeIndex1;
    int ChangeIndex2;
    /// <summary>
    /// Hides the saved banner and shows the next one, wrapping to index 0 after the last: with 3
    /// banners and index 2, banner 0 is shown. The tween then plays back. The list must still hold
    /// ChangeIndex1 after the 0.6 second delay.
    /// </summary>
    void FatherTPPlayEnd1()
    {
        QuestList1[ChangeIndex1].SetActive(false);
        if (ChangeIndex1 + 1 == QuestList1.Count)
        {
            QuestList1[0].SetActive(true);
        }
        else
        {
            QuestList1[ChangeIndex1 + 1].SetActive(true);
        }
        FatherTP[0].Play(false);
    }

    /// <summary>
    /// Slot 1 counterpart of FatherTPPlayEnd1, with the same wrap rule.
    /// </summary>
    void FatherTPPlayEnd2()
    {
        QuestList2[ChangeIndex2].SetActive(false);
        if (ChangeIndex2 + 1 == QuestList2.Count)
        {
            QuestList2[0].SetActive(true);
        }
        else
        {
            QuestList2[ChangeIndex2 + 1].SetActive(true);
        }
        FatherTP[1].Play(false);
    }

    /// <summary>
    /// Maps each event to one loader and ignores both parameters. Because of the guards, an event
    /// for a type whose banner already exists does nothing.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.Quest_1InfoOver)
        {
            InitQuset_1Bg();
        }
        else if (EventId == EM_GAMEEVENT.Quest_2InfoOver)
        {
            InitQuset_2Bg();
        }
        else if (EventId == EM_GAMEEVENT.Quest_CashBackInfoOver)
        {
            InitQuset_CashBackBg();
        }
        else if (EventId == EM_GAMEEVENT.Quest_VIPInfoOver)
        {
            InitQuset_VIPBg();
        }
        else if (EventId == EM_GAMEEVENT.Quest_FreeSpinWinInfoOver)
        {
            InitQuset_FreeSpinWinBg();
        }
        else if (EventId == EM_GAMEEVENT.Quest_MathUpWinInfoOver)
        {
            InitQuset_MathUpWinBg();
        }
        else if (EventId == EM_GAMEEVENT.Quest_MegaWinInfoOver)
        {
            InitQuset_MegaWinBg();
        }
        else if (EventId == EM_GAMEEVENT.Quest_BattleInfoOver)
        {
            InitQuset_BattleBg();
        }
    }

    /// <summary>
    /// Loader for type 1. The cache name is quest/ plus the CalculateMD5Hash value of the address,
    /// so one address always maps to one file name. A cached file goes straight to the callback in
    /// this call; otherwise a download starts and later passes the same name to the callback.
    /// </summary>
    private void InitQuset_1Bg()
    {
        if (QuestType_1 != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_1 == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_1);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_1DownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_1, loadResName, Quest_1DownFinsh_CallBack);
        }
    }
    /// <summary>
    /// If no texture loads from the file, nothing is built and the field stays null, so a later
    /// event retries. Otherwise the texture goes on the material, and the clone is parented to slot
    /// 0 and added to its list. The clone is reset to the parent's origin at unit scale, since
    /// SetParent keeps the world transform by default. It is hidden if the slot already had a
    /// banner.
    /// </summary>
    private void Quest_1DownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_1Material.mainTexture = texture;
            QuestType_1 = Instantiate(QuestType_1Object) as GameObject;
            QuestType_1.transform.SetParent(QuestType_Father[0]);
            QuestList1.Add(QuestType_1);
            QuestType_1.transform.localPosition = Vector3.zero;
            QuestType_1.transform.localScale = Vector3.one;
            if (QuestList1.Count > 1)
            {
                QuestType_1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loader for type 2, with the same guard and cache-or-download steps as type 1 but its own
    /// address.
    /// </summary>
    private void InitQuset_2Bg()
    {
        if (QuestType_2 != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_2 == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_2);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_2DownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_2, loadResName, Quest_2DownFinsh_CallBack);
        }
    }
    /// <summary>
    /// Same as the type 1 callback, except that the banner goes into slot 1.
    /// </summary>
    private void Quest_2DownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_2Material.mainTexture = texture;
            QuestType_2 = Instantiate(QuestType_2Object) as GameObject;
            QuestType_2.transform.SetParent(QuestType_Father[1]);
            QuestList2.Add(QuestType_2);
            QuestType_2.transform.localPosition = Vector3.zero;
            QuestType_2.transform.localScale = Vector3.one;
            if (QuestList2.Count > 1)
            {
                QuestType_2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loader for CashBack, with the same cache-or-download steps.
    /// </summary>
    private void InitQuset_CashBackBg()
    {
        if (QuestType_CashBack != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_CashBack == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_CashBack);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_CashBackDownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_CashBack, loadResName, Quest_CashBackDownFinsh_CallBack);
        }
    }
    /// <summary>
    /// CashBack goes into slot 1 and rotates there with type 2 and VIP.
    /// </summary>
    private void Quest_CashBackDownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_CashBackMaterial.mainTexture = texture;
            QuestType_CashBack = Instantiate(QuestType_CashBackObject) as GameObject;
            QuestType_CashBack.transform.SetParent(QuestType_Father[1]);
            QuestList2.Add(QuestType_CashBack);
            QuestType_CashBack.transform.localPosition = Vector3.zero;
            QuestType_CashBack.transform.localScale = Vector3.one;
            if (QuestList2.Count > 1)
            {
                QuestType_CashBack.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loader for VIP, with the same guard and cache-or-download steps.
    /// </summary>
    private void InitQuset_VIPBg()
    {
        if (QuestType_VIP != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_VIP == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_VIP);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_VIPDownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_VIP, loadResName, Quest_VIPDownFinsh_CallBack);
        }
    }
    /// <summary>
    /// The VIP banner also goes into slot 1. Which callback finishes first decides its place in the
    /// rotation and whether it starts visible.
    /// </summary>
    private void Quest_VIPDownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_VIPMaterial.mainTexture = texture;
            QuestType_VIP = Instantiate(QuestType_VIPObject) as GameObject;
            QuestType_VIP.transform.SetParent(QuestType_Father[1]);
            QuestList2.Add(QuestType_VIP);
            QuestType_VIP.transform.localPosition = Vector3.zero;
            QuestType_VIP.transform.localScale = Vector3.one;
            if (QuestList2.Count > 1)
            {
                QuestType_VIP.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loader for FreeSpinWin, with the same cache-or-download steps.
    /// </summary>
    private void InitQuset_FreeSpinWinBg()
    {
        if (QuestType_FreeSpinWin != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_FreeSpinWinDownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_FreeSpinWin, loadResName, Quest_FreeSpinWinDownFinsh_CallBack);
        }
    }
    /// <summary>
    /// Here the texture is applied before the status check. Status "2" stops before cloning and
    /// leaves the field null, so each later event reruns the loader. Otherwise the banner joins
    /// slot 0.
    /// </summary>
    private void Quest_FreeSpinWinDownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_FreeSpinWinMaterial.mainTexture = texture;
            if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_FreeSpinWin == "2")
            {
                return;
            }
            QuestType_FreeSpinWin = Instantiate(QuestType_FreeSpinWinObject) as GameObject;
            QuestType_FreeSpinWin.transform.SetParent(QuestType_Father[0]);
            QuestList1.Add(QuestType_FreeSpinWin);
            QuestType_FreeSpinWin.transform.localPosition = Vector3.zero;
            QuestType_FreeSpinWin.transform.localScale = Vector3.one;


            if (QuestList1.Count > 1)
            {
                QuestType_FreeSpinWin.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reached only through the MathUpWin event, since InitQuest does not call it.
    /// </summary>
    private void InitQuset_MathUpWinBg()
    {
        if (QuestType_MathUpWin != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MathUpWin == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MathUpWin);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_MathUpWinDownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MathUpWin, loadResName, Quest_MathUpWinDownFinsh_CallBack);
        }
    }
    /// <summary>
    /// Same status "2" check as FreeSpinWin, applied after the texture is set; otherwise the banner
    /// joins slot 0.
    /// </summary>
    private void Quest_MathUpWinDownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_MathUpWinMaterial.mainTexture = texture;
            if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_MathUpWin == "2")
            {
                return;
            }
            QuestType_MathUpWin = Instantiate(QuestType_MathUpWinObject) as GameObject;
            QuestType_MathUpWin.transform.SetParent(QuestType_Father[0]);
            QuestList1.Add(QuestType_MathUpWin);
            QuestType_MathUpWin.transform.localPosition = Vector3.zero;
            QuestType_MathUpWin.transform.localScale = Vector3.one;
            if (QuestList1.Count > 1)
            {
                QuestType_MathUpWin.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loader for MegaWin, with the same guard and cache-or-download steps.
    /// </summary>
    private void InitQuset_MegaWinBg()
    {
        if (QuestType_MegaWin != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_MegaWinDownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin, loadResName, Quest_MegaWinDownFinsh_CallBack);
        }
    }
    /// <summary>
    /// The MegaWin banner joins slot 0 and is hidden if that slot already has a banner.
    /// </summary>
    private void Quest_MegaWinDownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_MegaWinMaterial.mainTexture = texture;
            QuestType_MegaWin = Instantiate(QuestType_MegaWinObject) as GameObject;
            QuestType_MegaWin.transform.SetParent(QuestType_Father[0]);
            QuestList1.Add(QuestType_MegaWin);
            QuestType_MegaWin.transform.localPosition = Vector3.zero;
            QuestType_MegaWin.transform.localScale = Vector3.one;
            if (QuestList1.Count > 1)
            {
                QuestType_MegaWin.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loader for Battle, with the same guard and cache-or-download steps.
    /// </summary>
    private void InitQuset_BattleBg()
    {
        if (QuestType_Battle != null)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle == string.Empty)
        {
            return;
        }
        string loadResName = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(loadResName))
        {
            Quest_BattleDownFinsh_CallBack(loadResName);
        }
        else
        {
            m_ControlMgr.m_ResHelper.F_DownLoadFile(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle, loadResName, Quest_BattleDownFinsh_CallBack);
        }
    }
    /// <summary>
    /// The Battle banner joins slot 0 and is hidden if that slot already has a banner.
    /// </summary>
    private void Quest_BattleDownFinsh_CallBack(string m_BackImg)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        if (texture != null)
        {
            QuestType_BattleMaterial.mainTexture = texture;
            QuestType_Battle = Instantiate(QuestType_BattleObject) as GameObject;
            QuestType_Battle.transform.SetParent(QuestType_Father[0]);
            QuestList1.Add(QuestType_Battle);
            QuestType_Battle.transform.localPosition = Vector3.zero;
            QuestType_Battle.transform.localScale = Vector3.one;
            if (QuestList1.Count > 1)
            {
                QuestType_Battle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Passes this object to UnregisterObjEvent, the counterpart of the registrations made in
    /// Start.
    /// </summary>
    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }

}
