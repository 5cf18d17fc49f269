using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Task collective sepa debit submit
  /// </summary>
  public class TaskCollectiveSepaDebitSubmit : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskCollectiveSepaDebitSubmit() {
      ClassName = "TaskCollectiveSepaDebitSubmit";
    }


    /// <summary>
    /// All parameters required
    /// </summary>
    /// <param name="access"></param>
    /// <param name="collectiveSepaDebit"></param>
    public TaskCollectiveSepaDebitSubmit(AccessDto access, CollectiveSepaDebitDto collectiveSepaDebit) {
      // Sets ClassName itself rather than chaining to the parameterless constructor. Access is
      // inherited.
      ClassName = "TaskCollectiveSepaDebitSubmit";
      Access = access;
      CollectiveSepaDebit = collectiveSepaDebit;
    }

  
    /// <summary>
    /// Collective SEPA debit
    /// </summary>
    [JsonProperty("collectiveSepaDebit")]
    public CollectiveSepaDebitDto CollectiveSepaDebit { get; set; }


    /// <summary>
    /// true: Client wishes a booking per part task instead of an overall booking.
    /// </summary>
    [JsonProperty("singleBookingWanted")]
    public bool SingleBookingWanted { get; set; }


    /// <summary>
    /// SingleBookingWanted is not printed. It defaults to false, which leaves the overall booking.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (CollectiveSepaDebit != null) {
        result += CollectiveSepaDebit.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
