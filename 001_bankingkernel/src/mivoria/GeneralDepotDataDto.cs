/*
 * Holds the general data of a securities depot: the depot account and its charges account as
 * AccountDto objects, plus the owner and institution names as strings. Each property is tied to a
 * camelCase JSON key for Json.NET. The constructor sets the inherited ClassName, and ToString
 * appends the values that are set after the base text.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class GeneralDepotDataDto : DtoBase {

        // Construktor
        public GeneralDepotDataDto() {
            ClassName = "GeneralDepotDataDto";
        }

        /*
         * Depotkonto
         */
        [JsonProperty("depotAccount")]
        public AccountDto DepotAccount { get; set; }

        /*
         * Verrechnungskonto
         */
        [JsonProperty("chargesAccount")]
        public AccountDto ChargesAccount { get; set; }

        /*
         * Depot-Inhaber
         */
        [JsonProperty("accountOwner")]
        public string AccountOwner { get; set; }

        /*
         * Instituts-Name
         */
        [JsonProperty("institutsName")]
        public string InstitutsName { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            // The account objects are checked for null only, while the two names must also be
            // non-empty to appear. The output order is depot account, charges account, owner,
            // institution.
            if(DepotAccount != null) {
                result += DepotAccount.ToString();
                result += "   ";
            }
            if(ChargesAccount != null) {
                result += ChargesAccount.ToString();
                result += "   ";
            }
            if(AccountOwner != null && AccountOwner.Length > 0) {
                result += AccountOwner.ToString();
                result += "   ";
            }
            if(InstitutsName != null && InstitutsName.Length > 0) {
                result += InstitutsName.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
