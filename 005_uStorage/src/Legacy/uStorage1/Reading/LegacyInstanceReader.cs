using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// Fills the objects of the OLD library (`Catalog/Packaging/uStorage1.cs`) from an NRBF
/// graph, by member name.
///
/// The old app wrote them with `System.Runtime.Serialization.Formatters.Binary.BinaryFormatter`,
/// which reads only the same framework it wrote with — and component versions
/// of 2016 do not run on .NET 10. This deserializer is therefore EMULATION: it
/// follows the framework's own rules — the fields of the type and of its bases,
/// matched by their serialized names, with `<Foo>k__BackingField` mapped to
/// the property `Foo` and `Outer+Inner` handled.
///
/// It is deliberately literal rather than translating: it shows EXACTLY which
/// members of the old model the library contained, and a greedy translation
/// would hide whatever it failed to understand. Problems are collected in
/// <see cref="Warnings"/> instead of being thrown, because one broken object in
/// a large library must not cost all the others.
/// </summary>
public sealed partial class LegacyInstanceReader
{
    private NrbfDocument _document;
    private readonly Dictionary<int, object> _built = new();
    private readonly HashSet<string> _warnings = new();

    /// <summary>
    /// Problems met while reading, one per distinct cause.
    /// </summary>
    public IReadOnlyCollection<string> Warnings => _warnings;

    /// <summary>
    /// Reads an old library's MAIN file.
    /// </summary>
    public Instance Read(Stream stream)
    {
        _built.Clear();
        _warnings.Clear();
        _document = NrbfReader.Read(stream);

        // Any other root record means the file is not a library's main file, so reading stops here
        // rather than collecting warnings.
        NrbfClass root = _document.Root as NrbfClass;
        if (root is null)
            throw new InvalidDataException("The root of the file is not a class record: it is not the main file of an old library.");

        object instance = ReadClass(root);
        return instance as Instance
            ?? throw new InvalidDataException($"The root of the file is not an {nameof(Instance)}: it is not the main file of an old library.");
    }

    /// <summary>
    /// The warnings are a set, so the same message repeated for many objects is kept only once.
    /// </summary>
    private void Warn(string text) => _warnings.Add(text);

    #region Types

    // the old types live in ONE namespace; a type name that is not found there
    // cannot be an object the library wrote on purpose
    private static readonly string LegacyNamespace = typeof(Instance).Namespace;

    /// <summary>
    /// Keyed by bare name, so two public top-level types with the same name in this namespace would
    /// make ToDictionary throw when the class is first used.
    /// </summary>
    private static readonly Dictionary<string, Type> LegacyTypes = typeof(Instance).Assembly.GetTypes()
        .Where(t => t.IsPublic && !t.IsNested && t.Namespace == LegacyNamespace && (t.IsClass || t.IsValueType))
        .ToDictionary(t => t.Name);

    // the generic BCL collections the old app used
    private static Type GenericDefinition(string fullName) => fullName switch
    {
        "System.Collections.Generic.List`1"          => typeof(List<>),
        "System.Collections.Generic.Dictionary`2"    => typeof(Dictionary<,>),
        "System.Collections.Generic.HashSet`1"       => typeof(HashSet<>),
        "System.Collections.Generic.Queue`1"         => typeof(Queue<>),
        "System.Collections.Generic.KeyValuePair`2"  => typeof(KeyValuePair<,>),
        "System.Nullable`1"                          => typeof(Nullable<>),
        _ => null,
    };

    private static Type ResolveType(NrbfTypeName name)
    {
        // Array type names are not resolved here; arrays come from array records through
        // ReadArray.
        if (name.IsArray)
            return null;

        if (name.Arguments.Count > 0)
        {
            Type definition = GenericDefinition(name.FullName);
            if (definition is null)
                return null;

            Type[] arguments = name.Arguments.Select(ResolveType).ToArray();
            if (arguments.Any(a => a is null))
                return null;

            return definition.MakeGenericType(arguments);
        }

        // Other System types are looked up by their full name; any not found give null.
        if (name.FullName.StartsWith("System.", StringComparison.Ordinal))
            return Type.GetType(name.FullName);

        // the bare name after the last '.' or '+' (a nested type is named
        // `Outer+Inner`)
        string bare = name.FullName[(Math.Max(name.FullName.LastIndexOf('.'), name.FullName.LastIndexOf('+')) + 1)..];
        // Only the last segment is compared, so a type is found whatever namespace or outer type
        // the old file named.
        return LegacyTypes.TryGetValue(bare, out Type legacy) ? legacy : null;
    }

    #endregion

    #region members

    private static readonly Dictionary<Type, List<MemberInfo>> MembersCache = new();

    /// <summary>
    /// The fields — and the properties whose backing fields were serialized —
    /// of a type AND of its bases, from the most derived down: EXACTLY the
    /// members the framework looks for when it fills an object.
    /// </summary>
    private static List<MemberInfo> MembersOf(Type type)
    {
        // The cache is static and shared by every reader, so access to it is locked.
        lock (MembersCache)
        {
            if (MembersCache.TryGetValue(type, out List<MemberInfo> collected))
                return collected;

            collected = new List<MemberInfo>();
            // The walk stops at object and ValueType, so framework base fields are never matched.
            // Derived members come first, and candidates[0] in FindMember relies on that order.
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                collected.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));

                // writable, non-indexed properties: their backing fields were
                // serialized as `<Name>k__BackingField`
                collected.AddRange(t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0));
            }
            return MembersCache[type] = collected;
        }
    }

    private static Type MemberType(MemberInfo member) => member switch
    {
        FieldInfo field    => field.FieldType,
        _                  => ((PropertyInfo)member).PropertyType,
    };

    private static void SetMember(MemberInfo member, object target, object value)
    {
        if (member is FieldInfo field)
            field.SetValue(target, value);
        else
            ((PropertyInfo)member).SetValue(target, value);
    }

    /// <summary>
    /// The member a serialized name refers to. `<Name>k__BackingField` is the
    /// serialization form of the property `Name`; `Outer+Inner` names a member
    /// of a base class; and a name can repeat in a type and its base, so the
    /// members not yet used are preferred.
    /// </summary>
    private static MemberInfo FindMember(Type type, string serializedName, HashSet<MemberInfo> used)
    {
        string declaringName = null;
        string name = serializedName;

        int plus = name.IndexOf('+');
        if (plus > 0)
        {
            declaringName = name[..plus];
            name = name[(plus + 1)..];
        }

        // `<Foo>k__BackingField` becomes `Foo`; a name with no closing '>' after the first
        // character is kept as it is.
        if (name.Length > 2 && name[0] == '<')
        {
            int gt = name.IndexOf('>');
            if (gt > 1)
                name = name[1..gt];
        }

        // Members already matched are left out, so when a base and a derived type both have a
        // field called Name, the second serialized Name fills the other one.
        List<MemberInfo> candidates = MembersOf(type).Where(m => m.Name == name && !used.Contains(m)).ToList();
        if (candidates.Count == 0)
            return null;

        MemberInfo member = declaringName is null
            ? null
            : candidates.FirstOrDefault(m => m.DeclaringType is not null && m.DeclaringType.Name.StartsWith(declaringName, StringComparison.Ordinal));

        member ??= candidates[0];
        used.Add(member);
        return member;
    }

    #endregion

    #region values

    private object ConvertValue(object raw, Type target)
    {
        switch (raw)
        {
            case null:
                return null;

            case NrbfRef:
                // A reference is followed to its record and then converted like an inline value.
                return ConvertValue(_document.Resolve(raw), target);

            case NrbfClass nested:
                return ReadClass(nested);

            case NrbfArray array:
                return ReadArray(array, target);

            default:
                // primitives, arrays of primitives and enumerations
                return ConvertPrimitive(raw, target);
        }
    }

    private static object ConvertPrimitive(object value, Type target)
    {
        if (target is null || target == typeof(object))
            return value;

        Type nonNullable = Nullable.GetUnderlyingType(target) ?? target;

        if (nonNullable.IsEnum)
            return Enum.ToObject(nonNullable, value);

        if (nonNullable.IsInstanceOfType(value))
            return value;

        // Handles widening and narrowing between primitives, such as an Int32 in the file going
        // into a long field. A value that does not convert throws.
        return Convert.ChangeType(value, nonNullable, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The items of an array record, typed as declared in the object model.
    /// </summary>
    private object ReadArray(NrbfArray record, Type target)
    {
        List<object> items = record.Items;

        Type element = target is not null && target.IsArray
            ? target.GetElementType()
            : null;

        if (element is null)
            // not declared as an array
            return items.Select(item => ConvertValue(item, null)).ToArray();

        Array result = Array.CreateInstance(element, items.Count);
        for (int i = 0; i < items.Count; i++)
        {
            object value = ConvertValue(items[i], element);
            // A null item leaves the slot at its default value, which SetValue could not assign to
            // a value-type element.
            if (value is not null)
                result.SetValue(value, i);
        }
        return result;
    }

    // the elements of a serialized collection: it makes little difference
    // whether this is a NrbfArray or a reference to one
    private object[] Elements(object raw)
    {
        object resolved = _document.Resolve(raw);
        if (resolved is null)
            return Array.Empty<object>();

        if (resolved is not NrbfArray array)
        {
            // A non-array value becomes an empty collection with a warning, so the rest of the
            // object is still read.
            Warn($"An array was expected, but there is {resolved.GetType().Name}.");
            return Array.Empty<object>();
        }

        return array.Items.ToArray();
    }

    private static object Raw(NrbfClass record, string name)
    {
        foreach (var member in record.Members)
            if (member.Key == name)
                return member.Value;
        return null;
    }

    private static int Int32Of(NrbfClass record, string name)
    {
        object value = Raw(record, name);
        // A missing member reads as 0, so a missing _size yields an empty collection.
        return value is null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }

    #endregion

    #region generic collections

    private object ReadGeneric(NrbfClass record, Type type)
    {
        Type definition = type.GetGenericTypeDefinition();
        Type[] arguments = type.GetGenericArguments();

        if (definition == typeof(List<>))
        {
            IList list = (IList)Activator.CreateInstance(type);
            // The list is registered under its record id before its items are read, so an item
            // that refers back to the list resolves to this same instance.
            _built[record.Id] = list;

            object[] items = Elements(Raw(record, "_items"));
            // _size bounds the copy because the backing array is usually longer than the count;
            // Math.Min also keeps a _size larger than the array from reading past its end.
            int count = Math.Min(Int32Of(record, "_size"), items.Length);
            for (int i = 0; i < count; i++)
                list.Add(ElementOf(ConvertValue(items[i], arguments[0]), arguments[0]));

            return list;
        }

        if (definition == typeof(Dictionary<,>))
        {
            IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
            // Registered before the pairs are read, so a reference back to the dictionary from
            // inside it resolves to this instance.
            _built[record.Id] = dictionary;

            foreach (var pair in Elements(Raw(record, "KeyValuePairs")))
            {
                if (_document.Resolve(pair) is not NrbfClass item)
                    continue;

                object key = ConvertValue(Raw(item, "key"), arguments[0]);
                // A pair whose key is null cannot go into a dictionary, so it is dropped.
                if (key is not null)
                    dictionary[key] = ElementOf(ConvertValue(Raw(item, "value"), arguments[1]), arguments[1]);
            }

            return dictionary;
        }

        if (definition == typeof(HashSet<>))
        {
            object set = Activator.CreateInstance(type);
            _built[record.Id] = set;

            MethodInfo add = type.GetMethod("Add");
            foreach (var item in Elements(Raw(record, "Elements")))
                add.Invoke(set, new[] { ElementOf(ConvertValue(item, arguments[0]), arguments[0]) });

            return set;
        }

        if (definition == typeof(Queue<>))
        {
            object queue = Activator.CreateInstance(type);
            _built[record.Id] = queue;

            MethodInfo enqueue = type.GetMethod("Enqueue");
            object[] items = Elements(Raw(record, "_array"));
            int head = Int32Of(record, "_head");
            int count = Math.Min(Int32Of(record, "_size"), items.Length);
            for (int i = 0; i < count; i++)
                enqueue.Invoke(queue, new[] { ElementOf(ConvertValue(items[(head + i) % items.Length], arguments[0]), arguments[0]) });

            return queue;
        }

        if (definition == typeof(Nullable<>))
        {
            object hasValue = Raw(record, "hasValue");
            // The value is used only when hasValue holds exactly the boolean true; a missing
            // member or a non-bool value gives null.
            if (hasValue is not true)
                return null;
            return ConvertValue(Raw(record, "value"), arguments[0]);
        }

        Warn($"The collection {type.Name} is not supported: its objects are skipped.");
        return null;
    }

    /// <summary>
    /// A null read into a value-type slot becomes that type's default value, because a null cannot
    /// be stored in a value-type element.
    /// </summary>
    private static object ElementOf(object value, Type type) => value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);

    #endregion
}
