/*
 * Decodes an import string: Base64 text holding a zip archive whose first entry is UTF-8 JSON with
 * a "qr_content" object. The DataContract classes map the JSON's lowercase and German keys, such
 * as "bankzugang" and "kundenId", onto properties. TryGetImportData does the shape check, unzip
 * and deserialization in that order, and it reports every failure as false rather than throwing.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UMappe.Services.AccountImporter
{
    [DataContract()]
    public class FKPImportData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FKPImportDataContent _Content;

        /// <summary>
        /// Stays null if the JSON has no "qr_content" key at the top level.
        /// </summary>
        [DataMember(Name = "qr_content")]
        public FKPImportDataContent Content
        {
            get => _Content;
            set => _Content = value;
        }
    }

    [DataContract()]
    public class FKPImportDataContent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _OneTimePwd;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _OtpId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LoginUsername;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<FKPImportDataContentAccount> _Accounts;

        [DataMember(Name = "oneTimePwd")]
        public string OneTimePwd
        {
            get => _OneTimePwd;
            set => _OneTimePwd = value;
        }

        [DataMember(Name = "otpId")]
        public string OtpId
        {
            get => _OtpId;
            set => _OtpId = value;
        }

        [DataMember(Name = "loginUserName")]
        public string LoginUsername
        {
            get => _LoginUsername;
            set => _LoginUsername = value;
        }

        /// <summary>
        /// The JSON list of access entries, one FKPImportDataContentAccount each. It stays null
        /// when the key is absent.
        /// </summary>
        [DataMember(Name = "bankzugang")]
        public System.Collections.Generic.List<FKPImportDataContentAccount> Accounts
        {
            get => _Accounts;
            set => _Accounts = value;
        }
    }

    /// <summary>
    /// Every field is bound as a string, so values such as the BLZ keep their text form, including
    /// any leading zeros.
    /// </summary>
    [DataContract()]
    public class FKPImportDataContentAccount
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BLZ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _BIC;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _HostId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Url;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _CustomerId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _TeilnehmerId;

        [DataMember(Name = "blz")]
        public string BLZ
        {
            get => _BLZ;
            set => _BLZ = value;
        }

        [DataMember(Name = "bic")]
        public string BIC
        {
            get => _BIC;
            set => _BIC = value;
        }

        [DataMember(Name = "zugangName")]
        public string Name
        {
            get => _Name;
            set => _Name = value;
        }

        [DataMember(Name = "beschreibung")]
        public string Description
        {
            get => _Description;
            set => _Description = value;
        }

        [DataMember(Name = "hostId")]
        public string HostId
        {
            get => _HostId;
            set => _HostId = value;
        }

        [DataMember(Name = "url")]
        public string Url
        {
            get => _Url;
            set => _Url = value;
        }

        [DataMember(Name = "kundenId")]
        public string CustomerId
        {
            get => _CustomerId;
            set => _CustomerId = value;
        }

        [DataMember(Name = "teilnehmerId")]
        public string TeilnehmerId
        {
            get => _TeilnehmerId;
            set => _TeilnehmerId = value;
        }
    }

    public static class FKPImportDataHelper
    {
        /// <summary>
        /// On every false return, data is null, because it is assigned only by the final
        /// deserialization, and ret becomes true right after that.
        /// </summary>
        public static bool TryGetImportData(string value, out FKPImportData data)
        {
            // Stays false until the whole decode chain succeeds.
            var ret = default(bool);
            data = null;
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }

                // Trimming comes before the length check, so a trailing newline or spaces around
                // the payload do not make the length fail the multiple-of-4 test.
                value = value.Trim();
                // A quick filter before decoding: the string must have a length divisible by 4 and
                // contain only Base64 characters with trailing '=' padding. For example, "QUJD"
                // (length 4) passes, while "QUJ" (length 3) is rejected without any decode
                // attempt.
                if (value.Length % 4 != 0 || !System.Text.RegularExpressions.Regex.IsMatch(value, @"^[a-zA-Z0-9\+/]*={0,3}$", System.Text.RegularExpressions.RegexOptions.None))
                {
                    return false;
                }

                using (var stream = new System.IO.MemoryStream())
                {
                    using (var zipArchive = new Syncfusion.Compression.Zip.ZipArchive())
                    {
                        // Any error from Convert.FromBase64String or from opening the archive is
                        // caught below and turns into false.
                        zipArchive.Open(new System.IO.MemoryStream(System.Convert.FromBase64String(value)), true);
                        // Reads only the first archive entry. An archive with no entries throws
                        // here and ends in false.
                        zipArchive.Items[0].DataStream.CopyTo(stream);
                    }

                    string json = System.Text.Encoding.UTF8.GetString(stream.ToArray());
                    // A plain substring test, so it also passes when "qr_content" appears only
                    // inside a value. In that case the deserialized Content can still be null.
                    if (!json.Contains("qr_content"))
                    {
                        return false;
                    }

                    data = Newtonsoft.Json.JsonConvert.DeserializeObject<FKPImportData>(json);
                    ret = true;
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
    }
}
