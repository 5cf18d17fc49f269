/*
 * Holds one address as a JSON-mapped object, with each property read and written under the
 * camelCase name in its JsonProperty attribute, and turns the filled-in fields into a one-line
 * text summary.
 */
using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Address information
    /// </summary>
    public class AddressDto : DtoBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public AddressDto()
        {
            // Set in the parameterless constructor, so objects the serializer creates carry the
            // class name too.
            ClassName = "AddressDto";
        }

        /// <summary>
        /// name 1
        /// </summary>
        [JsonProperty(PropertyName="name1")]
        public string Name1 { get; set; }

        /// <summary>
        /// name 2
        /// </summary>
        [JsonProperty(PropertyName="name2")]
        public string Name2 { get; set; }

        /// <summary>
        /// street/PO box
        /// </summary>
        [JsonProperty(PropertyName="streetPoBox")]
        public string StreetPoBox { get; set; }

        /// <summary>
        /// zip code/place
        /// </summary>
        [JsonProperty(PropertyName="postcodePlace")]
        public string PostcodePlace { get; set; }

        /// <summary>
        /// phone number
        /// </summary>
        [JsonProperty(PropertyName="phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            string retval = "";
            // The base class text always comes first, followed by a three-space separator.
            retval += base.ToString() + "   ";
            // Null or empty fields are skipped with no separator. For example, Name1 "A",
            // PhoneNumber "1" and the rest null give the base text + "   A   1   ".
            if (Name1 != null && Name1.Length > 0)
            {
                retval += Name1 + "   ";
            }
            if (Name2 != null && Name2.Length > 0)
            {
                retval += Name2 + "   ";
            }
            if (StreetPoBox != null && StreetPoBox.Length > 0)
            {
                retval += StreetPoBox + "   ";
            }
            if (PostcodePlace != null && PostcodePlace.Length > 0)
            {
                retval += PostcodePlace + "   ";
            }
            if (PhoneNumber != null && PhoneNumber.Length > 0)
            {
                retval += PhoneNumber + "   ";
            }
            // The result always ends with three spaces, even when every field is empty.
            return retval;
        }
    }
}
