/*
 * Writes each trace call as one line to standard output. All public methods funnel into the static
 * Log helper. Error variants first put the exception type name in front of the message or append
 * the exception text, and TraceEvent passes its level through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UMappe.Diagnostics
{
    public class ConsoleTraceListener : ITraceListener
    {
        public void TraceDebug(string message, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.DEBUG, message, props);
        }

        public void TraceInformation(string message, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.INFO, message, props);
        }

        public void TraceError(string message, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null)
        {
            // The enum name goes in front, so a type T with message "m" logs "T: m".
            message = exceptionType + ": " + message;
            Log(TraceEvents.ERROR, message, props);
        }

        public void TraceError(Exception e, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.ERROR, e.ToString(), props);
        }

        public void TraceError(string message, Exception e, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null)
        {
            message = exceptionType + ": " + message;
            // The exception's ToString follows the message with no separator; a null exception
            // formats as empty text.
            Log(TraceEvents.ERROR, string.Format("{0}{1}", message, e), props);
        }

        public void TraceWarning(string message, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.WARN, message, props);
        }

        public void TraceEvent(TraceEvents eventType, string message, Dictionary<string, string> props = null)
        {
            Log(eventType, message, props);
        }

        private static void Log(TraceEvents traceEvent, string message, Dictionary<string, string> props = null)
        {
            // Without properties the line holds only level and message, e.g. "TRACE INFO: hello".
            if (props == null)
            {
                System.Console.WriteLine($"TRACE {traceEvent}: {message}");
                return;
            }

            // With props {a=1} the line reads "TRACE INFO: hello props: Tracing output:  a=1"; an
            // empty dictionary leaves only the seed text.
            string propertyString = props.Aggregate("Tracing output: ", (str, kvp) => str + " " + kvp.Key + "=" + kvp.Value);
            System.Console.WriteLine($"TRACE {traceEvent}: {message} props: {propertyString}");
        }
    }
}
