using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result tan list unlock
  /// </summary>
  public class TaskResultTanListUnlock : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultTanListUnlock() {
      ClassName = "TaskResultTanListUnlock";
    }

    /// <summary>
    /// The text is the base result followed by three spaces, with nothing added.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
