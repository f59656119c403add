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
        private static byte[] HexStringToByteArray(string text)
        {
            var t = text;
            t = t.Replace(" ", "");
            int nLen = t.Length;

            var nArray = new byte[nLen / 2];
            for (int i = 0; i < nLen; i += 2)
            {
                nArray[i / 2] = Convert.ToByte(t.Substring(i, 2), 16);
            }

            return nArray;
        }


        private static string ByteArrayToHexString(byte[] dataArray)
        {
            StringBuilder builder = new StringBuilder(dataArray.Length * 3);
            foreach (byte t in dataArray)
            {
                builder.Append(Convert.ToString(t, 16).PadLeft(2, '0'));
            }

            return builder.ToString().ToUpper();
        }


        public static string GetMd5Encrypt(string text)
        {
            var md5 = new MD5CryptoServiceProvider();



            try
            {
                byte[] t = Encoding.Default.GetBytes(text);
                byte[] res = md5.ComputeHash(t);
                return res.Aggregate((string)null, (string current, byte t1) => current + t1.ToString("x2"));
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
                var t = Encoding.UTF8.GetBytes(text);
                var k = Encoding.UTF8.GetBytes(key);
                var k1 = new byte[16];

                int len = k.Length;
                if (len > 16)
                {
                    len = 16;
                }

                Array.Copy(k, k1, len);
                var r = new RijndaelManaged()
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                    KeySize = 128,
                    BlockSize = 128,
                    Key = k1,
                    IV = k1
                };

                var cTransform = r.CreateEncryptor();

                byte[] res = cTransform.TransformFinalBlock(t, 0, t.Length);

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
            return GetAesEncrypt(password, res.Substring(0, 16));
        }


        private static string GetAesDecrypt(string text, string key)
        {
            try
            {
                var t = HexStringToByteArray(text);
                var t1 = Encoding.UTF8.GetBytes(key);
                var t2 = new byte[16];

                Array.Copy(t1, t2, t2.Length);
                var t3 = new MemoryStream(t);
                var t4 = new RijndaelManaged()
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                    KeySize = 128,
                    BlockSize = 128,
                    Key = t2,
                    IV = t2
                };

                var t5 = new CryptoStream(t3, t4.CreateDecryptor(), CryptoStreamMode.Read);
                var t6 = new byte[t.Length + 32];
                int i1 = t5.Read(t6, 0, t.Length + 32);
                var t7 = new byte[i1];

                Array.Copy(t6, 0, t7, 0, i1);
                return Encoding.UTF8.GetString(t7);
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
            return GetAesDecrypt(password, res.Substring(0, 16));
        }


        public static string SerializeToJsonString(object obj)
        {
            var jsonSettings = new JsonSerializerSettings();
            jsonSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            return JsonConvert.SerializeObject(obj, Formatting.None, jsonSettings);
        }


        public static object DeserializeJsonString<TTargetObject>(string jsonString)
        {

            var jsonSettings = new JsonSerializerSettings();
            jsonSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            return JsonConvert.DeserializeObject<TTargetObject>(jsonString, jsonSettings);
        }
    }
}
