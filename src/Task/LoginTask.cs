/*
 * Runs an interactive login. Execute blocks the caller while a separate STA thread shows the login
 * window, sends the entered credentials to the server, stores the outcome and then signals a wait
 * handle. The request is built as a signed LoginRequestInfo and serialized. It is echoed to the
 * callback with the password masked, posted with HttpClient.DoPost and parsed into a
 * LogResponseInfo. The caller gets a filled LoginDataInfo on success and null when the dialog is
 * cancelled or the login fails; failures are also shown in a message box.
 */
using System;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenroTor.Communication;
using ZenroTor.Communication.Data;
using ZenroTor.Communication.DataParser;
using ZenroTor.Interface1;
using ZenroTor.Model;
using ZenroTor.Utility;
using ZenroTor.Window;

namespace ZenroTor.Task
{
    class LoginTask
        : ITask
    {
        #region Private Member

        /// <summary>
        /// Written by the worker thread and read by Login after the event is set.
        /// </summary>
        private LoginDataInfo _result;

        private bool _manualFlag;

        private IMessageCallback _callback;

        /// <summary>
        /// Set by ThreadProc once _result is stored, which releases Login.
        /// </summary>
        private readonly ManualResetEvent _event = new ManualResetEvent(false);

        #endregion

        #region Public Method

        public object Execute(object parameter)
        {
            return Login();
        }

        public void SetCallback(IMessageCallback callback)
        {
            _callback = callback;
        }

        #endregion

        #region Private Method

        private LoginDataInfo Login()
        {
            _result = null;
            _manualFlag = true;

            // A background thread does not keep the process alive; STA is needed because the
            // window and the message box require a single-threaded apartment.
            Thread thread = new Thread(ThreadProc) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            _event.Reset();
            // Blocks the calling thread, with no timeout, until ThreadProc finishes.
            WaitHandle.WaitAny(new WaitHandle[] { _event });

            return _result;
        }

        private void ThreadProc(object parameter)
        {
            LoginDataInfo loginDataInfo = null;
 
            LoginWindow loginWindow = new LoginWindow();
            // ShowDialog returns a nullable bool, so only an explicit true counts; false or null
            // leaves the result null.
            if (loginWindow.ShowDialog() == true)
            {
                LoginDataInfo logDataInfo = loginWindow.GetLoginInfo();
                string errStr;
                if (!this.CheckLoginDataInfo(logDataInfo, out loginDataInfo, out errStr))
                {
                    // The text can be empty when the failure carried no message, e.g. when the
                    // reply could not be parsed.
                    System.Windows.Forms.MessageBox.Show(errStr);
                }
            }
  
            // Stored before the event is set, so Login reads the final value.
            _result = loginDataInfo;
            _event.Set();
        }


        private object ConvertToLoginRequestInfo(LoginDataInfo loginDataInfo)
        {
            string userName = loginDataInfo.UserId;

            string userType=string.Empty;
            // AD domain maps to "2" and platform to "1"; any other value sends an empty userType.
            switch(loginDataInfo.UserType)
            {
                case UserType.UserTypeADDomain:
                    userType="2";   
                    break;
                case UserType.UserTypePlatform:
                    userType = "1";
                    break;
            }

            // The password is passed in plain text; the LoginRequestInfo constructor encrypts and
            // signs it.
            return new LoginRequestInfo(userName, loginDataInfo.Password, userType);
        }


        private bool CheckLoginDataInfo(LoginDataInfo loginDataInfo, out LoginDataInfo result, out string errorMessage)
        {
            errorMessage = "";
            result = null;
            if (loginDataInfo == null)
            {
                return false;
            }

            bool flag = false;

            //Convert to post data
            object objectRequest = ConvertToLoginRequestInfo(loginDataInfo);

            //Serialize into json string
            string postData = Helper.SerializeToJsonString(objectRequest);
            if (_callback != null)
            {
                // Only the logged copy is masked; postData itself is posted unchanged.
                JObject shownRequest = JObject.Parse(postData);
                shownRequest["userPwd"] = "******";
                string request= string.Format("request string:{0}", shownRequest.ToString(Formatting.None));
                _callback.PostMessageString(request);
            }

            //Post to server
            HttpClient httpClient = new HttpClient();


            string responseString;
            // On a transport failure, responseString holds the exception message, which becomes
            // the error text.
            if (httpClient.DoPost(Constants.HttpUrl, postData, out responseString))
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
                            // The new object keeps the entered credentials and takes SID and the
                            // display name from the reply's data; UserName comes from the reply's
                            // name field, not from userName.
                            result = new LoginDataInfo();
                            result.UserId = loginDataInfo.UserId;
                            result.Password = loginDataInfo.Password;
                            result.UserType = loginDataInfo.UserType;

                            result.SID = res.Data.Sid;
                            result.UserName = res.Data.Name;

                            flag = true;
                        }
                    }
                }
            }
            else
            {
                errorMessage = responseString;
            }


            // True only when the reply parsed and reported success.
            return flag;
        }
        #endregion
    }
}
