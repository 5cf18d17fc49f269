using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Parameter collective sepa transfer express submit
  /// </summary>
  public class ParamCollectiveSepaTransferExpressSubmit : ParamBase {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public ParamCollectiveSepaTransferExpressSubmit() {
      // Overrides any name the base constructor set.
      ClassName = "ParamCollectiveSepaTransferExpressSubmit";
    }

  
    /// <summary>
    /// Safety class that shall be used for this task
    /// </summary>
    [JsonProperty("safetyClass")]
    public string SafetyClass { get; set; }


    /// <summary>
    /// A long, so 0 is both the unset value and a real value. The two cannot be told apart after
    /// deserialization.
    /// </summary>
    [JsonProperty("minNumberOfCreditTransInformation")]
    public long MinNumberOfCreditTransInformation { get; set; }


    /// <summary>
    /// Defaults to false when the key is absent, as does SingleBookingAllowed.
    /// </summary>
    [JsonProperty("totalAmountFieldNeeded")]
    public bool TotalAmountFieldNeeded { get; set; }


    [JsonProperty("singleBookingAllowed")]
    public bool SingleBookingAllowed { get; set; }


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
    /// AllowedPurposeCodes is printed as one comma-separated string. The numeric, bool and list
    /// fields are not printed.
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
