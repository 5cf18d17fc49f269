using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    // Data of a callback dialog: the kernel asks, the client fills the items' values and the whole object goes back (CFConnector.ShowCallbackDialog)
    public class CFCallbackData : DtoBase
    {
        public CFCallbackData() : base()
        {
            ClassName = "CFCallbackData";
        }

        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        [JsonProperty("callbackItemVector")]
        public List<CallbackItem> CallbackItemVector { get; set; } = new List<CallbackItem>();
    }
}
