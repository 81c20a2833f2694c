// Replacement for AvoEx's AesEncryptor: values are encrypted with AES under this replacement's own
// key and given as Base64 text; decrypting text that it did not make throws.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace AvoEx
{
    public static class AesEncryptor
    {
        static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("AesEncryptor replacement key"));
        static readonly byte[] IV = new byte[16];

        public static string Encrypt(int value) { return Encrypt("int:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static string Encrypt(bool value) { return Encrypt("bool:" + value); }
        public static int DecryptInt(string text) { return int.Parse(Decrypt(text, "int:"), CultureInfo.InvariantCulture); }
        public static bool DecryptBool(string text) { return bool.Parse(Decrypt(text, "bool:")); }

        static string Encrypt(string plain)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), IV));
            }
        }

        static string Decrypt(string text, string tag)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                string plain = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), IV));
                if (!plain.StartsWith(tag, StringComparison.Ordinal))
                {
                    throw new FormatException("The text was not made by AesEncryptor.Encrypt for this type.");
                }
                return plain.Substring(tag.Length);
            }
        }
    }
}
