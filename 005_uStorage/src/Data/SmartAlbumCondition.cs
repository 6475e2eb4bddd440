/*
 * One smart album rule made of an attribute, an operation and an argument value, all three
 * serialized.
 */
using System.Xml.Serialization;
using ProtoBuf;
using uStorage.Data.Interfaces;
using uStorage.Data.SmartAlbumValues;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class SmartAlbumCondition
    {
        [ProtoMember(1)] public SAAttribute attribute;
        [ProtoMember(2)] public SAOperation operation;
        [ProtoMember(3)] public BaseValue argument1;

        public int ID
        {
            // Comes from the default reference hash, so a clone gets a different ID and the value
            // is not kept across loads.
            get { return this.GetHashCode(); }
        }

        /// <summary>
        /// Shallow copy: the clone shares the same BaseValue argument instance.
        /// </summary>
        public SmartAlbumCondition Clone()
        {
            return new SmartAlbumCondition { argument1 = argument1, attribute = attribute, operation = operation };
        }
    }
}
