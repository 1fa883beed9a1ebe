/*
 * Captures Unity log messages into a text file under persistentDataPath and posts the newest part
 * of that file to a server, either after an exception or when a caller asks for it. HandleLog
 * queues messages in a shared static list, and Update appends that list to the file. CheckMaxRow
 * trims the file to its newer half once it reaches 700 lines. The PlayerPrefs key NeedSendOutLog
 * marks a report as pending: it is set on an exception, makes Start resend the old file on the
 * next launch, and is cleared only after the server answers with status success.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class OutLog : ViewBase
{
    private string outpath;
    public static OutLog Instance = null;

    /// <summary>
    /// Registers HandleLog only when no report is pending; while NeedSendOutLog exists, nothing new
    /// is added to the file.
    /// </summary>
    public void AddLogCallback()
    {
        if (!PlayerPrefs.HasKey("NeedSendOutLog"))
        {
            long curTime_Ticks = System.DateTime.Now.Ticks;
            System.DateTime _Y = new System.DateTime(curTime_Ticks);
            Application.RegisterLogCallback(HandleLog);
            // Logged after registration, so this line is the first one captured for the session.
            Debug.Log("BeginLog_" + _Y.ToString());
        }
    }
    public void RemoveLogCallback()
    {
        Application.RegisterLogCallback(null);
    }

    static List<string> mLines = new List<string>();
    /// <summary>
    /// Lines waiting to be written. It is static, so every instance shares one queue, which
    /// HandleLog fills and Update drains.
    /// </summary>
    static List<string> mWriteTxt = new List<string>();

    void Start()
    {
        Instance = this;
        // outpath is set before AddLogCallback below, since CheckMaxRow reads this file on every
        // handled log.
        outpath = Application.persistentDataPath + "/outLog.txt";
        // A missing file leaves nothing to resend, so a leftover pending flag is dropped and an
        // empty file is created. File.Create returns an open stream, which is disposed at once so
        // later writers can open the file.
        if (!File.Exists(outpath))
        {
            if (PlayerPrefs.HasKey("NeedSendOutLog"))
                PlayerPrefs.DeleteKey("NeedSendOutLog");

            File.Create(outpath).Dispose();
        }
        else if (PlayerPrefs.HasKey("NeedSendOutLog"))
        {
            // An existing file with the flag still set holds a report that was never confirmed, so
            // it is sent as an error report.
            SendDebugBefore(false);
        }
        AddLogCallback();
    }
    void Update()
    {

        // The queue is copied to an array so lines can be removed from the list while looping.
        // Each line gets its own append-mode UTF-8 writer and is then removed by value.
        if (mWriteTxt.Count > 0)
        {
            string[] tmpRows = mWriteTxt.ToArray();
            foreach (string line in tmpRows)
            {

                using (StreamWriter sw = new StreamWriter(outpath, true, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(line);
                }
                mWriteTxt.Remove(line);
            }
        }
    }

    /// <summary>
    /// The file is trimmed before the message is queued. On an exception the stack trace is queued
    /// too, and the pending flag is saved with PlayerPrefs.Save so it outlasts a crash. The report
    /// is then sent at once.
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        CheckMaxRow();
        mWriteTxt.Add(logString);
        if (type == LogType.Exception)
        {
            PlayerPrefs.SetString("NeedSendOutLog", "1");
            PlayerPrefs.Save();
            mWriteTxt.Add(stackTrace);
            SendDebugBefore(false);
        }
    }
    int maxRow = 700;

    /// <summary>
    /// Reads the whole file on each call. At 700 or more lines it rewrites the file, keeping
    /// everything from index 350 on: a 700-line file keeps its last 350 lines, and a 750-line file
    /// keeps its last 400.
    /// </summary>
    void CheckMaxRow()
    {
        string[] allRows = System.IO.File.ReadAllLines(outpath);
        if (allRows.Length >= maxRow)
        {
            System.IO.File.WriteAllText(outpath, string.Join(Environment.NewLine, allRows, maxRow / 2, allRows.Length - maxRow / 2));
        }
    }

    string GetLastAnyLine(int line)
    {
        string allText = string.Empty;
        List<string> AllRow = new List<string>();
        using (StreamReader sw = new StreamReader(outpath, System.Text.Encoding.UTF8))
        {
            while (!sw.EndOfStream)
            {
                AllRow.Add(sw.ReadLine());
                if (AllRow.Count > line)
                {
                    AllRow.RemoveAt(0);
                }
            }
        }
        for (int i = 0; i < AllRow.Count - 1; i++)
        {
            allText += AllRow[i] + Environment.NewLine;
        }
        if (AllRow.Count > 0)
            allText += AllRow[AllRow.Count - 1];
        return allText;
    }


    SendEmailJarHandle sendEmailJarHandle;
    /// <summary>
    /// The callback is removed first and Update is called to flush queued lines, so the tail read
    /// below includes them and the Debug.Log of the report is not captured. initiative picks the
    /// Initiative or Error header, and the 300-line tail is URL-escaped before posting. tmpHandle
    /// is kept and run after the reply arrives.
    /// </summary>
    public void SendDebugBefore(bool initiative, SendEmailJarHandle tmpHandle = null)
    {
        sendEmailJarHandle = tmpHandle;
        RemoveLogCallback();
        Update();
        string logStr = null;
        if (initiative)
        {
            logStr = "Initiative:" + Environment.NewLine + GetLastAnyLine(300);
        }
        else
        {
            logStr = "Error:" + Environment.NewLine + GetLastAnyLine(300);
        }
        Debug.Log(logStr);
        logStr = WWW.EscapeURL(logStr);
        SendDebugSystem(logStr);
    }
    public void DeleteOutLogTxt()
    {
        if (File.Exists(outpath))
        {
            File.Delete(outpath);
        }
    }

    void SendDebugSystem(string debugStr)
    {
        // Drops the last 8 characters of the shared address and appends debug to form the upload
        // address.
        string url = m_ControlMgr.m_PhoneHelper.CheckVerAdd; //通用接口地址
        NetManager.RequestCallbackStringTable backFun = SendDebug_CallBack; //回调函数
        Hashtable par = new Hashtable(); //参数
        par.Add("log", debugStr); //提交参数  
        StartCoroutine(PostInfo(url.Remove(url.Length - 8, 8) + "debug", par, backFun));
    }
    /// <summary>
    /// Every Hashtable entry becomes a form field, alongside uuid, user id and game id. After the
    /// wait, the callback gets the response text on success, or an empty root element on a request
    /// error, which SendDebug_CallBack treats as no answer.
    /// </summary>
    private IEnumerator PostInfo(string url, Hashtable Parameter, NetManager.RequestCallbackStringTable callBackFun)
    {
        WWWForm par = new WWWForm();
        if (Parameter != null)
        {
            IDictionaryEnumerator list = Parameter.GetEnumerator();
            while (list.MoveNext())
            {
                par.AddField(list.Key.ToString(), list.Value.ToString()); //提交参数
            }
        }
        par.AddField("uuid", m_ControlMgr.m_PhoneHelper.F_GetUUID());//uuid
        par.AddField("id", m_ControlMgr.m_DBMgr.m_LvDB.V_UserId);//用户ID
        par.AddField("gameId", m_ControlMgr.m_PhoneHelper.V_GameId);//游戏Id
        long startTime = System.DateTime.Now.Ticks;
        using (WWW PostUrl = new WWW(url, par))
        {
            yield return StartCoroutine(IsNetTimeOut(PostUrl, startTime, callBackFun));
            if (PostUrl.error == null)
            {
                if (callBackFun != null)
                {
                    callBackFun(PostUrl.text);
                    callBackFun = null;
                }
            }
            else
            {
                if (callBackFun != null)
                {
                    callBackFun("<root></root>");
                    callBackFun = null;
                    Debug.Log(PostUrl.error);
                }
            }
        }
    }
    /// <summary>
    /// Polls every half second until the request is done. Once 50,000,000 ticks (5 seconds at 100
    /// ns per tick) have passed since startTime, it hands the callback an empty root element, stops
    /// polling and then yields the request itself.
    /// </summary>
    private IEnumerator IsNetTimeOut(WWW NetRequest, long startTime, NetManager.RequestCallbackStringTable callBackFun, bool NetLostAlert = true)
    {
        while (!NetRequest.isDone)
        {
            yield return new WaitForSeconds(0.5f);
            if (System.DateTime.Now.Ticks - startTime >= m_TimeOutWait)
            {
                if (callBackFun != null)
                {
                    callBackFun("<root></root>");
                    callBackFun = null;
                }
                break;
            }
        }
        yield return NetRequest;
    }
    private float m_TimeOutWait = 50000000.0f;
    private XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>
    /// An empty root means failure or timeout and is not parsed. Otherwise the status attribute of
    /// the first root/result node decides, through SendEnd, whether the log is cleared. The
    /// caller's handle runs once either way and is then cleared.
    /// </summary>
    private void SendDebug_CallBack(string xml)
    {
        if (xml != "<root></root>")
        {
            m_xmlDoc.LoadXml(xml);
            XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/result");
            if (nodeList != null && nodeList.Count > 0)
            {
                HasSendBack = nodeList[0].Attributes["status"].Value;
                SendEnd();
            }
        }

        if (sendEmailJarHandle != null)
        {
            sendEmailJarHandle();
            sendEmailJarHandle = null;
            Debug.Log("openSendEmailJar");
        }
    }

    /// <summary>
    /// Last status read from the server; only the value success triggers cleanup.
    /// </summary>
    string HasSendBack = "faild";
    /// <summary>
    /// On success it removes the pending flag and the file, clears Instance, sets OutLogOpen to
    /// false and destroys this component.
    /// </summary>
    void SendEnd()
    {
        Debug.Log("sendback:" + HasSendBack);
        if (HasSendBack == "success")
        {
            
            if (PlayerPrefs.HasKey("NeedSendOutLog"))
                PlayerPrefs.DeleteKey("NeedSendOutLog");

            if (File.Exists(outpath))
            {
                File.Delete(outpath);
            }
            Instance = null;
            m_ControlMgr.m_DBMgr.OutLogOpen = false;
            Destroy(this);
        }
    }

}
