/*
 * Holds the parameters for registering a TAN generator as a JSON-mapped object: a safety class,
 * several requirement flags and a list of allowed card type codes. The list starts empty, so a new
 * instance has no null collection. ToString shows only the safety class; the flags and card types
 * are there for the caller to read and act on.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class ParamTanGeneratorRegister : ParamBase
   {
      // ----------------------------------------------------------------------------
      public ParamTanGeneratorRegister() : base()
      {
         // Runs after the base constructor and replaces any ClassName it set.
         ClassName = "ParamTanGeneratorRegister";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("safetyClass")]
      public string SafetyClass
      {
         // The only value that ToString prints, and only when it holds at least one character.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("tanListNumberRequired")]
      public bool TanListNumberRequired
      {
         // Each requirement flag here defaults to false when absent from the JSON, so a missing
         // field reads the same as an explicit false.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("cardSequenceNumberRequired")]
      public bool CardSequenceNumberRequired
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("atcAndTanRequired")]
      public bool AtcAndTanRequired
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("allowedCardTypes")]
      public List<long> AllowedCardTypes { get; set; } = new List<long>();

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("enterCardTypeAllowed")]
      public bool EnterCardTypeAllowed
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("accountConnectionRequired")]
      public bool AccountConnectionRequired
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Example: SafetyClass "" gives just the base text and three spaces, the same output as a
         // null SafetyClass.
         string strRet = base.ToString();
         strRet += "   ";
         if (SafetyClass != null && SafetyClass.Length > 0)
         {
            strRet += SafetyClass;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
