/*
 * Thin wrapper over HttpWebRequest for form POST, JSON POST and GET. Each instance keeps one
 * cookie container that its two POST methods share, so cookies set by one reply go out with later
 * POSTs on the same instance; DoGet does not use it. The POST methods report failure through their
 * bool result and put the exception message in the out string, while DoGet returns an empty string
 * on failure. Replies are decoded as UTF-8.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ZenroTor.Communication
{
    class HttpClient
    {
        public bool DoPost(string url, string postDataStr, out string recvDataStr)
        {
            recvDataStr = string.Empty;

            bool result = true;
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                // The length is counted in the same gb2312 encoding the writer below uses, so the
                // header and the body agree.
                req.ContentLength = Encoding.GetEncoding("gb2312").GetByteCount(postDataStr);
                req.CookieContainer = _cookie;

                req.Headers.Add("Platform", "pc");
                req.Headers.Add("APP-Version", "0.9.0");
                req.Headers.Add("SystemVersion", "23");
                req.Headers.Add("Model", "Dell");

                Stream requestStream = req.GetRequestStream();
                StreamWriter requestWriter = new StreamWriter(requestStream, Encoding.GetEncoding("gb2312"));
                requestWriter.Write(postDataStr);
                // Closing the writer flushes and closes the request stream; the body must be
                // complete before GetResponse is called.
                requestWriter.Close();

                // Error status codes surface here as a WebException and end in the catch block.
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();

                // The request's container already receives the reply's cookies; this copies the
                // ones for the reply URI into resp.Cookies.
                resp.Cookies = _cookie.GetCookies(resp.ResponseUri);

                Stream response = resp.GetResponseStream();
                if (response != null)
                {
                    StreamReader responseReader = new StreamReader(response, Encoding.GetEncoding("utf-8"));
                    recvDataStr = responseReader.ReadToEnd();

                    responseReader.Close();
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                // Callers such as LoginTask show this text as the error, so the out value is
                // either the reply body or an exception message, depending on the result.
                recvDataStr = ex.Message;
                result = false;
            }

            return result;
        }

        public bool DoJsonPost(string url, string postDataStr, out string recvDataStr)
        {
            recvDataStr = string.Empty;

            bool result = true;
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";

                // No ContentLength is set here; the body is written through a StreamWriter with
                // its default encoding.
                req.ContentType = "application/json";

                req.CookieContainer = _cookie;

                using (StreamWriter requestWriter = new StreamWriter(req.GetRequestStream()))
                {
                    requestWriter.Write(postDataStr);
                }
                  
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();

                resp.Cookies = _cookie.GetCookies(resp.ResponseUri);

                Stream response = resp.GetResponseStream();
                if (response != null)
                {
                    StreamReader responseReader = new StreamReader(response, Encoding.GetEncoding("utf-8"));
                    recvDataStr = responseReader.ReadToEnd();

                    responseReader.Close();
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                recvDataStr = ex.Message;
                result = false;
            }

            return result;
        }

        public string DoGet(string url, string postDataStr)
        {
            string data = string.Empty;
            try
            {
                // "?" is added only when a query is given, e.g. (url, "a=1") gives "url?a=1" and
                // (url, "") leaves the URL as it is.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url + (postDataStr == "" ? "" : "?") + postDataStr);
                req.Method = "GET";
                req.ContentType = "text/html;charset=UTF-8";
                req.Headers.Add("Platform", "3");
                req.Headers.Add("device-id", "pc_user");
                req.Headers.Add("SystemVersion", "23");
                req.Headers.Add("Model", "Dell");

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                Stream response = resp.GetResponseStream();

                if (response != null)
                {
                    StreamReader sr = new StreamReader(response, Encoding.GetEncoding("utf-8"));
                    data = sr.ReadToEnd();
                    sr.Close();
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                // The error is only printed and data stays empty; GetTask treats an empty result
                // as an error either way.
                Console.WriteLine(ex.Message);
            }

            return data;
        }

        /// <summary>
        /// One per instance; the tasks shown create a new HttpClient for each call, so cookies last
        /// only for that call.
        /// </summary>
        private readonly CookieContainer _cookie = new CookieContainer();
    }
}
