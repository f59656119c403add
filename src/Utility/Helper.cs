/*
 * Offers hex conversion, MD5 hashing, AES password encryption and decryption, and camel-case JSON
 * serialization. Passwords use 128-bit AES in CBC mode with PKCS7 padding, and the key and IV are
 * the same bytes: the first 16 characters of the lowercase MD5 hex of Constants.PasswordKey.
 * Because encryption and decryption derive the key identically, GetAesDecryptPassword inverts
 * GetAesEncryptPassword. The MD5 and AES helpers catch exceptions, print the message to the
 * console and return an empty string.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using ZenroTor.Model;


namespace ZenroTor.Utility
{
    /// <summary>
    /// 工具类（提供辅助方法）
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Spaces are stripped first, then each character pair is read as one base-16 byte, so "0A
        /// FF" becomes {0x0A, 0xFF}; an odd length makes the last Substring throw.
        /// </summary>
        private static byte[] HexStringToByteArray(string text)
        {
            string hex = text.Replace(" ", "");
            int nLen = hex.Length;

            var nArray = new byte[nLen / 2];
            for (int i = 0; i < nLen; i += 2)
            {
                nArray[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            return nArray;
        }


        /// <summary>
        /// Each byte becomes two hex digits, zero-padded on the left, and the whole string is
        /// uppercased; for example {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        private static string ByteArrayToHexString(byte[] dataArray)
        {
            StringBuilder builder = new StringBuilder(dataArray.Length * 3);
            foreach (byte t in dataArray)
            {
                builder.Append(Convert.ToString(t, 16).PadLeft(2, '0'));
            }

            return builder.ToString().ToUpper();
        }


        /// <summary>
        /// The result is 32 lowercase hex characters from the "x2" format; bytes come from
        /// Encoding.Default, so non-ASCII text can hash differently on machines with different
        /// default encodings.
        /// </summary>
        public static string GetMd5Encrypt(string text)
        {
            var md5 = new MD5CryptoServiceProvider();



            try
            {
                byte[] textBytes = Encoding.Default.GetBytes(text);
                byte[] hash = md5.ComputeHash(textBytes);
                return hash.Aggregate(string.Empty, (current, b) => current + b.ToString("x2"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return string.Empty;
        }


        private static string GetAesEncrypt(string text, string key)
        {
            try
            {
                var textBytes = Encoding.UTF8.GetBytes(text);
                var keyBytes = Encoding.UTF8.GetBytes(key);
                // The key's UTF-8 bytes are truncated to 16 if longer and zero-filled if shorter,
                // and the same array serves as both key and IV.
                var aesKey = new byte[16];

                int len = keyBytes.Length;
                if (len > 16)
                {
                    len = 16;
                }

                Array.Copy(keyBytes, aesKey, len);
                var rijndael = new RijndaelManaged()
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                    KeySize = 128,
                    BlockSize = 128,
                    Key = aesKey,
                    IV = aesKey
                };

                var cTransform = rijndael.CreateEncryptor();

                // PKCS7 pads to whole 16-byte blocks, so a 5-byte password gives 16 bytes (32 hex
                // characters), and an empty one still gives a full block.
                byte[] res = cTransform.TransformFinalBlock(textBytes, 0, textBytes.Length);

                return ByteArrayToHexString(res);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return string.Empty;
        }


        public static string GetAesEncryptPassword(string password)
        {
            string res = GetMd5Encrypt(Constants.PasswordKey);
            // The key is the first 16 characters of the MD5 hex, always 16 ASCII bytes, so it
            // fills the AES key exactly.
            return GetAesEncrypt(password, res.Substring(0, 16));
        }


        private static string GetAesDecrypt(string text, string key)
        {
            try
            {
                // Non-hex characters or an odd length throw here, so the method returns an empty
                // string.
                var cipherBytes = HexStringToByteArray(text);
                var keyBytes = Encoding.UTF8.GetBytes(key);
                var aesKey = new byte[16];

                // Unlike encryption, exactly 16 bytes are copied, so a key shorter than 16 UTF-8
                // bytes throws and yields an empty string.
                Array.Copy(keyBytes, aesKey, aesKey.Length);
                var cipherStream = new MemoryStream(cipherBytes);
                var rijndael = new RijndaelManaged()
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                    KeySize = 128,
                    BlockSize = 128,
                    Key = aesKey,
                    IV = aesKey
                };

                var cryptoStream = new CryptoStream(cipherStream, rijndael.CreateDecryptor(), CryptoStreamMode.Read);
                // Padding removal makes the plaintext no longer than the ciphertext, so the extra
                // 32 bytes leave room; only the count returned by the single Read is decoded.
                var buffer = new byte[cipherBytes.Length + 32];
                int length = cryptoStream.Read(buffer, 0, cipherBytes.Length + 32);
                var plainBytes = new byte[length];

                Array.Copy(buffer, 0, plainBytes, 0, length);
                return Encoding.UTF8.GetString(plainBytes);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return string.Empty;
        }


        public static string GetAesDecryptPassword(string password)
        {
            string res = GetMd5Encrypt(Constants.PasswordKey);
            // Expects the uppercase hex produced by GetAesEncryptPassword; Convert.ToByte also
            // accepts lowercase digits.
            return GetAesDecrypt(password, res.Substring(0, 16));
        }


        public static string SerializeToJsonString(object obj)
        {
            var jsonSettings = new JsonSerializerSettings();
            // Property names are written in camelCase with no indentation.
            jsonSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            return JsonConvert.SerializeObject(obj, Formatting.None, jsonSettings);
        }


        public static object DeserializeJsonString<TTargetObject>(string jsonString)
        {

            var jsonSettings = new JsonSerializerSettings();
            jsonSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            // The same camel-case resolver maps the JSON keys back onto properties; the result is
            // returned as object, so callers must cast it to TTargetObject.
            return JsonConvert.DeserializeObject<TTargetObject>(jsonString, jsonSettings);
        }
    }
}
