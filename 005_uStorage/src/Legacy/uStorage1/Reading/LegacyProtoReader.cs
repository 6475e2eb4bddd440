/*
 * Decodes protocol buffer bytes written by the old library into the legacy classes, guided only by
 * their ProtoContract, ProtoMember and ProtoInclude attributes and the LegacyReference mark. Read
 * buffers the stream and hands it to ReadObject. ReadObject climbs to the top contract, splits the
 * payload into tagged fields, follows include tags down to the concrete type, creates the instance
 * and fills it member by member, recursing for nested contracts. Collection fields are gathered
 * while the fields are walked and are built only at the end. Reference records share objects
 * through a key map that lives as long as the reader, and tags with no member are reported through
 * Warnings instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using ProtoBuf;

namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// Reads the files of the old library without the library, by the contract attributes of the legacy classes.
/// </summary>
public sealed class LegacyProtoReader
{
    /// <summary>
    /// Maps the keys of reference records to the objects made for them. It belongs to the reader
    /// instance, so it keeps its entries across every Read on the same reader.
    /// </summary>
    private readonly Dictionary<int, object> _objects = new();
    /// <summary>
    /// A set, so a tag missing from a class is reported once however often it appears.
    /// </summary>
    private readonly HashSet<string> _warnings = new();

    /// <summary>
    /// Filled while reading, so it holds the skipped tags only after Read returns.
    /// </summary>
    public IReadOnlyCollection<string> Warnings => _warnings;

    /// <summary>
    /// Reads the root of a file written by the old library. It is a PictureFilesContainer.
    /// </summary>
    public PictureFilesContainer Read(Stream stream)
    {
        // The parser indexes into one byte array, so the whole stream is copied into memory first.
        using var memory = new MemoryStream();
        stream.CopyTo(memory);
        // The root is not the target of a reference record, so no registration callback is passed.
        return (PictureFilesContainer)ReadObject(typeof(PictureFilesContainer), memory.ToArray(), null)!;
    }

    private object ReadObject(Type declared, byte[] payload, Action<object>? registered)
    {
        // Derived types are written nested inside their base's payload, so reading starts at the
        // top contract. For a declared C deriving from contract B, which derives from contract A,
        // the fields are read against A.
        var root = RootOf(declared);
        var fields = ParseFields(payload);
        // The concrete type has to be known before creation, since an instance cannot change its
        // type once made.
        var instance = Create(Concrete(root, fields));
        // Registering before Fill lets a reference inside the object's own members that points
        // back to it resolve to the instance still being filled.
        registered?.Invoke(instance);
        Fill(instance, root, fields);
        return instance;
    }

    /// <summary>
    /// The contract at the top of the hierarchy.
    /// </summary>
    private static Type RootOf(Type type)
    {
        // Stops at the first base without ProtoContract, such as object, so the result is the
        // highest contract in the chain.
        while (type.BaseType is { } baseType && IsContract(baseType))
            type = baseType;
        return type;
    }

    /// <summary>
    /// Which contract the payload was written with: the declared type, or the derived type whose field the payload holds.
    /// </summary>
    private static Type Concrete(Type type, List<Field> fields)
    {
        var layout = LayoutOf(type);
        // A length-delimited field whose tag is not a member of this layout but an include tag
        // holds a derived type. The search recurses into that nested payload, so two levels of
        // includes yield the deepest type, and with no such field the type itself is used.
        foreach (var field in fields)
            if (field.WireType == 2 && !layout.Members.ContainsKey(field.Tag) && layout.SubTypes.TryGetValue(field.Tag, out var subType))
                return Concrete(subType, ParseFields(field.Bytes!));
        return type;
    }

    private static object Create(Type type)
    {
        // With SkipConstructor no constructor or field initializer runs. Otherwise the type needs
        // a public parameterless constructor.
        return LayoutOf(type).SkipConstructor ? RuntimeHelpers.GetUninitializedObject(type) : Activator.CreateInstance(type)!;
    }

    private void Fill(object target, Type type, List<Field> fields)
    {
        var layout = LayoutOf(type);
        // Keyed by member, so the fields of one collection that are spread over the payload end up
        // in one Pending.
        var pending = new Dictionary<MemberInfo, Pending>();
        foreach (var field in fields)
        {
            if (layout.Members.TryGetValue(field.Tag, out var member))
            {
                // A scalar tag seen twice is set twice, so the last value wins.
                var memberType = MemberType(member);
                if (IsRepeated(memberType, out _) || IsDictionary(memberType, out _, out _))
                {
                    // The parts of a collection are collected and joined once all fields are read.
                    if (!pending.TryGetValue(member, out var collected)) pending[member] = collected = new Pending();
                    ReadCollectionField(member, memberType, field, collected);
                }
                else SetMember(target, member, ReadValue(memberType, field, IsMarkedMember(member) || IsMarkedType(memberType)));
            }
            else if (field.WireType == 2 && layout.SubTypes.TryGetValue(field.Tag, out var subType))
                // The fields of the derived type are written as the single object under its tag.
                Fill(target, subType, ParseFields(field.Bytes!));
            else
                Warn($"The field {field.Tag} of {type.Name} is not in the legacy class: its value is skipped.");
        }

        // Runs only after all fields are read. A collection member whose tag never appeared keeps
        // whatever Create left in it, and one found in the payload gets a new instance.
        foreach (var (member, collected) in pending)
        {
            var memberType = MemberType(member);
            SetMember(target, member,
                IsDictionary(memberType, out _, out var dictionaryValue)
                    ? BuildDictionary(memberType, dictionaryValue!, collected.Entries)
                    : BuildRepeated(memberType, collected.Items));
        }
    }

    /// <summary>
    /// Appends what one field adds to a collection member: one entry for a dictionary, otherwise
    /// one element or a packed run of numbers.
    /// </summary>
    private void ReadCollectionField(MemberInfo member, Type type, Field field, Pending collected)
    {
        var reference = IsMarkedMember(member);
        if (IsDictionary(type, out var keyType, out var valueType))
        {
            // Dictionary entries are always nested records, so any other wire type fails.
            if (field.WireType != 2) throw WrongWire(field, type);

            // Each entry of the dictionary is written as the object that holds its key and its value: the values read are kept per key.
            var entry = ParseFields(field.Bytes!);
            // An entry without tag 1 gets the key type's default, for example 0 for an int key.
            object? key = DefaultOf(keyType!);
            foreach (var part in entry)
                if (part.Tag == 1) key = ReadValue(keyType!, part, false);
            // Entries that repeat a key add to the same list instead of replacing it.
            if (!collected.Entries.TryGetValue(key!, out var results)) collected.Entries[key!] = results = new();
            // When the value is itself a collection, each tag 2 part adds one or more of its
            // elements. Otherwise each part is a whole value, and BuildDictionary later keeps the
            // last one.
            var valueIsRepeated = IsRepeated(valueType!, out var valueElement);
            foreach (var part in entry)
                if (part.Tag == 2)
                    results.AddRange(ReadElements(valueIsRepeated ? valueElement! : valueType!, part, reference || IsMarkedType(valueType!)));
        }
        else
        {
            // Fill calls here only for repeated or dictionary types, so in this branch element is
            // set.
            IsRepeated(type, out var element);
            collected.Items.AddRange(ReadElements(element!, field, reference || IsMarkedType(element!)));
        }
    }

    /// <summary>
    /// Reads what is read under one tag: a single value is one element, and a length-delimited record of numbers holds all of its
    /// elements packed.
    /// </summary>
    private List<object?> ReadElements(Type type, Field field, bool reference)
    {
        // Only numeric element types are unpacked. A length-delimited field of strings or objects
        // is one element, so a List<string> gets one item per field.
        if (field.WireType == 2 && IsPacked(type))
            return UnpackNumbers(type, field.Bytes!);
        return new() { ReadValue(type, field, reference) };
    }

    private object? ReadValue(Type type, Field field, bool reference)
    {
        // Integer, bool and enum members are read from wire type 0 only.
        if (IsVarint(type))
        {
            if (field.WireType != 0) throw WrongWire(field, type);
            return NumberOf(type, field.Varint);
        }

        // Floats come as 4 bytes under wire type 5 and doubles as 8 bytes under wire type 1. Any
        // other pairing falls through to the error below.
        if (type == typeof(float) && field.WireType == 5) return BitConverter.ToSingle(field.Bytes!, 0);
        if (type == typeof(double) && field.WireType == 1) return BitConverter.ToDouble(field.Bytes!, 0);
        if (type == typeof(string) && field.WireType == 2) return Encoding.UTF8.GetString(field.Bytes!);
        if (type == typeof(byte[]) && field.WireType == 2) return field.Bytes;
        if (type == typeof(DateTime) && field.WireType == 2) return ReadDateTime(field.Bytes!);
        if (type == typeof(decimal) && field.WireType == 2) return ReadDecimal(field.Bytes!);
        // Nested contracts are read as complete objects unless the member or type is marked, in
        // which case the payload is a reference record.
        if (IsContract(type) && field.WireType == 2)
            return reference ? ReadReference(type, field.Bytes!) : ReadObject(type, field.Bytes!, null);

        throw new InvalidDataException($"The field {field.Tag} with the wire type {field.WireType} is not read: the type {type.Name} is not supported.");
    }

    /// <summary>
    /// The varint is cast with truncation. An int -1, written as the 64-bit value with all bits
    /// set, comes back as -1, and a bool is true for any non-zero value.
    /// </summary>
    private static object NumberOf(Type type, ulong value)
    {
        if (type == typeof(int)) return (int)value;
        if (type == typeof(uint)) return (uint)value;
        if (type == typeof(long)) return (long)value;
        if (type == typeof(ulong)) return value;
        if (type == typeof(short)) return (short)value;
        if (type == typeof(ushort)) return (ushort)value;
        if (type == typeof(byte)) return (byte)value;
        if (type == typeof(sbyte)) return (sbyte)value;
        if (type == typeof(bool)) return value != 0;
        // Reached only for enum types, because IsVarint admits no other type here; the value
        // passes through int.
        return Enum.ToObject(type, (int)value);
    }

    private static List<object?> UnpackNumbers(Type type, byte[] payload)
    {
        var numbers = new List<object?>();
        if (type == typeof(float))
        {
            // Floats take 4 bytes each, read one after another.
            for (var i = 0; i < payload.Length; i += 4) numbers.Add(BitConverter.ToSingle(payload, i));
        }
        else if (type == typeof(double))
        {
            // Doubles take 8 bytes each.
            for (var i = 0; i < payload.Length; i += 8) numbers.Add(BitConverter.ToDouble(payload, i));
        }
        else
        {
            // Other numbers are varints written back to back until the payload ends.
            var pos = 0;
            while (pos < payload.Length) numbers.Add(NumberOf(type, ReadVarint(payload, ref pos)));
        }
        return numbers;
    }

    /// <summary>
    /// Reads an object reference: either the key of an object read before, or a new key with the object it stands for.
    /// </summary>
    private object ReadReference(Type declared, byte[] payload)
    {
        // Tag 1 carries the key of an object read earlier. Tags 2 and 10 carry a new key and the
        // payload of the object it names, and any other field fails.
        int? key = null, newKey = null;
        byte[]? newObject = null;
        foreach (var field in ParseFields(payload))
        {
            if (field.Tag == 1 && field.WireType == 0) key = (int)field.Varint;
            else if (field.Tag == 2 && field.WireType == 0) newKey = (int)field.Varint;
            else if (field.Tag == 10 && field.WireType == 2) newObject = field.Bytes;
            else
                throw new InvalidDataException($"The reference has the field {field.Tag} with the wire type {field.WireType}, which is not known.");
        }

        // When tag 1 is present it wins, even if a new key or object came as well.
        if (key is { } existing)
        {
            if (_objects.TryGetValue(existing, out var referenced)) return referenced;
            // An object has to appear before any reference to it, except for references from
            // inside the object being read, which are registered at creation.
            throw new InvalidDataException($"The reference to the object {existing} is read before the object.");
        }

        if (newKey is { } key2 && newObject != null)
            return ReadObject(declared, newObject, o => _objects.Add(key2, o));

        throw new InvalidDataException("The reference has neither the key of an object read before nor a new object.");
    }

    /// <summary>
    /// The old writer wrote a date as a zigzag number of units since 1970, the scale of the units and the kind of the date.
    /// </summary>
    private static DateTime ReadDateTime(byte[] payload)
    {
        long ticks = 0;
        int scale = 0;
        int kind = 0;
        foreach (var field in ParseFields(payload))
            switch (field.Tag)
            {
                // Zigzag decoding: the varint 3 gives 1 xor -1 = -2, and 4 gives 2.
                case 1: ticks = (long)(field.Varint >> 1) ^ -((long)field.Varint & 1); break;
                case 2: scale = (int)field.Varint; break;
                case 3: kind = (int)field.Varint; break;
            }

        // The scale 15 marks the two ends of the time; the sign tells which.
        if (scale == 15)
            return ticks > 0 ? DateTime.MaxValue : DateTime.MinValue;

        // Scales 0 to 5 are days, hours, minutes, seconds, milliseconds and ticks. Ticks 2 at
        // scale 0 is two days past the epoch.
        var count = scale switch
                    {
                        0 => ticks * TimeSpan.TicksPerDay, 1 => ticks * TimeSpan.TicksPerHour,
                        2 => ticks * TimeSpan.TicksPerMinute, 3 => ticks * TimeSpan.TicksPerSecond,
                        4 => ticks * TimeSpan.TicksPerMillisecond, 5 => ticks,
                        _ => throw new InvalidDataException($"The scale {scale} of a date is not known."),
                    };
        // Kind 1 is UTC, 2 is local, anything else is unspecified.
        var datekind = kind switch { 1 => DateTimeKind.Utc, 2 => DateTimeKind.Local, _ => DateTimeKind.Unspecified };
        // The kind is set on the epoch value, and AddTicks keeps it.
        return new DateTime(1970, 1, 1, 0, 0, 0, datekind).AddTicks(count);
    }

    /// <summary>
    /// The old writer wrote a decimal as the low 64 bits, the high 32 bits and a word of flags that holds the sign and the scale.
    /// </summary>
    private static decimal ReadDecimal(byte[] payload)
    {
        ulong low = 0;
        uint middle = 0, flags = 0;
        foreach (var field in ParseFields(payload))
            switch (field.Tag)
            {
                case 1: low = field.Varint; break;
                case 2: middle = (uint)field.Varint; break;
                case 3: flags = (uint)field.Varint; break;
            }
        // Bit 0 of the flags is the sign and bits 1 to 8 are the scale, so flags 5 is negative
        // with scale 2.
        var isNegative = (flags & 1u) == 1u;
        var decimalScale = (byte)((flags & 0x1FEu) >> 1);
        // The 64 low bits are split into the decimal's low and middle words, and the value read as
        // middle becomes its high word.
        return new decimal((int)(low & 0xFFFFFFFFul), (int)(low >> 32), (int)middle, isNegative, decimalScale);
    }

    /// <summary>
    /// Splits a payload into its top-level fields without descending into nested ones. Those are
    /// parsed again once their type is known.
    /// </summary>
    private static List<Field> ParseFields(byte[] data)
    {
        var fields = new List<Field>();
        var pos = 0;
        while (pos < data.Length)
        {
            var key = ReadVarint(data, ref pos);
            // The key holds the field number above the low 3 bits of wire type, so key 18 is tag 2
            // with wire type 2.
            var tag = (int)(key >> 3);
            var wire = (int)(key & 7);
            if (tag == 0) throw new InvalidDataException($"The field number 0 at {pos}: the file is damaged.");
            // Wire 0 keeps the number, wires 1 and 5 keep 8 and 4 raw bytes, and wire 2 keeps the
            // bytes after a varint length. Groups (wire 3 and 4) and any other wire type fail.
            switch (wire)
            {
                case 0: fields.Add(new Field(tag, wire, ReadVarint(data, ref pos), null)); break;
                case 1: fields.Add(new Field(tag, wire, 0, Take(data, ref pos, 8))); break;
                case 2:
                    {
                        var length = ReadVarint(data, ref pos);
                        fields.Add(new Field(tag, wire, 0, Take(data, ref pos, length)));
                    }
                    break;
                case 5: fields.Add(new Field(tag, wire, 0, Take(data, ref pos, 4))); break;
                default: throw new InvalidDataException($"The field {tag} has the wire type {wire}, which is not in the files of the old library.");
            }
        }
        return fields;
    }

    /// <summary>
    /// Reads seven bits per byte, lowest group first, while the top bit is set. The bytes 0xAC 0x02
    /// give 44 + 2 × 128 = 300, and at most ten bytes are read.
    /// </summary>
    private static ulong ReadVarint(byte[] data, ref int pos)
    {
        ulong result = 0;
        for (var shift = 0; shift < 64; shift += 7)
        {
            if (pos >= data.Length) throw new InvalidDataException("The file ends inside a number.");
            var b = data[pos++];
            result |= (ulong)(b & 0x7F) << shift;
            if ((b & 0x80) == 0) return result;
        }
        throw new InvalidDataException("A number of the file is longer than 64 bits.");
    }

    private static byte[] Take(byte[] data, ref int pos, ulong length)
    {
        // The length stays a ulong in the check, so an oversized length fails here before it is
        // cast to int.
        if (length > (ulong)(data.Length - pos)) throw new InvalidDataException("The file ends inside a field.");
        var result = new byte[length];
        Buffer.BlockCopy(data, pos, result, 0, (int)length);
        pos += (int)length;
        return result;
    }

    /// <summary>
    /// Shared by all readers, hence the lock in LayoutOf. Each type's layout is built once.
    /// </summary>
    private static readonly Dictionary<Type, Layout> Layouts = new();

    private static Layout LayoutOf(Type type)
    {
        lock (Layouts)
        {
            if (Layouts.TryGetValue(type, out var found)) return found;
            var contract = type.GetCustomAttribute<ProtoContractAttribute>(false)
                           ?? throw new InvalidDataException($"The type {type.Name} is not a contract of the legacy classes.");
            var layout = new Layout { SkipConstructor = contract.SkipConstructor };
            // Include tags map to derived types; a duplicate tag keeps the last one.
            foreach (var include in type.GetCustomAttributes<ProtoIncludeAttribute>(false)) layout.SubTypes[include.Tag] = include.KnownType;
            // Only public instance fields and writable properties declared by this very type are
            // taken. Members of a base live in the base's own layout, and members of a derived
            // type are reached through its include tag.
            foreach (var member in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Cast<MemberInfo>()
                                      .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.CanWrite)))
            {
                var attribute = member.GetCustomAttribute<ProtoMemberAttribute>(false);
                if (attribute != null) layout.Members[attribute.Tag] = member;
            }
            return Layouts[type] = layout;
        }
    }

    private static bool IsContract(Type type) => type.IsDefined(typeof(ProtoContractAttribute), false);

    private static bool IsMarkedType(Type type) => type.IsDefined(typeof(LegacyReferenceAttribute), false);

    private static bool IsMarkedMember(MemberInfo member) => member.IsDefined(typeof(LegacyReferenceAttribute), false);

    /// <summary>
    /// Integers, bool and enums are the types read from varints.
    /// </summary>
    private static bool IsVarint(Type type) =>
        type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) || type == typeof(short) ||
        type == typeof(ushort) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(bool) || type.IsEnum;

    /// <summary>
    /// The element types whose repeated values may be written packed into one record.
    /// </summary>
    private static bool IsPacked(Type type) => IsVarint(type) || type == typeof(float) || type == typeof(double);

    private static bool IsRepeated(Type type, out Type? element)
    {
        // byte[] is a scalar read from raw bytes, so it is not treated as an array of elements.
        if (type.IsArray && type != typeof(byte[]))
        {
            element = type.GetElementType();
            return true;
        }

        // Only List<T> and HashSet<T> count as repeated, besides arrays.
        if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(HashSet<>)))
        {
            element = type.GetGenericArguments()[0];
            return true;
        }

        element = null;
        return false;
    }

    private static bool IsDictionary(Type type, out Type? key, out Type? value)
    {
        // Only Dictionary<TKey, TValue> itself counts, not other map types.
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            key = type.GetGenericArguments()[0];
            value = type.GetGenericArguments()[1];
            return true;
        }
        key = null;
        value = null;
        return false;
    }

    private static Type MemberType(MemberInfo member) => member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;

    private static void SetMember(object target, MemberInfo member, object? value)
    {
        if (member is FieldInfo field) field.SetValue(target, value);
        else ((PropertyInfo)member).SetValue(target, value);
    }

    /// <summary>
    /// Makes a new collection instance of the member's type out of the items read.
    /// </summary>
    private static object BuildRepeated(Type type, List<object?> items)
    {
        // Arrays are sized to the items. List and HashSet are created empty and filled through
        // their Add method, so a HashSet drops duplicate items.
        IsRepeated(type, out var element);
        if (type.IsArray)
        {
            var array = Array.CreateInstance(element!, items.Count);
            for (var i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            return array;
        }
        var list = Activator.CreateInstance(type)!;
        var add = type.GetMethod(nameof(List<object>.Add))!;
        foreach (var item in items) add.Invoke(list, new[] { item });
        return list;
    }

    /// <summary>
    /// A collection value is built from all the items under its key. A scalar value keeps the last
    /// item, or the default when the entry had no value.
    /// </summary>
    private static object BuildDictionary(Type type, Type valueType, Dictionary<object, List<object?>> entries)
    {
        var dictionary = (IDictionary)Activator.CreateInstance(type)!;
        var valueRepeated = IsRepeated(valueType, out _);
        foreach (var (key, results) in entries)
            dictionary[key] = valueRepeated ? BuildRepeated(valueType, results) : results.Count > 0 ? results[^1] : DefaultOf(valueType);
        return dictionary;
    }

    /// <summary>
    /// A boxed zero for value types and null for the others.
    /// </summary>
    private static object? DefaultOf(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

    private static InvalidDataException WrongWire(Field field, Type type) =>
        new($"The field {field.Tag} has the wire type {field.WireType}, which does not fit the type {type.Name}.");

    private void Warn(string text) => _warnings.Add(text);

    /// <summary>
    /// The contract of a class of the old library, by the tag numbers the class declares on its members and derived types.
    /// </summary>
    private sealed class Layout
    {
        /// <summary>
        /// Taken from the contract attribute; it decides how Create makes the instance.
        /// </summary>
        public bool SkipConstructor;

        /// <summary>
        /// ProtoMember tag to field or property; a later duplicate tag replaces an earlier one.
        /// </summary>
        public readonly Dictionary<int, MemberInfo> Members = new();

        /// <summary>
        /// ProtoInclude tag to derived type, used both to find the concrete type and to fill
        /// derived members.
        /// </summary>
        public readonly Dictionary<int, Type> SubTypes = new();
    }

    /// <summary>
    /// The items of a collection member, or the values per key of a dictionary member, collected over all of its fields.
    /// </summary>
    private sealed class Pending
    {
        /// <summary>
        /// Elements of a list, set or array member, in the order read.
        /// </summary>
        public readonly List<object?> Items = new();

        /// <summary>
        /// Values read for each key of a dictionary member.
        /// </summary>
        public readonly Dictionary<object, List<object?>> Entries = new();
    }

    /// <summary>
    /// Varint is used for wire type 0, and Bytes holds the payload for wire types 1, 2 and 5.
    /// </summary>
    private readonly record struct Field(int Tag, int WireType, ulong Varint, byte[]? Bytes);
}
