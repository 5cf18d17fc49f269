/*
 * Request task for the building loan transactions of one account, carrying the access, the account
 * and a numeric account kind. ToString adds only three spaces to the base text, so the kind is not
 * shown.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskBuildingLoanTransaction : TaskKernel
    {
        public TaskBuildingLoanTransaction()
        {
            ClassName = "TaskBuildingLoanTransaction";
        }

        /// <summary>
        /// Sets the inherited Access and Account members along with the kind.
        /// </summary>
        public TaskBuildingLoanTransaction(AccessDto access, AccountDto account, long buildingAccountKind)

        {
            ClassName = "TaskBuildingLoanTransaction";
            Access = access;
            Account = account;
            BuildingAccountKind = buildingAccountKind;
        }
        [JsonProperty("buildingAccountKind")]
        public long BuildingAccountKind { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            return result;
        }
    }
}
