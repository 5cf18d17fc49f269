/*
 * Holds one key/value entry of a callback dialog as it is exchanged in JSON. Alongside the pair it
 * carries settings for showing and checking the entry: control type, variable id, edit and store
 * flags, sort order, length limits, a mandatory flag and an optional image. The read-only views
 * marked JsonIgnore are derived from Key and Value and are never written to or read from JSON.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class CallbackItem : DtoBase
    {
        public CallbackItem() : base()
        {
            ClassName = "CallbackItem";
        }

        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        // The item's key under the names the app reads (item name, node name of the entity)
        [JsonIgnore]
        public string Name => Key;

        [JsonIgnore]
        public string EntityNodeName => Key;

        // The value as a list of strings: one entry, none if there is no value
        [JsonIgnore]
        public string[] ValueAsStringArray => Value == null ? new string[0] : new string[] { Value };

        [JsonProperty("controlType")]
        public long ControlType { get; set; }

        [JsonProperty("varId")]
        public long VarId { get; set; }

        [JsonProperty("editable")]
        public bool Editable { get; set; }

        [JsonProperty("storable")]
        public bool Storable { get; set; }

        [JsonProperty("itemText")]
        public string ItemText { get; set; }

        [JsonProperty("itanChallenge")]
        public string ItanChallenge { get; set; }

        [JsonProperty("sortId")]
        public long SortId { get; set; }

        [JsonProperty("storageMode")]
        public long StorageMode { get; set; }

        /// <summary>
        /// MinLength, MaxLength and Mandatory are only carried; nothing in this class checks Value
        /// against them.
        /// </summary>
        [JsonProperty("minLength")]
        public long MinLength { get; set; }

        [JsonProperty("maxLength")]
        public long MaxLength { get; set; }

        [JsonProperty("mandatory")]
        public bool Mandatory { get; set; }

        [JsonProperty("imageSize")]
        public long ImageSize { get; set; }

        [JsonProperty("imageBase64")]
        public string ImageBase64 { get; set; }

        [JsonProperty("imageName")]
        public string ImageName { get; set; }

        [JsonProperty("imageLabel")]
        public string ImageLabel { get; set; }

        /// <summary>
        /// Only the string fields are printed: key, value, item text, challenge, image data, image
        /// name and label, each when it is not null or empty and each followed by three spaces. The
        /// numeric and bool fields never appear in the text. ImageBase64 is added in full, so an
        /// item with an image gives a text as long as the encoded image.
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (Key != null && Key.Length > 0)
            {
                s += Key.ToString();
                s += "   ";
            }
            if (Value != null && Value.Length > 0)
            {
                s += Value.ToString();
                s += "   ";
            }
            if (ItemText != null && ItemText.Length > 0)
            {
                s += ItemText.ToString();
                s += "   ";
            }
            if (ItanChallenge != null && ItanChallenge.Length > 0)
            {
                s += ItanChallenge.ToString();
                s += "   ";
            }
            if (ImageBase64 != null && ImageBase64.Length > 0)
            {
                s += ImageBase64.ToString();
                s += "   ";
            }
            if (ImageName != null && ImageName.Length > 0)
            {
                s += ImageName.ToString();
                s += "   ";
            }
            if (ImageLabel != null && ImageLabel.Length > 0)
            {
                s += ImageLabel.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
