/*
 * Carries one booked giro account transaction in JSON, extending the shared account transaction
 * base with booking texts, counterparty account data, reference identifiers, return information
 * and interest. Properties map to camelCase JSON keys through Newtonsoft's JsonProperty attribute.
 * ToString flattens the non-empty text fields and the two amount objects into one space-separated
 * line after the base class text. The charge list and the boolean flags are left out of that line.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class GiroAccountTransactionDto : AccountTransactionBaseDto
    {
		/// <summary>
		/// Starts as an empty list, so a fresh object or JSON without "charges" gives an empty
		/// list, not null; ToString does not print the charges.
		/// </summary>
		[JsonProperty("charges")]
		public List<ChargeDto> Charges { set; get; } = new List<ChargeDto>();

        public GiroAccountTransactionDto()
        {
            // Sets the inherited ClassName to this type's literal name on each construction,
            // including deserialization through this parameterless constructor.
            ClassName = "GiroAccountTransactionDto";
        }

		[JsonProperty("accountDesignation")]
		public String AccountDesignation { get; set; }

		[JsonProperty("textKey")]
		public String TextKey { get; set; }

		[JsonProperty("textKeySuffix")]
		public String TextKeySuffix { get; set; }

		[JsonProperty("primanota")]
		public String Primanota { get; set; }

		/// <summary>
		/// Storno, Earmarked and UsedAlternateRetCode are plain bools. Missing JSON keys leave them
		/// false, and none of them appears in ToString, so two transactions that differ only in
		/// these flags print identically.
		/// </summary>
		[JsonProperty("storno")]
		public bool Storno { get; set; }

		/// <summary>
		/// RemitterOrPayee sits alongside the separate Remitter and Payee fields, and ToString
		/// prints each one that is non-empty, so the same name can appear more than once in the
		/// output.
		/// </summary>
		[JsonProperty("remitterOrPayee")]
		public String RemitterOrPayee { get; set; }

		[JsonProperty("ultimateRemitter")]
		public String UltimateRemitter { get; set; }

		/// <summary>
		/// AccountNumber and BankCode are strings, so their contents are kept exactly as given, and
		/// ToString only checks that they are non-empty.
		/// </summary>
		[JsonProperty("accountNumber")]
		public String AccountNumber { get; set; }

		[JsonProperty("bankCode")]
		public String BankCode { get; set; }

		[JsonProperty("bookingText")]
		public String BookingText { get; set; }

		[JsonProperty("bookingKey")]
		public String BookingKey { get; set; }

		[JsonProperty("reference")]
		public String Reference { get; set; }

		[JsonProperty("earmarked")]
		public bool Earmarked { get; set; }

		[JsonProperty("swiftCode")]
		public String SwiftCode { get; set; }

		[JsonProperty("remitter")]
		public String Remitter { get; set; }

		[JsonProperty("remitterAccountNumber")]
		public String RemitterAccountNumber { get; set; }

		[JsonProperty("remitterBankCode")]
		public String RemitterBankCode { get; set; }

		[JsonProperty("payee")]
		public String Payee { get; set; }

		[JsonProperty("payeeAccountNumber")]
		public String PayeeAccountNumber { get; set; }

		[JsonProperty("payeeBankCode")]
		public String PayeeBankCode { get; set; }

		[JsonProperty("remitterDivergent")]
		public String RemitterDivergent { get; set; }

		[JsonProperty("payeeDivergent")]
		public String PayeeDivergent { get; set; }

		[JsonProperty("camtBankReference")]
		public String CamtBankReference { get; set; }

		[JsonProperty("obligeeId")]
		public String ObligeeId { get; set; }

		[JsonProperty("mref")]
		public String Mref { get; set; }

		[JsonProperty("eref")]
		public String Eref { get; set; }

		[JsonProperty("kref")]
		public String Kref { get; set; }

		[JsonProperty("camtTxId")]
		public String CamtTxId { get; set; }

		/// <summary>
		/// CamtTxIdType prints directly after CamtTxId when both are set, so the pair appears as
		/// two adjacent, unlabelled values.
		/// </summary>
		[JsonProperty("camtTxIdType")]
		public String CamtTxIdType { get; set; }

		[JsonProperty("chequeNumber")]
		public String ChequeNumber { get; set; }

		[JsonProperty("camtAddInformation")]
		public String CamtAddInformation { get; set; }

		[JsonProperty("instrID")]
		public String InstrID { get; set; }

		[JsonProperty("returnInformation")]
		public String ReturnInformation { get; set; }

		[JsonProperty("returnInfoCode")]
		public String ReturnInfoCode { get; set; }

		[JsonProperty("usedAlternateRetCode")]
		public bool UsedAlternateRetCode { get; set; }

		[JsonProperty("purposeCode")]
		public String PurposeCode { get; set; }

		[JsonProperty("purposeCodeProprietary")]
		public String PurposeCodeProprietary { get; set; }

		/// <summary>
		/// OriginalAmount and InterestAmount are objects. A null leaves them out of ToString, while
		/// a present one is printed through its own ToString whatever its contents.
		/// </summary>
		[JsonProperty("originalAmount")]
		public AmountDto OriginalAmount { get; set; }

		[JsonProperty("interestAmount")]
		public AmountDto InterestAmount { get; set; }

		[JsonProperty("interestReason")]
		public String InterestReason { get; set; }

		/// <summary>
		/// Builds the text as the base text, three spaces, then each field in declaration order
		/// followed by three spaces, skipping null or empty strings and null amounts. The output
		/// therefore always ends with three spaces. Nothing is labelled and skipped fields leave no
		/// trace. A transaction with only BookingText "A" and Eref "B" prints as base + "   A   B
		/// ", and the same output results if those values sat in other fields, so the field names
		/// cannot be recovered from the text.
		/// </summary>
		public override String ToString()
		{
			String s = base.ToString();
			s += "   ";
			if (AccountDesignation != null && AccountDesignation.Length > 0)
			    {
			    s += AccountDesignation;
			    s += "   ";
			}
			if (TextKey != null && TextKey.Length > 0)
			    {
			    s += TextKey;
			    s += "   ";
			}
			if (TextKeySuffix != null && TextKeySuffix.Length > 0)
			    {
			    s += TextKeySuffix;
			    s += "   ";
			}
			if (Primanota != null && Primanota.Length > 0)
			    {
			    s += Primanota;
			    s += "   ";
			}
			if (RemitterOrPayee != null && RemitterOrPayee.Length > 0)
			    {
			    s += RemitterOrPayee;
			    s += "   ";
			}
			if (UltimateRemitter != null && UltimateRemitter.Length > 0)
			    {
			    s += UltimateRemitter;
			    s += "   ";
			}
			if (AccountNumber != null && AccountNumber.Length > 0)
			    {
			    s += AccountNumber;
			    s += "   ";
			}
			if (BankCode != null && BankCode.Length > 0)
			    {
			    s += BankCode;
			    s += "   ";
			}
			if (BookingText != null && BookingText.Length > 0)
			    {
			    s += BookingText;
			    s += "   ";
			}
			if (BookingKey != null && BookingKey.Length > 0)
			    {
			    s += BookingKey;
			    s += "   ";
			}
			if (Reference != null && Reference.Length > 0)
			    {
			    s += Reference;
			    s += "   ";
			}
			if (SwiftCode != null && SwiftCode.Length > 0)
			    {
			    s += SwiftCode;
			    s += "   ";
			}
			if (Remitter != null && Remitter.Length > 0)
			    {
			    s += Remitter;
			    s += "   ";
			}
			if (RemitterAccountNumber != null && RemitterAccountNumber.Length > 0)
			    {
			    s += RemitterAccountNumber;
			    s += "   ";
			}
			if (RemitterBankCode != null && RemitterBankCode.Length > 0)
			    {
			    s += RemitterBankCode;
			    s += "   ";
			}
			if (Payee != null && Payee.Length > 0)
			    {
			    s += Payee;
			    s += "   ";
			}
			if (PayeeAccountNumber != null && PayeeAccountNumber.Length > 0)
			    {
			    s += PayeeAccountNumber;
			    s += "   ";
			}
			if (PayeeBankCode != null && PayeeBankCode.Length > 0)
			    {
			    s += PayeeBankCode;
			    s += "   ";
			}
			if (RemitterDivergent != null && RemitterDivergent.Length > 0)
			    {
			    s += RemitterDivergent;
			    s += "   ";
			}
			if (PayeeDivergent != null && PayeeDivergent.Length > 0)
			    {
			    s += PayeeDivergent;
			    s += "   ";
			}
			if (CamtBankReference != null && CamtBankReference.Length > 0)
			    {
			    s += CamtBankReference;
			    s += "   ";
			}
			if (ObligeeId != null && ObligeeId.Length > 0)
			    {
			    s += ObligeeId;
			    s += "   ";
			}
			if (Mref != null && Mref.Length > 0)
			    {
			    s += Mref;
			    s += "   ";
			}
			if (Eref != null && Eref.Length > 0)
			    {
			    s += Eref;
			    s += "   ";
			}
			if (Kref != null && Kref.Length > 0)
			    {
			    s += Kref;
			    s += "   ";
			}
			if (CamtTxId != null && CamtTxId.Length > 0)
			    {
			    s += CamtTxId;
			    s += "   ";
			}
			if (CamtTxIdType != null && CamtTxIdType.Length > 0)
			    {
			    s += CamtTxIdType;
			    s += "   ";
			}
			if (ChequeNumber != null && ChequeNumber.Length > 0)
			    {
			    s += ChequeNumber;
			    s += "   ";
			}
			if (CamtAddInformation != null && CamtAddInformation.Length > 0)
			    {
			    s += CamtAddInformation;
			    s += "   ";
			}
			if (InstrID != null && InstrID.Length > 0)
			    {
			    s += InstrID;
			    s += "   ";
			}
			if (ReturnInformation != null && ReturnInformation.Length > 0)
			    {
			    s += ReturnInformation;
			    s += "   ";
			}
			if (ReturnInfoCode != null && ReturnInfoCode.Length > 0)
			    {
			    s += ReturnInfoCode;
			    s += "   ";
			}
			if (PurposeCode != null && PurposeCode.Length > 0)
			    {
			    s += PurposeCode;
			    s += "   ";
			}
			if (PurposeCodeProprietary != null && PurposeCodeProprietary.Length > 0)
			    {
			    s += PurposeCodeProprietary;
			    s += "   ";
			}
			if (OriginalAmount != null)
			    {
			    s += OriginalAmount;
			    s += "   ";
			}
			if (InterestAmount != null)
			    {
			    s += InterestAmount;
			    s += "   ";
			}
			// InterestReason is the last field printed; a property added to the class shows up in
			// this text only if a matching block is added here.
			if (InterestReason != null && InterestReason.Length > 0)
			    {
			    s += InterestReason;
			    s += "   ";
			}
			return s;
		}
    }
}
