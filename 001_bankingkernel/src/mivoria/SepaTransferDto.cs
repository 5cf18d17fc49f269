using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// SEPA Transfer
  /// </summary>
  public class SepaTransferDto : SepaBaseDto {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public SepaTransferDto() {
      ClassName = "SepaTransferDto";
    }


    /// <summary>
    ///  Initialize SepaTransferDto with all required parameters. 
    /// </summary>
    /// <param name="remitterAccount"></param>
    public SepaTransferDto(AccountDto remitterAccount) {
      ClassName = "SepaTransferDto";
      // RemitterAccount is inherited, not declared here.
      RemitterAccount = remitterAccount;
    }

    /// <summary>
    /// Adds no fields of its own. The result is the base text plus three spaces.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      return result;
    }

  }
}
