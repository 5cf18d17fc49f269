/*
 * Represents one payment file: the remitter account, an order identification, file details, and
 * the signatures present and missing. Properties are mapped to JSON, and ToString covers only the
 * account, the order identification and the file information.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Payment file
  /// </summary>
  public class PaymentFileDto : DtoBase {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public PaymentFileDto() {
      ClassName = "PaymentFileDto";
    }

  
    /// <summary>
    /// (Remitter) account
    /// </summary>
    [JsonProperty("account")]
    public AccountDto Account { get; set; }


    /// <summary>
    /// EBICS order number
    /// </summary>
    [JsonProperty("orderIdentification")]
    public string OrderIdentification { get; set; }


    /// <summary>
    /// File information
    /// </summary>
    [JsonProperty("fileInformation")]
    public PaymentFileInformationDto FileInformation { get; set; }


    /// <summary>
    /// Present signatures
    /// </summary>
    [JsonProperty("presentSignatureInformation")]
    public List <PaymentSignatureDto> PresentSignatureInformation { get; set; } = new List <PaymentSignatureDto>();


    /// <summary>
    /// Missing signatures
    /// </summary>
    [JsonProperty("missingSignatureInformation")]
    public List <PaymentSignatureDto> MissingSignatureInformation { get; set; } = new List <PaymentSignatureDto>();


    /// <summary>
    /// Both signature lists are left out of the summary. A file with empty lists and only
    /// OrderIdentification "A1" set gives the base text, three spaces, then "A1   ".
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (Account != null) {
        result += Account.ToString();
        result += "   ";
      }

      // OrderIdentification must be non-null and non-empty to be appended, whereas Account and
      // FileInformation only need to be non-null.
      if (OrderIdentification != null && OrderIdentification.Length > 0) {
        result += OrderIdentification.ToString();
        result += "   ";
      }

      if (FileInformation != null) {
        result += FileInformation.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
