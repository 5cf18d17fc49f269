/*
 * Carries one status result as a JSON-mapped object: a numeric code, a text, a free text, a list
 * of response messages and a segment identification. The message list starts empty, so readers of
 * a new instance need no null check. ToString prints the non-empty texts and the segment
 * identification, but neither the code nor the messages.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class StatusDto : DtoBase
   {
      // ----------------------------------------------------------------------------
      public StatusDto() : base()
      {
         // Set after the base constructor, so this name wins over one the base assigned.
         ClassName = "StatusDto";
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("statusCode")]
      public long StatusCode
      {
         // Stays 0 when absent from the JSON; since ToString omits it, two statuses with different
         // codes but equal texts print the same line.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("statusText")]
      public string StatusText
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("statusFreeText")]
      public string StatusFreeText
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("responseMessages")]
      public List<ResponseMessageDto> ResponseMessages { get; set; } = new List<ResponseMessageDto>();

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("segmentIdentification")]
      public string SegmentIdentification
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Output order is status text, free text, segment identification, each followed by three
         // spaces; empty strings are skipped like nulls.
         string strRet = base.ToString();
         strRet += "   ";
         if (StatusText != null && StatusText.Length > 0)
         {
            strRet += StatusText;
            strRet += "   ";
         }
         if (StatusFreeText != null && StatusFreeText.Length > 0)
         {
            strRet += StatusFreeText;
            strRet += "   ";
         }
         if (SegmentIdentification != null && SegmentIdentification.Length > 0)
         {
            strRet += SegmentIdentification;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
