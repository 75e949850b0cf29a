using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using DradaVel;

namespace PelvaTor
{
    /// <summary>
    /// Rechnungsmaske: Textvorlagen der Buchungstexte, freie Rechnungsnummern, Beleg-ID, Beginn des ersten
    /// Geschäftsjahres (Eröffnungsrechnungen) und der verknüpfte Beleg.
    /// </summary>
    public partial class TzInvoiceTransactionEditor : TzCompoundTransactionEditor
    {
        #region Text masks

        /// <summary>Vorlage ohne festen Text: der Buchungstext ist der Vorgabetext.</summary>
        const string DEF_TEXT_MASK = "{0}";

        /// <summary>Vorlage des Buchungstexts der weiteren Buchungen ({0}: Vorgabetext).</summary>
        string defTextMask = DEF_TEXT_MASK;

        /// <summary>
        /// Macht aus einem Text eine Vorlage: der Vorgabetext (Partei, Rechnungsnummer ...) im Text wird zu {0}, damit er beim
        /// Wechsel der Partei mitwechselt. Ohne Vorgabetext im Text bleibt der Text fest; ein leerer Text ergibt DEF_TEXT_MASK.
        /// </summary>
        string GetDefTextMask(string value, string parsedDefaultPostingText)
        {
            if (string.IsNullOrEmpty(value))
                return DEF_TEXT_MASK;
            string escaped = value.Replace("{", "{{").Replace("}", "}}");
            if (string.IsNullOrEmpty(parsedDefaultPostingText))
                return escaped;
            string escapedDefault = parsedDefaultPostingText.Replace("{", "{{").Replace("}", "}}");
            int index = escaped.IndexOf(escapedDefault, StringComparison.Ordinal);
            if (index < 0)
                return escaped;
            return escaped.Substring(0, index) + DEF_TEXT_MASK + escaped.Substring(index + escapedDefault.Length);
        }

        /// <summary>
        /// Ersetzt die Autotexte des Mandanten (Tabelle AutoText der Belegdaten) im Buchungstext; Datumsjoker gelten für das
        /// gewählte Geschäftsjahr und das Rechnungsdatum.
        /// </summary>
        AutoTextReplacer AutoTextReplacer
        {
            get
            {
                DateTime date = dtp_InvoiceDate.Value.Date;
                FiscalYear fiscalYear = client != null ? client.FiscalYear : null;
                AutoTextReplacer replacer = new AutoTextReplacer(fiscalYear != null ? fiscalYear.DateFrom : date,
                    fiscalYear != null ? fiscalYear.DateUntil : date, date);
                if (LoadedData != null)
                    replacer.FillAutoTexts(LoadedData);
                return replacer;
            }
        }

        #endregion
        #region Numbers


        /// <summary>Die Rechnungsnummer darf von Hand geändert werden (Rechnungen vor dem ersten Geschäftsjahr ohne Nummernkreis).</summary>
        bool isNumRangeEditable
        {
            get { return IsNullInvoice; }
        }

        /// <summary>Die nächste freie Rechnungsnummer nach freeNum: die letzte Zahl darin um eins erhöht (führende Nullen bleiben).</summary>
        string GenerateFreeInvoiceNum(string freeNum)
        {
            Match match = Regex.Match(freeNum, @"(\d+)(\D*)$");
            if (!match.Success)
                return freeNum;
            string digits = match.Groups[1].Value;
            decimal number;
            if (!decimal.TryParse(digits, out number))
                return freeNum;
            string next = (number + 1).ToString().PadLeft(digits.Length, '0');
            return freeNum.Substring(0, match.Groups[1].Index) + next + match.Groups[2].Value;
        }

        /// <summary>ID des Belegs (der Rechnung).</summary>
        Guid TransactionID
        {
            get { return TransactionInfo.Guid; }
        }

        /// <summary>Beginn des ersten Geschäftsjahres des Mandanten (frühere Rechnungen sind Eröffnungsrechnungen ohne Buchungen).</summary>
        DateTime firstFYDateFrom
        {
            get
            {
                DateTime first = DateTime.MaxValue;
                if (client != null && client.FiscalYears != null)
                {
                    foreach (FiscalYear fiscalYear in client.FiscalYears)
                    {
                        if (fiscalYear.DateFrom < first)
                            first = fiscalYear.DateFrom;
                    }
                }
                return first == DateTime.MaxValue ? DateTime.MinValue : first;
            }
        }

        /// <summary>Die Zeile der Buchungsliste, die die Buchung posting zeigt (null: keine).</summary>
        TzRow FindPostingRow(TzDataRow posting)
        {
            foreach (TzRow row in dg_Postings.Rows)
            {
                if (row.Tag == posting)
                    return row;
            }
            return null;
        }

        #endregion
        #region Linked document


        /// <summary>Öffnet den mit der Rechnung verknüpften Beleg (die andere Seite der Verknüpfung) in einem eigenen Buchungsfenster.</summary>
        void OpenLinkedDocument()
        {
            if (dr_TransactionLink == null)
                return;
            Guid linkedID = dr_TransactionLink[TzTransactionLinkFilter.originTransactionFID].GuidValue;
            if (linkedID == TransactionID)
                linkedID = dr_TransactionLink[TzTransactionLinkFilter.linkedTransactionFID].GuidValue;
            if (linkedID == Guid.Empty)
                return;
            using (TzTransactionForm form = new TzTransactionForm(true))
            {
                if (form.GetTransaction(TzTransactionEditorType.CompoundTransaction, TzTransactionType.Compound, linkedID))
                    form.ShowDialog(FindForm());
            }
        }

        #endregion
    }
}
