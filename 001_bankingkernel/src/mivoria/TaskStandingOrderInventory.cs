/*
 * Task object for listing the standing orders of an account. It has an order identification
 * string, bound to the JSON key orderIdentification, which the constructor does not set.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
	public class TaskStandingOrderInventory : TaskKernel {

		// Construktor
		public TaskStandingOrderInventory() {
			ClassName = "TaskStandingOrderInventory";
		}

    	// Construktor
    	/// <param name="access">Zugang</param>
    	public TaskStandingOrderInventory(AccessDto access, AccountDto account) {
			ClassName = "TaskStandingOrderInventory";
			Access = access;
			// Access and Account are both base-type properties. This constructor sets no order
			// identification, so it stays null until assigned.
			Account = account;
		}

        /*
         * Auftragsidentifikation
         */
        [JsonProperty("orderIdentification")]
        public string OrderIdentification { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            string result = base.ToString();
            result += "   ";
            if(OrderIdentification != null && OrderIdentification.Length > 0) {
                result += OrderIdentification.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
