/*
 * Persisted album record: protobuf-net writes its import token and, under subtype tag 100, the
 * extra data of a LiveAlbum.
 */
using GraphicProcessor;
using ProtoBuf;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uStorage.Data.Interfaces;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(LiveAlbum))]
    public class Album : PictureFileParent, IDBObjectClonable, ITreeNode, IFavoritedObject
    {
        [ProtoMember(1)]
        internal string importToken = null;
        public string ImportToken
        {
            get { return importToken; }
            internal set { importToken = value; }
        }
        /// <summary>
        /// Writes the inherited name field and returns this, so creating and naming an album chain
        /// in one expression.
        /// </summary>
        internal Album Init(string nameNewAlbum)
        {
            base.name = nameNewAlbum;
            return this;
        }
        public override SpecialEffect GetEffectType() => SpecialEffect.Album;
    }
}
