/*
 * Carries one credit card statement: card and customer identifiers, an expected settlement date,
 * billing texts, the card transactions and the statement as binary data. Newtonsoft maps each of
 * these to JSON under its JsonProperty name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Credit card statement
  /// </summary>
  public class CreditCardStatementDto : DtoBase {

    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public CreditCardStatementDto() {
      ClassName = "CreditCardStatementDto";
    }

  
    [JsonProperty("cardNumber")]
    public string CardNumber { get; set; }


    [JsonProperty("cardAccountNumber")]
    public string CardAccountNumber { get; set; }


    [JsonProperty("customerNumber")]
    public string CustomerNumber { get; set; }


    [JsonProperty("expectedSettlementDate")]
    public DateTimeDto ExpectedSettlementDate { get; set; }


    [JsonProperty("billingTexts")]
    public List <string> BillingTexts { get; set; } = new List <string>();


    /// <summary>
    /// Kept apart from CreditCardTransactions, and nothing here keeps the two in step. The count is
    /// whatever value was set or deserialized.
    /// </summary>
    [JsonProperty("countTransactions")]
    public long CountTransactions { get; set; }


    [JsonProperty("creditCardTransactions")]
    public List <CreditCardTransactionDto> CreditCardTransactions { get; set; } = new List <CreditCardTransactionDto>();


    [JsonProperty("statement")]
    public BinaryDataDto Statement { get; set; }


    /// <summary>
    /// Adds the three string identifiers when they are non-empty, then the settlement date and the
    /// statement through their own ToString. BillingTexts, CountTransactions and
    /// CreditCardTransactions are not included.
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (CardNumber != null && CardNumber.Length > 0) {
        result += CardNumber.ToString();
        result += "   ";
      }

      if (CardAccountNumber != null && CardAccountNumber.Length > 0) {
        result += CardAccountNumber.ToString();
        result += "   ";
      }

      if (CustomerNumber != null && CustomerNumber.Length > 0) {
        result += CustomerNumber.ToString();
        result += "   ";
      }

      if (ExpectedSettlementDate != null) {
        result += ExpectedSettlementDate.ToString();
        result += "   ";
      }

      if (Statement != null) {
        result += Statement.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
