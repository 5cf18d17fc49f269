using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Parameter building loan accounts
  /// </summary>
  public class ParamBuildingLoanAccounts : ParamBase {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public ParamBuildingLoanAccounts() {
      // Overrides any name the base constructor set.
      ClassName = "ParamBuildingLoanAccounts";
    }

  
    /// <summary>
    /// Safety class that shall be used for this task
    /// </summary>
    [JsonProperty("safetyClass")]
    public string SafetyClass { get; set; }


    /// <summary>
    /// If true, contractNumber needs to be provided with select request (no empty contractNumber allowed)
    /// </summary>
    [JsonProperty("contractNumberRequired")]
    public bool ContractNumberRequired { get; set; }


    /// <summary>
    /// If true, inputNumberOfEntries parameter is used to reduce number of result
    /// entries to be returned
    /// </summary>
    [JsonProperty("inputNumberOfEntriesAllowed")]
    public bool InputNumberOfEntriesAllowed { get; set; }


    /// <summary>
    /// Only SafetyClass is added. Both flags are false unless set and never show, so instances
    /// differing only in them print the same.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (SafetyClass != null && SafetyClass.Length > 0) {
        result += SafetyClass.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
