/*
 * Holds the data of one card as properties that Newtonsoft maps to and from the JSON names in the
 * attributes, with a ToString that joins the set text and object fields into one line. Values are
 * only carried; nothing here checks, parses or converts them.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class CardInformationDto : DtoBase
    {
        /// <summary>Standard constructor</summary> 
		public CardInformationDto () : base()
        {
            // Runs after the base constructor, so this value replaces whatever the base assigned;
            // a subclass constructor would replace it again in turn.
            ClassName = "CardInformationDto";
        }



        /// <summary>Card type</summary>
        [JsonProperty("cardKind")]
        public long CardKind { get; set; }


        /// <summary>Card name</summary>
        [JsonProperty("cardLabel")]
        public string CardLabel  { get; set; }


        /// <summary>Card-No.</summary>
        [JsonProperty("cardNumber")]
        public string CardNumber  { get; set; }


        /// <summary>Card sequence number</summary>
        [JsonProperty("cardSequenceNumber")]
        public string CardSequenceNumber  { get; set; }


        /// <summary>Name of cardholder</summary>
        [JsonProperty("cardOwnerName")]
        public string CardOwnerName  { get; set; }


        /// <summary>Card validity date</summary>
        [JsonProperty("validFromDate")]
        public DateTimeDto ValidFromDate  { get; set; }


        /// <summary>Card expiry date</summary>
        [JsonProperty("validToDate")]
        public DateTimeDto ValidToDate  { get; set; }


        /// <summary>Card limit</summary>
        [JsonProperty("cardLimitAmount")]
        public AmountDto CardLimitAmount  { get; set; }


        /// <summary>Note on card</summary>
        [JsonProperty("remarks")]
        public string Remarks  { get; set; }



        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            // The base text always comes first and is always followed by three spaces, so even an
            // object with no fields set ends in a separator.
            string retVal = base.ToString();
            retVal += "   ";

            // String fields are appended only when non-null and non-empty, and CardKind, a long,
            // is never written. Example: CardLabel "Gold" and CardNumber null give the base text,
            // three spaces, "Gold", three spaces.
            if(CardLabel != null && CardLabel.Length > 0)
            {
                retVal += CardLabel.ToString();
                retVal += "   ";
            }
            if(CardNumber != null && CardNumber.Length > 0)
            {
                retVal += CardNumber.ToString();
                retVal += "   ";
            }
            if(CardSequenceNumber != null && CardSequenceNumber.Length > 0)
            {
                retVal += CardSequenceNumber.ToString();
                retVal += "   ";
            }
            if(CardOwnerName != null && CardOwnerName.Length > 0)
            {
                retVal += CardOwnerName.ToString();
                retVal += "   ";
            }
            // Object fields only need to be non-null, and their own ToString decides their text,
            // which may itself be empty.
            if (ValidFromDate != null)
            {
                retVal += ValidFromDate.ToString();
                retVal += "   ";
            }
            if (ValidToDate != null)
            {
                retVal += ValidToDate.ToString();
                retVal += "   ";
            }
            if (CardLimitAmount != null)
            {
                retVal += CardLimitAmount.ToString();
                retVal += "   ";
            }
            // Remarks is the last field printed, so a note always appears after the limit amount
            // when both are set.
            if(Remarks != null && Remarks.Length > 0)
            {
                retVal += Remarks.ToString();
                retVal += "   ";
            }

            return retVal;
        }
        

	}
}
