/*
 * Sends each trace message to every listener in the shared static TraceListeners list. Each public
 * method wraps its arguments in a lambda, and ForEachListener runs it on the listeners in the
 * order they were added. With no listeners registered, calls do nothing.
 */
using System;
using System.Collections.Generic;

namespace UMappe.Diagnostics
{
	public static class Trace
	{
		/// <summary>
		/// Callers register listeners by adding them here. The order of addition is the order in
		/// which listeners are called.
		/// </summary>
		public static readonly List<ITraceListener> TraceListeners = new List<ITraceListener>();

		public static void TraceInformation(string message, Dictionary<string, string> props = null)
		{
			ForEachListener(tl => tl.TraceInformation(message, props));
		}

		public static void TraceError(string message, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null)
		{
			ForEachListener(tl => tl.TraceError(message, exceptionType, props));
		}

		public static void TraceError(Exception e, Dictionary<string, string> props = null)
		{
			ForEachListener(tl => tl.TraceError(e, props));
		}

		public static void TraceError(string message, Exception e, CustomExceptionTypes exceptionType, Dictionary<string, string> props = null)
		{
			ForEachListener(tl => tl.TraceError(message, e, exceptionType, props));
		}

		public static void TraceWarning(string message, Dictionary<string, string> props = null)
		{
			ForEachListener(tl => tl.TraceWarning(message, props));
		}

		public static void TraceEvent(TraceEvents eventType, string message, Dictionary<string, string> props = null)
		{
			ForEachListener(tl => tl.TraceEvent(eventType, message, props));
		}

		private static void ForEachListener(Action<ITraceListener> fn)
		{
			// If one listener throws, the exception leaves this loop, so later listeners do not
			// get that message.
			foreach (var tl in TraceListeners)
			{
				fn(tl);
			}
		}
	}
}
