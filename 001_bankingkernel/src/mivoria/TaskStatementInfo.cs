/*
 * Describes a task that asks for statement information on an account, built on TaskKernel with no
 * fields of its own. The second constructor fills the inherited Access and Account in one call,
 * and ToString adds only three spaces to the base text.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskStatementInfo : TaskKernel
   {
      // ----------------------------------------------------------------------------
      public TaskStatementInfo() : base()
      {
         ClassName = "TaskStatementInfo";
      }

      // ------------------------------------------------------------------------
      public TaskStatementInfo(AccessDto access, AccountDto account) : base()
      {
         // Both references are stored as given, with no null check.
         ClassName = "TaskStatementInfo";
         Access = access;
         Account = account;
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
