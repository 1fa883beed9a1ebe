/*
 * Sets up an end-of-round win panel from layout values in RedoubleDB's game position record. It
 * moves the window, button, info image and score label, sizes the button's collider from its
 * sprite, and fills in the total reward. When the layout names an end light image, that image is
 * loaded from the current mission's resource pack and spun every frame. Start must run
 * SetImgSizeAndPos before SetBtnSize, because the collider size is the sprite scale captured
 * there.
 */
using UnityEngine;

public class EndWin_pre : ViewBase
{
    public BoxCollider EndBtn;
    public UISprite ImgEndBtn;
    public UISprite ImgEndWin;
    public UILabel LabAllScore;
    public UISprite EndLight;
    public AudioClip BonusSound;
    private Vector2 m_winPos;
    private Vector2 m_endBtn;
    private Vector2 m_ImgEndWin;
    private Vector2 m_allScorePos;
    private Vector3 m_BtnImgSize;
    /// <summary>
    /// Set only by InitLight. While it is true, Update rotates EndLight.
    /// </summary>
    private bool m_IfEndLight = false;
    void Start()
    {
        safeUseDB();
        SetImgSizeAndPos();
        SetBtnSize();
        if(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight != string.Empty)
        {
            InitLight();
        }
        if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
             m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSound, false);
        }
    }

    void Update()
    {
        if (m_IfEndLight)
        {
            // Turns the light about its own centre on the Z axis at 20 degrees per second, so a
            // full turn takes 18 seconds at any frame rate.
            EndLight.transform.RotateAround(EndLight.transform.position, Vector3.forward, 20 * Time.deltaTime);
        }
    }

    /// <summary>
    /// 初始化光圈
    /// </summary>
    private void InitLight()
    {
       EndLight. gameObject.SetActive(true);
        m_IfEndLight = true;
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D the2DEndLight = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(misName, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight);//加载原图
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(EndLight, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight, the2DEndLight, "AllPngWH", string.Empty);//改变图片uvRect
        // The scale is set after the atlas change, and 164 * 5 gives an 820 by 820 light.
        EndLight.transform.localScale = new Vector3(164 * 5, 164 * 5, 0);
    }

    /// <summary>
    /// 修改触碰框
    /// </summary>
    private void SetBtnSize()
    {
        EndBtn.size = m_BtnImgSize;
    }

    private void SetImgSizeAndPos()
    {
        m_winPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endWinPos;
        m_endBtn = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endBtnPos;
        m_ImgEndWin = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endInfoPos;
        m_allScorePos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endScorePos;

        //背景
        this.transform.localPosition = new Vector3(m_winPos.x, m_winPos.y, this.transform.localPosition.z);
        //底部按钮
        EndBtn.transform.localPosition = new Vector3(m_endBtn.x, m_endBtn.y, EndBtn.transform.localPosition.z);
        ImgEndBtn.spriteName = "endBtn";
        ImgEndBtn.MakePixelPerfect();
        // After MakePixelPerfect the sprite's local scale matches its pixel size, and SetBtnSize
        // copies that scale onto the collider.
        m_BtnImgSize = ImgEndBtn.transform.localScale;
        //end信息
        ImgEndWin.transform.localPosition = new Vector3(m_ImgEndWin.x, m_ImgEndWin.y, ImgEndWin.transform.localPosition.z);
        ImgEndWin.spriteName = "endWin";
        //钱数
        LabAllScore.transform.localPosition = new Vector3(m_allScorePos.x, m_allScorePos.y, LabAllScore.transform.localPosition.z);
        // "n0" adds group separators and drops decimals, so 1234567 shows as 1,234,567 under an
        // English culture.
        LabAllScore.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward.ToString("n0");
    }
}
