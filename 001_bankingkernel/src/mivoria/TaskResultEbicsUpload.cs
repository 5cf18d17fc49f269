/*
 * Marks a TaskResult as the result of an EBICS upload by its ClassName; it adds no data, and
 * ToString appends only three spaces to the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskResultEbicsUpload : TaskResult
   {
      // ----------------------------------------------------------------------------
      public TaskResultEbicsUpload() : base()
      {
         // Runs after the TaskResult constructor and replaces any ClassName it set.
         ClassName = "TaskResultEbicsUpload";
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
