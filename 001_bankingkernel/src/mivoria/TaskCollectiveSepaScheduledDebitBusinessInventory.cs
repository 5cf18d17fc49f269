using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Task collective sepa scheduled debit inventory
  /// </summary>
  public class TaskCollectiveSepaScheduledDebitBusinessInventory : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskCollectiveSepaScheduledDebitBusinessInventory() {
      ClassName = "TaskCollectiveSepaScheduledDebitBusinessInventory";
    }


    /// <summary>
    /// No parameters
    /// </summary>
    /// <param name="access"></param>
    /// <param name="account"></param>
    public TaskCollectiveSepaScheduledDebitBusinessInventory(AccessDto access, AccountDto account) {
      // Access and Account are inherited. FromDate and ToDate are left null, so both take their
      // absent-value behaviour.
      ClassName = "TaskCollectiveSepaScheduledDebitBusinessInventory";
      Access = access;
      Account = account;
    }


    /// <summary>
    /// Utc from date; If absent, 'utcFromDate = now' is used.
    /// </summary>
    [JsonProperty("fromDate")]
    public DateTimeDto FromDate { get; set; }


    /// <summary>
    /// optional
    /// </summary>
    [JsonProperty("toDate")]
    public DateTimeDto ToDate { get; set; }


    /// <summary>
    /// FromDate prints before ToDate. A null date is skipped, so a single printed date does not
    /// show which bound it is.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (FromDate != null) {
        result += FromDate.ToString();
        result += "   ";
      }

      if (ToDate != null) {
        result += ToDate.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
