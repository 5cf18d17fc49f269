using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Task sepa standing order submit
  /// </summary>
  public class TaskSepaStandingOrderSubmit : TaskKernel {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskSepaStandingOrderSubmit() {
      ClassName = "TaskSepaStandingOrderSubmit";
    }


    /// <summary>
    /// Full data required
    /// </summary>
    /// <param name="access"></param>
    /// <param name="sepaStandingOrder"></param>
    public TaskSepaStandingOrderSubmit(AccessDto access, SepaStandingOrderDto sepaStandingOrder) {
      // Access is inherited. The standing order is stored by reference as passed, without checks.
      ClassName = "TaskSepaStandingOrderSubmit";
      Access = access;
      SepaStandingOrder = sepaStandingOrder;
    }

  
    /// <summary>
    /// Order identification provided by bank
    /// </summary>
    [JsonProperty("sepaStandingOrder")]
    public SepaStandingOrderDto SepaStandingOrder { get; set; }


    /// <summary>
    /// A null standing order is skipped, leaving only the base text and padding.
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
