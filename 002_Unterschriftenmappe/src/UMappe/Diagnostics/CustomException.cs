/*
 * Exception whose message starts with the CustomExceptionTypes value name and a colon, e.g. a
 * value T with "failed" gives "T: failed".
 */
using System;

namespace UMappe.Diagnostics
{
    public class CustomException : Exception
    {
        public CustomException() : base()
        {
        }

        public CustomException(string message, CustomExceptionTypes exceptionType) : base(exceptionType + ": " + message)
        {
        }

        public CustomException(string message, Exception innerException, CustomExceptionTypes exceptionType) : base(exceptionType + ": " + message, innerException)
        {
        }
    }
}
