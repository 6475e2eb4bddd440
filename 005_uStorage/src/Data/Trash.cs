/*
 * Empty serialized DbBase node implementing ITreeNodeItemsCount, with no data of its own.
 */
using ProtoBuf;
using uCoreServices.TreeView;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class Trash : DbBase, ITreeNodeItemsCount
    {
    }
}
