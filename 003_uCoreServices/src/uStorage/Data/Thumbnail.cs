/*
 * Protobuf record of thumbnail length and offset; deserializing skips the constructor.
 */
using ProtoBuf;

namespace uStorage.Data
{
	[ProtoContract( SkipConstructor = true )]
	public class Thumbnail
	{
		[ProtoMember( 1 )]
		public uint Length;
		[ProtoMember( 2 )]
		public long Offset;
	}
}
