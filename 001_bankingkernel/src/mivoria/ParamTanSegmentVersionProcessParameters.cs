using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace mivoria
{
    /** 
     * This is a schema for the DTO 'ParamTanSegmentVersionProcessParameters'
     * It contains explanations for every property of the DTO
     */
    public class ParamTanSegmentVersionProcessParameters : DtoBase
    {
        /// <summary>
        /// Unlike the Param classes here, this type derives from DtoBase, not ParamBase. The
        /// ClassName string must match the type name.
        /// </summary>
        public ParamTanSegmentVersionProcessParameters()
        {
            ClassName = "ParamTanSegmentVersionProcessParameters";
        }

        //only raw format
        //Numeric, range: 0-999, length: 1-3, nullable: false
        //Safety function coded
        [JsonProperty("safetyFunctionCoded")]
        public long SafetyFunctionCoded { get; set; }

        //multi-subscriber application
        //Numeric, range: 0-9, length: 1, nullable: false
        //TAN process
        [JsonProperty("tanProcess")]
        public long TanProcess { get; set; }

        //not in ict
        //Alphanumeric, length: 1-32, nullable: false
        //Technical identification of the SCP
        [JsonProperty("technicalIdentification")]
        public string TechnicalIdentification { get; set; }

        //not in ict
        //Alphanumeric, length: 1-32, nullable: false
        //name, name (labeling)
        [JsonProperty("name")]
        public string Name { get; set; }

        //not in ict
        //Numeric, range: 00-99, length: 1-2, nullable: false
        //Maximum length of TAN input value
        [JsonProperty("maximumLengthTanInputValue")]
        public long MaximumLengthTanInputValue { get; set; }

        //not in ict
        //Numeric, range: 0-999, length: 1-3, nullable: false
        //Permitted format
        [JsonProperty("allowedFormat")]
        public long AllowedFormat { get; set; }

        //not in ict
        //Alphanumeric, length: 1-32, nullable: true
        //Text for assigning the return value
        [JsonProperty("textAssigningReturnValue")]
        public string TextAssigningReturnValue { get; set; }

        //only textual return value
        //Numeric, range: 00-99, length: 1-2, nullable: false
        //Maximum length of the possible return
        [JsonProperty("maximumLengthReturnValue")]
        public long MaximumLengthReturnValue { get; set; }

        //Numeric, range: 0-99, length: 1-2, nullable: false
        //Number of simultaneously supported active TAN lists
        [JsonProperty("numberSupportedActiveTanLists")]
        public long NumberSupportedActiveTanLists { get; set; }

        //yes = if multiple signatures per order are permitted using one TAN, or multi-client system in service
        //Boolean
        //Multiple TAN allowed
        [JsonProperty("multipleTanAllowed")]
        public bool MultipleTanAllowed { get; set; }

        //yes = if a TAN can be used in more than one dialog, or technical system administrator in use
        //Boolean
        //Valid across several dialogues / customer systems
        [JsonProperty("allowedAcrossDialogs")]
        public bool AllowedAcrossDialogs { get; set; }

        //only=cannot be omitted, none=cannot be provided, pair=optional
        //Code, 2 bytes, only/none/pair
        //Specifications on TAN time stamp and dialog ref.
        [JsonProperty("tanTimeAndDialogReference")]
        public string TanTimeAndDialogReference { get; set; }

        //only=cannot be omitted, forbidden=cannot be provided, optional
        //Code, 2 bytes, only/forbidden/optional
        //Specifications on the serial number of the TAN list
        [JsonProperty("tanListNumberRequired")]
        public string TanListNumberRequired { get; set; }

        //yes = cancellation of orders using ZKA TAN out-of-dialog still permitted
        //Boolean
        //Cancellation allowed
        [JsonProperty("orderCancellationAllowed")]
        public bool OrderCancellationAllowed { get; set; }

        //yes
        //Boolean
        //Challenge class required
        [JsonProperty("challengeClassRequired")]
        public bool ChallengeClassRequired { get; set; }

        //yes
        //Boolean
        //Challenge amount required
        [JsonProperty("challengeAmountRequired")]
        public bool ChallengeAmountRequired { get; set; }

        //only=cannot be omitted, forbidden=cannot be provided, optional
        //Code, 2 bytes, only/forbidden/optional
        //Specifications on procedure flow in initialisation
        [JsonProperty("initializationMode")]
        public string InitializationMode { get; set; }

        //only=cannot be omitted, forbidden=cannot be provided, optional
        //Code, 2 bytes, only/forbidden/optional
        //Identifier medium name required
        [JsonProperty("nameTanMediumRequired")]
        public string NameTanMediumRequired { get; set; }

        //only raw format
        //Numeric, range: 0-999, length: 1-3, nullable: false
        //Number of simultaneously supported active TAN media
        [JsonProperty("numberSupportedActiveTanMedia")]
        public long NumberSupportedActiveTanMedia { get; set; }

        //only=cannot be omitted, forbidden=cannot be provided, optional
        //Code, 2 bytes, only/forbidden/optional
        //Specifications on the ZKA TAN process to be used
        [JsonProperty("zkaTanProcedure")]
        public string ZkaTanProcedure { get; set; }

        //only=cannot be omitted, forbidden=cannot be provided, optional
        //Code, 2 bytes, only/forbidden/optional
        //Specifications on the version of the process to be used
        [JsonProperty("versionZkaTanProcedure")]
        public string VersionZkaTanProcedure { get; set; }

        //only=cannot be omitted, forbidden=cannot be provided, optional
        //Code, 2 bytes, only/forbidden/optional
        //Sms bill account necessary
        [JsonProperty("smsDebitAccountRequired")]
        public string SmsDebitAccountRequired { get; set; }

        //definitively: process parameter
        //Boolean, nullable: false
        //specification of whether structured challenges are possible. The default value is false (if the element is empty).
        [JsonProperty("challengeStructured")]
        public bool ChallengeStructured { get; set; }

        //only=cannot be omitted, forbidden=cannot be provided, optional
        //Code, 2 bytes, only/forbidden/optional
        //Client account required
        [JsonProperty("clientAccountRequired")]
        public string ClientAccountRequired { get; set; }

        //definitively: process parameter
        //Boolean, nullable: false
        //answer UC necessary for chiptan hhd or photo tan. Default value is false.
        [JsonProperty("answerHhdUcRequired")]
        public bool AnswerHhdUcRequired { get; set; }

        //definitively: process parameter
        //Numeric, range: 00-99, length: 1-2, nullable: false
        //Maximum No. of status queries for active decoupled TANs
        [JsonProperty("maximumNumberOfStatusQueriesDecoupled")]
        public long MaximumNumberOfStatusQueriesDecoupled { get; set; }

        //definitively: process parameter
        //Numeric, range: 0-999, length: 1-3, nullable: false
        //Waiting time (sec.) before initial status enquiry
        [JsonProperty("waitingTimeBeforeFirstStatusQuery")]
        public long WaitingTimeBeforeFirstStatusQuery { get; set; }

        //definitively: process parameter
        //Numeric, range: 0-999, length: 1-3, nullable: false
        //Waiting time (sec.) before next status query
        [JsonProperty("waitingTimeBeforeNextStatusQuery")]
        public long WaitingTimeBeforeNextStatusQuery { get; set; }

        //definitively: process parameter
        //Boolean, nullable: false
        //confirmation with TAN possible. the default value is false.
        [JsonProperty("manualConfirmationPossible")]
        public bool ManualConfirmationPossible { get; set; }

        //definitively: process parameter
        //Boolean, nullable: false
        //automated status queries permitted. indicates admissibility. default value: "no"
        [JsonProperty("automatedStatusQueriesAllowed")]
        public bool AutomatedStatusQueriesAllowed { get; set; }



        /// <summary>
        /// Only the eleven string properties are written, in declaration order. None of the numeric
        /// or boolean process parameters appear, so two objects differing only in waiting times,
        /// limits or flags print alike.
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            // The separator follows the base text even if no string property is set.
            result += "   ";
            // Null and empty strings are both skipped, so a missing TechnicalIdentification moves
            // Name to the first position. The text cannot be read back by position.
            if (TechnicalIdentification != null && TechnicalIdentification.Length > 0)
            {
                result += ((object)TechnicalIdentification).ToString();
                result += "   ";
            }
            if (Name != null && Name.Length > 0)
            {
                result += ((object)Name).ToString();
                result += "   ";
            }
            if (TextAssigningReturnValue != null && TextAssigningReturnValue.Length > 0)
            {
                result += ((object)TextAssigningReturnValue).ToString();
                result += "   ";
            }
            // The two-byte code fields are written as stored; their only/none/pair or
            // only/forbidden/optional meaning is not translated.
            if (TanTimeAndDialogReference != null && TanTimeAndDialogReference.Length > 0)
            {
                result += ((object)TanTimeAndDialogReference).ToString();
                result += "   ";
            }
            if (TanListNumberRequired != null && TanListNumberRequired.Length > 0)
            {
                result += ((object)TanListNumberRequired).ToString();
                result += "   ";
            }
            if (InitializationMode != null && InitializationMode.Length > 0)
            {
                result += ((object)InitializationMode).ToString();
                result += "   ";
            }
            if (NameTanMediumRequired != null && NameTanMediumRequired.Length > 0)
            {
                result += ((object)NameTanMediumRequired).ToString();
                result += "   ";
            }
            if (ZkaTanProcedure != null && ZkaTanProcedure.Length > 0)
            {
                result += ((object)ZkaTanProcedure).ToString();
                result += "   ";
            }
            if (VersionZkaTanProcedure != null && VersionZkaTanProcedure.Length > 0)
            {
                result += ((object)VersionZkaTanProcedure).ToString();
                result += "   ";
            }
            if (SmsDebitAccountRequired != null && SmsDebitAccountRequired.Length > 0)
            {
                result += ((object)SmsDebitAccountRequired).ToString();
                result += "   ";
            }
            if (ClientAccountRequired != null && ClientAccountRequired.Length > 0)
            {
                result += ((object)ClientAccountRequired).ToString();
                result += "   ";
            }
            // Example: base "B", Name "N" and every other string empty gives "B   N   ".
            return result;
        }
    }
}
