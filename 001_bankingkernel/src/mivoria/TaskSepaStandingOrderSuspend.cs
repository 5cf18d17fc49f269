using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Suspend a sepa standing order
  /// </summary>
  public class TaskSepaStandingOrderSuspend : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskSepaStandingOrderSuspend() {
      ClassName = "TaskSepaStandingOrderSuspend";
    }


    /// <summary>
    /// Only order identification required
    /// </summary>
    /// <param name="access"></param>
    /// <param name="sepaStandingOrder"></param>
    public TaskSepaStandingOrderSuspend(AccessDto access, SepaStandingOrderDto sepaStandingOrder) {
      // The order is stored as passed. This class does not check that orderIdentificationReference
      // is set.
      ClassName = "TaskSepaStandingOrderSuspend";
      Access = access;
      SepaStandingOrder = sepaStandingOrder;
    }

  
    /// <summary>
    /// Only orderIdentificationReference is required
    /// </summary>
    [JsonProperty("sepaStandingOrder")]
    public SepaStandingOrderDto SepaStandingOrder { get; set; }


    /// <summary>
    /// Prints the whole standing order's text, not just its reference, when it is not null.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (SepaStandingOrder != null) {
        result += SepaStandingOrder.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
