/*
 * Exception whose payload is an integer error code from FKPExceptionCodes, optionally wrapping the
 * exception that caused it.
 */
using System;

namespace UMappe.Services.FKP
{
    public class FKPException : Exception
    {
        public int Code { get; }

        public FKPException(int code)
        {
            Code = code;
        }

        public FKPException(int code, Exception innerException) : base(string.Empty, innerException)
        {
            Code = code;
        }
    }
}
