/*
 * Marks a TaskResult as the result of a building loan accounts request by its ClassName; it adds
 * no data, and ToString appends only three spaces to the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskResultBuildingLoanAccounts : TaskResult
   {
      // ----------------------------------------------------------------------------
      public TaskResultBuildingLoanAccounts() : base()
      {
         // Runs after the TaskResult constructor, so this name replaces any it set.
         ClassName = "TaskResultBuildingLoanAccounts";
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
