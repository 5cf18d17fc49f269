/*
 * Holds one sub-account of a savings fund depot as JSON-mapped string properties covering account,
 * product number, ISIN, name, inventory, contract type and prices in fund currency and in euro.
 * Every field is text, so Newtonsoft copies values across as they arrive and the class neither
 * parses nor checks them; ToString joins the non-empty ones into a single line.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class DepotFundsSubAccountDto : DtoBase
    {
        /// <summary>Standard constructor</summary> 
		public DepotFundsSubAccountDto () : base()
        {
            // Replaces the class name set during the base constructor, which runs first.
            ClassName = "DepotFundsSubAccountDto";
        }



        /// <summary>SavingsFundsAccount</summary>
        [JsonProperty("savingsFundsAccount")]
        public string SavingsFundsAccount  { get; set; }


        /// <summary>Product number (consisting of 182, 1st part of the Subject-No., depot number and security number</summary>
        [JsonProperty("savingsFundsProductNumber")]
        public string SavingsFundsProductNumber  { get; set; }


        /// <summary>of the portfolio by administrator</summary>
        [JsonProperty("savingsFundsSubAccAttribute")]
        public string SavingsFundsSubAccAttribute  { get; set; }


        /// <summary>ISIN of the portfolio</summary>
        [JsonProperty("savingsFundsIsin")]
        public string SavingsFundsIsin  { get; set; }


        /// <summary>of the portfolio</summary>
        [JsonProperty("savingsFundsName")]
        public string SavingsFundsName  { get; set; }


        /// <summary>of the portfolio</summary>
        [JsonProperty("savingsFundsInventory")]
        public string SavingsFundsInventory  { get; set; }


        /// <summary>in stock in pieces</summary>
        [JsonProperty("savingsFundsInventoryInPieces")]
        public string SavingsFundsInventoryInPieces  { get; set; }


        /// <summary>Safe type-number</summary>
        [JsonProperty("contractCoded")]
        public string ContractCoded  { get; set; }


        /// <summary>Securities type</summary>
        [JsonProperty("contractShortDescription")]
        public string ContractShortDescription  { get; set; }


        /// <summary>Trade price FW</summary>
        [JsonProperty("savingsFundsBuyoutPrice")]
        public string SavingsFundsBuyoutPrice  { get; set; }


        /// <summary>of the fund in fund currency</summary>
        [JsonProperty("savingsFundsFundCurrency")]
        public string SavingsFundsFundCurrency  { get; set; }


        /// <summary>Redemption value of the Invest-Obects in Euro</summary>
        [JsonProperty("savingsFundsBuyoutPriceInEuro")]
        public string SavingsFundsBuyoutPriceInEuro  { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // Every property here is a string, so all twelve are candidates for the summary,
            // unlike classes that also hold counters or flags.
            string retVal = base.ToString();
            retVal += "   ";

            // A field is added only if non-null and non-empty, followed by three spaces. Example:
            // SavingsFundsAccount "123" and SavingsFundsIsin "" give the base text, three spaces,
            // "123", three spaces; the empty ISIN leaves no trace.
            if(SavingsFundsAccount != null && SavingsFundsAccount.Length > 0)
            {
                retVal += SavingsFundsAccount.ToString();
                retVal += "   ";
            }
            // The parts listed in the product number's description are not split or validated
            // here; the number prints as one string.
            if(SavingsFundsProductNumber != null && SavingsFundsProductNumber.Length > 0)
            {
                retVal += SavingsFundsProductNumber.ToString();
                retVal += "   ";
            }
            if(SavingsFundsSubAccAttribute != null && SavingsFundsSubAccAttribute.Length > 0)
            {
                retVal += SavingsFundsSubAccAttribute.ToString();
                retVal += "   ";
            }
            if(SavingsFundsIsin != null && SavingsFundsIsin.Length > 0)
            {
                retVal += SavingsFundsIsin.ToString();
                retVal += "   ";
            }
            if(SavingsFundsName != null && SavingsFundsName.Length > 0)
            {
                retVal += SavingsFundsName.ToString();
                retVal += "   ";
            }
            if(SavingsFundsInventory != null && SavingsFundsInventory.Length > 0)
            {
                retVal += SavingsFundsInventory.ToString();
                retVal += "   ";
            }
            if(SavingsFundsInventoryInPieces != null && SavingsFundsInventoryInPieces.Length > 0)
            {
                retVal += SavingsFundsInventoryInPieces.ToString();
                retVal += "   ";
            }
            if(ContractCoded != null && ContractCoded.Length > 0)
            {
                retVal += ContractCoded.ToString();
                retVal += "   ";
            }
            if(ContractShortDescription != null && ContractShortDescription.Length > 0)
            {
                retVal += ContractShortDescription.ToString();
                retVal += "   ";
            }
            // The price in fund currency, the fund currency and the euro price print in that
            // order, so the first two sit together; if the currency is missing, the price appears
            // with no currency next to it.
            if(SavingsFundsBuyoutPrice != null && SavingsFundsBuyoutPrice.Length > 0)
            {
                retVal += SavingsFundsBuyoutPrice.ToString();
                retVal += "   ";
            }
            if(SavingsFundsFundCurrency != null && SavingsFundsFundCurrency.Length > 0)
            {
                retVal += SavingsFundsFundCurrency.ToString();
                retVal += "   ";
            }
            if(SavingsFundsBuyoutPriceInEuro != null && SavingsFundsBuyoutPriceInEuro.Length > 0)
            {
                retVal += SavingsFundsBuyoutPriceInEuro.ToString();
                retVal += "   ";
            }

            // Never null: at least the base text plus three spaces is returned.
            return retVal;
        }
        

	}
}
