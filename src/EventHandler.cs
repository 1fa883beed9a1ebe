/// <summary>
/// A receiver of game events, registered through ViewBase.RegisterEventHandle.
/// </summary>
public interface EventHandler
{
    void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2);
}
