using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result sepa scheduled debit business submit
  /// </summary>
  public class TaskResultSepaScheduledDebitBusinessSubmit : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultSepaScheduledDebitBusinessSubmit() {
      // Runs after the TaskResult constructor, so this name wins over any set there.
      ClassName = "TaskResultSepaScheduledDebitBusinessSubmit";
    }

    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
