/*
 * Holds one account transaction as a data object that Newtonsoft maps to and from JSON under the
 * names in its JsonProperty attributes. ToString builds a one-line summary on top of the DtoBase
 * text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Account transaction base
  /// </summary>
  public class AccountTransactionBaseDto : DtoBase {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public AccountTransactionBaseDto() {
      // Tags the instance with its own type name through the inherited ClassName.
      ClassName = "AccountTransactionBaseDto";
    }

  
    [JsonProperty("turnType")]
    public string TurnType { get; set; }


    [JsonProperty("origin")]
    public string Origin { get; set; }


    [JsonProperty("accountRef")]
    public string AccountRef { get; set; }


    [JsonProperty("amountValue")]
    public AmountDto AmountValue { get; set; }


    [JsonProperty("valutaDate")]
    public DateTimeDto ValutaDate { get; set; }


    [JsonProperty("bookingDate")]
    public DateTimeDto BookingDate { get; set; }


    [JsonProperty("comment")]
    public string Comment { get; set; }


    /// <summary>
    /// Starts as an empty list, so a newly constructed instance can be appended to without a null
    /// check. It is left out of ToString.
    /// </summary>
    [JsonProperty("purposeLines")]
    public List <string> PurposeLines { get; set; } = new List <string>();


    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      // A string is appended only when it is non-null and non-empty, and each is followed by three
      // spaces. With TurnType "X", Origin "" and the rest null, the result is the base text plus "
      // X   ".
      if (TurnType != null && TurnType.Length > 0) {
        result += TurnType.ToString();
        result += "   ";
      }

      if (Origin != null && Origin.Length > 0) {
        result += Origin.ToString();
        result += "   ";
      }

      if (AccountRef != null && AccountRef.Length > 0) {
        result += AccountRef.ToString();
        result += "   ";
      }

      if (AmountValue != null) {
        result += AmountValue.ToString();
        result += "   ";
      }

      if (ValutaDate != null) {
        result += ValutaDate.ToString();
        result += "   ";
      }

      if (BookingDate != null) {
        result += BookingDate.ToString();
        result += "   ";
      }

      if (Comment != null && Comment.Length > 0) {
        result += Comment.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
