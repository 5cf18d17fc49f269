/*
 * Wraps one SepaScheduledDebitDto in a TaskKernel task for a business scheduled debit submit. The
 * second constructor sets the inherited Access and the debit together, and ToString appends the
 * debit's own text when one is set.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskSepaScheduledDebitBusinessSubmit : TaskKernel
   {
      // ----------------------------------------------------------------------------
      public TaskSepaScheduledDebitBusinessSubmit() : base()
      {
         // Runs after the TaskKernel constructor and replaces any ClassName it set.
         ClassName = "TaskSepaScheduledDebitBusinessSubmit";
      }

      // ------------------------------------------------------------------------
      public TaskSepaScheduledDebitBusinessSubmit(AccessDto access,
                                                  SepaScheduledDebitDto sepaScheduledDebit) : base()
      {
         // The debit reference is stored, not copied, so changes made to that object later are
         // seen through this task.
         ClassName = "TaskSepaScheduledDebitBusinessSubmit";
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
         // A null debit leaves just the base text and three spaces.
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
