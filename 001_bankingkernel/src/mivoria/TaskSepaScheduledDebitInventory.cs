using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Task sepa scheduled debit inventory
  /// </summary>
  public class TaskSepaScheduledDebitInventory : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskSepaScheduledDebitInventory() {
      ClassName = "TaskSepaScheduledDebitInventory";
    }


    /// <summary>
    /// No parameters
    /// </summary>
    /// <param name="access"></param>
    /// <param name="account"></param>
    public TaskSepaScheduledDebitInventory(AccessDto access, AccountDto account) {
      // Access and Account are inherited. FromDate and ToDate stay null here.
      ClassName = "TaskSepaScheduledDebitInventory";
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
    /// Null dates are skipped without a label, so one printed date does not show whether it is the
    /// start or the end.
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
