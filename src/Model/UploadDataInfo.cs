/*
 * Usage record sent by UploadTask: user and app identity, the function used, the product line and
 * product, versions, a description and a usage timestamp. UploadTask hands the object straight to
 * Helper.SerializeToJsonString, so unlike the request classes it carries no JsonProperty
 * attributes and its lower-case property names stand as written. Every string starts empty and
 * every number starts at 0, so an unset field goes out as "" or 0 unless it was set to null.
 */
namespace ZenroTor.Model
{
    public class UploadDataInfo
    {
        private string _user_id = string.Empty;
        private string _appid = string.Empty;
        private string _soft_chinese_desc = string.Empty;
        private string _app_version = string.Empty;
        private string _language = string.Empty;
        private string _ip = string.Empty;
        private string _function_mode = string.Empty;
        private string _function_point = string.Empty;
        private string _product_line_name = string.Empty;
        private string _product_name = string.Empty;
        private string _param_version = string.Empty;
        private string _soft_version = string.Empty;
        private string _describe = string.Empty;

        /// <summary>
        /// Repeats the defaults of the field initializers and also zeroes the auto-properties
        /// product_line_code, product_code and use_time_stamp.
        /// </summary>
        public UploadDataInfo()
        {
            _user_id = string.Empty;
            _appid = string.Empty;
            _soft_chinese_desc = string.Empty;
            _app_version = string.Empty;
            _language = string.Empty;
            _ip = string.Empty;
            _function_mode = string.Empty;
            _function_point = string.Empty;
            product_line_code = 0;
            _product_line_name = string.Empty;
            product_code = 0;
            _product_name = string.Empty;
            _param_version = string.Empty;
            _soft_version = string.Empty;
            _describe = string.Empty;
            use_time_stamp = 0;
        }

        public string user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        public string appid
        {
            get { return _appid; }
            set { _appid = value; }
        }

        public string soft_chinese_desc
        {
            get { return _soft_chinese_desc; }
            set { _soft_chinese_desc = value; }
        }

        public string app_version
        {
            get { return _app_version; }
            set { _app_version = value; }
        }

        public string language
        {
            get { return _language; }
            set { _language = value; }
        }

        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public string function_mode
        {
            get { return _function_mode; }
            set { _function_mode = value; }
        }

        public string function_point
        {
            get { return _function_point; }
            set { _function_point = value; }
        }

        /// <summary>
        /// A numeric code kept next to its name in product_line_name; both are sent.
        /// </summary>
        public int product_line_code { get; set; }

        public string product_line_name
        {
            get { return _product_line_name; }
            set { _product_line_name = value; }
        }

        public int product_code { get; set; }

        public string product_name
        {
            get { return _product_name; }
            set { _product_name = value; }
        }

        public string param_version
        {
            get { return _param_version; }
            set { _param_version = value; }
        }

        public string soft_version
        {
            get { return _soft_version; }
            set { _soft_version = value; }
        }

        public string describe
        {
            get { return _describe; }
            set { _describe = value; }
        }

        /// <summary>
        /// Unsigned 64-bit, so it cannot hold a negative value; the unit is whatever the code
        /// filling it uses.
        /// </summary>
        public ulong use_time_stamp { get; set; }
    }
}
