/*
 * Feeds text to the UILabel on the same object. The text is either a literal string or one looked
 * up by id from the string config, and an id of -1 means the literal is used.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Lable_pre : ViewBase {
    
    public string LabTest = string.Empty;
    public int LabStrId = -1;
    UILabel m_lab;
    public void F_SetLabId(int StrId)
    {
        safeUseDB();
        LabStrId = StrId;
        ShowLabStr();
    }

    public void F_SetLabStr(string str)
    {
        // Resetting the id keeps a later ShowLabStr call from overwriting this literal with a
        // looked-up string.
        LabStrId = -1;
        LabTest = str;
        SetPatchText();
    }

	// Use this for initialization
	void Start () {
        safeUseDB();
        m_lab = this.GetComponent<UILabel>();
        
        ShowLabStr();
    }
	
	// Update is called once per frame
	void Update () {
	}

    void ShowLabStr()
    {
        if (LabStrId != -1)
        {
            // If the string config is not loaded yet, the label keeps its current text.
            if (m_ControlMgr.m_DBMgr.m_StringConfig != null)
            {
                LabTest = m_ControlMgr.m_DBMgr.F_GetStrById(LabStrId);
                SetPatchText();
            }
        }
        else
        {
            SetPatchText();
        }
    }
    void SetPatchText()
    {
        // m_lab is set only in Start, so text given before Start is stored but not shown until
        // then.
        if (m_lab)
        {
            m_lab.text = LabTest;
        }
    }
}
