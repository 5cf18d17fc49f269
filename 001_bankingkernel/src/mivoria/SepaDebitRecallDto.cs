/*
 * Holds one recalled SEPA debit: customer and payee accounts, booking, valuta and recall dates,
 * amount, payee and business identifiers, purpose, order identification, a recalled flag and a
 * return reason, all mapped to JSON through JsonProperty names. There are two constructors, an
 * empty one and one that fills CustomerAccount; besides ClassName, that is the only value either
 * of them sets. ToString joins the set values with three spaces between them.
 */
using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Sepa debit recall
  /// </summary>
  public class SepaDebitRecallDto : DtoBase {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public SepaDebitRecallDto() {
      ClassName = "SepaDebitRecallDto";
    }


    /// <summary>
    ///  Initialize SepaDebitRecallDto with all required parameters. 
    /// </summary>
    /// <param name="customerAccount"></param>
    public SepaDebitRecallDto(AccountDto customerAccount) {
      // Each constructor sets ClassName itself, and this one does not chain to the empty one, so
      // any new constructor must set it too.
      ClassName = "SepaDebitRecallDto";
      // The account reference is stored as passed, even when it is null; nothing is validated
      // here.
      CustomerAccount = customerAccount;
    }

  
    /// <summary>
    /// Works as identifier for the controller's input and output
    /// </summary>
    [JsonProperty("customerAccount")]
    public AccountDto CustomerAccount { get; set; }


    [JsonProperty("payeeAccount")]
    public AccountDto PayeeAccount { get; set; }


    [JsonProperty("bookingDateTime")]
    public DateTimeDto BookingDateTime { get; set; }


    [JsonProperty("valutaDate")]
    public DateTimeDto ValutaDate { get; set; }


    [JsonProperty("recalledDate")]
    public DateTimeDto RecalledDate { get; set; }


    [JsonProperty("amount")]
    public AmountDto Amount { get; set; }


    [JsonProperty("payeeName")]
    public string PayeeName { get; set; }


    [JsonProperty("codeToIdentifyTheBusiness")]
    public string CodeToIdentifyTheBusiness { get; set; }


    [JsonProperty("endToEndId")]
    public string EndToEndId { get; set; }


    [JsonProperty("mandat")]
    public string Mandat { get; set; }


    [JsonProperty("creditorId")]
    public string CreditorId { get; set; }


    [JsonProperty("purpose")]
    public string Purpose { get; set; }


    [JsonProperty("orderIdentification")]
    public string OrderIdentification { get; set; }


    /// <summary>
    /// A plain bool that defaults to false and is not part of ToString, so the summary does not
    /// show whether the debit was recalled.
    /// </summary>
    [JsonProperty("recalled")]
    public bool Recalled { get; set; }


    [JsonProperty("reasonForReturn")]
    public string ReasonForReturn { get; set; }


    /// <summary>
    /// Object members (accounts, dates, amount) are appended when non-null, and strings only when
    /// they are also non-empty. With PayeeName "" and Purpose "Rent", those two add only "Rent   ".
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (CustomerAccount != null) {
        result += CustomerAccount.ToString();
        result += "   ";
      }

      if (PayeeAccount != null) {
        result += PayeeAccount.ToString();
        result += "   ";
      }

      if (BookingDateTime != null) {
        result += BookingDateTime.ToString();
        result += "   ";
      }

      if (ValutaDate != null) {
        result += ValutaDate.ToString();
        result += "   ";
      }

      if (RecalledDate != null) {
        result += RecalledDate.ToString();
        result += "   ";
      }

      if (Amount != null) {
        result += Amount.ToString();
        result += "   ";
      }

      if (PayeeName != null && PayeeName.Length > 0) {
        result += PayeeName.ToString();
        result += "   ";
      }

      if (CodeToIdentifyTheBusiness != null && CodeToIdentifyTheBusiness.Length > 0) {
        result += CodeToIdentifyTheBusiness.ToString();
        result += "   ";
      }

      if (EndToEndId != null && EndToEndId.Length > 0) {
        result += EndToEndId.ToString();
        result += "   ";
      }

      if (Mandat != null && Mandat.Length > 0) {
        result += Mandat.ToString();
        result += "   ";
      }

      if (CreditorId != null && CreditorId.Length > 0) {
        result += CreditorId.ToString();
        result += "   ";
      }

      if (Purpose != null && Purpose.Length > 0) {
        result += Purpose.ToString();
        result += "   ";
      }

      if (OrderIdentification != null && OrderIdentification.Length > 0) {
        result += OrderIdentification.ToString();
        result += "   ";
      }

      if (ReasonForReturn != null && ReasonForReturn.Length > 0) {
        result += ReasonForReturn.ToString();
        result += "   ";
      }

      // The text always ends in three spaces, because a separator follows the base text and every
      // appended value.
      return result;
    }

  }
}
