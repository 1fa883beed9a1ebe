/*
 * Presents one cell of the slots grid when a spin's rewards are shown. Depending on the cell and
 * the shared slots data, it plays a box-opening animation, an animated highlight of the cell's
 * icon, or a static copy of the icon sprite. F_InitBox or F_InitBoxSpec must run first: they bind
 * the instance to a cell index and read the icon id, position, group and wild-circle name. The
 * show and play entry points then pass through BeforePlay, which skips cells listed by other
 * features and otherwise calls CheckNeedAnim to build a sprite, load frames and bind them to one
 * AnimHandle. Update then ticks that handle every frame. Shared lists in the slots data record
 * which cells and groups have already played, so repeated calls do nothing, and the end methods
 * stop and hide what was started.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// m_ControlMgr, used throughout for data, events, atlases and resources, is not declared in this
/// class, so it comes from ViewBase. Each instance stands for one grid cell, and every object it
/// creates is parented to its own transform and placed at that cell's position.
/// </summary>
public class RewardBoxNew_pre : ViewBase
{
    /// <summary>
    /// This field is public, but PlayBoxAnim overwrites it with the UISprite of the box object it
    /// creates on the new-style path. Any value assigned in the inspector is therefore only used
    /// until the first such box. F_SetOnlyBoxShow and F_PlayBoxAnimEnd disable this sprite rather
    /// than destroy it.
    /// </summary>
    public UISprite BoxAnimImg;
    /// <summary>
    /// icon图像
    /// </summary>
    public GameObject IconImgPre;
    /// <summary>
    /// Static copy of the cell's icon sprite, instantiated from IconImgPre with imgPath as its
    /// sprite name. F_SetBoxShow and PlayLongAnim destroy the previous copy before making a new
    /// one, so a box holds at most one at a time.
    /// </summary>
    private GameObject IconImg;
    /// <summary>
    /// 特殊动画图片
    /// </summary>
    public GameObject SpecAnimImgPre;
    /// <summary>
    /// Second template for the animated sprite. CreateAnim uses it only when called with a type
    /// other than 0, which happens only in the long-icon branch of CheckNeedAnim.
    /// </summary>
    public GameObject SpecAnimImgPre2;
    /// <summary>
    /// The single animated sprite object that every symbol animation of this box draws on.
    /// CreateAnim destroys the previous one before instantiating a new one, so only the handle
    /// configured last points at a live sprite.
    /// </summary>
    private GameObject SpecAnimImgObj;
    /// <summary>
    /// UISprite on SpecAnimImgObj. The CheckNeedAnim cases write the chosen atlas into it and then
    /// give both that atlas and the sprite itself to one AnimHandle. F_PlayAnimEnd and
    /// F_PandaPlayAnimEnd disable it without destroying it.
    /// </summary>
    private UISprite SpecAnimImg;
    /// <summary>
    /// 游戏画面中开箱子的动画
    /// </summary>
    public UIAtlas BoxAtlas;
    /// <summary>
    /// PlayBoxAnim chooses among BoxAtlas, this atlas and BoxAtlas5_5 by V_SlotPanel. Normal uses
    /// BoxAtlas, FourToFive uses this one, and any other panel type uses BoxAtlas5_5.
    /// </summary>
    public UIAtlas BoxAtlas4_5;
    public UIAtlas BoxAtlas5_5;
    /// <summary>
    /// Template that the new-style path of PlayBoxAnim instantiates once per box. The result is
    /// kept and reused on later calls instead of being rebuilt.
    /// </summary>
    public GameObject BoxEff;
    /// <summary>
    /// Prefab lists for the older box path. They are chosen by panel type the same way as the box
    /// atlases and indexed directly by V_BoxAnimType, so that value must be within the length of
    /// the list used.
    /// </summary>
    public GameObject[] BoxEffList;
    public GameObject[] BoxEffList4_5;
    public GameObject[] BoxEffList5_5;
    /// <summary>
    /// 游戏中出现wf提示的动画
    /// </summary>
    public UIAtlas SpecWildAtlas;
    /// <summary>
    /// The atlases without a size suffix are the model atlases for the 184 by 184 size, used when
    /// V_New256 is empty. Icons 6 and 7 have no entry in this family. Their CheckNeedAnim cases
    /// only test "0" against anything else, so an empty V_New256 gives them the 256_5 atlas and the
    /// 256 by 170 scale.
    /// </summary>
    public UIAtlas SpecIcon1Atlas;
    public UIAtlas SpecIcon2Atlas;
    public UIAtlas SpecIcon3Atlas;
    public UIAtlas SpecIcon4Atlas;
    public UIAtlas SpecIcon8Atlas;
    public UIAtlas SpecIcon9Atlas;
    public UIAtlas SpecIcon10Atlas;
    public UIAtlas SpecIcon14Atlas;
    public UIAtlas SpecIcon15Atlas;
    public UIAtlas SpecIcon16Atlas;
    public UIAtlas SpecIcon19Atlas;
    public UIAtlas SpecIcon20Atlas;
    public UIAtlas SpecIcon21Atlas;
    public UIAtlas SpecIcon22Atlas;
    public UIAtlas SpecSpinBonusAtlas;

    public UIAtlas SpecBounsAtlas;
    public UIAtlas SpecScatterAtlas;

    /// <summary>
    /// The 256 family is used when V_New256 equals "0", together with a 256 by 256 scale. The gold
    /// scatter override and the wild-circle override in CheckNeedAnim load against
    /// SpecScatterAtlas256 and SpecWildAtlas256 for every size setting.
    /// </summary>
    public UIAtlas SpecWildAtlas256;
    public UIAtlas SpecIcon6Atlas256;
    public UIAtlas SpecIcon7Atlas256;
    public UIAtlas SpecIcon8Atlas256;
    public UIAtlas SpecIcon9Atlas256;
    public UIAtlas SpecIcon10Atlas256;
    public UIAtlas SpecIcon14Atlas256;
    public UIAtlas SpecIcon15Atlas256;
    public UIAtlas SpecIcon16Atlas256;
    public UIAtlas SpecSpinBonusAtlas256;

    public UIAtlas SpecBounsAtlas256;
    public UIAtlas SpecScatterAtlas256;

    public UIAtlas SpecIcon1Atlas256;
    public UIAtlas SpecIcon2Atlas256;
    public UIAtlas SpecIcon3Atlas256;
    public UIAtlas SpecIcon4Atlas256;
    public UIAtlas SpecIcon19Atlas256;
    public UIAtlas SpecIcon20Atlas256;
    public UIAtlas SpecIcon21Atlas256;
    public UIAtlas SpecIcon22Atlas256;

    /// <summary>
    /// The 256_5 family is used for any V_New256 value other than empty or "0", together with a 256
    /// by 170 scale.
    /// </summary>
    public UIAtlas SpecWildAtlas256_5;
    public UIAtlas SpecIcon1Atlas256_5;
    public UIAtlas SpecIcon2Atlas256_5;
    public UIAtlas SpecIcon3Atlas256_5;
    public UIAtlas SpecIcon4Atlas256_5;
    public UIAtlas SpecIcon6Atlas256_5;
    public UIAtlas SpecIcon7Atlas256_5;
    public UIAtlas SpecIcon8Atlas256_5;
    public UIAtlas SpecIcon9Atlas256_5;
    public UIAtlas SpecIcon10Atlas256_5;
    public UIAtlas SpecIcon14Atlas256_5;
    public UIAtlas SpecIcon15Atlas256_5;
    public UIAtlas SpecIcon16Atlas256_5;
    public UIAtlas SpecIcon19Atlas256_5;
    public UIAtlas SpecIcon20Atlas256_5;
    public UIAtlas SpecIcon21Atlas256_5;
    public UIAtlas SpecIcon22Atlas256_5;
    public UIAtlas SpecSpinBonusAtlas256_5;

    public UIAtlas SpecBounsAtlas256_5;
    public UIAtlas SpecScatterAtlas256_5;

    /// <summary>
    /// SetLongIconAnim uses LongIconAtlas22 at play speed 22 when V_BigAnim is non-empty. Otherwise
    /// it uses this atlas at play speed 10.
    /// </summary>
    public UIAtlas LongIconAtlas;
    public UIAtlas LongIconAtlas22;

    /// <summary>
    /// Multiplier effect object created by the icon 8, 9 and wild cases of CheckNeedAnim. It is
    /// switched on at the end of BeforePlay and switched off by the end methods. CheckNeedAnim
    /// destroys it on entry, so it never outlives the next symbol check.
    /// </summary>
    private GameObject EffFather;
    /// <summary>
    /// Multiplier effect templates, picked by v_MutilWild values 2, 3, 5 and 7. Any other value
    /// leaves the box with no effect object.
    /// </summary>
    public GameObject EffX2;
    public GameObject EffX3;
    public GameObject EffX5;
    public GameObject EffX7;

    private int m_IconIndex;
    /// <summary>
    /// Index of the cell on the grid. Every lookup and bookkeeping list in the slots data is keyed
    /// by it, sometimes as an int and sometimes as its string form.
    /// </summary>
    private int m_IconInSlotIndex;


    /// <summary>
    /// Group number of the cell: the index divided by 3 on the Normal panel and by 4 on the others,
    /// using integer division. It keys the expanding-row guard and the long-icon lookups.
    /// </summary>
    private int m_RowNum;
    /// <summary>
    /// Local position of the cell, read from the reward config. Every created child (icon copy,
    /// animated sprite, effect, box) is placed at its x and y.
    /// </summary>
    private Vector3 m_IconPos;

    /// <summary>
    /// 当前图片名称
    /// </summary>
    private string[] m_LineIconIndex;
    /// <summary>
    /// 是否设置动画
    /// </summary>
    private bool m_PlayAnim;
    /// <summary>
    /// 是否设置开宝箱动画
    /// </summary>
    private bool m_PlayBoxAnim;
    /// <summary>
    /// 是否需要动画状态
    /// </summary>
    private bool m_NeedShowAnim;
    /// <summary>
    /// The m_Show flags record which AnimHandle CheckNeedAnim has prepared, and the Play methods
    /// start only flagged handles. CheckNeedAnim clears all of them on entry except
    /// m_ShowSpinBonus, which only its icon_17 case changes.
    /// </summary>
    private bool m_ShowBonus;
    private bool m_ShowIcon_1;
    private bool m_ShowIcon_2;
    private bool m_ShowIcon_3;
    private bool m_ShowIcon_4;

    private bool m_ShowIcon_6;
    private bool m_ShowIcon_7;
    private bool m_ShowIcon_8;
    private bool m_ShowIcon_9;
    private bool m_ShowIcon_10;
    private bool m_ShowIcon_14;
    private bool m_ShowIcon_15;
    private bool m_ShowIcon_16;
    private bool m_ShowIcon_19;
    private bool m_ShowIcon_20;
    private bool m_ShowIcon_21;
    private bool m_ShowIcon_22;
    private bool m_ShowScatter;
    private bool m_ShowWild;
    private bool m_ShowLongIcon;
    private bool m_ShowSpinBonus;

    /// <summary>
    /// Box-opening object. On the new-style path it is created once and kept, and only its sprite
    /// is hidden between uses. On the older path it is destroyed and re-created on every
    /// PlayBoxAnim call.
    /// </summary>
    private GameObject M_BoxAnimSon;
    /// <summary>
    /// 宝箱开启动画
    /// </summary>
    private AnimHandle m_BoxAnim = new AnimHandle();
    /// <summary>
    /// wild动画
    /// </summary>
    private AnimHandle m_WildAnim = new AnimHandle();
    /// <summary>
    /// bonus动画
    /// </summary>
    private AnimHandle m_BounsAnim = new AnimHandle();

    /// <summary>
    /// Each handle is created with the box and reused. The matching CheckNeedAnim case adds an
    /// atlas and target sprite to it each time the cell is checked. Update ticks it through
    /// F_Update while m_PlayAnim is true and imgPath selects it.
    /// </summary>
    private AnimHandle m_Icon_1_Anim = new AnimHandle();

    private AnimHandle m_Icon_2_Anim = new AnimHandle();
    private AnimHandle m_Icon_3_Anim = new AnimHandle();
    private AnimHandle m_Icon_4_Anim = new AnimHandle();

    private AnimHandle m_Icon_6_Anim = new AnimHandle();

    private AnimHandle m_Icon_7_Anim = new AnimHandle();

    private AnimHandle m_Icon_8_Anim = new AnimHandle();

    private AnimHandle m_Icon_9_Anim = new AnimHandle();

    private AnimHandle m_Icon_10_Anim = new AnimHandle();

    private AnimHandle m_Icon_14_Anim = new AnimHandle();

    private AnimHandle m_Icon_15_Anim = new AnimHandle();

    private AnimHandle m_Icon_16_Anim = new AnimHandle();

    private AnimHandle m_Icon_19_Anim = new AnimHandle();

    private AnimHandle m_Icon_20_Anim = new AnimHandle();

    private AnimHandle m_Icon_21_Anim = new AnimHandle();
    private AnimHandle m_Icon_22_Anim = new AnimHandle();
    /// <summary>
    /// scarttee的动画文字
    /// </summary>
    private AnimHandle m_ScatterAnim = new AnimHandle();
    /// <summary>
    /// 长图片动画文字
    /// </summary>
    private AnimHandle m_LongIconAnim = new AnimHandle();

    /// <summary>
    /// Started by PlaySpinBonusAnim and ticked by Update when imgPath parses to icon_17.
    /// </summary>
    private AnimHandle m_SpinBonusAnim = new AnimHandle();

    /// <summary>
    /// Icon id of the cell as returned by F_GetIconByIndex. It is the sprite name of the static
    /// copy. Parsed with int.Parse, it is also the EM_SoltsIconInfo value that picks a branch in
    /// CheckNeedAnim and a handle in Update, so a non-numeric value throws in both places.
    /// </summary>
    private string imgPath = string.Empty;

    /// <summary>
    /// Base z for created children; the icon copy and the multiplier effects sit at 9. CreateAnim
    /// can move the animated sprite off this value: with a depth entry of 5 it computes 9 - 0.2 - 5
    /// * 0.001 - 0.2 = 8.595.
    /// </summary>
    private float m_IconPreDepth = 9;
    /// <summary>
    /// When non-empty, this resource name replaces the wild animation atlas in the icon_wild case
    /// of CheckNeedAnim. F_InitBox and F_InitBoxSpec clear it and then rebuild it from the
    /// wild-change data.
    /// </summary>
    private string WildCircleName = string.Empty;
    //在startViewBase中获取资源管理中心
    void Start()
    {
        // F_InitBox and F_InitBoxSpec make the same call before they read m_ControlMgr, so they do
        // not depend on Start having run first.
        safeUseDB();
    }

    void Update()
    {
        // m_PlayAnim is set only at the end of BeforePlay, after CheckNeedAnim, and cleared by
        // GetRewardBoxRowNum and the end methods. The switch below therefore runs only for a cell
        // whose handles were just prepared.
        if (m_PlayAnim)
        {
            // The id is parsed again every frame rather than cached. Only the init methods write
            // imgPath, so the result stays the same between F_InitBox calls.
            int iconType = int.Parse(imgPath);
            switch ((EM_SoltsIconInfo)iconType)
            {
                case EM_SoltsIconInfo.icon_1:
                    m_Icon_1_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_2:
                    m_Icon_2_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_3:
                    m_Icon_3_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_4:
                    m_Icon_4_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_14:
                    m_Icon_14_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_15:
                    m_Icon_15_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_16:
                    m_Icon_16_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_19:
                    m_Icon_19_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_20:
                    m_Icon_20_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_21:
                    m_Icon_21_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_22:
                    m_Icon_22_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_bonus:
                    m_BounsAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_scattee:
                    m_ScatterAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_6:
                    m_Icon_6_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_7:
                    m_Icon_7_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_8:
                    m_Icon_8_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_9:
                    m_Icon_9_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_10:
                    m_Icon_10_Anim.F_Update();
                    break;
                // icon_wild and icon_18 both tick m_WildAnim, because in CheckNeedAnim both cases
                // bind their frames to that one handle.
                case EM_SoltsIconInfo.icon_wild:
                    m_WildAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_18:
                    m_WildAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_17:
                    m_SpinBonusAnim.F_Update();
                    break;
                // Any id without its own case ticks m_LongIconAnim. For those ids CheckNeedAnim
                // prepares that handle only when the long-icon check passes.
                default:
                    m_LongIconAnim.F_Update();
                    break;
            }
        }
        // The box handle is ticked independently of m_PlayAnim, so a box opening keeps running
        // while symbol animations are off. m_PlayBoxAnim is set by PlayBoxAnim and cleared on the
        // new-style hide paths of F_SetOnlyBoxShow and F_PlayBoxAnimEnd.
        if (m_PlayBoxAnim)
        {
            m_BoxAnim.F_Update();
        }
    }

    /// <summary>
    /// 初始化宝箱信息
    /// </summary>
    public void F_InitBox(int lineId, int BoxIndex)
    {
        // Must run before any show or play call, since the steps below set the index, icon id,
        // position and group that every later method reads. GetRewardBoxRowNum also leaves the
        // cell idle. The wild-circle name is then taken only from the first wild-change source
        // present, in the order of the branches below. Later sources are not consulted, even if
        // the first one has no entry for this cell.
        safeUseDB();
        m_IconInSlotIndex = BoxIndex;
        WildCircleName = string.Empty;
        imgPath = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
        SetNorAnimPlayPos();
        GetRewardBoxRowNum();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null)
        {
            // Entries have the form "index_suffix", so for cell 7 the entry "7_3" gives
            // "WildAnim3". The loop does not stop on a match, so if two entries name the same cell
            // the last one wins.
            foreach (string NowChangeWild in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
            {
                if (int.Parse(NowChangeWild.Split('_')[0]) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + NowChangeWild.Split('_')[1];
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Count>0)
        {
            // Each key is the suffix, and its value is an array of cell indexes as strings. With
            // key "2" holding "4" and "7", cell 7 gets "WildAnim2". When several keys list the
            // cell, the key enumerated last wins.
            foreach (string ChWildValueStr in m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Keys)
            {
                for (int j = 0; j < m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[ChWildValueStr].Length; j++)
                {
                    if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[ChWildValueStr][j]) == m_IconInSlotIndex)
                    {
                        WildCircleName = "WildAnim" + ChWildValueStr;
                    }
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null)
        {
            // Every listed position gets the same suffix, ChWildNum75, rather than a per-position
            // value.
            foreach (string ChWildPos71Index in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75)
            {
                if (int.Parse(ChWildPos71Index) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum75;
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WildRose"))
        {
            // Within this branch a non-null ChWildPos81 decides alone. The icon-11 path below runs
            // only when that list is null.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81!=null)
            {
                foreach (string ChWildPos71Index in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81)
                {
                    // A WildChangeAnim of "1" leaves the name empty for listed cells. Those cells
                    // keep the default wild frames chosen in CheckNeedAnim.
                    if (int.Parse(ChWildPos71Index) == m_IconInSlotIndex&& m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim!="1")
                    {
                        WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                    }
                }
            }
            else if(imgPath== "11")
            {
                // Here the value "1" means no suffix rather than no override. WildChangeAnim "3"
                // with WildChangeIcon "2" gives "WildAnim3_2". With both set to "1" the name is
                // plain "WildAnim", which still replaces the default atlas in CheckNeedAnim and is
                // loaded against the 256 model.
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim!="1")  WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                else WildCircleName = "WildAnim";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1") WildCircleName += "_"+m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon;
            }
        }
        else
        {
            WildCircleName = string.Empty;
        }

        // For the mission with this name and jackpot panel type 2, cells with index above 8 get
        // "_FUWAH" appended, or "WildAnim_FUWAH" when no earlier rule named them. Cell 9 with
        // "WildAnim3" ends as "WildAnim3_FUWAH". Cell 8 and below are left unchanged.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType==2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah"&& m_IconInSlotIndex > 8)
        {
            if(WildCircleName== string.Empty)
                WildCircleName = "WildAnim_FUWAH";
            else
                WildCircleName = WildCircleName+"_FUWAH";
        }
    }

    /// <summary>
    /// 初始化宝箱信息(Spec)
    /// </summary>
    public void F_InitBoxSpec(int LineId, int BoxIndex)
    {
        // Repeats F_InitBox step for step and reads the same data. Any change to the wild-circle
        // rules has to be made in both methods to keep them in step.
        safeUseDB();
        m_IconInSlotIndex = BoxIndex;
        WildCircleName = string.Empty;
        imgPath = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
        SetNorAnimPlayPos();
        GetRewardBoxRowNum();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null)
        {
            foreach (string NowChangeWild in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
            {
                if (int.Parse(NowChangeWild.Split('_')[0]) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + NowChangeWild.Split('_')[1];
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Count>0)
        {
            foreach (string ChWildValueStr in m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Keys)
            {
                for (int j = 0; j < m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[ChWildValueStr].Length; j++)
                {
                    if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[ChWildValueStr][j]) == m_IconInSlotIndex)
                    {
                        WildCircleName = "WildAnim" + ChWildValueStr;
                    }
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null)
        {
            foreach (string ChWildPos71Index in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75)
            {
                if (int.Parse(ChWildPos71Index) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum75;
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WildRose"))
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81!=null)
            {
                foreach (string ChWildPos71Index in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81)
                {
                    if (int.Parse(ChWildPos71Index) == m_IconInSlotIndex&& m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim!="1")
                    {
                        WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                    }
                }
            }
            else if(imgPath== "11")
            {
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim!="1")  WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                else WildCircleName = "WildAnim";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1") WildCircleName += "_"+m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon;
            }
        }
        else
        {
            WildCircleName = string.Empty;
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType==2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah"&& m_IconInSlotIndex > 8)
        {
            if(WildCircleName== string.Empty)
                WildCircleName = "WildAnim_FUWAH";
            else
                WildCircleName = WildCircleName+"_FUWAH";
        }
    }

    /// <summary>
    /// 设置一般动画的播放位置
    /// </summary>
    private void SetNorAnimPlayPos()
    {
        // Called before any child object is created, because every child copies this x and y.
        m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_IconInSlotIndex);
    }

    /// <summary>
    /// 获取所在行
    /// </summary>
    private void GetRewardBoxRowNum()
    {
        // Clearing these flags resets the cell for a new round. Update stops ticking symbol
        // handles, and F_SetBoxShow falls back to the static icon unless BeforePlay runs
        // CheckNeedAnim again.
        m_PlayAnim = false;
        m_NeedShowAnim = false;
        // Example: cell 7 is group 2 on the Normal panel (7 / 3) and group 1 on the other panels
        // (7 / 4).
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.Normal)
            m_RowNum = m_IconInSlotIndex / 3;
        else
            m_RowNum = m_IconInSlotIndex / 4;
    }

    /// <summary>
    /// 设置宝箱图片
    /// </summary>
    public void F_SetOnlyBoxShow(bool isShow)
    {
        // V_RewardBoxAnim is shared by all boxes, and the index is added before anything else. So
        // while the index stays in the list only the first call for this cell acts, whether it
        // shows or hides.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(m_IconInSlotIndex))
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Add(m_IconInSlotIndex);
            if (isShow)
            {
                PlayBoxAnim();
            }
            else
            {
                // When V_BoxAnimTypeNew is non-empty, the box object is kept: only its sprite is
                // hidden and its handle stopped, as in F_PlayBoxAnimEnd. The older style destroys
                // the object. The M_BoxAnimSon checks cover a cell whose box was never created.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
                {
                    if (M_BoxAnimSon)
                    {
                        m_PlayBoxAnim = false;
                        BoxAnimImg.enabled = false;
                        m_BoxAnim.F_StopPlayAnim();
                    }
                }
                else
                {
                    if (M_BoxAnimSon)
                    {
                        UnityEngine.Object.Destroy(M_BoxAnimSon.gameObject);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 播放特殊图片出现的动画
    /// </summary>
    /// <param name="isBouns">是否为Bouns</param>
    public void F_PlaySpecAnim(bool isBouns)
    {
        // Two guards apply: the cell must not yet be in the shared V_RewardIconAnim list, and
        // V_LineMultipe must be empty. When V_LineMultipe is non-empty the index is not recorded,
        // so a later call can still play the cell.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(m_IconInSlotIndex))
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LineMultipe == string.Empty)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(m_IconInSlotIndex);
                // This flag picks the handle in PlaySpecAnim. BeforePlay runs first, though, and
                // if it reaches CheckNeedAnim it resets both flags and sets them again from the
                // cell's own icon type. The value set here survives only when BeforePlay returns
                // early.
                if (isBouns)
                {
                    m_ShowBonus = true;
                }
                else
                {
                    m_ShowScatter = true;
                }
                //播放出现动画
                PlaySpecAnim();
            }
        }
    }
    /// <summary>
    /// 播放特殊图片出现的动画
    /// </summary>
    public void F_PlaySpinBonusAnim()
    {
        // Uses the same V_RewardIconAnim guard as F_PlaySpecAnim and F_SetBoxShow, so whichever of
        // the three runs first for a cell claims it.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(m_IconInSlotIndex))
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(m_IconInSlotIndex);
            // CheckNeedAnim does not clear m_ShowSpinBonus on entry. The flag stays set unless the
            // cell is icon_17 with an empty V_SpinBonus. Passing true makes PlaySpinBonusAnim run
            // BeforePlay before starting the handle.
            m_ShowSpinBonus = true;
            PlaySpinBonusAnim(true);
        }
    }
    /// <summary>
    /// 设置不中奖画面中的图片
    /// </summary>
    public void F_SetBoxShow(bool isShow)
    {
        // With true the cell is claimed in V_RewardIconAnim and then either animated or shown as a
        // static icon. With false it only raises EndPlayIconAnim; no handle is stopped and nothing
        // is hidden.
        if (isShow)
        {
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(m_IconInSlotIndex))
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(m_IconInSlotIndex);
                //出现开始动画
                BeforePlay();
                // m_NeedShowAnim is true only when CheckNeedAnim ran and accepted the icon. If
                // BeforePlay returned early, the flag keeps its earlier value, which after
                // F_InitBox is false, so a cell found in a feature list shows the static icon.
                // Each Play method starts only its own flagged handle, so these four calls start
                // at most what CheckNeedAnim prepared. PlaySpinBonusAnim gets false so BeforePlay
                // is not run twice.
                if (m_NeedShowAnim)
                {
                    PlayIconHightAnim();
                    PlayWildAnim();
                    PlayLongAnim();
                    PlaySpinBonusAnim(false);
                }
                else
                {
                    // Fallback for a cell without an animation: an icon copy at the cell's
                    // position, scaled 184 by 184 and named by imgPath.
                    if (IconImg)
                    {
                        UnityEngine.Object.Destroy(IconImg.gameObject);
                    }
                    IconImg = (GameObject)UnityEngine.Object.Instantiate(IconImgPre);
                    IconImg.transform.parent = this.transform;
                    // When either icon-count list is non-empty, V_AddIconDList supplies a sprite
                    // depth per cell, so that list must have an entry for every cell index that
                    // reaches here. Otherwise the template's own depth is kept. The position is
                    // the same in both branches.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count>0||m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count>0)
                    {
                        IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        IconImg.GetComponent<UISprite>().depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex];
                    }
                    else
                    {
                        IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                    }
                    IconImg.transform.localScale = new Vector3(184, 184, 1);
                    IconImg.GetComponent<UISprite>().spriteName = imgPath;
                }
                // StartPlayIconAnim is sent for every newly claimed cell, animated or not. The
                // Play methods may send it again when they actually start a handle.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndPlayIconAnim, this.m_IconInSlotIndex.ToString());
        }
    }

    /// <summary>
    /// Only raises EndPlayIconAnim through F_SetBoxShow(false). Stopping and hiding the animations
    /// is done separately by F_PlayAnimEnd or F_PandaPlayAnimEnd.
    /// </summary>
    public void F_CloseThisBox()
    {
        F_SetBoxShow(false);
    }

    public void F_ActiveThisBox()
    {
        InitBoxChildState();
    }

    private void InitBoxChildState()
    {
    }
    /// <summary>
    /// 检查是否需要添加播放动画
    /// </summary>
    /// <param name="specIconId"></param>
    private void CheckNeedAnim(EM_SoltsIconInfo specIconId)
    {
        // Assumed true, and each case clears it when it declines. The symbol m_Show flags and any
        // earlier multiplier effect are reset here, so nothing carries over from an earlier call.
        m_NeedShowAnim = true;
        if (EffFather)
        {
            UnityEngine.Object.Destroy(EffFather.gameObject);
            EffFather = null;
        }
        m_ShowIcon_1 = m_ShowIcon_2 = m_ShowIcon_3 = m_ShowIcon_4 = m_ShowIcon_6 = m_ShowIcon_7 = m_ShowIcon_8 = m_ShowIcon_9 = m_ShowIcon_10 = m_ShowIcon_14 = m_ShowIcon_15 = m_ShowIcon_16 = m_ShowIcon_19 = m_ShowIcon_20 = m_ShowIcon_21 = m_ShowIcon_22 = false;
        m_ShowBonus = false;
        m_ShowScatter = false;
        m_ShowWild = false;
        m_ShowLongIcon = false;
        // Most cases follow one pattern. A condition on the slots data decides whether the icon is
        // animated, and CreateAnim makes a fresh sprite. V_New256 picks the model atlas and scale:
        // empty gives 184 by 184, "0" gives 256 by 256, anything else 256 by 170. InitWildAnimRes
        // loads the frames, the atlas and sprite go to the icon's handle at play speed 8, and its
        // m_Show flag is set. A declined condition clears m_NeedShowAnim.
        switch (specIconId)
        {
            case EM_SoltsIconInfo.icon_1:
                // For icons 1 to 4 and 10, a non-empty V_PandaSpcType animates the icon without
                // further checks. Otherwise V_HighIconX must contain the icon's number as a
                // string. Both branches load the same resources into the same handle.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    //类型突出
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256_5, false);
                    }
                    // InitWildAnimRes returns null when neither the cache nor the resource pack
                    // has the frames. The handle is then left as it was and the flag stays false,
                    // so PlayIconHightAnim starts nothing for this cell.
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_1_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_1_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_1_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_1 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("1"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_1_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_1_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_1_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_1 = true;
                    }
                }
                else
                {
                    // Clearing m_NeedShowAnim sends F_SetBoxShow down the static-icon path for
                    // this cell.
                    m_NeedShowAnim = false;
                    m_ShowIcon_1 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_2:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    //类型突出
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_2_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_2_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_2_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_2 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("2"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_2_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_2_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_2_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_2 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_2 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_3:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    //类型突出
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_3_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_3_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_3_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_3 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("3"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_3_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_3_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_3_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_3 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_3 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_4:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    //类型突出
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_4_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_4_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_4_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_4 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("4"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_4_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_4_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_4_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_4 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_4 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_bonus:
                // Bonus and scatter cells are animated with no condition and no null check on the
                // loaded atlas. In the 184 size their frames are loaded with ifDel true, which
                // passes "line" as the mode to the atlas builder.
                CreateAnim();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes("BonusAnim", SpecBounsAtlas, true);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    // The free-spin variant ("BonusAnimFree") is used only when a free-spin icon
                    // name is set and V_InFreeSpin is true. The 184 size has no free-spin variant.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnimFree", SpecBounsAtlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnim", SpecBounsAtlas256, false);
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&&m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnimFree", SpecBounsAtlas256_5, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnim", SpecBounsAtlas256_5, false);
                    }
                }
                SpecAnimImg.spriteName = "01";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                }
                else
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                }
                this.m_BounsAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                this.m_BounsAnim.F_SetPlayAnimObj(SpecAnimImg);
                this.m_BounsAnim.AnimPlaySpeed = 8;
                this.m_ShowBonus = true;
                break;
            case EM_SoltsIconInfo.icon_scattee:
                // Scatter follows the bonus rules, using the scatter names and atlases and
                // m_ScatterAnim.
                CreateAnim();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim", SpecScatterAtlas, true);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimFree", SpecScatterAtlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim", SpecScatterAtlas256, false);
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimFree", SpecScatterAtlas256_5, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim", SpecScatterAtlas256_5, false);
                    }

                }

                // A cell listed in GoldSelectIcon, by its index as a string, replaces the scatter
                // atlas just chosen with the gold frames. These are loaded against the 256 model
                // atlas, while the scale below still follows V_New256.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains(m_IconInSlotIndex.ToString()))
                {
                    SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimGold", SpecScatterAtlas256, false);
                }

                SpecAnimImg.spriteName = "01";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                }
                else
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                }
                this.m_ScatterAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                this.m_ScatterAnim.F_SetPlayAnimObj(SpecAnimImg);
                this.m_ScatterAnim.AnimPlaySpeed = 8;
                this.m_ShowScatter = true;
                break;
            case EM_SoltsIconInfo.icon_6:
                // Icons 6 and 7 both check V_HighIcon6 first and then V_HighIconX. They have no
                // 184 family, so only "0" selects the 256 atlas and scale, and both branches also
                // offer the free-spin variant.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon6 != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_6_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_6_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_6_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_6 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("6"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_6_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_6_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_6_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_6 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_6 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_7:
                // Same rules as icon_6, including the V_HighIcon6 check, but with the icon 7
                // resources and handle.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon6 != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_7_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_7_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_7_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_7 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("7"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_7_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_7_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_7_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_7 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_7 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_8:
                // The multiplier effect applies when V_MutilHigh is set and V_MutliHighValue names
                // this icon: 8 here, 9 for icon_9, 11 for wild. v_MutilWild picks EffX2, EffX3,
                // EffX5 or EffX7. The effect is placed on the cell and left inactive until
                // BeforePlay switches it on after this check.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 8)
                {
                    if (EffFather)
                    {
                        UnityEngine.Object.Destroy(EffFather.gameObject);
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX2);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX3);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX5);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX7);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                }

                // Icons 8 and 9 depend on V_HighIcon alone. A missing atlas also clears
                // m_NeedShowAnim, so the cell falls back to the static icon. Any multiplier effect
                // created above is still switched on by BeforePlay in that case.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim", SpecIcon8Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimFree", SpecIcon8Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim", SpecIcon8Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimFree", SpecIcon8Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim", SpecIcon8Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_8_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_8_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_8_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_8 = true;
                    }
                    else
                    {
                        m_NeedShowAnim = false;
                        m_ShowIcon_8 = false;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_8 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_9:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 9)
                {
                    if (EffFather)
                    {
                        UnityEngine.Object.Destroy(EffFather.gameObject);
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX2);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX3);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX5);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX7);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                }

                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim", SpecIcon9Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimFree", SpecIcon9Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim", SpecIcon9Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimFree", SpecIcon9Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim", SpecIcon9Atlas256_5, false);
                        }

                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_9_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_9_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_9_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_9 = true;
                    }
                    else
                    {
                        m_NeedShowAnim = false;
                        m_ShowIcon_9 = false;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_9 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_10:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    //类型突出
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_10_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_10_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_10_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_10 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("10"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_10_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_10_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_10_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_10 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_10 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_14:
                // Icons 14, 15, 16 and 19 to 22 depend only on V_HighIconX containing their
                // number, with no V_PandaSpcType branch. Otherwise they follow the shared pattern.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("14"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_14_Anim", SpecIcon14Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_14_Anim", SpecIcon14Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_14_Anim", SpecIcon14Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_14_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_14_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_14_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_14 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_14 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_15:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("15"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_15_Anim", SpecIcon15Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_15_Anim", SpecIcon15Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_15_Anim", SpecIcon15Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_15_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_15_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_15_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_15 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_15 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_16:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("16"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_16_Anim", SpecIcon16Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_16_Anim", SpecIcon16Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_16_Anim", SpecIcon16Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_16_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_16_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_16_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_16 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_16 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_19:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("19"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_19_Anim", SpecIcon19Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_19_Anim", SpecIcon19Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_19_Anim", SpecIcon19Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_19_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_19_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_19_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_19 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_19 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_20:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("20"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_20_Anim", SpecIcon20Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_20_Anim", SpecIcon20Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_20_Anim", SpecIcon20Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_20_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_20_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_20_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_20 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_20 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_21:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("21"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_21_Anim", SpecIcon21Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_21_Anim", SpecIcon21Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_21_Anim", SpecIcon21Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }

                        this.m_Icon_21_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_21_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_21_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_21 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_21 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_22:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("22"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_22_Anim", SpecIcon22Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_22_Anim", SpecIcon22Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_22_Anim", SpecIcon22Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        this.m_Icon_22_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        this.m_Icon_22_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        this.m_Icon_22_Anim.AnimPlaySpeed = 8;
                        this.m_ShowIcon_22 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_22 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_wild:
                // Same multiplier rule with value 11. For multipliers 2 and 3 the new effect is
                // not deactivated, so it is visible at once; 5 and 7 wait for BeforePlay, as in
                // the icon 8 and 9 cases.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 11)
                {
                    if (EffFather)
                    {
                        UnityEngine.Object.Destroy(EffFather.gameObject);
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX2);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX3);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX5);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
                    {
                        EffFather = (GameObject)UnityEngine.Object.Instantiate(EffX7);
                        EffFather.transform.parent = this.transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                }

                // A wild cell is always animated. Later steps take priority over earlier ones:
                // first the default or free-spin wild or a multiplier entry from V_MultiWild, then
                // WildCircleName from the init methods.
                CreateAnim();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild.Count > 0)
                {
                    // The cases MulitWild_1, _2, _3, _5 and _7 read positions 0 to 4 of
                    // V_MultiWild, so the last case needs at least five names. The first case
                    // loads with ifDel false and the rest with true. A value matching no case sets
                    // no atlas, so the sprite keeps whatever atlas its new copy already has.
                    switch ((EM_MulitWildType)m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild)
                    {
                        case EM_MulitWildType.MulitWild_1:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0], SpecWildAtlas, false);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0], SpecWildAtlas256, false);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0], SpecWildAtlas256_5, false);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_2:
                            
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1], SpecWildAtlas256_5, true);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_3:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2], SpecWildAtlas256_5, true);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_5:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3], SpecWildAtlas256_5, true);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_7:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4], SpecWildAtlas256_5, true);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Without multi-wild names the plain wild frames are used. The 256 and 256_5
                    // sizes offer a free-spin variant under the same condition as bonus and
                    // scatter.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecWildAtlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecWildAtlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecWildAtlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName!=string.Empty&& m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin==true)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecWildAtlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecWildAtlas256_5, false);
                        }
                    }
                }

                // Overrides any atlas chosen above for cells given a name by F_InitBox or
                // F_InitBoxSpec.
                if (WildCircleName != string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes(WildCircleName, SpecWildAtlas256, false);
                }

                SpecAnimImg.spriteName = "01";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                }
                else
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                }

                this.m_WildAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                this.m_WildAnim.F_SetPlayAnimObj(SpecAnimImg);
                this.m_WildAnim.AnimPlaySpeed = 8;
                this.m_ShowWild = true;
                // A non-empty V_WildAnim also raises ShowLineBackGroundEff, once for each wild
                // cell that passes through this case.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim != string.Empty)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ShowLineBackGroundEff);
                }
                break;
            case EM_SoltsIconInfo.icon_18:
                // icon_18 is animated as a wild with the "WildAnim2" frames, but only when
                // V_PositionBonus is "3", "5" or "7". It binds m_WildAnim, which Update ticks for
                // this id.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "3" || m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "5" || m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "7")
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim2", SpecWildAtlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim2", SpecWildAtlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim2", SpecWildAtlas256_5, false);
                    }

                    SpecAnimImg.spriteName = "01";
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                    }
                    else
                    {
                        SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                    }

                    this.m_WildAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                    this.m_WildAnim.F_SetPlayAnimObj(SpecAnimImg);
                    this.m_WildAnim.AnimPlaySpeed = 8;
                    this.m_ShowWild = true;
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowBonus = false;
                    m_ShowScatter = false;
                    m_ShowIcon_8 = false;
                    m_ShowIcon_9 = false;
                    m_ShowWild = false;
                    m_ShowLongIcon = false;
                }
                break;
            case EM_SoltsIconInfo.icon_17:
                // V_SpinBonus is both the switch and the resource name. When it is empty the cell
                // falls back to the static icon. When the atlas is missing, m_ShowSpinBonus keeps
                // the value it had before this call.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        // All three sizes load these frames with ifDel true.
                        SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus, SpecSpinBonusAtlas, true);
                        if (SpecAnimImg.atlas != null)
                        {
                            SpecAnimImg.spriteName = "01";
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);

                            this.m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                            this.m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
                            this.m_SpinBonusAnim.AnimPlaySpeed = 8;
                            this.m_ShowSpinBonus = true;
                        }
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus, SpecSpinBonusAtlas256, true);
                        if (SpecAnimImg.atlas != null)
                        {
                            SpecAnimImg.spriteName = "01";
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);

                            this.m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                            this.m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
                            this.m_SpinBonusAnim.AnimPlaySpeed = 8;
                            this.m_ShowSpinBonus = true;
                        }
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus, SpecSpinBonusAtlas256_5, true);
                        if (SpecAnimImg.atlas != null)
                        {
                            SpecAnimImg.spriteName = "01";
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);

                            this.m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                            this.m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
                            this.m_SpinBonusAnim.AnimPlaySpeed = 8;
                            this.m_ShowSpinBonus = true;
                        }
                    }

                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowSpinBonus = false;
                }
                break;
            default:
                // Any other id is animated only as part of a long icon in its group.
                // V_RewardLongIconAnim records rows by F_GetRowNum, so only the first cell of a
                // row to reach here creates the long-animation sprite from the second template and
                // configures m_LongIconAnim. Later cells of that row only set m_ShowLongIcon, so
                // PlayLongAnim draws their static icon.
                if (CheckPlayLongIconAnim())
                {
                    if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Contains(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(m_IconInSlotIndex)))
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Add(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(m_IconInSlotIndex));
                        // CreateAnim(1) must come before SetLongIconAnim, because SetLongIconAnim
                        // writes to SpecAnimImg, which CreateAnim has just replaced.
                        CreateAnim(1);
                        this.m_ShowLongIcon = true;
                        //设置长
                        SetLongIconAnim();
                    }
                    else
                    {
                        this.m_ShowLongIcon = true;
                    }

                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowBonus = false;
                    m_ShowScatter = false;
                    m_ShowIcon_8 = false;
                    m_ShowIcon_9 = false;
                    m_ShowWild = false;
                    m_ShowLongIcon = false;
                }
                break;
        }
    }
    /// <summary>
    /// 播放开启箱子动画
    /// </summary>
    private void PlayBoxAnim()
    {
        // There are two box styles. With V_BoxAnimTypeNew set, one sprite object is built from
        // BoxEff on first use, with a frame atlas chosen by panel type, and then kept. Each call
        // rewinds it to frame "01", binds m_BoxAnim at speed 9 and re-enables the sprite.
        // Otherwise a ready-made prefab, picked by panel type and V_BoxAnimType, replaces any
        // previous box object.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
        {
            if (M_BoxAnimSon == null)
            {
                M_BoxAnimSon = (GameObject)UnityEngine.Object.Instantiate(BoxEff);
                UIAtlas modelAtlas;
                // Scale depends on the panel type: Normal is 184 by 184, FourToFive 184 by 138 and
                // any other 184 by 170, so the width is always 184.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.Normal)
                {
                    modelAtlas = InitWildAnimRes("boxAnimNew", BoxAtlas, false);
                    M_BoxAnimSon.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
                {
                    modelAtlas = InitWildAnimRes("boxAnimNew", BoxAtlas4_5, false);
                    M_BoxAnimSon.transform.localScale = new Vector3(184, 138, 1);
                }
                else
                {
                    modelAtlas = InitWildAnimRes("boxAnimNew", BoxAtlas5_5, false);
                    M_BoxAnimSon.transform.localScale = new Vector3(184, 170, 1);
                }
                M_BoxAnimSon.transform.parent = this.transform;
                M_BoxAnimSon.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, -3);
                BoxAnimImg = M_BoxAnimSon.GetComponent<UISprite>();
                // If the frames cannot be loaded, the sprite keeps the atlas that came with the
                // BoxEff template.
                if (modelAtlas != null)
                {
                    BoxAnimImg.atlas = modelAtlas;
                }
            }
            BoxAnimImg.spriteName = "01";
            BoxAnimImg.MakePixelPerfect();
            this.m_BoxAnim.F_AddAnimAtlas(BoxAnimImg.atlas);
            this.m_BoxAnim.F_SetPlayAnimObj(BoxAnimImg);
            this.m_BoxAnim.AnimPlaySpeed = 9;
            this.m_PlayBoxAnim = true;
            BoxAnimImg.enabled = true;
            // F_StartPlayAnim is called only when the handle is idle, so a second show call on the
            // same box binds the handle again without calling it a second time.
            if(this.m_BoxAnim.IsPlayingAnim==false)
            this.m_BoxAnim.F_StartPlayAnim(true, true);
        }
        else
        {
            // The previous object is destroyed first, so repeated calls on the older style still
            // leave one box per cell.
            if (M_BoxAnimSon)
            {
                UnityEngine.Object.Destroy(M_BoxAnimSon.gameObject);
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.Normal)
            {
                M_BoxAnimSon = (GameObject)UnityEngine.Object.Instantiate(BoxEffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
            {
                M_BoxAnimSon = (GameObject)UnityEngine.Object.Instantiate(BoxEffList4_5[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
            }
            else
            {
                M_BoxAnimSon = (GameObject)UnityEngine.Object.Instantiate(BoxEffList5_5[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
            }
            M_BoxAnimSon.transform.parent = this.transform;
            M_BoxAnimSon.transform.localScale = new Vector3(1, 1, 1);
            // The older prefabs keep unit scale and are offset from the cell position by fixed
            // amounts.
            M_BoxAnimSon.transform.localPosition = new Vector3(-175 + m_IconPos.x, -51 + m_IconPos.y, -3);
        }
    }

    /// <summary>
    /// 玩家假如活动页面在Spin前重置一些数据
    /// </summary>
    private void BeforePlay()
    {
        // Each guard returns early for a cell that appears in one of the feature lists of the
        // slots data. These cover a changed wild (unless the "UnicornMagic" collect is active), a
        // listed cell during that collect, a collect group with a remaining count, a locked wild,
        // a jumping wild, an alight icon, a flying big icon, and a group listed as expanding next.
        // An early return leaves m_PlayAnim and the m_Show flags untouched.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex.Contains(m_IconInSlotIndex) && !m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("UnicornMagic"))
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("UnicornMagic") && m_ControlMgr.m_DBMgr.m_slotsDB.V_UnicornMagicManList.Count >0
                                                                                        && m_ControlMgr.m_DBMgr.m_slotsDB.V_UnicornMagicManList.Contains(m_IconInSlotIndex.ToString()))
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
        {
            List<int> CollectRemainingInt = new List<int>();
            // Each CollectRemaining entry covers one group, and any value other than "0" excludes
            // that group's cells. On the Normal panel, entry 2 excludes cells 6, 7 and 8, the same
            // cells whose m_RowNum is 2.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining.Length; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] != "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.Normal)
                    {
                        CollectRemainingInt.Add(i * 3);
                        CollectRemainingInt.Add(i * 3 + 1);
                        CollectRemainingInt.Add(i * 3 + 2);
                    }
                    else
                    {
                        CollectRemainingInt.Add(i * 4);
                        CollectRemainingInt.Add(i * 4 + 1);
                        CollectRemainingInt.Add(i * 4 + 2);
                        CollectRemainingInt.Add(i * 4 + 3);
                    }
                }
            }
            if (CollectRemainingInt.Contains(m_IconInSlotIndex))
            {
                return;
            }
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex.Contains(m_IconInSlotIndex))
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.ContainsKey(m_IconInSlotIndex))
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.ContainsKey(m_IconInSlotIndex.ToString()))
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Contains(m_IconInSlotIndex.ToString()))
        {
            return;
        }
        // Compared as strings, since ExpandingRowListNext holds group numbers in text form.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext.Contains(m_RowNum.ToString()))
        {
            return;
        }
        // This is the only call to CheckNeedAnim, so symbol handles are prepared only for cells
        // that passed every guard. m_PlayAnim is then set whether or not CheckNeedAnim accepted
        // the icon.
        CheckNeedAnim((EM_SoltsIconInfo)int.Parse(imgPath));
        m_PlayAnim = true;

        // The multiplier effect is switched on only after the check has placed it, and only for
        // cells that passed the guards.
        if (EffFather)
        {
            EffFather.SetActive(true);
        }
    }
    private void CreateAnimOnce(string AnimString, UIAtlas AnimAtlas)
    {

    }
    /// <summary>
    /// Builds the animated sprite for this cell. The previous one is destroyed, a copy of the first
    /// template (type 0) or the second (any other type) is parented to the box and placed on the
    /// cell, and SpecAnimImg is updated. Callers must write to SpecAnimImg only after this call.
    /// </summary>
    private void CreateAnim(int type = 0)
    {
        if (SpecAnimImgObj)
        {
            UnityEngine.Object.Destroy(SpecAnimImgObj.gameObject);
        }
        if (type == 0)
        {
            SpecAnimImgObj = (GameObject)UnityEngine.Object.Instantiate(SpecAnimImgPre);
        }
        else
        {
            SpecAnimImgObj = (GameObject)UnityEngine.Object.Instantiate(SpecAnimImgPre2);
        }
        SpecAnimImgObj.transform.parent = this.transform;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count>0||m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count>0)
        {
            // With a depth entry D from V_AddIconDList, z is the base minus 0.4 minus D
            // thousandths, so a base of 9 with D = 5 gives 8.595. Without the icon-count lists,
            // the sprite uses the base z.
            float depth = m_IconPreDepth - 0.2f-m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex]*0.001f - 0.2f;
            SpecAnimImgObj.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, depth);
        }
        else
        {
            SpecAnimImgObj.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
        }
        SpecAnimImg = SpecAnimImgObj.GetComponent<UISprite>();
    }
    /// <summary>
    /// Wild动画的出现动画
    /// </summary>
    private void PlayWildAnim()
    {
        // Started only once. While the handle is playing, further calls neither restart it nor
        // send the event.
        if (this.m_ShowWild)
        {
            if (!this.m_WildAnim.IsPlayingAnim)
            {
                this.m_WildAnim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
    }
    /// <summary>
    /// With IfCreate true it runs BeforePlay first, which may check the cell again and set
    /// m_PlayAnim. F_SetBoxShow passes false because it has already run BeforePlay.
    /// </summary>
    private void PlaySpinBonusAnim(bool IfCreate = true)
    {
        if (this.m_ShowSpinBonus)
        {
            if (IfCreate)
            {
                BeforePlay();
            }
            if (!this.m_SpinBonusAnim.IsPlayingAnim)
            {
                this.m_SpinBonusAnim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
    }
    /// <summary>
    /// 图片高亮
    /// </summary>
    private void PlayIconHightAnim()
    {
        // Only the first set flag in this order is started. That is enough because CheckNeedAnim
        // sets at most one icon flag per check.
        if (this.m_ShowIcon_1)
        {
            if (!this.m_Icon_1_Anim.IsPlayingAnim)
            {
                this.m_Icon_1_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_2)
        {
            if (!this.m_Icon_2_Anim.IsPlayingAnim)
            {
                this.m_Icon_2_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_3)
        {
            if (!this.m_Icon_3_Anim.IsPlayingAnim)
            {
                this.m_Icon_3_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_4)
        {
            if (!this.m_Icon_4_Anim.IsPlayingAnim)
            {
                this.m_Icon_4_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_6)
        {
            if (!this.m_Icon_6_Anim.IsPlayingAnim)
            {
                this.m_Icon_6_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_7)
        {
            if (!this.m_Icon_7_Anim.IsPlayingAnim)
            {
                this.m_Icon_7_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_8)
        {
            if (!this.m_Icon_8_Anim.IsPlayingAnim)
            {
                this.m_Icon_8_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_9)
        {
            if (!this.m_Icon_9_Anim.IsPlayingAnim)
            {
                this.m_Icon_9_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_10)
        {
            if (!this.m_Icon_10_Anim.IsPlayingAnim)
            {
                this.m_Icon_10_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_14)
        {
            if (!this.m_Icon_14_Anim.IsPlayingAnim)
            {
                this.m_Icon_14_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_15)
        {
            if (!this.m_Icon_15_Anim.IsPlayingAnim)
            {
                this.m_Icon_15_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_16)
        {
            if (!this.m_Icon_16_Anim.IsPlayingAnim)
            {
                this.m_Icon_16_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_19)
        {
            if (!this.m_Icon_19_Anim.IsPlayingAnim)
            {
                this.m_Icon_19_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_20)
        {
            if (!this.m_Icon_20_Anim.IsPlayingAnim)
            {
                this.m_Icon_20_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_21)
        {
            if (!this.m_Icon_21_Anim.IsPlayingAnim)
            {
                this.m_Icon_21_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_22)
        {
            if (!this.m_Icon_22_Anim.IsPlayingAnim)
            {
                this.m_Icon_22_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
    }
    /// <summary>
    /// Works like PlayIconHightAnim but covers only icons 10 and 1 to 4, checking 10 first. These
    /// are the handles that F_PandaPlayAnimEnd stops.
    /// </summary>
    private void PlayIconLineMAnim()
    {
        if (this.m_ShowIcon_10)
        {
            if (!this.m_Icon_10_Anim.IsPlayingAnim)
            {
                this.m_Icon_10_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_1)
        {
            if (!this.m_Icon_1_Anim.IsPlayingAnim)
            {
                this.m_Icon_1_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_2)
        {
            if (!this.m_Icon_2_Anim.IsPlayingAnim)
            {
                this.m_Icon_2_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_3)
        {
            if (!this.m_Icon_3_Anim.IsPlayingAnim)
            {
                this.m_Icon_3_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else if (this.m_ShowIcon_4)
        {
            if (!this.m_Icon_4_Anim.IsPlayingAnim)
            {
                this.m_Icon_4_Anim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
    }

    /// <summary>
    /// Loads animation frames as a UIAtlas. The atlas manager is asked first and is given only the
    /// resource name, so on a hit modelAtlas and ifDel play no part. On a miss, the texture is read
    /// from the resource pack of the current mission and built into an atlas shaped after
    /// modelAtlas; ifDel true passes "line" as the last argument, false an empty string. Returns
    /// null when the texture is missing.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
        string gameName;
        UIAtlas spriteAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (spriteAtlas == null)
        {
            gameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D imageTex;
            imageTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(gameName, resName);
            if (imageTex != null)
            {
                if (ifDel)
                {
                    spriteAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(imageTex, resName, modelAtlas, "line");
                }
                else
                {
                    spriteAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(imageTex, resName, modelAtlas, string.Empty);
                }
            }
        }
        return spriteAtlas;
    }
    /// <summary>
    /// 播放特殊动画
    /// </summary>
    private void PlaySpecAnim()
    {
        // BeforePlay runs first and may overwrite m_ShowBonus and m_ShowScatter from the cell's
        // icon type. If m_ShowBonus is not set afterwards, the scatter branch runs.
        BeforePlay();
        if (m_ShowBonus)
        {
            if (!this.m_BounsAnim.IsPlayingAnim)
            {
                this.m_BounsAnim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
        else
        {
            if (!this.m_ScatterAnim.IsPlayingAnim)
            {
                // When V_WildFreeSpin is true the wild handle is started together with the
                // scatter, without a check of m_ShowWild.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildFreeSpin==true)
                {
                    this.m_WildAnim.F_StartPlayAnim(true, true);
                }
                this.m_ScatterAnim.F_StartPlayAnim(true, true);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, this.m_IconInSlotIndex.ToString());
            }
        }
    }
    private void PlayLongAnim()
    {
        // A long-icon cell shows its static icon copy under the shared long animation and starts
        // this box's m_LongIconAnim if it is idle. The copy uses the same placement and depth rule
        // as F_SetBoxShow.
        if (this.m_ShowLongIcon)
        {
            if (IconImg)
            {
                UnityEngine.Object.Destroy(IconImg.gameObject);
            }
            IconImg = (GameObject)UnityEngine.Object.Instantiate(IconImgPre);
            IconImg.transform.parent = this.transform;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count>0||m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count>0)
            {
                IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                IconImg.GetComponent<UISprite>().depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex];
            }
            else
            {
                IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                Debug.Log("63");
            }
            IconImg.transform.localScale = new Vector3(184, 184, 1);
            IconImg.GetComponent<UISprite>().spriteName = imgPath;
            if (m_LongIconAnim != null)
            {
                if (!m_LongIconAnim.IsPlayingAnim)
                {
                    m_LongIconAnim.F_StartPlayAnim(true, true);
                }
            }
        }
    }
    /// <summary>
    /// 开箱子播放结束
    /// </summary>
    public void F_PlayBoxAnimEnd()
    {
        // Same stop-and-hide rule as the hide branch of F_SetOnlyBoxShow. There is no
        // V_RewardBoxAnim guard, so it acts on every call.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
        {
            if (M_BoxAnimSon)
            {
                m_PlayBoxAnim = false;
                BoxAnimImg.enabled = false;
                this.m_BoxAnim.F_StopPlayAnim();
            }
        }
        else
        {
            if (M_BoxAnimSon)
            {
                UnityEngine.Object.Destroy(M_BoxAnimSon.gameObject);
            }
        }
    }
    /// <summary>
    /// 播放结束
    /// </summary>
    public void F_PlayAnimEnd()
    {
        // Clearing m_PlayAnim stops Update from ticking any symbol handle, and the handles below
        // are also stopped. The handles for icons 1 to 4 and 10 are stopped by F_PandaPlayAnimEnd.
        m_PlayAnim = false;
        if (SpecAnimImg)
        {
            // The sprite is disabled, not destroyed. The next CreateAnim call destroys it.
            SpecAnimImg.enabled = false;
        }
        if (EffFather)
        {
            EffFather.SetActive(false);
        }

        m_WildAnim.F_StopPlayAnim();
        m_BounsAnim.F_StopPlayAnim();
        m_Icon_6_Anim.F_StopPlayAnim();
        m_Icon_7_Anim.F_StopPlayAnim();
        m_Icon_8_Anim.F_StopPlayAnim();
        m_Icon_9_Anim.F_StopPlayAnim();
        m_ScatterAnim.F_StopPlayAnim();
        m_LongIconAnim.F_StopPlayAnim();
        m_SpinBonusAnim.F_StopPlayAnim();
    }
    /// <summary>
    /// 播放结束
    /// </summary>
    public void F_PandaPlayAnimEnd()
    {
        // Same hiding steps as F_PlayAnimEnd, applied to the handles of icons 10 and 1 to 4.
        m_PlayAnim = false;
        if (SpecAnimImg)
        {
            SpecAnimImg.enabled = false;
        }
        if (EffFather)
        {
            EffFather.SetActive(false);
        }
        m_Icon_10_Anim.F_StopPlayAnim();
        m_Icon_1_Anim.F_StopPlayAnim();
        m_Icon_2_Anim.F_StopPlayAnim();
        m_Icon_3_Anim.F_StopPlayAnim();
        m_Icon_4_Anim.F_StopPlayAnim();
    }

    /// <summary>
    /// Configures the long-icon animation on the sprite just made by CreateAnim(1).
    /// F_GetExitsBigIconStartByRow gives a start value for the group. A value of -1 or lower means
    /// no long icon, and nothing is set.
    /// </summary>
    private void SetLongIconAnim()
    {
        int i = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
        if (i > -1)
        {
            string aniName = string.Empty;
            // A non-empty V_LoneIconIcon forces the "BigAnim" frames. Otherwise the name comes
            // from V_LongIconAniName.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
            {
                aniName = "BigAnim";
            }
            else
            {
                aniName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconAniName;
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigAnim != string.Empty)
            {
                SpecAnimImg.atlas = InitWildAnimRes(aniName, LongIconAtlas22, true);
                SpecAnimImg.spriteName = "01";
                // MakePixelPerfect sizes the sprite from its frame, instead of the fixed scales
                // used for single cells.
                SpecAnimImg.MakePixelPerfect();
                this.m_LongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                this.m_LongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
                this.m_LongIconAnim.AnimPlaySpeed = 22;
            }
            else
            {
                SpecAnimImg.atlas = InitWildAnimRes(aniName, LongIconAtlas, true);
                SpecAnimImg.spriteName = "01";
                SpecAnimImg.MakePixelPerfect();
                this.m_LongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                this.m_LongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
                this.m_LongIconAnim.AnimPlaySpeed = 10;
            }
            Vector3 point;
            float y = 0;
            // y is measured from the cell at V_AddIconEachRow for this group and shifted in steps
            // of V_RowPexW. With start 2 and an odd V_IconEachRow entry of 3 the shift is (1 + 0)
            // × V_RowPexW; with an even 4 it is (1 − 0.5) × V_RowPexW. x stays at the cell's own
            // x, and z is fixed at 9.
            point = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum]);
            y = point.y + m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW * ((i - 1) + (m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum]%2-1)* 0.5f);
            SpecAnimImg.transform.localPosition = new Vector3(SpecAnimImg.transform.localPosition.x, y, 9);
        }
    }
    /// <summary>
    /// 服务器传当前行的列数，如果不为-1那代表播放长图特效
    /// </summary>
    private bool CheckPlayLongIconAnim()
    {
        // Requires the LongIcon game style and a long icon in this group. The cell's position
        // inside its group must then fall within the span ending at the start value. On the Normal
        // panel, start 2 admits positions 0, 1 and 2, while start 1 admits only 0 and 1, so cell 8
        // (position 2) fails.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon) && m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconByRow(m_RowNum) != -1)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.Normal)
            {
                int posByCol = m_IconInSlotIndex % 3;
                int StartIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
                int endIndex = StartIndex - 3;
                if (StartIndex >= posByCol && posByCol > endIndex)
                {
                    return true;
                }
            }
            else
            {
                // Same test with groups of 4: start 3 admits positions 0 to 3, and start 0 admits
                // only position 0.
                int posByCol = m_IconInSlotIndex % 4;
                int StartIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
                int endIndex = StartIndex - 4;
                if (StartIndex >= posByCol && posByCol > endIndex)
                {
                    return true;
                }
            }
        }
        // Also returns false when the style is absent or F_GetExitsBigIconByRow reports -1.
        return false;
    }
}
