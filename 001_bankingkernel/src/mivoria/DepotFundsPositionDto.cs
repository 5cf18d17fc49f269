/*
 * Describes one fund position in a depot as JSON-mapped properties: identifiers, holdings and
 * balances carried as text, two amount-style objects, a nested identifier object, date objects,
 * five counters and a set of yes/no flags for what may be done with the fund. Newtonsoft fills and
 * writes the properties through the names in the attributes, and the class itself does no parsing,
 * so quantities such as Holdings or CurrencyCourse stay strings and any arithmetic on them needs
 * the caller to parse them first. ToString gives a one-line summary of the text and object fields
 * only.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class DepotFundsPositionDto : DtoBase
    {
        /// <summary>Standard constructor</summary> 
		public DepotFundsPositionDto () : base()
        {
            // Set after the base constructor has run, so this name replaces the one the base
            // assigned.
            ClassName = "DepotFundsPositionDto";
        }



        /// <summary>FundAccountIdentifier</summary>
        [JsonProperty("fundAccountIdentifier")]
        public string FundAccountIdentifier  { get; set; }


        /// <summary>FundProductIdentifier</summary>
        [JsonProperty("fundProductIdentifier")]
        public string FundProductIdentifier  { get; set; }


        /// <summary>SubAccountNumber</summary>
        [JsonProperty("subAccountNumber")]
        public string SubAccountNumber  { get; set; }


        /// <summary>Holdings</summary>
        [JsonProperty("holdings")]
        public string Holdings  { get; set; }


        /// <summary>HoldingsValue</summary>
        [JsonProperty("holdingsValue")]
        public string HoldingsValue  { get; set; }


        /// <summary>ValuationCurrency</summary>
        [JsonProperty("valuationCurrency")]
        public string ValuationCurrency  { get; set; }


        /// <summary>ContractBondFundAccount</summary>
        [JsonProperty("contractBondFundAccount")]
        public string ContractBondFundAccount  { get; set; }


        /// <summary>FundsProductName</summary>
        [JsonProperty("fundsProductName")]
        public string FundsProductName  { get; set; }


        /// <summary>BuyoutPrice</summary>
        [JsonProperty("buyoutPrice")]
        public AmountDto BuyoutPrice  { get; set; }


        /// <summary>FundAccountIdentifiers</summary>
        [JsonProperty("fundAccountIdentifiers")]
        public FundAccountIdentifierDto FundAccountIdentifiers  { get; set; }



        /// <summary>The current number</summary>
        [JsonProperty("currentNumber")]
        public long CurrentNumber { get; set; }


        /// <summary>Total inventory of each genus</summary>
        [JsonProperty("totalInventoryEachGenus")]
        public string TotalInventoryEachGenus  { get; set; }


        /// <summary>NumberOfIncludedDepositPlans</summary>
        [JsonProperty("numberOfIncludedDepositPlans")]
        public long NumberOfIncludedDepositPlans { get; set; }


        /// <summary>NumberOfIncludedPayoutPlans</summary>
        [JsonProperty("numberOfIncludedPayoutPlans")]
        public long NumberOfIncludedPayoutPlans { get; set; }


        /// <summary>NumberOfIncludedVlContracts</summary>
        [JsonProperty("numberOfIncludedVlContracts")]
        public long NumberOfIncludedVlContracts { get; set; }


        /// <summary>NumberOfIncludedExchangePlans</summary>
        [JsonProperty("numberOfIncludedExchangePlans")]
        public long NumberOfIncludedExchangePlans { get; set; }


        /// <summary>Subject-Number</summary>
        [JsonProperty("contractCoded")]
        public string ContractCoded  { get; set; }


        /// <summary>ContractShortDescription</summary>
        [JsonProperty("contractShortDescription")]
        public string ContractShortDescription  { get; set; }


        /// <summary>ContractSubType</summary>
        [JsonProperty("contractSubType")]
        public string ContractSubType  { get; set; }


        /// <summary>AccountBalanceInPieces</summary>
        [JsonProperty("accountBalanceInPieces")]
        public string AccountBalanceInPieces  { get; set; }


        /// <summary>AccountBalanceInPiecesOld</summary>
        [JsonProperty("accountBalanceInPiecesOld")]
        public string AccountBalanceInPiecesOld  { get; set; }


        /// <summary>Currency</summary>
        [JsonProperty("fundCurrency")]
        public string FundCurrency  { get; set; }


        /// <summary>AccountBalance</summary>
        [JsonProperty("accountBalance")]
        public string AccountBalance  { get; set; }


        /// <summary>ISIN</summary>
        [JsonProperty("isin")]
        public string Isin  { get; set; }


        /// <summary>GenericName</summary>
        [JsonProperty("genericName")]
        public string GenericName  { get; set; }


        /// <summary>Detected liquidation price</summary>
        [JsonProperty("detectedBuyoutPrice")]
        public string DetectedBuyoutPrice  { get; set; }


        /// <summary>Determination date of the net asset value</summary>
        [JsonProperty("dateOfPriceDetection")]
        public DateTimeDto DateOfPriceDetection  { get; set; }


        /// <summary>Currency conversion from EUR into foreign currency</summary>
        [JsonProperty("buyoutPriceInEuros")]
        public string BuyoutPriceInEuros  { get; set; }


        /// <summary>CurrencyCourse</summary>
        [JsonProperty("currencyCourse")]
        public string CurrencyCourse  { get; set; }


        /// <summary>Determination date of the currency conversion</summary>
        [JsonProperty("dateOfCurrencyCourse")]
        public DateTimeDto DateOfCurrencyCourse  { get; set; }


        /// <summary>Comment / note on currency conversion</summary>
        [JsonProperty("commentForBuyoutPriceInEuros")]
        public string CommentForBuyoutPriceInEuros  { get; set; }

        /// <summary>FundBuyable</summary>
        [JsonProperty("fundBuyable")]
        public bool FundBuyable { get; set; }


        /// <summary>FundSellable</summary>
        [JsonProperty("fundSellable")]
        public bool FundSellable { get; set; }


        /// <summary>FundSellableExchangeProcess</summary>
        [JsonProperty("fundSellableExchangeProcess")]
        public bool FundSellableExchangeProcess { get; set; }


        /// <summary>FundBuyableExchangeProcess</summary>
        [JsonProperty("fundBuyableExchangeProcess")]
        public bool FundBuyableExchangeProcess { get; set; }


        /// <summary>Investment services Order placement possible</summary>
        [JsonProperty("fundDfpAble")]
        public bool FundDfpAble { get; set; }


        /// <summary>Investment services Savings plan processing possible</summary>
        [JsonProperty("fundDapAble")]
        public bool FundDapAble { get; set; }


        /// <summary>DTP-Exit possible</summary>
        [JsonProperty("fundDtpUnAble")]
        public bool FundDtpUnAble { get; set; }


        /// <summary>DTP entry possible</summary>
        [JsonProperty("fundDtpInAble")]
        public bool FundDtpInAble { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // The summary is built by appending to one string: base text first, then each chosen
            // field in declaration order, every piece followed by three spaces. The five long
            // counters and the eight bool flags are left out entirely, so two positions that
            // differ only in CurrentNumber or FundBuyable print the same text.
            string retVal = base.ToString();
            retVal += "   ";

            // Each string field is skipped when null or empty, so no empty slot appears between
            // separators, and the output therefore cannot show which field a value came from.
            // Example: only FundAccountIdentifier "A1" and Isin "X" set gives base, three spaces,
            // "A1", three spaces, "X", three spaces.
            if(FundAccountIdentifier != null && FundAccountIdentifier.Length > 0)
            {
                retVal += FundAccountIdentifier.ToString();
                retVal += "   ";
            }
            if(FundProductIdentifier != null && FundProductIdentifier.Length > 0)
            {
                retVal += FundProductIdentifier.ToString();
                retVal += "   ";
            }
            if(SubAccountNumber != null && SubAccountNumber.Length > 0)
            {
                retVal += SubAccountNumber.ToString();
                retVal += "   ";
            }
            // Holdings and HoldingsValue are strings, so a number is printed exactly as received,
            // with whatever decimal mark or padding it arrived with.
            if(Holdings != null && Holdings.Length > 0)
            {
                retVal += Holdings.ToString();
                retVal += "   ";
            }
            if(HoldingsValue != null && HoldingsValue.Length > 0)
            {
                retVal += HoldingsValue.ToString();
                retVal += "   ";
            }
            if(ValuationCurrency != null && ValuationCurrency.Length > 0)
            {
                retVal += ValuationCurrency.ToString();
                retVal += "   ";
            }
            if(ContractBondFundAccount != null && ContractBondFundAccount.Length > 0)
            {
                retVal += ContractBondFundAccount.ToString();
                retVal += "   ";
            }
            if(FundsProductName != null && FundsProductName.Length > 0)
            {
                retVal += FundsProductName.ToString();
                retVal += "   ";
            }
            // BuyoutPrice is the amount object, printed through its own ToString; it is a separate
            // field from DetectedBuyoutPrice and BuyoutPriceInEuros further down, which are plain
            // strings.
            if (BuyoutPrice != null)
            {
                retVal += BuyoutPrice.ToString();
                retVal += "   ";
            }
            // The nested identifier object is appended whole after the single
            // FundAccountIdentifier string, so both can appear in one summary.
            if (FundAccountIdentifiers != null)
            {
                retVal += FundAccountIdentifiers.ToString();
                retVal += "   ";
            }
            // CurrentNumber, declared between these two fields, is a long and is skipped here like
            // the other counters.
            if(TotalInventoryEachGenus != null && TotalInventoryEachGenus.Length > 0)
            {
                retVal += TotalInventoryEachGenus.ToString();
                retVal += "   ";
            }
            // The contract and piece-balance strings follow in declaration order;
            // AccountBalanceInPiecesOld comes right after the current piece balance, so when both
            // are set they print next to each other.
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
            if(ContractSubType != null && ContractSubType.Length > 0)
            {
                retVal += ContractSubType.ToString();
                retVal += "   ";
            }
            if(AccountBalanceInPieces != null && AccountBalanceInPieces.Length > 0)
            {
                retVal += AccountBalanceInPieces.ToString();
                retVal += "   ";
            }
            if(AccountBalanceInPiecesOld != null && AccountBalanceInPiecesOld.Length > 0)
            {
                retVal += AccountBalanceInPiecesOld.ToString();
                retVal += "   ";
            }
            // ValuationCurrency earlier and FundCurrency here are separate fields, and both print
            // when set.
            if(FundCurrency != null && FundCurrency.Length > 0)
            {
                retVal += FundCurrency.ToString();
                retVal += "   ";
            }
            if(AccountBalance != null && AccountBalance.Length > 0)
            {
                retVal += AccountBalance.ToString();
                retVal += "   ";
            }
            if(Isin != null && Isin.Length > 0)
            {
                retVal += Isin.ToString();
                retVal += "   ";
            }
            if(GenericName != null && GenericName.Length > 0)
            {
                retVal += GenericName.ToString();
                retVal += "   ";
            }
            // The detected buyout price is text, unlike the BuyoutPrice object appended earlier;
            // the two are neither compared nor reconciled.
            if(DetectedBuyoutPrice != null && DetectedBuyoutPrice.Length > 0)
            {
                retVal += DetectedBuyoutPrice.ToString();
                retVal += "   ";
            }
            // Date objects follow the same non-null rule as the amount objects; this date is
            // printed just after the detected price string.
            if (DateOfPriceDetection != null)
            {
                retVal += DateOfPriceDetection.ToString();
                retVal += "   ";
            }
            // The euro conversion group prints as value, rate, date of rate, then comment,
            // matching declaration order, and each of the four can be missing on its own.
            if(BuyoutPriceInEuros != null && BuyoutPriceInEuros.Length > 0)
            {
                retVal += BuyoutPriceInEuros.ToString();
                retVal += "   ";
            }
            if(CurrencyCourse != null && CurrencyCourse.Length > 0)
            {
                retVal += CurrencyCourse.ToString();
                retVal += "   ";
            }
            if (DateOfCurrencyCourse != null)
            {
                retVal += DateOfCurrencyCourse.ToString();
                retVal += "   ";
            }
            // Last printed field; the bool flags declared after it are not part of the summary.
            if(CommentForBuyoutPriceInEuros != null && CommentForBuyoutPriceInEuros.Length > 0)
            {
                retVal += CommentForBuyoutPriceInEuros.ToString();
                retVal += "   ";
            }

            // The result always ends in three spaces, since every appended piece, the base text
            // included, carries its own trailing separator.
            return retVal;
        }
        

	}
}
