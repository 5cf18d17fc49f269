/*
 * Looks up a bank's name and location in a CSV table embedded as an assembly resource.
 * LoadCsvIntoMemory fills the in-memory dictionary keyed by bank code. It must run before any
 * lookup, because allBanks is only created there. The three lookup methods share one pattern: they
 * walk the account's bank codes in order and use the first code found in the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UMappe.Diagnostics;
using UMappe.Entities;
using UMappe.Models;

namespace UMappe.Services.Provider
{
    public class BankNameProvider : IBankNameProvider
    {
        /// <summary>
        /// Keyed by the third CSV column. It is null until LoadCsvIntoMemory runs and empty if the
        /// resource is missing.
        /// </summary>
        private Dictionary<string, InstituteInfo> allBanks;

        public string GetBankNameForAccount(AccountEntity account)
        {
            if (account != null && account.BankCodes != null)
            {
                // For each code in order, FirstOrDefault over the dictionary yields a default pair
                // with a null Value when nothing matches, so the where clause drops misses and the
                // first known code wins; for example, codes [X, Y] with only Y in the table give
                // Y's entry.
                InstituteInfo info =
                    (from code in account.BankCodes
                     select allBanks.FirstOrDefault(el => el.Key == code).Value
                     into entry
                     where entry != null
                     select entry).FirstOrDefault();
                if (info != null)
                    return info.Name;
            }

            // Also returned when the account or its code list is null, or when no code is in the
            // table.
            return string.Empty;
        }

        public string GetBankLocationForAccount(AccountEntity account)
        {
            if (account != null && account.BankCodes != null)
            {
                InstituteInfo info =
                    (from code in account.BankCodes
                     select allBanks.FirstOrDefault(el => el.Key == code).Value
                     into entry
                     where entry != null
                     select entry).FirstOrDefault();
                if (info != null)
                    return info.Location;
            }

            return string.Empty;
        }

        public ValueTuple<string, string> GetBankNameAndLocationForAccount(AccountEntity account)
        {
            if (account != null && account.BankCodes != null)
            {
                InstituteInfo info =
                    (from key in account.BankCodes
                     select allBanks.FirstOrDefault(el => el.Key == key).Value
                     into entry
                     where entry != null
                     select entry).FirstOrDefault();
                if (info != null)
                    return new ValueTuple<string, string>(info.Name, info.Location);
            }

            return new
                ValueTuple<string, string>(string.Empty, string.Empty);
        }

        public void LoadCsvIntoMemory()
        {
            bool flag = false;
            // Reset before the resource lookup, so a missing resource leaves an empty table rather
            // than a null or stale one.
            allBanks = new Dictionary<string, InstituteInfo>();
            TypeInfo typeInfo = typeof(BankNameProvider).GetTypeInfo();
            Assembly assembly = null;
            if (typeInfo != null)
                assembly = typeInfo.Assembly;
            Assembly obj = assembly;
            using (Stream manifestResourceStream = obj != null ? obj.GetManifestResourceStream("UMappe.bankenStore.csv") : null)
            {
                if (manifestResourceStream == null)
                    return;
                using (StreamReader streamReader = new StreamReader(manifestResourceStream))
                {
                    // Discards the header row.
                    streamReader.ReadLine();
                    // Reading stops at the end of the stream or at the first empty line, so any
                    // rows after a blank line are never read.
                    for (string text = streamReader.ReadLine(); !string.IsNullOrEmpty(text); text = streamReader.ReadLine())
                    {
                        string[] row = text.Split(';');
                        // Shorter rows are skipped without notice. For a row "A;B;C;D;E" the key
                        // is C, Name is A, Location is B and BIC is D; the fifth field is not
                        // stored.
                        if (row.Length >= 5)
                        {
                            // The first row for a code is kept, and later rows with the same code
                            // are only reported through Trace.
                            flag = allBanks.Any(el => el.Key == row[2]);
                            if (!flag)
                            {
                                allBanks.Add(row[2], new InstituteInfo()
                                {
                                    Name = row[0],
                                    Location = row[1],
                                    BIC = row[3]
                                });
                            }
                            else
                                Trace.TraceInformation("BAD BANK ENTRY: " + row[2] + " - " + text, null);
                        }
                    }
                }
            }
        }
    }
}
