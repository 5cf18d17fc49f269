/*
 * Holds a range between two DateTimeDto values, bound to the JSON keys "startDate" and "endDate".
 * Either end may be null, and nothing here checks that the start lies before the end. ToString
 * appends each date that is set.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Gültigkeitszeitraum</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class EbicsDateRangeDto : DtoBase
    {
        public EbicsDateRangeDto()
        {
            ClassName = "EbicsDateRangeDto";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public EbicsDateRangeDto(DateTimeDto startDate, DateTimeDto endDate)
        {
            // This constructor repeats the ClassName assignment because it does not call the
            // parameterless constructor.
            ClassName = "EbicsDateRangeDto";
            StartDate = startDate;
            EndDate = endDate;
        }
        [JsonProperty("startDate")] public DateTimeDto StartDate { get; set; }
        [JsonProperty("endDate")] public DateTimeDto EndDate { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (StartDate != null) { r += StartDate.ToString(); r += "   "; }
            if (EndDate != null) { r += EndDate.ToString(); r += "   "; }
            return r;
        }

    }
}
