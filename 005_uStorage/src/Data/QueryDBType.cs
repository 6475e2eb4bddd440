/*
 * Base type holding an Instance. Protobuf skips the constructor and restores instance from member
 * 1.
 */
using System;
using ProtoBuf;

namespace uStorage.Data
{
    [Serializable, ProtoContract(SkipConstructor = true)]
    public class QueryDBType
    {
        [ProtoMember(1)]
        protected Instance instance;

        public QueryDBType(Instance i)
        {
            instance = i;
        }
    }
}
