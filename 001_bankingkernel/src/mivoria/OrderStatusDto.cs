/*
 * Describes the status of one depot order: numeric and boolean flags, identifiers, several
 * date-time stamps and three nested status objects, each serialized by Newtonsoft under its
 * JsonProperty name. ToString gives a space-separated summary of the DtoBase text plus every set
 * string and every non-null nested object.
 */
using Newtonsoft.Json;

namespace mivoria {
  /// <summary>
  /// Order status
  /// </summary>
  public class OrderStatusDto : DtoBase {


    /// <summary>
    /// Allow empty initialization in subclass
    /// </summary>
    public OrderStatusDto() {
      ClassName = "OrderStatusDto";
    }

  
    /// <summary>
    /// When set, the depot account's own ToString text comes first in the summary, right after the
    /// base text.
    /// </summary>
    [JsonProperty("depot")]
    public AccountDto Depot { get; set; }


    /// <summary>
    /// The numeric members are plain long values. When JSON leaves them out they stay at 0, and
    /// they never appear in ToString.
    /// </summary>
    [JsonProperty("status")]
    public long Status { get; set; }


    /// <summary>
    /// Splitting and OrderSplitt are two separate JSON keys ("splitting" and "orderSplitt"), and
    /// nothing in this class links their values.
    /// </summary>
    [JsonProperty("splitting")]
    public bool Splitting { get; set; }


    [JsonProperty("securityOrderStatus")]
    public string SecurityOrderStatus { get; set; }


    [JsonProperty("orderSplitt")]
    public bool OrderSplitt { get; set; }


    [JsonProperty("orderAlterable")]
    public bool OrderAlterable { get; set; }


    [JsonProperty("orderIdentification")]
    public string OrderIdentification { get; set; }


    [JsonProperty("orderNumber")]
    public string OrderNumber { get; set; }


    [JsonProperty("executionRequest")]
    public long ExecutionRequest { get; set; }


    [JsonProperty("additionalExecutionAlternative")]
    public long AdditionalExecutionAlternative { get; set; }


    [JsonProperty("preRegistrationDateTime")]
    public DateTimeDto PreRegistrationDateTime { get; set; }


    [JsonProperty("orderStatusSecurityOrder")]
    public OrderStatusSecurityOrderDto OrderStatusSecurityOrder { get; set; }


    [JsonProperty("dateTimeOfConfirmOrReject")]
    public DateTimeDto DateTimeOfConfirmOrReject { get; set; }


    [JsonProperty("dateTimeOfValidity")]
    public DateTimeDto DateTimeOfValidity { get; set; }


    [JsonProperty("orderStatusSecurityInformation")]
    public OrderStatusSecurityInformationDto OrderStatusSecurityInformation { get; set; }


    [JsonProperty("orderStatusSecurityStatement")]
    public OrderStatusSecurityStatementDto OrderStatusSecurityStatement { get; set; }


    /// <summary>
    /// Appends follow the order of the properties and skip the bool and long members. With only
    /// OrderNumber "42" and DateTimeOfValidity set, the text is the base text, "   42   ", then the
    /// date text and "   ".
    /// </summary>
    public override string ToString() {
      string result = base.ToString();
      result += "   ";

      if (Depot != null) {
        result += Depot.ToString();
        result += "   ";
      }

      if (SecurityOrderStatus != null && SecurityOrderStatus.Length > 0) {
        result += SecurityOrderStatus.ToString();
        result += "   ";
      }

      if (OrderIdentification != null && OrderIdentification.Length > 0) {
        result += OrderIdentification.ToString();
        result += "   ";
      }

      if (OrderNumber != null && OrderNumber.Length > 0) {
        result += OrderNumber.ToString();
        result += "   ";
      }

      if (PreRegistrationDateTime != null) {
        result += PreRegistrationDateTime.ToString();
        result += "   ";
      }

      if (OrderStatusSecurityOrder != null) {
        result += OrderStatusSecurityOrder.ToString();
        result += "   ";
      }

      if (DateTimeOfConfirmOrReject != null) {
        result += DateTimeOfConfirmOrReject.ToString();
        result += "   ";
      }

      if (DateTimeOfValidity != null) {
        result += DateTimeOfValidity.ToString();
        result += "   ";
      }

      if (OrderStatusSecurityInformation != null) {
        result += OrderStatusSecurityInformation.ToString();
        result += "   ";
      }

      if (OrderStatusSecurityStatement != null) {
        result += OrderStatusSecurityStatement.ToString();
        result += "   ";
      }

      return result;
    }

  }
}
