/// <summary>
/// Holds the SDK helpers: ads, push tokens and install tracking.
/// </summary>
public class SDKCtrl
{
    private GoogleAdmobHelper m_GoogleAdmobHelper = new GoogleAdmobHelper();
    private FireBaseHelper m_FireBaseHelper = new FireBaseHelper();
    private AppsFlyerHelper m_AppsFlyerHelper = new AppsFlyerHelper();

    public GoogleAdmobHelper V_GoogleAdmobHelper
    {
        get { return m_GoogleAdmobHelper; }
    }

    public FireBaseHelper V_FireBaseHelper
    {
        get { return m_FireBaseHelper; }
    }

    public AppsFlyerHelper V_AppsFlyerHelper
    {
        get { return m_AppsFlyerHelper; }
    }
}
