using UnityEngine;

/// <summary>
/// The persistent root of the game, in the login scene: creates its parts on Awake and keeps them
/// across scenes. A copy loaded with a later login scene removes itself.
/// </summary>
public class ControlMgr : MonoBehaviour
{
    public static ControlMgr Instance;

    public EM_PlatformType PlatformType = EM_PlatformType.Google;
    public DataBaseMgr m_DBMgr;
    public EventMgr m_EventMgr;
    public AlertManager m_AlertMgr;
    public SoundMgr m_SoundMgr;
    public AtlasMgr m_AtlasMgr;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        m_EventMgr = new EventMgr();
        GameObject dataMgr = new GameObject("DataMgr");
        dataMgr.transform.parent = transform;
        m_DBMgr = dataMgr.AddComponent<DataBaseMgr>();
        m_SoundMgr = gameObject.AddComponent<SoundMgr>();
        m_AtlasMgr = gameObject.AddComponent<AtlasMgr>();
    }
}
