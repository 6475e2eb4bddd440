namespace uStorage.SmartAlbums;

public class AttributeItem
{
    public uStorage.Data.SAAttribute attribute;

    /// <summary>
    /// The string to show the user about the attribute.
    /// </summary>
    public string name;

    public override string ToString()
    {
        return this.name;
    }
}
