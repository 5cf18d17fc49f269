/*
 * Marks a TaskResult as the result of a payment file delete through its ClassName; it has no
 * fields of its own, and ToString adds just three spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskResultPaymentFileDelete : TaskResult
   {
      // ----------------------------------------------------------------------------
      public TaskResultPaymentFileDelete() : base()
      {
         // Set after the base constructor has run, overriding any name it gave.
         ClassName = "TaskResultPaymentFileDelete";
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
