using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Offene Rechnungen einer Rolle (Debitoren oder Kreditoren) zur Auswahl, etwa für eine Zahlung aus dem Auszug
	/// (TzFormReconciliationInvoiceSelect): dieselbe Abfrage wie die Vorschläge des Zahlungslaufs
	/// (GetInvoicesForPaymentRun), Rechnungen mit der Referenz der Zahlung zuerst und gewählt.
	/// </summary>
	public class TzInvoiceViewControl : UserControl
	{
		#region Fields

		private readonly TzPersonRole role;
		private readonly TzGrid grid;
		private DateTime paymentDate = DateTime.Today;
		private string reference = String.Empty;

		#endregion
		#region Construction

		public TzInvoiceViewControl(TzPersonRole role)
		{
			this.role = role;
			grid = new TzGrid();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowMultiSelect = true;
			grid.CanAddNewRow = false;
			grid.Name = "ReconciliationInvoiceGrid";
			AddColumn("invoiceNum", "Invoice#", 70, HorizontalAlignment.Right);
			AddColumn("freeInvoiceNum", "Free#", 80, HorizontalAlignment.Left);
			AddColumn("partyName", "Party", 200, HorizontalAlignment.Left);
			AddColumn("invoiceDate", "Date", 80, HorizontalAlignment.Left);
			AddColumn("dueDate", "Due", 80, HorizontalAlignment.Left);
			AddColumn("balanceFC", "Open", 90, HorizontalAlignment.Right);
			AddColumn("currencyCode", "Curr.", 50, HorizontalAlignment.Left);
			AddColumn("payslipCode", "Reference", 200, HorizontalAlignment.Left);
			Controls.Add(grid);
		}

		private void AddColumn(string name, string caption, int width, HorizontalAlignment align)
		{
			grid.Columns.Add(new TzColumn(name, caption) { Width = width, AllowEdit = false, TextAlign = align });
		}

		#endregion
		#region Properties

		/// <summary>Die gewählten Rechnungen.</summary>
		public TzInvoiceDataRow[] Invoices
		{
			get { return grid.SelectedRows.Select(r => r.Tag as TzInvoiceDataRow).Where(i => i != null).ToArray(); }
		}

		#endregion
		#region Methods

		/// <summary>Liest die offenen Rechnungen zum Datum der Zahlung; die zur Referenz der Zahlung passenden stehen oben und sind gewählt.</summary>
		public void FillData(TzDataRow paymentDetail, TzDataRow bankAccount)
		{
			if (paymentDetail != null)
			{
				reference = paymentDetail[TzPaymentDetailFilter.payslip] == null ? String.Empty : paymentDetail[TzPaymentDetailFilter.payslip].StringTrimValue;
				TzDataCell date = paymentDetail["paymentDate"];
				if (date != null && date.DateTimeValue > DateTime.MinValue)
					paymentDate = date.DateTimeValue;
			}
			LoadInvoices(Guid.Empty);
		}

		/// <summary>Öffnet die Buchungsmaske für eine neue Rechnung der Rolle.</summary>
		public void NewInvoice()
		{
			TzClient.Instance.FormTransaction.NewTransaction(
				role == TzPersonRole.DebtorPerson ? TzTransactionEditorType.SalesInvoice : TzTransactionEditorType.PurchaseInvoice,
				TzTransactionType.Invoice);
		}

		/// <summary>Liest die Rechnungen neu und wählt die Rechnung invoiceID.</summary>
		public void SelectInvoice(Guid invoiceID)
		{
			LoadInvoices(invoiceID);
		}

		private void LoadInvoices(Guid selectID)
		{
			using (TzQuery query = new TzQuery(this, TzCommand.GetInvoicesForPaymentRun))
			{
				DataTable filter = query.DS.Tables.Add("InvoiceFilter");
				filter.Columns.Add("openStatus", typeof(int));
				filter.Columns.Add("discDate", typeof(DateTime));
				filter.Columns.Add("personRoleFID", typeof(int));
				filter.Rows.Add((int)TzInvoiceOpenStatus.ShowOpen, paymentDate, (int)role);
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.None || IsDisposed)
						return;
					DataTable invoices = result.DS.Tables["Invoice"];
					string normalizedReference = reference.Replace(" ", String.Empty);
					List<TzRow> rows = new List<TzRow>();
					List<TzRow> selected = new List<TzRow>();
					if (invoices != null)
					{
						foreach (DataRow dr in invoices.Rows)
						{
							TzInvoiceDataRow invoice = new TzInvoiceDataRow(dr);
							TzRow row = grid.NewRow();
							row.Tag = invoice;
							foreach (TzColumn column in grid.Columns)
							{
								if (invoices.Columns.Contains(column.Name) && dr[column.Name] != DBNull.Value)
									row[column.Name].Value = dr[column.Name];
							}
							string payslip = invoice[TzInvoiceFilter.payslipCode].StringTrimValue.Replace(" ", String.Empty);
							bool matches = normalizedReference.Length > 0 && payslip == normalizedReference;
							if (matches || (selectID != Guid.Empty && invoice.Guid == selectID))
							{
								selected.Add(row);
								rows.Insert(0, row);
							}
							else
							{
								rows.Add(row);
							}
						}
					}
					grid.BeginUpdate();
					grid.ClearRows();
					grid.Rows.AddRange(rows.ToArray());
					grid.EndUpdate();
					if (selected.Count > 0)
						grid.SelectedRow = selected[0];
				}
			}
		}

		#endregion
	}
}
