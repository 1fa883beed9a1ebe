/// <summary>
/// The values of the on/off settings kept as numbers (SettingDB.V_Effect).
/// </summary>
public static class SwitchType
{
    public const int Off = 0;
}
