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
        /// Zeigt die Meldung eines Fehlers mit seinem Titel und Symbol (TzErrorProvider).
        /// </summary>
        public static void ShowErrorMessage(IWin32Window owner, TzCommandError error)
        {
            MessageBox.Show(owner, TzErrorProvider.ErrorMessage(error), TzErrorProvider.ErrorCaption(error), MessageBoxButtons.OK, TzErrorProvider.Icon(error));
        }
    }
}
