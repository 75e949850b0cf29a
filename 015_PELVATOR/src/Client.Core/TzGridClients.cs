/*
 * Shows every client returned by the select-clients query in a read-only, filterable and
 * searchable grid, and marks the row of the client the manager currently holds as selected.
 * GetClients rebuilds all rows, and FillRow copies one imported Client into one row, remembering
 * its GUID. Event handlers registered in InitControl, and removed in DoneControl, call GetClients
 * again after a client is saved, deleted or imported, or after the current client changes to one
 * the grid has not loaded. The context menu and double-click hand the selected row's Client to the
 * manager for properties, new, set-current and clone actions. Deleting rows first shows a
 * confirmation dialog, then asks the manager to delete those clients.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using PelvaTor.Properties;

using PelriDor;

using DradaVel;

using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Client list grid. Each row keeps its Client object in Tag, and every action on the grid
    /// reads the client from there.
    /// </summary>
    public class TzGridClients : TzGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Context menu items built in InitControl. Each one handles its own click.
        /// </summary>
        private TzMenuItem mi_New;
        private TzMenuItem mi_Properties;

        private TzMenuItem mi_SetClient;
        private TzMenuItem mi_Clone;

        // For fast check if client is deleted or new
        private HashSet<Guid> hashClientGuids = new HashSet<Guid>();

        /// <summary>
        /// Captured once in InitControl. It is the object whose events are unsubscribed in
        /// DoneControl, and the one every later action calls.
        /// </summary>
        private TzClient manager = null;

        public TzGridClients()
        {
        }

        /// <summary>
        /// Builds the columns, search row and context menu, and subscribes to client events. Rows
        /// are loaded only when GetClients is called.
        /// </summary>
        protected override void InitControl()
        {
            // The base setup runs first, before the filtering, search and new-row flags are set
            // here.
            base.InitControl();

            AllowFiltering = true;
            CanSearch = true;
            CanAddNewRow = false;

            // When no manager exists, no events are hooked, so the grid never reloads on its own.
            // The later actions and FillRow still use this field.
            manager = TzClient.Manager;

            if (manager != null)
            {
                TzClient.AfterChangeClient += new EventHandler(TzClient_ClientChanged);
                manager.OnDeleteClient += new QueryEventHandler(OnSaveDeleteClient);
                manager.OnSaveClient += new QueryEventHandler(OnSaveDeleteClient);
                TzClient.Instance.QueryProcessed += new QueryEventHandler(instance_QueryProcessed);
            }

            TzColumn col;

            // Each column's key must match the key FillRow writes for that cell. Visible columns
            // come first. Columns marked Visible = false exist but are hidden.
            col = new TzColumn("code", "Client#");
            col.Width = 50;
            col.AllowEdit = false;
            col.CaptionID = 3000;
            this.Columns.Add(col);

            col = new TzColumn("name", "Name");
            col.Width = 130;
            col.AllowEdit = false;
            col.CaptionID = 3001;
            this.Columns.Add(col);

            col = new TzColumn("currencyCode", "Curr.");
            col.Width = 30;
            col.AllowEdit = false;
            col.CaptionID = 3004;
            this.Columns.Add(col);

            col = new TzColumn("countryCode", "Country");
            col.Width = 70;
            col.AllowEdit = false;
            col.CaptionID = 3002;
            this.Columns.Add(col);

            col = new TzColumn("zip", "ZIP");
            col.Width = 50;
            col.AllowEdit = false;
            col.CaptionID = 3006;
            this.Columns.Add(col);

            col = new TzColumn("city", "City");
            col.Width = 70;
            col.AllowEdit = false;
            col.CaptionID = 3005;
            this.Columns.Add(col);

            col = new TzColumn("vatNumber", "VAT Num.");
            col.Width = 60;
            col.AllowEdit = false;
            col.CaptionID = 3011;
            this.Columns.Add(col);

            // Boolean columns get a checkbox editor and timestamp columns get a date picker, so
            // FillRow's bool and DateTime values display in those forms.
            TzGridCheckBox vatRequiredCheckBox = new TzGridCheckBox();
            col = new TzColumn("vatRequired", "VAT Required");
            col.Width = 60;
            col.AllowEdit = false;
            col.EditControl = vatRequiredCheckBox;
            col.CaptionID = 3012;
            this.Columns.Add(col);

            TzGridCheckBox vatSimplefiedCheckBox = new TzGridCheckBox();
            col = new TzColumn("vatSimplefied", "VAT Simplefied");
            col.Width = 60;
            col.AllowEdit = false;
            col.EditControl = vatSimplefiedCheckBox;
            col.CaptionID = 3013;
            this.Columns.Add(col);

            col = new TzColumn("locXMLBackupState", "Include in Backup");
            col.Width = 100;
            col.AllowEdit = false;
            col.CaptionID = 3440;
            this.Columns.Add(col);

            TzGridDatePicker backupTSDatePicker = new TzGridDatePicker();
            col = new TzColumn("backupTS", "Backup TS");
            col.Width = 70;
            col.AllowEdit = false;
            col.EditControl = backupTSDatePicker;
            col.CaptionID = 3017;
            this.Columns.Add(col);

            TzGridDatePicker lastTimestampDatePicker = new TzGridDatePicker();
            col = new TzColumn("lastTimestamp", "Last Timestamp");
            col.Width = 70;
            col.AllowEdit = false;
            col.EditControl = lastTimestampDatePicker;
            col.CaptionID = 3018;
            this.Columns.Add(col);

            col = new TzColumn("languageCode", "Language");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 3003;
            col.Visible = false;
            this.Columns.Add(col);

            col = new TzColumn("street", "Address");
            col.Width = 180;
            col.AllowEdit = false;
            col.CaptionID = 3007;
            col.Visible = false;
            this.Columns.Add(col);

            col = new TzColumn("telephone", "Telephone");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 3008;
            col.Visible = false;
            this.Columns.Add(col);

            col = new TzColumn("person", "Person");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 3009;
            col.Visible = false;
            this.Columns.Add(col);

            col = new TzColumn("remarks", "Remarks");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 3010;
            col.Visible = false;
            this.Columns.Add(col);

            TzGridCheckBox isTemplateCheckBox = new TzGridCheckBox();
            col = new TzColumn("isTemplate", "Is Template");
            col.Width = 90;
            col.AllowEdit = false;
            col.Visible = false;
            col.EditControl = isTemplateCheckBox;
            col.CaptionID = 3016;
            this.Columns.Add(col);

            TzGridDatePicker modifyDatePicker = new TzGridDatePicker();
            col = new TzColumn("modifyDate", "ModifyDate");
            col.Width = 80;
            col.EditControl = modifyDatePicker;
            col.CaptionID = 3071;
            col.Visible = false;
            col.AllowEdit = false;
            this.Columns.Add(col);

            col = new TzColumn("userName", "UserName");
            col.Width = 80;
            col.CaptionID = 3072;
            col.Visible = false;
            col.AllowEdit = false;
            this.Columns.Add(col);

            col = new TzColumn("buildNumber", "Build#");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 3075;
            col.Visible = false;
            this.Columns.Add(col);

            TzGridDatePicker creationDatePicker = new TzGridDatePicker();
            col = new TzColumn("creationDate", "Creation Date");
            col.Width = 70;
            col.AllowEdit = false;
            col.EditControl = creationDatePicker;
            col.CaptionID = 3076;
            this.Columns.Add(col);

            col = new TzColumn("db", "DB");
            col.Width = 160;
            col.CaptionID = 3079;
            col.Visible = false;
            col.AllowEdit = false;
            this.Columns.Add(col);

            // These three columns take their header text from TzLocalization directly instead of a
            // CaptionID.
            col = new TzColumn("uid", TzLocalization.Localize("ID_UID"));
            col.Width = 80;
            col.CaptionID = 0;
            col.Visible = false;
            col.AllowEdit = false;
            this.Columns.Add(col);

            col = new TzColumn("lei", TzLocalization.Localize("ID_LEI"));
            col.Width = 120;
            col.CaptionID = 0;
            col.Visible = false;
            col.AllowEdit = false;
            this.Columns.Add(col);

            TzGridCheckBox baWarningCheckBox = new TzGridCheckBox();
            col = new TzColumn("baWarning", TzLocalization.Localize("ID_HAS_BA_WARNINGS"));
            col.Width = 90;
            col.AllowEdit = false;
            col.Visible = false;
            col.EditControl = baWarningCheckBox;
            Columns.Add(col);

            TzGridCheckBox ebicsWarningCheckBox = new TzGridCheckBox();
            col = new TzColumn("ebicsWarning", TzLocalization.Localize("ID_HAS_EBICS_WARNINGS"));
            col.Width = 90;
            col.AllowEdit = false;
            col.Visible = false;
            col.EditControl = ebicsWarningCheckBox;
            Columns.Add(col);

            TzGridCheckBox pmWarningCheckBox = new TzGridCheckBox();
            col = new TzColumn("pmWarning", TzLocalization.Localize("ID_HAS_PM_WARNINGS"));
            col.Width = 90;
            col.AllowEdit = false;
            col.Visible = false;
            col.EditControl = pmWarningCheckBox;
            Columns.Add(col);

            // Initial sort is by client name. 3021 is assigned to MenuItemDeleteID, as the other
            // menu texts use numeric IDs.
            Sort("name");
            MenuItemDeleteID = 3021;

            // Makes every column's cell in the search row editable, so any column, hidden ones
            // included, can be searched.
            foreach (TzColumn columnSearch in Columns)
            {
                RowSearch[columnSearch].Editable = true;
            }

            // Add Context menu (self-handling)
            mi_New = new TzMenuItem("New", mi_New_OnClick);
            mi_New.TextID = 3019;
            // Icons are read from resources embedded in this assembly. A wrong resource name makes
            // GetManifestResourceStream return null, and the Bitmap constructor then throws.
            mi_New.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp"));

            mi_Properties = new TzMenuItem("Properties", mi_Properties_OnClick);
            mi_Properties.TextID = 3020;
            mi_Properties.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico"));

            mi_SetClient = new TzMenuItem("Set Client", mi_SetClient_OnClick);
            mi_SetClient.TextID = 3022;

            mi_Clone = new TzMenuItem("Clone Client", mi_CloneClient_OnClick);
            mi_Clone.TextID = 3023;

            // Properties, Set Client and Clone need exactly one row. New is always available.
            AddMenuItem(mi_Properties, TzContextMenuItemEnabled.ENABLED_WHEN_ONE_ROW, null);
            AddMenuItem(mi_New, TzContextMenuItemEnabled.ALWAYS_ENABLED, null);

            AddMenuItemToBottom(mi_SetClient, TzContextMenuItemEnabled.ENABLED_WHEN_ONE_ROW, true);
            AddMenuItemToBottom(mi_Clone, TzContextMenuItemEnabled.ENABLED_WHEN_ONE_ROW, true);
        }

        /// <summary>
        /// Reverses the subscriptions made in InitControl. Removing a freshly created delegate
        /// works because delegates compare equal when their target and method match.
        /// </summary>
        protected override void DoneControl()
        {
            base.DoneControl();

            if (manager != null)
            {
                TzClient.AfterChangeClient -= new EventHandler(TzClient_ClientChanged);
                manager.OnDeleteClient -= new QueryEventHandler(OnSaveDeleteClient);
                manager.OnSaveClient -= new QueryEventHandler(OnSaveDeleteClient);
                TzClient.Instance.QueryProcessed -= new QueryEventHandler(instance_QueryProcessed);
            }
        }

        // Return true if client matches current client
        private bool FillRow(TzRow gridRow, Client clientInfo)
        {
            // Every loaded GUID goes into the set, so TzClient_ClientChanged can tell whether the
            // newly current client is already listed.
            hashClientGuids.Add(clientInfo.GUID);

            // Tag holds the Client itself. ShowProperties, the menu handlers and the delete path
            // all read it back from here.
            gridRow.Tag = clientInfo;
            gridRow["code"].Value = clientInfo[TzClientFilter.Client_Code_5].StringTrimValue;
            gridRow["name"].Value = clientInfo[TzClientFilter.Client_Name_15].StringTrimValue;

            gridRow["countryCode"].Value = clientInfo[TzClientFrnFilter.Country_Code].StringTrimValue;
            gridRow["languageCode"].Value = clientInfo[TzClientFrnFilter.Language_Code_2].StringTrimValue;
            gridRow["currencyCode"].Value = clientInfo[TzClientFrnFilter.Currency_Code_3].StringTrimValue;

            gridRow["city"].Value = clientInfo[TzClientFilter.City].StringTrimValue;
            gridRow["zip"].Value = clientInfo[TzClientFilter.ZIP].StringTrimValue;
            gridRow["street"].Value = clientInfo[TzClientFilter.Street_1].StringTrimValue;
            gridRow["telephone"].Value = clientInfo[TzClientFilter.Phone].StringTrimValue;
            gridRow["person"].Value = clientInfo[TzClientFilter.Contact_Person].StringTrimValue;

            gridRow["remarks"].Value = clientInfo[TzClientFilter.RemarkString].StringTrimValue;

            gridRow["vatNumber"].Value = clientInfo[TzClientFilter.VAT_No].StringTrimValue;

            // Boolean flags fill the checkbox columns, and DateTime values fill the date-picker
            // columns.
            gridRow["vatRequired"].Value = clientInfo[TzClientFilter.VAT_Warning].BooleanValue;
            gridRow["vatSimplefied"].Value = clientInfo[TzClientFilter.VAT_Simplyfied].BooleanValue;

            gridRow["backupTS"].Value = clientInfo[TzClientFilter.BackupTS].DateTimeValue;
            gridRow["lastTimestamp"].Value = clientInfo[TzClientFilter.Timestamp].DateTimeValue;

            gridRow["isTemplate"].Value = clientInfo[TzClientFilter.IsTemplate].BooleanValue;

            gridRow["modifyDate"].Value = clientInfo[TzClientFilter.ModifyDate].DateTimeValue;
            gridRow["userName"].Value = clientInfo[TzClientFrnFilter.UserName].StringValue;
            gridRow["creationDate"].Value = clientInfo[TzClientFilter.CreateDate].DateTimeValue;

            // The db column shows the value the client carries under CFM_Grd_Name_1.
            gridRow["db"].Value = clientInfo[TzClientFrnFilter.CFM_Grd_Name_1].StringTrimValue;
            // uid, lei: beim Mandanten keine Spalte (014 Obbenix.sql: nur bei der Partei), die Spalten bleiben leer
            gridRow["uid"].Value = String.Empty;
            gridRow["lei"].Value = String.Empty;
            // evaluation of client warnings
            gridRow["baWarning"].Value = clientInfo[TzClientFrnFilter.BankAccountWarning].BooleanValue;
            gridRow["ebicsWarning"].Value = clientInfo[TzClientFrnFilter.EBICSUserWarning].BooleanValue;
            gridRow["pmWarning"].Value = clientInfo[TzClientFrnFilter.PaymentWarning].BooleanValue;

            // BackupAuto is stored as an int. It is cast to TzXMLBackupState and shown as
            // localized enum text, not as a number.
            gridRow["locXMLBackupState"].Value = TzLocalization.GetEnumText((TzXMLBackupState)clientInfo[TzClientFilter.BackupAuto].IntValue, false);

            // Dates at or below SqlDateTime.MinValue (1 Jan 1753, SQL Server's lowest datetime)
            // are treated as unset, and only that cell is hidden. The column stays visible for
            // other rows.
            if (gridRow["backupTS"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                gridRow["backupTS"].Visible = false;
            }

            if (gridRow["lastTimestamp"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                gridRow["lastTimestamp"].Visible = false;
            }

            if (gridRow["creationDate"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                gridRow["creationDate"].Visible = false;
            }

            // A build number equal to TzVersion.MinVersion as text is treated as unset and its
            // cell is hidden, the same way as the dates above.
            gridRow["buildNumber"].Value = clientInfo[TzClientFilter.BuildNumber].StringTrimValue;

            if (gridRow["buildNumber"].StringTrimValue == TzVersion.MinVersion.ToString())
            {
                gridRow["buildNumber"].Visible = false;
            }

            // True only for the client the manager holds as current. GetClients selects the row
            // for which this is true.
            return clientInfo.GUID == manager.Client.GUID;
        }

        /// <summary>
        /// Reloads the whole grid from the database and reselects the current client. It runs on F5
        /// and from the save, delete, import and client-change handlers.
        /// </summary>
        public void GetClients()
        {
            // The GUID set is cleared before the reload so it matches only the rows about to be
            // filled.
            hashClientGuids.Clear();

            // BeginUpdate and the EndUpdate in finally bracket the rebuild, so EndUpdate runs even
            // on the early return or an exception.
            BeginUpdate();

            try
            {
                // Old rows are removed before the query runs. A failed query therefore leaves the
                // grid empty, not showing stale data.
                Rows.Clear();
                using (TzQuery query = new TzQuery(this, TzCommand.Select_Clients))
                using (TzQuery queryProcessed = TzClient.Manager.ProcessQuery(query))
                {
                    // Filtering is switched off before the rows are repopulated.
                    FilterDisable();

                    if (queryProcessed.Result != TzCommandError.NO_ERROR)
                    {
                        return;
                    }

                    // The result set is read from the DataTable named "Client".
                    DataTable table = queryProcessed.DS.Tables["Client"];

                    TzRow selectedRow = null;
                    List<TzRow> rows = new List<TzRow>();

                    bool vatWarning = false;
                    bool ebicsWarning = false;
                    bool paymentWarning = false;

                    // Rows are built into a local list and added with one AddRange, not one at a
                    // time.
                    foreach (DataRow dataRow in table.Rows)
                    {
                        TzRow gridRow = NewRow() as TzRow;

                        Client clientInfo = new Client();

                        // Each DataRow becomes a new Client object. FillRow then copies it into
                        // the grid row and reports whether it is the current client.
                        clientInfo.Import(dataRow, false);
                        // If more than one row matched the current client, the last match would be
                        // selected. If none matches, SelectedRow ends up null.
                        if (FillRow(gridRow, clientInfo))
                        {
                            selectedRow = gridRow;
                        }
                        rows.Add(gridRow);

                        vatWarning |= clientInfo[TzClientFrnFilter.BankAccountWarning].BooleanValue;
                        ebicsWarning |= clientInfo[TzClientFrnFilter.EBICSUserWarning].BooleanValue;
                        paymentWarning |= clientInfo[TzClientFrnFilter.PaymentWarning].BooleanValue;
                    }

                    Rows.AddRange(rows);

                    SelectedRow = selectedRow;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Opens the manager's properties dialog for the selected row's client, with
        /// ClientAction.NONE and the form hosting the grid as owner. It does nothing when no row is
        /// selected or the row has no Tag.
        /// </summary>
        public void ShowProperties()
        {
            TzRow row = SelectedRow as TzRow;

            if (row == null)
            {
                return;
            }

            // The as cast yields null if Tag is not a Client. The check below tests only that Tag
            // is not null.
            Client clientInfo = row.Tag as Client;

            if (row != null && row.Tag != null)
            {
                manager.ClientProperties(FindForm(), ClientAction.NONE, clientInfo, null);
            }
        }

        /// <summary>
        /// F5 reloads the list and returns true, so the key does not reach the base handling. All
        /// other keys go to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                this.GetClients();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Returns true for every request without looking at args. The confirmation the user sees
        /// comes from TzFormDeleteClient in OnBeforeRowsDeleted.
        /// </summary>
        public override bool OnShowDeleteMessage(GridDeleteMessageEventArgs args)
        {
            return true;
        }

        protected override void OnMouseDoubleClicked(object sender, EventArgs args)
        {
            this.ShowProperties();
        }

        /// <summary>
        /// Runs before rows leave the grid. Setting args.Cancel keeps them when the user declines
        /// or the deletion fails.
        /// </summary>
        protected override void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            bool deleteArchive = false;

            // All rows being deleted are listed in one dialog. Declining it cancels the whole
            // delete, and OK also gives the archive choice.
            using (TzFormDeleteClient formDeleteClient = new TzFormDeleteClient())
            {
                foreach (TzRow row in rows)
                {
                    formDeleteClient.Clients.Add(row.Tag as TzDataRow);
                }

                if (formDeleteClient.ShowDialog(this) == DialogResult.OK)
                {
                    deleteArchive = formDeleteClient.RemoveArchive;
                }
                else
                {
                    args.Cancel = true;
                }
            }

            // The manager is asked to delete only after the dialog was accepted. A result other
            // than NO_ERROR cancels the grid-side removal.
            if (!args.Cancel)
            {
                List<TzDataRow> clients = new List<TzDataRow>();

                foreach (TzRow row in rows)
                {
                    clients.Add(row.Tag as TzDataRow);
                }

                args.Cancel = (TzClient.Manager.DeleteClients(clients, deleteArchive) != TzCommandError.NO_ERROR);
            }

            // The base handler is called in every case, whether cancelled or not, with the final
            // Cancel state.
            base.OnBeforeRowsDeleted(args, rows);

            return;
        }

        /// <summary>
        /// Reacts to queries processed by TzClient.Instance, but reloads only after a successful
        /// client import.
        /// </summary>
        private void instance_QueryProcessed(TzQuery query)
        {
            if (query.Result == TzCommandError.NO_ERROR &&
                query.Cmd == TzCommand.Import_Client)
            {
                GetClients();
            }
        }

        /// <summary>
        /// Serves both OnSaveClient and OnDeleteClient. The grid reloads after every such event
        /// without looking at the query result.
        /// </summary>
        private void OnSaveDeleteClient(TzQuery query)
        {
            GetClients();
        }

        /// <summary>
        /// Creation is left entirely to the manager. The grid picks up a saved client through the
        /// OnSaveClient reload.
        /// </summary>
        private void mi_New_OnClick(object sender, EventArgs args)
        {
            manager.NewClient();
        }

        private void mi_Properties_OnClick(object sender, EventArgs args)
        {
            this.ShowProperties();
        }

        /// <summary>
        /// Makes the selected row's client the global current client. If Tag is not a Client, null
        /// is passed on.
        /// </summary>
        private void mi_SetClient_OnClick(object sender, EventArgs args)
        {
            TzRow row = SelectedRow as TzRow;

            if (row == null)
            {
                return;
            }

            Client client = row.Tag as Client;

            manager.SetGlobalClient(client);
        }

        /// <summary>
        /// Clones the selected client. On success the properties dialog opens for whichever row is
        /// selected once CloneClient returns, which may have changed if a reload ran during the
        /// call.
        /// </summary>
        private void mi_CloneClient_OnClick(object sender, EventArgs args)
        {
            TzRow row = SelectedRow as TzRow;

            if (row == null)
            {
                return;
            }

            Client client = row.Tag as Client;

            if (manager.CloneClient(client) == TzCommandError.NO_ERROR)
            {
                ShowProperties();
            }
        }

        /// <summary>
        /// Reloads only when the new current client's GUID is not among the loaded rows, for
        /// example a client added elsewhere. A switch to a listed client needs no reload.
        /// </summary>
        private void TzClient_ClientChanged(object sender, EventArgs e)
        {
            if (!hashClientGuids.Contains(manager.Client.GUID))
            {
                GetClients();
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
