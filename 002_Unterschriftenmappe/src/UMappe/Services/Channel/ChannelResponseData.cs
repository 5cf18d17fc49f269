/*
 * Data contracts for the channel service's reply, mapped by DataMember names, which Json.NET
 * honours on DataContract classes. The reply is a list of service entries, and each entry may hold
 * a BRANDING, FCI, NEO or PRM block. ChannelManager reads only the branding block of the first
 * entry that has one. Most blocks share a status, id and version triple.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UMappe.Services.Channel
{
    [DataContract]
    public class ChannelResponseData
    {
        [DataMember(Name = "services")]
        public List<ServiceResponseData> services;
    }

    /// <summary>
    /// A key missing from the JSON leaves its field null, which is what the null check in
    /// ChannelManager relies on.
    /// </summary>
    [DataContract]
    public class ServiceResponseData
    {
        [DataMember(Name = "BRANDING")]
        public BrandingDataEntity branding;

        [DataMember(Name = "FCI")]
        public FCIEntity fci;

        [DataMember(Name = "NEO")]
        public NEOEntity neo;

        /// <summary>
        /// The JSON key PRM fills the field named msg.
        /// </summary>
        [DataMember(Name = "PRM")]
        public MSGEntity msg;
    }

    [DataContract]
    public class BrandingDataEntity
    {
        /// <summary>
        /// Compared with Constants.RamStatus.NotPresent and Outdated to decide whether to delete,
        /// keep or replace the stored branding.
        /// </summary>
        [DataMember(Name = "status")]
        public string status;

        /// <summary>
        /// id and version are copied into the stored Branding and sent back on the next request.
        /// </summary>
        [DataMember(Name = "id")]
        public int id;

        [DataMember(Name = "version")]
        public int version;

        /// <summary>
        /// Base64-encoded SVG text, which ChannelManager decodes as UTF-8.
        /// </summary>
        [DataMember(Name = "logoImage")]
        public string logoImage;

        [DataMember(Name = "logoImageFilename")]
        public string logoImageFilename;

        [DataMember(Name = "logoImageOffset")]
        public int logoImageOffset;

        [DataMember(Name = "url")]
        public string url;
    }

    [DataContract]
    public class SparkasseDataEntity
    {
        [DataMember(Name = "label")]
        public string label;

        [DataMember(Name = "url")]
        public string url;

        [DataMember(Name = "icon")]
        public string icon;
    }

    [DataContract]
    public class SupportDataEntity
    {
        [DataMember(Name = "email")]
        public string email;

        [DataMember(Name = "telNumber")]
        public string telNumber;

        [DataMember(Name = "titleOne")]
        public string titleOne;

        [DataMember(Name = "textOne")]
        public string textOne;

        [DataMember(Name = "titleTwo")]
        public string titleTwo;

        [DataMember(Name = "textTwo")]
        public string textTwo;
    }

    [DataContract]
    public class ForeignTradeDataEntity
    {
        [DataMember(Name = "label")]
        public string label;

        [DataMember(Name = "url")]
        public string url;

        [DataMember(Name = "icon")]
        public string icon;
    }

    /// <summary>
    /// Groups three link and contact blocks under one status, id and version.
    /// </summary>
    [DataContract]
    public class FCIEntity
    {
        [DataMember(Name = "status")]
        public string status;

        [DataMember(Name = "id")]
        public int id;

        [DataMember(Name = "version")]
        public int version;

        [DataMember(Name = "sparkasse")]
        public SparkasseDataEntity sparkasse;

        [DataMember(Name = "support")]
        public SupportDataEntity support;

        /// <summary>
        /// The JSON key is snake_case, unlike the camelCase keys elsewhere.
        /// </summary>
        [DataMember(Name = "foreign_trade")]
        public ForeignTradeDataEntity foreign_trade;
    }

    [DataContract]
    public class NEOEntity
    {
        [DataMember(Name = "status")]
        public string status;

        [DataMember(Name = "id")]
        public int id;

        [DataMember(Name = "version")]
        public int version;

        /// <summary>
        /// Deserialised as Process objects, each with its own JSON key mapping.
        /// </summary>
        [DataMember(Name = "processes")]
        public List<Process> processes;

        [DataMember(Name = "smallIcon")]
        public string smallIcon;

        [DataMember(Name = "bigIcon")]
        public string bigIcon;

        [DataMember(Name = "servletUrl")]
        public string servletUrl;
    }

    [DataContract]
    public class MSGAssetEntity
    {
        [DataMember(Name = "textHtml")]
        public string textHtml;

        /// <summary>
        /// A missing key leaves this false.
        /// </summary>
        [DataMember(Name = "onlyAdmins")]
        public bool onlyAdmins;

        [DataMember(Name = "bankName")]
        public string bankName;

        [DataMember(Name = "seriesId")]
        public int seriesId;
    }

    [DataContract]
    public class MSGEntity
    {
        [DataMember(Name = "status")]
        public string status;

        [DataMember(Name = "id")]
        public int id;

        [DataMember(Name = "version")]
        public int version;

        /// <summary>
        /// Each asset carries HTML text and a series id.
        /// </summary>
        [DataMember(Name = "assets")]
        public List<MSGAssetEntity> assets;
    }
}
