/*
 * Carries one credit card transaction as a DTO: voucher, booking and value dates, the original and
 * booked amounts with an exchange rate string, booking state and references, and a list of
 * description entries. Newtonsoft.Json binds each property to the camelCase key in its attribute.
 * ToString turns the present values into one space-separated line. It prints the nested date and
 * amount objects through their own ToString.
 */
using System;
using System.Collections.Generic;

namespace mivoria
{
    public class CreditCardTransactionDto : DtoBase
    {
        public CreditCardTransactionDto()
        {
            ClassName = "CreditCardTransactionDto";
        }

        [Newtonsoft.Json.JsonProperty("salesOwner")]
        public String SalesOwner { get; set; }

        [Newtonsoft.Json.JsonProperty("voucherDate")]
        public DateTimeDto VoucherDate { get; set; }

        [Newtonsoft.Json.JsonProperty("bookingDate")]
        public DateTimeDto BookingDate { get; set; }

        [Newtonsoft.Json.JsonProperty("valueDate")]
        public DateTimeDto ValueDate { get; set; }

        [Newtonsoft.Json.JsonProperty("originalAmount")]
        public AmountDto OriginalAmount { get; set; }

        /// <summary>
        /// Kept as text rather than a number, so no parsing or rounding happens here. The string is
        /// printed exactly as stored.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exchangeRate")]
        public String ExchangeRate { get; set; }

        [Newtonsoft.Json.JsonProperty("bookingAmount")]
        public AmountDto BookingAmount { get; set; }

        /// <summary>
        /// Numeric, so 0 stands for both an explicit zero and an absent key. ToString does not
        /// print it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("countryIndicator")]
        public long CountryIndicator { get; set; }

        /// <summary>
        /// False both when the JSON says false and when the key is missing. ToString does not print
        /// it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("booked")]
        public Boolean Booked { get; set; }

        [Newtonsoft.Json.JsonProperty("bookingReference")]
        public String BookingReference { get; set; }

        [Newtonsoft.Json.JsonProperty("chargesKey")]
        public String ChargesKey { get; set; }

        [Newtonsoft.Json.JsonProperty("billingCode")]
        public String BillingCode { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add entries without a null check. With
        /// Newtonsoft's default settings, deserialization fills this same instance. Its entries are
        /// not part of ToString.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("transactionDescriptions")]
        public List<TransactionDescriptionDto> TransactionDescriptions { get; set; } = new List<TransactionDescriptionDto>();

        [Newtonsoft.Json.JsonProperty("gaaBookingReference")]
        public String GaaBookingReference { get; set; }

        [Newtonsoft.Json.JsonProperty("aeeBookingReference")]
        public String AeeBookingReference { get; set; }

        /// <summary>
        /// After the base text and three spaces, appends each present value followed by three
        /// spaces. Strings need to be non-null and non-empty. The date and amount objects need only
        /// be non-null and are rendered by string concatenation through their own ToString.
        /// CountryIndicator, Booked and TransactionDescriptions are skipped. With only SalesOwner
        /// "Shop" set, the result is base + "   Shop   ".
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (SalesOwner != null && SalesOwner.Length > 0)
            {
                outtext += SalesOwner;
                outtext += "   ";
            }
            if (VoucherDate != null)
            {
                outtext += VoucherDate;
                outtext += "   ";
            }
            if (BookingDate != null)
            {
                outtext += BookingDate;
                outtext += "   ";
            }
            if (ValueDate != null)
            {
                outtext += ValueDate;
                outtext += "   ";
            }
            if (OriginalAmount != null)
            {
                outtext += OriginalAmount;
                outtext += "   ";
            }
            if (ExchangeRate != null && ExchangeRate.Length > 0)
            {
                outtext += ExchangeRate;
                outtext += "   ";
            }
            if (BookingAmount != null)
            {
                outtext += BookingAmount;
                outtext += "   ";
            }
            if (BookingReference != null && BookingReference.Length > 0)
            {
                outtext += BookingReference;
                outtext += "   ";
            }
            if (ChargesKey != null && ChargesKey.Length > 0)
            {
                outtext += ChargesKey;
                outtext += "   ";
            }
            if (BillingCode != null && BillingCode.Length > 0)
            {
                outtext += BillingCode;
                outtext += "   ";
            }
            if (GaaBookingReference != null && GaaBookingReference.Length > 0)
            {
                outtext += GaaBookingReference;
                outtext += "   ";
            }
            if (AeeBookingReference != null && AeeBookingReference.Length > 0)
            {
                outtext += AeeBookingReference;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
