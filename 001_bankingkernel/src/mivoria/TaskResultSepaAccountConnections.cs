/*
 * Marks a TaskResult as the result of a SEPA account connections request through its ClassName; it
 * adds no data, and ToString appends only three spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskResultSepaAccountConnections : TaskResult
   {
      // ----------------------------------------------------------------------------
      public TaskResultSepaAccountConnections() : base()
      {
         // Runs after the TaskResult constructor and replaces any ClassName it set.
         ClassName = "TaskResultSepaAccountConnections";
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
