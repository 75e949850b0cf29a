using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// Mandantenwahl der Aufgaben-Maske (RenvaVex.FormTask): ein Mandant, oder bei Aufgaben für mehrere Mandanten
    /// (IsMultiClient) auch "alle Mandanten" (IsAll) oder eine eigene Auswahl (IsCustom, die Markierung
    /// TzClientFrnFilter.Wo_AutomationClientSelected der Mandanten, gewählt mit ShowClients)
    /// </summary>
    public class TzMultiClientToolStripComboBox : TzClientToolStripComboBox
    {
        #region Members
        // Die zwei Einträge vor den Mandanten, wenn mehrere Mandanten gewählt werden können
        private readonly DradaVel.Client _allItem = new DradaVel.Client();
        private readonly DradaVel.Client _customItem = new DradaVel.Client();
        #endregion

        #region Constructor
        public TzMultiClientToolStripComboBox()
        {
            _allItem.Name = "ID_ALL_CLIENTS".LocalizeDef("All clients");
            _customItem.Name = "ID_SELECTED_CLIENTS".LocalizeDef("Selected clients");
        }
        #endregion

        #region Events
        /// <summary>Der Benutzer hat einen anderen Eintrag gewählt</summary>
        public event EventHandler SelectedItemChanged;
        #endregion

        #region Properties
        /// <summary>Mehrere Mandanten wählbar (vor dem Setzen von Clients festzulegen)</summary>
        [DefaultValue(false)]
        public bool IsMultiClient { get; set; }

        /// <summary>Gewählt: alle Mandanten</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAll
        {
            get { return this.SelectedItem == _allItem; }
            set { SetSpecialItem(_allItem, value); }
        }

        /// <summary>Gewählt: die markierten Mandanten</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsCustom
        {
            get { return this.SelectedItem == _customItem; }
            set { SetSpecialItem(_customItem, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Auswahl der Mandanten: bei mehreren wählbaren eine Liste zum Ankreuzen (alle angekreuzt: IsAll, mehrere: IsCustom,
        /// einer: dieser Mandant), sonst die Liste der Mandanten
        /// </summary>
        public void ShowClients()
        {
            if (!this.IsMultiClient)
            {
                this.DroppedDown = true;
                return;
            }

            using (Form form = new Form())
            using (CheckedListBox list = new CheckedListBox())
            {
                form.Text = "ID_CLIENTS".LocalizeDef("Clients");
                form.StartPosition = FormStartPosition.CenterParent;
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.ClientSize = new Size(300, 320);
                form.ShowInTaskbar = false;

                list.Dock = DockStyle.Fill;
                list.CheckOnClick = true;
                foreach (DradaVel.Client client in _clients)
                    list.Items.Add(client, client[TzClientFrnFilter.Wo_AutomationClientSelected].BooleanValue);

                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                Button cancel = new Button { Text = "ID_CANCEL".LocalizeDef("Cancel"), DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = "ID_OK".LocalizeDef("OK"), DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.Add(list);
                form.Controls.Add(buttons);

                if (form.ShowDialog(this.Owner?.FindForm()) != DialogResult.OK)
                    return;

                foreach (DradaVel.Client client in _clients)
                    client[TzClientFrnFilter.Wo_AutomationClientSelected].Value = list.CheckedItems.Contains(client);
            }

            List<DradaVel.Client> selected = _clients.Where(c => c[TzClientFrnFilter.Wo_AutomationClientSelected].BooleanValue).ToList();
            object item;
            if (selected.Count == 0)
                return;
            if (selected.Count == _clients.Count)
                item = _allItem;
            else if (selected.Count > 1)
                item = _customItem;
            else
                item = selected[0];

            // Auch bei gleichem Eintrag hat sich die Auswahl geändert: über -1 neu wählen, damit SelectedIndexChanged kommt
            this.SelectedIndex = -1;
            this.SelectedItem = item;
        }

        protected override void ProcessClients(List<DradaVel.Client> clients)
        {
            base.ProcessClients(clients);
            if (this.IsMultiClient)
            {
                clients.Insert(0, _customItem);
                clients.Insert(0, _allItem);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_eventLocker.Locked && this.SelectedIndex != -1)
                this.SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SetSpecialItem(DradaVel.Client item, bool value)
        {
            if (value)
            {
                if (this.Items.Contains(item))
                    this.SelectedItem = item;
            }
            else if (this.SelectedItem == item)
                this.SelectedIndex = -1;
        }
        #endregion
    }
}
