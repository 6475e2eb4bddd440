/*
 * Serializable pair of class id and score; ClassName is not serialized and is null after loading.
 */
using ProtoBuf;

namespace uStorage.Data
{
    [ProtoContract]
    public class SceneResult
    {
        [ProtoMember(1)]
        public int ClassId;

        [ProtoMember(2)]
        public float Score;
        
        [ProtoIgnore]
        public string ClassName;
    }
}
