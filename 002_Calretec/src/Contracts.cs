/// <summary>
/// Small internal contracts: title holders, an Apply target, and a request source returning a
/// result with success, value and completion.
/// </summary>
internal sealed class PathHolder
{
    public string title;
}

internal sealed class PathContainer
{
    public PathHolder album;
}

internal interface IRefreshable
{
    void Apply();
}

internal interface IRequestSource
{
    IOperationResult Request();
}

internal interface IOperationResult
{
    bool IsSuccess();

    object GetValue();

    void Complete();
}
