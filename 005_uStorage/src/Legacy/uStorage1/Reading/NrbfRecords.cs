namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// A serialized .NET object record: the name of its class and its members.
/// </summary>
class NrbfClass
{
    public NrbfClass(int id, string name, List<KeyValuePair<string, object?>> members)
    {
        this.Id = id;
        this.Name = name;
        this.Members = members;
    }

    /// <summary>
    /// The id of this object, so it can be found again.
    /// </summary>
    public int Id { get; }

    /// <summary>
    /// The type name of the class that was saved.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// The members of the class in the order of the file, with their names.
    /// </summary>
    public List<KeyValuePair<string, object?>> Members { get; }
}

/// <summary>
/// A serialized .NET array. Other records can refer to it with an NrbfRef.
/// </summary>
class NrbfArray
{
    public NrbfArray(int id, List<object?> items)
    {
        this.Id = id;
        this.Items = items;
    }

    public int Id { get; }

    public List<object?> Items { get; }
}

/// <summary>
/// A reference to a record that has an id. The id is in the file as a 32 bit value, and the record
/// that it refers to can be found by that id.
/// </summary>
class NrbfRef
{
    public NrbfRef(int id) { this.Id = id; }

    public int Id { get; }
}
