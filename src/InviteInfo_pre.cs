/*
 * Builds an invite-list row for one friend. The avatar is loaded from a local file named after the
 * ID, and is downloaded from the given URL first when that file is missing. The Yes and Add
 * buttons toggle the friend in the parent InviteSystem_pre selection.
 */
using UnityEngine;

public class InviteInfo_pre : ViewBase {

    public UISprite InviteIcon;
    public UILabel InviteName;
    public GameObject BtnYes;
    public GameObject BtnAdd;
    private InviteSystem_pre m_parentScr;
    private string m_FBID = string.Empty;
    private string m_url = string.Empty;
    private string m_IconImg = string.Empty;
    public void F_initInviteInfo(string FBID, string name, string url,GameObject parent)
    {
        safeUseDB();

        m_parentScr = parent.GetComponent<InviteSystem_pre>();

        m_FBID = FBID;
        m_url = url;
        InviteName.text = name;
    }
    public void F_StartGetIcon()
    {
        if (m_FBID != "0")
        {
            Debug.LogError("开始获取头像");

            // ID "123" gives "icon/123_Icon.png"; the same path is used for the existence check,
            // the download target and the load.
            m_IconImg = "icon/" + m_FBID + "_Icon.png";

           if(m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_IconImg)){

               // A cached file goes straight to the callback, the same path a finished download
               // takes.
               DownFinsh_CallBack(string.Empty);
           }
           else{
               m_ControlMgr.m_ResHelper.F_DownLoadFile(m_url, m_IconImg, DownFinsh_CallBack);
           }  
        }
    }

    void DownFinsh_CallBack(string xml)
    {

        // The callback argument is not read; the image is always loaded from m_IconImg.
        Texture2D text2d = null;
                     
        text2d = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_IconImg);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(InviteIcon, text2d, m_FBID, "AllPngWH", "FBHead");
    }

    public void OnClickYes()
    {
        BtnYes.SetActive(false);
        BtnAdd.SetActive(true);
        m_parentScr.OnRemoveInvite(m_FBID);
    }

    public void OnClickAdd()
    {
        // Unlike the gift row, there is no cap on how many friends can be added.
        BtnYes.SetActive(true);
        BtnAdd.SetActive(false);
        m_parentScr.OnAddInvite(m_FBID);
    }
    void Start()
    {
    
    }
}
