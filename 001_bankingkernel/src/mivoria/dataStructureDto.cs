/*
 * Defines JSON-mapped data classes that carry request tasks, their results, parameter sets and
 * banking records between this code and a JSON peer, with wire names fixed by Newtonsoft.Json
 * JsonProperty attributes. Every constructor sets the inherited ClassName to the class's own name
 * after the base constructor has run, and the Task constructors also copy the inputs they take
 * into inherited or local properties. Each ToString override builds a log line by starting from
 * the base class's text and a three-space separator. It then appends, in declaration order, each
 * non-empty string and each non-null object property, each followed by three spaces. Numeric,
 * boolean and list properties are never written by these overrides.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{


    /// <summary>
    /// CollectiveSepaScheduledTransferDto ***
    /// </summary>
    public class CollectiveSepaScheduledTransferDto : CollectiveSepaTransferDto
    {

        /// <summary>
        /// Public parameterless constructor, which lets Newtonsoft.Json create an instance and then
        /// fill the JsonProperty-mapped properties from the payload.
        /// </summary>
        public CollectiveSepaScheduledTransferDto()
            : base()
        {
            // Runs after the CollectiveSepaTransferDto constructor, so this name replaces any
            // ClassName the base class assigned; a subclass of this type must overwrite it again
            // in the same way.
            ClassName = "CollectiveSepaScheduledTransferDto";
        }

        /// <summary>
        /// Fills only the inherited Account and the local ExecutionDate. OrderIdentification,
        /// SubmissionDate and TotalAmount stay null and NumberOfOrders stays 0 until assigned.
        /// </summary>
        public CollectiveSepaScheduledTransferDto(
              AccountDto account,
              DateTimeDto executionDate)
            : base()
        {
            // Set here too because this constructor calls base() directly rather than chaining to
            // the parameterless constructor above.
            ClassName = "CollectiveSepaScheduledTransferDto";
            Account = account;
            ExecutionDate = executionDate;
        }

        /// <summary>
        /// orderIdentification  
        /// Eigene Identifikation des Auftrages
        /// </summary>
        [JsonProperty("orderIdentification")]
        public string OrderIdentification { get; set; }

        /// <summary>
        /// executionDate  
        /// Fälligkeitstermin
        /// </summary>
        [JsonProperty("executionDate")]
        public DateTimeDto ExecutionDate { get; set; }

        /// <summary>
        /// submissionDate  
        /// Laufzeitende
        /// </summary>
        [JsonProperty("submissionDate")]
        public DateTimeDto SubmissionDate { get; set; }

        /// <summary>
        /// numberOfOrders  
        /// Anzahl Zahlungsvorgänge
        /// </summary>
        [JsonProperty("numberOfOrders")]
        public long NumberOfOrders { get; set; }

        /// <summary>
        /// totalAmount  
        /// Summe Zahlungsvorgänge
        /// </summary>
        [JsonProperty("totalAmount")]
        public AmountDto TotalAmount { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Example: with OrderIdentification "A1", ExecutionDate set and SubmissionDate and
            // TotalAmount null, the result is the base text, three spaces, "A1", three spaces,
            // then ExecutionDate's text and three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            // A null and an empty identification are treated alike: neither adds text or a
            // separator.
            if ((OrderIdentification != null) && (OrderIdentification.Length > 0))
            {
                sLog += OrderIdentification;
                sLog += "   ";
            }
            // Object parts are checked only for null; concatenation then inserts their own
            // ToString text.
            if (ExecutionDate != null)
            {
                sLog += ExecutionDate;
                sLog += "   ";
            }
            if (SubmissionDate != null)
            {
                sLog += SubmissionDate;
                sLog += "   ";
            }
            // NumberOfOrders is a long and is never appended, so the count is absent from the log
            // line even when non-zero.
            if (TotalAmount != null)
            {
                sLog += TotalAmount;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// ParamExemptionDataInstitute ***
    /// </summary>
    public class ParamExemptionDataInstitute : DtoBase
    {

        /// <summary>
        /// JSON-mapped record with a numeric code and a name.
        /// </summary>
        public ParamExemptionDataInstitute()
            : base()
        {
            // Replaces the ClassName that the DtoBase constructor may have set.
            ClassName = "ParamExemptionDataInstitute";
        }

        /// <summary>
        /// instituteCode  
        /// Identifikation der Stelle 
        /// </summary>
        [JsonProperty("instituteCode")]
        public long InstituteCode { get; set; }

        /// <summary>
        /// instituteName  
        /// Bezeichnung
        /// </summary>
        [JsonProperty("instituteName")]
        public string InstituteName { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // InstituteCode is a long and is not written, so the line shows only the base text and
            // the name.
            String sLog = base.ToString();
            sLog += "   ";
            // With InstituteName "" or null the result is just the base text followed by three
            // spaces.
            if ((InstituteName != null) && (InstituteName.Length > 0))
            {
                sLog += InstituteName;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskResultAccountTransaction ***
    /// </summary>
    public class TaskResultAccountTransaction : TaskResult
    {

        /// <summary>
        /// Result type that declares no fields of its own; everything it carries comes from
        /// TaskResult.
        /// </summary>
        public TaskResultAccountTransaction()
            : base()
        {
            ClassName = "TaskResultAccountTransaction";
        }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Returns the TaskResult text with three spaces appended and adds nothing else.
            String sLog = base.ToString();
            sLog += "   ";
            return sLog;
        }
    }


    /// <summary>
    /// ParamSepaScheduledTransferDelete ***
    /// </summary>
    public class ParamSepaScheduledTransferDelete : ParamBase
    {

        /// <summary>
        /// Parameter set holding a string class and a boolean flag.
        /// </summary>
        public ParamSepaScheduledTransferDelete()
            : base()
        {
            // Replaces the ClassName set by the ParamBase constructor.
            ClassName = "ParamSepaScheduledTransferDelete";
        }

        /// <summary>
        /// safetyClass  
        /// Sicherheitsklasse
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// sendingOfOrderDataRequired  
        /// Auftragsdaten einsenden erforderlich
        /// </summary>
        [JsonProperty("sendingOfOrderDataRequired")]
        public bool SendingOfOrderDataRequired { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // SendingOfOrderDataRequired is a bool and is not included; only SafetyClass can
            // extend the base text.
            String sLog = base.ToString();
            sLog += "   ";
            // An empty SafetyClass is skipped just like a null one.
            if ((SafetyClass != null) && (SafetyClass.Length > 0))
            {
                sLog += SafetyClass;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// AllowedTransDto ***
    /// </summary>
    public class AllowedTransDto : DtoBase
    {

        /// <summary>
        /// Record with a key string, a count, a kind, an amount and a day count.
        /// </summary>
        public AllowedTransDto()
            : base()
        {
            // Overwrites ClassName after DtoBase's constructor has run.
            ClassName = "AllowedTransDto";
        }

        /// <summary>
        /// trans  
        /// TA-Nr.
        /// </summary>
        [JsonProperty("trans")]
        public string Trans { get; set; }

        /// <summary>
        /// neededSig  
        /// benötigte TAN-Anzahl
        /// </summary>
        [JsonProperty("neededSig")]
        public long NeededSig { get; set; }

        /// <summary>
        /// limitKind  
        /// Limitart
        /// </summary>
        [JsonProperty("limitKind")]
        public string LimitKind { get; set; }

        /// <summary>
        /// limitAmount  
        /// Limit-Betrag 
        /// </summary>
        [JsonProperty("limitAmount")]
        public AmountDto LimitAmount { get; set; }

        /// <summary>
        /// limitDays  
        /// Limit-Tage
        /// </summary>
        [JsonProperty("limitDays")]
        public long LimitDays { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // NeededSig and LimitDays are longs and are left out. Example: Trans "T1", LimitKind
            // "" and LimitAmount null give the base text, three spaces, "T1" and three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            if ((Trans != null) && (Trans.Length > 0))
            {
                sLog += Trans;
                sLog += "   ";
            }
            // Uses the same null-or-empty test as Trans, so an empty kind leaves no extra
            // separator.
            if ((LimitKind != null) && (LimitKind.Length > 0))
            {
                sLog += LimitKind;
                sLog += "   ";
            }
            // LimitAmount is appended through its own ToString whenever it is not null.
            if (LimitAmount != null)
            {
                sLog += LimitAmount;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskResultSepaStandingOrderDelete ***
    /// </summary>
    public class TaskResultSepaStandingOrderDelete : TaskResult
    {

        /// <summary>
        /// Result type with no fields of its own beyond TaskResult.
        /// </summary>
        public TaskResultSepaStandingOrderDelete()
            : base()
        {
            ClassName = "TaskResultSepaStandingOrderDelete";
        }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Yields the base text plus three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            return sLog;
        }
    }


    /// <summary>
    /// AccountInformationInterestBonusRateDto ***
    /// </summary>
    public class AccountInformationInterestBonusRateDto : DtoBase
    {

        /// <summary>
        /// Record of two string markers and two AmountDto values.
        /// </summary>
        public AccountInformationInterestBonusRateDto()
            : base()
        {
            ClassName = "AccountInformationInterestBonusRateDto";
        }

        /// <summary>
        /// rateMark  
        /// Satzmerkmal
        /// </summary>
        [JsonProperty("rateMark")]
        public string RateMark { get; set; }

        /// <summary>
        /// rateKind  
        /// Satzart
        /// </summary>
        [JsonProperty("rateKind")]
        public string RateKind { get; set; }

        /// <summary>
        /// limitFromAmount  
        /// Betragsgrenze von
        /// </summary>
        [JsonProperty("limitFromAmount")]
        public AmountDto LimitFromAmount { get; set; }

        /// <summary>
        /// creditInterestPercent  
        /// Zinssatz Haben
        /// </summary>
        [JsonProperty("creditInterestPercent")]
        public AmountDto CreditInterestPercent { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Example: RateMark "M", RateKind null, LimitFromAmount set and CreditInterestPercent
            // null give the base text, three spaces, "M", three spaces, the LimitFromAmount text
            // and three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            if ((RateMark != null) && (RateMark.Length > 0))
            {
                sLog += RateMark;
                sLog += "   ";
            }
            if ((RateKind != null) && (RateKind.Length > 0))
            {
                sLog += RateKind;
                sLog += "   ";
            }
            // AmountDto parts are tested only for null; the amount's own ToString supplies the
            // text.
            if (LimitFromAmount != null)
            {
                sLog += LimitFromAmount;
                sLog += "   ";
            }
            if (CreditInterestPercent != null)
            {
                sLog += CreditInterestPercent;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// DepotEntryDto ***
    /// </summary>
    public class DepotEntryDto : DtoBase
    {

        /// <summary>
        /// Largest record in this group: strings, several AmountDto values, a DateTimeDto, a nested
        /// additional-info object and two lists. Both lists start as empty lists, so code that
        /// builds an instance can add items without creating the list first.
        /// </summary>
        public DepotEntryDto()
            : base()
        {
            // Set after the DtoBase constructor so this name wins.
            ClassName = "DepotEntryDto";
        }

        /// <summary>
        /// securityReferenceKind  
        /// Referenzkennzeichen des Papiers
        /// </summary>
        [JsonProperty("securityReferenceKind")]
        public long SecurityReferenceKind { get; set; }

        /// <summary>
        /// securityCode  
        /// Code des Papiers
        /// </summary>
        [JsonProperty("securityCode")]
        public string SecurityCode { get; set; }

        /// <summary>
        /// securityDescription  
        /// Papierbezeichnung
        /// </summary>
        [JsonProperty("securityDescription")]
        public string SecurityDescription { get; set; }

        /// <summary>
        /// priceAmount  
        /// Kurswert
        /// </summary>
        [JsonProperty("priceAmount")]
        public AmountDto PriceAmount { get; set; }

        /// <summary>
        /// priceOrigin  
        /// Kurs-Herkunft
        /// </summary>
        [JsonProperty("priceOrigin")]
        public string PriceOrigin { get; set; }

        /// <summary>
        /// listingDateTime  
        /// Kurs-Zeitstempel
        /// </summary>
        [JsonProperty("listingDateTime")]
        public DateTimeDto ListingDateTime { get; set; }

        /// <summary>
        /// securityDesignations  
        /// Wertpapierbezeichnung In KAI
        /// </summary>
        [JsonProperty("securityDesignations")]
        public List<string> SecurityDesignations { get; set; } = new List<string>();

        /// <summary>
        /// saldoAmount  
        /// Menge
        /// </summary>
        [JsonProperty("saldoAmount")]
        public AmountDto SaldoAmount { get; set; }

        /// <summary>
        /// numberOfAccumulatedDays  
        /// Anzahl aufgelaufener Tage
        /// </summary>
        [JsonProperty("numberOfAccumulatedDays")]
        public long NumberOfAccumulatedDays { get; set; }

        /// <summary>
        /// depotValueAmount  
        /// Kurswert mit verwahrungsentgelt
        /// </summary>
        [JsonProperty("depotValueAmount")]
        public AmountDto DepotValueAmount { get; set; }

        /// <summary>
        /// depotValueInDepotCurrencyAmount  
        /// Kurswert mit verwahrungsentgelt in Währung des Verwahrentgelts
        /// </summary>
        [JsonProperty("depotValueInDepotCurrencyAmount")]
        public AmountDto DepotValueInDepotCurrencyAmount { get; set; }

        /// <summary>
        /// accruedIinterestAmount  
        /// aufgelaufene Stückzinsen
        /// </summary>
        [JsonProperty("accruedIinterestAmount")]
        public AmountDto AccruedIinterestAmount { get; set; }

        /// <summary>
        /// accruedIinterestInDepotCurrencyAmount  
        /// aufgelaufene Stückzinsen in Währung des Verwahrentgelts
        /// </summary>
        [JsonProperty("accruedIinterestInDepotCurrencyAmount")]
        public AmountDto AccruedIinterestInDepotCurrencyAmount { get; set; }

        /// <summary>
        /// exchangeRateAmount  
        /// Kurs Wertpapier/Menge
        /// </summary>
        [JsonProperty("exchangeRateAmount")]
        public AmountDto ExchangeRateAmount { get; set; }

        /// <summary>
        /// exchangeRateFirstCurrency  
        /// Währung vom Kurs Wertpapier
        /// </summary>
        [JsonProperty("exchangeRateFirstCurrency")]
        public string ExchangeRateFirstCurrency { get; set; }

        /// <summary>
        /// priceQualifier  
        /// Kursqualifizierer
        /// </summary>
        [JsonProperty("priceQualifier")]
        public string PriceQualifier { get; set; }

        /// <summary>
        /// additionalPriceOrigin  
        /// Kurs-Herkunft
        /// </summary>
        [JsonProperty("additionalPriceOrigin")]
        public string AdditionalPriceOrigin { get; set; }

        /// <summary>
        /// depotEntryAdditionalInfo  
        /// Anpassung
        /// </summary>
        [JsonProperty("depotEntryAdditionalInfo")]
        public DepotEntryAdditionalInfoDto DepotEntryAdditionalInfo { get; set; }

        /// <summary>
        /// depotSubEntries  
        /// </summary>
        [JsonProperty("depotSubEntries")]
        public List<DepotSubEntryDto> DepotSubEntries { get; set; } = new List<DepotSubEntryDto>();

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // SecurityReferenceKind, NumberOfAccumulatedDays, SecurityDesignations and
            // DepotSubEntries are never appended, so the log line shows neither the list contents
            // nor the numeric fields.
            String sLog = base.ToString();
            sLog += "   ";
            // String fields pass only when non-null and non-empty; object fields below pass when
            // non-null.
            if ((SecurityCode != null) && (SecurityCode.Length > 0))
            {
                sLog += SecurityCode;
                sLog += "   ";
            }
            if ((SecurityDescription != null) && (SecurityDescription.Length > 0))
            {
                sLog += SecurityDescription;
                sLog += "   ";
            }
            if (PriceAmount != null)
            {
                sLog += PriceAmount;
                sLog += "   ";
            }
            if ((PriceOrigin != null) && (PriceOrigin.Length > 0))
            {
                sLog += PriceOrigin;
                sLog += "   ";
            }
            if (ListingDateTime != null)
            {
                sLog += ListingDateTime;
                sLog += "   ";
            }
            if (SaldoAmount != null)
            {
                sLog += SaldoAmount;
                sLog += "   ";
            }
            if (DepotValueAmount != null)
            {
                sLog += DepotValueAmount;
                sLog += "   ";
            }
            if (DepotValueInDepotCurrencyAmount != null)
            {
                sLog += DepotValueInDepotCurrencyAmount;
                sLog += "   ";
            }
            // The accrued-interest properties keep their spelling in both the C# name and the JSON
            // key; renaming the C# property alone leaves the wire name unchanged because the
            // attribute fixes it.
            if (AccruedIinterestAmount != null)
            {
                sLog += AccruedIinterestAmount;
                sLog += "   ";
            }
            if (AccruedIinterestInDepotCurrencyAmount != null)
            {
                sLog += AccruedIinterestInDepotCurrencyAmount;
                sLog += "   ";
            }
            if (ExchangeRateAmount != null)
            {
                sLog += ExchangeRateAmount;
                sLog += "   ";
            }
            if ((ExchangeRateFirstCurrency != null) && (ExchangeRateFirstCurrency.Length > 0))
            {
                sLog += ExchangeRateFirstCurrency;
                sLog += "   ";
            }
            if ((PriceQualifier != null) && (PriceQualifier.Length > 0))
            {
                sLog += PriceQualifier;
                sLog += "   ";
            }
            if ((AdditionalPriceOrigin != null) && (AdditionalPriceOrigin.Length > 0))
            {
                sLog += AdditionalPriceOrigin;
                sLog += "   ";
            }
            // The nested additional-info object is rendered through its own ToString, which may in
            // turn add more separators.
            if (DepotEntryAdditionalInfo != null)
            {
                sLog += DepotEntryAdditionalInfo;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskAccountTransaction ***
    /// </summary>
    public class TaskAccountTransaction : TaskKernel
    {

        /// <summary>
        /// Task type whose constructors also set inherited Access and Account; it adds an optional
        /// date range and two flags.
        /// </summary>
        public TaskAccountTransaction()
            : base()
        {
            // Overwrites the ClassName set by the TaskKernel constructor.
            ClassName = "TaskAccountTransaction";
        }

        /// <summary>
        /// Sets only Access and Account. FromDate and ToDate stay null, and PrefereMtSwift and
        /// PagingActive stay false until assigned.
        /// </summary>
        public TaskAccountTransaction(
              AccessDto access,
              AccountDto account)
            : base()
        {
            ClassName = "TaskAccountTransaction";
            Access = access;
            Account = account;

        }

        /// <summary>
        /// fromDate  
        /// </summary>
        [JsonProperty("fromDate")]
        public DateTimeDto FromDate { get; set; }

        /// <summary>
        /// toDate  
        /// </summary>
        [JsonProperty("toDate")]
        public DateTimeDto ToDate { get; set; }

        /// <summary>
        ///  prefereMtSwift 
        /// </summary>
        [JsonProperty("prefereMtSwift")]
        public Boolean PrefereMtSwift { get; set; }

        /// <summary>
        ///  pagingActive 
        /// </summary>
        [JsonProperty("pagingActive")]
        public Boolean PagingActive { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Only the date range is written after the base text; both booleans are omitted.
            String sLog = base.ToString();
            sLog += "   ";
            // When both dates are null the result is the base text followed by three spaces.
            if (FromDate != null)
            {
                sLog += FromDate;
                sLog += "   ";
            }
            if (ToDate != null)
            {
                sLog += ToDate;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// BuildingLoanTransactionDto ***
    /// </summary>
    public class BuildingLoanTransactionDto : DtoBase
    {

        /// <summary>
        /// Record of one amount, two dates and a text.
        /// </summary>
        public BuildingLoanTransactionDto()
            : base()
        {
            // Overwrites the ClassName assigned by DtoBase.
            ClassName = "BuildingLoanTransactionDto";
        }

        /// <summary>
        /// bookingAmount  
        /// Umsatzbetrag
        /// </summary>
        [JsonProperty("bookingAmount")]
        public AmountDto BookingAmount { get; set; }

        /// <summary>
        /// valutaDate  
        /// Valuta
        /// </summary>
        [JsonProperty("valutaDate")]
        public DateTimeDto ValutaDate { get; set; }

        /// <summary>
        /// bookingDate  
        /// Buchungsdatum
        /// </summary>
        [JsonProperty("bookingDate")]
        public DateTimeDto BookingDate { get; set; }

        /// <summary>
        /// bookingText  
        /// Buchungstext
        /// </summary>
        [JsonProperty("bookingText")]
        public string BookingText { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Every property of this class can appear. Fields come out in the order amount, valuta
            // date, booking date, text, each followed by three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            if (BookingAmount != null)
            {
                sLog += BookingAmount;
                sLog += "   ";
            }
            if (ValutaDate != null)
            {
                sLog += ValutaDate;
                sLog += "   ";
            }
            if (BookingDate != null)
            {
                sLog += BookingDate;
                sLog += "   ";
            }
            // An empty booking text is skipped like a null one.
            if ((BookingText != null) && (BookingText.Length > 0))
            {
                sLog += BookingText;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// ParamTanListInformation ***
    /// </summary>
    public class ParamTanListInformation : ParamBase
    {

        /// <summary>
        /// Parameter set with a single string property.
        /// </summary>
        public ParamTanListInformation()
            : base()
        {
            // Replaces the ParamBase ClassName.
            ClassName = "ParamTanListInformation";
        }

        /// <summary>
        /// safetyClass  
        /// Sicherheitsklasse
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Gives the base text plus three spaces, then SafetyClass and three more spaces when
            // it is non-empty.
            String sLog = base.ToString();
            sLog += "   ";
            if ((SafetyClass != null) && (SafetyClass.Length > 0))
            {
                sLog += SafetyClass;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// AccountInformationAddressDto ***
    /// </summary>
    public class AccountInformationAddressDto : DtoBase
    {

        /// <summary>
        /// Record of contact strings plus a numeric country code.
        /// </summary>
        public AccountInformationAddressDto()
            : base()
        {
            // Overwrites ClassName after the DtoBase constructor.
            ClassName = "AccountInformationAddressDto";
        }

        /// <summary>
        /// name1  
        /// Name1
        /// </summary>
        [JsonProperty("name1")]
        public string Name1 { get; set; }

        /// <summary>
        /// name2  
        /// Name2
        /// </summary>
        [JsonProperty("name2")]
        public string Name2 { get; set; }

        /// <summary>
        /// streetPoBox  
        /// Straße / Postfach
        /// </summary>
        [JsonProperty("streetPoBox")]
        public string StreetPoBox { get; set; }

        /// <summary>
        /// postCode  
        /// Postleitzahl
        /// </summary>
        [JsonProperty("postCode")]
        public string PostCode { get; set; }

        /// <summary>
        /// location  
        /// Ort
        /// </summary>
        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// countryCode  
        /// Landeskennzeichen
        /// </summary>
        [JsonProperty("countryCode")]
        public long CountryCode { get; set; }

        /// <summary>
        /// phoneNumber  
        /// Telefon-Nr.
        /// </summary>
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// fax  
        /// Fax-Nr.
        /// </summary>
        [JsonProperty("fax")]
        public string Fax { get; set; }

        /// <summary>
        /// email  
        /// Email-Adresse
        /// </summary>
        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // CountryCode is a long and is not written. The eight strings appear in declaration
            // order, with null or empty ones dropped entirely, so a reader of the log cannot tell
            // which field a given piece came from.
            String sLog = base.ToString();
            sLog += "   ";
            // Example: Name1 "X", Name2 "" and all others null give the base text, three spaces,
            // "X" and three spaces.
            if ((Name1 != null) && (Name1.Length > 0))
            {
                sLog += Name1;
                sLog += "   ";
            }
            if ((Name2 != null) && (Name2.Length > 0))
            {
                sLog += Name2;
                sLog += "   ";
            }
            if ((StreetPoBox != null) && (StreetPoBox.Length > 0))
            {
                sLog += StreetPoBox;
                sLog += "   ";
            }
            if ((PostCode != null) && (PostCode.Length > 0))
            {
                sLog += PostCode;
                sLog += "   ";
            }
            if ((Location != null) && (Location.Length > 0))
            {
                sLog += Location;
                sLog += "   ";
            }
            if ((PhoneNumber != null) && (PhoneNumber.Length > 0))
            {
                sLog += PhoneNumber;
                sLog += "   ";
            }
            if ((Fax != null) && (Fax.Length > 0))
            {
                sLog += Fax;
                sLog += "   ";
            }
            if ((Email != null) && (Email.Length > 0))
            {
                sLog += Email;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// ParamAccountTransactionCamt ***
    /// </summary>
    public class ParamAccountTransactionCamt : ParamBase
    {

        /// <summary>
        /// Parameter set with a string, a day count, two flags and a list of format strings that
        /// starts empty.
        /// </summary>
        public ParamAccountTransactionCamt()
            : base()
        {
            // Replaces the ClassName set by ParamBase.
            ClassName = "ParamAccountTransactionCamt";
        }

        /// <summary>
        /// safetyClass  
        /// Sicherheitsklasse
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// storagePeriod  
        /// zurück bis zu X Tage
        /// </summary>
        [JsonProperty("storagePeriod")]
        public long StoragePeriod { get; set; }

        /// <summary>
        /// inputNumberOfEntriesAllowed  
        /// Anzahl will eingegeben werden
        /// </summary>
        [JsonProperty("inputNumberOfEntriesAllowed")]
        public Boolean InputNumberOfEntriesAllowed { get; set; }

        /// <summary>
        /// allAccountsAllowed  
        /// Über alle Konten erlaubt
        /// </summary>
        [JsonProperty("allAccountsAllowed")]
        public Boolean AllAccountsAllowed { get; set; }

        /// <summary>
        ///  supportedCamtDataFormats 
        /// </summary>
        [JsonProperty("supportedCamtDataFormats")]
        public List<string> SupportedCamtDataFormats { get; set; } = new List<string>();

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // StoragePeriod, both booleans and SupportedCamtDataFormats are omitted; only
            // SafetyClass may follow the base text.
            String sLog = base.ToString();
            sLog += "   ";
            if ((SafetyClass != null) && (SafetyClass.Length > 0))
            {
                sLog += SafetyClass;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskCardInformation ***
    /// </summary>
    public class TaskCardInformation : TaskKernel
    {

        /// <summary>
        /// Task type with no fields of its own; its second constructor sets inherited Access and
        /// Account.
        /// </summary>
        public TaskCardInformation()
            : base()
        {
            // Overwrites the TaskKernel ClassName.
            ClassName = "TaskCardInformation";
        }

        /// <summary>
        /// Calls base() directly, so ClassName must be set again here as well.
        /// </summary>
        public TaskCardInformation(
              AccessDto access,
              AccountDto account)
            : base()
        {
            ClassName = "TaskCardInformation";
            Access = access;
            Account = account;
        }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Yields the TaskKernel text plus three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            return sLog;
        }
    }


    /// <summary>
    /// SegmentBase ***
    /// </summary>
    public class SegmentBase : DtoBase
    {

        /// <summary>
        /// Record of an identification string and three long numbers.
        /// </summary>
        public SegmentBase()
            : base()
        {
            // Overwrites ClassName after DtoBase's constructor.
            ClassName = "SegmentBase";
        }

        /// <summary>
        /// segmentIdentification  
        /// C: Segmentkopf-Kennung
        /// </summary>
        [JsonProperty("segmentIdentification")]
        public string SegmentIdentification { get; set; }

        /// <summary>
        /// segmentNumber  
        /// D81: Segmentnummer
        /// </summary>
        [JsonProperty("segmentNumber")]
        public long SegmentNumber { get; set; }

        /// <summary>
        /// segmentVersion  
        /// D83: Segment-Version
        /// </summary>
        [JsonProperty("segmentVersion")]
        public long SegmentVersion { get; set; }

        /// <summary>
        /// referenceSegment  
        /// D81: Bezugssegment
        /// </summary>
        [JsonProperty("referenceSegment")]
        public long ReferenceSegment { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // SegmentNumber, SegmentVersion and ReferenceSegment are longs and are not written, so
            // two instances that differ only in these numbers log identically.
            String sLog = base.ToString();
            sLog += "   ";
            // With SegmentIdentification null or empty the result is the base text and three
            // spaces.
            if ((SegmentIdentification != null) && (SegmentIdentification.Length > 0))
            {
                sLog += SegmentIdentification;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskResultDepotFundsOverview ***
    /// </summary>
    public class TaskResultDepotFundsOverview : TaskResult
    {

        /// <summary>
        /// Result type adding no fields to TaskResult.
        /// </summary>
        public TaskResultDepotFundsOverview()
            : base()
        {
            ClassName = "TaskResultDepotFundsOverview";
        }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Returns the base text plus three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            return sLog;
        }
    }


    /// <summary>
    /// ParamCreditCardBalance ***
    /// </summary>
    public class ParamCreditCardBalance : ParamBase
    {

        /// <summary>
        /// Parameter set with a single string property.
        /// </summary>
        public ParamCreditCardBalance()
            : base()
        {
            // Replaces the ParamBase ClassName.
            ClassName = "ParamCreditCardBalance";
        }

        /// <summary>
        /// safetyClass  
        /// Sicherheitsklasse
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Appends SafetyClass and three spaces only when it is non-null and non-empty.
            String sLog = base.ToString();
            sLog += "   ";
            if ((SafetyClass != null) && (SafetyClass.Length > 0))
            {
                sLog += SafetyClass;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// ParamAccountStatementPdf ***
    /// </summary>
    public class ParamAccountStatementPdf : ParamBase
    {

        /// <summary>
        /// Parameter set with one string and three flags.
        /// </summary>
        public ParamAccountStatementPdf()
            : base()
        {
            // Overwrites the ClassName set by ParamBase.
            ClassName = "ParamAccountStatementPdf";
        }

        /// <summary>
        /// safetyClass  
        /// Sicherheitsklasse
        /// </summary>
        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// statementNumberAllowed  
        /// Auszugsnr. angeben erlaubt
        /// </summary>
        [JsonProperty("statementNumberAllowed")]
        public Boolean StatementNumberAllowed { get; set; }

        /// <summary>
        /// confirmationRequired  
        /// Bestätigung erforderlich
        /// </summary>
        [JsonProperty("confirmationRequired")]
        public Boolean ConfirmationRequired { get; set; }

        /// <summary>
        /// enterNumberOfEntriesAllowed  
        /// Anzahl der zu listenden Umsätze angeben erlaubt
        /// </summary>
        [JsonProperty("enterNumberOfEntriesAllowed")]
        public Boolean EnterNumberOfEntriesAllowed { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // The three booleans are not included; only SafetyClass can extend the base text.
            String sLog = base.ToString();
            sLog += "   ";
            if ((SafetyClass != null) && (SafetyClass.Length > 0))
            {
                sLog += SafetyClass;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskMobileToMobileTransferTanFreeSubmit ***
    /// </summary>
    public class TaskMobileToMobileTransferTanFreeSubmit : TaskKernel
    {

        /// <summary>
        /// Task type that carries a SepaTransferDto instead of an Account.
        /// </summary>
        public TaskMobileToMobileTransferTanFreeSubmit()
            : base()
        {
            // Overwrites the TaskKernel ClassName.
            ClassName = "TaskMobileToMobileTransferTanFreeSubmit";
        }

        /// <summary>
        /// Sets the inherited Access and the local SepaTransfer; nothing else is filled.
        /// </summary>
        public TaskMobileToMobileTransferTanFreeSubmit(
              AccessDto access,
              SepaTransferDto sepaTransfer)
            : base()
        {
            ClassName = "TaskMobileToMobileTransferTanFreeSubmit";
            Access = access;
            SepaTransfer = sepaTransfer;
        }

        /// <summary>
        /// sepaTransfer  
        /// </summary>
        [JsonProperty("sepaTransfer")]
        public SepaTransferDto SepaTransfer { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // The nested transfer's ToString output is inserted whole, so the line contains the
            // transfer's own base text and separators.
            String sLog = base.ToString();
            sLog += "   ";
            if (SepaTransfer != null)
            {
                sLog += SepaTransfer;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskResultExemptionData ***
    /// </summary>
    public class TaskResultExemptionData : TaskResult
    {

        /// <summary>
        /// Result type adding nothing to TaskResult.
        /// </summary>
        public TaskResultExemptionData()
            : base()
        {
            ClassName = "TaskResultExemptionData";
        }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Yields the base text plus three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            return sLog;
        }
    }


    /// <summary>
    /// TaskOrderBook ***
    /// </summary>
    public class TaskOrderBook : TaskKernel
    {

        /// <summary>
        /// Task type with inherited Access and Account plus two optional strings.
        /// </summary>
        public TaskOrderBook()
            : base()
        {
            // Overwrites the TaskKernel ClassName.
            ClassName = "TaskOrderBook";
        }

        /// <summary>
        /// Leaves Isin and OrderNumber null until assigned.
        /// </summary>
        public TaskOrderBook(
              AccessDto access,
              AccountDto account)
            : base()
        {
            ClassName = "TaskOrderBook";
            Access = access;
            Account = account;
        }

        /// <summary>
        /// isin  
        /// </summary>
        [JsonProperty("isin")]
        public string Isin { get; set; }

        /// <summary>
        /// orderNumber  
        /// </summary>
        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Example: Isin null and OrderNumber "7" give the base text, three spaces, "7" and
            // three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            if ((Isin != null) && (Isin.Length > 0))
            {
                sLog += Isin;
                sLog += "   ";
            }
            if ((OrderNumber != null) && (OrderNumber.Length > 0))
            {
                sLog += OrderNumber;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskCollectiveSepaScheduledDebitInventory ***
    /// </summary>
    public class TaskCollectiveSepaScheduledDebitInventory : TaskKernel
    {

        /// <summary>
        /// Task type with inherited Access and Account plus an optional date range.
        /// </summary>
        public TaskCollectiveSepaScheduledDebitInventory()
            : base()
        {
            // Overwrites ClassName after the TaskKernel constructor.
            ClassName = "TaskCollectiveSepaScheduledDebitInventory";
        }

        /// <summary>
        /// Sets Access and Account; FromDate and ToDate stay null.
        /// </summary>
        public TaskCollectiveSepaScheduledDebitInventory(
              AccessDto access,
              AccountDto account)
            : base()
        {
            ClassName = "TaskCollectiveSepaScheduledDebitInventory";
            Access = access;
            Account = account;

        }

        /// <summary>
        /// fromDate  
        /// </summary>
        [JsonProperty("fromDate")]
        public DateTimeDto FromDate { get; set; }

        /// <summary>
        /// toDate  
        /// </summary>
        [JsonProperty("toDate")]
        public DateTimeDto ToDate { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Each date is appended through its own ToString when non-null, in the order from,
            // then to.
            String sLog = base.ToString();
            sLog += "   ";
            if (FromDate != null)
            {
                sLog += FromDate;
                sLog += "   ";
            }
            if (ToDate != null)
            {
                sLog += ToDate;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskResultMobilePhoneConnectionDeactivateDelete ***
    /// </summary>
    public class TaskResultMobilePhoneConnectionDeactivateDelete : TaskResult
    {

        /// <summary>
        /// Result type adding no fields to TaskResult.
        /// </summary>
        public TaskResultMobilePhoneConnectionDeactivateDelete()
            : base()
        {
            ClassName = "TaskResultMobilePhoneConnectionDeactivateDelete";
        }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Returns the base text plus three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            return sLog;
        }
    }


    /// <summary>
    /// TaskDepotFundsOverview ***
    /// </summary>
    public class TaskDepotFundsOverview : TaskKernel
    {

        /// <summary>
        /// Task type with inherited Access and Account, an optional Isin and a flag that stays
        /// false unless set.
        /// </summary>
        public TaskDepotFundsOverview()
            : base()
        {
            // Overwrites the TaskKernel ClassName.
            ClassName = "TaskDepotFundsOverview";
        }

        /// <summary>
        /// Sets Access and Account only; Isin stays null.
        /// </summary>
        public TaskDepotFundsOverview(
              AccessDto access,
              AccountDto account)
            : base()
        {
            ClassName = "TaskDepotFundsOverview";
            Access = access;
            Account = account;
        }

        /// <summary>
        /// isin  
        /// </summary>
        [JsonProperty("isin")]
        public string Isin { get; set; }

        /// <summary>
        /// showAccountsWithoutInventory  
        /// </summary>
        [JsonProperty("showAccountsWithoutInventory")]
        public Boolean ShowAccountsWithoutInventory { get; set; }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // ShowAccountsWithoutInventory is a bool and is not written; only Isin may follow the
            // base text.
            String sLog = base.ToString();
            sLog += "   ";
            if ((Isin != null) && (Isin.Length > 0))
            {
                sLog += Isin;
                sLog += "   ";
            }
            return sLog;
        }
    }


    /// <summary>
    /// TaskResultCollectiveSepaScheduledTransferInventory ***
    /// </summary>
    public class TaskResultCollectiveSepaScheduledTransferInventory : TaskResult
    {

        /// <summary>
        /// Result type with no fields beyond TaskResult.
        /// </summary>
        public TaskResultCollectiveSepaScheduledTransferInventory()
            : base()
        {
            // Overwrites the ClassName assigned by TaskResult's constructor.
            ClassName = "TaskResultCollectiveSepaScheduledTransferInventory";
        }

        /// <summary>
        /// ToString method 
        /// </summary>
        public override string ToString()
        {
            // Yields the TaskResult text plus three spaces.
            String sLog = base.ToString();
            sLog += "   ";
            return sLog;
        }
    }
}
