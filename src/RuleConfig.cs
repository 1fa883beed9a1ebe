using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pay lines, read from Resources Config/RuleConfig: one "line id TAB cell,cell,..." per line,
/// a cell being a result position (reel * icons per reel + place on the reel, from the top).
/// </summary>
public class RuleConfig
{
    private Dictionary<int, string> m_Rules;

    public string F_GetRuleInfoById(int Id)
    {
        if (m_Rules == null)
        {
            m_Rules = new Dictionary<int, string>();
            TextAsset table = Resources.Load("Config/RuleConfig") as TextAsset;
            if (table != null)
            {
                foreach (string line in table.text.Split('\n'))
                {
                    string[] parts = line.Trim().Split('\t');
                    int id;
                    if (parts.Length == 2 && int.TryParse(parts[0], out id))
                    {
                        m_Rules[id] = parts[1];
                    }
                }
            }
        }
        string rule;
        return m_Rules.TryGetValue(Id, out rule) ? rule : string.Empty;
    }
}
