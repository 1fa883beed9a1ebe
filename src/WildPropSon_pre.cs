/*
 * Animates one wild icon. Init picks its atlas and frame animation settings and starts a random
 * curved HOTween flight to the target position, and Start begins the frame animation. Update
 * advances the animation each frame. Each pass of m_AnimMaxCount callbacks ends in F_PlayAnimEnd,
 * which restarts the animation until m_AnimAll passes are done and then reports EndWildProp to the
 * father object.
 */
using UnityEngine;
using Holoville.HOTween;
public class WildPropSon_pre : ViewBase
{
    public UIAtlas m_speedUpAtlas;
    public UIAtlas m_speedUpAtlas256;
    public UISprite SpecAnimImg;//特效的切图
    //实例化动画
    private AnimHandle m_SpeedUpAnim = new AnimHandle();

    //播放时间
    private int m_AnimMaxCount = 15;
    private int m_AnimAll = 2;//循环播放的个数
    //计时
    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    private int m_AnimGo = 0;

    //私有变量
    private GameObject m_Father;
    private Vector3 m_end;
    private Vector3 m_next;

    //变向点
    public int[] IndexList;
    private float m_time = 0;
    private EaseType m_ease;
    /// <summary>
    /// Called right after instantiation, before Unity runs Start, so the atlas and animation handle
    /// are ready when Start plays them.
    /// </summary>
    public void Init(Vector3 Pos, int IconIndex, GameObject father)
    {
        safeUseDB();
        // A non-empty V_New256 switches to the 256 atlas model.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
        {
            SpecAnimImg.atlas = InitWildAnimRes("WildAnim", m_speedUpAtlas);
        }
        else
        {
            SpecAnimImg.atlas = InitWildAnimRes("WildAnim", m_speedUpAtlas256);
        }
        SpecAnimImg.spriteName = "01";
        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 7;

        m_Father = father;
        // Int Random.Range excludes the max, so any IndexList entry may be chosen.
        m_ease = (EaseType)IndexList[Random.Range(0, IndexList.Length)];
        m_time = Random.Range(3f, 4f);
        // The midpoint is random within x -400 to 400 and y -150 to 250, so each icon curves
        // differently on its way to m_end.
        float x = Random.Range(-400f, 400f);
        float y = Random.Range(-150f, 250f);
        m_next.x = x;
        m_next.y = y;

        m_end = Pos;
        FlyWild();
    }
    void Start()
    {
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        if (!m_SpeedUpAnim.IsPlayingAnim)
        {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }
    void Update()
    {
        //播放当前的动画
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }

    void DestroyEnd()
    {
    }
    private void FlyWild()
    {
        Vector3[] path = new Vector3[3] { transform.localPosition, m_next, m_end };
        HOTween.To(transform, m_time,
            new TweenParms().Prop("localPosition",new Holoville.HOTween.Plugins.PlugVector3Path(path,PathType.Curved)).
            Ease(m_ease).OnStepComplete(DestroyEnd));
    }

    private void OnEnd()
    {
        m_Father.SendMessage("EndWildProp");
    }
    //加载特效images
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // Reuses an atlas already registered under resName. Otherwise it builds one from the
        // current mission's texture, using modelAtlas as the template, and returns null if that
        // texture is missing, which leaves the sprite without an atlas.
        UIAtlas temp = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (temp == null)
        {
            string tempPack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tempPack, resName);
            if (tempTex == null)
            {
                return null;
            }
            temp = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTex, resName, modelAtlas, "WildProp");
        }
        return temp;
    }

    private void PlayAnimLastFrame()
    {
        m_AnimCount += 1;
        // With m_AnimMaxCount 15 and m_AnimAll 2, the father is told after 30 callbacks: the first
        // 15 restart the animation and the next 15 end it.
        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }
    //播放特效最后动画完调用函数
    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;
        m_AnimGo += 1;
        if (m_AnimGo >= m_AnimAll)
        {
            m_SpeedUpAnim.F_StopPlayAnim();
            m_Father.SendMessage("EndWildProp");
        }
        else
        {
            m_SpeedUpAnim.F_StopPlayAnim();
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
    }
}
