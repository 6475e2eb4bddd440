using System;
using ProtoBuf;

namespace uCoreServices
{
    /// <summary>
    /// A GPX track file the user added to the library (Settings_GpxTracks).
    /// </summary>
    [ProtoContract]
    public class GpxTrackItem
    {
        [ProtoMember(1)]
        public string FilePath;

        [ProtoMember(2)]
        public DateTime DateAdded;
    }
}
