/*
 * Turns one JSON page of a multi-page account export into an AccountSegment. Newtonsoft.Json fills
 * AccountSegmentJsonData, whose DataMember names match the JSON keys. AccountSegmentMarshaller
 * then copies each field onto AccountSegment, mapping Page to CurrentPageNumber, NumPages to
 * NumberOfPages and TimeStamp to Timestamp. Malformed JSON is logged rather than thrown, and the
 * caller gets an empty AccountSegment, which AccountSegmentValidator then reports as failing.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UMappe.Services.AccountImporter
{
    /// <summary>
    /// Holds one page after parsing. The setters store values unchecked, so any rule about page
    /// numbers or required strings is enforced only by AccountSegmentValidator.
    /// </summary>
    public class AccountSegment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _CurrentPageNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _NumberOfPages;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Timestamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Version;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Salt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _IV;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Padding;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Data;

        public int CurrentPageNumber
        {
            get => _CurrentPageNumber;
            set => _CurrentPageNumber = value;
        }

        public int NumberOfPages
        {
            get => _NumberOfPages;
            set => _NumberOfPages = value;
        }

        public string Timestamp
        {
            get => _Timestamp;
            set => _Timestamp = value;
        }

        public string Version
        {
            get => _Version;
            set => _Version = value;
        }

        public string Salt
        {
            get => _Salt;
            set => _Salt = value;
        }

        public string IV
        {
            get => _IV;
            set => _IV = value;
        }

        public string Tag
        {
            get => _Tag;
            set => _Tag = value;
        }

        public string Padding
        {
            get => _Padding;
            set => _Padding = value;
        }

        public string Data
        {
            get => _Data;
            set => _Data = value;
        }
    }

    /// <summary>
    /// Json.NET honours the DataContract and DataMember names, so these fields bind to keys such as
    /// "NumPages" and "TimeStamp". A key absent from the JSON leaves an int at 0 and a string at
    /// null.
    /// </summary>
    [DataContract()]
    public class AccountSegmentJsonData
    {
        [DataMember(Name = "Data")] 
        public string Data;

        [DataMember(Name = "IV")] 
        public string IV;

        [DataMember(Name = "NumPages")] 
        public int NumPages;

        [DataMember(Name = "Padding")] 
        public string Padding;

        [DataMember(Name = "Page")] 
        public int Page;

        [DataMember(Name = "Salt")] 
        public string Salt;

        [DataMember(Name = "Tag")] 
        public string Tag;

        [DataMember(Name = "TimeStamp")] 
        public string TimeStamp;

        [DataMember(Name = "Version")] 
        public string Version;
    }

    public static class AccountSegmentMarshaller
    {
        /// <summary>
        /// Returns an AccountSegment even when parsing fails, so callers must validate the result
        /// instead of checking it for null.
        /// </summary>
        public static AccountSegment Marshall(string json)
        {
            AccountSegmentJsonData jsonData;
            try
            {
                // A JsonException, such as one from truncated or non-JSON text, goes to the catch
                // below. JSON that is just the literal null deserializes to null without throwing,
                // and the null check below handles it.
                jsonData = JsonConvert.DeserializeObject<AccountSegmentJsonData>(json);
            }
            catch (JsonException ex)
            {
                // Records only the exception's message, source and stack trace, then carries on
                // with a null result instead of rethrowing.
                UMappe.Diagnostics.Trace.TraceInformation("Account Import Failed", new Dictionary<string, string> { { "Message", ex.Message }, { "Source", ex.Source }, { "StackTrace", ex.StackTrace } });
                jsonData = null;
            }

            // The fallback has page 0 of 0 and null strings. Passed to AccountSegmentValidator, it
            // yields IncompleteSegment and NumberOfSegmentsInvalid.
            return jsonData != null ? new AccountSegment
            {
                CurrentPageNumber = jsonData.Page,
                NumberOfPages = jsonData.NumPages,
                Timestamp = jsonData.TimeStamp,
                Version = jsonData.Version,
                Salt = jsonData.Salt,
                IV = jsonData.IV,
                Tag = jsonData.Tag,
                Padding = jsonData.Padding,
                Data = jsonData.Data
            } : new AccountSegment();
        }
    }
}
