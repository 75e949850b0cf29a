/*
 * Drives the manual-payment grid shared by the receivable and payable data views, choosing
 * RManPaymentDV or PManPaymentDV keys by the data view enum or the concrete subclass. InitControl
 * subscribes to the net client's manual-payment save event and DoneControl unsubscribes.
 * GetGridRows wraps each fetched DataRow in a TzPaymentInfo kept in the grid row's Tag. Opening,
 * removing and deleting rows read that Tag back. The account picker is built in InitSchema and
 * filled in FillSchema, so InitSchema must run first.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;
using RManPaymentDV = IxtaVik.TzReceivablesManualPaymentDataView;
using PManPaymentDV = IxtaVik.TzPayablesManualPaymentDataView;

namespace PelvaTor
{
	/// <summary>
	/// Summary description for TzManualPaymentDVManager.
	/// </summary>
	public abstract class TzManualPaymentDVManager : TzTransactionDVManager
	{
		/// <summary>
		/// Null until InitSchema creates it; FillSchema then imports its items from the schema's
		/// Account table.
		/// </summary>
		protected TzAccountButtonEdit gbe_Account;

		#region Construction
		/// <summary>
		/// Starts in the StaticView state unless the second constructor supplies another initial
		/// state.
		/// </summary>
		public TzManualPaymentDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode) : base (ui, dvEnum, mode, TzDVStateEnum.StaticView, false, true) {}

		public TzManualPaymentDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode, TzDVStateEnum initState) : base (ui, dvEnum, mode, initState, false, true) {}
		
		#endregion

		#region Properties

		protected override string TableDataName
		{
			get { return "Payment"; }
		}

		protected override int StaticViewLocalizationFID { get { return 258502; } }
		
		public abstract TzTransactionEditorType TransactionEditorType {get;}

		#endregion

		#region Life cycle

		protected override void InitControl(bool autoGetDataView)
		{
			base.InitControl(autoGetDataView);
			if (netClient != null)
			{
				// Paired with the removal in DoneControl so the client stops calling
				// OnSaveTransaction once this manager is torn down.
				netClient.OnSaveManualPayment += OnSaveTransaction;
			}
		}
		
		protected override void DoneControl()
		{
			if (netClient != null)
			{
				// Must remove the same handler added in InitControl, or the client keeps a
				// reference to this manager and keeps invoking it.
				netClient.OnSaveManualPayment -= OnSaveTransaction;
			}
			base.DoneControl();
		}

		#endregion
		
		#region Grid

		protected override void InitGrid()
		{
			base.InitGrid();
			// New payments come only through the New context item, which opens the transaction
			// editor rather than a grid row.
			Grid.CanAddNewRow = false;
			Grid.ReadOnly = false;

			Grid.DeleteMessageID = 47150;
			Grid.MenuItemDeleteID	= 47112;
			// Context menu
			TzMenuItem miAddNew = new TzMenuItem("New", new EventHandler(grid_New));
			miAddNew.TextID = 47110;
			TzMenuItem miProperties = new TzMenuItem("Open Manual Payment", new EventHandler(grid_Properties));
			miProperties.TextID = 47111;
			// Properties is enabled only over a row; New is enabled anywhere in the grid.
			Grid.AddMenuItem(miProperties, TzContextMenuItemEnabled.Row, null);
			Grid.AddMenuItem(miAddNew, TzContextMenuItemEnabled.Grid, null);
		}

		#endregion

		#region Schema

		protected override void InitSchema()
		{
			base.InitSchema();

			// definice speciálních buněk

			gbe_Account = new TzAccountButtonEdit();
			gbe_Account.Caption = "Accounts"; // položka Acounts
			gbe_Account.ButtonText = "...";
			gbe_Account.ButtonWidth = 20;
			gbe_Account.FixedButton = true;
		}

		public override void InitDVState()
		{
			// With useState, m_state chooses the view state: NewStaticView gives LoadingSchema;
			// NewZeroBalances and NewReceipt give Cancelled; any other state gives Ready.
			if (useState)
			{
				if (m_state == TzDVStateEnum.NewStaticView)
				{
					m_dataView.State = TzDataViewState.LoadingSchema;
				}
				else if (m_state == TzDVStateEnum.NewZeroBalances)
				{
					m_dataView.State = TzDataViewState.Cancelled;
				}
				else if (m_state == TzDVStateEnum.NewReceipt)
				{
					m_dataView.State = TzDataViewState.Cancelled;
					// nastavit kriteria datumu - které budou nesplnitelná
					TzDataViewItem dvi = m_dvEnum == TzDataViewEnum.ReceivablesManualPayment ? m_dataView[RManPaymentDV.DateFilter] : m_dataView[PManPaymentDV.DateFilter];
					dvi.CriteriaField.SingleValue = null;
					dvi.CriteriaField.FirstValue = "</</<";
					dvi.CriteriaField.LastValue = ">/>/>";
				}
				else
				{
					m_dataView.State = TzDataViewState.Ready;
				}
			}
			else
			{
				base.InitDVState();
			}
		}
		
		public override void FillSchema(DataSet ds)
		{
			base.FillSchema (ds);
			// The schema DataSet must contain an Account table; its items are sorted after import.
			TzDataTable tbl = new TzDataTable(ds.Tables["Account"]);
			gbe_Account.ImportFromTable(tbl);
			gbe_Account.Sort();
		}

		#endregion
		
		#region PopupMenu events

		public override void ShowProperties()
		{
			TzRow row = Grid.SelectedRow;
			// Rows without a Tag are ignored; the Tag holds the TzPaymentInfo set in GetGridRows.
			if (row != null && row.Tag != null)
			{
				TzPaymentInfo tag = row.Tag as TzPaymentInfo;
				GetPayment(tag["paymentID"].GuidValue);
			}
		}
		#endregion

		#region Queries

		public override TzQuery GetQuery()
		{	
			TzQuery query = new TzQuery(this, TzCommand.GetManualPaymentsDV);
			return query;
		}

		protected override ArrayList GetGridRows(DataTable dt, ref TzRow foundRow)
		{
			// Builds one grid row per DataRow. foundRow is left untouched when no payment ID
			// matches lastTransactionID; if several match, the last one wins.
			ArrayList newRows = new ArrayList();

			foreach (DataRow existingRow in dt.Rows)
			{		
				TzPaymentInfo payment = new TzPaymentInfo();
				payment.Import(dt, existingRow);
				TzRow newRow = Grid.NewRow();
				newRow.Tag = payment;

				newRow["paymentNum"].Value = payment["paymentNum"].StringTrimValue;
				newRow["text"].Value = payment["text"].StringTrimValue;
				newRow["docDate"].Value = payment["docDate"].DateTimeValue;
				newRow["accountCode"].Value = payment["accountCode"].StringTrimValue;
				newRow["currencyCode"].Value = payment["currencyCode"].StringTrimValue;
				newRow["amount"].Value = payment["amount"].DecimalValue;
				newRow["fcAmount"].Value = payment["fcAmount"].DecimalValue;
				newRow["paymentRate"].Value = payment["paymentRate"].DecimalValue;
				newRow["partyNum"].Value = payment["partyNum"].StringTrimValue;
				newRow["partyShortName"].Value = payment["partyShortName"].StringTrimValue;
				newRow["userName"].Value = payment["userName"].StringTrimValue;
				newRow["modifyDate"].Value = payment["modifyDate"].DateTimeValue;
				newRow["freePartyNum"].Value = payment["freePartyNum"].StringTrimValue;
				newRow["isDeleted"].Value = payment["isDeleted"].BooleanValue;
				
				// Zero and positive amounts show blue, negatives red; for example, -150.00 is red
				// and 0.00 is blue.
				newRow["amount"].ForeColor = payment["amount"].DecimalValue >= 0 ? Color.Blue : Color.Red;
				newRow["fcAmount"].ForeColor = payment["fcAmount"].DecimalValue >= 0 ? Color.Blue : Color.Red;
				
				// Foreign-currency columns appear only for a non-KC account with a currencyFID
				// other than -1. For example, isKCAccount false with currencyFID 3 shows them,
				// while currencyFID -1 hides them.
				if (!payment["isKCAccount"].BooleanValue && payment["currencyFID"].IntValue != -1)
				{
					newRow["paymentRate"].Visible = true;
					newRow["fcAmount"].Visible = true;
				}
				else
				{
					newRow["paymentRate"].Visible = false;
					newRow["fcAmount"].Visible = false;
				}

				if (lastTransactionID == payment.ID.GuidValue)
					foundRow = newRow;
				
				newRows.Add(newRow);
			}
			
			return newRows;
		}


		protected override ArrayList GetRowsToRemove()
		{
			ArrayList rowsToRemove = new ArrayList();
			// A grid row is dropped when its payment ID appears in the data view's previous
			// entries list.
			ArrayList previousEntriesList = DataView.GetPreviousEntriesList();
			foreach (TzRow row in Grid.Rows)
			{
				TzPaymentInfo payment = (TzPaymentInfo)row.Tag;
				if (previousEntriesList.IndexOf(payment.ID.GuidValue) != -1)
				{
					rowsToRemove.Add(row);
				}
			}
			return rowsToRemove;
		}
		
		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			// The delete command's outcome sets Cancel; the grid rows are removed only when it is
			// not cancelled.
			args.Cancel = TzDataViewManager.RemoveRowsFromInfo(rows, TzCommand.MD_DeleteManualPayment, TzTable.Payment, GridPane);
			if (!args.Cancel)
			{
				//	pokud je Open Unselected, nemusí se celá faktura smazat, může se jenom označit jako zrušená
				TzDataViewItem unselectedItem = DataView[(this is TzReceivablesManualPaymentDVManager) ? (Enum)RManPaymentDV.Unselected : (Enum)PManPaymentDV.Unselected];
				// An Unselected criterion with no SingleValue keeps the rows visible. They are
				// only flagged deleted, and Cancel is set true so the base call does not remove
				// them.
				if (unselectedItem.CriteriaField != null && unselectedItem.CriteriaField.SingleValue == null)
				{
					args.Cancel = true;
					// Batching the cell changes between BeginUpdate and EndUpdate lets the grid
					// redraw once.
					Grid.BeginUpdate();
					foreach (TzRow row in rows)
						row["isDeleted"].Value = ((TzInfo)(row.Tag))["isDeleted"].Value = true;
					Grid.EndUpdate();
				}
			}
			// Runs in every case, with Cancel deciding what it does to the rows.
			base.DeleteRows (args, rows);
		}

		#endregion
		#region Other public methods

		public void NewPayment()
		{
			// Opens an empty manual-payment transaction in the editor kind chosen by the subclass.
			netClient.FormTransaction.NewTransaction(TransactionEditorType, TzTransactionType.ManualPayment);
		}

		public void GetPayment(Guid paymentID)
		{
			netClient.FormTransaction.GetTransaction(TransactionEditorType, TzTransactionType.ManualPayment, paymentID);
		}

		#endregion

		#region Popupmenu event hanling

		private void grid_New (object sender, EventArgs args)
		{
			NewPayment();
		}
		
		private void grid_Properties (object sender, EventArgs args)
		{
			ShowProperties();
		}
		#endregion
	}	
}
