/*
 * Reply shape for a login: the common status fields plus a data object with session and user
 * details. LoginTask reads Sid and Name from it after IsErrorResponse reports success. UploadTask
 * parses its reply into the same type but reads only the status fields.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ZenroTor.Communication.Data
{
    [System.Serializable]
    [DataContract]
    class LogResponseInfo
        :CommonResponseInfo
    {
         /// <summary>
         /// LoginTask reads this only after IsErrorResponse returns false.
         /// </summary>
         [DataMember(IsRequired = true)]
         [JsonProperty(PropertyName = "data")]
         public LogResponseData Data { get; set; }
    }

    [System.Serializable]
    [DataContract]
    class LogResponseData
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "sid")]
        public string Sid { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        /// <summary>
        /// The wire name keeps the underscore form "app_version", unlike the camel-case keys above.
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "app_version")]
        public string App_version { get; set; }
    }
}
