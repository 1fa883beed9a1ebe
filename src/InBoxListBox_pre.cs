/*
 * Lays out one inbox entry taken from the settings news by index. It grows the background and the
 * collider to fit the text and an optional link button, and the button opens the entry's URL.
 */
using UnityEngine;

public class InBoxListBox_pre : ViewBase {
   public UILabel Title;

   public UILabel Info;

   public Transform Img_BackGround;

   public BoxCollider BoxSize;

   public GameObject UrlBtn;

   public UILabel BtnLab;

   SettingDB.NewInfo m_info;

   float m_boxH = 150;

   int m_InfoFontSize = 32;

    void Start()
    {
    }

   public void F_InitInfo(int index)
   {
       safeUseDB();
       m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex(index);
       if (m_info != null)
       {
           Title.text = m_info.title;
           Info.text = m_info.info;
           // Starts at 150 and adds 32 per text line beyond the first; a relativeSize.y of 3 gives
           // 150 + 2 * 32 = 214.
           m_boxH += (Info.relativeSize.y - 1) * m_InfoFontSize;
           if (m_info.HasBtn)
           {
               // The button sits just under the text at -m_boxH, and 150 more is then reserved for
               // it.
               UrlBtn.transform.localPosition = new Vector3(0, -m_boxH, -1);
               BtnLab.text = m_info.BtnName;
               UrlBtn.SetActive(true);
               m_boxH += 150;
           }
           Img_BackGround.localScale = new Vector3(Img_BackGround.localScale.x, m_boxH, Img_BackGround.localScale.z);
           BoxSize.size = new Vector3(Img_BackGround.localScale.x, m_boxH, Img_BackGround.localScale.z);
       }
   }

   /// <summary>
   /// Read back from the background scale, so this is the laid-out height only after F_InitInfo has
   /// run.
   /// </summary>
   public float V_BoxH
   {
       get
       {
           return Img_BackGround.localScale.y;
       }
   }

   void ClickUrlBtn()
   {
       // canReLoad is cleared before the app leaves for the browser.
       m_ControlMgr.m_PhoneHelper.canReLoad = false;
       Application.OpenURL(m_info.Url);
   }
   
}
