using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'AccountInformationDto'
     * It contains explanations for every property of the DTO
     */
    public class AccountInformationDto : DtoBase
    {
        //Dto, nullable: false[]
        //Details of the authorized persons
        [JsonProperty("authorisedPersons")]
        public List<AccountInformationAuthorisedPersonDto> AuthorisedPersons { get; set; } = new List<AccountInformationAuthorisedPersonDto>();

        //Dto, nullable: false[]
        //Variable part of the list of interest bonus rates
        [JsonProperty("listOfInterestBonusRates")]
        public List<AccountInformationInterestBonusRateDto> ListOfInterestBonusRates { get; set; } = new List<AccountInformationInterestBonusRateDto>();

        //Dto, nullable: false[]
        //Variable part of the list of overdraft interest rates
        [JsonProperty("listOverdraftInterestRates")]
        public List<AccountInformationOverdraftInterestRatesDto> ListOverdraftInterestRates { get; set; } = new List<AccountInformationOverdraftInterestRatesDto>();

        //Dto, nullable: false[]
        //Variable part of the list of borrowing rates
        [JsonProperty("listBorrowingRates")]
        public List<AccountInformationBorrowingRateDto> ListBorrowingRates { get; set; } = new List<AccountInformationBorrowingRateDto>();

        /// <summary>
        /// The four list properties above start empty, so a new instance never has a null list
        /// unless one is assigned null afterwards.
        /// </summary>
        public AccountInformationDto()
        {
            // The string matches the class name exactly; keep the two in step if the type is
            // renamed.
            ClassName = "AccountInformationDto";
        }

        //7 digit account number and identifier; 9 digit bank code and identifier; account name 1, account name 2, currency identifier of the account; BIC and IBAN
        //Dto, nullable: false
        //Domestic account
        [JsonProperty("account")]
        public AccountDto Account { get; set; }

        //Numeric, nullable: false
        //Account type
        [JsonProperty("accountKind")]
        public long AccountKind { get; set; }

        //Alphanumeric, length: 1-27, nullable: true
        //Account holder 1
        [JsonProperty("accountOwner1")]
        public string AccountOwner1 { get; set; }

        //Alphanumeric, length: 1-27, nullable: true
        //Account holder 2
        [JsonProperty("accountOwner2")]
        public string AccountOwner2 { get; set; }

        //Alphanumeric, length: 1-35, nullable: true
        //Product group designation
        [JsonProperty("productDescription")]
        public string ProductDescription { get; set; }

        //Alphanumeric, length: 3, nullable: true
        //Account currency
        [JsonProperty("accountCurrency")]
        public string AccountCurrency { get; set; }

        //Day, Month, Year
        //Alphanumeric, length: 1-15, nullable: true
        //Opening date
        [JsonProperty("openingDate")]
        public DateTimeDto OpeningDate { get; set; }

        //Numeric, validvalue: 1, 2 or 3, nullable: false
        //Transfer type
        [JsonProperty("deliveryKindOfStatement")]
        public long DeliveryKindOfStatement { get; set; }

        //Numeric, validvalue: 1, 2, 3, 4 or 5, nullable: false
        //Turnus of account event listing
        [JsonProperty("rotaOfStatement")]
        public long RotaOfStatement { get; set; }

        //Alphanumeric, length: 1-35, nullable: true
        //Additional account information
        [JsonProperty("furtherInformation")]
        public string FurtherInformation { get; set; }

        //7 digit account number and identifier; 9 digit bank code and identifier; account name 1, account name 2, currency identifier of the account; BIC and IBAN
        //Dto, nullable: true
        //Hierarchical reference account
        [JsonProperty("referenceAccount")]
        public AccountDto ReferenceAccount { get; set; }

        //Alphanumeric, length: 1-35, nullable: true
        //Account intended purpose
        [JsonProperty("accountPurpose")]
        public string AccountPurpose { get; set; }

        //Day, Month, Year
        //Alphanumeric, length: 1-15, nullable: false
        //Account Information date/time
        [JsonProperty("statusDateTime")]
        public DateTimeDto StatusDateTime { get; set; }

        //Dto, nullable: false
        //Account address
        [JsonProperty("accountInformationAddress")]
        public AccountInformationAddressDto AccountInformationAddress { get; set; }

        //Numeric + transaction currency, length: 1-15, nullable: true
        //Debit interest rate p.a.
        [JsonProperty("debitIinterestPercent")]
        public AmountDto DebitIinterestPercent { get; set; }

        //Numeric + transaction currency, length: 1-15, nullable: true
        //Credit interest rate p.a.
        [JsonProperty("creditInterestPercent")]
        public AmountDto CreditInterestPercent { get; set; }

        //Numeric + transaction currency, length: 1-15, nullable: true
        //Debtor interest interest p.a.
        [JsonProperty("overdraftInterestPercent")]
        public AmountDto OverdraftInterestPercent { get; set; }

        //Numeric + transaction currency, length: 1-15, nullable: false
        //Overdraft credit line
        [JsonProperty("creditLineAmount")]
        public AmountDto CreditLineAmount { get; set; }

        //Dto, nullable: false
        //Information on the contractual composition for the product group saving
        [JsonProperty("accountInformationSaving")]
        public AccountInformationSavingDto AccountInformationSaving { get; set; }

        //Dto, nullable: false
        //Information on the contractual structure fixed-term deposit business
        [JsonProperty("accountInformationFixedTimeDeposit")]
        public AccountInformationFixedTimeDepositDto AccountInformationFixedTimeDeposit { get; set; }

        //Dto, nullable: false
        //Information on the contractual structure credit business
        [JsonProperty("accountInformationCreditLoan")]
        public AccountInformationCreditLoanDto AccountInformationCreditLoan { get; set; }



        /// <summary>
        /// Builds a debug text from the base text and each set field in declaration order, each
        /// followed by three spaces. Only string and DTO properties are written, so AccountKind,
        /// DeliveryKindOfStatement, RotaOfStatement and the four lists never appear.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            // This separator is added even when no field follows, so the result always ends with
            // three spaces.
            result += "   ";
            // Nested DTOs are written with their own ToString. A null DTO is skipped without
            // error, even one marked nullable: false.
            if (Account != null)
            {
                result += Account.ToString();
                result += "   ";
            }
            // Null and empty strings are both skipped and leave no gap, so a token's position does
            // not tell which field it came from. Example: base text "B", AccountOwner1 "X",
            // AccountOwner2 empty gives "B   X   ".
            if (AccountOwner1 != null && AccountOwner1.Length > 0)
            {
                // Casting to object does not change the text, since a string's ToString returns
                // the string itself.
                result += ((object)AccountOwner1).ToString();
                result += "   ";
            }
            if (AccountOwner2 != null && AccountOwner2.Length > 0)
            {
                result += ((object)AccountOwner2).ToString();
                result += "   ";
            }
            if (ProductDescription != null && ProductDescription.Length > 0)
            {
                result += ((object)ProductDescription).ToString();
                result += "   ";
            }
            if (AccountCurrency != null && AccountCurrency.Length > 0)
            {
                result += ((object)AccountCurrency).ToString();
                result += "   ";
            }
            if (OpeningDate != null)
            {
                result += OpeningDate.ToString();
                result += "   ";
            }
            if (FurtherInformation != null && FurtherInformation.Length > 0)
            {
                result += ((object)FurtherInformation).ToString();
                result += "   ";
            }
            if (ReferenceAccount != null)
            {
                result += ReferenceAccount.ToString();
                result += "   ";
            }
            if (AccountPurpose != null && AccountPurpose.Length > 0)
            {
                result += ((object)AccountPurpose).ToString();
                result += "   ";
            }
            if (StatusDateTime != null)
            {
                result += StatusDateTime.ToString();
                result += "   ";
            }
            if (AccountInformationAddress != null)
            {
                result += AccountInformationAddress.ToString();
                result += "   ";
            }
            if (DebitIinterestPercent != null)
            {
                result += DebitIinterestPercent.ToString();
                result += "   ";
            }
            if (CreditInterestPercent != null)
            {
                result += CreditInterestPercent.ToString();
                result += "   ";
            }
            if (OverdraftInterestPercent != null)
            {
                result += OverdraftInterestPercent.ToString();
                result += "   ";
            }
            if (CreditLineAmount != null)
            {
                result += CreditLineAmount.ToString();
                result += "   ";
            }
            if (AccountInformationSaving != null)
            {
                result += AccountInformationSaving.ToString();
                result += "   ";
            }
            if (AccountInformationFixedTimeDeposit != null)
            {
                result += AccountInformationFixedTimeDeposit.ToString();
                result += "   ";
            }
            if (AccountInformationCreditLoan != null)
            {
                result += AccountInformationCreditLoan.ToString();
                result += "   ";
            }
            // With every field null or empty, the result is the base text followed by three
            // spaces.
            return result;
        }
    }
}
