/*
 * Shows a multiplier label in a mini game, styled from the game data. At game end it moves the
 * label toward a target point, then plays a swap animation at the score label position and calls
 * back. Start must run before F_EndGameStartAddMutil, because it records the label's start
 * position and places the swap image. StayScoreLab copies the label's text, color, scale and
 * position, and is enabled when the move starts.
 */
using UnityEngine;
using System.Collections;

public class InfoAddMulit_pre : ViewBase {

    public UILabel AddMulit;
    public UILabel StayScoreLab;
    Vector2 m_addMulitPos;

    Hashtable m_gameInfo;

    public TweenPosition MoveTween;

    public TweenRotation RotationTween;

    public UISprite ChangeImg;
    public UISpriteAnimation ChangeAnim;
    /// <summary>
    /// Set by F_EndGameStartAddMutil and called with an empty string from MoveEnd.
    /// </summary>
    NetManager.RequestCallbackStringTable m_moveEndCallBack;

    string m_ChangeRes = "OpenBox";

    string m_LastInfo = string.Empty;
    bool m_IF16_9 = false;
    float m_ScenceWidth;
    float m_ScenceHigh;
	void Start () {

        safeUseDB();

        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;

        // "MutilLabColor" holds "r,g,b" in the range 0 to 255; for example "255,128,0" becomes (1,
        // 0.502, 0).
        if (m_gameInfo.ContainsKey("MutilLabColor"))
        {
            string[] floorColor = m_gameInfo["MutilLabColor"].ToString().Split(',');
            float red = float.Parse(floorColor[0]) / 255f;
            float green = float.Parse(floorColor[1]) / 255f;
            float blue = float.Parse(floorColor[2]) / 255f;
            AddMulit.color = new Color(red, green, blue);
        }
        if (m_gameInfo.ContainsKey("MutilLabSize"))
        {
            // "MutilLabSize" holds an "x,y" scale, and z stays 1.
            string[] floorColor = m_gameInfo["MutilLabSize"].ToString().Split(',');
            float red = float.Parse(floorColor[0]);
            float green = float.Parse(floorColor[1]);
            AddMulit.transform.localScale = new Vector3(red, green, 1);
        }

        initPlayAnim();

        // Copied after the styling so the second label matches the first.
        StayScoreLab.color = AddMulit.color;
        StayScoreLab.transform.localScale = AddMulit.transform.localScale;
        StayScoreLab.transform.localPosition = AddMulit.transform.localPosition;

        // Saved as the tween start, so every move begins from the label's original place.
        m_addMulitPos = new Vector2(AddMulit.transform.localPosition.x, AddMulit.transform.localPosition.y);
    }

    public void F_Init(string lastInfo)
    {
        m_LastInfo = lastInfo;
        ShowInfo();
    }

    public void F_ChangeToValue(string num)
    {
        m_LastInfo = num;
        ShowInfo();
    }

    void ShowInfo()
    {
        AddMulit.text = m_LastInfo;
        StayScoreLab.text = m_LastInfo;
    }

    public void F_EndGameStartAddMutil(Vector2 moveTo, NetManager.RequestCallbackStringTable callback)
    {

        MoveTween.from.x = m_addMulitPos.x;
        MoveTween.from.y = m_addMulitPos.y;
        MoveTween.from.z = transform.localPosition.z;

        // Subtracting this object's position turns moveTo into its local space; moveTo (300, 200)
        // with this object at (100, 50) gives (200, 150).
        MoveTween.to.x = moveTo.x - transform.localPosition.x;
        MoveTween.to.y = moveTo.y - transform.localPosition.y;
        MoveTween.to.z = transform.localPosition.z;

        MoveTween.enabled = true;
        RotationTween.enabled = true;

        StayScoreLab.enabled = true;

        m_moveEndCallBack = callback;
    }

    void MoveEnd()
    {    
        AddMulit.enabled = false;     
        MoveTween.enabled = false;

        RotationTween.enabled = false;

        playChangeAnim();
        // The swap animation is already enabled when the callback runs.
        if (m_moveEndCallBack != null)
        {
            m_moveEndCallBack(string.Empty);
        }
    }

    void initPlayAnim()
    {
        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;
        // A width-to-height ratio of at most 1.65 sets the flag. For example, 1024x768 gives 1.33
        // and sets it, while 1920x1080 gives 1.78 and leaves it false.
        if ((m_ScenceWidth / m_ScenceHigh) <= 1.65f)
        {
            m_IF16_9 = true;
        }

        string curMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The swap texture is loaded by the name in m_ChangeRes from the current mission's
        // resource pack.
        Texture2D testTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(curMission, m_ChangeRes);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, testTexture);

        string[] ScoreLabPos;

        // "ScoreLabPosA" is used only when it exists and the flag is set; otherwise "ScoreLabPos"
        // is read, and it must exist.
        if (m_gameInfo.ContainsKey("ScoreLabPosA"))
        {
            if (m_IF16_9)
            {
                 ScoreLabPos = m_gameInfo["ScoreLabPosA"].ToString().Split(',');
            }
            else
            {
                 ScoreLabPos = m_gameInfo["ScoreLabPos"].ToString().Split(',');
            }
        }
        else
        {
             ScoreLabPos = m_gameInfo["ScoreLabPos"].ToString().Split(',');
        }
        
        // Converted into this object's local space, the same way as the move target.
        float oriScorelabPosx = float.Parse(ScoreLabPos[0]) - transform.localPosition.x;
        float oriScorelabPosy = float.Parse(ScoreLabPos[1]) - transform.localPosition.y;

        ChangeImg.transform.localPosition = new Vector3(oriScorelabPosx, oriScorelabPosy, -1);
    }

    void playChangeAnim()
    {

        ChangeImg.enabled = true;

        ChangeAnim.enabled = true;
    }

}
