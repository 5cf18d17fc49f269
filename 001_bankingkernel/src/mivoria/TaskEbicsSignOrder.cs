/*
 * Task that carries access data and an EBICS object. It has the same fields as TaskEbicsDownload;
 * only the type and ClassName differ.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskEbicsSignOrder : TaskKernel
    {
        public TaskEbicsSignOrder() : base()
        {
            ClassName = "TaskEbicsSignOrder";
        }

        public TaskEbicsSignOrder(AccessDto access, EbicsDto ebicsDto) : base()
        {
            ClassName = "TaskEbicsSignOrder";
            Access = access;
            EbicsDto = ebicsDto;
        }

        [JsonProperty("ebicsDto")]
        public EbicsDto EbicsDto { get; set; }

        /// <summary>
        /// The EBICS object's text is appended only when it is not null.
        /// </summary>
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
