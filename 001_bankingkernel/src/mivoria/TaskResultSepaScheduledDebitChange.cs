using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result sepa scheduled debit change
  /// </summary>
  public class TaskResultSepaScheduledDebitChange : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultSepaScheduledDebitChange() {
      ClassName = "TaskResultSepaScheduledDebitChange";
    }

    /// <summary>
    /// Adds nothing beyond the base text and a three-space separator.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
