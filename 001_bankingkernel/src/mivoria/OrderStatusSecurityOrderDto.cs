/*
 * Describes one security order as a DTO. It holds a sender reference and creation time, depot,
 * payment and remitter account data, and the security given by kind, code and descriptions. It
 * also holds quantity, trading venue, up to three price amounts each with a qualifier, a stop
 * price, several indicator strings and an expiry date. Newtonsoft.Json binds each property to the
 * camelCase key in its attribute. ToString renders the present values in declaration order as one
 * space-separated line. It leaves out the two lists, the numeric kind and the boolean flag.
 */
using System;
using System.Collections.Generic;

namespace mivoria
{
    public class OrderStatusSecurityOrderDto : DtoBase
    {
        public OrderStatusSecurityOrderDto()
        {
            ClassName = "OrderStatusSecurityOrderDto";
        }

        [Newtonsoft.Json.JsonProperty("referenceOfSender")]
        public String ReferenceOfSender { get; set; }

        [Newtonsoft.Json.JsonProperty("creationDateTime")]
        public DateTimeDto CreationDateTime { get; set; }

        [Newtonsoft.Json.JsonProperty("transactionTypeIndicator")]
        public String TransactionTypeIndicator { get; set; }

        [Newtonsoft.Json.JsonProperty("depotAccountNumber")]
        public String DepotAccountNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("bankCodeNumber")]
        public String BankCodeNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("paymentDepotAccountNumber")]
        public String PaymentDepotAccountNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("paymentBankCodeNumber")]
        public String PaymentBankCodeNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("remitterBankCodeNumber")]
        public String RemitterBankCodeNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("remitterPhoneNumber")]
        public String RemitterPhoneNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("remitterDepotKey")]
        public String RemitterDepotKey { get; set; }

        /// <summary>
        /// Initialized to an empty list, so it is not null after construction unless a caller or
        /// the JSON assigns null. Its rows are not printed by ToString.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remitterSuitorTextRows")]
        public List<String> RemitterSuitorTextRows { get; set; } = new List<String>();

        [Newtonsoft.Json.JsonProperty("remitterIncentiveAttribute")]
        public String RemitterIncentiveAttribute { get; set; }

        /// <summary>
        /// Numeric, so 0 stands for both an explicit zero and an absent key. ToString skips it, so
        /// two orders that differ only here print identically.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("securityReferenceKind")]
        public long SecurityReferenceKind { get; set; }

        [Newtonsoft.Json.JsonProperty("securityCode")]
        public String SecurityCode { get; set; }

        [Newtonsoft.Json.JsonProperty("securityDescription")]
        public String SecurityDescription { get; set; }

        /// <summary>
        /// Handled like RemitterSuitorTextRows: empty by default and left out of ToString.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("securityDesignations")]
        public List<String> SecurityDesignations { get; set; } = new List<String>();

        [Newtonsoft.Json.JsonProperty("quantityAmount")]
        public AmountDto QuantityAmount { get; set; }

        /// <summary>
        /// Held as a string, not a number, so no range or format check is done on it here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxNumberOfDenominations")]
        public String MaxNumberOfDenominations { get; set; }

        [Newtonsoft.Json.JsonProperty("tradingPlace")]
        public String TradingPlace { get; set; }

        [Newtonsoft.Json.JsonProperty("burseIdentificationCode")]
        public String BurseIdentificationCode { get; set; }

        /// <summary>
        /// First of three amount-and-qualifier pairs, with SecondPriceAmount/SecondPriceQualifier
        /// and ThirdPriceAmount/ThirdPriceQualifier. Each amount is a separate AmountDto that may
        /// be null independently of its qualifier string.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("priceAmount")]
        public AmountDto PriceAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("priceQualifier")]
        public String PriceQualifier { get; set; }

        /// <summary>
        /// Has no qualifier property of its own, unlike the three price amounts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("stopPriceAmount")]
        public AmountDto StopPriceAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("limitIndicator")]
        public String LimitIndicator { get; set; }

        [Newtonsoft.Json.JsonProperty("orderIndicator")]
        public String OrderIndicator { get; set; }

        [Newtonsoft.Json.JsonProperty("specialConditionsIndicator")]
        public String SpecialConditionsIndicator { get; set; }

        [Newtonsoft.Json.JsonProperty("timeLimitIndicator")]
        public String TimeLimitIndicator { get; set; }

        [Newtonsoft.Json.JsonProperty("orderExpiryDate")]
        public DateTimeDto OrderExpiryDate { get; set; }

        /// <summary>
        /// False when absent from the JSON and never printed by ToString.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("used22H")]
        public Boolean Used22H { get; set; }

        [Newtonsoft.Json.JsonProperty("secondPriceAmount")]
        public AmountDto SecondPriceAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("secondPriceQualifier")]
        public String SecondPriceQualifier { get; set; }

        [Newtonsoft.Json.JsonProperty("thirdPriceAmount")]
        public AmountDto ThirdPriceAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("thirdPriceQualifier")]
        public String ThirdPriceQualifier { get; set; }

        [Newtonsoft.Json.JsonProperty("priceFixingIndicator")]
        public String PriceFixingIndicator { get; set; }

        /// <summary>
        /// Starts from base.ToString() plus three spaces, then appends each field's value followed
        /// by three spaces, in turn. String fields must be non-null and non-empty. AmountDto and
        /// DateTimeDto fields need only be non-null and are rendered with their own ToString
        /// through concatenation. Nothing is labelled, so a blank field leaves no trace. With only
        /// SecurityCode "A1" and TradingPlace "X" set, the result is base + "   A1   X   ".
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (ReferenceOfSender != null && ReferenceOfSender.Length > 0)
            {
                outtext += ReferenceOfSender;
                outtext += "   ";
            }
            if (CreationDateTime != null)
            {
                outtext += CreationDateTime;
                outtext += "   ";
            }
            if (TransactionTypeIndicator != null && TransactionTypeIndicator.Length > 0)
            {
                outtext += TransactionTypeIndicator;
                outtext += "   ";
            }
            if (DepotAccountNumber != null && DepotAccountNumber.Length > 0)
            {
                outtext += DepotAccountNumber;
                outtext += "   ";
            }
            if (BankCodeNumber != null && BankCodeNumber.Length > 0)
            {
                outtext += BankCodeNumber;
                outtext += "   ";
            }
            if (PaymentDepotAccountNumber != null && PaymentDepotAccountNumber.Length > 0)
            {
                outtext += PaymentDepotAccountNumber;
                outtext += "   ";
            }
            if (PaymentBankCodeNumber != null && PaymentBankCodeNumber.Length > 0)
            {
                outtext += PaymentBankCodeNumber;
                outtext += "   ";
            }
            if (RemitterBankCodeNumber != null && RemitterBankCodeNumber.Length > 0)
            {
                outtext += RemitterBankCodeNumber;
                outtext += "   ";
            }
            if (RemitterPhoneNumber != null && RemitterPhoneNumber.Length > 0)
            {
                outtext += RemitterPhoneNumber;
                outtext += "   ";
            }
            if (RemitterDepotKey != null && RemitterDepotKey.Length > 0)
            {
                outtext += RemitterDepotKey;
                outtext += "   ";
            }
            if (RemitterIncentiveAttribute != null && RemitterIncentiveAttribute.Length > 0)
            {
                outtext += RemitterIncentiveAttribute;
                outtext += "   ";
            }
            // SecurityReferenceKind sits between the remitter fields and SecurityCode in
            // declaration order. It gets no branch because it is a long.
            if (SecurityCode != null && SecurityCode.Length > 0)
            {
                outtext += SecurityCode;
                outtext += "   ";
            }
            if (SecurityDescription != null && SecurityDescription.Length > 0)
            {
                outtext += SecurityDescription;
                outtext += "   ";
            }
            if (QuantityAmount != null)
            {
                outtext += QuantityAmount;
                outtext += "   ";
            }
            if (MaxNumberOfDenominations != null && MaxNumberOfDenominations.Length > 0)
            {
                outtext += MaxNumberOfDenominations;
                outtext += "   ";
            }
            if (TradingPlace != null && TradingPlace.Length > 0)
            {
                outtext += TradingPlace;
                outtext += "   ";
            }
            if (BurseIdentificationCode != null && BurseIdentificationCode.Length > 0)
            {
                outtext += BurseIdentificationCode;
                outtext += "   ";
            }
            // Each price amount is appended just before its own qualifier. An amount whose
            // qualifier is empty therefore runs straight into the next value.
            if (PriceAmount != null)
            {
                outtext += PriceAmount;
                outtext += "   ";
            }
            if (PriceQualifier != null && PriceQualifier.Length > 0)
            {
                outtext += PriceQualifier;
                outtext += "   ";
            }
            if (StopPriceAmount != null)
            {
                outtext += StopPriceAmount;
                outtext += "   ";
            }
            if (LimitIndicator != null && LimitIndicator.Length > 0)
            {
                outtext += LimitIndicator;
                outtext += "   ";
            }
            if (OrderIndicator != null && OrderIndicator.Length > 0)
            {
                outtext += OrderIndicator;
                outtext += "   ";
            }
            if (SpecialConditionsIndicator != null && SpecialConditionsIndicator.Length > 0)
            {
                outtext += SpecialConditionsIndicator;
                outtext += "   ";
            }
            if (TimeLimitIndicator != null && TimeLimitIndicator.Length > 0)
            {
                outtext += TimeLimitIndicator;
                outtext += "   ";
            }
            if (OrderExpiryDate != null)
            {
                outtext += OrderExpiryDate;
                outtext += "   ";
            }
            // Used22H is declared between the expiry date and this amount. As a boolean it gets no
            // branch.
            if (SecondPriceAmount != null)
            {
                outtext += SecondPriceAmount;
                outtext += "   ";
            }
            if (SecondPriceQualifier != null && SecondPriceQualifier.Length > 0)
            {
                outtext += SecondPriceQualifier;
                outtext += "   ";
            }
            if (ThirdPriceAmount != null)
            {
                outtext += ThirdPriceAmount;
                outtext += "   ";
            }
            if (ThirdPriceQualifier != null && ThirdPriceQualifier.Length > 0)
            {
                outtext += ThirdPriceQualifier;
                outtext += "   ";
            }
            if (PriceFixingIndicator != null && PriceFixingIndicator.Length > 0)
            {
                outtext += PriceFixingIndicator;
                outtext += "   ";
            }
            // The result always ends with three spaces, even when every optional field is empty
            // and only the base text was used.
            return outtext;
        }
    }
}
