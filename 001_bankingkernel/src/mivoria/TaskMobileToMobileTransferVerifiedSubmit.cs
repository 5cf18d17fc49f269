/*
 * Wraps one SepaTransferDto in a TaskKernel task for a verified mobile-to-mobile transfer submit.
 * The second constructor sets the inherited Access and the transfer together. ToString appends the
 * transfer's own text when one is set.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskMobileToMobileTransferVerifiedSubmit : TaskKernel
   {
      // ----------------------------------------------------------------------------
      public TaskMobileToMobileTransferVerifiedSubmit() : base()
      {
         // Runs after the TaskKernel constructor and replaces any ClassName it set.
         ClassName = "TaskMobileToMobileTransferVerifiedSubmit";
      }

      // ------------------------------------------------------------------------
      public TaskMobileToMobileTransferVerifiedSubmit(AccessDto access,
                                                      SepaTransferDto sepaTransfer) : base()
      {
         // The transfer reference is stored, not copied, so later changes to that object are seen
         // through this task.
         ClassName = "TaskMobileToMobileTransferVerifiedSubmit";
         Access = access;
         SepaTransfer = sepaTransfer;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("sepaTransfer")]
      public SepaTransferDto SepaTransfer
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // A null transfer leaves just the base text and three spaces.
         string strRet = base.ToString();
         strRet += "   ";
         if (SepaTransfer != null)
         {
            strRet += SepaTransfer.ToString();
            strRet += "   ";
         }
         return strRet;
      }
   }
}
