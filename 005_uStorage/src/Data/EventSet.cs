/*
 * Empty stored event-set node, plus a last-import variant that persists one counter that can be
 * set only inside the assembly.
 */
using ProtoBuf;
using uCoreServices.TreeView;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(EventSet_LastImport))]
    public class EventSet : DbBase, ITreeNodeItemsCount
    {
    }
    [ProtoContract(SkipConstructor = true)]
    public sealed class EventSet_LastImport : EventSet
    {
        /// <summary>
        /// Private, so SetLastUpdateIncrease is the only way to change it.
        /// </summary>
        [ProtoMember(1)]
        private int miLastUpdateIncrease;
        public int LastUpdateIncrease => miLastUpdateIncrease;
        internal void SetLastUpdateIncrease(int value) => miLastUpdateIncrease = value;
    }
}
