/*
 * Models a single depot turnover entry: the security involved, quantities and prices, booking and
 * value dates, the depot and counterparty accounts, accrued interest on both sides, and several
 * indicators. Everything is bound to camelCase JSON keys through Json.NET attributes. Nested
 * objects (AmountDto, DateTimeDto, AddressDto, DepotEntryAdditionalInfoDto) hold the structured
 * parts, while codes and references stay strings. The constructor fixes ClassName, and ToString
 * produces a three-space-separated summary of the reference-typed values on top of the base text.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace mivoria {
    public class DepotTurnoversIndividuallyDto : DtoBase {

        // Construktor
        public DepotTurnoversIndividuallyDto() {
            // Initialises the inherited ClassName. The two string lists are already empty through
            // their initialisers, so a fresh instance starts with non-null lists. The long and
            // bool properties start at 0 and false.
            ClassName = "DepotTurnoversIndividuallyDto";
        }

        /*
         * Wertpapierbezeichnung
         */
        [JsonProperty("securityDesignations")]
        public List<string> SecurityDesignations { get; set; } = new List<string>();

        /*
         * An dieser Stelle erfolgt die Anzeige der Zusatzdaten
         */
        [JsonProperty("explanations")]
        public List<string> Explanations { get; set; } = new List<string>();

        /*
         * Geschaeftsvorfallart
         */
        [JsonProperty("securityReferenceKind")]
        public long SecurityReferenceKind { get; set; }

        /*
         * Wertpapiercode
         */
        [JsonProperty("securityCode")]
        public string SecurityCode { get; set; }

        /*
         * Wertpapierbezeichnung
         */
        [JsonProperty("securityDescription")]
        public string SecurityDescription { get; set; }

        /*
         * Stückzahl /Nominalbetrag
         */
        [JsonProperty("quantityAmount")]
        public AmountDto QuantityAmount { get; set; }

        /*
         * Wertangabe
         */
        [JsonProperty("priceAmount")]
        public AmountDto PriceAmount { get; set; }

        /*
         * Weitere Ordervariablen
         */
        [JsonProperty("depotEntryAdditionalInfo")]
        public DepotEntryAdditionalInfoDto DepotEntryAdditionalInfo { get; set; }

        /*
         * Buchungsdatum
         */
        [JsonProperty("bookingDate")]
        public DateTimeDto BookingDate { get; set; }

        /*
         * Transaktionscode
         */
        [JsonProperty("transactionCode")]
        public long TransactionCode { get; set; }

        /*
         * Depotkontonummer
         */
        [JsonProperty("depotAccountNumber")]
        public string DepotAccountNumber { get; set; }

        /*
         * Bankleitzahl
         */
        [JsonProperty("bankCodeNumber")]
        public string BankCodeNumber { get; set; }

        /*
         * Kundenreferenz
         */
        [JsonProperty("clientReference")]
        public string ClientReference { get; set; }

        /*
         * Bankreferenz
         */
        [JsonProperty("reference")]
        public string Reference { get; set; }

        /*
         * Depotnummer BVV/BVV2
         */
        [JsonProperty("counterpartyDepotAccountNumber")]
        public string CounterpartyDepotAccountNumber { get; set; }

        /*
         * Bankleitzahl BVV/BVV2
         */
        [JsonProperty("counterpartyBankCodeNumber")]
        public string CounterpartyBankCodeNumber { get; set; }

        /*
         * Empfänger-Adresse
         */
        [JsonProperty("receiverAddress")]
        public AddressDto ReceiverAddress { get; set; }

        /*
         * Valuta
         */
        [JsonProperty("billingDate")]
        public DateTimeDto BillingDate { get; set; }

        /*
         * Anzahl Stückzinstage positiv
         */
        [JsonProperty("accruedInterestPositiveDays")]
        public long AccruedInterestPositiveDays { get; set; }

        /*
         * Stückzinsen (Haben)
         */
        [JsonProperty("accruedInterestPositiveAmount")]
        public AmountDto AccruedInterestPositiveAmount { get; set; }

        /*
         * Anzahl Stückzinstage negativ
         */
        [JsonProperty("accruedInterestNegativeDays")]
        public long AccruedInterestNegativeDays { get; set; }

        /*
         * Stückzinsen (Soll)
         */
        [JsonProperty("accruedInterestNegativeAmount")]
        public AmountDto AccruedInterestNegativeAmount { get; set; }

        /*
         * Bruttowert des Auftrages
         */
        [JsonProperty("debitAmount")]
        public AmountDto DebitAmount { get; set; }

        /*
         * Schlusstag
         */
        [JsonProperty("debitDateStr")]
        public string DebitDateStr { get; set; }

        /*
         * Börsenschlusszeit
         */
        [JsonProperty("listingDateTime")]
        public DateTimeDto ListingDateTime { get; set; }

        /*
         * Preisherkunft
         */
        [JsonProperty("priceOrigin")]
        public string PriceOrigin { get; set; }

        /*
         * accumulated days
         */
        [JsonProperty("numberOfAccumulatedDays")]
        public long NumberOfAccumulatedDays { get; set; }

        /*
         * Buchungsbetrag
         */
        [JsonProperty("bookedAmount")]
        public AmountDto BookedAmount { get; set; }

        /*
         * Hist. Stueckzinsen
         */
        [JsonProperty("accruedInterestAmount")]
        public AmountDto AccruedInterestAmount { get; set; }

        /*
         * Transaktionskennzeichen
         */
        [JsonProperty("transactionIndicator")]
        public string TransactionIndicator { get; set; }

        /*
         * Kennzeichen fuer die steuerliche Eingabe
         */
        [JsonProperty("inputIndicator")]
        public string InputIndicator { get; set; }

        /*
         * Kennzeichen des Ereignisses
         */
        [JsonProperty("corporateActionEventIndicator")]
        public string CorporateActionEventIndicator { get; set; }

        /*
         * Datum/Zeit fuer eine genaue Ausfuehrung
         */
        [JsonProperty("billingDateTime")]
        public DateTimeDto BillingDateTime { get; set; }

        /*
         * Preisqualifier
         */
        [JsonProperty("priceQualifier")]
        public string PriceQualifier { get; set; }

        /*
         * Inversion des Datensatzes?
         * 
         * <pre>
         * true - der Datensatz ist invertiert
         * false - der Datensatz ist nicht invertiert
         * </pre>
         */
        [JsonProperty("isInversion")]
        public bool IsInversion { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            // Only reference-typed values appear in the output. The two string lists, the long
            // fields (reference kind, transaction code, day counts) and IsInversion are never
            // appended, so two entries that differ only in those fields produce the same text.
            string result = base.ToString();
            result += "   ";
            // String fields pass only when non-null and non-empty. An empty SecurityCode is
            // skipped just as null is, and it adds no extra separator.
            if(SecurityCode != null && SecurityCode.Length > 0) {
                result += SecurityCode.ToString();
                result += "   ";
            }
            if(SecurityDescription != null && SecurityDescription.Length > 0) {
                result += SecurityDescription.ToString();
                result += "   ";
            }
            // Quantity and price are AmountDto objects, so only a null check applies, and their
            // text comes from AmountDto.ToString.
            if(QuantityAmount != null) {
                result += QuantityAmount.ToString();
                result += "   ";
            }
            if(PriceAmount != null) {
                result += PriceAmount.ToString();
                result += "   ";
            }
            // The nested additional-info object contributes whatever its own ToString returns,
            // placed inline between the surrounding separators.
            if(DepotEntryAdditionalInfo != null) {
                result += DepotEntryAdditionalInfo.ToString();
                result += "   ";
            }
            // BookingDate and the later BillingDate are separate DateTimeDto values. Both print
            // when set, in the order written here.
            if(BookingDate != null) {
                result += BookingDate.ToString();
                result += "   ";
            }
            // The own depot account and bank code come first, then the customer and bank
            // references, then the counterparty pair. This order is fixed by the sequence of
            // checks, not by the JSON input.
            if(DepotAccountNumber != null && DepotAccountNumber.Length > 0) {
                result += DepotAccountNumber.ToString();
                result += "   ";
            }
            if(BankCodeNumber != null && BankCodeNumber.Length > 0) {
                result += BankCodeNumber.ToString();
                result += "   ";
            }
            if(ClientReference != null && ClientReference.Length > 0) {
                result += ClientReference.ToString();
                result += "   ";
            }
            if(Reference != null && Reference.Length > 0) {
                result += Reference.ToString();
                result += "   ";
            }
            // The counterparty account and bank code are checked independently, so one can appear
            // without the other.
            if(CounterpartyDepotAccountNumber != null && CounterpartyDepotAccountNumber.Length > 0) {
                result += CounterpartyDepotAccountNumber.ToString();
                result += "   ";
            }
            if(CounterpartyBankCodeNumber != null && CounterpartyBankCodeNumber.Length > 0) {
                result += CounterpartyBankCodeNumber.ToString();
                result += "   ";
            }
            // The receiver address is a nested AddressDto and is printed through its own ToString
            // when present.
            if(ReceiverAddress != null) {
                result += ReceiverAddress.ToString();
                result += "   ";
            }
            if(BillingDate != null) {
                result += BillingDate.ToString();
                result += "   ";
            }
            // Only the accrued-interest amounts are shown; the matching day counts are long values
            // and do not appear. With both amounts set, the credit amount comes before the debit
            // amount.
            if(AccruedInterestPositiveAmount != null) {
                result += AccruedInterestPositiveAmount.ToString();
                result += "   ";
            }
            if(AccruedInterestNegativeAmount != null) {
                result += AccruedInterestNegativeAmount.ToString();
                result += "   ";
            }
            // DebitAmount is an AmountDto and prints through its own ToString.
            if(DebitAmount != null) {
                result += DebitAmount.ToString();
                result += "   ";
            }
            // DebitDateStr is kept as a raw string, unlike the DateTimeDto dates, so it is
            // appended exactly as held.
            if(DebitDateStr != null && DebitDateStr.Length > 0) {
                result += DebitDateStr.ToString();
                result += "   ";
            }
            // ListingDateTime and PriceOrigin follow in declaration order, and each is skipped
            // when absent.
            if(ListingDateTime != null) {
                result += ListingDateTime.ToString();
                result += "   ";
            }
            if(PriceOrigin != null && PriceOrigin.Length > 0) {
                result += PriceOrigin.ToString();
                result += "   ";
            }
            // The booked amount and the historical accrued interest are both AmountDto values and
            // get the same null-only check.
            if(BookedAmount != null) {
                result += BookedAmount.ToString();
                result += "   ";
            }
            if(AccruedInterestAmount != null) {
                result += AccruedInterestAmount.ToString();
                result += "   ";
            }
            // The three indicator strings follow the non-empty rule, so an indicator held as an
            // empty string leaves no trace in the output.
            if(TransactionIndicator != null && TransactionIndicator.Length > 0) {
                result += TransactionIndicator.ToString();
                result += "   ";
            }
            if(InputIndicator != null && InputIndicator.Length > 0) {
                result += InputIndicator.ToString();
                result += "   ";
            }
            if(CorporateActionEventIndicator != null && CorporateActionEventIndicator.Length > 0) {
                result += CorporateActionEventIndicator.ToString();
                result += "   ";
            }
            // BillingDateTime is a separate DateTimeDto from BillingDate and is printed
            // independently of it.
            if(BillingDateTime != null) {
                result += BillingDateTime.ToString();
                result += "   ";
            }
            // PriceQualifier is the last value, and nothing follows it except its trailing
            // separator.
            if(PriceQualifier != null && PriceQualifier.Length > 0) {
                result += PriceQualifier.ToString();
                result += "   ";
            }
            // With only SecurityCode and BookingDate set, the result is the base text, three
            // spaces, the code, three spaces, the date text, three spaces.
            return result;
        }
    }
}
