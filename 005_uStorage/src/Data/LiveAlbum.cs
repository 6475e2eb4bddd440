/*
 * Album whose contents are defined by a list of conditions, serialized with protobuf-net together
 * with an update counter and the names that failed to import. Callers replace or seed the
 * conditions through the internal setters and read them through Conditions.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using uStorage.Data.Albums;
using uStorage.Data.Interfaces;
using uCoreServices.Enumerations;
using uCoreServices.TreeView;

namespace uStorage.Data
{
    /// <summary>
    /// Интеллектуальный альбом с условиями
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public sealed class LiveAlbum : Album, IDBObjectClonable, ITreeNode
    {
        [ProtoMember(1)] private int miLastUpdateIncrease = 0;
        [ProtoMember(2)] private List<LiveAlbumCondition> conditions = new List<LiveAlbumCondition>();
        [ProtoMember(3)] public List<string> FailedToImport;

        public int LastUpdateIncrease()
        {
            return miLastUpdateIncrease;
        }

        /// <summary>
        /// FailedToImport is set only here; deserialization skips this constructor.
        /// </summary>
        internal LiveAlbum()
        {
            FailedToImport = new List<string>();
        }

        public override SpecialEffect GetEffectType()
        {
            return SpecialEffect.NonUniqueAlbum;
        }

        /// <summary>
        /// The list is recreated on first read because a deserialized instance can hold null here.
        /// </summary>
        public IEnumerable<LiveAlbumCondition> Conditions => conditions ??= new List<LiveAlbumCondition>();

        internal void SetConditions(List<LiveAlbumCondition> newConditions)
        {
            conditions ??= new List<LiveAlbumCondition>();
            // The contents are replaced in place, so the list reference stays the same. A null
            // newConditions throws.
            lock (conditions)
            {
                conditions.Clear();
                conditions.AddRange(newConditions.ToArray());
            }
        }

        internal void AddDefaultConditions()
        {
            conditions ??= new List<LiveAlbumCondition>();
            // The default condition is a single one with an empty Path.
            conditions.Add(new LiveAlbumCondition { Path = string.Empty });
        }

        internal void SetLastUpdateIncrease(int value)
        {
            miLastUpdateIncrease = value;
        }
    }
}
