/*
 * A console host that builds one FenleZo whose callback prints each posted message, file size,
 * progress step and completion flag, then runs the single operation named by the first argument
 * and prints its result. With no arguments or an unknown command it prints the usage line and
 * exits with 2.
 */
using System;
using System.IO;
using ZenroTor;
using ZenroTor.Interface1;
using ZenroTor.Model;

namespace Example
{
    /// <summary>
    /// A host program: prints what the library posts back.
    /// </summary>
    class PrintingCallback : IDownLoadMessageCallback
    {
        public void PostMessageString(string message) { Console.WriteLine("message: " + message); }

        public void PostFileSize(long lFileSize) { Console.WriteLine("size: " + lFileSize); }

        public void PostCurrentLength(long lStepLength) { Console.WriteLine("progress: " + lStepLength); }

        public void PostDownLoadCompleted(bool isCompleted) { Console.WriteLine("completed: " + isCompleted); }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            var fenleZo = new FenleZo(new PrintingCallback());
            // With no arguments the empty string matches no case and falls through to the usage
            // line.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "login":
                    Console.WriteLine(fenleZo.Login());
                    return 0;
                case "get":
                    Console.WriteLine(fenleZo.DoGet(args[1]));
                    return 0;
                case "post":
                    Console.WriteLine(fenleZo.DoPost(args[1]));
                    return 0;
                case "upload":
                    Console.WriteLine(fenleZo.Upload(new UploadDataInfo { user_id = args[1], function_point = args[2] }));
                    return 0;
                case "download":
                    // The parent folder of the output path is created before the call. For
                    // example, "out/pkg" creates "out". The download test shows the file is then
                    // written to that path plus ".7z".
                    string folder = Path.GetDirectoryName(Path.GetFullPath(args[2]));
                    Directory.CreateDirectory(folder);
                    Console.WriteLine(fenleZo.DownLoad(new DownloadDataInfo { DownloadUrl = args[1], OutputFolder = args[2] }));
                    return 0;
            }
            Console.WriteLine("usage: login | get URL | post URL | upload USER_ID FUNCTION_POINT | download URL OUTPUT");
            return 2;
        }
    }
}
