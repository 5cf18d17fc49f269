using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Task depot entries
  /// </summary>
  public class TaskDepotEntries : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskDepotEntries() {
      ClassName = "TaskDepotEntries";
    }


    /// <summary>
    /// No parameters
    /// </summary>
    /// <param name="access"></param>
    /// <param name="account"></param>
    public TaskDepotEntries(AccessDto access, AccountDto account) {
      // Access and Account are inherited. Currency and rate quality keep their defaults of null
      // and 0.
      ClassName = "TaskDepotEntries";
      Access = access;
      Account = account;
    }


    /// <summary>
    /// Only entries in the given currency will be returned for holding.
    /// Leave empty when all currencies should be returned
    /// </summary>
    [JsonProperty("selectedCurrency")]
    public string SelectedCurrency { get; set; }


    /// <summary>
    /// Defines the rate quality
    /// </summary>
    [JsonProperty("selectedRateQuality")]
    public long SelectedRateQuality { get; set; }


    /// <summary>
    /// A null and an empty SelectedCurrency are both skipped. SelectedRateQuality never prints.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (SelectedCurrency != null && SelectedCurrency.Length > 0) {
        result += SelectedCurrency.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
