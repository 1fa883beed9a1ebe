/// <summary>
/// A machine's respin kind, its "respin" setting (V_Respin): 0 has no trigger effect of its own,
/// n from 1 up plays the respin effect n.
/// </summary>
public enum Slot_RespinType
{
    None = 0,
}
