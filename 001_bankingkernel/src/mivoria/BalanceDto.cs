using Newtonsoft.Json;

namespace mivoria
{
    public class BalanceDto : DtoBase
    {
        /// <summary>Standard constructor</summary> 
		public BalanceDto () : base()
        {
            // ClassName is assigned after base() has run, so this value replaces whatever the base
            // constructor set.
            ClassName = "BalanceDto";
        }



        /// <summary>Amount of the available balance</summary>
        [JsonProperty("balanceAmount")]
        public AmountDto BalanceAmount  { get; set; }


        /// <summary>Date and time of balance determination</summary>
        [JsonProperty("balanceDateTime")]
        public DateTimeDto BalanceDateTime  { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "   ";

            // A null member is skipped with its separator, so a balance with neither part set
            // renders as the base text plus three spaces.
            if (BalanceAmount != null)
            {
                retVal += BalanceAmount.ToString();
                retVal += "   ";
            }
            if (BalanceDateTime != null)
            {
                retVal += BalanceDateTime.ToString();
                retVal += "   ";
            }

            return retVal;
        }
        

	}
}
