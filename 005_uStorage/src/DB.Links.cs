/*
 * Relations between library objects are stored as links that keep only the objID of each end and
 * are serialized with protobuf-net. The Link subclasses differ only in the LinkType they pass to
 * the base constructor and the object types they accept. GetA and GetB turn the stored ids back
 * into objects through the executor. Link_PictureFile_To_Parent stands outside this hierarchy as a
 * record of two plain ids.
 */
using ProtoBuf;
using uStorage.Data;

namespace uStorage;

/// <summary>
/// Links from/to <see cref="DbPhysical"/> object are separated, because physical objects are safed in different way than logical.
/// </summary>
[ProtoContract(SkipConstructor = true)]
[ProtoInclude(100, typeof(Link_Safe_To_DbBase))]
[ProtoInclude(101, typeof(Link_FolderA_Inside_FolderB))]
[ProtoInclude(102, typeof(Link_Event_Is_ExcludedFromTimeline))]
[ProtoInclude(103, typeof(Link_Event_To_EventSet))]
[ProtoInclude(104, typeof(Link_Album_To_Folder))]
public abstract class Link
{
    /// <summary>
    /// Member tags 1-3 and the ProtoInclude tags 100-104 identify fields and subtypes in saved
    /// data, so changing them would keep existing library files from reading back correctly.
    /// </summary>
    [ProtoMember(1)]
    public int A; // DbBase.objID

    [ProtoMember(2)]
    public int B; // DbBase.objID

    [ProtoMember(3)]
    public LinkType Type;

    public Link(LinkType type, DbBase a, DbBase b)
    {
        Type = type;
        // A null end is stored as 0; for example, an excluded-from-timeline link passes no second
        // object, so its B is 0.
        A = a != null ? a.objID : 0;
        B = b != null ? b.objID : 0;
    }

    public DbBase GetA(InstanceExecutor executor)
    {
        return executor.ObjectNullable(A);
    }

    /// <summary>
    ///  If B is zero, then there is no corresponding object. 
    /// </summary>
    public DbBase GetB(InstanceExecutor executor)
    {
        return executor.ObjectNullable(B);
    }
}

[ProtoContract(SkipConstructor = true)]
public sealed class Link_Safe_To_DbBase : Link
{
    /// <summary>
    /// Each private constructor builds a link with the default LinkType and both ids set to 0.
    /// </summary>
    private Link_Safe_To_DbBase() : base(default, null, null)
    {
    }

    public Link_Safe_To_DbBase(Safe s, DbPhysical d) : base(LinkType.Safe_To_DbBase, s, d)
    {
    }
}

[ProtoContract(SkipConstructor = true)]
public sealed class Link_FolderA_Inside_FolderB : Link
{
    private Link_FolderA_Inside_FolderB() : base(default, null, null)
    {
    }

    public Link_FolderA_Inside_FolderB(Folder a, Folder b) : base(LinkType.FolderA_Inside_FolderB, a, b)
    {
    }
}

[ProtoContract(SkipConstructor = true)]
public sealed class Link_Event_Is_ExcludedFromTimeline : Link
{
    private Link_Event_Is_ExcludedFromTimeline() : base(default, null, null)
    {
    }

    public Link_Event_Is_ExcludedFromTimeline(Event ev) : base(LinkType.Event_Is_ExcludedFromTimeline, ev, null)
    {
    }
}

/// <summary>
/// Link between a file (A) and its parent (B).
/// </summary>
[ProtoContract(SkipConstructor = true)]
public record Link_PictureFile_To_Parent(
    [property: ProtoMember(1)] int A,
    [property: ProtoMember(2)] int B)
{
    /// <summary>
    /// The parameterless constructor gives a link whose ids are both 0.
    /// </summary>
    private Link_PictureFile_To_Parent() : this(0, 0)
    {
    }

    /// <summary>
    /// FileId and ParentId read A and B; unlike Link, the ids here are passed in directly rather
    /// than taken from objects.
    /// </summary>
    internal int FileId => A;
    internal int ParentId => B;
}

[ProtoContract(SkipConstructor = true)]
public sealed class Link_Event_To_EventSet : Link
{
    private Link_Event_To_EventSet() : base(default, null, null)
    {
    }

    public Link_Event_To_EventSet(Event ev, EventSet set) : base(LinkType.Event_To_EventSet, ev, set)
    {
    }
}

[ProtoContract(SkipConstructor = true)]
public sealed class Link_Album_To_Folder : Link
{
    private Link_Album_To_Folder() : base(default, null, null)
    {
    }

    public Link_Album_To_Folder(Data.Albums.AlbumBase album, Folder folder) : base(LinkType.Album_To_Folder, album, folder)
    {
    }
}
