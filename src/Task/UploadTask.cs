/*
 * Sends one UploadDataInfo record as JSON to a fixed statistics endpoint and reports whether the
 * server accepted it. The reply is parsed with the login parser, since only its status fields are
 * needed, and success means errCode "0" with errMsg "ok". Execute returns that result as a boxed
 * bool. The error text is worked out but not returned, and the callback is never called.
 */
using System.Threading;
using ZenroTor.Communication;
using ZenroTor.Communication.Data;
using ZenroTor.Communication.DataParser;
using ZenroTor.Interface1;
using ZenroTor.Model;
using ZenroTor.Utility;

namespace ZenroTor.Task
{
    class UploadTask
        : ITask
    {
        #region Private Member

        private readonly ManualResetEvent _event = new ManualResetEvent(false);

        private IMessageCallback _callback;

        #endregion

        #region Public Method

        public object Execute(object parameter)
        {
            return Upload(parameter);
        }

        public void SetCallback(IMessageCallback callback)
        {
            _callback = callback;
        }

        #endregion

        #region Private Method

        private bool Upload(object parameter)
        {
            // A null parameter passes the cast and returns false; any other type throws
            // InvalidCastException.
            UploadDataInfo uploadDataInfo = (UploadDataInfo)parameter;
            if (uploadDataInfo == null)
            {
                return false;
            }

            string errorMessage;
            // The error message is dropped here; only the bool reaches the caller.
            return CheckUploadDataInfo(uploadDataInfo, out errorMessage);
        }

        private bool CheckUploadDataInfo(UploadDataInfo uploadDataInfo, out string errorMessage)
        {
            errorMessage = "";
            if (uploadDataInfo == null)
            {
                return false;
            }

            bool flag = false;


            //Serialize into json string
            string postData = Helper.SerializeToJsonString(uploadDataInfo);

            //Post to server
            HttpClient httpClient = new HttpClient();

            string responseString;
            // DoJsonPost returns false, with the exception text in responseString, on any network
            // or HTTP error.
            if (httpClient.DoJsonPost("http://stats.example:8000/report/stats/drive-work-shop/report", postData, out responseString))
            {
                //parse web server 
                IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeLogin);
                if (dataParser != null)
                {
                    LogResponseInfo res = (LogResponseInfo)dataParser.ParseResponseString(responseString);
                    if (res != null)
                    {
                        if (res.IsErrorResponse())
                        {
                            errorMessage = res.ErrMsg;
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                }
            }
            else
            {
                errorMessage = responseString;
            }


            // False on a transport failure, an unparsed reply or an error status.
            return flag;
        }
        #endregion
    }
}
