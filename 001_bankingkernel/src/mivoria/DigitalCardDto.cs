/*
 * Carries the data of one digital card record as string fields plus an Int64 expiry, each bound by
 * Newtonsoft.Json to the key in its attribute. There is only a parameterless constructor, so
 * instances are filled by deserialization or by setting properties one by one. ToString joins the
 * base text with every non-empty string field, in declaration order, with three spaces after each.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Antwort auf eine Anfrage nach einer digitalen Karte</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class DigitalCardDto : DtoBase
    {
        public DigitalCardDto()
        {
            ClassName = "DigitalCardDto";
        }
        /// <summary>
        /// The JSON key is "objektKey", so payloads bind to this property only if they use exactly
        /// that spelling.
        /// </summary>
        [JsonProperty("objektKey")] public string ObjektKey { get; set; }
        [JsonProperty("processIndicator")] public string ProcessIndicator { get; set; }
        [JsonProperty("maskedPan")] public string MaskedPan { get; set; }
        /// <summary>
        /// ExpiryDate is a plain Int64, so a missing key leaves it at 0. ToString never prints it.
        /// </summary>
        [JsonProperty("expiryDate")] public Int64 ExpiryDate { get; set; }
        [JsonProperty("maskedCardNumber")] public string MaskedCardNumber { get; set; }
        [JsonProperty("digitizabilityStatus")] public string DigitizabilityStatus { get; set; }
        [JsonProperty("indicatorCardType")] public string IndicatorCardType { get; set; }
        [JsonProperty("productCategory")] public string ProductCategory { get; set; }
        [JsonProperty("itemNumberDsv")] public string ItemNumberDsv { get; set; }
        [JsonProperty("batchNumberDsv")] public string BatchNumberDsv { get; set; }
        [JsonProperty("cardName1")] public string CardName1 { get; set; }
        [JsonProperty("cardName2")] public string CardName2 { get; set; }
        [JsonProperty("iban")] public string Iban { get; set; }
        [JsonProperty("imageReferenceId")] public string ImageReferenceId { get; set; }
        [JsonProperty("creditCardsBrandingIndicator")] public string CreditCardsBrandingIndicator { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            // These three spaces are added unconditionally, so the result ends in spaces even when
            // no field below is set.
            r += "   ";
            // Each string is checked for null and for length zero, so an empty string adds
            // nothing, not even the spacing. For example, with only MaskedPan "x" and Iban "y"
            // set, the text after the base part is "   x   y   ".
            if (ObjektKey != null && ObjektKey.Length > 0) { r += ObjektKey.ToString(); r += "   "; }
            if (ProcessIndicator != null && ProcessIndicator.Length > 0) { r += ProcessIndicator.ToString(); r += "   "; }
            if (MaskedPan != null && MaskedPan.Length > 0) { r += MaskedPan.ToString(); r += "   "; }
            if (MaskedCardNumber != null && MaskedCardNumber.Length > 0) { r += MaskedCardNumber.ToString(); r += "   "; }
            if (DigitizabilityStatus != null && DigitizabilityStatus.Length > 0) { r += DigitizabilityStatus.ToString(); r += "   "; }
            if (IndicatorCardType != null && IndicatorCardType.Length > 0) { r += IndicatorCardType.ToString(); r += "   "; }
            if (ProductCategory != null && ProductCategory.Length > 0) { r += ProductCategory.ToString(); r += "   "; }
            if (ItemNumberDsv != null && ItemNumberDsv.Length > 0) { r += ItemNumberDsv.ToString(); r += "   "; }
            if (BatchNumberDsv != null && BatchNumberDsv.Length > 0) { r += BatchNumberDsv.ToString(); r += "   "; }
            if (CardName1 != null && CardName1.Length > 0) { r += CardName1.ToString(); r += "   "; }
            if (CardName2 != null && CardName2.Length > 0) { r += CardName2.ToString(); r += "   "; }
            if (Iban != null && Iban.Length > 0) { r += Iban.ToString(); r += "   "; }
            if (ImageReferenceId != null && ImageReferenceId.Length > 0) { r += ImageReferenceId.ToString(); r += "   "; }
            if (CreditCardsBrandingIndicator != null && CreditCardsBrandingIndicator.Length > 0) { r += CreditCardsBrandingIndicator.ToString(); r += "   "; }
            return r;
        }

    }
}
