/*
 * Decodes a BinaryFormatter stream into loose records. Decode checks the header byte, then calls
 * ReadRecord until the end marker, and keeps the first non-null record as the root. Every record
 * with an id goes into one shared table, so an NrbfRef can be looked up later by its Id. Class
 * descriptions are cached by id, so a later record can reuse member names and kinds without
 * repeating them. Members of primitive kind are read inline, and all other members recurse into
 * ReadRecord. Array items go through ReadItems, which expands null runs, or through ReadPrimitives
 * for primitive element types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// Reads just what uStorage needs from a file that was saved with the classic BinaryFormatter:
/// the records, the objects they reference and the primitive values.
/// </summary>
static class NrbfReader
{
    /// <summary>
    /// A new Decoder is made for each call, so ids and class descriptions never carry over from one
    /// stream to the next.
    /// </summary>
    public static NrbfDocument Read(Stream stream)
    {
        return new Decoder(stream).Decode();
    }

    /// <summary>
    /// The marker that indicates the end of the top level records.
    /// </summary>
    private static readonly object EndOfRecords = new();

    /// <summary>
    /// A run of nulls written inside an array as one single instruction.
    /// </summary>
    private sealed class NullRun
    {
        /// <summary>
        /// ReadItems expands a run into Count nulls, and ReadMemberValue rejects a run, because a
        /// run is valid only inside an array.
        /// </summary>
        public NullRun(int count) { this.Count = count; }

        public int Count { get; }
    }

    /// <summary>
    /// The description of a class that is reused by other records of the same type.
    /// </summary>
    private sealed class ClassInfo
    {
        /// <summary>
        /// MemberNames and Kinds have one entry per member in the same order, and ReadMembers pairs
        /// them by index.
        /// </summary>
        public ClassInfo(int id, string name, string[] memberNames, (byte type, byte argument)[] kinds)
        {
            this.Id = id;
            this.Name = name;
            this.MemberNames = memberNames;
            this.Kinds = kinds;
        }

        public int Id { get; }

        public string Name { get; }

        public string[] MemberNames { get; }

        /// <summary>
        /// The type is the member's type code; the argument is the primitive code when the type is
        /// 0 or 7, and 0 otherwise.
        /// </summary>
        public (byte type, byte argument)[] Kinds { get; }
    }

    private sealed class Decoder
    {
        private readonly BinaryReader _reader;

        /// <summary>
        /// The indexer assignment means a later record with an id already in use replaces the
        /// earlier entry.
        /// </summary>
        private readonly Dictionary<int, object> _objects = [ ];

        /// <summary>
        /// Keyed by the id of the record that first carried the description; ReadClassWithId looks
        /// descriptions up here by its metadata id.
        /// </summary>
        private readonly Dictionary<int, ClassInfo> _classInfos = [ ];

        public Decoder(Stream stream)
        {
            // leaveOpen keeps the stream owned by the caller; ReadString reads a 7-bit encoded
            // length and then that many UTF-8 bytes.
            _reader = new BinaryReader(stream, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false), leaveOpen: true);
        }

        public NrbfDocument Decode()
        {
            // The header: a record type, the header id, the versions and -1 for no root id.
            if (_reader.ReadByte() != 0)
            {
                throw new InvalidDataException("The file is not a BinaryFormatter stream: it has no header.");
            }
            // Only the first byte is checked; these four values are read and discarded.
            _reader.ReadInt32();
            _reader.ReadInt32();
            _reader.ReadInt32();
            _reader.ReadInt32();

            object? root = null;
            // The sentinel is compared by reference, so only record type 11 ends the loop; a
            // stream that runs out first makes BinaryReader throw EndOfStreamException.
            for (object record = ReadRecord(); record != EndOfRecords; record = ReadRecord())
            {
                // A null record leaves root null, so the next non-null record becomes the root
                // instead.
                root ??= record;
            }
            return new NrbfDocument(root, _objects);
        }

        private object ReadRecord()
        {
            // Record type 10 returns null through a non-nullable object, and callers store it as a
            // null item or member.
            byte type = _reader.ReadByte();
            switch (type)
            {
                case 1: return ReadClassWithId();
                // Types 2 to 5 differ only in whether member type codes and a library id follow
                // the member names.
                case 2: return ReadClass(withTypes: false, withLibrary: false);
                case 3: return ReadClass(withTypes: false, withLibrary: true);
                case 4: return ReadClass(withTypes: true, withLibrary: false);
                case 5: return ReadClass(withTypes: true, withLibrary: true);
                case 6:
                    {
                        // A string, the most common way to save a text.
                        int id = _reader.ReadInt32();
                        string value = _reader.ReadString();
                        _objects[id] = value;
                        return value!;
                    }
                case 7: return ReadBinaryArray();
                // The primitive carries its own code byte; code 17 yields null here.
                case 8: return ReadPrimitive(_reader.ReadByte())!;
                // The reference is not resolved here, because its target may appear later in the
                // stream.
                case 9: return new NrbfRef(_reader.ReadInt32());
                case 10: return null!;
                case 11: return EndOfRecords;
                case 12:
                    // The id and the name are discarded and the following record is returned in
                    // its place, so this record never reaches a caller.
                    _reader.ReadInt32();
                    _reader.ReadString();
                    return ReadRecord();
                // Type 13 has a one-byte count (0 to 255), and type 14 has a checked Int32 count.
                case 13: return new NullRun(_reader.ReadByte());
                case 14: return new NullRun(ReadCount());
                case 15: return ReadSinglePrimitiveArray();
                case 16:
                case 17:
                    {
                        int id = _reader.ReadInt32();
                        int length = ReadCount();
                        // Each item is a full record, and null runs are expanded to the given
                        // length.
                        var array = new NrbfArray(id, ReadItems(length));
                        _objects[id] = array;
                        return array;
                    }
                default:
                    throw new InvalidDataException("The file has a record of a kind that is not supported: it is not a BinaryFormatter stream of the old library.");
            }
        }

        private int ReadCount()
        {
            // Rejecting negatives keeps a bad value from becoming a list length or a factor of an
            // array size.
            int count = _reader.ReadInt32();
            if (count < 0)
            {
                throw new InvalidDataException($"The file has a negative count or length ({count}).");
            }
            return count;
        }

        private NrbfClass ReadClassWithId()
        {
            int id = _reader.ReadInt32();
            int metadataId = _reader.ReadInt32();
            // The description must come earlier in the stream; a forward or unknown metadata id
            // throws.
            if (!_classInfos.TryGetValue(metadataId, out ClassInfo? info))
            {
                throw new InvalidDataException($"The record {id} refers to the class description {metadataId}, which is not in the file.");
            }
            return ReadMembers(id, info);
        }

        private NrbfClass ReadClass(bool withTypes, bool withLibrary)
        {
            int id = _reader.ReadInt32();
            string name = _reader.ReadString();
            int count = ReadCount();
            var memberNames = new List<string>();
            for (int i = 0; i < count; i++)
            {
                memberNames.Add(_reader.ReadString());
            }
            (byte type, byte argument)[] kinds = withTypes ? ReadKinds(count) : ObjectKinds(count);
            if (withLibrary)
            {
                _reader.ReadInt32(); // The id of the library.
            }

            var info = new ClassInfo(id, name, memberNames.ToArray(), kinds);
            // Cached under this record's own id, which ReadMembers also uses to store the object
            // in _objects.
            _classInfos[id] = info;
            return ReadMembers(id, info);
        }

        private (byte type, byte argument)[] ReadKinds(int count)
        {
            // All type bytes come first and the extra data for each follows in the same order, so
            // two passes are needed. For example, types [0, 3] read one code byte for member 0 and
            // then skip a string for member 1, giving kinds [(0, code), (3, 0)].
            var types = new byte[count];
            for (int i = 0; i < count; i++)
            {
                types[i] = _reader.ReadByte();
            }
            var kinds = new (byte, byte)[count];
            for (int i = 0; i < count; i++)
            {
                byte argument = 0;
                switch (types[i])
                {
                    case 0:
                    case 7:
                        argument = _reader.ReadByte(); // The code of the primitive kind.
                        break;
                    case 1:
                    case 2:
                        break;
                    case 3:
                        _reader.ReadString(); // The type name. Not needed to read the value.
                        break;
                    case 4:
                        _reader.ReadString(); // The type name.
                        _reader.ReadInt32();  // The library of the type.
                        break;
                    default:
                        // The type is an array, a null, a reference or another kind of record.
                        break;
                }
                kinds[i] = (types[i], argument);
            }
            return kinds;
        }

        private static (byte type, byte argument)[] ObjectKinds(int count)
        {
            var kinds = new (byte, byte)[count];
            for (int i = 0; i < count; i++)
            {
                kinds[i] = (2, 0); // Any other object, so any other record is a valid member.
            }
            return kinds;
        }

        private NrbfClass ReadMembers(int id, ClassInfo info)
        {
            var values = new List<KeyValuePair<string, object?>>(info.MemberNames.Length);
            for (int i = 0; i < info.MemberNames.Length; i++)
            {
                // Each value consumes bytes from the stream, so members must be read in the order
                // of the description.
                values.Add(new KeyValuePair<string, object?>(info.MemberNames[i], ReadMemberValue(info.Kinds[i])));
            }
            var result = new NrbfClass(id, info.Name, values);
            // The object is registered only after all its members are read.
            _objects[id] = result;
            return result;
        }

        private object? ReadMemberValue((byte type, byte argument) kind)
        {
            // Type 7 also has an argument, but it is still read as a full record below.
            if (kind.type == 0) // A primitive value. They are not records.
            {
                return ReadPrimitive(kind.argument);
            }
            object record = ReadRecord();
            // A member must be one value, so the end marker and null runs are errors here.
            if (record == EndOfRecords || record is NullRun)
            {
                throw new InvalidDataException("A member of a record in the file is not a value.");
            }
            return record;
        }

        private NrbfArray ReadBinaryArray()
        {
            int id = _reader.ReadInt32();
            byte arrayType = _reader.ReadByte();
            int rank = _reader.ReadInt32();
            // The length is the product of all dimensions, kept in a long and checked after each
            // factor. For example, rank 2 with 1000 and 2000 gives 2,000,000. Because the product
            // stays at most Array.MaxLength before each Int32 factor, it cannot overflow a long.
            // Rank 0 gives 1.
            long length = 1;
            for (int i = 0; i < rank; i++)
            {
                length *= ReadCount();
                if (length > Array.MaxLength)
                {
                    throw new InvalidDataException($"The array {id} of the file is larger than an array can be.");
                }
            }
            // Array types 3, 4 and 5 carry one lower bound per dimension, and these are skipped.
            if (arrayType is 3 or 4 or 5)
            {
                for (int i = 0; i < rank; i++)
                {
                    _reader.ReadInt32(); // The lower bounds are not needed.
                }
            }
            // The element type data follows the same layout as the member kinds in ReadKinds.
            byte element = _reader.ReadByte();
            byte argument = 0;
            switch (element)
            {
                case 0:
                case 7:
                    argument = _reader.ReadByte();
                    break;
                case 1:
                case 2:
                    break;
                case 3:
                    _reader.ReadString();
                    break;
                case 4:
                    _reader.ReadString();
                    _reader.ReadInt32();
                    break;
                default:
                    break;
            }
            // An array of a primitive type is saved without a marker in front of every element.
            var items = element == 0 ? ReadPrimitives(length, argument) : ReadItems(length);
            // A multidimensional array ends up flattened into one list.
            var array = new NrbfArray(id, items);
            _objects[id] = array;
            return array;
        }

        private NrbfArray ReadSinglePrimitiveArray()
        {
            int id = _reader.ReadInt32();
            int length = ReadCount();
            // The primitive code comes after the length, and the values follow with no markers.
            byte code = _reader.ReadByte();
            var array = new NrbfArray(id, ReadPrimitives(length, code));
            _objects[id] = array;
            return array;
        }

        private List<object?> ReadItems(long count)
        {
            var items = new List<object?>();
            // The loop runs until the list holds count items. For example, with count 5 and 2
            // items read, a run of 4 exceeds the 3 slots left and throws.
            while (items.Count < count)
            {
                object record = ReadRecord();
                if (record == EndOfRecords)
                {
                    throw new InvalidDataException("The file ends inside an array.");
                }
                if (record is NullRun run)
                {
                    if (run.Count > count - items.Count)
                    {
                        throw new InvalidDataException("A run of nulls in the file goes past the end of its array.");
                    }
                    for (int i = 0; i < run.Count; i++)
                    {
                        items.Add(null);
                    }
                }
                else
                {
                    items.Add(record);
                }
            }
            return items;
        }

        private List<object?> ReadPrimitives(long count, byte code)
        {
            var items = new List<object?>();
            // Values are read back to back with the same code, and no record type byte precedes
            // them.
            for (long i = 0; i < count; i++)
            {
                items.Add(ReadPrimitive(code));
            }
            return items;
        }

        private static DateTime FromRawBinary(long raw)
        {
            // The ticks are in the low 62 bits and the kind in the top 2 bits, with no offset applied.
            long ticks = raw & 0x3FFFFFFFFFFFFFFF;
            // The top two bits map 0 to Unspecified, 1 to Utc, and both 2 and 3 to Local. For
            // example, top bits 01 with ticks T give new DateTime(T, Utc).
            DateTimeKind kind = ((ulong)raw >> 62) switch
            {
                0 => DateTimeKind.Unspecified,
                1 => DateTimeKind.Utc,
                _ => DateTimeKind.Local,
            };
            // The DateTime constructor throws ArgumentOutOfRangeException when the ticks exceed
            // DateTime.MaxValue.Ticks.
            return new DateTime(ticks, kind);
        }

        private object? ReadPrimitive(byte code)
        {
            // Decimal is stored as text and parsed with the invariant culture. TimeSpan comes from
            // raw ticks, and DateTime comes from FromRawBinary. Codes 0 and 4 and any code above
            // 18 throw.
            return code switch
            {
                1 => _reader.ReadBoolean(),
                2 => _reader.ReadByte(),
                3 => _reader.ReadChar(),
                5 => decimal.Parse(_reader.ReadString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture),
                6 => _reader.ReadDouble(),
                7 => _reader.ReadInt16(),
                8 => _reader.ReadInt32(),
                9 => _reader.ReadInt64(),
                10 => _reader.ReadSByte(),
                11 => _reader.ReadSingle(),
                12 => new TimeSpan(_reader.ReadInt64()),
                13 => FromRawBinary(_reader.ReadInt64()),
                14 => _reader.ReadUInt16(),
                15 => _reader.ReadUInt32(),
                16 => _reader.ReadUInt64(),
                17 => null, // Null values are saved as a type marker and no value.
                18 => _reader.ReadString(),
                _ => throw new InvalidDataException($"The primitive type {code} of the file is not supported."),
            };
        }
    }
}
