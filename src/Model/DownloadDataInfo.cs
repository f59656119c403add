/*
 * Carries a download's source URL and output folder as plain settable properties, with no
 * validation.
 */
namespace ZenroTor.Model
{
    public class DownloadDataInfo
    {
        public DownloadDataInfo()
        {
        }

        public string DownloadUrl
        {
            get;
            set;
        }

        public string OutputFolder
        {
            get;
            set;
        }

    }
}
