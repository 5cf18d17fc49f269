using System;
using System.Collections.Generic;

namespace UMappe.Diagnostics
{
    public interface ITraceListener
    {
        void TraceInformation(string message, Dictionary<string, string> props = null);
        void TraceError(string message, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null);
        void TraceError(Exception e, Dictionary<string, string> props = null);
        void TraceError(string message, Exception e, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null);
        void TraceWarning(string message, Dictionary<string, string> props = null);
        void TraceEvent(TraceEvents eventType, string message, Dictionary<string, string> props = null);
    }
}
