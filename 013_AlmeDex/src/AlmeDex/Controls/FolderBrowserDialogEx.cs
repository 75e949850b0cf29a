using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AlmeDex
{
    /// <summary>
    /// Ordnerauswahl mit Eingabefeld für den Pfad (Agent: Sicherungsordner eines lokalen SQL-Servers).
    /// Ohne Eingabefeld ist es die Ordnerauswahl von Windows Forms; mit Eingabefeld ein kleiner Dialog mit dem Pfad
    /// (ganz oder nur der Ordnername) und der Ordnerauswahl hinter "...".
    /// </summary>
    public class FolderBrowserDialogEx : CommonDialog
    {
        public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;
        public bool ShowNewFolderButton { get; set; } = true;
        public bool ShowEditBox { get; set; }
        public bool ShowFullPathInEditBox { get; set; }
        public string SelectedPath { get; set; } = string.Empty;

        public override void Reset()
        {
            RootFolder = Environment.SpecialFolder.Desktop;
            ShowNewFolderButton = true;
            ShowEditBox = false;
            ShowFullPathInEditBox = false;
            SelectedPath = string.Empty;
        }

        /// <summary>Öffnet die Ordnerauswahl von Windows Forms ab dem gegebenen Pfad; null bei Abbruch.</summary>
        string Browse(IWin32Window owner, string current)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.RootFolder = RootFolder;
                dlg.ShowNewFolderButton = ShowNewFolderButton;
                if (!string.IsNullOrEmpty(current) && Directory.Exists(current))
                    dlg.SelectedPath = current;
                return dlg.ShowDialog(owner) == DialogResult.OK ? dlg.SelectedPath : null;
            }
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            IWin32Window owner = hwndOwner == IntPtr.Zero ? null : Control.FromHandle(hwndOwner);
            if (!ShowEditBox)
            {
                string path = Browse(owner, SelectedPath);
                if (path == null)
                    return false;
                SelectedPath = path;
                return true;
            }

            using (Form form = new Form())
            {
                // Der Pfad steht im Eingabefeld ganz oder als Ordnername; ein Ordnername gilt im Ordner des bisherigen Pfads.
                string baseFolder = string.IsNullOrEmpty(SelectedPath) ? string.Empty : (Path.GetDirectoryName(SelectedPath) ?? string.Empty);
                TextBox edit = new TextBox { Location = new Point(8, 12), Width = 360, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
                edit.Text = ShowFullPathInEditBox || string.IsNullOrEmpty(SelectedPath) ? SelectedPath : Path.GetFileName(SelectedPath);
                Button browse = new Button { Text = "...", Location = new Point(374, 10), Size = new Size(28, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
                browse.Click += (s, e) =>
                {
                    string current = ShowFullPathInEditBox ? edit.Text.Trim() : Path.Combine(baseFolder, edit.Text.Trim());
                    string path = Browse(form, current);
                    if (path == null)
                        return;
                    baseFolder = Path.GetDirectoryName(path) ?? string.Empty;
                    edit.Text = ShowFullPathInEditBox ? path : Path.GetFileName(path);
                };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(246, 44), Size = new Size(75, 23) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(327, 44), Size = new Size(75, 23) };
                form.Text = "Folder";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.ClientSize = new Size(410, 76);
                form.Controls.AddRange(new Control[] { edit, browse, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return false;
                string text = edit.Text.Trim();
                SelectedPath = ShowFullPathInEditBox || Path.IsPathRooted(text) ? text : Path.Combine(baseFolder, text);
                return true;
            }
        }
    }
}
