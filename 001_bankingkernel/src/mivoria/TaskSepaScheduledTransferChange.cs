using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Task sepa scheduled transfer change
  /// </summary>
  public class TaskSepaScheduledTransferChange : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskSepaScheduledTransferChange() {
      ClassName = "TaskSepaScheduledTransferChange";
    }


    /// <summary>
    /// Necessary target data as well as the new data
    /// </summary>
    /// <param name="access"></param>
    /// <param name="sepaScheduledTransfer"></param>
    public TaskSepaScheduledTransferChange(AccessDto access, SepaScheduledTransferDto sepaScheduledTransfer) {
      // Stores the given transfer as is. Nothing here checks that it carries an order
      // identification or a non-deletion record command.
      ClassName = "TaskSepaScheduledTransferChange";
      Access = access;
      SepaScheduledTransfer = sepaScheduledTransfer;
    }

  
    /// <summary>
    /// Only order identification is mandatory in sepaScheduledTransfer, all other data
    /// will be handled as new data and therefore needs to be set.
    /// For a change SEPA permate contained in sepaScheduledTransfer shall not be a
    /// record command "C" (deletion).
    /// </summary>
    [JsonProperty("sepaScheduledTransfer")]
    public SepaScheduledTransferDto SepaScheduledTransfer { get; set; }


    /// <summary>
    /// Only the transfer's own ToString text is added after the base part. A null transfer adds
    /// nothing.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (SepaScheduledTransfer != null) {
        result += SepaScheduledTransfer.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
