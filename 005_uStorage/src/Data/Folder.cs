/*
 * Stored folder node with an import token, a customizable flag and the id of its cover picture
 * file.
 */
using GraphicProcessor;
using ProtoBuf;
using uCoreServices.Enumerations;
using uCoreServices.TreeView;
using uStorage.Data.Interfaces;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class Folder : DbPhysical, IDBObjectClonable, ITreeNode, ITreeNodeCustomizable
    {
        /// <summary>
        /// Read through GetCoverFileId; 0 is the default before a cover is set.
        /// </summary>
        [ProtoMember(1)]
        internal int thambPicturyFile = 0;
        [ProtoMember(2)]
        public bool Customizable { get; set; }
        [ProtoMember(3)]
        internal string importToken = null;
        public string ImportToken
        {
            get { return importToken; }
            internal set { importToken = value; }
        }
        internal Folder()
        {
        }
        /// <summary>
        /// Writes the inherited Name and returns this, so building and naming a folder chain in one
        /// expression.
        /// </summary>
        internal Folder Init(string name)
        {
            base.Name = name;
            return this;
        }
        public override SpecialEffect GetEffectType() => SpecialEffect.Folder;
        public int GetCoverFileId() => thambPicturyFile;
    }
}
