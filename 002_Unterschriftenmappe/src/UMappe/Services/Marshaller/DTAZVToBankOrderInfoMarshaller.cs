/*
 * Reads fixed-width DTAZV text into bank order entities. A 256-character header supplies an
 * execution date and the ordering party's name. After it, each 768-character record yields one
 * order with amount, currency, purpose text, an originator account and a recipient account, and
 * every order shares the header's date and holder name. Parsing failures are traced rather than
 * thrown, so the caller gets whatever orders were read before the failure. IsDTAZVFormat is a
 * cheap pre-check for Marshall.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UMappe.Diagnostics;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.XML.DTO.pain_001_001_03;
using UMappe.Services.XML.DTO.pain_007_001_02;

namespace UMappe.Services.Marshaller
{
    public static class DTAZVToBankOrderInfoMarshaller
    {
        public static bool IsDTAZVFormat(string input)
        {
            var isDtaz = false;

            if (string.IsNullOrEmpty(input)) return isDtaz;

            // Only a substring test: true when the names of both the ZV and HI enum members occur
            // anywhere in the text, with no check of the layout.
            if (input.IndexOf(BuchungsTypBuchungsart.ZV.ToString()) != -1 && input.IndexOf(BuchungsTypBuchungsart.HI.ToString()) != -1) isDtaz = true;

            return isDtaz;
        }

        public static List<BankOrderInfoEntity> Marshall(string input)
        {
            List<BankOrderInfoEntity> bankOrder = new List<BankOrderInfoEntity>();

            try
            {
                // Null input, or input shorter than 256 characters, throws here and ends in the
                // outer catch with an empty list.
                var timestamp = input.Substring(0, 256);

                int    year = 0, 
                       month = 0, 
                       day = 0;
                DateTime executionDate;

                // Six digits at offset 171 are read as a two-digit year, then month, then day. The
                // year is placed in 2000 to 2099, and an unparsable month or day stays 0, which
                // makes the DateTime constructor throw.
                string header = timestamp.Substring(171, 6);

                int.TryParse(header.Substring(0, 2), out year);

                year += 2000;

                int.TryParse(header.Substring(2, 2), out month);

                int.TryParse(header.Substring(4, 2), out day);

                executionDate = new DateTime(year, month, day);

                string accountHolder = timestamp.Substring(23, 35);

                var serializedRecords = input.Substring(256);

                try
                {
                    // Each pass consumes one 768-character record, and the loop ends once the
                    // remaining text no longer contains LZ. A chunk shorter than 768 characters
                    // makes Substring throw into the inner catch.
                    while (true)
                    {
                        var      recordA      = serializedRecords.Substring(0, 768);
                        BankOrderInfoEntity orderInfo    = new BankOrderInfoEntity();
                        orderInfo.ExecutionDate = executionDate.Ticks;

                        var amountFullyNumber = recordA.Substring(458, 14);

                        var amountCentNumber = recordA.Substring(472, 3);

                        var transferMoney = recordA.Substring(475, 140);

                        var currency = recordA.Substring(455, 3);

                        var amountCent = 0.0d;

                        // Joins the whole and fractional digits with a dot and parses them
                        // invariantly, so 00000000001234 and 500 give 1234.5; a failed parse
                        // leaves 0.
                        double.TryParse(amountFullyNumber + "." + amountCentNumber, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out amountCent);

                        orderInfo.Amount = amountCent.ToString();

                        // ToString used the current culture, so a comma separator is turned back
                        // into a dot, making 1234,5 into 1234.5.
                        orderInfo.Amount = orderInfo.Amount.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ".");

                        orderInfo.Currency = currency;

                        if (!string.IsNullOrWhiteSpace(transferMoney)) orderInfo.Description = transferMoney;

                        AccountInfoEntity account1 = new AccountInfoEntity();
                        account1.Role = Role.Originator;
                        account1.AccountNumber = recordA.Substring(16, 10);
                        account1.BankCode      = recordA.Substring(5,  8);
                        account1.AccountHolder = accountHolder;

                        AccountInfoEntity account2 = new AccountInfoEntity();
                        account2.Role          = Role.Recipient;
                        account2.AccountNumber = recordA.Substring(420, 35);
                        account2.BankCode      = recordA.Substring(53, 11);
                        account2.AccountHolder = recordA.Substring(210, 35);

                        //BankOrderInfoParser doesn't need trailing whitespaces for parsing
                        account2.AccountNumber = account2.AccountNumber.TrimEnd();
                        // Drops a leading L only when a digit follows it, so L12345 becomes 12345
                        // while LU12 stays unchanged.
                        if (account2.AccountNumber.Length > 1 && account2.AccountNumber[0] == 'L' && char.IsDigit(account2.AccountNumber[1])) account2.AccountNumber = account2.AccountNumber.Substring(1);
                        account2.AccountHolder = account2.AccountHolder.TrimEnd();


                        orderInfo.AccountInfos = new List<AccountInfoEntity>();
                        orderInfo.AccountInfos.Add(account1);
                        orderInfo.AccountInfos.Add(account2);

                        bankOrder.Add(orderInfo);

                        serializedRecords = serializedRecords.Substring(recordA.Length, serializedRecords.Length - recordA.Length);

                        var isLastRecord = serializedRecords.IndexOf(BuchungsTypBuchungsart.LZ.ToString()) == -1;

                        if (isLastRecord) break;
                    }
                }
                catch
                {
                    // Records added before the failure stay in the returned list.
                    Trace.TraceError(DTAZVToBankOrderInfoMarshallerErrorMessages.COULD_NOT_MARSHALL_ACCOUNT_INFOS, CustomExceptionTypes.PARSER_ERROR);
                }
            }
            catch
            {
                Trace.TraceError(DTAZVToBankOrderInfoMarshallerErrorMessages.COULD_NOT_MARSHALL_THE_FILE, CustomExceptionTypes.PARSER_ERROR);
            }

            return bankOrder;
        }
    }
}
