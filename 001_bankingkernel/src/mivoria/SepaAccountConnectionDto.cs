/*
 * Extends AccountDto with one flag for SEPA account usage, read and written under its attribute
 * name. ToString adds nothing of its own beyond a trailing separator.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class SepaAccountConnectionDto : AccountDto
   {
      // ----------------------------------------------------------------------------
      public SepaAccountConnectionDto() : base()
      {
         // Overrides the ClassName set by the AccountDto constructor that runs first.
         ClassName = "SepaAccountConnectionDto";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("bAccountUsageSepa")]
      public bool BAccountUsageSepa
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // The flag is not printed, so the text is the AccountDto text plus three spaces whatever
         // its value.
         string strRet = base.ToString();
         strRet += "   ";
         return strRet;
      }
   }
}
