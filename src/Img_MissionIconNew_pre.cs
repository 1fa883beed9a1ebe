/*
 * Shows the current mission's icon in a framed slot whose layout depends on the scene type. Awake
 * loads three icon atlases for that scene type and sets a placeholder sprite and frame. Start then
 * looks for the mission's sprite in those atlases. If no atlas holds it, the image is built from a
 * loose PNG through the atlas manager. Scene type "2" uses the "_4" sprite variant and a taller
 * frame, and spawns a mission effect one second after Start; other scene types use the "_1"
 * variant.
 */
using UnityEngine;

public class Img_MissionIconNew_pre : ViewBase {

    public UISprite MissionIcon;
    public GameObject Kuang;
    public GameObject Kuang2;

    private Texture2D m_MissionTexture;
    private MissionDB.MissionInfo m_missionInfo;

    UIAtlas[] PrefabIconAtlas = new UIAtlas[3];

    GameObject effObj;

    void Awake()
    {
        safeUseDB();

        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            // Atlas paths join the scene type and a 1-based index, so scene type "2" loads
            // "Game/新UI/2NewIcon1" through "2NewIcon3".
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/新UI/" + m_ControlMgr.m_PhoneHelper.ScenceType + "NewIcon" + (i + 1));
        }



        // The tall layout is used only when both frame objects are assigned; with either one
        // missing, scene type "2" falls through to the square layout below.
        if (m_ControlMgr.m_PhoneHelper.ScenceType == "2" && Kuang2 != null && Kuang != null)
        {
            Kuang.SetActive(false);
            Kuang2.SetActive(true);
            MissionIcon.spriteName = "CommingSoon_4";
            this.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            this.MissionIcon.gameObject.transform.localPosition = new Vector3(0, 20, -50);
            this.MissionIcon.gameObject.transform.localScale = new Vector3(295, 421, 1);
        }
        else
        {
            MissionIcon.spriteName = "CommingSoon_1";
            this.MissionIcon.gameObject.transform.localScale = new Vector3(254, 254, 1);
        }
    }
    // Use this for initialization
    void Start()
    {
        // Runs in Start rather than Awake, so the atlases loaded in Awake are already in place
        // when the mission is looked up.
        m_missionInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        bool ifFound = false;

        // The loop scans every atlas without breaking, so ifFound only says that some atlas has
        // the sprite; SetPicPrefab later picks the first atlas holding it.
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name + "_4"))
                {
                    ifFound = true;
                }
            }
            else
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name + "_1"))
                {
                    ifFound = true;
                }
            }
        }
        if (ifFound)
        {


            if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
            {
                SetPicPrefab(m_missionInfo.name + "_4");
            }
            else
            {
                SetPicPrefab(m_missionInfo.name + "_1");
            }

        }
        else
        {
            // Fallback path, e.g. mission "m7" in scene type "2" loads "icon/m7_4.png" and
            // registers it under the icon id "icon".
            string picName = "";
            if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
            {
                picName = "icon/" + m_missionInfo.name + "_4.png";
            }
            else
            {
                picName = "icon/" + m_missionInfo.name + "_1.png";
            }
            SetPicFromRes(picName, "icon");
        }

        if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
        {
            Invoke("CreatEff",1);
        }
    }

    public void CreatEff()
    {
        // When no effect prefab exists under this name, Resources.Load yields null and no effect
        // is created.
        GameObject obj = Resources.Load("AllMissionEff/" + m_missionInfo.name + "_xiao") as GameObject;
        if (obj != null)
        {
            effObj = Object.Instantiate(obj) as GameObject;
            effObj.transform.SetParent(this.transform);
            // The effect is parented under this icon and its local scale is set afterwards, so its
            // 1.2 scale multiplies the 0.8 root scale set in Awake.
            effObj.transform.localPosition = new Vector3(0, -110, -100);
            effObj.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        

    }

    void OnDestroy()
    {
        PrefabIconAtlas = null;
        MissionIcon.atlas = null;
    }

    public void SetPicPrefab(string missionName)
    {
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(missionName))
            {
                MissionIcon.atlas = PrefabIconAtlas[i];
                break;
            }
        }
        // The sprite name is assigned even when no atlas matched, in which case it applies to
        // whatever atlas MissionIcon already had.
        MissionIcon.spriteName = missionName;
    }

    public void SetPicFromStream(string m_MissionIconPath, string m_IconId)
    {
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(m_MissionIconPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }

    public void SetPicFromRes(string m_MissionIconPath, string m_IconId, string Add = "")
    {
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_MissionIconPath);
        // Add prefixes only the name handed to the atlas manager; the texture itself is loaded
        // from the unprefixed path.
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, Add + m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }
}
