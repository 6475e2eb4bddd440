using ProtoBuf;
using System;
using uStorage.Data;

namespace uStorage.Legacy.uStorage1
{
    /// <summary>
    /// Describes a single condition in a Smart Album
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class SmartAlbumCondition
    {                /// <summary>
                     /// Attribute that is tested on
                     /// </summary>
        [ProtoMember(1)]
        public SAAttribute attribute;

        /// <summary>
        /// Operation that is applied
        /// </summary>
        [ProtoMember(2)]
        public SAOperation operation;

        /// <summary>
        /// Something to test against... string, int or date or something
        /// </summary>
        [ProtoMember(3)]
        public BaseValue argument1;
    }
}
