/*
 * Holds compile-time settings (password key, app id, app secret pair, and login and report
 * endpoints), plus enums for parser kind and user type.
 */
namespace ZenroTor.Model
{
    internal static class Constants
    {
        /// <summary>
        /// Helper takes the MD5 of this value to derive the AES password key, so changing it makes
        /// earlier ciphertext undecryptable.
        /// </summary>
        public const string PasswordKey = "<PASSWORD_KEY>";
        public const string AppId = "<APP_ID>";
        public const string AppSecretKey = "appSecret=<APP_SECRET>";
        public const string HttpUrl = "http://auth.example:8001/auth/uweb/login";
        public const string HttpPostUrl = "http://stats.example:8000/stats/drive-work-shop/report";
    }


    internal enum DataParserType
    {
        DataParserTypeLogin,
    }


    public enum UserType
    {
        UserTypePlatform,
        UserTypeADDomain,
    }
}
