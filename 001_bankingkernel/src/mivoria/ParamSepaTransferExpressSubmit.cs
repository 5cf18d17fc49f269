using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Parameter sepa transfer express submit
  /// </summary>
  public class ParamSepaTransferExpressSubmit : ParamBase {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public ParamSepaTransferExpressSubmit() {
      // Overrides any name the base constructor set.
      ClassName = "ParamSepaTransferExpressSubmit";
    }

  
    /// <summary>
    /// Safety class that shall be used for this task
    /// </summary>
    [JsonProperty("safetyClass")]
    public string SafetyClass { get; set; }


    /// <summary>
    /// Restricted purpose code values (splitted by comma)
    /// </summary>
    [JsonProperty("allowedPurposeCodes")]
    public string AllowedPurposeCodes { get; set; }


    /// <summary>
    /// List of supported SEPA data formats (sepaDataFormat) 
    /// </summary>
    [JsonProperty("supportedSepaDataFormats")]
    public List <string> SupportedSepaDataFormats { get; set; } = new List <string>();


    /// <summary>
    /// SafetyClass and the comma-separated AllowedPurposeCodes are printed as stored.
    /// SupportedSepaDataFormats never appears, though it starts empty rather than null.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (SafetyClass != null && SafetyClass.Length > 0) {
        result += SafetyClass.ToString();
        result += "   ";
      }

      if (AllowedPurposeCodes != null && AllowedPurposeCodes.Length > 0) {
        result += AllowedPurposeCodes.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
