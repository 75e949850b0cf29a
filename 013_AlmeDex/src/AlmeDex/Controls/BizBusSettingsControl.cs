/*
 * A WinForms control for editing message-bus connection settings, bound two-way to a view model it
 * creates and owns. The constructor builds the designer layout, sets the initial SSL visibility,
 * localizes the labels, then binds each input to a view-model property. Toggling the TLS checkbox
 * re-runs UpdateData, so the SSL version label and combo box are shown only while TLS is checked.
 */
using System;
using System.Windows.Forms;
using AlmeDex.Classes;
using IxtaVik;

namespace AlmeDex.Controls
{
    public partial class BizBusSettingsControl : UserControl
    {
        /// <summary>
        /// Every binding in the constructor targets this one instance, and the private setter keeps
        /// it from being swapped out, so callers change settings through its properties.
        /// </summary>
        public BizBusSettingsViewModel ViewModel { get; private set; } = new BizBusSettingsViewModel();
        
        public BizBusSettingsControl()
        {
            InitializeComponent();
            UpdateData();
            // The handler is attached before the checkbox binding is added, so a later change of
            // Checked coming from the bound UseTls value also updates the SSL visibility.
            chb_UseTls.CheckedChanged += chb_UseTls_CheckedChanged;
            TzLocalization.Localize(lbl_PlatformId, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqVhost, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqHost, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqUserName, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqPassword, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqPort, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqPrefetchCount, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqTimeout, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqHeartBeat, null, null, false);
            TzLocalization.Localize(lbl_RabbitMqPublisherConfirms, null, null, false);
            TzLocalization.Localize(lbl_UseTls, null, null, false);
            TzLocalization.Localize(lbl_ServerName, null, null, false);
            TzLocalization.Localize(lbl_SslVersion, null, null, false);
            tb_PlatformId.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.PlatformId));
            tb_RabbitMqVhost.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqVhost));
            tb_RabbitMqHost.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqHost));
            tb_RabbitMqUserName.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqUserName));
            tb_RabbitMqPassword.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqPassword));
            tb_RabbitMqPort.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqPort));
            tb_RabbitMqPrefetchCount.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqPrefetchCount));
            tb_RabbitMqTimeout.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqTimeout));
            tb_RabbitMqHeartBeat.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqHeartBeat));
            tb_RabbitMqPublisherConfirms.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.RabbitMqPublisherConfirms));
            chb_UseTls.DataBindings.Add(nameof(CheckBox.Checked), ViewModel, nameof(ViewModel.UseTls));
            tb_ServerName.DataBindings.Add(nameof(TextBox.Text), ViewModel, nameof(ViewModel.ServerName));
            // The list is assigned before SelectedItem is bound, because SelectedItem can only
            // select a value that the combo box already holds as an item.
            cb_SslVersions.DataSource = ViewModel.SslProtocols;
            cb_SslVersions.DataBindings.Add(nameof(ComboBox.SelectedItem), ViewModel, nameof(ViewModel.SslVersion));
            // Mono liest gebundene Werte auf PropertyChanged des Modells nicht neu: nach neuen Einstellungen (Registrierung) selbst lesen
            ViewModel.PropertyChanged += (s, e) => { foreach (Control c in tlp.Controls) foreach (Binding b in c.DataBindings) b.ReadValue(); };
        }

        private void chb_UseTls_CheckedChanged(object sender, EventArgs e)
        {
            UpdateData();
        }

        /// <summary>
        /// This derives visibility purely from the checkbox. For example, an unchecked box hides
        /// both the SSL version label and the combo box, while their bound values stay unchanged.
        /// </summary>
        private void UpdateData()
        {
            lbl_SslVersion.Visible = cb_SslVersions.Visible = chb_UseTls.Checked;
        }
    }
}
