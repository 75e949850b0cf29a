using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Mobile Benutzer (Menü Benutzer, Mobile): die in der Lizenz registrierten mobilen Geräte mit dem Benutzer,
	/// der sie verwendet (CMD_LICENSE_MOBILE_USERS_GET); ein Gerät kann abgemeldet werden (CMD_LICENSE_MOBILE_DEVICE_REMOVE).
	/// </summary>
	public class TzFormMobileUsers : TzForm
	{
		#region Fields

		private TzGrid grid_Devices;
		private Panel pnl_Bottom;
		private TzButton btn_Remove;
		private TzButton btn_Close;

		#endregion

		#region Overridables

		protected override void InitForm()
		{
			base.InitForm();

			grid_Devices = new TzGrid();
			pnl_Bottom = new Panel();
			btn_Remove = new TzButton();
			btn_Close = new TzButton();

			grid_Devices.Name = "grid_Devices";
			grid_Devices.Dock = DockStyle.Fill;
			grid_Devices.ReadOnly = true;
			grid_Devices.AllowDelete = false;
			grid_Devices.Columns.Add("login", "Login", 120).AllowSort = false;
			grid_Devices.Columns.Add("computername", "Device", 160).AllowSort = false;
			grid_Devices.Columns.Add("installationcode", "Installation code", 200).AllowSort = false;

			btn_Remove.Name = "btn_Remove";
			btn_Remove.Text = "Remove device";
			btn_Remove.Dock = DockStyle.Left;
			btn_Remove.Width = 140;
			btn_Remove.Click += (sender, e) => RemoveDevice();
			btn_Close.Name = "btn_Close";
			btn_Close.Text = "Close";
			btn_Close.DialogResult = DialogResult.Cancel;
			btn_Close.Dock = DockStyle.Right;
			pnl_Bottom.Height = 30;
			pnl_Bottom.Dock = DockStyle.Bottom;
			pnl_Bottom.Controls.Add(btn_Remove);
			pnl_Bottom.Controls.Add(btn_Close);

			this.Controls.Add(grid_Devices);
			this.Controls.Add(pnl_Bottom);
			this.CancelButton = btn_Close;
			this.ClientSize = new System.Drawing.Size(520, 300);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Mobile users";
		}

		protected override void OnShowed(EventArgs e)
		{
			base.OnShowed(e);
			LoadDevices();
		}

		#endregion

		#region Private

		/// <summary>Liest die mobilen Geräte der Lizenz vom Server.</summary>
		private void LoadDevices()
		{
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_LICENSE_MOBILE_USERS_GET))
			using (TzQuery result = TzClient.Manager.ProcessQuery(query))
			{
				if (result.Result != TzCommandError.NONE)
				{
					TzClient.ShowQueryMessage(result);
					return;
				}

				grid_Devices.BeginUpdate();
				try
				{
					grid_Devices.ClearRows();
					List<TzRow> rows = new List<TzRow>();
					foreach (DataTable dt in result.DS.Tables)
					{
						// die Geräteliste der Lizenz (die andere Tabelle sind die Benutzerkonten)
						if (!dt.Columns.Contains("computername") || !dt.Columns.Contains("installationcode"))
							continue;
						foreach (DataRow dr in dt.Rows)
						{
							TzRow row = grid_Devices.NewRow();
							row["login"].Value = dt.Columns.Contains("login") ? Convert.ToString(dr["login"]) : string.Empty;
							row["computername"].Value = Convert.ToString(dr["computername"]);
							row["installationcode"].Value = Convert.ToString(dr["installationcode"]);
							rows.Add(row);
						}
					}
					grid_Devices.Rows.AddRange(rows);
				}
				finally
				{
					grid_Devices.EndUpdate();
				}
			}
		}

		/// <summary>Meldet das gewählte Gerät von der Lizenz ab und liest die Liste neu.</summary>
		private void RemoveDevice()
		{
			TzRow selected = grid_Devices.SelectedRow;
			if (selected == null)
				return;

			using (TzQuery query = new TzQuery(this, TzCommand.CMD_LICENSE_MOBILE_DEVICE_REMOVE))
			{
				DataTable dt = query.DS.Tables.Add("LicenseInfo");
				dt.Columns.Add("computername", typeof(string));
				dt.Columns.Add("installationcode", typeof(string));
				dt.Rows.Add(selected["computername"].StringTrimValue, selected["installationcode"].StringTrimValue);
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NONE)
					{
						TzClient.ShowQueryMessage(result);
						return;
					}
				}
			}
			LoadDevices();
		}

		#endregion
	}
}
