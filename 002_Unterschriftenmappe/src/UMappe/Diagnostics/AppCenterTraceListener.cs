/*
 * Routes trace calls to App Center. Every level is written to the App Center log under one fixed
 * tag. Debug, information and warning calls also become Analytics events, while error calls become
 * Crashes error reports instead of events. Properties travel as string dictionaries, and the
 * static Log helper flattens them into the log text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace UMappe.Diagnostics
{
    public class AppCenterTraceListener : ITraceListener
    {
        public void TraceDebug(string message, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.DEBUG, message, props);
            TraceEvent(TraceEvents.DEBUG, message, props);
        }

        public void TraceInformation(string message, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.INFO, message, props);
            TraceEvent(TraceEvents.INFO, message, props);
        }

        public void TraceError(string message, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.ERROR, message, props);
            // A null message is replaced by a fixed fallback text before the exception is built,
            // and CustomException puts the exception type name in front of that text.
            Crashes.TrackError(new CustomException(message ?? "Fehlermeldung fehlt", exceptionType), props);
        }

        public void TraceError(Exception e, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.ERROR, e.Message, props);
            Crashes.TrackError(e, props);
        }

        public void TraceError(string message, Exception e, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null)
        {
            // The exception text and stack trace go in first; with a null exception both values
            // are null.
            Dictionary<string, string> p = new Dictionary<string, string>
            {
                { "error", e?.ToString() },
                { "stackTrace", e?.StackTrace }
            };

            if (props != null)
            {
                // Caller entries whose key is already present, such as "error", are skipped, so
                // Add cannot throw on a duplicate key.
                foreach (KeyValuePair<string, string> item in props.Where(kv => !p.ContainsKey(kv.Key)))
                {
                    p.Add(item.Key, item.Value);
                }
            }

            Log(TraceEvents.ERROR, message, p);
            // The crash report gets the caller's own props, while the merged dictionary only
            // reaches the log line above.
            Crashes.TrackError(new CustomException(message ?? "Fehlermeldung fehlt", e, exceptionType), props);
        }

        public void TraceWarning(string message, Dictionary<string, string> props = null)
        {
            Log(TraceEvents.WARN, message, props);
            TraceEvent(TraceEvents.WARN, message, props);
        }

        public void TraceEvent(TraceEvents eventType, string message, Dictionary<string, string> props = null)
        {
            // The event name joins level and message, for example WARN with "Timeout" gives
            // "TraceEvent-WARN: Timeout".
            Analytics.TrackEvent("TraceEvent-" + eventType.ToString() + ": " + message, props);
        }

        private static void Log(TraceEvents traceEvent, string message, Dictionary<string, string> props = null)
        {
            if (props != null)
            {
                // Seed and separator stack up: message "x" with props {a=1} becomes "x :  :  a=1".
                string propertyString = props.Aggregate(" : ", (str, kvp) => str + " " + kvp.Key + "=" + kvp.Value);
                message = message + " : " + propertyString;
            }

            switch (traceEvent)
            {
                case TraceEvents.INFO:
                    AppCenterLog.Info("BankingApp", message);
                    return;
                case TraceEvents.WARN:
                    AppCenterLog.Warn("BankingApp", message);
                    return;
                case TraceEvents.ERROR:
                    AppCenterLog.Error("BankingApp", message);
                    return;
                // DEBUG and any enum value without its own case are logged at debug level.
                default:
                    AppCenterLog.Debug("BankingApp", message);
                    return;
            }
        }
    }
}
