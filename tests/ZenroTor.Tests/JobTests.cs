using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;
using ZenroTor.Model;
using ZenroTor.Task;

namespace ZenroTor.Tests
{
    /// <summary>
    /// Binds to StandInCollection, so xUnit passes one shared StandIn to the constructor and does
    /// not run the tests in this collection in parallel.
    /// </summary>
    [Collection("stand-in")]
    public class JobTests
    {
        private readonly StandIn _standIn;
        private readonly Recorder _recorder = new Recorder();
        private readonly FenleZo _fenleZo;

        public JobTests(StandIn standIn)
        {
            _standIn = standIn;
            // xUnit builds a new instance for each test, so every test starts with an empty
            // Recorder.
            _fenleZo = new FenleZo(_recorder);
        }

        /// <summary>
        /// Invokes the private CheckLoginDataInfo through reflection. The two trailing slots of
        /// args receive its out values, giving an array of the success flag, the resulting
        /// LoginDataInfo and the message.
        /// </summary>
        private object[] CheckLogin(string userId, string password)
        {
            // LoginTask.Login opens the WPF window first; this is the exchange it runs on the window's answer.
            var task = new LoginTask();
            task.SetCallback(_recorder);
            var loginDataInfo = new LoginDataInfo { UserId = userId, Password = password, UserType = UserType.UserTypeADDomain };
            var args = new object[] { loginDataInfo, null, null };
            bool signedIn = (bool)typeof(LoginTask).GetMethod("CheckLoginDataInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(task, args);
            return new object[] { signedIn, args[1], args[2] };
        }

        [Fact]
        public void Login_signs_in_with_an_encrypted_password_and_shows_a_refusal()
        {
            // The lower bound is set back one second because the request timestamp drops fractions
            // of a second. A call at 10:00:00.700 is logged as "10:00:00", which still falls after
            // the bound of 09:59:59.700.
            DateTime before = DateTime.Now.AddSeconds(-1);
            object[] answer = CheckLogin("张三", "secret");
            DateTime after = DateTime.Now;
            // On failure, the message from the third slot becomes the assertion text.
            Assert.True((bool)answer[0], (string)answer[2]);
            var result = (LoginDataInfo)answer[1];
            Assert.Matches("^[0-9a-f]{32}$", result.SID);
            Assert.Equal("张三", result.UserName);
            // Exactly one message is expected: the "request string:" prefix followed by the JSON
            // request, in which userPwd appears as six asterisks.
            var request = JObject.Parse(_recorder.Messages.Single().Substring("request string:".Length));
            Assert.Equal("2", (string)request["userType"]);
            Assert.Equal("******", (string)request["userPwd"]);
            DateTime timestamp = DateTime.ParseExact((string)request["timestamp"], "yyyy-MM-dd HH:mm:ss", null);
            Assert.InRange(timestamp, before, after);

            // An empty user id is refused with no result and a fixed message.
            answer = CheckLogin("", "secret");
            Assert.False((bool)answer[0]);
            Assert.Null(answer[1]);
            Assert.Equal("user name and password are required", answer[2]);
        }

        [Fact]
        public void Upload_posts_the_report()
        {
            Assert.True(_fenleZo.Upload(new UploadDataInfo { user_id = "u1", function_point = "open" }));
            var report = JObject.Parse(File.ReadLines(Path.Combine(_standIn.Folder, "reports.jsonl")).Last());
            Assert.Equal("u1", (string)report["user_id"]);
            Assert.Equal("open", (string)report["function_point"]);

            Assert.False(_fenleZo.Upload(null));

            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Routes the request to loopback port 1 instead of the running process, expecting
            // false rather than an exception. The finally block restores the fixture's proxy so
            // later tests in the collection still reach it.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                Assert.False(_fenleZo.Upload(new UploadDataInfo { user_id = "u1", function_point = "open" }));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void DoGet_gives_the_body_or_an_error_message()
        {
            File.WriteAllText(Path.Combine(_standIn.Folder, "hello.txt"), "hello");
            Assert.Equal("hello", _fenleZo.DoGet("http://files.example/hello.txt"));
            // A missing file gives an empty string and posts exactly "error string:", after the
            // body "hello" that the first call posted.
            Assert.Equal("", _fenleZo.DoGet("http://files.example/missing.txt"));
            Assert.Equal(new[] { "hello", "error string:" }, _recorder.Messages);
        }

        [Fact]
        public void DoPost_tells_whether_a_response_came()
        {
            File.WriteAllText(Path.Combine(_standIn.Folder, "posted.txt"), "posted");
            Assert.True(_fenleZo.DoPost("http://files.example/posted.txt"));
            Assert.Equal("posted", _recorder.Messages.Single());
            Assert.False(_fenleZo.DoPost("http://files.example/missing.txt"));
        }

        [Fact]
        public void DownLoad_saves_the_file_and_reports_size_progress_and_completion()
        {
            // 2,097,152 + 1000 = 2,098,152 bytes. The fixed seed 7 makes the content the same on
            // every run.
            var bytes = new byte[2 * 1024 * 1024 + 1000];
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(_standIn.Folder, "served.7z"), bytes);
            string output = Path.Combine(_standIn.Folder, "pkg");

            Assert.True(_fenleZo.DownLoad(new DownloadDataInfo { DownloadUrl = "http://files.example/served.7z", OutputFolder = output }));
            Assert.Equal(bytes, File.ReadAllBytes(output + ".7z"));
            Assert.Equal(bytes.Length, _recorder.FileSize);
            Assert.NotEmpty(_recorder.Progress);
            Assert.True(_recorder.Completed);

            // Reuses the same Recorder, so Completed must be overwritten with false. Assert.False
            // fails if the value is still null.
            _fenleZo.DownLoad(new DownloadDataInfo { DownloadUrl = "http://files.example/missing.7z", OutputFolder = output });
            Assert.False(_recorder.Completed);
        }
    }
}
