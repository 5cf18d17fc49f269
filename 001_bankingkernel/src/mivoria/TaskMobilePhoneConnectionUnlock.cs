/*
 * Task object that carries access data plus a TAN medium name, a registration key and a medium
 * class, all mapped to JSON; one constructor takes all four values so a task can be built in a
 * single step.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskMobilePhoneConnectionUnlock : TaskKernel
    {
        /// <summary>Standard constructor</summary> 
		public TaskMobilePhoneConnectionUnlock () : base()
        {
            // Replaces the name set by the base constructor, which runs first.
            ClassName = "TaskMobilePhoneConnectionUnlock";
        }

        /// <summary>
        /// Constructor setting all properties
        /// </summary>
		public TaskMobilePhoneConnectionUnlock (AccessDto access, string tanMediaName, string registrationKey, string tanMediaClass) : base()
        {
            // The full constructor also calls the parameterless base constructor and then sets the
            // class name itself, because it does not chain to this class's own default
            // constructor.
            ClassName = "TaskMobilePhoneConnectionUnlock";
            // Arguments are stored as given; null or empty strings are accepted and are simply
            // skipped later in ToString.
            Access=access;
            TanMediaName=tanMediaName;
            RegistrationKey=registrationKey;
            TanMediaClass=tanMediaClass;
        }
	    


        /// <summary>TanMediaName</summary>
        [JsonProperty("tanMediaName")]
        public string TanMediaName  { get; set; }


        /// <summary>RegistrationKey</summary>
        [JsonProperty("registrationKey")]
        public string RegistrationKey  { get; set; }


        /// <summary>TanMediaClass</summary>
        [JsonProperty("tanMediaClass")]
        public string TanMediaClass  { get; set; }


        /// <summary>
        /// Returns the properties of this class
        /// </summary>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "   ";

            // Each of the three strings is appended only when non-null and non-empty, in
            // declaration order after the base text.
            if(TanMediaName != null && TanMediaName.Length > 0)
            {
                retVal += TanMediaName.ToString();
                retVal += "   ";
            }
            if(RegistrationKey != null && RegistrationKey.Length > 0)
            {
                retVal += RegistrationKey.ToString();
                retVal += "   ";
            }
            if(TanMediaClass != null && TanMediaClass.Length > 0)
            {
                retVal += TanMediaClass.ToString();
                retVal += "   ";
            }

            return retVal;
        }
        

	}
}
