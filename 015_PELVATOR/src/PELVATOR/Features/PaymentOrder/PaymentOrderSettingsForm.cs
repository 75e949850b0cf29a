using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using IxtaVik.PaymentOrder;
using PelvaTor.Classes.PaymentOrder;

namespace PelvaTor.Features.PaymentOrder
{
	/// <summary>
	/// Dialog der Einstellungen eines Zahlungsauftrags (FormPaymentOrder, Schaltfläche Einstellungen): zeigt das
	/// Steuerelement der Auftragsart der geladenen Einstellungen mit OK und Abbrechen.
	/// </summary>
	public class PaymentOrderSettingsForm : TzForm
	{
		#region Fields

		private readonly PaymentOrderSettingsPanel settingsPanel;
		private readonly Panel panelButtons;
		private readonly TzButton btn_OK;
		private readonly TzButton btn_Cancel;

		#endregion
		#region Construction

		public PaymentOrderSettingsForm()
		{
			settingsPanel = new PaymentOrderSettingsPanel();
			panelButtons = new Panel();
			btn_OK = new TzButton();
			btn_Cancel = new TzButton();

			SuspendLayout();
			settingsPanel.Dock = DockStyle.Fill;

			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 36;
			btn_OK.Text = "OK";
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.Size = new Size(80, 24);
			btn_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btn_Cancel.Text = "Cancel";
			btn_Cancel.DialogResult = DialogResult.Cancel;
			btn_Cancel.Size = new Size(80, 24);
			btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			panelButtons.Controls.Add(btn_OK);
			panelButtons.Controls.Add(btn_Cancel);

			Controls.Add(settingsPanel);
			Controls.Add(panelButtons);
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			Text = "Payment order settings";
			ResumeLayout(false);
			PlaceButtons();
		}

		#endregion
		#region Properties

		/// <summary>Die Einstellungen im Dialog (LoadSettings vor dem Anzeigen, GetSettings nach OK).</summary>
		public PaymentOrderSettingsPanel PaymentOrderSettingsControl
		{
			get { return settingsPanel; }
		}

		#endregion
		#region Methods

		/// <summary>Passt die Grösse des Dialogs an das geladene Steuerelement an.</summary>
		public void ResizeForm()
		{
			Control control = settingsPanel.SettingsControl;
			if (control == null)
				return;
			Size size = control.MinimumSize.IsEmpty ? control.Size : new Size(Math.Max(control.Size.Width, control.MinimumSize.Width), Math.Max(control.Size.Height, control.MinimumSize.Height));
			ClientSize = new Size(size.Width, size.Height + panelButtons.Height);
			PlaceButtons();
		}

		protected override void Localization()
		{
			base.Localization();
			btn_OK.Text = TzLocalization.CreateText(520000, "OK");
			btn_Cancel.Text = TzLocalization.CreateText(520001, "Cancel");
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (panelButtons != null)
				PlaceButtons();
		}

		private void PlaceButtons()
		{
			btn_Cancel.Location = new Point(panelButtons.Width - btn_Cancel.Width - 8, 6);
			btn_OK.Location = new Point(btn_Cancel.Left - btn_OK.Width - 6, 6);
		}

		#endregion
	}

	/// <summary>
	/// Fläche, die für geladene Einstellungen das Steuerelement ihrer Auftragsart anlegt (PaymentOrderHelper.
	/// GetControlBySettings) und deren Werte zurückgibt.
	/// </summary>
	public class PaymentOrderSettingsPanel : Panel
	{
		/// <summary>Das Steuerelement der geladenen Einstellungen (null vor LoadSettings).</summary>
		public PaymentOrderSettingsControl SettingsControl { get; private set; }

		public void LoadSettings(IPaymentOrderSettings settings)
		{
			if (SettingsControl != null)
			{
				Controls.Remove(SettingsControl);
				SettingsControl.Dispose();
			}
			SettingsControl = settings.GetControlBySettings();
			SettingsControl.Dock = DockStyle.Fill;
			Controls.Add(SettingsControl);
			SettingsControl.LoadSettings(settings);
		}

		public IPaymentOrderSettings GetSettings()
		{
			if (SettingsControl == null)
				throw new InvalidOperationException("no payment order settings loaded");
			return SettingsControl.GetSettings();
		}
	}
}
