using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Account information graduation of bonus rates
  /// </summary>
  public class AccountInformationGraduationOfBonusRatesDto : DtoBase {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public AccountInformationGraduationOfBonusRatesDto() {
      // Runs after the base constructor, so this name overrides any set there. A subclass
      // constructor body runs later and can override it again.
      ClassName = "AccountInformationGraduationOfBonusRatesDto";
    }

  
    /// <summary>
    /// The year to which the bonus rate applies
    /// </summary>
    [JsonProperty("yearOrdinal")]
    public long YearOrdinal { get; set; }


    /// <summary>
    /// Value of the interest rate in percent
    /// </summary>
    [JsonProperty("interestRatePercent")]
    public AmountDto InterestRatePercent { get; set; }


    /// <summary>
    /// YearOrdinal is a long and is never printed, so two entries that differ only by year give the
    /// same text.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (InterestRatePercent != null) {
        result += InterestRatePercent.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
