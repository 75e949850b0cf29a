/*
 * Converts imported currency codes through a file-based converter that starts with a mapping of
 * each currency in the given table to itself. GetCurrencyConverted uppercases the code and returns
 * null for blank codes and for codes the user has already declined. Otherwise it asks the
 * converter first. If that finds nothing, it either returns the code unchanged or, when asked to,
 * opens a conversion dialog and looks the code up again. Declined codes are remembered in
 * nullValues for the lifetime of the instance.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using IxtaVik;

namespace ATM
{
    public class TzCurrencyConverter
    {
        public TzCurrencyConverter(string fileName, DataTable dt_Currency)
        {
            // Only an exactly empty name selects the parameterless converter; a null name takes
            // the file branch.
            if (fileName != string.Empty)
                converter = new TzCurrencyFileConverter(fileName);
            else
                converter = new TzCurrencyFileConverter();

            if (dt_Currency != null)
            {
                foreach (DataRow r in dt_Currency.Rows)
                {
                    TzDataRow row = new TzDataRow(r);
                    string curCode = row[TzCurrencyFilter.CurCode].StringTrimValue;
                    // Each code is mapped to itself with DateTime.MinValue, the same date Import
                    // uses below, so table currencies resolve to themselves.
                    converter.AddImportValue(curCode, curCode, DateTime.MinValue);
                }
            }
        }
        
        public string GetCurrencyConverted(string code, bool toAskUserForConvertion)
        {
            if (code == null || code == "") 
                return null;

            // Entries in nullValues are stored in uppercase, so "eur" and "EUR" share one cached
            // refusal.
            code = code.ToUpper();

            if (nullValues.Contains(code))
                return null;

            string res = converter.Import(code, DateTime.MinValue);
            // Without a dialog request an unmapped code falls to the last else and is returned as
            // the uppercased input.
            if (res != null)
                return res;
            else if (res == null && toAskUserForConvertion)
            {
                // The dialog gets the converter itself, so after OK the lookup is repeated to pick
                // up a newly entered mapping; on cancel res stays null and the code is cached as
                // declined.
                TzFormVATConversion frm = new TzFormVATConversion(converter, false, TzConversionType.Import); frm.tb_From.Text = code;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    res = converter.Import(code, DateTime.MinValue);
                else
                    nullValues.Add(code);
                frm.Dispose();
            }
            else
                return code;
            
            return res;
        }

        private TzCurrencyFileConverter converter;

        ArrayList nullValues = new ArrayList();

        private const int PROFILE_BUF_LENGTH = 8096;
    }    
}
