/// <summary>
/// The store the build is made for.
/// </summary>
public enum EM_PlatformType
{
    Google,
    Amazon,
}
