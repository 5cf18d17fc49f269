using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Date time
  /// </summary>
  public class DateTimeDto : DtoBase {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public DateTimeDto() {
      ClassName = "DateTimeDto";
    }


    /// <summary>
    ///  Initialize DateTimeDto with all required parameters. 
    /// </summary>
    /// <param name="date"></param>
    public DateTimeDto(string date) {
      // The overloads assign ClassName themselves instead of chaining to the parameterless
      // constructor, so any setup added there must be repeated here.
      ClassName = "DateTimeDto";
      Date = date;
    }


    /// <summary>
    ///  Initialize DateTimeDto with all required parameters. 
    /// </summary>
    /// <param name="date"></param>
    /// <param name="time"></param>
    public DateTimeDto(string date, string time) {
      // Both strings are stored as given. Nothing here checks the date or time format.
      ClassName = "DateTimeDto";
      Date = date;
      Time = time;
    }

  
    /// <summary>
    /// ISO8601 formatted date as CCYY-MM-DD
    /// </summary>
    [JsonProperty("date")]
    public string Date { get; set; }


    /// <summary>
    /// ISO8601 formatted utc time as HH:MM:SS (Deprecated. Don't use.)
    /// </summary>
    [JsonProperty("time")]
    public string Time { get; set; }


    /// <summary>
    /// Date prints before Time. An object built with only a date shows no time part.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (Date != null && Date.Length > 0) {
        result += Date.ToString();
        result += "   ";
      }

      if (Time != null && Time.Length > 0) {
        result += Time.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
