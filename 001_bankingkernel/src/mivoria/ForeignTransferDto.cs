/*
 * Holds one foreign transfer order as a JSON-mapped object. Each property is bound to a camelCase
 * JSON key through Newtonsoft's JsonProperty attribute, so serialization uses those keys rather
 * than the C# names. The constructor sets the inherited ClassName to the type's own name. ToString
 * builds a flat, space-separated text of the populated fields after the base class text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class ForeignTransferDto : DtoBase
    {
		/// <summary>
		/// Both lists start empty, so a new object, or JSON lacking these keys, yields empty lists
		/// rather than null; neither list appears in ToString.
		/// </summary>
		[JsonProperty("orderNotes")]
		public List<String> OrderNotes { set; get; } = new List<String>();

		[JsonProperty("commandKeys")]
		public List<long> CommandKeys { set; get; } = new List<long>();

        public ForeignTransferDto()
        {
            // Runs on each construction, including the parameterless construction Newtonsoft uses
            // when deserializing, so the inherited ClassName always holds this literal.
            ClassName = "ForeignTransferDto";
        }

		/// <summary>
		/// RemitterAccount and RemitterFeesAccount are separate objects, and ToString prints each
		/// one that is non-null, even when both hold the same account data.
		/// </summary>
		[JsonProperty("remitterAccount")]
		public AccountDto RemitterAccount { get; set; }

		[JsonProperty("remitterFeesAccount")]
		public AccountDto RemitterFeesAccount { get; set; }

		[JsonProperty("remitterAccountingText")]
		public String RemitterAccountingText { get; set; }

		[JsonProperty("remittersContactPerson")]
		public String RemittersContactPerson { get; set; }

		[JsonProperty("remittersFederalState")]
		public String RemittersFederalState { get; set; }

		[JsonProperty("remittersNumber")]
		public String RemittersNumber { get; set; }

		[JsonProperty("receiverIban")]
		public String ReceiverIban { get; set; }

		[JsonProperty("receiverBic")]
		public String ReceiverBic { get; set; }

		[JsonProperty("receiverCountryOfBank")]
		public String ReceiverCountryOfBank { get; set; }

		[JsonProperty("receiverAddressOfBank")]
		public AddressDto ReceiverAddressOfBank { get; set; }

		[JsonProperty("receiverCountry")]
		public String ReceiverCountry { get; set; }

		[JsonProperty("receiverAddress")]
		public AddressDto ReceiverAddress { get; set; }

		[JsonProperty("executionDate")]
		public DateTimeDto ExecutionDate { get; set; }

		[JsonProperty("amount")]
		public AmountDto Amount { get; set; }

		[JsonProperty("purpose1")]
		public String Purpose1 { get; set; }

		[JsonProperty("purpose2")]
		public String Purpose2 { get; set; }

		[JsonProperty("purpose3")]
		public String Purpose3 { get; set; }

		[JsonProperty("purpose4")]
		public String Purpose4 { get; set; }

		[JsonProperty("paymentMethod")]
		public String PaymentMethod { get; set; }

		[JsonProperty("additionalInstructionKeyInfo")]
		public String AdditionalInstructionKeyInfo { get; set; }

		/// <summary>
		/// CostsClearingKey and ReportKey are value types, so they stay 0 and false when the JSON
		/// omits them, and ToString leaves both out.
		/// </summary>
		[JsonProperty("costsClearingKey")]
		public long CostsClearingKey { get; set; }

		[JsonProperty("reportKey")]
		public bool ReportKey { get; set; }

		/// <summary>
		/// Appends the base text, three spaces, then each set field followed by three spaces, in
		/// declaration order. A string counts as set only when it is non-null and non-empty. The
		/// account, address, date and amount objects count when they are non-null and are rendered
		/// through their own ToString. Values carry no labels and skipped fields leave no gap. For
		/// example, with only ReceiverIban "X" and Purpose1 "Y" set, the result is base + "   X   Y
		/// ", and the text does not show which field each value came from.
		/// </summary>
		public override String ToString()
		{
			String s = base.ToString();
			s += "   ";
			if (RemitterAccount != null)
			    {
			    s += RemitterAccount;
			    s += "   ";
			}
			if (RemitterFeesAccount != null)
			    {
			    s += RemitterFeesAccount;
			    s += "   ";
			}
			if (RemitterAccountingText != null && RemitterAccountingText.Length > 0)
			    {
			    s += RemitterAccountingText;
			    s += "   ";
			}
			if (RemittersContactPerson != null && RemittersContactPerson.Length > 0)
			    {
			    s += RemittersContactPerson;
			    s += "   ";
			}
			if (RemittersFederalState != null && RemittersFederalState.Length > 0)
			    {
			    s += RemittersFederalState;
			    s += "   ";
			}
			if (RemittersNumber != null && RemittersNumber.Length > 0)
			    {
			    s += RemittersNumber;
			    s += "   ";
			}
			if (ReceiverIban != null && ReceiverIban.Length > 0)
			    {
			    s += ReceiverIban;
			    s += "   ";
			}
			if (ReceiverBic != null && ReceiverBic.Length > 0)
			    {
			    s += ReceiverBic;
			    s += "   ";
			}
			if (ReceiverCountryOfBank != null && ReceiverCountryOfBank.Length > 0)
			    {
			    s += ReceiverCountryOfBank;
			    s += "   ";
			}
			if (ReceiverAddressOfBank != null)
			    {
			    s += ReceiverAddressOfBank;
			    s += "   ";
			}
			if (ReceiverCountry != null && ReceiverCountry.Length > 0)
			    {
			    s += ReceiverCountry;
			    s += "   ";
			}
			if (ReceiverAddress != null)
			    {
			    s += ReceiverAddress;
			    s += "   ";
			}
			if (ExecutionDate != null)
			    {
			    s += ExecutionDate;
			    s += "   ";
			}
			if (Amount != null)
			    {
			    s += Amount;
			    s += "   ";
			}
			if (Purpose1 != null && Purpose1.Length > 0)
			    {
			    s += Purpose1;
			    s += "   ";
			}
			if (Purpose2 != null && Purpose2.Length > 0)
			    {
			    s += Purpose2;
			    s += "   ";
			}
			if (Purpose3 != null && Purpose3.Length > 0)
			    {
			    s += Purpose3;
			    s += "   ";
			}
			if (Purpose4 != null && Purpose4.Length > 0)
			    {
			    s += Purpose4;
			    s += "   ";
			}
			if (PaymentMethod != null && PaymentMethod.Length > 0)
			    {
			    s += PaymentMethod;
			    s += "   ";
			}
			if (AdditionalInstructionKeyInfo != null && AdditionalInstructionKeyInfo.Length > 0)
			    {
			    s += AdditionalInstructionKeyInfo;
			    s += "   ";
			}
			return s;
		}
    }
}
