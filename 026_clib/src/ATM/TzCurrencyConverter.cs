/*
 * Maps currency codes to import codes through a converter seeded with every known currency symbol
 * mapped to itself. When asked, it prompts the user for unknown codes and remembers codes the user
 * declined.
 */
using System;
using System.Collections;
using System.Data;
using IxtaVik;

namespace ATM
{
    public class TzCurrencyConverter
    {
        private TzCurrencyFileConverter converter;

        private const int PROFILE_BUF_LENGTH = 8096;

        private ArrayList nullValues = new ArrayList();

        public TzCurrencyConverter(string fileName, DataTable dt_Currency)
        {
            // An empty name gives a converter without a backing file; any other name is passed on
            // as its file.
            if (fileName != string.Empty)
            {
                converter = new TzCurrencyFileConverter(fileName);
            }
            else
            {
                converter = new TzCurrencyFileConverter();
            }

            if (dt_Currency != null)
            {
                foreach (DataRow row in dt_Currency.Rows)
                {
                    // Trimmed symbols are added as identity mappings, so known currencies convert
                    // to themselves without a prompt.
                    string code = new TzDataRow(row).Cells[TzCurrencyFilter.Symbol].StringTrimValue;
                    converter.AddImportValue(code, code, DateTime.MinValue);

                }
            }
        }


        /// <summary>
        /// Funktion versucht das Währungskürzel mit Hilfe der Textdarstellung zu ermitteln.
        /// </summary>
        /// <param name="code">Währungskürzel</param>
        /// <param name="toAskUserForConvertion">Set true if user should be asked for convertion when code not found in converter.  False if not.</param>
        /// <returns></returns>
        public string GetCurrencyConverted(string code, bool toAskUserForConvertion)
        {
            if (code == null | code == "")
            {
                return null;
            }

            // Upper-casing first means "eur" and "EUR" share one mapping and one declined entry.
            code = code.ToUpper();

            // Codes declined in the dialog return null for the rest of this instance's lifetime,
            // without asking again.
            if (nullValues.Contains(code))
            {
                return null;
            }

            string result = converter.Import(code, DateTime.MinValue);
            if (result != null)
            {
                return result;
            }
            else if (result == null & toAskUserForConvertion)
            {
                TzFormVATConversion formConvertion = new TzFormVATConversion(converter, false, TzConversionType.Import);
                formConvertion.tb_From.Text = code;

                // After OK the converter is queried again, since the dialog works on it, and the
                // result can still be null.
                if (formConvertion.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    result = converter.Import(code, DateTime.MinValue);
                }
                else { nullValues.Add(code); }

                formConvertion.Dispose();
            }
            else
            {
                // Without prompting, an unknown code passes through upper-cased: "chf" returns
                // "CHF".
                return code;
            }
            return result;
        }

    }
}
