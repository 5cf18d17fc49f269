using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result credit card balance
  /// </summary>
  public class TaskResultCreditCardBalance : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultCreditCardBalance() {
      // The only value this class sets. It overrides any name TaskResult assigned.
      ClassName = "TaskResultCreditCardBalance";
    }

    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
