using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Task to upload EBICS protocol messages
    /// </summary>
    public class TaskEbicsUpload : TaskKernel
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public TaskEbicsUpload()
        {
            ClassName = "TaskEbicsUpload";
        }

        /// <summary>
        /// constructor
        /// </summary>
        public TaskEbicsUpload(AccessDto access, EbicsDto ebicsDto)
        {
            // OrderSignatureBase64 is not a constructor argument and stays null until it is set
            // separately.
            ClassName = "TaskEbicsUpload";
            Access = access;
            EbicsDto = ebicsDto;
        }

        /// <summary>
        /// param dto: EBICS protocol transfer data
        /// </summary>
        [JsonProperty(PropertyName="ebicsDto")]
        public EbicsDto EbicsDto { get; set; }

        /// <summary>
        /// param base64 of electronic signature of order data
        /// </summary>
        [JsonProperty(PropertyName="orderSignatureBase64")]
        public string OrderSignatureBase64 { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            string retval = "";
            retval += base.ToString() + "   ";
            if (EbicsDto != null)
            {
                retval += EbicsDto.ToString() + "   ";
            }
            // The signature string is appended whole, so the output grows with its length.
            if (OrderSignatureBase64 != null && OrderSignatureBase64.Length > 0)
            {
                retval += OrderSignatureBase64 + "   ";
            }
            return retval;
        }
    }
}
