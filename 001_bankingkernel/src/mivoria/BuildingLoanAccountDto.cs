/*
 * Describes one building loan account as a JSON-mapped data object: owner and contract texts, two
 * AmountDto values, numeric state and kind codes, two availability flags, a short comment and an
 * optional balance. Each property is read and written under the name in its attribute. ToString
 * joins the base text with the non-empty strings and the non-null nested objects, each followed by
 * three spaces, and leaves out the numbers and flags.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class BuildingLoanAccountDto : DtoBase
   {
      // ----------------------------------------------------------------------------
      public BuildingLoanAccountDto() : base()
      {
         // Set after the base constructor has run, so this name wins over anything the base
         // assigned.
         ClassName = "BuildingLoanAccountDto";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("accountOwner")]
      public string AccountOwner
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("accountOwnerCode")]
      public string AccountOwnerCode
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("contractName")]
      public string ContractName
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("contractTariffCode")]
      public string ContractTariffCode
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("contractAmountValue")]
      public AmountDto ContractAmountValue
      {
         // The contract amount and the account amount are separate AmountDto references; either
         // may be null, and ToString prints only those that are set, contract amount first.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("accountAmountValue")]
      public AmountDto AccountAmountValue
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("contractCode")]
      public string ContractCode
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("contractState")]
      public long ContractState
      {
         // Stays 0 when absent from the JSON; ToString leaves it out, so a change of state does
         // not show in the log text.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("creditDescription")]
      public string CreditDescription
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("buildingAccountKind")]
      public long BuildingAccountKind
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("mixChainNumber")]
      public string MixChainNumber
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("detailsAvailable")]
      public bool DetailsAvailable
      {
         // Both availability flags default to false and never appear in ToString.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("entriesAvailable")]
      public bool EntriesAvailable
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("shortComment")]
      public string ShortComment
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("aBalanceDto")]
      public BalanceDto ABalanceDto
      {
         // Optional nested balance; it is the last value ToString appends.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Starts with the base text and a separator; each appended value brings its own trailing
         // three spaces.
         string strRet = base.ToString();
         strRet += "   ";
         if (AccountOwner != null && AccountOwner.Length > 0)
         {
            strRet += AccountOwner;
            strRet += "   ";
         }
         if (AccountOwnerCode != null && AccountOwnerCode.Length > 0)
         {
            strRet += AccountOwnerCode;
            strRet += "   ";
         }
         if (ContractName != null && ContractName.Length > 0)
         {
            strRet += ContractName;
            strRet += "   ";
         }
         if (ContractTariffCode != null && ContractTariffCode.Length > 0)
         {
            strRet += ContractTariffCode;
            strRet += "   ";
         }
         // Objects are checked only for null. Example: with ContractName "A" and
         // ContractAmountValue set, the output holds "A   " followed by the amount's own text and
         // "   ".
         if (ContractAmountValue != null)
         {
            strRet += ContractAmountValue.ToString();
            strRet += "   ";
         }
         if (AccountAmountValue != null)
         {
            strRet += AccountAmountValue.ToString();
            strRet += "   ";
         }
         if (ContractCode != null && ContractCode.Length > 0)
         {
            strRet += ContractCode;
            strRet += "   ";
         }
         if (CreditDescription != null && CreditDescription.Length > 0)
         {
            strRet += CreditDescription;
            strRet += "   ";
         }
         if (MixChainNumber != null && MixChainNumber.Length > 0)
         {
            strRet += MixChainNumber;
            strRet += "   ";
         }
         if (ShortComment != null && ShortComment.Length > 0)
         {
            strRet += ShortComment;
            strRet += "   ";
         }
         if (ABalanceDto != null)
         {
            strRet += ABalanceDto.ToString();
            strRet += "   ";
         }
         // The result always ends in three spaces, even when no field was appended.
         return strRet;
      }
   }
}
