/*
 * Describes one time deposit entry: four accounts, a contract reference, several amounts, status
 * and marking codes, dates, interest rate data and conditions identifiers, all mapped to JSON
 * names by Newtonsoft.Json. The five long codes and the OwnBill flag default to 0 and false when
 * absent from JSON, so zero cannot be told apart from a missing value. InterestRate is held as
 * text, with no numeric parsing in this class.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TimeDepositEntryDto : DtoBase
    {
        /// <summary>
        /// Newtonsoft.Json uses this parameterless constructor; every reference property stays null
        /// until set, which ToString relies on to skip it.
        /// </summary>
        public TimeDepositEntryDto()
        {
            this.ClassName = "TimeDepositEntryDto";
        }

        /// <summary>
        /// "investmentAccount"
        /// </summary>
        [JsonProperty("investmentAccount")]
        public AccountDto InvestmentAccount { get; set; }

        /// <summary>
        /// "debitAccount"
        /// </summary>
        [JsonProperty("debitAccount")]
        public AccountDto DebitAccount { get; set; }

        /// <summary>
        /// "bookOutAccount"
        /// </summary>
        [JsonProperty("bookOutAccount")]
        public AccountDto BookOutAccount { get; set; }

        /// <summary>
        /// "interestCreditAccount"
        /// </summary>
        [JsonProperty("interestCreditAccount")]
        public AccountDto InterestCreditAccount { get; set; }

        /// <summary>
        /// "contractReference"
        /// </summary>
        [JsonProperty("contractReference")]
        public string ContractReference { get; set; }

        /// <summary>
        /// "investmentAmount"
        /// </summary>
        [JsonProperty("investmentAmount")]
        public AmountDto InvestmentAmount { get; set; }

        /// <summary>
        /// "ownBill"
        /// </summary>
        [JsonProperty("ownBill")]
        public bool OwnBill { get; set; }

        /// <summary>
        /// "reinforcementMarking"
        /// </summary>
        [JsonProperty("reinforcementMarking")]
        public long ReinforcementMarking { get; set; }

        /// <summary>
        /// "accountStatementIndicator"
        /// </summary>
        [JsonProperty("accountStatementIndicator")]
        public long AccountStatementIndicator { get; set; }

        /// <summary>
        /// "timeDepositsStatus"
        /// </summary>
        [JsonProperty("timeDepositsStatus")]
        public long TimeDepositsStatus { get; set; }

        /// <summary>
        /// "probableInterestIncomeAmount"
        /// </summary>
        [JsonProperty("probableInterestIncomeAmount")]
        public AmountDto ProbableInterestIncomeAmount { get; set; }

        /// <summary>
        /// "versionsOfConditions"
        /// </summary>
        [JsonProperty("versionsOfConditions")]
        public string VersionsOfConditions { get; set; }

        /// <summary>
        /// "dateTimeOfTransmission"
        /// </summary>
        [JsonProperty("dateTimeOfTransmission")]
        public DateTimeDto DateTimeOfTransmission { get; set; }

        /// <summary>
        /// "investmentAmountNew"
        /// </summary>
        [JsonProperty("investmentAmountNew")]
        public AmountDto InvestmentAmountNew { get; set; }

        /// <summary>
        /// "prolongationDuration"
        /// </summary>
        [JsonProperty("prolongationDuration")]
        public long ProlongationDuration { get; set; }

        /// <summary>
        /// "reinvestmentMarkAtProlongation"
        /// </summary>
        [JsonProperty("reinvestmentMarkAtProlongation")]
        public long ReinvestmentMarkAtProlongation { get; set; }

        /// <summary>
        /// "investmentDate"
        /// </summary>
        [JsonProperty("investmentDate")]
        public DateTimeDto InvestmentDate { get; set; }

        /// <summary>
        /// "terminationDate"
        /// </summary>
        [JsonProperty("terminationDate")]
        public DateTimeDto TerminationDate { get; set; }

        /// <summary>
        /// "investmentAmountFrom"
        /// </summary>
        [JsonProperty("investmentAmountFrom")]
        public AmountDto InvestmentAmountFrom { get; set; }

        /// <summary>
        /// "investmentAmountTo"
        /// </summary>
        [JsonProperty("investmentAmountTo")]
        public AmountDto InvestmentAmountTo { get; set; }

        /// <summary>
        /// "interestRate"
        /// </summary>
        [JsonProperty("interestRate")]
        public string InterestRate { get; set; }

        /// <summary>
        /// "methodOfInterestRate"
        /// </summary>
        [JsonProperty("methodOfInterestRate")]
        public string MethodOfInterestRate { get; set; }

        /// <summary>
        /// "conditionsIdentification"
        /// </summary>
        [JsonProperty("conditionsIdentification")]
        public string ConditionsIdentification { get; set; }

        /// <summary>
        /// "conditionsLabel"
        /// </summary>
        [JsonProperty("conditionsLabel")]
        public string ConditionsLabel { get; set; }

        /// <summary>
        /// Writes the 18 reference-typed values, four accounts, six strings, five amounts and three
        /// dates, in declaration order, each followed by three spaces; the five longs and OwnBill
        /// are never written. E.g. an entry with only ContractReference and InterestRate set yields
        /// base + "   " + reference + "   " + rate + "   ".
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            // The four accounts are checked for null only, since they are objects, and each uses
            // its own ToString.
            if ( null != InvestmentAccount ) { s += InvestmentAccount.ToString();  s += "   "; }
            if ( null != DebitAccount ) { s += DebitAccount.ToString();  s += "   "; }
            if ( null != BookOutAccount ) { s += BookOutAccount.ToString();  s += "   "; }
            if ( null != InterestCreditAccount ) { s += InterestCreditAccount.ToString();  s += "   "; }
            // Strings need both checks: null and "" are skipped alike, so an empty
            // ContractReference adds nothing.
            if ( null != ContractReference  &&  0 < ContractReference.Length ) { s += ContractReference.ToString();  s += "   "; }
            // Amounts appear in declaration order, not grouped: ProbableInterestIncomeAmount and
            // other values come between InvestmentAmount and InvestmentAmountNew.
            if ( null != InvestmentAmount ) { s += InvestmentAmount.ToString();  s += "   "; }
            if ( null != ProbableInterestIncomeAmount ) { s += ProbableInterestIncomeAmount.ToString();  s += "   "; }
            if ( null != VersionsOfConditions  &&  0 < VersionsOfConditions.Length ) { s += VersionsOfConditions.ToString();  s += "   "; }
            if ( null != DateTimeOfTransmission ) { s += DateTimeOfTransmission.ToString();  s += "   "; }
            if ( null != InvestmentAmountNew ) { s += InvestmentAmountNew.ToString();  s += "   "; }
            // InvestmentDate and TerminationDate follow InvestmentAmountNew; ProlongationDuration
            // and ReinvestmentMarkAtProlongation, declared between them, are longs and skipped.
            if ( null != InvestmentDate ) { s += InvestmentDate.ToString();  s += "   "; }
            if ( null != TerminationDate ) { s += TerminationDate.ToString();  s += "   "; }
            // The lower and upper amount bounds are written independently, so one can appear
            // without the other.
            if ( null != InvestmentAmountFrom ) { s += InvestmentAmountFrom.ToString();  s += "   "; }
            if ( null != InvestmentAmountTo ) { s += InvestmentAmountTo.ToString();  s += "   "; }
            // InterestRate is printed as stored text, keeping whatever format the source used.
            if ( null != InterestRate  &&  0 < InterestRate.Length ) { s += InterestRate.ToString();  s += "   "; }
            if ( null != MethodOfInterestRate  &&  0 < MethodOfInterestRate.Length ) { s += MethodOfInterestRate.ToString();  s += "   "; }
            if ( null != ConditionsIdentification  &&  0 < ConditionsIdentification.Length ) { s += ConditionsIdentification.ToString();  s += "   "; }
            if ( null != ConditionsLabel  &&  0 < ConditionsLabel.Length ) { s += ConditionsLabel.ToString();  s += "   "; }
            // The result always ends with three spaces, even when no field is set.
            return s;
        }
    }
}
