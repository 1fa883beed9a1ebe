/// <summary>
/// The kind of an activity panel, as numbered by the server's propaganda "type": 0 sells a
/// product, 12 sells the piggy bank.
/// </summary>
public enum ActivityPanelType
{
    Shop = 0,
    Piggy = 12,
}
