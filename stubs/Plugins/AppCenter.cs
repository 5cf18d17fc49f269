// Stand-in for Microsoft.AppCenter (+ Analytics, Crashes, Distribute): the phone sends no telemetry, nothing is recorded.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        None
    }

    public static class AppCenter
    {
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        public static void Start(string appSecret, params Type[] services)
        {
        }
    }

    public static class AppCenterLog
    {
        public static void Debug(string tag, string message)
        {
        }

        public static void Info(string tag, string message)
        {
        }

        public static void Warn(string tag, string message)
        {
        }

        public static void Error(string tag, string message)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public delegate void FailedToSendErrorReportEventHandler(object sender, FailedToSendErrorReportEventArgs e);

    public static class Crashes
    {
        /// <summary>Never raised: no report is ever sent.</summary>
        public static event FailedToSendErrorReportEventHandler FailedToSendErrorReport;

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
        }

        public static Task<bool> HasCrashedInLastSessionAsync() => Task.FromResult(false);

        public static Task<ErrorReport> GetLastSessionCrashReportAsync() => Task.FromResult<ErrorReport>(null);
    }

    public class FailedToSendErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; set; }

        public object Exception { get; set; }
    }

    public class ErrorReport
    {
        public string StackTrace { get; set; }

        public iOSErrorDetails iOSDetails { get; set; }

        public AndroidErrorDetails AndroidDetails { get; set; }
    }

    public class iOSErrorDetails
    {
        public string ExceptionName { get; set; }

        public string ExceptionReason { get; set; }

        public string Signal { get; set; }

        public long AppProcessIdentifier { get; set; }
    }

    public class AndroidErrorDetails
    {
        public string StackTrace { get; set; }
    }
}

namespace Microsoft.AppCenter.Distribute
{
    public static class Distribute
    {
        public static void DisableAutomaticCheckForUpdate()
        {
        }
    }
}
