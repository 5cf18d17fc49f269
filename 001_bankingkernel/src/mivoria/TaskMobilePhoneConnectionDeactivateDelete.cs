/*
 * Describes a task on a mobile phone connection, built on TaskKernel: it names a TAN medium class,
 * an optional list number and medium name, and a deactivate or delete choice held as text. The
 * second constructor sets the inherited Access and the two required values in one call. ToString
 * appends each of the four strings that is non-empty.
 */
using Newtonsoft.Json;

namespace mivoria
{
   // ----------------------------------------------------------------------------
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
   public class TaskMobilePhoneConnectionDeactivateDelete : TaskKernel
   {
      // ----------------------------------------------------------------------------
      public TaskMobilePhoneConnectionDeactivateDelete() : base()
      {
         // Runs after the TaskKernel constructor and replaces any ClassName it set.
         ClassName = "TaskMobilePhoneConnectionDeactivateDelete";
      }

      // ------------------------------------------------------------------------
      public TaskMobilePhoneConnectionDeactivateDelete(AccessDto access,
                                                       string tanMediumClass,
                                                       string deactivateDelete) : base()
      {
         // The medium class and the choice are stored as given strings; nothing here checks them
         // against a set of allowed values.
         ClassName = "TaskMobilePhoneConnectionDeactivateDelete";
         Access = access;
         TanMediumClass = tanMediumClass;
         DeactivateDelete = deactivateDelete;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("tanMediumClass")]
      public string TanMediumClass
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("listNumber")]
      public string ListNumber
      {
         // Not set by either constructor, so it stays null unless assigned or read from JSON.
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("tanMediaName")]
      public string TanMediaName
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      [JsonPropertyAttribute("deactivateDelete")]
      public string DeactivateDelete
      {
         get;
         set;
      }

      // ------------------------------------------------------------------------
      public override string ToString()
      {
         // Example: TanMediumClass "M", ListNumber null, TanMediaName "" and DeactivateDelete "D"
         // give the base text, then "   M   D   ".
         string strRet = base.ToString();
         strRet += "   ";
         if (TanMediumClass != null && TanMediumClass.Length > 0)
         {
            strRet += TanMediumClass;
            strRet += "   ";
         }
         if (ListNumber != null && ListNumber.Length > 0)
         {
            strRet += ListNumber;
            strRet += "   ";
         }
         if (TanMediaName != null && TanMediaName.Length > 0)
         {
            strRet += TanMediaName;
            strRet += "   ";
         }
         if (DeactivateDelete != null && DeactivateDelete.Length > 0)
         {
            strRet += DeactivateDelete;
            strRet += "   ";
         }
         return strRet;
      }
   }
}
