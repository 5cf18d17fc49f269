using Newtonsoft.Json;
namespace mivoria{public class ParamStatementInfo:ParamBase{public ParamStatementInfo(){ClassName="ParamStatementInfo";}[JsonProperty("safetyClass")]public string SafetyClass{get;set;}public override string ToString(){var r=base.ToString();r+="   ";if(SafetyClass!=null&&SafetyClass.Length>0){r+=SafetyClass.ToString();r+="   ";}return r;}}}
