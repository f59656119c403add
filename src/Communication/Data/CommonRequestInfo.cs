/*
 * Base for outgoing JSON requests: it holds the fields every call carries under fixed wire names
 * and fills the app id, method name and a local timestamp at construction. Derived classes add
 * their own fields and then set Signature.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ZenroTor.Communication.Data
{
    [System.Serializable]
    [DataContract]
    class CommonRequestInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "appId")]
        public string AppId { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "method")]
        public string Method { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "signature")]
        public string Signature { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "timestamp")]
        public string Timestamp { get; set; }

        public CommonRequestInfo(string method)
        {
            AppId = "APP_ID_PLACEHOLDER";
      
            Method = method;
            // Local time to the second; the derived class signs this exact string, so it must not
            // change after the signature is computed.
            Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        } 
    }
}
