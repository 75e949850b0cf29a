using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PelvaTor.Features.Migration
{
    /// <summary>
    /// Liste von Ordnern (Quellen der Sage-Migration): je Ordner eine Zeile mit Pfad, Auswahl über eine Datei im Ordner
    /// und Entfernen; darunter ein Verweis zum Hinzufügen. Welche Datei gewählt werden kann (Titel, Filter) setzt
    /// OpenFileDialogInitializationHandler, ob ein Ordner gültig ist IsValidPathHandler.
    /// </summary>
    public class MultiPathControl : TableLayoutPanel
    {
        private const int RowHeight = 27;

        private readonly List<PathRow> _rows = new List<PathRow>();
        private readonly LinkLabel _addLink;

        public MultiPathControl()
        {
            _addLink = new LinkLabel
            {
                AutoSize = true,
                Text = "Add folder",
                Margin = new Padding(3, 6, 3, 3),
                LinkBehavior = LinkBehavior.HoverUnderline
            };
            _addLink.LinkClicked += (s, e) =>
            {
                string path = ChoosePath(null);
                if (path != null)
                    AddPath(path);
            };
            Controls.Add(_addLink);
        }

        #region Properties und Ereignisse

        /// <summary>Richtet den Dialog zur Auswahl einer Datei im Ordner ein (Titel, Filter).</summary>
        public Action<OpenFileDialog> OpenFileDialogInitializationHandler { get; set; }

        /// <summary>Prüft, ob ein Ordner eine gültige Quelle ist.</summary>
        public Func<string, bool> IsValidPathHandler { get; set; }

        /// <summary>Die eingetragenen Ordner (leere Zeilen nicht).</summary>
        public string[] Paths
        {
            get { return _rows.Select(r => r.TextBox.Text.Trim()).Where(p => p.Length > 0).ToArray(); }
        }

        /// <summary>Eine Zeile wurde hinzugefügt.</summary>
        public event EventHandler PathAdded;

        /// <summary>Eine Zeile wurde entfernt.</summary>
        public event EventHandler PathRemoved;

        #endregion

        #region Methoden

        /// <summary>Text des Verweises zum Hinzufügen eines Ordners.</summary>
        public void SetAddPathCaption(string caption)
        {
            _addLink.Text = caption;
        }

        /// <summary>Fügt eine Zeile mit dem Ordner hinzu (leer: eine leere Zeile zum Auswählen).</summary>
        public void AddPath(string path)
        {
            var row = new PathRow(this, path ?? string.Empty);
            _rows.Add(row);
            SuspendLayout();
            Controls.Remove(_addLink);
            Controls.Add(row.Panel);
            Controls.Add(_addLink);
            RowCount = _rows.Count + 1;
            ResumeLayout(true);
            PathAdded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Prüft die Ordner: mindestens einer, jeder gültig (IsValidPathHandler). Ungültige Zeilen werden markiert.
        /// </summary>
        public bool CheckIsValidPathes()
        {
            bool valid = Paths.Length > 0;
            foreach (var row in _rows)
            {
                string path = row.TextBox.Text.Trim();
                bool rowValid = path.Length == 0 || IsValidPath(path);
                row.TextBox.BackColor = rowValid ? SystemColors.Window : Color.MistyRose;
                valid &= rowValid;
            }
            return valid;
        }

        private bool IsValidPath(string path)
        {
            if (!Directory.Exists(path))
                return false;
            return IsValidPathHandler == null || IsValidPathHandler(path);
        }

        private void RemoveRow(PathRow row)
        {
            _rows.Remove(row);
            SuspendLayout();
            Controls.Remove(row.Panel);
            row.Panel.Dispose();
            RowCount = _rows.Count + 1;
            ResumeLayout(true);
            PathRemoved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Auswahl einer Datei im Ordner; liefert den Ordner oder null.</summary>
        private string ChoosePath(string current)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                if (!string.IsNullOrEmpty(current) && Directory.Exists(current))
                    dialog.InitialDirectory = current;
                OpenFileDialogInitializationHandler?.Invoke(dialog);
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                    return null;
                return Path.GetDirectoryName(dialog.FileName);
            }
        }

        #endregion

        #region PathRow

        /// <summary>Eine Zeile: Pfad, Auswahl, Entfernen.</summary>
        private class PathRow
        {
            public PathRow(MultiPathControl owner, string path)
            {
                Panel = new Panel { Height = RowHeight, Dock = DockStyle.Top, Margin = new Padding(0) };
                TextBox = new TextBox { Text = path, Location = new Point(3, 3), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
                var browse = new Button { Text = "...", Size = new Size(27, 21), Anchor = AnchorStyles.Right | AnchorStyles.Top };
                var remove = new Button { Text = "X", Size = new Size(27, 21), Anchor = AnchorStyles.Right | AnchorStyles.Top };

                Panel.Width = Math.Max(owner.ClientSize.Width - 6, 120);
                remove.Location = new Point(Panel.Width - remove.Width - 3, 2);
                browse.Location = new Point(remove.Left - browse.Width - 3, 2);
                TextBox.Width = browse.Left - 6;

                browse.Click += (s, e) =>
                {
                    string chosen = owner.ChoosePath(TextBox.Text.Trim());
                    if (chosen != null)
                    {
                        TextBox.Text = chosen;
                        TextBox.BackColor = SystemColors.Window;
                    }
                };
                remove.Click += (s, e) => owner.RemoveRow(this);
                TextBox.TextChanged += (s, e) => TextBox.BackColor = SystemColors.Window;

                Panel.Controls.Add(TextBox);
                Panel.Controls.Add(browse);
                Panel.Controls.Add(remove);
            }

            public Panel Panel { get; }
            public TextBox TextBox { get; }
        }

        #endregion
    }
}
