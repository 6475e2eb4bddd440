/*
 * Serializable smart album that holds a list of attribute, operation and value conditions plus a
 * MatchAll flag. Callers create it with Init, fill the list through AddConditions,
 * AddDefaultConditions or SetConditions, and change an existing entry in place with
 * WriteToCondition. Conditions are handed out as the same instances the album stores, so edits
 * reach the album's own list. It reports the scripted smart album effect and also stores an import
 * token and a file count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uStorage.Data.Albums;
using uStorage.Data.Interfaces;
using uStorage.Data.SmartAlbumValues;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class SmartAlbum : QueryAlbum, IDBObjectClonable, ITreeNode, IFavoritedObject
    {
        [ProtoMember(1)] internal int cashedFileCount;
        [ProtoMember(2)] internal bool matchAll = true;
        /// <summary>
        /// SkipConstructor means this initializer does not run on loading, so the list can be null
        /// then; Conditions and SetConditions recreate it, the other methods use it as is.
        /// </summary>
        [ProtoMember(3)] internal List<SmartAlbumCondition> conditions = new List<SmartAlbumCondition>();
        [ProtoMember(4)] internal string importToken;

        public string ImportToken { get { return importToken; } internal set { importToken = value; } }

        /// <summary>
        /// Sets the inherited name and returns this instance so creation can be chained.
        /// </summary>
        internal SmartAlbum Init(string nameNewAlbum)
        {
            name = nameNewAlbum;
            return this;
        }

        public override SpecialEffect GetEffectType()
        {
            return SpecialEffect.SmartAlbumScripted;
        }

        public int CashedFileCount
        {
            get { return cashedFileCount; }
        }

        public bool MatchAll
        {
            get { return matchAll; }
            internal set { matchAll = value; }
        }

        public IEnumerable<SmartAlbumCondition> Conditions
        {
            get { return conditions ??= new List<SmartAlbumCondition>(); }
        }

        internal void AddConditions(SmartAlbumCondition newCondition)
        {
            conditions.Add(newCondition);
        }

        /// <summary>
        /// Replaces the contents of the existing list in place rather than swapping the reference.
        /// </summary>
        internal void SetConditions(List<SmartAlbumCondition> newConditions)
        {
            conditions ??= new List<SmartAlbumCondition>();
            conditions.Clear();
            conditions.AddRange(newConditions.ToArray());
        }

        internal void AddDefaultConditions()
        {
            // The default rule is Album with Is, left without an argument.
            conditions.Add(new SmartAlbumCondition { attribute = SAAttribute.Album, operation = SAOperation.Is });
        }

        internal void WriteToCondition(SmartAlbumCondition condition, SAAttribute attribute, SAOperation operation,
            BaseValue argument)
        {
            // Contains uses reference equality, since SmartAlbumCondition does not override
            // Equals; a Clone of a stored condition is rejected with ArgumentException even when
            // its fields match.
            if (conditions.Contains(condition))
            {
                condition.argument1 = argument;
                condition.attribute = attribute;
                condition.operation = operation;
            }
            else
            {
                throw new ArgumentException("Condition doesn't belong to provided smart album");
            }
        }
    }
}
