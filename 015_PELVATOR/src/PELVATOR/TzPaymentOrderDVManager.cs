/*
 * Lists payment orders in a grid and keeps the grid in step with the network client. Rows come
 * from the CustomPaymentOrderGetDataView query. GetGridRows turns each returned DataRow into a
 * TzPaymentOrderDataRow stored in the grid row's Tag, and ShowProperties, GetRowsToRemove,
 * DeleteRows and the sync menu all read it back from there. InitControl subscribes to the client's
 * save and sync notifications and DoneControl removes them, so the two must run as a pair. The
 * payables subclass defines the columns whose names GetGridRows fills, and adds menu entries for
 * generating and synchronizing orders.
 */
using IxtaVik;
using PelriDor;
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using SelviRel;

namespace PelvaTor
{
    /// <summary>
    /// Abstract base with the behavior shared by payment order views; derived classes fix the data
    /// view kind and define the column schema.
    /// </summary>
    public abstract class TzPaymentOrderDVManager : TzTransactionDVManager
    {
        public TzPaymentOrderDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode) : base(ui, dvEnum, mode) 
        {
        }

        /// <summary>
        /// Only this constructor clears OnClientChangedMethod; the three-argument constructor
        /// leaves whatever the base set.
        /// </summary>
        public TzPaymentOrderDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode, TzDVStateEnum initState) : base(ui, dvEnum, mode, initState)
        {
            OnClientChangedMethod = null;
        }

        protected override string TableDataName => "PaymentOrder";

        public override bool HandleClientChangedInNavPane => false;

        protected override void InitControl(bool autoGetDataView)
        {
            // useLast is cleared before base.InitControl runs, so that call already sees it as
            // false.
            useLast = false;
            base.InitControl(autoGetDataView);

            // When netClient is null, nothing is subscribed and saves or syncs elsewhere do not
            // refresh this view.
            if (netClient != null)
            {
                // Save and sync notifications share one handler, since either one means the listed
                // orders may have changed and the response is the same: reload the view.
                netClient.OnSavePaymentOrder += Manager_OnSavePaymentOrder;
                netClient.OnSyncPaymentOrder += Manager_OnSavePaymentOrder;
            }
        }

        protected override void DoneControl()
        {
            // Unsubscribing here mirrors InitControl; without it the client would keep calling
            // this manager's handler after the control is done.
            if (netClient != null)
            {
                netClient.OnSavePaymentOrder -= Manager_OnSavePaymentOrder;
                netClient.OnSyncPaymentOrder -= Manager_OnSavePaymentOrder;
            }
            base.DoneControl();
        }

        protected override void InitGrid()
        {
            base.InitGrid();
            // Users cannot type in new rows. ReadOnly is false at grid level, but every column the
            // payables schema adds sets AllowEdit false.
            Grid.CanAddNewRow = false;
            Grid.ReadOnly = false;

            Grid.DeleteMessage = "Delete Payment order ?";
            Grid.DeleteMessageID = 47374;
            Grid.MenuItemDeleteID = 47375;
        }

        public override void InitDVState()
        {
            // Sets the state directly to InitCustom and does not call the base implementation.
            DataView.State = TzDataViewState.InitCustom;
        }

        public override void ShowProperties()
        {
            // Nothing opens when no row is selected or the row has no order in its Tag, for
            // example before GetGridRows has filled the grid.
            TzRow row = Grid.SelectedRow;
            if (row == null || row.Tag == null) return;

            TzPaymentOrderDataRow orderRow = (TzPaymentOrderDataRow)row.Tag;
            // The order type is stored as an integer in the Type column and cast back to the enum,
            // so the order form receives both the kind and the GUID.
            TzPaymentOrderType paymentOrderType = (TzPaymentOrderType)orderRow[TzPaymentOrderFilter.Type].IntValue;
            GetPaymentOrder(paymentOrderType, orderRow.Guid);
        }

        public override TzQuery GetQuery()
        {
            return new TzQuery(this, TzCommand.CustomPaymentOrderGetDataView);
        }

        protected override ArrayList GetGridRows(DataTable dt, ref TzRow foundRow)
        {
            ArrayList rows = new ArrayList();
            TzPaymentOrderDataRow row;

            // Each DataRow is imported into a fresh TzPaymentOrderDataRow kept in the Tag, and its
            // values are copied into cells keyed by the column names given in InitSchema.
            foreach (DataRow dr in dt.Rows)
            {
                row = new TzPaymentOrderDataRow();

                row.Import(dr, false);
                TzRow gr = Grid.NewRow();
                gr.Tag = row;

                gr["orderNum"].Value = row["orderNum"].StringTrimValue;
                gr["sendDate"].Value = row["sendDate"].DateTimeValue;

                // An order whose sendDate equals the smallest SQL datetime gets its send date cell
                // hidden, instead of showing that minimum as a real date.
                if (row["sendDate"].DateTimeValue == SqlDateTime.MinValue.Value)
                    gr["sendDate"].Visible = false;

                gr["creationDate"].Value = row["creationDate"].DateTimeValue;
                gr["orderType"].Value = TzLocalization.GetEnumText((TzPaymentOrderType)row["orderType"].IntValue);
                gr["userName"].Value = row["userName"].StringTrimValue;
                gr["text"].Value = row["text"].StringTrimValue;
                gr["invoiceCount"].Value = row["invoiceCount"].IntValue;
                gr["totalAmount"].Value = row["totalAmount"].DecimalValue;
                // The stored state integer is turned into display text by TzPaymentOrderHelper;
                // its color is derived from the same integer.
                gr["state"].Value = TzPaymentOrderHelper.GetOrderState(row["state"].IntValue);
                gr["state"].ForeColor = row["state"].IntValue.GetOrderStateColor();
                gr["bankMessage"].Value = TzPaymentOrderHelper.GetOrderBankMessageText(row["bankMessage"].StringTrimValue);
                // The bank message is colored by the order's state value, not by its own text, so
                // it always matches the state cell's color.
                gr["bankMessage"].ForeColor = row["state"].IntValue.GetOrderStateColor();
                rows.Add(gr);
            }
            return rows;
        }

        protected override ArrayList GetRowsToRemove()
        {
            ArrayList rows = new ArrayList();

            // GetLastEntriesList is searched for each order's GUID. A grid row is marked for
            // removal when IndexOf finds it, that is, when the result is anything other than -1.
            ArrayList le = DataView.GetLastEntriesList();

            foreach (TzRow gr in Grid.Rows)
            {
                TzPaymentOrderDataRow r = (TzPaymentOrderDataRow)gr.Tag;

                if (le.IndexOf(r.Guid) != -1)
                {
                    rows.Add(gr);
                }
            }
            return rows;
        }

        public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
        {
            // IDs are collected from Grid.SelectedRows rather than from the rows argument.
            List<Guid> paymentOrderIds = new List<Guid>();

            foreach (TzRow row in Grid.SelectedRows)
            {
                TzPaymentOrderDataRow order = (TzPaymentOrderDataRow)row.Tag;
                paymentOrderIds.Add(order.Guid);
            }

            // With no selected orders the delete is cancelled and no query is sent.
            if (paymentOrderIds.Count == 0)
            {
                args.Cancel = true;
                return;
            }

            // The IDs travel as a one-column PaymentOrder table in the query's data set, one row
            // per order; three selected orders give three rows.
            using (TzQuery q = new TzQuery(this, TzCommand.CustomPaymentOrderDelete))
            {
                DataTable dt = q.DS.Tables.Add("PaymentOrder");
                dt.Columns.Add("paymentOrderID", typeof(Guid));

                foreach (var id in paymentOrderIds)
                {
                    dt.Rows.Add(id);
                }

                using (TzQuery query = TzClient.Manager.ProcessQuery(q))
                {
                    // Any result other than NoError sets Cancel. base.DeleteRows is still called
                    // and receives args with that flag.
                    if (query.Result != TzCommandError.NoError)
                    {
                        args.Cancel = true;
                    }
                }
            }

            base.DeleteRows(args, rows);
        }

        /// <summary>
        /// Opening and generating orders both go through netClient.FormPaymentOrder, so both
        /// require netClient to be set.
        /// </summary>
        private void GetPaymentOrder(TzPaymentOrderType paymentOrderType, Guid paymentOrderID)
        {
            netClient.FormPaymentOrder.GetPaymentOrder(paymentOrderType, paymentOrderID);
        }


        public void GeneratePaymentOrder(TzPaymentOrderType paymentOrderType)
        {
            netClient.FormPaymentOrder.Show(paymentOrderType);
        }


        #region Eventhandlers

        private void grid_Properties(object sender, System.EventArgs args)
        {
            ShowProperties();
        }

        private void Manager_OnSavePaymentOrder(TzQuery query)
        {
            // Client notifications may arrive on another thread; Invoke moves GetDataView(false)
            // onto the grid's thread when needed, otherwise the call runs directly.
            if (Grid != null && Grid.InvokeRequired)
            {
                Grid.Invoke(new Action<bool>(GetDataView), false);
            }
            else
                GetDataView(false);
        }
        #endregion
    }

    /// <summary>
    /// Payables variant: fixes the view kind to PayablesPaymentOrder and defines its columns and
    /// context menu.
    /// </summary>
    public class TzPayablesPaymentOrderDVManager : TzPaymentOrderDVManager
    {
        public TzPayablesPaymentOrderDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.PayablesPaymentOrder, mode) 
        {
        }

        public TzPayablesPaymentOrderDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState) : base(ui, TzDataViewEnum.PayablesPaymentOrder, mode, initState) 
        {
        }

        protected override int StaticViewLocalizationFID => 520136;

        protected override void InitGrid()
        {
            base.InitGrid();

            // Both entries are enabled for multi-row selections. Generate opens the order form
            // with PayablePAIN001, and Synchronize passes the selected orders' GUIDs to
            // BankCommunicatorForm.
            TzMenuItem item = new TzMenuItem("Generate PAIN001", OnGeneratePAIN001_Click);
            item.TextID = 47361;
            TzMenuItem item2 = new TzMenuItem("Synchronize", OnSyncronize_Click);
            item2.TextID = 47362;
            Grid.AddMenuItem(item, TzContextMenuItemEnabled.MultiRow, null);
            Grid.AddMenuItem(item2, TzContextMenuItemEnabled.MultiRow, null);
        }

        protected override void InitSchema()
        {
            base.InitSchema();

            TzColumn col;
            //***********************************************************************
            TzGridNumberEdit onlyDigitsBox = new TzGridNumberEdit();
            onlyDigitsBox.InputType = TzInputType.PositiveInteger;

            // Column names here must match the cell keys written in GetGridRows, such as orderNum
            // and sendDate.
            col = new TzColumn("orderNum", "Order#");
            col.EditControl = onlyDigitsBox;
            col.TextAlign = HorizontalAlignment.Right;
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47363;
            Schema.Add(TzPayablesPaymentOrderDataView.OrderNum, col);
            //***********************************************************************

            //***********************************************************************
            TzGridDatePicker datePicker = new TzGridDatePicker();

            col = new TzColumn("sendDate", "Send date");
            col.EditControl = datePicker;
            col.TextAlign = HorizontalAlignment.Right;
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47372;
            Schema.Add(TzPayablesPaymentOrderDataView.SendDate, col);
            //***********************************************************************

            col = new TzColumn("state", "State");
            col.Width = 80;
            col.AllowEdit = false;
            // State cannot be filtered; its cells hold the text from TzPaymentOrderHelper rather
            // than the raw integer.
            col.AllowFiltering = false;
            col.CaptionID = 47365;
            Schema.Add(TzPayablesPaymentOrderDataView.State, col);

            //***********************************************************************

            col = new TzColumn("orderType", "Order Type");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47366;
            Schema.Add(TzPayablesPaymentOrderDataView.OrderType, col);
            //***********************************************************************

            col = new TzColumn("userName", "User Name");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47367;
            Schema.Add(TzPayablesPaymentOrderDataView.UserName, col);

            //***********************************************************************

            col = new TzColumn("text", "Text");
            col.Width = 100;
            col.AllowEdit = false;
            col.CaptionID = 47368;
            Schema.Add(TzPayablesPaymentOrderDataView.Text, col);
            //***********************************************************************

            //***********************************************************************

            TzGridNumberEdit onlyDigitsBox2 = new TzGridNumberEdit();
            onlyDigitsBox2.InputType = TzInputType.PositiveInteger;

            col = new TzColumn("invoiceCount", "Invoices");
            col.EditControl = onlyDigitsBox2;
            col.TextAlign = HorizontalAlignment.Right;
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47369;
            Schema.Add(TzPayablesPaymentOrderDataView.InvoiceCount, col);

            //***********************************************************************
            TzGridNumberEdit onlyDigitsBoxWithDecimals = new TzGridNumberEdit();
            onlyDigitsBoxWithDecimals.InputType = TzInputType.Amount;

            col = new TzColumn("totalAmount", "Total Amount");
            col.EditControl = onlyDigitsBoxWithDecimals;
            col.TextAlign = HorizontalAlignment.Right;
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47370;
            Schema.Add(TzPayablesPaymentOrderDataView.TotalAmount, col);
            //***********************************************************************

            col = new TzColumn("bankMessage", "Bank Message");
            col.Width = 100;
            col.AllowEdit = false;
            col.CaptionID = 47371;
            Schema.Add(TzPayablesPaymentOrderDataView.bankMessage, col);

            //***********************************************************************
            datePicker = new TzGridDatePicker();

            col = new TzColumn("creationDate", "Creation date");
            col.EditControl = datePicker;
            col.TextAlign = HorizontalAlignment.Right;
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 47373;
            Schema.Add(TzPayablesPaymentOrderDataView.Date, col);
            //***********************************************************************
        }

        private void OnGeneratePAIN001_Click(object sender, EventArgs e)
        {
            GeneratePaymentOrder(TzPaymentOrderType.PayablePAIN001);
        }

        private async void OnSyncronize_Click(object sender, EventArgs e)
        {
            if (Grid.SelectedRow != null)
            {
                // The GUID of every selected row is gathered, not just the focused one; the
                // SelectedRow check only skips the work when nothing is selected.
                List<Guid> guids = new List<Guid>();
                foreach (TzRow selected in Grid.SelectedRows)
                {
                    var row = selected.Tag as TzDataRow;
                    guids.Add((Guid)row?[TzPaymentOrderFilter.Guid].GuidValue);
                }
                // Awaiting keeps the UI thread responsive while the orders sync; the grid is
                // passed along with the IDs.
                await BankCommunicatorForm.SyncOrders(guids, Grid);
            }
        }
    }
}
