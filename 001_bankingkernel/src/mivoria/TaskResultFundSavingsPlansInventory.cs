/*
 * Marks a TaskResult as the result of a fund savings plans inventory through its ClassName; it
 * holds no fields of its own, and ToString adds just three spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskResultFundSavingsPlansInventory : TaskResult
   {
      // ----------------------------------------------------------------------------
      public TaskResultFundSavingsPlansInventory() : base()
      {
         // Set after the base constructor, so this name wins over one it assigned.
         ClassName = "TaskResultFundSavingsPlansInventory";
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
