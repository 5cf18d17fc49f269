/*
 * Holds four boolean switches for a connector's tracing, protocol-entry callback and status-text
 * callbacks, serialized by Newtonsoft.Json under the camel-case names in each JsonProperty
 * attribute. Unset flags stay false, the bool default.
 */
using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Configuration of the CF-Connector connector.
    /// </summary>
    public class CFConnectorConfig : DtoBase
    {
        /// <summary>
        /// Sets ClassName, a member of DtoBase, so the instance carries its type name;
        /// Newtonsoft.Json uses this public parameterless constructor when deserializing.
        /// </summary>
        public CFConnectorConfig()
        {
            this.ClassName = "CFConnectorConfig";
        }

        /// <summary>
        /// "traceProtocolEnabled"
        /// </summary>
        [JsonProperty("traceProtocolEnabled")]
        public bool TraceProtocolEnabled { get; set; }

        /// <summary>
        /// "protocolEntryCallbackOff"
        /// </summary>
        [JsonProperty("protocolEntryCallbackOff")]
        public bool ProtocolEntryCallbackOff { get; set; }

        /// <summary>
        /// "statusTextCallbackOff"
        /// </summary>
        [JsonProperty("statusTextCallbackOff")]
        public bool StatusTextCallbackOff { get; set; }

        /// <summary>
        /// "statusTextCallbackVerbose"
        /// </summary>
        [JsonProperty("statusTextCallbackVerbose")]
        public bool StatusTextCallbackVerbose { get; set; }

        /// <summary>
        /// None of the four flags appear in the result; it is the base text followed by three
        /// spaces.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            return s;
        }
    }
}
