using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Standardized mivoria task result mobile to mobile transfer tan free submit
  /// </summary>
  public class TaskResultMobileToMobileTransferTanFreeSubmit : TaskResult {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public TaskResultMobileToMobileTransferTanFreeSubmit() {
      // This class declares no data. The name assigned here replaces any set by the TaskResult
      // constructor.
      ClassName = "TaskResultMobileToMobileTransferTanFreeSubmit";
    }

    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
