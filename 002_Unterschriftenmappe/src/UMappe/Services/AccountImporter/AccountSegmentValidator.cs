/*
 * Checks one AccountSegment and collects every failure it finds, not just the first. An empty list
 * means the segment passed.
 */
using System.Collections.Generic;

namespace UMappe.Services.AccountImporter
{
    public static class AccountSegmentValidator
    {
        public static List<AccountImporterFailureCode> Validate(AccountSegment accountSegment)
        {
            var errorCodes = new List<AccountImporterFailureCode>();

            // account segment portion validation
            if (string.IsNullOrEmpty(accountSegment.Salt) || string.IsNullOrEmpty(accountSegment.IV) || string.IsNullOrEmpty(accountSegment.Data))
            {
                errorCodes.Add(AccountImporterFailureCode.IncompleteSegment);
            }

            // Page 3 of 2 fails here. Page 0 of 2 passes, because no lower bound is checked.
            if (accountSegment.CurrentPageNumber > accountSegment.NumberOfPages)
            {
                errorCodes.Add(AccountImporterFailureCode.CurrentSegmentNumberInvalid);
            }

            // Page 1 of 0 adds both this code and CurrentSegmentNumberInvalid.
            if (accountSegment.NumberOfPages <= 0)
            {
                errorCodes.Add(AccountImporterFailureCode.NumberOfSegmentsInvalid);
            }

            return errorCodes;
        }
    }
}
