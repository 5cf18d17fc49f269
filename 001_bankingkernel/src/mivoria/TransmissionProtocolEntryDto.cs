/*
 * Represents one entry of a transmission protocol: action, task id, URL, data source and a Base64
 * data string, all text and all mapped to their JSON keys. ToString prints each non-empty one, so
 * Base64Data appears at its full length.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Eintrag in dem Protokoll einer Übertragung</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TransmissionProtocolEntryDto : DtoBase
    {
        public TransmissionProtocolEntryDto()
        {
            ClassName = "TransmissionProtocolEntryDto";
        }
        [JsonProperty("action")] public string Action { get; set; }
        [JsonProperty("taskId")] public string TaskId { get; set; }
        [JsonProperty("url")] public string Url { get; set; }
        [JsonProperty("dataSource")] public string DataSource { get; set; }
        /// <summary>
        /// The data stays an encoded string and nothing here decodes it. Code that needs bytes has
        /// to convert it, for example with Convert.FromBase64String.
        /// </summary>
        [JsonProperty("base64Data")] public string Base64Data { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (Action != null && Action.Length > 0) { r += Action.ToString(); r += "   "; }
            if (TaskId != null && TaskId.Length > 0) { r += TaskId.ToString(); r += "   "; }
            if (Url != null && Url.Length > 0) { r += Url.ToString(); r += "   "; }
            if (DataSource != null && DataSource.Length > 0) { r += DataSource.ToString(); r += "   "; }
            if (Base64Data != null && Base64Data.Length > 0) { r += Base64Data.ToString(); r += "   "; }
            return r;
        }

    }
}
