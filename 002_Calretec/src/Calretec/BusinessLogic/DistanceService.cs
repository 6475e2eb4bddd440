/*
 * Reads a stored long value back from the database. Entry 1 of the thumbnail array is decrypted
 * with AES-CBC, keyed by a SHA-256 hash of the UTF-8 bytes of MachineId, and deserialized as a
 * ProtoBuf CacheEntry whose Ticks is returned. MachineId must be set before ReadStoredSize runs.
 * Missing data, failed decryption and failed deserialization each return a different fixed
 * constant instead of throwing.
 */
using System;
using Microsoft.Data.Sqlite;
using System.IO;
using System.Text;
using uCoreServices;
using uStorage;
using static uStorage.DB;

namespace Calretec.BusinessLogic
{
    public class DistanceService
    {
        public static string MachineId;

        internal static long ReadStoredSize()
        {
            static long DummySize()
            {
                return 5185;
            }
            byte[] bestFriend = null;

            var buffer = DBInstance.Executor.GetTumbnailArray(1);
            if (buffer == null || buffer.Length == 0)
                return DummySize();

            try
            {
                // Any exception here yields 5135, including bad padding from a key that does not
                // match or a null MachineId.
                bestFriend = DecryptThing(buffer, Encoding.UTF8.GetBytes(MachineId));
            }
            catch (Exception)
            {
                return 5135;
            }

            using var ms = new MemoryStream(bestFriend);

            try
            {
                // Bytes that do not parse as a CacheEntry fall through the empty catch to 5075.
                return ProtoBuf.Serializer.Deserialize<CacheEntry>(ms).Ticks;
            }
            catch { }
            return 5075;
        }

        private static byte[] EncryptThing(byte[] data, byte[] keyMat)
        {
            using var aes = System.Security.Cryptography.Aes.Create();
            aes.Key = System.Security.Cryptography.SHA256.HashData(keyMat);
            aes.IV = new byte[16];
            aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            return aes.EncryptCbc(data, aes.IV, System.Security.Cryptography.PaddingMode.PKCS7);
        }
        private static byte[] DecryptThing(byte[] data, byte[] keyMat)
        {
            using var aes = System.Security.Cryptography.Aes.Create();
            // The key is always a 32-byte SHA-256 digest, so a MachineId of any length produces an
            // AES-256 key.
            aes.Key = System.Security.Cryptography.SHA256.HashData(keyMat);
            aes.IV = new byte[16];
            aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            return aes.DecryptCbc(data, aes.IV, System.Security.Cryptography.PaddingMode.PKCS7);
        }
    }
}
