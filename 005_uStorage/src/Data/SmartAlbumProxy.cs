/*
 * Entry placed among picture-file parents that points at a smart album by id. Name, description,
 * effect type and ObjID are forwarded to that album, which is looked up again through the shared
 * DB instance on every access.
 */
using ProtoBuf;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uStorage.Data.Interfaces;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class SmartAlbumProxy :  PictureFileParent, IPictureFileParent, IThumbObject
    {
        [ProtoMember(1)] public int SmartAlbumId;
        public SmartAlbum Album
        {
            // The as cast yields null when the object is not a SmartAlbum, and the forwarding
            // members then throw NullReferenceException.
            get { return DB.DBInstance.Executor.Obj(SmartAlbumId) as SmartAlbum; }
        }

        public string GetName()
        {
            return Album.GetName();
        }

        public override SpecialEffect GetEffectType()
        {
            return Album.GetEffectType();
        }
        
        public string GetDescription()
        {
            return Album.GetDescription();
        }

        /// <summary>
        /// Reports the target album's id, not an id of the proxy itself.
        /// </summary>
        public override int ObjID
        {
            get
            {
                return Album.ObjID;
            }
        }
    }
}
