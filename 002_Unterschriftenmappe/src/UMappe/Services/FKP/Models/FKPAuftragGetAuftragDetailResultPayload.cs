/*
 * Wraps the single order segment found under the payload's Auftrag member.
 */
using Newtonsoft.Json;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetAuftragDetailResultPayload
    {
        #region Properties
        [JsonProperty]
        public FKPAuftragDetail Auftrag { get; private set; }
        #endregion
    }
}
