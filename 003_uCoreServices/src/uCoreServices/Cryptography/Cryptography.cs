using System;
using System.Security.Cryptography;
using System.Text;

namespace uCoreServices.Cryptography
{
    /// <summary>
    /// The program's own text encryption (the accounts block is kept DES-encrypted under the
    /// machine id) and the MD5 digest it keys its identity with.
    /// </summary>
    public static class Cryptography
    {
        public static string DES_Encrypt(string text, string key)
        {
            using DES des = CreateDes(key);
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
        }

        public static string DES_Decrypt(string text, string key)
        {
            using DES des = CreateDes(key);
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// Lower-case hex of the MD5 digest of the text's UTF-8 bytes.
        /// </summary>
        public static string GetMD5(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }

        /// <summary>
        /// Key and IV are the two halves of the key text's MD5 digest.
        /// </summary>
        private static DES CreateDes(string key)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key ?? string.Empty));
            DES des = DES.Create();
            des.Key = hash[..8];
            des.IV = hash[8..];
            return des;
        }
    }
}
