/*
 * Wraps one SepaScheduledDebitDto in a TaskKernel task for an express scheduled debit submit. It
 * has the same shape as the business variant; only ClassName tells them apart. ToString appends
 * the debit's text when one is set.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskSepaScheduledDebitExpressSubmit : TaskKernel
   {
      // ----------------------------------------------------------------------------
      public TaskSepaScheduledDebitExpressSubmit() : base()
      {
         // Runs after the TaskKernel constructor and replaces any ClassName it set.
         ClassName = "TaskSepaScheduledDebitExpressSubmit";
      }

      // ------------------------------------------------------------------------
      public TaskSepaScheduledDebitExpressSubmit(AccessDto access,
                                                 SepaScheduledDebitDto sepaScheduledDebit) : base()
      {
         // The debit reference is stored as given, with no null check and no copy.
         ClassName = "TaskSepaScheduledDebitExpressSubmit";
         Access = access;
         SepaScheduledDebit = sepaScheduledDebit;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("sepaScheduledDebit")]
      public SepaScheduledDebitDto SepaScheduledDebit
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // A null debit leaves only the base text followed by three spaces.
         string strRet = base.ToString();
         strRet += "   ";
         if (SepaScheduledDebit != null)
         {
            strRet += SepaScheduledDebit.ToString();
            strRet += "   ";
         }
         return strRet;
      }
   }
}
