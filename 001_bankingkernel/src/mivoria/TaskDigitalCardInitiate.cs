/*
 * Task object that starts the personalisation of a digital card on a mobile device. It carries the
 * access data, the card's object key, cloud and app identifiers, the card type, a location text
 * and a set of device details, all as strings mapped to camelCase JSON keys for Json.NET. The
 * second constructor fills the access data and four identifiers, so the location and device fields
 * must be assigned afterwards. ToString appends every non-empty value in declaration order.
 */
using System;
using Newtonsoft.Json;
namespace mivoria {
    public class TaskDigitalCardInitiate : TaskKernel {

        // Construktor
        public TaskDigitalCardInitiate() {
            // The parameterless form leaves every card and device string null until it is
            // assigned.
            ClassName = "TaskDigitalCardInitiate";
        }

        // Construktor
        /// <param name="access">Zugang</param>
        public TaskDigitalCardInitiate(AccessDto access, string objektKey, string cloudId, string appId, string indicatorCardType) {
            // Takes the four identifiers in the same order as the properties are declared. All
            // four are strings, so swapping two arguments still compiles.
            ClassName = "TaskDigitalCardInitiate";
            // Access is not declared in this class; it comes from the base type.
            Access = access;
            ObjektKey = objektKey;
            CloudId = cloudId;
            AppId = appId;
            IndicatorCardType = indicatorCardType;
        }

        /*
         * Objektkey (gemaess Standard SecureElement) der zu personalisierenden Barclaycard
         */
        [JsonProperty("objektKey")]
        public string ObjektKey { get; set; }

        /*
         * Cloud-Identifier-Wert aus dem Cloud-Account
         */
        [JsonProperty("cloudId")]
        public string CloudId { get; set; }

        /*
         * Application-ID der Banking- App
         */
        [JsonProperty("appId")]
        public string AppId { get; set; }

        /*
         * geografische Daten, die mittels GPS übermittelt werden
         */
        [JsonProperty("geoData")]
        public string GeoData { get; set; }

        /*
         * Kartentyp der Barclaycard
         */
        [JsonProperty("indicatorCardType")]
        public string IndicatorCardType { get; set; }

        /*
         * Name des Herstellers des Mobilgeräts
         */
        [JsonProperty("deviceInfoManufacturerName")]
        public string DeviceInfoManufacturerName { get; set; }

        /*
         * Markenname des Mobilgeräts
         */
        [JsonProperty("deviceInfoBrandName")]
        public string DeviceInfoBrandName { get; set; }

        /*
         * Modellname des Mobilgeräts
         */
        [JsonProperty("deviceInfoModelName")]
        public string DeviceInfoModelName { get; set; }

        /*
         * Bezeichnung des installierten Betriebssystem im Gerät
         */
        [JsonProperty("deviceInfoOperatingSystem")]
        public string DeviceInfoOperatingSystem { get; set; }

        /*
         * Version des installierten Betriebssystem im Gerät
         */
        [JsonProperty("deviceInfoOperatingSystemVersion")]
        public string DeviceInfoOperatingSystemVersion { get; set; }

        /*
         * Ausgabe der Klasse in einen String
         */
        public override string ToString() {
            // Each string must be non-null and non-empty to appear. Skipped values leave no
            // separator, so the position of a value does not tell which field it came from.
            string result = base.ToString();
            result += "   ";
            if(ObjektKey != null && ObjektKey.Length > 0) {
                result += ObjektKey.ToString();
                result += "   ";
            }
            if(CloudId != null && CloudId.Length > 0) {
                result += CloudId.ToString();
                result += "   ";
            }
            if(AppId != null && AppId.Length > 0) {
                result += AppId.ToString();
                result += "   ";
            }
            // GeoData is not set by either constructor, so it shows up only after being assigned.
            if(GeoData != null && GeoData.Length > 0) {
                result += GeoData.ToString();
                result += "   ";
            }
            if(IndicatorCardType != null && IndicatorCardType.Length > 0) {
                result += IndicatorCardType.ToString();
                result += "   ";
            }
            // The five device-info strings follow in a fixed order: manufacturer, brand, model,
            // operating system, operating system version.
            if(DeviceInfoManufacturerName != null && DeviceInfoManufacturerName.Length > 0) {
                result += DeviceInfoManufacturerName.ToString();
                result += "   ";
            }
            if(DeviceInfoBrandName != null && DeviceInfoBrandName.Length > 0) {
                result += DeviceInfoBrandName.ToString();
                result += "   ";
            }
            if(DeviceInfoModelName != null && DeviceInfoModelName.Length > 0) {
                result += DeviceInfoModelName.ToString();
                result += "   ";
            }
            if(DeviceInfoOperatingSystem != null && DeviceInfoOperatingSystem.Length > 0) {
                result += DeviceInfoOperatingSystem.ToString();
                result += "   ";
            }
            if(DeviceInfoOperatingSystemVersion != null && DeviceInfoOperatingSystemVersion.Length > 0) {
                result += DeviceInfoOperatingSystemVersion.ToString();
                result += "   ";
            }
            // With only ObjektKey and AppId set, the text is the base text, three spaces, the key,
            // three spaces, the app id, three spaces.
            return result;
        }
    }
}
