/*
 * A TaskKernel task that registers a TAN generator, carrying card data, validity dates, a media
 * class and a TAN alongside the access data. The four-argument constructor fills Access, the
 * inherited Account, Tan and TanGeneratorList. The other strings and both dates stay null, and Atc
 * and CardType stay 0, until set separately. ToString appends every set string and date in
 * declaration order but never Atc or CardType.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskTanGeneratorRegister : TaskKernel
    {
        public TaskTanGeneratorRegister()
        {
            ClassName = "TaskTanGeneratorRegister";
        }

        /// <summary>
        /// The parameters come in the order tan, then tanGeneratorList, which is the reverse of the
        /// property declarations. Both are strings, so swapped arguments still compile and land in
        /// the wrong properties.
        /// </summary>
        public TaskTanGeneratorRegister(AccessDto access, AccountDto account, string tan, string tanGeneratorList)
        {
            ClassName = "TaskTanGeneratorRegister";
            Access = access;
            Account = account;
            Tan = tan;
            TanGeneratorList = tanGeneratorList;
        }

        [JsonProperty("tanGeneratorList")]
        public string TanGeneratorList { get; set; }

        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        [JsonProperty("cardSequenceNumber")]
        public string CardSequenceNumber { get; set; }

        [JsonProperty("tanListNumber")]
        public string TanListNumber { get; set; }

        /// <summary>
        /// A long that is 0 when its key is missing; left out of ToString, as is CardType.
        /// </summary>
        [JsonProperty("atc")]
        public long Atc { get; set; }

        [JsonProperty("tan")]
        public string Tan { get; set; }

        /// <summary>
        /// Numeric like Atc, so an absent key and an explicit 0 cannot be told apart after
        /// deserialization.
        /// </summary>
        [JsonProperty("cardType")]
        public long CardType { get; set; }

        [JsonProperty("validFromDate")]
        public DateTimeDto ValidFromDate { get; set; }

        [JsonProperty("validToDate")]
        public DateTimeDto ValidToDate { get; set; }

        [JsonProperty("tanMediaClass")]
        public string TanMediaClass { get; set; }

        [JsonProperty("iccsn")]
        public string Iccsn { get; set; }

        /// <summary>
        /// Example: with only CardNumber "12" set and ValidFromDate rendering as "D", the result is
        /// the base text followed by "   12   D   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (TanGeneratorList != null && TanGeneratorList.Length > 0)
            {
                result += TanGeneratorList;
                result += "   ";
            }

            if (CardNumber != null && CardNumber.Length > 0)
            {
                result += CardNumber;
                result += "   ";
            }

            if (CardSequenceNumber != null && CardSequenceNumber.Length > 0)
            {
                result += CardSequenceNumber;
                result += "   ";
            }

            if (TanListNumber != null && TanListNumber.Length > 0)
            {
                result += TanListNumber;
                result += "   ";
            }

            if (Tan != null && Tan.Length > 0)
            {
                result += Tan;
                result += "   ";
            }

            if (ValidFromDate != null)
            {
                result += ValidFromDate.ToString();
                result += "   ";
            }

            if (ValidToDate != null)
            {
                result += ValidToDate.ToString();
                result += "   ";
            }

            if (TanMediaClass != null && TanMediaClass.Length > 0)
            {
                result += TanMediaClass;
                result += "   ";
            }

            if (Iccsn != null && Iccsn.Length > 0)
            {
                result += Iccsn;
                result += "   ";
            }
            return result;
        }
    }
}
