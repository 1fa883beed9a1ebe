/// <summary>
/// Scene names handed to DataBaseMgr.F_ChangeScence; Quit ends the game.
/// </summary>
public enum ScenceName
{
    Game,
    Quit,
}
