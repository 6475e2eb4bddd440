namespace uStorage.Data.Interfaces
{
    /// <summary>
    /// Marks the objects that hold picture files (albums, events, web albums, smart albums).
    /// </summary>
    public interface IPictureFileParent
    {
    }
}
