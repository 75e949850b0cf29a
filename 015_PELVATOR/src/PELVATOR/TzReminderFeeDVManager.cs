/*
 * Manages the reminder fee data view: a grid of level, days and fee rows, plus a reading pane that
 * shows the selected row. FillData loads the "ReminderFee" table into grid rows. Each row carries
 * its TzReminderFeeInfo in Tag and is indexed by ID in a hashtable, and rows reported by the
 * grid's AfterRowCreated event are added to that index too. NewRow, SaveRow and DeleteRows each
 * send a query through TzClient.Manager and cancel the grid action when the result is not Success.
 * After loading and on each selection change, the new-row template's level is set to one above the
 * highest level shown.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor {
	/// <summary>
	/// Manager of the data view for reminder fee
	/// </summary>
	public class TzReminderFeeDVManager : TzDataViewManager {
		/// <summary>
		/// Maps each reminder fee ID to its grid row so DeleteRows can find rows by the IDs in the
		/// server result. Hashtable.Add throws ArgumentException on a duplicate key, so the same ID
		/// must not be added twice.
		/// </summary>
		private Hashtable	ht_reminderIDs = new Hashtable();

		public TzReminderFeeDVManager( UI ui, TzDataViewMode mode ) : base( ui, TzDataViewEnum.ReminderFee, mode, TzDVStateEnum.Visible, false, true, false, null ) {}

		protected override void InitGrid() {
			base.InitGrid();
			Pane.Name    = "MD_ReminderFee_ReadingPane";
			Pane.Caption = "";
			ReadingItem item = new ReadingItem();
			item.Caption	= "Selected Data";
			item.Height		= 108;
			item.Location	= new System.Drawing.Point(6, 8);
			item.Name		= "Selected Data";
			item.SubItems.Add( new ReadingSubItem( "level_no", "Level No." ));
			item.SubItems.Add( new ReadingSubItem( "Days overdue since last reminder ... Days", "Days overdue since last reminder ... Days" ));
			item.SubItems.Add( new ReadingSubItem( "Applicable Fee", "Applicable Fee" ));
			item.Width		= 300;
			item.WidthCaption = 80;
			Pane.Items.Add( item );

			// The template row's level is read-only because UpdateOrderValue fills it in.
			Grid.RowNew["order"].Editable = false;
			// This handler is detached again in DoneControl.
			Grid.AfterRowCreated += new RowEventHandler( Grid_AfterRowCreated );
		}

		protected override void InitSchema() {
			base.InitSchema();

			TzColumn column;

			// Order:
			TzGridNumberEdit cOrder = new TzGridNumberEdit();
			cOrder.InputType = TzInputType.IntegerValue;
			column           = new TzColumn( "order", "Level" );
			column.Width     = 80;
			column.EditControl = cOrder;
			column.CaptionID = 9900;
			// Levels are not edited in the grid; after a delete they are refreshed from the server
			// result.
			column.AllowEdit = false;
			Schema.Add( TzReminderFeeDataView.Order, column );

			// Days:
			TzGridNumberEdit cDays = new TzGridNumberEdit();
			cDays.InputType = TzInputType.IntegerValue;
			column          = new TzColumn( "days", "Days" );
			column.Width    = 80;
			column.EditControl = cDays;
			column.CaptionID   = 9901;
			Schema.Add( TzReminderFeeDataView.Days, column );

			// Fee:
			TzGridNumberEdit cFee = new TzGridNumberEdit();
			cFee.InputType = TzInputType.Decimal;
			cFee.TextAlign = HorizontalAlignment.Right;
			column         = new TzColumn( "fee", "Fee" );
			column.Width   = 80;
			column.EditControl = cFee;
			column.CaptionID    = 9902;
			Schema.Add( TzReminderFeeDataView.Fee, column );

		}

		/// <summary>Queries data for the Reminder Fee data view</summary>
		/// <returns>query object</returns>
		public override TzQuery GetQuery() {
			return new TzQuery( this, TzCommand.RemindingFees );
		}

		/// <summary>Fills the grid with the data retrieved from the DataSet</summary>
		/// <param name="ds">DataSet containing the reminder fees</param>

		public override void FillData( DataSet ds )	{
			base.FillData( ds );
			// The ID map is emptied before refilling so that it matches the grid; otherwise
			// re-adding a loaded ID would throw.
			ht_reminderIDs.Clear();
			// The clear and the bulk AddRange are bracketed by BeginUpdate and EndUpdate, so the
			// grid updates once.
			Grid.BeginUpdate();
			Grid.ClearRows();

			DataTable data = ds.Tables["ReminderFee"];
			ArrayList rows = new ArrayList( data.Rows.Count );
			foreach( DataRow dr in data.Rows ) {
				TzReminderFeeInfo reminderFeeInfo = new TzReminderFeeInfo();
				reminderFeeInfo.Import( data, dr );
				TzRow row = Grid.NewRow();
				row.Tag					   = reminderFeeInfo;
				row["order"].Value = reminderFeeInfo["dayorder"].IntValue;
				row["days"].Value  = reminderFeeInfo["days"].IntValue;
				row["fee"].Value	= reminderFeeInfo["fee"].DecimalValue;
				rows.Add( row );
				// A duplicate ID in the loaded table throws here.
				ht_reminderIDs.Add( reminderFeeInfo.ID.IntValue, row );
			}
			Grid.Rows.AddRange( rows );
			Grid.EndUpdate();
			Grid.SelectFirstRow();
			// For example, with levels 1, 2 and 3 loaded, the template row gets level 4.
			UpdateOrderValue();
		}

		private void Grid_AfterRowCreated( TzRow row ) {
			TzReminderFeeInfo info = row.Tag as TzReminderFeeInfo;
			// Expects Tag to hold a TzReminderFeeInfo, as NewRow assigns after a successful
			// insert; with any other Tag, info is null and this line throws.
			ht_reminderIDs.Add( info.ID.IntValue, row );
		}

		/// <summary>Disconnect control handlers to all objects.</summary>
		protected override void DoneControl() {
			// Removal with a new delegate instance works because delegates compare equal by target
			// and method.
			if( Grid != null ) 
				Grid.AfterRowCreated -= new RowEventHandler( Grid_AfterRowCreated );
			base.DoneControl();
		}

		/// <summary>Called before a new row is added</summary>
		/// <param name="args">arguments which can be canceled</param>
		/// <param name="row">new row to add</param>
		public override void NewRow( GridEventArgs args, TzRow row ) {
			TzReminderFeeInfo rfInfo = new TzReminderFeeInfo();
			// The insert is sent with ID -1. The stored record, with its real ID, is read back
			// from the result.
			rfInfo["reminderFeeID"].Value = -1;
			// Convert.ToInt32 turns null into 0 but throws InvalidCastException on DBNull.
			rfInfo["dayorder"     ].Value = Convert.ToInt32( row["order"].Value );
			rfInfo["days"         ].Value = Convert.ToInt32( row["days"].Value );
			rfInfo["fee"          ].Value = Convert.ToDecimal( row["fee"].Value );
			using( TzQuery query = new TzQuery( this, TzCommand.InsertReminderFee )) {
				DataTable data = rfInfo.CreateDataTable( "ReminderFee" );
				data.Rows.Add( rfInfo.Export( data ));
				query.DS.Tables.Add( data );
				using( TzQuery queryResult = TzClient.Manager.ProcessQuery( query )) {
					if( queryResult.Result != TzCommandError.Success ) {
						// Cancelling tells the grid to drop the row. base.NewRow still runs with
						// the cancelled args.
						args.Cancel = true;
					}
					else {
						// Get the reminder fee ID    
						data            = queryResult.DS.Tables["ReminderFee"];
						rfInfo          = new TzReminderFeeInfo();
						// Only the first result row is used; an empty result table makes Rows[0]
						// throw IndexOutOfRangeException.
						rfInfo.Import( data, data.Rows[0] );
						row.Tag         = rfInfo;
						// The cells are overwritten with the stored values, so the grid shows what
						// the server kept.
						row["order"].Value = rfInfo["dayorder"].Value;
						row["days"].Value  = rfInfo["days"].Value;
						row["fee"].Value   = rfInfo["fee"].Value;
					}
				}
			}
			base.NewRow( args, row );
		}

		/// <summary>Saves a cell</summary>
		/// <param name="args">arguments which can be canceled</param>
		/// <param name="row">row the cell is in</param>
		/// <param name="columnName">cell property name of the grid to save</param>
		public override void SaveRow( GridEventArgs args, TzRow row, string columnName ) {
			// Updates the info object held in Tag, which the reading pane also reads, before the
			// server call.
			TzReminderFeeInfo rfInfo = row.Tag as TzReminderFeeInfo;

			rfInfo["dayorder"].Value = Convert.ToInt32( row["order"].Value );
			rfInfo["days"    ].Value = Convert.ToInt32( row["days"].Value );
			rfInfo["fee"     ].Value = Convert.ToDecimal( row["fee"].Value );
			// SaveRow uses the same insert command as NewRow, but with the row's existing ID. All
			// three values are sent whichever column changed, and columnName is not used.
			using( TzQuery query = new TzQuery( this, TzCommand.InsertReminderFee )) {
				DataTable data = rfInfo.CreateDataTable( "ReminderFee" );
				data.Rows.Add( rfInfo.Export( data ));
				query.DS.Tables.Add( data );
				using( TzQuery queryResult = TzClient.Manager.ProcessQuery( query )) {
					if( queryResult.Result != TzCommandError.Success ) {
						args.Cancel	= true;
					}
				}
			}
		}

		/// <summary>Called before delete rows</summary>
		/// <param name="args">arguments which can be canceled</param>
		/// <param name="rows">rows to delete</param>
		public override void DeleteRows( GridRowsEventArgs args, TzRow[] rows ) {
			// IDs are collected so they are removed from the map only after the server confirms
			// the delete.
			ArrayList rfIDs = new ArrayList();
			using( TzQuery query = new TzQuery( this, TzCommand.DeleteReminderFee )) {
				DataTable data   = query.DS.Tables.Add( "ReminderFee" );
				data.Columns.Add( "reminderFeeID", typeof( int ));

				foreach( TzRow row in rows ) {
					TzReminderFeeInfo rfInfo = row.Tag as TzReminderFeeInfo;
					DataRow dataRow  = data.NewRow();
					dataRow["reminderFeeID"] = rfInfo.ID.IntValue;
					rfIDs.Add( rfInfo.ID.IntValue );
					data.Rows.Add( dataRow );
				}
				using( TzQuery queryResult = TzClient.Manager.ProcessQuery( query )) {
					if( queryResult.Result != TzCommandError.Success ) {
						args.Cancel	= true;
					}
					else {
						// Remove the deleted reminder fee IDs
						foreach( int reminderFeeID in rfIDs ) {
							if( ht_reminderIDs.Contains( reminderFeeID ))
								ht_reminderIDs.Remove( reminderFeeID );
						}

						// Get the new order for the remaining reminder IDs
						data	= queryResult.DS.Tables["ReminderFee"];
						// Each returned row gives a remaining fee's new level. An ID missing from
						// the map makes the cast null, and the assignment throws.
						foreach( DataRow dr in data.Rows ) {
							TzReminderFeeInfo rfInfo = new TzReminderFeeInfo();
							rfInfo.Import( data, dr );
							( ht_reminderIDs[rfInfo.ID.IntValue] as TzRow )["order"].Value = rfInfo["dayorder"].IntValue;
						}
					}
				}
			}
			// base.DeleteRows runs even when the delete was cancelled.
			base.DeleteRows( args, rows );
		}

		protected override void OnSelectedRowChanged( TzRow row ) {
			// The new-row and search rows carry no info object, so they, like no selection, clear
			// the pane.
			if( row != null && row != Grid.RowNew && row != Grid.RowSearch ) {
				TzReminderFeeInfo info = row.Tag as TzReminderFeeInfo;
				Pane.Caption = "Level " + info["dayorder"].StringTrimValue;
				Pane.Items["Selected Data"].SubItems["level_no"].Value = info["dayorder"].StringTrimValue;
				Pane.Items["Selected Data"].SubItems["Days overdue since last reminder ... Days"].Value  = info["days"].StringTrimValue;
				Pane.Items["Selected Data"].SubItems["Applicable Fee"].Value   = info["fee"].StringTrimValue;
			}
			else {
				Pane.Caption = "";
				Pane.Items["Selected Data"].SubItems["level_no"].Value = ""; 
				Pane.Items["Selected Data"].SubItems["Days overdue since last reminder ... Days"].Value  = "";
				Pane.Items["Selected Data"].SubItems["Applicable Fee"].Value   = "";
			}
			// Recomputed on each selection change so the template level follows inserts and
			// deletes.
			UpdateOrderValue();
		}

		private void UpdateOrderValue() {
			// On an empty grid, maxOrder stays 0 and the template gets level 1.
			int maxOrder = 0;
			foreach( TzRow row in Grid.Rows ) {
				if( row["order"].IntValue > maxOrder )
					maxOrder	= row["order"].IntValue;
			}
			Grid.RowNew["order"].Value = maxOrder + 1;
		}
	}
}
