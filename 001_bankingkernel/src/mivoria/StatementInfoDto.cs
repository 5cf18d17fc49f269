/*
 * Describes one available statement as a JSON-mapped object: its number, a numeric acknowledgment
 * code, a downloadable flag, a year, a creation time and a kind of creation. ToString appends the
 * number, the creation time and the kind when they are set, and leaves out the code, the flag and
 * the year.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class StatementInfoDto : DtoBase
   {
      // ----------------------------------------------------------------------------
      public StatementInfoDto() : base()
      {
         // Runs after the base constructor and replaces any ClassName it set.
         ClassName = "StatementInfoDto";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("statementNumber")]
      public string StatementNumber
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("acknowledgmentCode")]
      public long AcknowledgmentCode
      {
         // Stays 0 when the JSON leaves it out, the same value as an explicit 0; it is not
         // printed.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("downloadable")]
      public bool Downloadable
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("year")]
      public long Year
      {
         // Held as a long with no range check and left out of ToString.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("creationDateTime")]
      public DateTimeDto CreationDateTime
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("kindOfCreation")]
      public string KindOfCreation
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Example: StatementNumber "12", CreationDateTime null and KindOfCreation "P" give the
         // base text, "   12   " and "P   ".
         string strRet = base.ToString();
         strRet += "   ";
         if (StatementNumber != null && StatementNumber.Length > 0)
         {
            strRet += StatementNumber;
            strRet += "   ";
         }
         if (CreationDateTime != null)
         {
            strRet += CreationDateTime.ToString();
            strRet += "   ";
         }
         if (KindOfCreation != null && KindOfCreation.Length > 0)
         {
            strRet += KindOfCreation;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
