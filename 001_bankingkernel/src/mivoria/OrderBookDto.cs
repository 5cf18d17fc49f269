/*
 * Holds one order-book entry as a JSON-mapped DtoBase object. It combines order identifiers,
 * status codes, DateTimeDto dates, AmountDto sums and a list of OrderBookTransactionPositionDto
 * positions. Numeric-looking values such as quantity and prices are kept as strings, so their
 * format is whatever the sender supplies. ToString joins the base text with every non-null,
 * non-empty scalar value, three spaces after each. The position list and both booleans are never
 * included.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    public class OrderBookDto : DtoBase
    {
        /// <summary>
        /// Stamps the inherited ClassName with the literal type name; every other member keeps its
        /// default until set.
        /// </summary>
        public OrderBookDto()
        {
            ClassName = "OrderBookDto";
        }

        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("functionTransaction")]
        public string FunctionTransaction { get; set; }

        [JsonProperty("contractStatus")]
        public string ContractStatus { get; set; }

        [JsonProperty("timeStamp")]
        public DateTimeDto TimeStamp { get; set; }

        [JsonProperty("hallmarkBuySaleBarter")]
        public string HallmarkBuySaleBarter { get; set; }

        [JsonProperty("amountTransaction")]
        public AmountDto AmountTransaction { get; set; }

        [JsonProperty("insuranceAmount")]
        public string InsuranceAmount { get; set; }

        /// <summary>
        /// Starts as an empty list, so a newly built order can take positions without a null check.
        /// A JSON null for this key can still replace the list with null, and ToString does not
        /// print its entries.
        /// </summary>
        [JsonProperty("orderBookTransactionPositions")]
        public List<OrderBookTransactionPositionDto> OrderBookTransactionPositions { get; set; } = new List<OrderBookTransactionPositionDto>();

        /// <summary>
        /// Kept as text, not a number: "0" counts as set and is printed by ToString, while ""
        /// counts as absent.
        /// </summary>
        [JsonProperty("quantity")]
        public string Quantity { get; set; }

        [JsonProperty("benefitPrice")]
        public string BenefitPrice { get; set; }

        /// <summary>
        /// A bool is false when its key is missing. Neither this flag nor
        /// IndicatorMasterClearingAccount appears in ToString.
        /// </summary>
        [JsonProperty("totalInventory")]
        public bool TotalInventory { get; set; }

        [JsonProperty("dateLimit")]
        public DateTimeDto DateLimit { get; set; }

        [JsonProperty("orderDate")]
        public DateTimeDto OrderDate { get; set; }

        [JsonProperty("bookingDate")]
        public DateTimeDto BookingDate { get; set; }

        [JsonProperty("priceLimit")]
        public string PriceLimit { get; set; }

        [JsonProperty("indicatorMasterClearingAccount")]
        public bool IndicatorMasterClearingAccount { get; set; }

        /// <summary>
        /// Typed as AmountDto, so ToString appends that object's own text form rather than a raw
        /// string.
        /// </summary>
        [JsonProperty("differentAccountConnection")]
        public AmountDto DifferentAccountConnection { get; set; }

        [JsonProperty("accountOwner")]
        public string AccountOwner { get; set; }

        [JsonProperty("instituteName")]
        public string InstituteName { get; set; }

        [JsonProperty("differentBillingDate")]
        public DateTimeDto DifferentBillingDate { get; set; }

        [JsonProperty("differentFundPrice")]
        public string DifferentFundPrice { get; set; }

        [JsonProperty("equivalentInEuro")]
        public string EquivalentInEuro { get; set; }

        /// <summary>
        /// Values are appended in declaration order, leaving out the list and the two bools.
        /// Example: OrderNumber "17", ContractStatus "" and Quantity "5", with nothing else set,
        /// give the base text followed by "   17   5   ". The empty status drops out without a
        /// trace.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (OrderNumber != null && OrderNumber.Length > 0)
            {
                result += OrderNumber;
                result += "   ";
            }

            if (FunctionTransaction != null && FunctionTransaction.Length > 0)
            {
                result += FunctionTransaction;
                result += "   ";
            }

            if (ContractStatus != null && ContractStatus.Length > 0)
            {
                result += ContractStatus;
                result += "   ";
            }

            if (TimeStamp != null)
            {
                result += TimeStamp.ToString();
                result += "   ";
            }

            if (HallmarkBuySaleBarter != null && HallmarkBuySaleBarter.Length > 0)
            {
                result += HallmarkBuySaleBarter;
                result += "   ";
            }

            if (AmountTransaction != null)
            {
                result += AmountTransaction.ToString();
                result += "   ";
            }

            // InsuranceAmount is a string, unlike AmountTransaction, so it is appended as it
            // stands instead of through a nested ToString.
            if (InsuranceAmount != null && InsuranceAmount.Length > 0)
            {
                result += InsuranceAmount;
                result += "   ";
            }

            if (Quantity != null && Quantity.Length > 0)
            {
                result += Quantity;
                result += "   ";
            }

            if (BenefitPrice != null && BenefitPrice.Length > 0)
            {
                result += BenefitPrice;
                result += "   ";
            }

            if (DateLimit != null)
            {
                result += DateLimit.ToString();
                result += "   ";
            }

            if (OrderDate != null)
            {
                result += OrderDate.ToString();
                result += "   ";
            }

            if (BookingDate != null)
            {
                result += BookingDate.ToString();
                result += "   ";
            }

            if (PriceLimit != null && PriceLimit.Length > 0)
            {
                result += PriceLimit;
                result += "   ";
            }

            if (DifferentAccountConnection != null)
            {
                result += DifferentAccountConnection.ToString();
                result += "   ";
            }

            if (AccountOwner != null && AccountOwner.Length > 0)
            {
                result += AccountOwner;
                result += "   ";
            }

            if (InstituteName != null && InstituteName.Length > 0)
            {
                result += InstituteName;
                result += "   ";
            }

            if (DifferentBillingDate != null)
            {
                result += DifferentBillingDate.ToString();
                result += "   ";
            }

            if (DifferentFundPrice != null && DifferentFundPrice.Length > 0)
            {
                result += DifferentFundPrice;
                result += "   ";
            }

            // Like every other piece, this one ends with three spaces, so the finished string
            // always ends with a separator.
            if (EquivalentInEuro != null && EquivalentInEuro.Length > 0)
            {
                result += EquivalentInEuro;
                result += "   ";
            }
            return result;
        }
    }
}
