/*
 * Holds the outcome of an account import: a list of failure codes, how many accounts were
 * imported, and whether bank keys must be fetched. The three constructors set more of these in
 * turn, and any field left out keeps its default of zero or false. The import counts as valid only
 * when the failure list is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace UMappe.Services.AccountImporter
{
    public class AccountImporterResult
    {
        private readonly List<AccountImporterFailureCode> _failureCodes;
        private readonly int _accountsImported;
        private readonly bool _fetchBankKeysRequired;
        /// <summary>
        /// Fixed at false, and no constructor can change it.
        /// </summary>
        public bool IsPublicKeyVerificationRequired => false;

        public AccountImporterResult(List<AccountImporterFailureCode> failureCodes)
        {
            _failureCodes = failureCodes;
        }

        public AccountImporterResult(List<AccountImporterFailureCode> failureCodes, int accountImported)
        {
            _failureCodes = failureCodes;
            _accountsImported = accountImported;
        }

        public AccountImporterResult(List<AccountImporterFailureCode> failureCodes, int accountImported, bool fetchBankKeysRequired)
        {
            _failureCodes = failureCodes;
            _accountsImported = accountImported;
            _fetchBankKeysRequired = fetchBankKeysRequired;
        }

        public bool IsValid()
        {
            return _failureCodes.Count == 0;
        }

        public List<AccountImporterFailureCode> GetFailureCodes()
        {
            return _failureCodes;
        }

        public bool HasFailure(AccountImporterFailureCode failureCode)
        {
            // A null failure list is treated as empty here, so this check returns false instead of
            // throwing.
            return (_failureCodes ?? new List<AccountImporterFailureCode>()).Any(code => code == failureCode);
        }

        public int GetAccountsImported()
        {
            return _accountsImported;
        }

        public bool GetFetchBankKeysRequired()
        {
            return _fetchBankKeysRequired;
        }
    }
}
