/*
 * Task listing TAN media, built from access alone, with optional kind and class strings.
 */
namespace mivoria
{
    using Newtonsoft.Json;
    
    public class TaskTanMediaInventory : TaskKernel
    {
        public TaskTanMediaInventory()
        {
            this.ClassName = "TaskTanMediaInventory";
        }

        /// <summary>
        /// No account is involved; TanMediumKind and TanMediumClass remain null until set.
        /// </summary>
        public TaskTanMediaInventory(AccessDto access)
        {
            this.ClassName = "TaskTanMediaInventory";
            this.Access = access;
        }

        [JsonProperty("tanMediumKind")]
        public string TanMediumKind {get;set;}
        [JsonProperty("tanMediumClass")]
        public string TanMediumClass {get;set;}

        /// <summary>
        /// Appends TanMediumKind, then TanMediumClass, each followed by three spaces and only when
        /// non-empty, after the TaskKernel text and three spaces.
        /// </summary>
        override public string ToString()
        {
            string ret = base.ToString();
            ret = ret + "   ";
            if (this.TanMediumKind != null && this.TanMediumKind.Length > 0)
            {
                ret = ret + this.TanMediumKind;
                ret = ret + "   ";
            }
            if (this.TanMediumClass != null && this.TanMediumClass.Length > 0)
            {
                ret = ret + this.TanMediumClass;
                ret = ret + "   ";
            }
            return ret;
        }
    }
}
