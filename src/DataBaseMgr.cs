using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the data classes and the string table, the paths of the resource folders, the machine
/// pack being entered, and changes scenes.
/// </summary>
public class DataBaseMgr : ViewBase
{
    public LevelDB m_LvDB;
    public SettingDB m_SettingDB;
    public MissionDB m_MissionDB;
    public ShopDB m_ShopDB;
    public RaceDB m_RaceDB;
    public BagDB m_BagDB;
    public RedoubleDB m_RedoubleDB;
    public FriendGiftDB m_FriendGiftDB;
    public VIPDB m_VipDB;
    public SlotsMachineDB m_slotsDB;
    public SDKCtrl m_SDKCtrl = new SDKCtrl();
    public RewardConfig m_RewardConfig = new RewardConfig();
    public RuleConfig m_RuleConfig = new RuleConfig();
    /// <summary>
    /// The string table read from Resources Config/StringConfig: one "id TAB text" per line.
    /// </summary>
    public Dictionary<int, string> m_StringConfig;
    /// <summary>
    /// The scene load started by the last F_ChangeScence.
    /// </summary>
    public AsyncOperation op;
    public string PackName = string.Empty;
    public string PackNameRes = string.Empty;
    public string PackPath = string.Empty;
    public int Packindex;
    /// <summary>
    /// The out-log is on until the version reply's root/debug turns it off.
    /// </summary>
    public bool OutLogOpen = true;

    void Awake()
    {
        m_LvDB = gameObject.AddComponent<LevelDB>();
        m_SettingDB = gameObject.AddComponent<SettingDB>();
        m_MissionDB = gameObject.AddComponent<MissionDB>();
        m_ShopDB = gameObject.AddComponent<ShopDB>();
        m_RaceDB = gameObject.AddComponent<RaceDB>();
        m_BagDB = gameObject.AddComponent<BagDB>();
        m_RedoubleDB = gameObject.AddComponent<RedoubleDB>();
        m_FriendGiftDB = gameObject.AddComponent<FriendGiftDB>();
        m_VipDB = gameObject.AddComponent<VIPDB>();
        m_slotsDB = gameObject.AddComponent<SlotsMachineDB>();
        TextAsset table = Resources.Load("Config/StringConfig") as TextAsset;
        if (table != null)
        {
            m_StringConfig = new Dictionary<int, string>();
            foreach (string line in table.text.Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split(new char[] { '\t' }, 2);
                int id;
                if (parts.Length == 2 && int.TryParse(parts[0], out id))
                {
                    m_StringConfig[id] = parts[1].Replace("\\n", "\n");
                }
            }
        }
    }

    /// <summary>
    /// Has each data class read its saved state, once the control manager's parts exist.
    /// </summary>
    public void F_InitData()
    {
        safeUseDB();
        DataBase[] dbs = { m_LvDB, m_SettingDB, m_MissionDB, m_ShopDB, m_RaceDB, m_BagDB, m_RedoubleDB, m_FriendGiftDB, m_VipDB, m_slotsDB };
        foreach (DataBase db in dbs)
        {
            db.F_InitData();
        }
    }

    public string V_ResPath
    {
        get { return Application.persistentDataPath + "/"; }
    }

    public string V_StreamPath
    {
        get { return Application.streamingAssetsPath + "/"; }
    }

    public float V_ScreenW
    {
        get { return Screen.width; }
    }

    public float V_ScreenH
    {
        get { return Screen.height; }
    }

    /// <summary>
    /// The text of a string id, or an empty string when the table has no such id.
    /// </summary>
    public string F_GetStrById(int StrId)
    {
        string str;
        if (m_StringConfig != null && m_StringConfig.TryGetValue(StrId, out str))
        {
            return str;
        }
        return string.Empty;
    }

    /// <summary>
    /// True while a scene change started by F_ChangeScence has not finished.
    /// </summary>
    public bool V_IfChangeing
    {
        get { return op != null && !op.isDone; }
    }

    /// <summary>
    /// Holds the game still (time and sound) while an ad is asked for, and lets it go on after.
    /// </summary>
    public void TestUnityPause(bool IsPause)
    {
        Time.timeScale = IsPause ? 0f : 1f;
        AudioListener.pause = IsPause;
    }

    /// <summary>
    /// The machine's resource pack has loaded: the machine reads its settings from it.
    /// </summary>
    public void LoadResFinsh_CallBack(string Result)
    {
        m_slotsDB.F_ReadSlotsConfig();
    }

    /// <summary>
    /// Clears the last machine's win lines before its game scene opens.
    /// </summary>
    public void InitSlots()
    {
        m_slotsDB.InitSlotsLine();
    }

    /// <summary>
    /// Changes scene. "Loading" shows the Loading scene while the Game scene loads behind it; the
    /// Loading scene lets the game in (op.allowSceneActivation) once its bar is full.
    /// </summary>
    public void F_ChangeScence(string ScenceName)
    {
        if (ScenceName == global::ScenceName.Quit.ToString())
        {
            Application.Quit();
            return;
        }
        if (ScenceName == "Loading")
        {
            Application.LoadLevel(ScenceName);
            StartCoroutine(LoadGameBehindLoading());
            return;
        }
        op = Application.LoadLevelAsync(ScenceName);
    }

    System.Collections.IEnumerator LoadGameBehindLoading()
    {
        yield return null;
        op = Application.LoadLevelAsync(global::ScenceName.Game.ToString());
        op.allowSceneActivation = false;
    }
}
