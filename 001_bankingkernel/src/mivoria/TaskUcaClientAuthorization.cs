/*
 * Request task pairing access data with one UCA client authorization object. ToString appends that
 * object's text after the base text when it is set.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskUcaClientAuthorization : TaskKernel
    {
        public TaskUcaClientAuthorization()
        {
            ClassName = "TaskUcaClientAuthorization";
        }

        /// <summary>
        /// Keeps references to both arguments. A null authorization is accepted and is simply
        /// omitted from ToString.
        /// </summary>
        public TaskUcaClientAuthorization(AccessDto access, UcaClientAuthorizationDto ucaClientAuthorization)

        {
            ClassName = "TaskUcaClientAuthorization";
            Access = access;
            UcaClientAuthorization = ucaClientAuthorization;
        }
        [JsonProperty("ucaClientAuthorization")]
        public UcaClientAuthorizationDto UcaClientAuthorization { get; set; }

        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (UcaClientAuthorization != null)
            {
                result += UcaClientAuthorization.ToString();
                result += "   ";
            }
            return result;
        }
    }
}
