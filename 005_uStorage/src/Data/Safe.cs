using System;
using System.Text;
using ProtoBuf;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class Safe : DbBase, IThumbObject, ISafe
    {
        [ProtoMember(1)] private string name;
        [ProtoMember(2)] internal bool visible = true;
        [ProtoMember(3)] private byte[] pass;
        private bool opened = false;
        public SafeStatus Status { get { return opened ? SafeStatus.Open : SafeStatus.Close; } set { opened = value == SafeStatus.Open; } }
        internal Safe() { }

        public string ThumbnailUrl { get { return string.Empty; } }

        internal void Init(string name, string pass)
        {
            _ = Name = name;
            _ = Pass = pass;
        }

        public bool Visible { get { return visible; } }
        /// <summary>The safe's object id under the name the older safe dialogs read.</summary>
        public int SafeID { get { return ObjID; } }
        /// <summary>
        /// The id of the recycler safe that the older dialogs leave out of their safe lists. Deleted
        /// items go to Trash objects here, not into a safe, so no safe has this id (ids start at 1).
        /// </summary>
        public const int RecyclerSafeId = 0;
        public string Pass { get { return new UTF32Encoding().GetString(pass); } internal set { pass = new UTF32Encoding().GetBytes(value); } }
        public string Name { get { return name; } internal set { name = value; } }

        public DateTime SortDate { get { return CreatedOn; } }
        public string GetDescription()
        {
            return string.Empty;
        }

        public byte[] GetThumbnail()
        {
            return null;
        }

        public string GetName()
        {
            return Name;
        }

        public SpecialEffect GetEffectType()
        {
            return SpecialEffect.Safe;
        }

        public override string ToString()
        {
            return Name;
        }

        public bool IsOpened()
        {
            return Status == SafeStatus.Open;
        }

        public bool IsVisible()
        {
            return Visible;
        }

        public enum SafeStatus
        {
            Open,
            Close
        }
    }
}
