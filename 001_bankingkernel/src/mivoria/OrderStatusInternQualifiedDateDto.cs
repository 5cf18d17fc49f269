/*
 * Pairs an optional DateTimeDto with a qualifier string as a small JSON-mapped object. ToString
 * appends the date when it is set and the qualifier when it is non-empty, each followed by three
 * spaces.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class OrderStatusInternQualifiedDateDto : DtoBase
   {
      // ----------------------------------------------------------------------------
      public OrderStatusInternQualifiedDateDto() : base()
      {
         // Runs after the base constructor, so this name replaces any the base set.
         ClassName = "OrderStatusInternQualifiedDateDto";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("date")]
      public DateTimeDto Date
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("qualifier")]
      public string Qualifier
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Example: Date null and Qualifier "X" give the base text, three spaces, "X" and three
         // more spaces.
         string strRet = base.ToString();
         strRet += "   ";
         if (Date != null)
         {
            strRet += Date.ToString();
            strRet += "   ";
         }
         if (Qualifier != null && Qualifier.Length > 0)
         {
            strRet += Qualifier;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
