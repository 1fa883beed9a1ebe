using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the data classes and the string table, the paths of the resource folders, the machine
/// pack being entered, and changes scenes.
/// </summary>
public class DataBaseMgr : MonoBehaviour
{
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
    public bool OutLogOpen;

    void Awake()
    {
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

    public void F_ChangeScence(string ScenceName)
    {
        if (ScenceName == global::ScenceName.Quit.ToString())
        {
            Application.Quit();
            return;
        }
        op = Application.LoadLevelAsync(ScenceName);
    }
}
