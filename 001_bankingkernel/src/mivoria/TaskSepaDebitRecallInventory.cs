/*
 * Describes a task that asks for an inventory of SEPA debit recalls for an account, built on
 * TaskKernel. The second constructor sets the inherited Access and Account; an optional from and
 * to date and a paging flag shape the request. ToString appends whichever dates are set.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskSepaDebitRecallInventory : TaskKernel
   {
      // ----------------------------------------------------------------------------
      public TaskSepaDebitRecallInventory() : base()
      {
         // Runs after the TaskKernel constructor and replaces any ClassName it set.
         ClassName = "TaskSepaDebitRecallInventory";
      }

      // ------------------------------------------------------------------------
      public TaskSepaDebitRecallInventory(AccessDto access, AccountDto account) : base()
      {
         // The date range and paging flag keep their defaults here, null and false, until set.
         ClassName = "TaskSepaDebitRecallInventory";
         Access = access;
         Account = account;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("fromDate")]
      public DateTimeDto FromDate
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("toDate")]
      public DateTimeDto ToDate
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("pagingActive")]
      public bool PagingActive
      {
         // Defaults to false and is not printed by ToString.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Dates are only null-checked, and nothing here checks that FromDate lies before ToDate.
         // Example: only ToDate set gives the base text, three spaces, then the date's text and
         // three more spaces.
         string strRet = base.ToString();
         strRet += "   ";
         if (FromDate != null)
         {
            strRet += FromDate.ToString();
            strRet += "   ";
         }
         if (ToDate != null)
         {
            strRet += ToDate.ToString();
            strRet += "   ";
         }
         return strRet;
      }
   }
}
