namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// The records of a file that was saved with the classic BinaryFormatter (NRBF).
///
/// Records can refer back to earlier records, for example when the same item is used in more than
/// one place. This class keeps all records that have an id, so that references can be followed.
/// </summary>
class NrbfDocument
{
    public NrbfDocument(object? root, Dictionary<int, object> objects)
    {
        this.Root = root;
        this.Objects = objects;
    }

    /// <summary>
    /// The first top level record of the file.
    /// </summary>
    public object? Root { get; }

    /// <summary>
    /// Every record with an id, by that id.
    /// </summary>
    public Dictionary<int, object> Objects { get; }
}
