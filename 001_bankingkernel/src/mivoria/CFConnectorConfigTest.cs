/*
 * Configuration object that adds four directory paths, each read and written under its own JSON
 * name, to what CFConnectorConfig holds, and shows the paths in its text form.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class CFConnectorConfigTest : CFConnectorConfig
    {
        public CFConnectorConfigTest() : base()
        {
            ClassName = "CFConnectorConfigTest";
        }

        /// <summary>
        /// The paths are stored as given and are not checked, so null or empty values are kept as
        /// they are.
        /// </summary>
        public CFConnectorConfigTest(String appPath, String appDataPath, String profilePath, String configPath) : base()
        {
            ClassName = "CFConnectorConfigTest";
            AppPath = appPath;
            AppDataPath = appDataPath;
            ProfilePath = profilePath;
            ConfigPath = configPath;
        }

        [JsonProperty("appPath")]
        public string AppPath { get; set; }

        [JsonProperty("appDataPath")]
        public string AppDataPath { get; set; }

        [JsonProperty("profilePath")]
        public string ProfilePath { get; set; }

        [JsonProperty("configPath")]
        public string ConfigPath { get; set; }

        /// <summary>
        /// Each path that is neither null nor empty is added after the base text and a three-space
        /// gap, followed by three more spaces; with only AppPath set to "a" the result is the base
        /// text, then "   a   ".
        /// </summary>
        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (AppPath != null && AppPath.Length > 0)
            {
                s += AppPath.ToString();
                s += "   ";
            }
            if (AppDataPath != null && AppDataPath.Length > 0)
            {
                s += AppDataPath.ToString();
                s += "   ";
            }
            if (ProfilePath != null && ProfilePath.Length > 0)
            {
                s += ProfilePath.ToString();
                s += "   ";
            }
            if (ConfigPath != null && ConfigPath.Length > 0)
            {
                s += ConfigPath.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
