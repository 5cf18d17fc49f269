using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result account transaction test
  /// </summary>
  public class TaskResultAccountTransactionTest : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultAccountTransactionTest() {
      ClassName = "TaskResultAccountTransactionTest";
    }

    /// <summary>
    /// Adds no fields, so the text is the base result plus three trailing spaces.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
