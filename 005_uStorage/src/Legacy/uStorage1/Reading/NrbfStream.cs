/*
 * Holds the records of a .NET binary serialization stream and resolves the links between them.
 * Class and array records carry the id they were written under, and NrbfRef stands for a member or
 * item that names another record by id instead of holding it. NrbfDocument keeps the root and the
 * map from id to record, and its Resolve turns a reference into its record while passing other
 * values through. NrbfTypeName splits a written type name into its name, its generic arguments and
 * an array mark.
 */
using System.Collections.Generic;
using System.IO;

namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// A class record of the .NET binary serialization format: its id, its type name and its members.
/// </summary>
internal sealed class NrbfClass
{
    public NrbfClass(int id, string typeName, List<KeyValuePair<string, object?>> members)
    {
        Id = id;
        TypeName = typeName;
        Members = members;
    }

    public int Id { get; }

    public string TypeName { get; }

    /// <summary>
    /// Kept as name and value pairs in a list. A value may be an NrbfRef that has to go through
    /// Resolve.
    /// </summary>
    public List<KeyValuePair<string, object?>> Members { get; }
}

internal sealed class NrbfArray
{
    public NrbfArray(int id, List<object?> items)
    {
        Id = id;
        Items = items;
    }

    public int Id { get; }

    /// <summary>
    /// Items may likewise be NrbfRef values to resolve.
    /// </summary>
    public List<object?> Items { get; }
}

internal sealed class NrbfRef
{
    public NrbfRef(int id) => Id = id;

    public int Id { get; }
}

internal sealed class NrbfDocument
{
    private readonly Dictionary<int, object?> _objects;

    public NrbfDocument(object? root, Dictionary<int, object?> objects)
    {
        Root = root;
        _objects = objects;
    }

    public object? Root { get; }

    public object? Resolve(object? value)
    {
        // Any value that is not a reference, null included, comes back unchanged. A reference is
        // resolved one level only, so a record that is itself an NrbfRef is returned as it is.
        if (value is not NrbfRef reference) return value;
        // An id with no record fails.
        return _objects.TryGetValue(reference.Id, out var item) ? item : throw new InvalidDataException($"The reference to the record {reference.Id} points to no record of the file.");
    }
}

/// <summary>
/// The name of a type as the format writes it: the assembly qualification is cut, the generic arguments are read recursively.
/// </summary>
internal sealed class NrbfTypeName
{
    private NrbfTypeName(string fullName, List<NrbfTypeName> arguments, bool isArray)
    {
        FullName = fullName;
        Arguments = arguments;
        IsArray = isArray;
    }

    public string FullName { get; }

    public IReadOnlyList<NrbfTypeName> Arguments { get; }

    public bool IsArray { get; }

    public static NrbfTypeName Parse(string text)
    {
        var position = 0;
        return ParseAt(text, ref position);
    }

    private static NrbfTypeName ParseAt(string text, ref int position)
    {
        var start = position;
        while (position < text.Length && "`[],".IndexOf(text[position]) < 0) position++;
        var name = text.Substring(start, position - start).Trim();
        var arguments = new List<NrbfTypeName>();
        // For "System.Collections.Generic.List`1[[System.Int32, mscorlib]]" the name keeps "`1",
        // System.Int32 is parsed recursively as the argument, and the assembly part up to its
        // closing bracket is skipped.
        if (position < text.Length && text[position] == '`')
        {
            position++;
            while (position < text.Length && char.IsDigit(text[position])) position++;
            name = text.Substring(start, position - start).Trim();
            if (position < text.Length && text[position] == '[')
            {
                position++;
                do
                {
                    Expect(text, ref position, '[');
                    arguments.Add(ParseAt(text, ref position));
                    while (position < text.Length && text[position] != ']') position++;
                    Expect(text, ref position, ']');
                }
                while (TryExpect(text, ref position, ','));
                Expect(text, ref position, ']');
            }
        }

        // A trailing "[]" marks an array, so "System.String[]" gives System.String with IsArray
        // set.
        var isArray = position + 1 < text.Length && text[position] == '[' && text[position + 1] == ']';
        if (isArray) position += 2;
        return new(name, arguments, isArray);
    }

    private static void Expect(string text, ref int position, char symbol)
    {
        if (!TryExpect(text, ref position, symbol)) throw new InvalidDataException($"The type name {text} is not in the form the stream writes: '{symbol}' is expected at {position}.");
    }

    private static bool TryExpect(string text, ref int position, char symbol)
    {
        if (position >= text.Length || text[position] != symbol) return false;
        position++;
        return true;
    }
}
