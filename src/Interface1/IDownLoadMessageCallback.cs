/*
 * Extends the message callback with download progress reports: total file size, a current length
 * value, and a completion flag.
 */
using ZenroTor.Model;
using ZenroTor.Utility;
using System.Security.Cryptography;


namespace ZenroTor.Interface1
{
    public interface IDownLoadMessageCallback:IMessageCallback
    {
        void PostFileSize(long lFileSize);
        void PostCurrentLength(long lStepLength);
        void PostDownLoadCompleted(bool isCompleted);
    }
}
