/*
 * Holds the settings of one bank connection as a JSON-mapped data object: login and customer
 * identifiers, bank and communication details, numeric security and key codes, submit timestamps,
 * a stored blob, four validation results and three public keys. Newtonsoft maps each property to
 * the name in its attribute, so changing an attribute string changes the JSON field that is read
 * and written. The two string lists start empty and every other reference starts null. ToString
 * builds one log line from the base text followed by only the non-empty strings and the non-null
 * nested objects, in a fixed order.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class BankConnectionDto : DtoBase
   {
      // ----------------------------------------------------------------------------
      public BankConnectionDto() : base()
      {
         // Runs after the base constructor, so this value replaces any ClassName the base
         // assigned; every class shown here sets its own type name the same way.
         ClassName = "BankConnectionDto";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("loginName")]
      public string LoginName
      {
         // Plain auto-property with no checks; null and empty are both accepted, and ToString
         // skips both alike.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("customerId")]
      public string CustomerId
      {
         // Like LoginName, printed by ToString only when it holds at least one character.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("additionalCustomerIds")]
      public List<string> AdditionalCustomerIds { get; set; } = new List<string>();

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("certificateHashes")]
      public List<string> CertificateHashes { get; set; } = new List<string>();

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("bankName")]
      public string BankName
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("countryCode")]
      public long CountryCode
      {
         // Numeric codes such as this one are longs that stay 0 when the JSON leaves them out.
         // ToString never prints them, so two instances that differ only in these codes produce
         // the same text.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("bankCodeNumber")]
      public string BankCodeNumber
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("communicationService")]
      public long CommunicationService
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("communicationAddress")]
      public string CommunicationAddress
      {
         // Kept as raw text with no format check; ToString prints it just after BankCodeNumber
         // when it is non-empty.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("communicationAddressAddition")]
      public string CommunicationAddressAddition
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("filterFunction")]
      public string FilterFunction
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("filterFunctionVersion")]
      public long FilterFunctionVersion
      {
         // A numeric companion to FilterFunction; only the string part reaches ToString.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("securityMedia")]
      public long SecurityMedia
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("securityMode")]
      public long SecurityMode
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("hbciVersion")]
      public long HbciVersion
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("keyStatus")]
      public long KeyStatus
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("keyNumber")]
      public long KeyNumber
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("keyVersion")]
      public long KeyVersion
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("securityMediaType")]
      public long SecurityMediaType
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("modulusBitLength")]
      public long ModulusBitLength
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("newSecurityMedia")]
      public bool NewSecurityMedia
      {
         // Defaults to false. Like every bool in this class, it never appears in ToString.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("signatureKeyTimestampOfSubmit")]
      public string SignatureKeyTimestampOfSubmit
      {
         // Held as text, not parsed into a date, so any format the JSON carries is stored and
         // printed unchanged.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("authCryptKeyTimestampOfSubmit")]
      public string AuthCryptKeyTimestampOfSubmit
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("securityProfilesIdentifierCoded")]
      public string SecurityProfilesIdentifierCoded
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("rzId")]
      public long RzId
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("safetyFunctionCoded")]
      public long SafetyFunctionCoded
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("clientSystemId")]
      public string ClientSystemId
      {
         // The order of the checks in ToString fixes the order of the tokens, so this value comes
         // after SecurityProfilesIdentifierCoded and before BpdBlob.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("bpdBlob")]
      public string BpdBlob
      {
         // Stored as one string and printed in full by ToString when non-empty, so a large value
         // makes every log line of this object just as large.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("validationResult")]
      public BinaryDataDto ValidationResult
      {
         // Nested binary result; ToString hands it to that object's own ToString when the
         // reference is not null.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("sha256ValidationResult")]
      public BinaryDataDto Sha256ValidationResult
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("authKeyValidationResult")]
      public BinaryDataDto AuthKeyValidationResult
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("cryptKeyValidationResult")]
      public BinaryDataDto CryptKeyValidationResult
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("publicKey")]
      public PublicKeyDto PublicKey
      {
         // First of three separate public key slots; each may be null on its own, and ToString
         // prints the ones that are set in the order key, auth key, crypt key.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("publicAuthKey")]
      public PublicKeyDto PublicAuthKey
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("publicCryptKey")]
      public PublicKeyDto PublicCryptKey
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Begins with the base description and a three-space separator. Every value appended
         // below adds the same separator after itself, so the result always ends in three spaces.
         string strRet = base.ToString();
         strRet += "   ";
         // Strings are added only when non-null and non-empty. Example: LoginName "u1", CustomerId
         // "" and BankName null give the base text, then "   u1   ", and nothing for the other
         // two.
         if (LoginName != null && LoginName.Length > 0)
         {
            strRet += LoginName;
            strRet += "   ";
         }
         if (CustomerId != null && CustomerId.Length > 0)
         {
            strRet += CustomerId;
            strRet += "   ";
         }
         if (BankName != null && BankName.Length > 0)
         {
            strRet += BankName;
            strRet += "   ";
         }
         if (BankCodeNumber != null && BankCodeNumber.Length > 0)
         {
            strRet += BankCodeNumber;
            strRet += "   ";
         }
         if (CommunicationAddress != null && CommunicationAddress.Length > 0)
         {
            strRet += CommunicationAddress;
            strRet += "   ";
         }
         if (CommunicationAddressAddition != null && CommunicationAddressAddition.Length > 0)
         {
            strRet += CommunicationAddressAddition;
            strRet += "   ";
         }
         if (FilterFunction != null && FilterFunction.Length > 0)
         {
            strRet += FilterFunction;
            strRet += "   ";
         }
         if (SignatureKeyTimestampOfSubmit != null && SignatureKeyTimestampOfSubmit.Length > 0)
         {
            strRet += SignatureKeyTimestampOfSubmit;
            strRet += "   ";
         }
         if (AuthCryptKeyTimestampOfSubmit != null && AuthCryptKeyTimestampOfSubmit.Length > 0)
         {
            strRet += AuthCryptKeyTimestampOfSubmit;
            strRet += "   ";
         }
         if (SecurityProfilesIdentifierCoded != null && SecurityProfilesIdentifierCoded.Length > 0)
         {
            strRet += SecurityProfilesIdentifierCoded;
            strRet += "   ";
         }
         if (ClientSystemId != null && ClientSystemId.Length > 0)
         {
            strRet += ClientSystemId;
            strRet += "   ";
         }
         if (BpdBlob != null && BpdBlob.Length > 0)
         {
            strRet += BpdBlob;
            strRet += "   ";
         }
         // Nested objects are tested only for null, so one whose own ToString returns an empty
         // string still adds a separator.
         if (ValidationResult != null)
         {
            strRet += ValidationResult.ToString();
            strRet += "   ";
         }
         if (Sha256ValidationResult != null)
         {
            strRet += Sha256ValidationResult.ToString();
            strRet += "   ";
         }
         if (AuthKeyValidationResult != null)
         {
            strRet += AuthKeyValidationResult.ToString();
            strRet += "   ";
         }
         if (CryptKeyValidationResult != null)
         {
            strRet += CryptKeyValidationResult.ToString();
            strRet += "   ";
         }
         if (PublicKey != null)
         {
            strRet += PublicKey.ToString();
            strRet += "   ";
         }
         if (PublicAuthKey != null)
         {
            strRet += PublicAuthKey.ToString();
            strRet += "   ";
         }
         if (PublicCryptKey != null)
         {
            strRet += PublicCryptKey.ToString();
            strRet += "   ";
         }
         // Lists, longs and bools never reach this string; only the strings and objects tested
         // above do.
         return strRet;
      }
   }
}
