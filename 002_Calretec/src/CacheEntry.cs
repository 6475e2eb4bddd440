/*
 * Describes one cache record serialized with protobuf-net. Each field's ProtoMember number is its
 * wire tag, so changing a number stops previously written entries from reading back into that
 * field.
 */
using System;
using ProtoBuf;

[ProtoContract]
internal sealed class CacheEntry
{
    [ProtoMember(1)]
    internal long Ticks;

    [ProtoMember(2)]
    internal DateTime Timestamp;

    [ProtoMember(3)]
    internal int Version;

    [ProtoMember(4)]
    internal string Key;

    [ProtoMember(5)]
    internal string[] Tags;

    [ProtoMember(6)]
    internal string Hash;

    [ProtoMember(7)]
    internal bool IsCompressed;

    [ProtoMember(8)]
    internal string Location;

    [ProtoMember(9)]
    internal int Size;

    [ProtoMember(10)]
    internal Guid Token;
}
