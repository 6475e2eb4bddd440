/// <summary>
/// Two contracts: readiness check, state getter and refresh; and a flush.
/// </summary>
internal interface ICommandState
{
    bool IsReady();
    object GetState();
    void Refresh();
}

internal interface IFlushable
{
    void Flush();
}
