/*
 * Task that carries access data and an EBICS object. It has the same fields as TaskEbicsSignOrder;
 * only the type and ClassName differ.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskEbicsDownload : TaskKernel
    {
        public TaskEbicsDownload() : base()
        {
            ClassName = "TaskEbicsDownload";
        }

        public TaskEbicsDownload(AccessDto access, EbicsDto ebicsDto) : base()
        {
            ClassName = "TaskEbicsDownload";
            Access = access;
            EbicsDto = ebicsDto;
        }

        /// <summary>
        /// This is serialized under "ebicsDto"; when it is null, CFConnector's settings leave it
        /// out.
        /// </summary>
        [JsonProperty("ebicsDto")]
        public EbicsDto EbicsDto { get; set; }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (EbicsDto != null)
            {
                s += EbicsDto.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
