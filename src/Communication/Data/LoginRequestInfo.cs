/*
 * Login request built from a user name, a plain password and a user type code. It stores the
 * password through Helper.GetAesEncryptPassword and then signs every field. The signature is made
 * of sorted key=value pairs wrapped in the appSecret pair, then URL-encoded, upper-cased and
 * hashed with Helper.GetMd5Encrypt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using ZenroTor.Utility;
using Newtonsoft.Json;

namespace ZenroTor.Communication.Data
{
    [System.Serializable]
    [DataContract]
    class LoginRequestInfo
        : CommonRequestInfo
    {
        public LoginRequestInfo(string userName, string password, string userType)
            : base("LoginSystem")
        {
            UserName = userName;
            // Encrypted before GetSignature runs, so the signed value is the same one that is
            // sent.
            UserPwd = Helper.GetAesEncryptPassword(password);

            UserType = userType;

            //Get signature
            Signature = GetSignature();
        }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "userPwd")]
        public string UserPwd { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "userType")]
        public string UserType { get; set; }
        
        private string GetSignature()
        {
            // Each field is rendered as name=value using its JSON key name; a null value renders
            // as just "name=".
            List<string> strList = new List<string>()
                                       {
                                            string.Format("appId={0}", AppId),
                                            string.Format("method={0}", Method),
                                            string.Format("userName={0}", UserName),
                                            string.Format("userPwd={0}", UserPwd),
                                            string.Format("userType={0}", UserType),
                                            string.Format("timestamp={0}", Timestamp)

                                       };

            // The ordinal sort gives appId, method, timestamp, userName, userPwd, userType,
            // whatever the list order above and the current culture.
            string[] arrStr = strList.ToArray();
            //对arr进行排序  
            Array.Sort(arrStr, string.CompareOrdinal);

            // Joined with no separator, e.g.
            // "appId=...method=LoginSystemtimestamp=...userName=...".
            string param = arrStr.Aggregate(string.Empty, (current, item) => current + item);
            // The same appSecret pair goes before and after the joined pairs; it is never part of
            // the JSON body.
            param = string.Format("{0}{1}{2}", "appSecret=APP_SECRET_PLACEHOLDER", param, "appSecret=APP_SECRET_PLACEHOLDER");

            param = HttpUtility.UrlEncode(param);
            // Upper-casing after encoding turns escapes such as "%3d" into "%3D" and also raises
            // the letters of the values, so the hash covers upper-case text only.
            param = param.ToUpper();

            return Helper.GetMd5Encrypt(param);
        }
    }
}
