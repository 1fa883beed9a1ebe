/*
 * Places two error marker sprites at positions from RedoubleDB's layout, gives both the same image
 * and hides them at Start. F_checkDateChange then reveals them as RedoubleDB's error count grows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DicPath = System.Collections.Generic.Dictionary<string, string>;
using DicText = System.Collections.Generic.Dictionary<int, string>;
using Hashtable = System.Collections.Hashtable;
using ArrayList = System.Collections.ArrayList;
public class GameErr_pre : ViewBase
{
    public UISprite err1;
    public UISprite err2;
    Vector2 m_err1;
    Vector2 m_err2;
    string m_errImgName = "over";
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        m_err1 = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.Err1;
        m_err2 = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.Err2;
        initErrInfo();
    }
    void initErrInfo()
    {
        err1.transform.localPosition = new Vector3(m_err1.x, m_err1.y, err1.transform.localPosition.z);
        err1.spriteName = m_errImgName;
        err1.MakePixelPerfect();
        err1.enabled = false;
        err2.transform.localPosition = new Vector3(m_err2.x, m_err2.y, err1.transform.localPosition.z);
        err2.spriteName = m_errImgName;
        err2.MakePixelPerfect();
        err2.enabled = false;
    }

    /// <summary>
    /// Shows the first marker from one error on and the second from two, so a count of 1 shows err1
    /// only. This method only enables markers and never hides one.
    /// </summary>
    public void F_checkDateChange()
    {
        if(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetErrNum > 0)
        {
            err1.enabled = true;
        }
        if(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetErrNum > 1)
        {
            err2.enabled = true;
        }
    }
}
