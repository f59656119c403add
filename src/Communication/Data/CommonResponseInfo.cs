/*
 * Common status fields of a server reply, with a check that treats any reply other than errCode
 * "0" together with errMsg "ok" as an error.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ZenroTor.Communication.Data
{
    [System.Serializable]
    [DataContract]
    class CommonResponseInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "errCode")]
        public string ErrCode { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "errMsg")]
        public string ErrMsg { get; set; }

        public bool IsErrorResponse()
        {
            // Both must match exactly, so a null, "OK" or any other code counts as an error.
            bool flag = (ErrCode == "0") && (ErrMsg == "ok");
            return !flag;
        }
    }
}
