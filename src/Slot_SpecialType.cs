/// <summary>
/// Icon ids with a special part on the reels.
/// </summary>
public enum Slot_SpecialType
{
    WILD = 11,
}
