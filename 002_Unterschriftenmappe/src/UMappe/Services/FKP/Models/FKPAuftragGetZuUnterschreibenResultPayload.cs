/*
 * Holds the list from the payload's Auftragsliste member; it stays null when that member is
 * absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace UMappe.Services.FKP.Models
{
    public class FKPAuftragGetZuUnterschreibenResultPayload
    {
        [JsonProperty]
        public List<FKPAuftragZuUnterschreiben> Auftragsliste { get; private set; }
    }
}
