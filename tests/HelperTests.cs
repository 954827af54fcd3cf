using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Shared.Common.Enums;
using Shared.Common.Utilities;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        /// <summary>
        /// ToDescriptionString gives the DescriptionAttribute text, or the member name where there
        /// is none.
        /// </summary>
        private enum Described
        {
            [System.ComponentModel.Description("Scanner is on")] Running,
            Plain
        }

        [Fact]
        public void ExceptionDetailsNameTheInnermostExceptionWithoutTheUserName()
        {
            // Details must replace the current user name with %USERNAME%. They name only the
            // innermost exception, and its line ends in "\n".
            var path = "/home/" + Environment.UserName + "/offer.exe";
            var details = new ExceptionHandler().GetExceptionDetails(new Exception("outer", new IOException("cannot open " + path)));

            Assert.StartsWith("System.IO.IOException: cannot open /home/%USERNAME%/offer.exe\n", details);
            Assert.DoesNotContain("outer", details);
        }

        [Fact]
        public void WebExceptionDetailsGiveTheStatusCodeAndBodyOfAnHttpError()
        {
            using (var server = new TestServer())
            {
                // WebClient throws WebException on the 404 that the test server gives for an
                // unknown file, with the body "missing".
                var exception = Assert.Throws<WebException>(() => new WebClient().DownloadString(server.Url + "nothing"));
                new ExceptionHandler().GetWebExceptionDetails(exception, out var statusCode, out var message, out var details, out var body);

                Assert.Equal(404, statusCode);
                Assert.Equal("missing", body);
                Assert.Equal(exception.Message, message);
                Assert.StartsWith("System.Net.WebException: ", details);
            }
        }

        [Fact]
        public void EnumsParseIgnoringCaseAndDescribeThemselves()
        {
            var enumHelper = new EnumHelper();

            // The match ignores case, and the default Hours is not used on success.
            Assert.True(enumHelper.ConvertToEnum("days", DateTimeValueTypeEnum.Hours, out var unit, out var error));
            Assert.Equal(DateTimeValueTypeEnum.Days, unit);
            Assert.Null(error);

            // On failure the default comes back in unit, and the ArgumentException is returned
            // rather than thrown.
            Assert.False(enumHelper.ConvertToEnum("fortnights", DateTimeValueTypeEnum.Hours, out unit, out error));
            Assert.Equal(DateTimeValueTypeEnum.Hours, unit);
            Assert.IsType<ArgumentException>(error);

            Assert.Equal("Scanner is on", Described.Running.ToDescriptionString());
            Assert.Equal("Plain", Described.Plain.ToDescriptionString());
        }

        [Fact]
        public void DatesConvertToTimestampsAndAddEachUnit()
        {
            var converter = new DateTimeConverter();
            var date = new DateTime(2020, 1, 31, 10, 0, 0);

            // 1580464800 is this date taken as UTC: 1577836800 for 2020-01-01 plus 30 days and 10
            // hours. It holds only where no local offset is applied.
            Assert.Equal(1580464800, converter.GetTotalSeconds(date));
            Assert.Equal(date, converter.GetDateTime(1580464800));
            Assert.Equal(date.AddSeconds(2), converter.Add(date, 2, DateTimeValueTypeEnum.Seconds));
            Assert.Equal(date.AddMinutes(2), converter.Add(date, 2, DateTimeValueTypeEnum.Minutes));
            Assert.Equal(date.AddHours(2), converter.Add(date, 2, DateTimeValueTypeEnum.Hours));
            Assert.Equal(date.AddDays(2), converter.Add(date, 2, DateTimeValueTypeEnum.Days));
            // Two weeks is 14 days.
            Assert.Equal(date.AddDays(14), converter.Add(date, 2, DateTimeValueTypeEnum.Weeks));
            // 31 January plus a month is clamped to 29 February in the leap year 2020.
            Assert.Equal(new DateTime(2020, 2, 29, 10, 0, 0), converter.Add(date, 1, DateTimeValueTypeEnum.Months));
            Assert.Equal(date.AddYears(-1), converter.Add(date, -1, DateTimeValueTypeEnum.Years));
            // Times is a count, not a span, so the date comes back unchanged.
            Assert.Equal(date, converter.Add(date, 2, DateTimeValueTypeEnum.Times));
        }

        [Fact]
        public void DownloaderFetchesAFileWithProgressAndReportsAMissingOne()
        {
            using (var server = new TestServer())
            {
                // The file is 50000 × 6 = 300000 bytes, and the last progress report must give all
                // of them.
                var content = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("offer ", 50000)));
                server.Files["offer.bin"] = content;
                // Removed so the downloader has to create the folder.
                var folder = Path.Combine(Path.GetTempPath(), "downloader-test");
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
                string completed = null, failed = null;
                long received = 0;

                new FileDownloaderBuilder<string>().Build("token", server.Url + "offer.bin", Path.Combine(folder, "offer.bin"),
                    token => completed = token,
                    (token, percent, total, bytes) => received = bytes,
                    (token, exception) => failed = token).DownloadFile();

                Assert.Equal("token", completed);
                Assert.Null(failed);
                Assert.Equal(content.Length, received);
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(folder, "offer.bin")));

                completed = null;
                // A null progress callback must be accepted. A 404 calls only the failure
                // callback, with the same token.
                new FileDownloaderBuilder<string>().Build("token", server.Url + "none.bin", Path.Combine(folder, "none.bin"),
                    token => completed = token, null, (token, exception) => failed = token).DownloadFile();

                Assert.Null(completed);
                Assert.Equal("token", failed);
            }
        }

        [Fact]
        public void FuncResultIsReadFromItsAsyncResult()
        {
            Func<int, int> twice = value => value * 2;

            // Delegate BeginInvoke runs on .NET Framework and Mono; .NET Core throws
            // PlatformNotSupportedException. 21 × 2 gives 42.
            Assert.Equal(42, FuncHelper.Instance.GetFuncResult<int, int>(twice.BeginInvoke(21, null, null)));
        }
    }
}
