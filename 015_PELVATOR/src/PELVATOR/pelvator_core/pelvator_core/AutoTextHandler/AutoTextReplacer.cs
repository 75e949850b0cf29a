/*
 * Loads named auto texts from the server and replaces each name that stands alone between spaces
 * in a string. It does so with the result that the date joker manager returns for the stored text.
 * LoadData or FillAutoTexts must run first, because Replace changes nothing while the table is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using IxtaVik;

namespace PelvaTor
{
    public class AutoTextReplacer
    {
        /// <summary>
        /// Pointer zum klassenübergreifenden DateJokerForm
        /// </summary>
        public TzDateStringJokerManager AutoTextManager { get; private set; }

        /// <summary>
        /// Hashtable für die Autotexte
        /// </summary>
        Dictionary<string, string> ht_autoTexts = new Dictionary<string, string>();

        /// <summary>
        /// The three dates set up the joker manager that Replace uses to turn stored texts into
        /// final strings.
        /// </summary>
        public AutoTextReplacer(DateTime dateFrom, DateTime dateUntil, DateTime date)
        {
            AutoTextManager = new TzDateStringJokerManager(dateFrom, dateUntil, date);
        }

        /// <summary>
        /// Autotexte in den Hashtable laden
        /// </summary>
        public void FillAutoTexts(DataSet ds)
        {
            // Clearing first makes a reload replace the table rather than add to it.
            ht_autoTexts.Clear();

            DataTable dt = ds.Tables["AutoText"];
            // A DataSet without an AutoText table leaves the table empty.
            if (dt == null) return;

            foreach (DataRow dr in dt.Rows)
            {
                string name = dr.GetSafeValue<string>("name").Trim();
                string text = dr.GetSafeValue<string>("text").Trim();
                // Names and texts are trimmed, and a duplicate name makes Dictionary.Add throw
                // during filling.
                ht_autoTexts.Add(name, text);
            }
        }

        public string Replace(string text)
        {
            foreach (string s in ht_autoTexts.Keys)
            {
                if (text.IndexOf(s) > -1)
                {
                    int startIndex = 0;
                    int index = text.IndexOf(s, startIndex);
                    while (index >= 0)
                    {
                        // A name counts only when it stands at a string end or next to a space.
                        // With the name "MON", the text "MONTH" is kept, while "am MON x" is
                        // replaced. "MON," is kept, since a comma is not a space.
                        bool preSpace = ((index == 0) || (text[index - 1] == ' '));
                        bool postSpace = ((index + s.Length == text.Length) || (text[index + s.Length] == ' '));
                        if (postSpace && preSpace)
                        {
                            text = text.Remove(index, s.Length);
                            string anothertext = AutoTextManager.GetString(ht_autoTexts[s]);
                            text = text.Insert(index, anothertext);
                            // The search resumes past the inserted length, so a replacement is not
                            // scanned again for the same name.
                            startIndex = startIndex + anothertext.Length;
                        }
                        else
                            startIndex = startIndex + s.Length;

                        index = text.IndexOf(s, startIndex);
                    }
                }
            }

            return text;
        }

        public void LoadData(IQueryManager manager)
        {
            using (var autoTextQuery = new TzQuery(TzCommand.autoText))
            {
                using (var result = manager.ProcessQuery(autoTextQuery))
                {
                    // Only a result code of 0 fills the table, and any other result leaves the
                    // previous entries.
                    if (result.Result == 0)
                        FillAutoTexts(result.DS);
                }
            }
        }
    }
}
