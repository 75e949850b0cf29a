using System;
using System.Data;
using System.Windows.Forms;

namespace IxtaVik
{
    public static partial class TzUtils
    {
        /// <summary>
        /// Zeigt eine Fehlermeldung mit dem lokalisierten Titel title.
        /// </summary>
        public static void ShowErrorMessage(IWin32Window owner, TzLocTextEnum title, string message)
        {
            MessageBox.Show(owner, message, TzLocalization.GetEnumText(title, true), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Zeigt die Fehlermeldung einer Serverantwort (Tabelle ErrorMessage: message, description) mit dem Titel title;
        /// ohne Tabelle den allgemeinen Fehlertext.
        /// </summary>
        public static void ShowErrorMessage(IWin32Window owner, TzLocTextEnum title, DataSet ds)
        {
            string message = TzErrorProvider.ErrorMessage(TzCommandError.Error);
            if (ds != null && ds.Tables.Contains("ErrorMessage") && ds.Tables["ErrorMessage"].Rows.Count > 0)
            {
                DataTable table = ds.Tables["ErrorMessage"];
                message = table.Rows[0]["message"].ToString();
                if (table.Columns.Contains("description"))
                {
                    string description = table.Rows[0]["description"].ToString();
                    if (!String.IsNullOrEmpty(description) && description != message)
                        message += Environment.NewLine + description;
                }
            }
            ShowErrorMessage(owner, title, message);
        }

        /// <summary>
        /// Zeigt die Meldung eines Fehlers mit seinem Titel und Symbol (TzErrorProvider).
        /// </summary>
        public static void ShowErrorMessage(IWin32Window owner, TzCommandError error)
        {
            MessageBox.Show(owner, TzErrorProvider.ErrorMessage(error), TzErrorProvider.ErrorCaption(error), MessageBoxButtons.OK, TzErrorProvider.Icon(error));
        }
    }
}
