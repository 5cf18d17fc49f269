using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result sepa scheduled debit business delete
  /// </summary>
  public class TaskResultSepaScheduledDebitBusinessDelete : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultSepaScheduledDebitBusinessDelete() {
      ClassName = "TaskResultSepaScheduledDebitBusinessDelete";
    }

    /// <summary>
    /// No fields of its own. The output equals base.ToString() plus three spaces, so it ends in
    /// padding.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
