using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result mobile phone connection change
  /// </summary>
  public class TaskResultMobilePhoneConnectionChange : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultMobilePhoneConnectionChange() {
      ClassName = "TaskResultMobilePhoneConnectionChange";
    }

    /// <summary>
    /// With no fields of its own, this returns the base text followed by three spaces.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
