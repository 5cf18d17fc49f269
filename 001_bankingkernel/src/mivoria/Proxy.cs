/*
 * Declares JSON-mapped data classes for payment files, depot turnovers, securities order status,
 * connector configuration, bank access data, errors, task parameters, tasks and task results.
 * Every constructor writes its class's own name into the inherited ClassName, and each property
 * maps to a camelCase JSON key through JsonProperty. Each class overrides ToString in the same
 * way. It starts from base.ToString() and adds three spaces. It then appends each non-empty string
 * and each non-null nested object, each followed by three spaces, in declaration order. Numeric,
 * boolean and list properties are never part of that text, and a PIN is masked.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace mivoria
{
    /// <summary>
    /// Holds the summary of one payment file: totals, record count, dates, identifiers and a hash.
    /// Each property is read from and written to JSON under the key given in its JsonProperty
    /// attribute.
    /// </summary>
    public class PaymentFileInformationDto : DtoBase
    {
        /// <summary>
        /// The type name is stored as a plain string literal, so renaming the class leaves
        /// ClassName unchanged unless this literal is edited too.
        /// </summary>
        public PaymentFileInformationDto()
        {
            this.ClassName = "PaymentFileInformationDto";
        }

        	/// <summary>
        	/// A long defaults to 0 when the JSON omits the key, so 0 cannot be told apart from a
        	/// missing value. Like NumberOfPaymentRecords, it never appears in ToString.
        	/// </summary>
        	[JsonProperty("fileFormatIndicator")]
		public long FileFormatIndicator { get; set; }
		/// <summary>
		/// This is a nested AmountDto that stays null when absent. ToString inserts its own
		/// ToString text rather than its fields.
		/// </summary>
		[JsonProperty("totalAmount")]
		public AmountDto TotalAmount { get; set; }
		[JsonProperty("creditDebitIndicator")]
		public string CreditDebitIndicator { get; set; }
		/// <summary>
		/// This count is stored as given and is not checked against anything in this class. It is
		/// not printed by ToString.
		/// </summary>
		[JsonProperty("numberOfPaymentRecords")]
		public long NumberOfPaymentRecords { get; set; }
		[JsonProperty("executionDate")]
		public DateTimeDto ExecutionDate { get; set; }
		[JsonProperty("submitterName")]
		public string SubmitterName { get; set; }
		[JsonProperty("fileCreationDateTime")]
		public DateTimeDto FileCreationDateTime { get; set; }
		[JsonProperty("fileId")]
		public string FileId { get; set; }
		/// <summary>
		/// HashValue is a nested BinaryDataDto. It is printed through its own ToString only when it
		/// is non-null.
		/// </summary>
		[JsonProperty("hashValue")]
		public BinaryDataDto HashValue { get; set; }
		/// <summary>
		/// This date is separate from ExecutionDate, and the two are serialized independently. When
		/// both are set, ToString prints ExecutionDate first and ExecutionDateNew later, with
		/// SubmitterName, FileCreationDateTime, FileId and HashValue between them.
		/// </summary>
		[JsonProperty("executionDateNew")]
		public DateTimeDto ExecutionDateNew { get; set; }
		[JsonProperty("furtherInformation")]
		public string FurtherInformation { get; set; }
		/// <summary>
		/// SumOfBankCodes and SumOfAccountNumbers are typed as strings, not numbers. They are
		/// appended to the ToString text unchanged and are skipped when empty.
		/// </summary>
		[JsonProperty("sumOfBankCodes")]
		public string SumOfBankCodes { get; set; }
		[JsonProperty("sumOfAccountNumbers")]
		public string SumOfAccountNumbers { get; set; }

        /// <summary>
        /// Builds the text by concatenation. For example, with only FileId = "F1" and SubmitterName
        /// = "" set, the result is the base text + "   " + "F1   ". The empty SubmitterName is
        /// skipped. The output always ends with three spaces.
        /// </summary>
        public override String ToString()
        {
                // The inherited text comes first, so every derived text starts with whatever
                // DtoBase produces.
                string res = base.ToString();
                res += "   ";

                        // The null check is needed because calling ToString on a null nested
                        // object would throw a NullReferenceException.
                        if ( TotalAmount != null )
                        {
                            res += TotalAmount.ToString();
                            res += "   ";
                        }
                                // Both conditions are required: null is skipped to avoid an
                                // exception, and an empty string is skipped so it adds no stray
                                // separator. Calling ToString on a string returns the same text.
                                if (CreditDebitIndicator != null && CreditDebitIndicator.Length > 0)
                                {
                                    res += CreditDebitIndicator.ToString();
                                    res += "   ";
                                }

                        if ( ExecutionDate != null )
                        {
                            res += ExecutionDate.ToString();
                            res += "   ";
                        }
                                if (SubmitterName != null && SubmitterName.Length > 0)
                                {
                                    res += SubmitterName.ToString();
                                    res += "   ";
                                }

                        if ( FileCreationDateTime != null )
                        {
                            res += FileCreationDateTime.ToString();
                            res += "   ";
                        }
                                if (FileId != null && FileId.Length > 0)
                                {
                                    res += FileId.ToString();
                                    res += "   ";
                                }

                        if ( HashValue != null )
                        {
                            res += HashValue.ToString();
                            res += "   ";
                        }

                        if ( ExecutionDateNew != null )
                        {
                            res += ExecutionDateNew.ToString();
                            res += "   ";
                        }
                                if (FurtherInformation != null && FurtherInformation.Length > 0)
                                {
                                    res += FurtherInformation.ToString();
                                    res += "   ";
                                }
                                if (SumOfBankCodes != null && SumOfBankCodes.Length > 0)
                                {
                                    res += SumOfBankCodes.ToString();
                                    res += "   ";
                                }
                                if (SumOfAccountNumbers != null && SumOfAccountNumbers.Length > 0)
                                {
                                    res += SumOfAccountNumbers.ToString();
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// Holds a value string with a qualifier and a sign flag. OrderStatusSecurityInformationDto
    /// uses this type as the element of its CoursesOffers list.
    /// </summary>
    public class OrderStatusInternQualifiedCourseDto : DtoBase
    {
        public OrderStatusInternQualifiedCourseDto()
        {
            this.ClassName = "OrderStatusInternQualifiedCourseDto";
        }

        	[JsonProperty("value")]
		public string Value { get; set; }
		[JsonProperty("qualifier")]
		public string Qualifier { get; set; }
		/// <summary>
		/// The sign is kept apart from Value and is not printed by ToString. As a result, the text
		/// of a negative entry looks the same as a positive one.
		/// </summary>
		[JsonProperty("negative")]
		public bool Negative { get; set; }

        /// <summary>
        /// For example, with Value = "101.5", Qualifier = "" and Negative = true, this returns the
        /// base text + "   101.5   ". Neither the qualifier nor the sign appears.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (Value != null && Value.Length > 0)
                                {
                                    res += Value.ToString();
                                    res += "   ";
                                }
                                if (Qualifier != null && Qualifier.Length > 0)
                                {
                                    res += Qualifier.ToString();
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// Wraps a list of ErrorDto entries as one JSON object under the key "errorDtos".
    /// </summary>
    public class CFConnectorErrors : DtoBase
    {
        public CFConnectorErrors()
        {
            this.ClassName = "CFConnectorErrors";
        }

        	/// <summary>
        	/// The initializer makes the list empty, not null, after default construction, so
        	/// callers can enumerate or Add without a null check.
        	/// </summary>
        	[JsonProperty("errorDtos")]
		public List<ErrorDto> ErrorDtos { get; set; } = new List<ErrorDto>();

        /// <summary>
        /// Only the base text and three spaces are returned; the errors in the list are not
        /// included. To show them, iterate ErrorDtos and use each ErrorDto's ToString.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                        return res;
        }
    }


    /// <summary>
    /// Declares no properties of its own. It differs from its TaskResult base only in the ClassName
    /// it sets.
    /// </summary>
    public class TaskResultBankConnectionChange : TaskResult
    {
        public TaskResultBankConnectionChange()
        {
            this.ClassName = "TaskResultBankConnectionChange";
        }

        /// <summary>
        /// This adds nothing but the separator after the base text.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                        return res;
        }
    }


    /// <summary>
    /// Configuration for the connector: product identity, file system paths, proxy hosts and ports,
    /// and two flags for security file and key data I/O.
    /// </summary>
    public class CFConnectorConfigKernel : CFConnectorConfig
    {
        public CFConnectorConfigKernel()
        {
            this.ClassName = "CFConnectorConfigKernel";
        }
        /// <summary>
        /// Only the six identity and path values are set here. The two flags stay false, the proxy
        /// hosts stay null and both ports stay 0 until they are assigned separately. No argument is
        /// checked for null.
        /// </summary>
        public CFConnectorConfigKernel(string productName, string productVersion, string appPath, string appDataPath, string profilePath, string configPath)
        {
            this.ClassName = "CFConnectorConfigKernel";
			ProductName = productName;
			ProductVersion = productVersion;
			AppPath = appPath;
			AppDataPath = appDataPath;
			ProfilePath = profilePath;
			ConfigPath = configPath;
        }

        	[JsonProperty("productName")]
		public string ProductName { get; set; }
		[JsonProperty("productVersion")]
		public string ProductVersion { get; set; }
		[JsonProperty("appPath")]
		public string AppPath { get; set; }
		[JsonProperty("appDataPath")]
		public string AppDataPath { get; set; }
		[JsonProperty("profilePath")]
		public string ProfilePath { get; set; }
		[JsonProperty("configPath")]
		public string ConfigPath { get; set; }
		/// <summary>
		/// These two booleans are serialized but never shown by ToString.
		/// </summary>
		[JsonProperty("securityFileDataIoViaCallback")]
		public bool SecurityFileDataIoViaCallback { get; set; }
		[JsonProperty("securityKeyDataIoViaCallback")]
		public bool SecurityKeyDataIoViaCallback { get; set; }
		/// <summary>
		/// Each proxy host is paired with a separate long port. ToString prints the host but never
		/// the port.
		/// </summary>
		[JsonProperty("httpProxy")]
		public string HttpProxy { get; set; }
		[JsonProperty("httpProxyPort")]
		public long HttpProxyPort { get; set; }
		[JsonProperty("httpsProxy")]
		public string HttpsProxy { get; set; }
		[JsonProperty("httpsProxyPort")]
		public long HttpsProxyPort { get; set; }

        /// <summary>
        /// Appends product name, version, the four paths and then the two proxy hosts, skipping any
        /// that are null or empty. For example, with ProductName = "P" and ConfigPath = "c" set,
        /// the result is the base text + "   P   c   ".
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (ProductName != null && ProductName.Length > 0)
                                {
                                    res += ProductName.ToString();
                                    res += "   ";
                                }
                                if (ProductVersion != null && ProductVersion.Length > 0)
                                {
                                    res += ProductVersion.ToString();
                                    res += "   ";
                                }
                                if (AppPath != null && AppPath.Length > 0)
                                {
                                    res += AppPath.ToString();
                                    res += "   ";
                                }
                                if (AppDataPath != null && AppDataPath.Length > 0)
                                {
                                    res += AppDataPath.ToString();
                                    res += "   ";
                                }
                                if (ProfilePath != null && ProfilePath.Length > 0)
                                {
                                    res += ProfilePath.ToString();
                                    res += "   ";
                                }
                                if (ConfigPath != null && ConfigPath.Length > 0)
                                {
                                    res += ConfigPath.ToString();
                                    res += "   ";
                                }
                                if (HttpProxy != null && HttpProxy.Length > 0)
                                {
                                    res += HttpProxy.ToString();
                                    res += "   ";
                                }
                                if (HttpsProxy != null && HttpsProxy.Length > 0)
                                {
                                    res += HttpsProxy.ToString();
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// Parameter set with a safety class string and two boolean flags.
    /// </summary>
    public class ParamSepaScheduledDebitBusinessInventory : ParamBase
    {
        public ParamSepaScheduledDebitBusinessInventory()
        {
            this.ClassName = "ParamSepaScheduledDebitBusinessInventory";
        }

        	[JsonProperty("safetyClass")]
		public string SafetyClass { get; set; }
		/// <summary>
		/// The flags are serialized, but only SafetyClass reaches ToString, so two instances that
		/// differ only in these flags print the same.
		/// </summary>
		[JsonProperty("inputNumberOfEntriesAllowed")]
		public bool InputNumberOfEntriesAllowed { get; set; }
		[JsonProperty("periodPossible")]
		public bool PeriodPossible { get; set; }

        /// <summary>
        /// This returns the base text + "   ", plus SafetyClass + "   " when that is non-empty.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (SafetyClass != null && SafetyClass.Length > 0)
                                {
                                    res += SafetyClass.ToString();
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// Parameter set with the same safety class and entry-count flag as
    /// ParamSepaScheduledDebitBusinessInventory, with AllAccountsAllowed in place of
    /// PeriodPossible.
    /// </summary>
    public class ParamAccountInformation : ParamBase
    {
        public ParamAccountInformation()
        {
            this.ClassName = "ParamAccountInformation";
        }

        	[JsonProperty("safetyClass")]
		public string SafetyClass { get; set; }
		[JsonProperty("inputNumberOfEntriesAllowed")]
		public bool InputNumberOfEntriesAllowed { get; set; }
		[JsonProperty("allAccountsAllowed")]
		public bool AllAccountsAllowed { get; set; }

        /// <summary>
        /// Only SafetyClass is appended; both flags are left out of the text.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (SafetyClass != null && SafetyClass.Length > 0)
                                {
                                    res += SafetyClass.ToString();
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// A task type that declares no properties of its own. Its only data are the access and account
    /// objects stored in inherited properties.
    /// </summary>
    public class TaskTimeDepositInventory : TaskKernel
    {
        public TaskTimeDepositInventory()
        {
            this.ClassName = "TaskTimeDepositInventory";
        }
        /// <summary>
        /// Stores both arguments as given, with no null check, in the Access and Account properties
        /// inherited from TaskKernel.
        /// </summary>
        public TaskTimeDepositInventory(AccessDto access, AccountDto account)
        {
            this.ClassName = "TaskTimeDepositInventory";
			Access = access;
			Account = account;
        }


        /// <summary>
        /// Adds only the separator, so any access or account detail in the text comes from the base
        /// ToString.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                        return res;
        }
    }


    /// <summary>
    /// A task that adds an optional date range to the inherited access and account.
    /// </summary>
    public class TaskCollectiveSepaScheduledTransferInventory : TaskKernel
    {
        public TaskCollectiveSepaScheduledTransferInventory()
        {
            this.ClassName = "TaskCollectiveSepaScheduledTransferInventory";
        }
        /// <summary>
        /// Both dates stay null after this constructor and must be assigned afterwards if a range
        /// is wanted.
        /// </summary>
        public TaskCollectiveSepaScheduledTransferInventory(AccessDto access, AccountDto account)
        {
            this.ClassName = "TaskCollectiveSepaScheduledTransferInventory";
			Access = access;
			Account = account;
        }

        	/// <summary>
        	/// Each bound is independent and may be null. This class does not check that FromDate
        	/// comes before ToDate.
        	/// </summary>
        	[JsonProperty("fromDate")]
		public DateTimeDto FromDate { get; set; }
		[JsonProperty("toDate")]
		public DateTimeDto ToDate { get; set; }

        /// <summary>
        /// For example, with only ToDate set, this returns the base text + "   " + ToDate's text +
        /// "   ". The missing FromDate adds nothing.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";

                        if ( FromDate != null )
                        {
                            res += FromDate.ToString();
                            res += "   ";
                        }

                        if ( ToDate != null )
                        {
                            res += ToDate.ToString();
                            res += "   ";
                        }
                        return res;
        }
    }


    /// <summary>
    /// Holds depot turnover data: references, a date range, a creation date, account and bank
    /// codes, additional information, a list of individual turnovers and a balance.
    /// </summary>
    public class DepotTurnoversDto : DtoBase
    {
        public DepotTurnoversDto()
        {
            this.ClassName = "DepotTurnoversDto";
        }

        	/// <summary>
        	/// After default construction this list is empty, not null. It is never part of
        	/// ToString.
        	/// </summary>
        	[JsonProperty("explanations")]
		public List<string> Explanations { get; set; } = new List<string>();
		[JsonProperty("referenceOfTransaction")]
		public string ReferenceOfTransaction { get; set; }
		[JsonProperty("relatedReference")]
		public string RelatedReference { get; set; }
		/// <summary>
		/// A long that is serialized but not printed by ToString, and that is 0 when the key is
		/// missing.
		/// </summary>
		[JsonProperty("depotInformationNumber")]
		public long DepotInformationNumber { get; set; }
		[JsonProperty("fromDate")]
		public DateTimeDto FromDate { get; set; }
		[JsonProperty("toDate")]
		public DateTimeDto ToDate { get; set; }
		[JsonProperty("creationDate")]
		public DateTimeDto CreationDate { get; set; }
		[JsonProperty("depotAccountNumber")]
		public string DepotAccountNumber { get; set; }
		[JsonProperty("bankCodeNumber")]
		public string BankCodeNumber { get; set; }
		[JsonProperty("additionalInformation")]
		public DepotEntryAdditionalInfoDto AdditionalInformation { get; set; }
		[JsonProperty("attributeForActivity")]
		public bool AttributeForActivity { get; set; }
		/// <summary>
		/// The individual entries and the balance are kept in separate properties. Only
		/// DepotTurnoversBalance appears in ToString, never the list.
		/// </summary>
		[JsonProperty("depotTurnoversIndividuallys")]
		public List<DepotTurnoversIndividuallyDto> DepotTurnoversIndividuallys { get; set; } = new List<DepotTurnoversIndividuallyDto>();
		[JsonProperty("depotTurnoversBalance")]
		public DepotTurnoversBalanceDto DepotTurnoversBalance { get; set; }

        /// <summary>
        /// Prints the two references, the three dates, account and bank code, AdditionalInformation
        /// and then the balance, skipping empty or null ones. AttributeForActivity,
        /// DepotInformationNumber and both lists are left out.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (ReferenceOfTransaction != null && ReferenceOfTransaction.Length > 0)
                                {
                                    res += ReferenceOfTransaction.ToString();
                                    res += "   ";
                                }
                                if (RelatedReference != null && RelatedReference.Length > 0)
                                {
                                    res += RelatedReference.ToString();
                                    res += "   ";
                                }

                        if ( FromDate != null )
                        {
                            res += FromDate.ToString();
                            res += "   ";
                        }

                        if ( ToDate != null )
                        {
                            res += ToDate.ToString();
                            res += "   ";
                        }

                        if ( CreationDate != null )
                        {
                            res += CreationDate.ToString();
                            res += "   ";
                        }
                                if (DepotAccountNumber != null && DepotAccountNumber.Length > 0)
                                {
                                    res += DepotAccountNumber.ToString();
                                    res += "   ";
                                }
                                if (BankCodeNumber != null && BankCodeNumber.Length > 0)
                                {
                                    res += BankCodeNumber.ToString();
                                    res += "   ";
                                }

                        if ( AdditionalInformation != null )
                        {
                            res += AdditionalInformation.ToString();
                            res += "   ";
                        }

                        if ( DepotTurnoversBalance != null )
                        {
                            res += DepotTurnoversBalance.ToString();
                            res += "   ";
                        }
                        return res;
        }
    }


    /// <summary>
    /// Access data derived from AccessDto, made of bank identifiers, login and customer data,
    /// numeric mode and version settings, a URL, a host id and a PIN.
    /// </summary>
    public class FintsAccessDto : AccessDto
    {
        public FintsAccessDto()
        {
            this.ClassName = "FintsAccessDto";
        }
        /// <summary>
        /// Sets eleven values in the order of the parameter list. ClientSystemId, BankUrl, HostId
        /// and Pin are not parameters, so they stay null until assigned. Arguments are stored
        /// without checks.
        /// </summary>
        public FintsAccessDto(string bankCodeNumber, string bic, string loginName, string customerNumber, long securityMedia, long securityMode, long pinTanMode, long version, long rzId, long countryCode, long commService)
        {
            this.ClassName = "FintsAccessDto";
			BankCodeNumber = bankCodeNumber;
			Bic = bic;
			LoginName = loginName;
			CustomerNumber = customerNumber;
			SecurityMedia = securityMedia;
			SecurityMode = securityMode;
			PinTanMode = pinTanMode;
			Version = version;
			RzId = rzId;
			CountryCode = countryCode;
			CommService = commService;
        }

        	[JsonProperty("bankCodeNumber")]
		public string BankCodeNumber { get; set; }
		[JsonProperty("bic")]
		public string Bic { get; set; }
		[JsonProperty("loginName")]
		public string LoginName { get; set; }
		[JsonProperty("customerNumber")]
		public string CustomerNumber { get; set; }
		/// <summary>
		/// Not set by either constructor. It is only filled by assignment or by JSON
		/// deserialization.
		/// </summary>
		[JsonProperty("clientSystemId")]
		public string ClientSystemId { get; set; }
		/// <summary>
		/// These numeric settings are plain longs that are stored without range checks. None of
		/// them appears in ToString.
		/// </summary>
		[JsonProperty("securityMedia")]
		public long SecurityMedia { get; set; }
		[JsonProperty("securityMode")]
		public long SecurityMode { get; set; }
		[JsonProperty("pinTanMode")]
		public long PinTanMode { get; set; }
		[JsonProperty("version")]
		public long Version { get; set; }
		[JsonProperty("rzId")]
		public long RzId { get; set; }
		[JsonProperty("countryCode")]
		public long CountryCode { get; set; }
		[JsonProperty("commService")]
		public long CommService { get; set; }
		[JsonProperty("bankUrl")]
		public string BankUrl { get; set; }
		[JsonProperty("hostId")]
		public string HostId { get; set; }
		/// <summary>
		/// The JsonProperty attribute writes the PIN under "pin" in serialized JSON as it stands.
		/// The masking in ToString does not apply to the JSON.
		/// </summary>
		[JsonProperty("pin")]
		public string Pin { get; set; }

        /// <summary>
        /// Appends the identifier strings in declaration order, skipping null or empty ones. It
        /// ends with the PIN mask when a PIN is present.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (BankCodeNumber != null && BankCodeNumber.Length > 0)
                                {
                                    res += BankCodeNumber.ToString();
                                    res += "   ";
                                }
                                if (Bic != null && Bic.Length > 0)
                                {
                                    res += Bic.ToString();
                                    res += "   ";
                                }
                                if (LoginName != null && LoginName.Length > 0)
                                {
                                    res += LoginName.ToString();
                                    res += "   ";
                                }
                                if (CustomerNumber != null && CustomerNumber.Length > 0)
                                {
                                    res += CustomerNumber.ToString();
                                    res += "   ";
                                }
                                if (ClientSystemId != null && ClientSystemId.Length > 0)
                                {
                                    res += ClientSystemId.ToString();
                                    res += "   ";
                                }
                                if (BankUrl != null && BankUrl.Length > 0)
                                {
                                    res += BankUrl.ToString();
                                    res += "   ";
                                }
                                if (HostId != null && HostId.Length > 0)
                                {
                                    res += HostId.ToString();
                                    res += "   ";
                                }
                                // A non-empty PIN always prints as the fixed "***" followed by
                                // three spaces, whatever its length. A null or empty PIN adds
                                // nothing, so the text shows only whether a PIN is set.
                                if (Pin != null && Pin.Length > 0)
                                {
                                    res += "***";
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// Describes one securities order for status output: references, dates, a final course, lists
    /// of designations and qualified values, place and terms, depot and payment accounts, security
    /// identity and properties, and executed, remaining and total quantities.
    /// </summary>
    public class OrderStatusSecurityInformationDto : DtoBase
    {
        public OrderStatusSecurityInformationDto()
        {
            this.ClassName = "OrderStatusSecurityInformationDto";
        }

        	[JsonProperty("referenceOfSender")]
		public string ReferenceOfSender { get; set; }
		[JsonProperty("creationDateTime")]
		public DateTimeDto CreationDateTime { get; set; }
		[JsonProperty("tradeDate")]
		public DateTimeDto TradeDate { get; set; }
		[JsonProperty("finaleCourse")]
		public AmountDto FinaleCourse { get; set; }
		/// <summary>
		/// All four lists start empty after default construction. None of them is included in
		/// ToString.
		/// </summary>
		[JsonProperty("securityDesignations")]
		public List<string> SecurityDesignations { get; set; } = new List<string>();
		[JsonProperty("fixedRateSecurityPapers")]
		public List<OrderStatusInternQualifiedDateDto> FixedRateSecurityPapers { get; set; } = new List<OrderStatusInternQualifiedDateDto>();
		[JsonProperty("coursesOffers")]
		public List<OrderStatusInternQualifiedCourseDto> CoursesOffers { get; set; } = new List<OrderStatusInternQualifiedCourseDto>();
		[JsonProperty("numericIdentifiers")]
		public List<OrderStatusInternQualifiedNumberDto> NumericIdentifiers { get; set; } = new List<OrderStatusInternQualifiedNumberDto>();
		/// <summary>
		/// This long and SecurityReferenceKind are serialized only. ToString prints neither of
		/// them, so the text shows SecurityCode without its kind.
		/// </summary>
		[JsonProperty("numberOfAccumulatedDays")]
		public long NumberOfAccumulatedDays { get; set; }
		[JsonProperty("tradingPlace")]
		public string TradingPlace { get; set; }
		[JsonProperty("burseIdentificationCode")]
		public string BurseIdentificationCode { get; set; }
		[JsonProperty("termsOfTransaction")]
		public string TermsOfTransaction { get; set; }
		[JsonProperty("executiveInstitute")]
		public string ExecutiveInstitute { get; set; }
		[JsonProperty("numberOfCertificates")]
		public List<string> NumberOfCertificates { get; set; } = new List<string>();
		[JsonProperty("depotAccountNumber")]
		public string DepotAccountNumber { get; set; }
		[JsonProperty("bankCodeNumber")]
		public string BankCodeNumber { get; set; }
		[JsonProperty("paymentDepotAccountNumber")]
		public string PaymentDepotAccountNumber { get; set; }
		[JsonProperty("paymentBankCodeNumber")]
		public string PaymentBankCodeNumber { get; set; }
		[JsonProperty("additionalInformationExecution")]
		public DepotEntryAdditionalInfoDto AdditionalInformationExecution { get; set; }
		[JsonProperty("quantityAmount")]
		public AmountDto QuantityAmount { get; set; }
		[JsonProperty("securityReferenceKind")]
		public long SecurityReferenceKind { get; set; }
		[JsonProperty("securityCode")]
		public string SecurityCode { get; set; }
		[JsonProperty("securityDescription")]
		public string SecurityDescription { get; set; }
		[JsonProperty("methodOfInterestRate")]
		public string MethodOfInterestRate { get; set; }
		[JsonProperty("typeOfSecurities")]
		public string TypeOfSecurities { get; set; }
		[JsonProperty("frequencyOfPayment")]
		public string FrequencyOfPayment { get; set; }
		[JsonProperty("benefitsOfIncome")]
		public string BenefitsOfIncome { get; set; }
		[JsonProperty("statusOfPayment")]
		public string StatusOfPayment { get; set; }
		[JsonProperty("restrictions")]
		public string Restrictions { get; set; }
		[JsonProperty("nominalValueCurrency")]
		public string NominalValueCurrency { get; set; }
		[JsonProperty("additionInfosProperties")]
		public DepotEntryAdditionalInfoDto AdditionInfosProperties { get; set; }
		[JsonProperty("priceQualifier")]
		public string PriceQualifier { get; set; }
		/// <summary>
		/// The three quantities are separate nested AmountDto objects. This class does not check
		/// that executed plus remaining equals total.
		/// </summary>
		[JsonProperty("quantityExecuted")]
		public AmountDto QuantityExecuted { get; set; }
		[JsonProperty("quantityRemaining")]
		public AmountDto QuantityRemaining { get; set; }
		[JsonProperty("quantityTotal")]
		public AmountDto QuantityTotal { get; set; }

        /// <summary>
        /// Appends the non-empty strings and non-null objects in declaration order, from
        /// ReferenceOfSender to QuantityTotal. The lists, NumberOfAccumulatedDays and
        /// SecurityReferenceKind are left out. With only TradeDate and SecurityCode = "X" set, the
        /// result is the base text + "   " + TradeDate's text + "   X   ".
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (ReferenceOfSender != null && ReferenceOfSender.Length > 0)
                                {
                                    res += ReferenceOfSender.ToString();
                                    res += "   ";
                                }

                        if ( CreationDateTime != null )
                        {
                            res += CreationDateTime.ToString();
                            res += "   ";
                        }

                        if ( TradeDate != null )
                        {
                            res += TradeDate.ToString();
                            res += "   ";
                        }

                        if ( FinaleCourse != null )
                        {
                            res += FinaleCourse.ToString();
                            res += "   ";
                        }
                                if (TradingPlace != null && TradingPlace.Length > 0)
                                {
                                    res += TradingPlace.ToString();
                                    res += "   ";
                                }
                                if (BurseIdentificationCode != null && BurseIdentificationCode.Length > 0)
                                {
                                    res += BurseIdentificationCode.ToString();
                                    res += "   ";
                                }
                                if (TermsOfTransaction != null && TermsOfTransaction.Length > 0)
                                {
                                    res += TermsOfTransaction.ToString();
                                    res += "   ";
                                }
                                if (ExecutiveInstitute != null && ExecutiveInstitute.Length > 0)
                                {
                                    res += ExecutiveInstitute.ToString();
                                    res += "   ";
                                }
                                if (DepotAccountNumber != null && DepotAccountNumber.Length > 0)
                                {
                                    res += DepotAccountNumber.ToString();
                                    res += "   ";
                                }
                                if (BankCodeNumber != null && BankCodeNumber.Length > 0)
                                {
                                    res += BankCodeNumber.ToString();
                                    res += "   ";
                                }
                                if (PaymentDepotAccountNumber != null && PaymentDepotAccountNumber.Length > 0)
                                {
                                    res += PaymentDepotAccountNumber.ToString();
                                    res += "   ";
                                }
                                if (PaymentBankCodeNumber != null && PaymentBankCodeNumber.Length > 0)
                                {
                                    res += PaymentBankCodeNumber.ToString();
                                    res += "   ";
                                }

                        if ( AdditionalInformationExecution != null )
                        {
                            res += AdditionalInformationExecution.ToString();
                            res += "   ";
                        }

                        if ( QuantityAmount != null )
                        {
                            res += QuantityAmount.ToString();
                            res += "   ";
                        }
                                if (SecurityCode != null && SecurityCode.Length > 0)
                                {
                                    res += SecurityCode.ToString();
                                    res += "   ";
                                }
                                if (SecurityDescription != null && SecurityDescription.Length > 0)
                                {
                                    res += SecurityDescription.ToString();
                                    res += "   ";
                                }
                                if (MethodOfInterestRate != null && MethodOfInterestRate.Length > 0)
                                {
                                    res += MethodOfInterestRate.ToString();
                                    res += "   ";
                                }
                                if (TypeOfSecurities != null && TypeOfSecurities.Length > 0)
                                {
                                    res += TypeOfSecurities.ToString();
                                    res += "   ";
                                }
                                if (FrequencyOfPayment != null && FrequencyOfPayment.Length > 0)
                                {
                                    res += FrequencyOfPayment.ToString();
                                    res += "   ";
                                }
                                if (BenefitsOfIncome != null && BenefitsOfIncome.Length > 0)
                                {
                                    res += BenefitsOfIncome.ToString();
                                    res += "   ";
                                }
                                if (StatusOfPayment != null && StatusOfPayment.Length > 0)
                                {
                                    res += StatusOfPayment.ToString();
                                    res += "   ";
                                }
                                if (Restrictions != null && Restrictions.Length > 0)
                                {
                                    res += Restrictions.ToString();
                                    res += "   ";
                                }
                                if (NominalValueCurrency != null && NominalValueCurrency.Length > 0)
                                {
                                    res += NominalValueCurrency.ToString();
                                    res += "   ";
                                }

                        if ( AdditionInfosProperties != null )
                        {
                            res += AdditionInfosProperties.ToString();
                            res += "   ";
                        }
                                if (PriceQualifier != null && PriceQualifier.Length > 0)
                                {
                                    res += PriceQualifier.ToString();
                                    res += "   ";
                                }

                        if ( QuantityExecuted != null )
                        {
                            res += QuantityExecuted.ToString();
                            res += "   ";
                        }

                        if ( QuantityRemaining != null )
                        {
                            res += QuantityRemaining.ToString();
                            res += "   ";
                        }

                        if ( QuantityTotal != null )
                        {
                            res += QuantityTotal.ToString();
                            res += "   ";
                        }
                        return res;
        }
    }


    /// <summary>
    /// Parameter set with a safety class and three boolean flags: all accounts allowed, input of
    /// number of entries allowed, and period possible.
    /// </summary>
    public class ParamPaymentFileInventory : ParamBase
    {
        public ParamPaymentFileInventory()
        {
            this.ClassName = "ParamPaymentFileInventory";
        }

        	[JsonProperty("safetyClass")]
		public string SafetyClass { get; set; }
		[JsonProperty("allAccountsAllowed")]
		public bool AllAccountsAllowed { get; set; }
		[JsonProperty("inputNumberOfEntriesAllowed")]
		public bool InputNumberOfEntriesAllowed { get; set; }
		[JsonProperty("periodPossible")]
		public bool PeriodPossible { get; set; }

        /// <summary>
        /// Only SafetyClass is appended. None of the three flags appears in the text.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (SafetyClass != null && SafetyClass.Length > 0)
                                {
                                    res += SafetyClass.ToString();
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// One error entry with a numeric code, two texts, a task id and a segment identification.
    /// CFConnectorErrors collects instances of this type in a list.
    /// </summary>
    public class ErrorDto : DtoBase
    {
        public ErrorDto()
        {
            this.ClassName = "ErrorDto";
        }

        	/// <summary>
        	/// The numeric code is serialized but not printed by ToString, so the text carries only
        	/// the textual parts of an error.
        	/// </summary>
        	[JsonProperty("errorCode")]
		public long ErrorCode { get; set; }
		[JsonProperty("errorText")]
		public string ErrorText { get; set; }
		[JsonProperty("errorFreeText")]
		public string ErrorFreeText { get; set; }
		[JsonProperty("taskId")]
		public string TaskId { get; set; }
		[JsonProperty("segmentIdentification")]
		public string SegmentIdentification { get; set; }

        /// <summary>
        /// For example, with ErrorCode = 9, ErrorText = "x" and TaskId = "7", this returns the base
        /// text + "   x   7   ". The code 9 does not appear.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                                if (ErrorText != null && ErrorText.Length > 0)
                                {
                                    res += ErrorText.ToString();
                                    res += "   ";
                                }
                                if (ErrorFreeText != null && ErrorFreeText.Length > 0)
                                {
                                    res += ErrorFreeText.ToString();
                                    res += "   ";
                                }
                                if (TaskId != null && TaskId.Length > 0)
                                {
                                    res += TaskId.ToString();
                                    res += "   ";
                                }
                                if (SegmentIdentification != null && SegmentIdentification.Length > 0)
                                {
                                    res += SegmentIdentification.ToString();
                                    res += "   ";
                                }
                        return res;
        }
    }


    /// <summary>
    /// A result type with no properties of its own. Its ClassName is its only difference from the
    /// TaskResult base.
    /// </summary>
    public class TaskResultCollectiveSepaScheduledTransferDelete : TaskResult
    {
        public TaskResultCollectiveSepaScheduledTransferDelete()
        {
            this.ClassName = "TaskResultCollectiveSepaScheduledTransferDelete";
        }

        /// <summary>
        /// This returns the base text followed by the three-space separator and nothing else.
        /// </summary>
        public override String ToString()
        {
                string res = base.ToString();
                res += "   ";
                        return res;
        }
    }
}
