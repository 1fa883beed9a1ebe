/*
 * Builds a gift-list row for one player. Once the gift has been sent, both buttons are hidden and
 * clicks are ignored. Otherwise Yes and Add toggle the player in or out of the parent
 * GiftSystem_pre selection, within its send limit. The avatar comes from the atlas cache or from a
 * single Graph API fetch.
 */
using UnityEngine;
using Facebook.Unity;

public class GiftsInfo_pre : ViewBase {

	public UISprite GiftsIcon;
	public UILabel GiftsName;
	public GameObject BtnYes;
	public GameObject BtnAdd;
	private GiftSystem_pre m_parentScr;
	private bool m_IsDownLoadIcon = false;
	private string m_PlayerID = string.Empty;
	private string m_FBID = string.Empty;
	public string  m_isSend = "true";
	/// <summary>
	/// isSend is a string compared with "true"; any other value leaves the buttons as the scene set
	/// them.
	/// </summary>
	public void F_initGiftsInfo(string PlayerID, string FBID, string name,GameObject parent, string isSend){
		safeUseDB();
		
		m_parentScr = parent.GetComponent<GiftSystem_pre>();
		m_PlayerID = PlayerID;
		m_FBID = FBID;
        m_isSend = isSend;


		GiftsName.text = name;

		if(m_isSend == "true"){ 
			BtnYes.SetActive(false);
			BtnAdd.SetActive(false);
		}
	}
	public void F_StartGetIcon() {
        if (m_FBID != "0") {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_FBID, "AllPngWH")) {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(GiftsIcon, m_FBID, "AllPngWH", string.Empty);
            }
            else
            {
                if (!m_IsDownLoadIcon)
                {
                    m_IsDownLoadIcon = true;
                    FB.API(FBHelper.GetPictureURL(m_FBID, 64, 64), HttpMethod.GET, Picture_Callback);

                }
            }
        }
	}

    void Picture_Callback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        Debug.Log("排行头像加载完成");

        if (GiftsIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(GiftsIcon, result.Texture, m_FBID, "AllPngWH", "FBHead");
            GiftsIcon.transform.localScale = new Vector3(76, 76, 1);
        }

    }

	public void OnClickYes(){
		// Rows that were already sent ignore clicks.
		if (m_isSend == "true") {
			return; }
		BtnYes.SetActive(false);
		BtnAdd.SetActive(true);
		// Showing Yes means selected: clicking it deselects the player, swaps back to Add and
		// removes the player from the parent's list.
		m_parentScr.OnRemoveGifts(m_PlayerID);
	}
	
	public void OnClickAdd(){
		if (m_isSend == "true") {
			return; }
		// Adds only while the parent's chosen count m_nowSendNumGo is below its limit
		// m_nowSendNum. For example, with a limit of 5 and 5 already chosen, the click does
		// nothing.
		if (m_parentScr.m_nowSendNumGo < m_parentScr.m_nowSendNum) {
			BtnYes.SetActive (true);
			BtnAdd.SetActive (false);
			m_parentScr.OnAddGifts (m_PlayerID);
		}
	}
}
