using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Bank message
  /// </summary>
  public class BankMessageDto : DtoBase {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public BankMessageDto() {
      // Overrides any name the base constructor set.
      ClassName = "BankMessageDto";
    }

  
    /// <summary>
    /// Title of the letter
    /// </summary>
    [JsonProperty("subject")]
    public string Subject { get; set; }


    /// <summary>
    /// Text for the letter
    /// </summary>
    [JsonProperty("freeTextMessage")]
    public string FreeTextMessage { get; set; }


    /// <summary>
    /// Subject and FreeTextMessage appear only when they have text, so an empty message prints just
    /// the base part and its padding.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (Subject != null && Subject.Length > 0) {
        result += Subject.ToString();
        result += "   ";
      }

      if (FreeTextMessage != null && FreeTextMessage.Length > 0) {
        result += FreeTextMessage.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
