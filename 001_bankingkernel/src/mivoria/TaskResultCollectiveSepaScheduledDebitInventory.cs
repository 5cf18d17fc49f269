/*
 * Marks a TaskResult as the result of a collective scheduled SEPA debit inventory through its
 * ClassName; it holds no fields of its own, and ToString adds just three spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskResultCollectiveSepaScheduledDebitInventory : TaskResult
   {
      // ----------------------------------------------------------------------------
      public TaskResultCollectiveSepaScheduledDebitInventory() : base()
      {
         // Set after the base constructor has run, overriding any name it gave.
         ClassName = "TaskResultCollectiveSepaScheduledDebitInventory";
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         string strRet = base.ToString();
         strRet += "   ";
         return strRet;
      }
   }
}
