/*
 * Empty serialized DbBase subclass that implements ITreeNodeItemsCount and adds no fields.
 */
using uCoreServices.TreeView;
using ProtoBuf;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class SafeSet : DbBase, ITreeNodeItemsCount
    {
    }
}
