using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Parameter order book
  /// </summary>
  public class ParamOrderBook : ParamBase {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public ParamOrderBook() {
      // Overrides any name the base constructor set.
      ClassName = "ParamOrderBook";
    }

  
    /// <summary>
    /// Safety class that shall be used for this task
    /// </summary>
    [JsonProperty("safetyClass")]
    public string SafetyClass { get; set; }


    /// <summary>
    /// If true, inputNumberOfEntries parameter is used to reduce number of result
    /// entries to be returned
    /// </summary>
    [JsonProperty("inputNumberOfEntriesAllowed")]
    public bool InputNumberOfEntriesAllowed { get; set; }


    /// <summary>
    /// InputNumberOfEntriesAllowed is omitted, so only SafetyClass is added, and only when it has
    /// text.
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
