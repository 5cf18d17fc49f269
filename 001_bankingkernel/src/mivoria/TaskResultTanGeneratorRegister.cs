using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result tan generator register
  /// </summary>
  public class TaskResultTanGeneratorRegister : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultTanGeneratorRegister() {
      // Only sets the name. All data is inherited.
      ClassName = "TaskResultTanGeneratorRegister";
    }

    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
