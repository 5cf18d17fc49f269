/*
 * Carries the identifying numbers of a credit card statement plus a list of billing code entries
 * as a JSON-mapped object. The list starts empty, so a new instance has no null collection.
 * ToString appends only the three number strings that are non-empty to the base text.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class CreditCardStatementInfoDto : DtoBase
   {
      // ----------------------------------------------------------------------------
      public CreditCardStatementInfoDto() : base()
      {
         // Runs after the base constructor and replaces any ClassName it set.
         ClassName = "CreditCardStatementInfoDto";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("creditCardNumber")]
      public string CreditCardNumber
      {
         // Kept as a plain string with no format check; ToString prints it unmasked when
         // non-empty.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("cardAccountNumber")]
      public string CardAccountNumber
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("customerNumber")]
      public string CustomerNumber
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("billingCodes")]
      public List<CreditCardStatementInfoBillingCodeDto> BillingCodes { get; set; } = new List<CreditCardStatementInfoBillingCodeDto>();

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // BillingCodes is never printed, so the output does not show how many entries the list
         // holds.
         string strRet = base.ToString();
         strRet += "   ";
         if (CreditCardNumber != null && CreditCardNumber.Length > 0)
         {
            strRet += CreditCardNumber;
            strRet += "   ";
         }
         if (CardAccountNumber != null && CardAccountNumber.Length > 0)
         {
            strRet += CardAccountNumber;
            strRet += "   ";
         }
         if (CustomerNumber != null && CustomerNumber.Length > 0)
         {
            strRet += CustomerNumber;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
