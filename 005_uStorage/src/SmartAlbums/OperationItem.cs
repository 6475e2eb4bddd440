namespace uStorage.SmartAlbums;

public class OperationItem
{
    public uStorage.Data.SAOperation operation;

    /// <summary>
    /// The string to show the user about the operation.
    /// </summary>
    public string name;

    public override string ToString()
    {
        return this.name;
    }
}
