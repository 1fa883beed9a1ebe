using System.IO;

/// <summary>
/// Reads and writes the small save files of SettingDB: one record per line.
/// </summary>
public class ConfigHelper
{
    private string[] m_Lines = new string[0];

    public int V_SavLineNum
    {
        get { return m_Lines.Length; }
    }

    /// <summary>
    /// Reads the file's lines; false when there is no such file.
    /// </summary>
    public bool F_ReadSavFile(string FilePath)
    {
        if (!File.Exists(FilePath))
        {
            m_Lines = new string[0];
            return false;
        }
        m_Lines = File.ReadAllLines(FilePath);
        return true;
    }

    public string F_GetSavFileByLine(int Line)
    {
        return m_Lines[Line];
    }

    /// <summary>
    /// Writes Info as the file's content, or adds it as a further line when IsAppend.
    /// </summary>
    public void F_SaveFileInfo(string FilePath, string Info, bool IsAppend)
    {
        string dir = Path.GetDirectoryName(FilePath);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        if (IsAppend)
        {
            File.AppendAllText(FilePath, Info + "\n");
        }
        else
        {
            File.WriteAllText(FilePath, Info);
        }
    }
}
