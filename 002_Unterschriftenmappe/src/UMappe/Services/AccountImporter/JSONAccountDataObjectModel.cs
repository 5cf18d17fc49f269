/*
 * Defines the data-contract classes that a JSON account file binds to, in two shapes. In the full
 * form, the root AccountFromJSON holds bank data, keychain entries, notations, FKP settings and a
 * license. In the compact form, the root AccountFromJSONA holds only bank data, keychain and
 * notation lists under single-letter keys. Each class is a plain set of get/set properties over
 * private backing fields, and the DataMember names, not the property names, decide which JSON keys
 * bind. The data-contract serializer does not run constructors, so any key missing from the input
 * leaves its property null, zero or false.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using UMappe.Entities;

namespace UMappe.Services.AccountImporter
{
    /// <summary>
    /// One entry of BankData.Bankkeys: a Hash string and a list of Usage strings, both null when
    /// the JSON leaves them out.
    /// </summary>
    [DataContract]
    public class Bankkey
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _hash;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _usage;

        [DataMember(Name = "Hash")]
        public string Hash
        {
            get => _hash;
            set => _hash = value;
        }

        [DataMember(Name = "Usage")]
        public List<string> Usage
        {
            get => _usage;
            set => _usage = value;
        }
    }

    /// <summary>
    /// Connection and state data for one bank in the full format. BLZ is a list, so one entry can
    /// carry several BLZ values. The three booleans are stored as given, and nothing in this class
    /// sets them.
    /// </summary>
    [DataContract]
    public class BankData
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so only the properties show when an
        /// instance is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _blz;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Bankkey> _bankkeys;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _bic;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _customer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _host;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _user;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _origin;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _iniHasBeenSentToBankServer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hiaHasBeenSentToBankServer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _bankKeysConfirmedByUser;

        [DataMember(Name = "BLZ")]
        public List<string> BLZ
        {
            get => _blz;
            set => _blz = value;
        }

        /// <summary>
        /// Null rather than empty when the key is absent, so code that walks this list must allow
        /// for null.
        /// </summary>
        [DataMember(Name = "Bankkeys")]
        public List<Bankkey> Bankkeys
        {
            get => _bankkeys;
            set => _bankkeys = value;
        }

        [DataMember(Name = "BIC")]
        public string BIC
        {
            get => _bic;
            set => _bic = value;
        }

        [DataMember(Name = "Customer")]
        public string Customer
        {
            get => _customer;
            set => _customer = value;
        }

        [DataMember(Name = "Host")]
        public string Host
        {
            get => _host;
            set => _host = value;
        }

        [DataMember(Name = "Url")]
        public string Url
        {
            get => _url;
            set => _url = value;
        }

        [DataMember(Name = "User")]
        public string User
        {
            get => _user;
            set => _user = value;
        }

        /// <summary>
        /// Kept as a raw integer; no mapping of its values is done here.
        /// </summary>
        [DataMember(Name = "Origin")]
        public int Origin
        {
            get => _origin;
            set => _origin = value;
        }

        /// <summary>
        /// Each of these flags is false when its key is missing from the input.
        /// </summary>
        [DataMember(Name = "IniHasBeenSentToBankServer")]
        public bool IniHasBeenSentToBankServer
        {
            get => _iniHasBeenSentToBankServer;
            set => _iniHasBeenSentToBankServer = value;
        }

        [DataMember(Name = "HiaHasBeenSentToBankServer")]
        public bool HiaHasBeenSentToBankServer
        {
            get => _hiaHasBeenSentToBankServer;
            set => _hiaHasBeenSentToBankServer = value;
        }

        [DataMember(Name = "BankKeysConfirmedByUser")]
        public bool BankKeysConfirmedByUser
        {
            get => _bankKeysConfirmedByUser;
            set => _bankKeysConfirmedByUser = value;
        }
    }

    /// <summary>
    /// A key held as an ASN1KEY string, together with the Usage strings it applies to.
    /// </summary>
    [DataContract]
    public class Keychain
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _asn1Key;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _usage;

        [DataMember(Name = "ASN1KEY")]
        public string ASN1KEY
        {
            get => _asn1Key;
            set => _asn1Key = value;
        }

        [DataMember(Name = "Usage")]
        public List<string> Usage
        {
            get => _usage;
            set => _usage = value;
        }
    }

    /// <summary>
    /// Unlike Bankkey and Keychain, Usage here is a single string, so a JSON array under this key
    /// will not bind to it.
    /// </summary>
    [DataContract]
    public class Notation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _usage;

        [DataMember(Name = "Name")]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        [DataMember(Name = "Usage")]
        public string Usage
        {
            get => _usage;
            set => _usage = value;
        }
    }

    /// <summary>
    /// Groups the four FKP values read from the FKPSettings object; each is a plain string with no
    /// checks.
    /// </summary>
    [DataContract]
    public class FKPSettings
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _fkpLogin;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _fkpPassword;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _fkpBankcode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _fkpUrl;

        [DataMember(Name = "FKPLogin")]
        public string FKPLogin
        {
            get => _fkpLogin;
            set => _fkpLogin = value;
        }

        [DataMember(Name = "FKPPassword")]
        public string FKPPassword
        {
            get => _fkpPassword;
            set => _fkpPassword = value;
        }

        [DataMember(Name = "FKPBankcode")]
        public string FKPBankcode
        {
            get => _fkpBankcode;
            set => _fkpBankcode = value;
        }

        [DataMember(Name = "FKPUrl")]
        public string FKPUrl
        {
            get => _fkpUrl;
            set => _fkpUrl = value;
        }
    }

    /// <summary>
    /// Root of the full format: three lists and two nested objects, each bound by a key equal to
    /// its property name.
    /// </summary>
    [DataContract]
    public class AccountFromJSON
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BankData> _bankData;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Keychain> _keychain;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Notation> _notation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FKPSettings _fkpSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private License _license;

        /// <summary>
        /// Each array element becomes one BankData. An empty JSON array gives an empty list, while
        /// an absent key gives null.
        /// </summary>
        [DataMember(Name = "BankData")]
        public List<BankData> BankData
        {
            get => _bankData;
            set => _bankData = value;
        }

        [DataMember(Name = "Keychain")]
        public List<Keychain> Keychain
        {
            get => _keychain;
            set => _keychain = value;
        }

        [DataMember(Name = "Notation")]
        public List<Notation> Notation
        {
            get => _notation;
            set => _notation = value;
        }

        [DataMember(Name = "FKPSettings")]
        public FKPSettings FKPSettings
        {
            get => _fkpSettings;
            set => _fkpSettings = value;
        }

        /// <summary>
        /// The License type comes from UMappe.Entities, so its own members decide how this object
        /// binds.
        /// </summary>
        [DataMember(Name = "License")]
        public License License
        {
            get => _license;
            set => _license = value;
        }
    }

    /// <summary>
    /// Counterpart of Bankkey used by BankDataA. It keeps the long Hash and Usage keys, although
    /// the compact classes around it use single letters.
    /// </summary>
    [DataContract]
    public class BankkeyA
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _hash;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _usage;

        [DataMember(Name = "Hash")]
        public string Hash
        {
            get => _hash;
            set => _hash = value;
        }

        [DataMember(Name = "Usage")]
        public List<string> Usage
        {
            get => _usage;
            set => _usage = value;
        }
    }

    /// <summary>
    /// Compact counterpart of BankData with only six of its members. BIC, Origin and the three
    /// flags have no key here, so this format cannot supply them.
    /// </summary>
    [DataContract]
    public class BankDataA
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _blz;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BankkeyA> _bankkeys;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _customer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _host;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _user;

        /// <summary>
        /// The letters do not follow property order: Url is a, Host b, BLZ c, User d, Customer e.
        /// Changing a Name string breaks binding for existing files, while renaming the property
        /// does not.
        /// </summary>
        [DataMember(Name = "c")]
        public List<string> BLZ
        {
            get => _blz;
            set => _blz = value;
        }

        /// <summary>
        /// This one member keeps its full key in the compact format.
        /// </summary>
        [DataMember(Name = "Bankkeys")]
        public List<BankkeyA> Bankkeys
        {
            get => _bankkeys;
            set => _bankkeys = value;
        }

        [DataMember(Name = "e")]
        public string Customer
        {
            get => _customer;
            set => _customer = value;
        }

        [DataMember(Name = "b")]
        public string Host
        {
            get => _host;
            set => _host = value;
        }

        [DataMember(Name = "a")]
        public string Url
        {
            get => _url;
            set => _url = value;
        }

        [DataMember(Name = "d")]
        public string User
        {
            get => _user;
            set => _user = value;
        }
    }

    /// <summary>
    /// Root of the compact format, with its three lists under a, b and c; it has no FKP settings or
    /// license.
    /// </summary>
    [DataContract]
    public class AccountFromJSONA
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BankDataA> _bankData;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<KeychainA> _keychain;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<NotationA> _notation;

        /// <summary>
        /// The element types are the A classes, so a file in this form never fills the full-format
        /// types.
        /// </summary>
        [DataMember(Name = "a")]
        public List<BankDataA> BankData
        {
            get => _bankData;
            set => _bankData = value;
        }

        [DataMember(Name = "b")]
        public List<KeychainA> Keychain
        {
            get => _keychain;
            set => _keychain = value;
        }

        [DataMember(Name = "c")]
        public List<NotationA> Notation
        {
            get => _notation;
            set => _notation = value;
        }
    }

    /// <summary>
    /// Same data as Keychain, with ASN1KEY under a and Usage under b.
    /// </summary>
    [DataContract]
    public class KeychainA
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _asn1Key;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _usage;

        [DataMember(Name = "a")]
        public string ASN1KEY
        {
            get => _asn1Key;
            set => _asn1Key = value;
        }

        [DataMember(Name = "b")]
        public List<string> Usage
        {
            get => _usage;
            set => _usage = value;
        }
    }

    /// <summary>
    /// Same data as Notation, with Name under a and a single Usage string under b.
    /// </summary>
    [DataContract]
    public class NotationA
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _usage;

        [DataMember(Name = "a")]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        [DataMember(Name = "b")]
        public string Usage
        {
            get => _usage;
            set => _usage = value;
        }
    }
}
