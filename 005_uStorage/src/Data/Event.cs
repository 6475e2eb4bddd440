/*
 * Stored event: a span from DtStart to DtEnd with a tag and a creation time, whose dates can be
 * changed only inside the assembly.
 */
using ProtoBuf;
using System;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class Event : PictureFileParent, ICalendarObject, IFavoritedObject
    {
        [ProtoMember(1)]
        public DateTime CreationTime;
        [ProtoMember(2)]
        internal DateTime dtStart;
        [ProtoMember(3)]
        internal DateTime dtEnd;
        [ProtoMember(4)]
        public string Tag;
        /// <summary>
        /// Sets CreationTime only when an event is built in code; SkipConstructor means a loaded
        /// event takes it solely from member 1.
        /// </summary>
        internal Event() => CreationTime = DateTime.Now;
        public DateTime DtStart
        {
            get { return dtStart; }
            internal set { dtStart = value; }
        }
        public DateTime DtEnd
        {
            get { return dtEnd; }
            internal set { dtEnd = value; }
        }
        public override SpecialEffect GetEffectType() => SpecialEffect.Event;
        /// <summary>
        /// The cover comes from the inherited thambPicturyFile id.
        /// </summary>
        public override int GetCoverFileId() => thambPicturyFile;
    }
}
