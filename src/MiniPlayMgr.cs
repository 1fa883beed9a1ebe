/// <summary>
/// The driver of a server-described mini-game (RedoubleDB.V_NewMiniGameInfo); its score box
/// (InfoGetScore_pre) is handed it through F_Init.
/// </summary>
public class MiniPlayMgr : ViewBase
{
}
