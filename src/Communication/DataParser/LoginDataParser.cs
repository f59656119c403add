/*
 * Turns a raw reply string into a LogResponseInfo through Helper.DeserializeJsonString; callers
 * cast the returned object back to that type.
 */
using ZenroTor.Communication.Data;
using ZenroTor.Interface1;
using ZenroTor.Utility;

namespace ZenroTor.Communication.DataParser
{
    class LoginDataParser
        : IDataParser
    {
        #region Public Method

        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<LogResponseInfo>(responseString);
        }

        #endregion
    }
}
