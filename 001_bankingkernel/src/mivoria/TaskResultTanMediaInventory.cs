/*
 * Marks a TaskResult as the result of a TAN media inventory through its ClassName; it has no
 * fields of its own, and ToString adds just three spaces to the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskResultTanMediaInventory : TaskResult
   {
      // ----------------------------------------------------------------------------
      public TaskResultTanMediaInventory() : base()
      {
         // Set after the base constructor, so this name wins over one it assigned.
         ClassName = "TaskResultTanMediaInventory";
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
