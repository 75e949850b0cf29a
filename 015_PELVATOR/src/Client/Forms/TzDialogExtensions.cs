using System.Windows.Forms;

namespace PelvaTor
{
    /// <summary>
    /// Standarddialoge (Datei öffnen/speichern) im Programm: modal zum Fenster, in dem das aufrufende Steuerelement steht.
    /// </summary>
    public static class TzDialogExtensions
    {
        public static DialogResult ShowObbenixDialog(this CommonDialog dialog, IWin32Window owner)
        {
            var control = owner as Control;
            IWin32Window window = control != null ? (control.FindForm() ?? (IWin32Window)control) : owner;
            return dialog.ShowDialog(window);
        }
    }
}
