using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Task collective sepa transfer submit
  /// </summary>
  public class TaskCollectiveSepaTransferSubmit : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskCollectiveSepaTransferSubmit() {
      ClassName = "TaskCollectiveSepaTransferSubmit";
    }


    /// <summary>
    /// All parameters required
    /// </summary>
    /// <param name="access"></param>
    /// <param name="collectiveSepaTransfer"></param>
    public TaskCollectiveSepaTransferSubmit(AccessDto access, CollectiveSepaTransferDto collectiveSepaTransfer) {
      // Repeats ClassName instead of chaining to the parameterless constructor. Access is
      // inherited.
      ClassName = "TaskCollectiveSepaTransferSubmit";
      Access = access;
      CollectiveSepaTransfer = collectiveSepaTransfer;
    }

  
    /// <summary>
    /// Collective SEPA transfer
    /// </summary>
    [JsonProperty("collectiveSepaTransfer")]
    public CollectiveSepaTransferDto CollectiveSepaTransfer { get; set; }


    /// <summary>
    /// true: Client wishes a booking per part task instead of an overall booking.
    /// </summary>
    [JsonProperty("singleBookingWanted")]
    public bool SingleBookingWanted { get; set; }


    /// <summary>
    /// SingleBookingWanted is left out of the text. Being a bool, it is false unless set, so an
    /// overall booking is the default request.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (CollectiveSepaTransfer != null) {
        result += CollectiveSepaTransfer.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
