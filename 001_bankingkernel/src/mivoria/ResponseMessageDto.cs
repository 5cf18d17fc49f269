/*
 * Holds one response message as a DTO: the segment it refers to, a level, a code kind, a numeric
 * code, and a text with a parameter. ToString joins the present text fields into one
 * space-separated line.
 */
using System;

namespace mivoria
{
    public class ResponseMessageDto : DtoBase
    {
        public ResponseMessageDto()
        {
            ClassName = "ResponseMessageDto";
        }

        [Newtonsoft.Json.JsonProperty("segmentIdentification")]
        public String SegmentIdentification { get; set; }

        [Newtonsoft.Json.JsonProperty("responsesLevel")]
        public String ResponsesLevel { get; set; }

        [Newtonsoft.Json.JsonProperty("responseCodeKind")]
        public String ResponseCodeKind { get; set; }

        /// <summary>
        /// Stored as a long, so a missing key reads as 0. ToString does not include it, so callers
        /// needing the code must read this property directly.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("responseCode")]
        public long ResponseCode { get; set; }

        [Newtonsoft.Json.JsonProperty("responseText")]
        public String ResponseText { get; set; }

        [Newtonsoft.Json.JsonProperty("responseParameter")]
        public String ResponseParameter { get; set; }

        /// <summary>
        /// Order is segment, level, code kind, text, parameter, each added with three trailing
        /// spaces only when non-null and non-empty. With only ResponseText "ok" set, the result is
        /// base + "   ok   ".
        /// </summary>
        public override string ToString()
        {
            string outtext = base.ToString();
            outtext += "   ";
            if (SegmentIdentification != null && SegmentIdentification.Length > 0)
            {
                outtext += SegmentIdentification;
                outtext += "   ";
            }
            if (ResponsesLevel != null && ResponsesLevel.Length > 0)
            {
                outtext += ResponsesLevel;
                outtext += "   ";
            }
            if (ResponseCodeKind != null && ResponseCodeKind.Length > 0)
            {
                outtext += ResponseCodeKind;
                outtext += "   ";
            }
            if (ResponseText != null && ResponseText.Length > 0)
            {
                outtext += ResponseText;
                outtext += "   ";
            }
            if (ResponseParameter != null && ResponseParameter.Length > 0)
            {
                outtext += ResponseParameter;
                outtext += "   ";
            }
            return outtext;
        }
    }
}
