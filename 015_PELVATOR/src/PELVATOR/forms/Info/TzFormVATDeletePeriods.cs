using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using DradaVel;

namespace PelvaTor
{
	/// <summary>
	/// MWST-Perioden löschen (Menü MWST): der Benutzer wählt eine MWST-Periode des offenen Mandanten; gelöscht werden
	/// sie und alle späteren, von der letzten an (der Server löscht mit CMD_MD_VATPERIOD_DELETE nur die jeweils letzte
	/// Periode und lässt die erste stehen).
	/// </summary>
	public class TzFormVATDeletePeriods : TzForm
	{
		#region Fields

		private TzLabel lbl_Periods;
		private ListBox lb_Periods;
		private Panel pnl_Bottom;
		private TzButton btn_OK;
		private TzButton btn_Cancel;

		#endregion

		#region Overridables

		protected override void InitForm()
		{
			base.InitForm();

			lbl_Periods = new TzLabel();
			lb_Periods = new ListBox();
			pnl_Bottom = new Panel();
			btn_OK = new TzButton();
			btn_Cancel = new TzButton();

			lbl_Periods.Text = "Delete the VAT periods from";
			lbl_Periods.Dock = DockStyle.Top;
			lb_Periods.Name = "lb_Periods";
			lb_Periods.Dock = DockStyle.Fill;

			btn_OK.Name = "btn_OK";
			btn_OK.Text = "OK";
			btn_OK.Dock = DockStyle.Right;
			btn_OK.Click += (sender, e) => DeletePeriods();
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.Text = "Cancel";
			btn_Cancel.DialogResult = DialogResult.Cancel;
			btn_Cancel.Dock = DockStyle.Right;
			pnl_Bottom.Height = 30;
			pnl_Bottom.Dock = DockStyle.Bottom;
			pnl_Bottom.Controls.Add(btn_OK);
			pnl_Bottom.Controls.Add(btn_Cancel);

			this.Controls.Add(lb_Periods);
			this.Controls.Add(lbl_Periods);
			this.Controls.Add(pnl_Bottom);
			this.AcceptButton = btn_OK;
			this.CancelButton = btn_Cancel;
			this.ClientSize = new System.Drawing.Size(320, 300);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Delete VAT periods";

			// die MWST-Perioden des offenen Mandanten ohne die erste (sie bleibt immer)
			if (TzClient.Instance != null)
			{
				foreach (VATPeriod period in TzClient.Instance.VATPeriods.OrderBy(p => p.DateFrom).Skip(1))
					lb_Periods.Items.Add(period);
			}
		}

		protected override void Localization()
		{
			base.Localization();
			btn_OK.TextID = 520000;
			btn_Cancel.TextID = 520001;
		}

		#endregion

		#region Private

		/// <summary>Löscht die gewählte Periode und alle späteren, die letzte zuerst.</summary>
		private void DeletePeriods()
		{
			this.DialogResult = DialogResult.None;
			VATPeriod selected = lb_Periods.SelectedItem as VATPeriod;
			if (selected == null)
				return;

			List<VATPeriod> periods = lb_Periods.Items.Cast<VATPeriod>()
				.Where(p => p.DateFrom >= selected.DateFrom)
				.OrderByDescending(p => p.DateFrom).ToList();
			foreach (VATPeriod period in periods)
			{
				using (TzQuery query = new TzQuery(this, TzCommand.CMD_MD_VATPERIOD_DELETE))
				{
					TzDataRow row = new TzDataRow(TzTable.VATPeriod);
					row[TzVATPeriodFilter.vatPeriodID].Value = period.ID;
					query.DS.Tables.Add(row.ExportToDataTable());
					using (TzQuery result = TzClient.Manager.ProcessQuery(query))
					{
						if (result.Result != TzCommandError.NONE)
						{
							TzClient.ShowQueryMessage(result);
							return;
						}
					}
				}
				lb_Periods.Items.Remove(period);
			}
			this.DialogResult = DialogResult.OK;
			Close();
		}

		#endregion
	}
}
