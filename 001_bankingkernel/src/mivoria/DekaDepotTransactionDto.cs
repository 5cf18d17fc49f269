/*
 * Represents one fund-depot transaction with its turnover positions, dates, price, quantity and
 * contract details, as a data object mapped to JSON keys for Json.NET. Most values are plain
 * strings, including quantity, billing value and the sum figures, so no numeric parsing happens
 * here. Dates use DateTimeDto and the fund price uses AmountDto. The constructor records the class
 * name in the inherited ClassName, and ToString lists the scalar values that are present after the
 * base text.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
namespace mivoria {
    public class DekaDepotTransactionDto : DtoBase {

        // Construktor
        public DekaDepotTransactionDto() {
            // Sets the inherited ClassName to this type's name on every construction through this
            // parameterless constructor, which Json.NET can use to create instances.
            ClassName = "DekaDepotTransactionDto";
        }

        /*
         * Umsatz-Transaktionsposition
         */
        [JsonProperty("turnoversTransactionPositions")]
        public List<OrderBookTransactionPositionDto> TurnoversTransactionPositions { get; set; } = new List<OrderBookTransactionPositionDto>();

        /*
         * Verkaufsfunktion
         */
        [JsonProperty("salesFunction")]
        public string SalesFunction { get; set; }

        /*
         * Eingangs-Abrechnungstermin
         */
        [JsonProperty("entryReleaseDate")]
        public DateTimeDto EntryReleaseDate { get; set; }

        /*
         * Sollhabenkennzeichen
         */
        [JsonProperty("shouldHaveTags")]
        public string ShouldHaveTags { get; set; }

        /*
         * Umsatzkennzeichen
         */
        [JsonProperty("salesType")]
        public string SalesType { get; set; }

        /*
         * Abrechnungsdatum
         */
        [JsonProperty("billingDate")]
        public DateTimeDto BillingDate { get; set; }

        /*
         * Buchungsdatum
         */
        [JsonProperty("bookingDate")]
        public DateTimeDto BookingDate { get; set; }

        /*
         * Anzahl
         */
        [JsonProperty("quantity")]
        public string Quantity { get; set; }

        /*
         * Fondspreis
         */
        [JsonProperty("fundPrice")]
        public AmountDto FundPrice { get; set; }

        /*
         * Abrechnungswert
         */
        [JsonProperty("billingValue")]
        public string BillingValue { get; set; }

        /*
         * Summenberechnung
         */
        [JsonProperty("totalAmountCalculations")]
        public string TotalAmountCalculations { get; set; }

        /*
         * Vertragscodierung
         */
        [JsonProperty("contractCoded")]
        public string ContractCoded { get; set; }

        /*
         * Vertragskurzbezeichnung
         */
        [JsonProperty("contractShortDescription")]
        public string ContractShortDescription { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            // The turnover position list is not part of the output. Only the single-valued fields
            // below are appended, each followed by three spaces.
            string result = base.ToString();
            result += "   ";
            // Strings are appended only when they are non-null and non-empty, so an empty
            // SalesFunction leaves no gap. With SalesFunction set to X and nothing else set, the
            // text is the base text, three spaces, X, three spaces.
            if(SalesFunction != null && SalesFunction.Length > 0) {
                result += SalesFunction.ToString();
                result += "   ";
            }
            // Date objects are checked for null only and printed through DateTimeDto's own
            // ToString.
            if(EntryReleaseDate != null) {
                result += EntryReleaseDate.ToString();
                result += "   ";
            }
            if(ShouldHaveTags != null && ShouldHaveTags.Length > 0) {
                result += ShouldHaveTags.ToString();
                result += "   ";
            }
            if(SalesType != null && SalesType.Length > 0) {
                result += SalesType.ToString();
                result += "   ";
            }
            if(BillingDate != null) {
                result += BillingDate.ToString();
                result += "   ";
            }
            if(BookingDate != null) {
                result += BookingDate.ToString();
                result += "   ";
            }
            // Quantity is a string, so it is appended verbatim with no number formatting.
            if(Quantity != null && Quantity.Length > 0) {
                result += Quantity.ToString();
                result += "   ";
            }
            // FundPrice is the only amount object here, and it is shown through
            // AmountDto.ToString.
            if(FundPrice != null) {
                result += FundPrice.ToString();
                result += "   ";
            }
            if(BillingValue != null && BillingValue.Length > 0) {
                result += BillingValue.ToString();
                result += "   ";
            }
            if(TotalAmountCalculations != null && TotalAmountCalculations.Length > 0) {
                result += TotalAmountCalculations.ToString();
                result += "   ";
            }
            if(ContractCoded != null && ContractCoded.Length > 0) {
                result += ContractCoded.ToString();
                result += "   ";
            }
            if(ContractShortDescription != null && ContractShortDescription.Length > 0) {
                result += ContractShortDescription.ToString();
                result += "   ";
            }
            // The result always ends with three spaces, even when no field is set.
            return result;
        }
    }
}
