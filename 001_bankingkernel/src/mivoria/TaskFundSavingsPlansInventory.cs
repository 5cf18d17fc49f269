/*
 * Describes a task that asks for the fund savings plans of an account, built on TaskKernel. The
 * second constructor sets the inherited Access and Account in one call; an ISIN, a current number
 * and a flag for completed contracts narrow or widen the request. ToString adds only the ISIN to
 * the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskFundSavingsPlansInventory : TaskKernel
   {
      // ----------------------------------------------------------------------------
      public TaskFundSavingsPlansInventory() : base()
      {
         // Runs after the TaskKernel constructor and replaces any ClassName it set.
         ClassName = "TaskFundSavingsPlansInventory";
      }

      // ------------------------------------------------------------------------
      public TaskFundSavingsPlansInventory(AccessDto access, AccountDto account) : base()
      {
         // Stores the given access and account as they are, with no null check; the other filters
         // keep their defaults until set.
         ClassName = "TaskFundSavingsPlansInventory";
         Access = access;
         Account = account;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("isin")]
      public string Isin
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("currentNumber")]
      public long CurrentNumber
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("showCompletedContracts")]
      public bool ShowCompletedContracts
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // CurrentNumber and ShowCompletedContracts are left out, so only the ISIN tells two such
         // tasks apart in this text.
         string strRet = base.ToString();
         strRet += "   ";
         if (Isin != null && Isin.Length > 0)
         {
            strRet += Isin;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
