/*
 * Downloads one file to disk and reports progress through an IDownLoadMessageCallback. Download
 * first probes the URL with GetFileMsg to learn the size and content type, and sends the size to
 * the callback. It then opens a second request and streams the body into a file whose name is the
 * output path plus an extension taken from the content type. Progress goes out roughly every
 * megabyte, and a final completion flag tells the caller whether the copy finished. SetCallback
 * must be called with an IDownLoadMessageCallback before Execute, because the callback is used
 * without a null check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZenroTor.Interface1;
using ZenroTor.Model;
using System.Net;

namespace ZenroTor.Task
{
    class DownLoadTask
        : ITask
    {
        private readonly ManualResetEvent _event = new ManualResetEvent(false);

        private IDownLoadMessageCallback _callback;

        public void SetCallback(IMessageCallback callback)
        {
            // The cast throws InvalidCastException for any other callback type.
            _callback = (IDownLoadMessageCallback)callback;
        }

        public object Execute(object parameter)
        {
            return Download(parameter);
        }

        public string Download(object parameter)
        {
            if (parameter == null)
            {
                // A null parameter returns at once without touching the callback.
                return "";
            }

            DownloadDataInfo downloadDataInfo = (DownloadDataInfo)parameter;
            string url = downloadDataInfo.DownloadUrl;
            string fileType;
            long fileLength;
            long receivedLength = 0;

            // If the probe fails, the length is 0 and the type is "wrongType", and the download
            // still goes ahead.
            GetFileMsg(url, out fileType, out fileLength);

            _callback.PostFileSize(fileLength);

            // The extension is appended to OutputFolder as given, e.g. "out/pkg" with "7z" gives
            // "out/pkg.7z".
            string savePath = downloadDataInfo.OutputFolder+ "." + fileType;
            FileStream fileStream = new FileStream(savePath, FileMode.Create);
            WebResponse webResponse = null;
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

                if (receivedLength > 0)   //已存在的大小  
                    httpWebRequest.AddRange((int)receivedLength);
                webResponse = httpWebRequest.GetResponse();
                Stream responseStream = webResponse.GetResponseStream();
                byte[] buffer = new byte[5120];
                //文件流大小计数器
                long curSize=0;
                //每隔1M左右向界面汇报一次
                long dtSize = 0; 
                int count = responseStream.Read(buffer, 0, buffer.Length);
                while (count > 0)
                {
                    curSize += count;
                    dtSize += count;
                    // With full 5120-byte reads, the count passes 1,048,576 on the 205th read
                    // (1,049,600 bytes); the running total is then reported and the counter starts
                    // again. The last chunk under a megabyte gets no separate progress report.
                    if (dtSize > 1024*1024)
                    {
                        _callback.PostCurrentLength(curSize);
                        dtSize = 0;
                    }
                    fileStream.Write(buffer, 0, count);
                    count = responseStream.Read(buffer, 0, buffer.Length);
                }
                fileStream.Close();
                responseStream.Close();

                // Sent only after the file and the response stream are closed.
                _callback.PostDownLoadCompleted(true);
            }
            catch (Exception)
            {
                // On any exception, the file stream and the response are closed and false is
                // reported; the method still returns "".
                _callback.PostDownLoadCompleted(false);
                fileStream.Close();
                if (webResponse != null)
                    webResponse.Close();
            }

            return "";
        }

        private static void GetFileMsg(string url,out string fileType,out long fileLength)
        {
            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse httpResp = (HttpWebResponse)httpReq.GetResponse();
                if(httpResp.StatusCode == HttpStatusCode.OK)
                {
                    // ContentLength is -1 when the server sends no length, and that value goes on
                    // to PostFileSize.
                    fileLength = httpResp.ContentLength;
                    fileType = httpResp.ContentType;
                    // Takes the text between "/" and the first ";", e.g.
                    // "application/x-7z-compressed" gives "x-7z-compressed", which becomes "7z",
                    // and "text/html; charset=utf-8" gives "html".
                    int start = fileType.IndexOf("/");
                    int end = fileType.IndexOf(";");
                    if (end == -1)
                        end = fileType.Length;
                    fileType = fileType.Substring(start + 1, end - start - 1);
                    if ("x-7z-compressed" == fileType)
                        fileType = "7z";

                    httpResp.Close();
                }else
                {
                    // Any status other than OK, or any exception below, gives length 0 and type
                    // "wrongType".
                    fileLength = 0;
                    fileType = "wrongType";
                    httpResp.Close();
                }
            }catch(Exception)
            {
                fileLength = 0;
                fileType = "wrongType";
            }
        }  
    }
}
