/*
 * A task request for synchronizing a TAN generator, carrying access data, card number and sequence
 * number, a counter value in Atc and a TAN string. The constructor takes only access, Atc and TAN;
 * the card fields stay null unless set.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskTanGeneratorSynchronize : TaskKernel
    {
        public TaskTanGeneratorSynchronize()
        {
            this.ClassName = "TaskTanGeneratorSynchronize";
        }
        /// <summary>
        /// Atc is a long, so a value of 0 cannot be told apart from a property missing from the
        /// JSON.
        /// </summary>
        public TaskTanGeneratorSynchronize( AccessDto access, long atc, string tan )
        {
            this.ClassName = "TaskTanGeneratorSynchronize";
            this.Access = access;
            this.Atc = atc;
            this.Tan = tan;
        }

        /// <summary>
        /// "cardNumber"
        /// </summary>
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// "cardSequenceNumber"
        /// </summary>
        [JsonProperty("cardSequenceNumber")]
        public string CardSequenceNumber { get; set; }

        /// <summary>
        /// "atc"
        /// </summary>
        [JsonProperty("atc")]
        public long Atc { get; set; }

        /// <summary>
        /// "tan"
        /// </summary>
        [JsonProperty("tan")]
        public string Tan { get; set; }

        /// <summary>
        /// Atc is never written; card number, sequence number and TAN are appended only when
        /// non-empty.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            if ( null != CardNumber  &&  0 < CardNumber.Length ) { s += CardNumber.ToString();  s += "   "; }
            if ( null != CardSequenceNumber  &&  0 < CardSequenceNumber.Length ) { s += CardSequenceNumber.ToString();  s += "   "; }
            if ( null != Tan  &&  0 < Tan.Length ) { s += Tan.ToString();  s += "   "; }
            return s;
        }
    }
}
