/*
 * Plain data holder for an update check: package and version start as empty strings, platform
 * starts at 0, and all three can be set freely.
 */
namespace ZenroTor.Model
{
    public class CheckUpdateDataInfo
    {
        private string _package = string.Empty;
        private string _version = string.Empty;
        public CheckUpdateDataInfo()
        {
            _package = string.Empty;
            _version = string.Empty;
        }
        public string package
        {
            get { return _package; }
            set { _package = value; }
        }
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
        public int platform { get; set; }
    }
}
