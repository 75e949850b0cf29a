/*
 * Imports VAT rates and rejects rows with a blank abbreviation. After each successful import that
 * carries an account, it records the row ID with its account ID and input-tax flag in two public
 * dictionaries for later lookup.
 */
using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
    class TzVATManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.VAT; }
        }

        // a dictionary with VAT_ID -> account_id for replacing of account_id in main<->client sync
        public Dictionary<int, int> vatAccounts = new Dictionary<int, int>();
        public Dictionary<int, bool> vatIsInputTax = new Dictionary<int, bool>();

        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            TzCommandError retError = base.OnImportRow(row);
            if (retError != TzCommandError.TZ_OK)
                return retError;

            // Both dictionaries are keyed by row.ID, and Dictionary.Add throws if the same ID is
            // imported twice.
            if (row[TzVATFrnFilter.AccountFID].Assigned)
            {
                vatAccounts.Add(row.ID, row[TzVATFrnFilter.AccountFID].IntValue);
                vatIsInputTax.Add(row.ID, row[TzVATFrnFilter.IsInputTax].BooleanValue);
            }

            return retError;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // Because the value is trimmed, an abbreviation made only of whitespace is rejected as
            // well.
            if (string.IsNullOrEmpty(row[TzVATFilter.Abbreviation].StringTrimValue))
                return TzCommandError.VAT_SLIB_INVALIDSYMBOL;

            return base.OnCheckRow(row);
        }
    }
}
