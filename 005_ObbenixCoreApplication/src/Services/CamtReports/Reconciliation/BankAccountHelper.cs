/*
 * Decides whether a bank account record matches a statement's account number or IBAN. The account
 * number is matched after dashes and spaces are removed, with the IBAN and alternative IBAN as
 * fallbacks.
 */
using System;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public static class BankAccountHelper
    {
        public static bool Compare(string accountNum, string iban, (string AccountNum, string IBAN, string AltIban) bankAccount)
        {
            accountNum = RemoveChars(accountNum);

            // A match needs both account numbers to be non-blank, and the record's stripped number
            // must be a substring of the input, e.g. "12-34 56" becomes "123456" and contains
            // "3456". Otherwise the IBANs are compared as given, without stripping.
            if (string.IsNullOrWhiteSpace(accountNum) || string.IsNullOrWhiteSpace(bankAccount.AccountNum) || !accountNum.Contains(RemoveChars(bankAccount.AccountNum)))
            {
                if (string.IsNullOrWhiteSpace(iban) || bankAccount.IBAN != iban)
                {
                    return !string.IsNullOrWhiteSpace(iban) && bankAccount.AltIban == iban;
                }
            }

            return true;
        }

        private static string RemoveChars(string input)
        {
            var result = input;

            if (!string.IsNullOrWhiteSpace(result))
                result = string.Join(string.Empty, result.Split(new char[] { '-', ' ' }, StringSplitOptions.RemoveEmptyEntries));

            return result;
        }
    }
}
