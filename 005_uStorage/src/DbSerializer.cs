/*
 * Writes and reads the whole library Instance through StorageTypeModel.Instance; DB's save and
 * open paths use these.
 */
using System.IO;
using ProtoBuf;
using uStorage.Data;

namespace uStorage;

internal static class DbSerializer
{
    public static void Write(Stream stream, Instance library)
    {
        StorageTypeModel.Instance.Serialize(stream, library);
    }

    public static Instance Read(Stream stream)
    {
        return StorageTypeModel.Instance.Deserialize<Instance>(source: stream);
    }
}
