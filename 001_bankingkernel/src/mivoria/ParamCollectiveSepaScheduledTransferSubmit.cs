/*
 * Holds the parameters for a collective scheduled SEPA transfer submit as a JSON-mapped object: a
 * safety class, a minimum entry count, two flags and a minimum and maximum lead time. Only the
 * safety class takes part in ToString; the numbers and flags are carried for the caller to read.
 * No value is checked against another, so nothing ensures the minimum lead time is at most the
 * maximum.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class ParamCollectiveSepaScheduledTransferSubmit : ParamBase
   {
      // ----------------------------------------------------------------------------
      public ParamCollectiveSepaScheduledTransferSubmit() : base()
      {
         // Set after the base constructor, so this name wins over one the base assigned.
         ClassName = "ParamCollectiveSepaScheduledTransferSubmit";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("safetyClass")]
      public string SafetyClass
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("minNumberOfCreditTransInformation")]
      public long MinNumberOfCreditTransInformation
      {
         // Stays 0 when the JSON leaves it out; nothing in this class compares an entry count with
         // it.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("totalAmountFieldNeeded")]
      public bool TotalAmountFieldNeeded
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("singleBookingAllowed")]
      public bool SingleBookingAllowed
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("minimumLeadTime")]
      public long MinimumLeadTime
      {
         // Minimum and maximum lead time are plain longs with no unit attached here; both default
         // to 0 and are not printed.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("maximumLeadTime")]
      public long MaximumLeadTime
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Only SafetyClass is appended, so two parameter sets that differ just in their limits or
         // flags print the same text.
         string strRet = base.ToString();
         strRet += "   ";
         if (SafetyClass != null && SafetyClass.Length > 0)
         {
            strRet += SafetyClass;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
