/// <summary>
/// Base of the *DB data classes, which live on the DataMgr object beside DataBaseMgr.
/// </summary>
public class DataBase : ViewBase
{
    public virtual void F_InitData()
    {
    }

    protected virtual void CheckAllDataReal()
    {
    }

    public virtual void F_GetGameDataFromServer()
    {
    }

    public virtual void F_ReSetData()
    {
    }
}
