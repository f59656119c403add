/*
 * Runs a GET on the URL passed as the parameter through HttpClient.DoGet. If a callback is set, it
 * forwards the body, or an error line when the body is empty.
 */
using System.Threading;
using ZenroTor.Communication;
using ZenroTor.Interface1;


namespace ZenroTor.Task
{
    class GetTask
        : ITask
    {
        private readonly ManualResetEvent _event = new ManualResetEvent(false);

        private IMessageCallback _callback;

        public object Execute(object parameter)
        {
            HttpClient httpClient = new HttpClient();
            // The parameter must be a string holding the full URL, since no query is added.
            string url = (string)parameter;

            string recvDataStr=
                httpClient.DoGet(url, "");
            if (recvDataStr != "")
            {
                 if (_callback != null)
                 {
                     _callback.PostMessageString(recvDataStr);
                 }
            }
            else
            {
                 if (_callback != null)
                 {
                     // recvDataStr is always empty in this branch, so the message is just "error
                     // string:".
                     string message = string.Format("error string:{0}", recvDataStr);
                     _callback.PostMessageString(message);
                 }
            }

            // Returns the body, or "" on failure.
            return recvDataStr;
        }

        public void SetCallback(IMessageCallback callback)
        {
            _callback = callback;
        }
    }
}
