/*
 * Runs the client list view. InitSchema defines the grid columns, and InitGrid builds a reading
 * pane with three groups plus the context-menu entries. FillData turns each row of the query's
 * "Client" table into a grid row. Every grid row keeps its imported TzClientDataRow in Tag, and
 * the pane, properties, set-client, clone and delete actions all read it back from there.
 * InitControl subscribes to netClient's save event and DoneControl removes the handler again, so a
 * save elsewhere reloads this list. Deleting takes two calls: OnShowDeleteMessage asks the user
 * and stores the archive choice in removeArchive, and DeleteRows then sends that choice to the
 * server.
 */
namespace PelvaTor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using PelriDor;
    using DradaVel;
    using IxtaVik;

    /// <summary>
    /// Enthält die Steuerungen eines TzClientDVMangers.
    /// </summary>
    public class TzClientDVManager : TzDataViewManager
    {
        #region Variables

        /// <summary>
        /// Context-menu entries created in InitGrid; each click handler works on the grid's
        /// currently selected row.
        /// </summary>
        private TzMenuItem mi_New;
        private TzMenuItem mi_Properties;
        private TzMenuItem mi_SetClient;
        private TzMenuItem mi_Clone;

        /// <summary>
        /// Archive choice from the delete dialog. It is written only when the user confirms with OK
        /// and is read by the following DeleteRows call, so a cancelled dialog leaves the value
        /// from the last confirmed one.
        /// </summary>
        private bool removeArchive;

        #endregion

        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="T:TzClientDVManager"/> Klasse.
        /// </summary>
        /// <param name="ui">Das User Interface.</param>
        /// <param name="mode">Der Modus in dem man den DataView anzeigen will</param>
        public TzClientDVManager(UI ui, TzDataViewMode mode)
            : base(ui, TzDataViewEnum.Client, mode, TzDVStateEnum.VisibleGrid, true, true, false)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialisierung des Managers zur Laufzeit.
        /// </summary>
        protected override void InitControl(bool autoGetDataView)
        {
            // Base initialization runs before the subscription below.
            base.InitControl(autoGetDataView);

            // With no netClient no handler is attached, so saves made elsewhere do not refresh
            // this list.
            if (this.netClient != null)
            {
                // After a client is saved, Manager_OnSaveClient reloads the list.
                this.netClient.OnSaveClient += new QueryEventHandler(this.Manager_OnSaveClient);
            }
        }

        /// <summary>
        /// Freigabe des Speichers der GUI.
        /// </summary>
        protected override void DoneControl()
        {
            if (this.netClient != null)
            {
                // A new delegate instance still removes the handler, because delegate equality
                // compares target and method. While subscribed, netClient holds a reference to
                // this manager.
                this.netClient.OnSaveClient -= new QueryEventHandler(this.Manager_OnSaveClient);
            }

            // Base cleanup runs last, the reverse of the order in InitControl.
            base.DoneControl();
        }

        /// <summary>
        /// Initialisiert das Grid.
        /// </summary>
        protected override void InitGrid()
        {
            base.InitGrid();

            // New clients come from the wizard behind mi_New, not from typing into an empty grid
            // row.
            this.Grid.CanAddNewRow = false;
            this.Grid.MenuItemDeleteID = 3021;

            #region Init Reading Pane

            // BeginUpdate/EndUpdate bracket the rebuild. Clearing first makes the three groups
            // below the only pane items.
            this.Pane.BeginUpdate();
            this.Pane.Items.Clear();

            this.Pane.ButtonOpenID = 3600;
            this.Pane.IsButtonVisible = true;

            // The groups sit side by side at y = 8. The first starts at x = 6 with width 260 and
            // ends at 266, the second starts at 286 and ends at 586, and the third starts at 606,
            // leaving a 20-pixel gap between groups.
            ReadingItem readingItem = new ReadingItem();
            readingItem.CaptionID = 3601;
            readingItem.Height = 168;
            readingItem.Location = new Point(6, 8);
            // Group names and subitem keys are the lookup keys UpdatePane uses, as in
            // Items["general_attributes"].SubItems["client_number"]. A rename here needs the same
            // change there.
            readingItem.Name = "general_attributes";
            readingItem.SubItems.Add(new ReadingSubItem("client_number", 3602));
            readingItem.SubItems.Add(new ReadingSubItem("name", 3603));
            readingItem.SubItems.Add(new ReadingSubItem("street", 3604));
            readingItem.SubItems.Add(new ReadingSubItem("zip_code", 3605));
            readingItem.SubItems.Add(new ReadingSubItem("city", 3606));
            readingItem.Width = 260;
            readingItem.WidthCaption = 50;

            ReadingItem readingItem2 = new ReadingItem();
            readingItem2.CaptionID = 3607;
            readingItem2.Height = 168;
            readingItem2.Location = new Point(286, 8);
            readingItem2.Name = "key_data";
            readingItem2.SubItems.Add(new ReadingSubItem("home_country", 3608));
            readingItem2.SubItems.Add(new ReadingSubItem("key_currency", 3609));
            readingItem2.SubItems.Add(new ReadingSubItem("client_language", 3610));
            readingItem2.SubItems.Add(new ReadingSubItem("contact", 3611));
            readingItem2.SubItems.Add(new ReadingSubItem("telephone", 3612));
            readingItem2.SubItems.Add(new ReadingSubItem("remarks", 3613));
            readingItem2.Width = 300;
            readingItem2.WidthCaption = 60;

            ReadingItem readingItem3 = new ReadingItem();
            readingItem3.CaptionID = 3614;
            readingItem3.Height = 208;
            readingItem3.Location = new Point(606, 8);
            readingItem3.Name = "tax_settings";
            readingItem3.SubItems.Add(new ReadingSubItem("vat_number", 3615));
            readingItem3.SubItems.Add(new ReadingSubItem("vat_required", 3616));
            readingItem3.SubItems.Add(new ReadingSubItem("vat_simplified", 3617));
            readingItem3.SubItems.Add(new ReadingSubItem("template_client", 3620));
            readingItem3.Width = 300;
            readingItem3.WidthCaption = 60;

            this.Pane.Items.Add(readingItem);
            this.Pane.Items.Add(readingItem2);
            this.Pane.Items.Add(readingItem3);
            this.Pane.EndUpdate();

            #endregion

            // Icons are read from embedded resources by manifest name. GetManifestResourceStream
            // returns null for a name that does not exist, and the Bitmap constructor then throws.
            this.mi_New = new TzMenuItem("New", new EventHandler(this.mi_New_OnClick));
            this.mi_New.TextID = 3019;
            this.mi_New.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp"));

            this.mi_Properties = new TzMenuItem("Properties", new EventHandler(this.mi_Properties_OnClick));
            this.mi_Properties.TextID = 3020;
            this.mi_Properties.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico"));
            // The export entry from the base menu is hidden in this view.
            this.mi_Export.Visible = false;

            this.mi_SetClient = new TzMenuItem("Set Client", new EventHandler(this.mi_SetClient_OnClick));
            this.mi_SetClient.TextID = 3022;

            this.mi_Clone = new TzMenuItem("Clone Client", new EventHandler(this.mi_CloneClient_OnClick));
            this.mi_Clone.TextID = 3023;

            // Properties, Set Client and Clone are enabled only while a row is selected; New is
            // always enabled.
            this.Grid.AddMenuItem(this.mi_Properties, TzContextMenuItemEnabled.RowSelected);
            this.Grid.AddMenuItem(this.mi_New, TzContextMenuItemEnabled.AlwaysEnabled);
            this.Grid.AddMenuItemToBottom(this.mi_SetClient, TzContextMenuItemEnabled.RowSelected, true);
            this.Grid.AddMenuItemToBottom(this.mi_Clone, TzContextMenuItemEnabled.RowSelected, true);
        }

        /// <summary>
        /// Initialisiert das Schema.
        /// </summary>
        protected override void InitSchema()
        {
            // Base columns come first; each column here is registered under its TzClientDataView
            // key.
            base.InitSchema();

            // A column's first constructor argument is the cell key that FillData writes with
            // row["..."]. Both places must spell it the same way, including "vatSimplefied".
            TzColumn column = null;

            #region Code/Name

            // Spalte: "Code".
            column = new TzColumn("code", "Client#");
            column.Width = 50;
            // AllowEdit is false on every column in this schema, so the grid only displays values.
            column.AllowEdit = false;
            column.CaptionID = 3000;
            this.Schema.Add(TzClientDataView.Code, column);

            // Spalte: "Name".
            column = new TzColumn("name", "Name");
            column.Width = 130;
            column.AllowEdit = false;
            column.CaptionID = 3001;
            this.Schema.Add(TzClientDataView.Name, column);

            // Spalte: "currencyCode".
            column = new TzColumn("currencyCode", "Curr.");
            column.Width = 30;
            column.AllowEdit = false;
            column.CaptionID = 3004;
            this.Schema.Add(TzClientDataView.CurrencyCode, column);

            #endregion

            #region Address

            // Spalte: "countryCode".
            column = new TzColumn("countryCode", "Country");
            column.Width = 70;
            column.AllowEdit = false;
            column.CaptionID = 3002;
            this.Schema.Add(TzClientDataView.CountryCode, column);

            // Spalte: "zip".
            column = new TzColumn("zip", "ZIP");
            column.Width = 50;
            column.AllowEdit = false;
            column.CaptionID = 3006;
            this.Schema.Add(TzClientDataView.ZIP, column);

            // Spalte: "City".
            column = new TzColumn("city", "City");
            column.Width = 70;
            column.AllowEdit = false;
            column.CaptionID = 3005;
            this.Schema.Add(TzClientDataView.City, column);

            #endregion

            #region Taxes

            // Spalte: "vatNumber".
            column = new TzColumn("vatNumber", "VAT Num.");
            column.Width = 60;
            column.AllowEdit = false;
            column.CaptionID = 3011;
            this.Schema.Add(TzClientDataView.VATNumber, column);

            // Spalte: "vatRequired".
            TzGridCheckBox gridCheckBoxVatRequired = new TzGridCheckBox();

            column = new TzColumn("vatRequired", "VAT Required");
            column.Width = 60;
            column.AllowEdit = false;
            // The check box control displays the bool values FillData stores in this cell.
            column.EditControl = gridCheckBoxVatRequired;
            column.CaptionID = 3012;
            this.Schema.Add(TzClientDataView.VATRequired, column);

            // Spalte: "vatSimplefied".
            TzGridCheckBox gridCheckBoxVatSimplefied = new TzGridCheckBox();

            column = new TzColumn("vatSimplefied", "VAT Simplefied");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = gridCheckBoxVatSimplefied;
            column.CaptionID = 3013;
            this.Schema.Add(TzClientDataView.VATSimplefied, column);

            #endregion

            #region Backup/TimeStamp

            // Spalte: "include in backup".
            column = new TzColumn("locXMLBackupState", "Include in Backup");
            column.Width = 100;
            column.AllowEdit = false;
            column.CaptionID = 3440;
            this.Schema.Add(TzClientDataView.LocXMLBackupState, column);

            // Spalte: "backupTS".
            TzGridDatePicker gridDatePickerBackupTS = new TzGridDatePicker();

            column = new TzColumn("backupTS", "Backup TS");
            column.Width = 70;
            column.AllowEdit = false;
            // The date picker displays DateTime cells. FillData hides this cell when the date is
            // at or below SQL Server's minimum.
            column.EditControl = gridDatePickerBackupTS;
            column.CaptionID = 3017;
            this.Schema.Add(TzClientDataView.BackupTS, column);

            // Spalte: "lastTimestamp".
            TzGridDatePicker gridDatePickerLastTimestamp = new TzGridDatePicker();

            column = new TzColumn("lastTimestamp", "Last Timestamp");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = gridDatePickerLastTimestamp;
            column.CaptionID = 3018;
            this.Schema.Add(TzClientDataView.LastTimestamp, column);

            #endregion

            #region Key Data

            // Spalte: "languageCode".
            column = new TzColumn("languageCode", "Language");
            column.Width = 80;
            column.AllowEdit = false;
            column.CaptionID = 3003;
            // Hidden columns are still filled by FillData; only their default visibility differs.
            column.Visible = false;
            this.Schema.Add(TzClientDataView.LanguageCode, column);

            // Spalte: "street".
            column = new TzColumn("street", "Address");
            column.Width = 180;
            column.AllowEdit = false;
            column.CaptionID = 3007;
            column.Visible = false;
            this.Schema.Add(TzClientDataView.Street, column);

            // Spalte: "telephone".
            column = new TzColumn("telephone", "Telephone");
            column.Width = 80;
            column.AllowEdit = false;
            column.CaptionID = 3008;
            column.Visible = false;
            this.Schema.Add(TzClientDataView.Telephone, column);

            // Spalte: "person".
            column = new TzColumn("person", "Person");
            column.Width = 80;
            column.AllowEdit = false;
            column.CaptionID = 3009;
            column.Visible = false;
            this.Schema.Add(TzClientDataView.Person, column);

            // Spalte: "remarks".
            column = new TzColumn("remarks", "Remarks");
            column.Width = 80;
            column.AllowEdit = false;
            column.CaptionID = 3010;
            column.Visible = false;
            this.Schema.Add(TzClientDataView.Remarks, column);

            #endregion

            #region Client Properties

            // Spalte: "isTemplate".
            TzGridCheckBox gridCheckBoxClientIsTemplate = new TzGridCheckBox();

            column = new TzColumn("isTemplate", "Is Template");
            column.Width = 90;
            column.AllowEdit = false;
            column.Visible = false;
            column.EditControl = gridCheckBoxClientIsTemplate;
            column.CaptionID = 3016;
            this.Schema.Add(TzClientDataView.IsTemplate, column);

            // Spalte: "modifyDate".
            TzGridDatePicker gridDatePickerModifyDate = new TzGridDatePicker();

            column = new TzColumn("modifyDate", "ModifyDate");
            column.Width = 80;
            column.EditControl = gridDatePickerModifyDate;
            column.CaptionID = 3071;
            column.Visible = false;
            column.AllowEdit = false;
            this.Schema.Add(TzClientDataView.ModifyDate, column);

            // Spalte: "userName".
            column = new TzColumn("userName", "UserName");
            column.Width = 80;
            column.CaptionID = 3072;
            column.Visible = false;
            column.AllowEdit = false;
            this.Schema.Add(TzClientDataView.ModifyUser, column);

            // Spalte: "buildNumber"
            column = new TzColumn("buildNumber", "Build#");
            column.Width = 80;
            column.AllowEdit = false;
            column.CaptionID = 3075;
            column.Visible = false;
            this.Schema.Add(TzClientDataView.BuildNumber, column);

            // Spalte: "creationDate".
            TzGridDatePicker gridDatePickerClientCreationDate = new TzGridDatePicker();

            column = new TzColumn("creationDate", "Creation Date");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = gridDatePickerClientCreationDate;
            column.CaptionID = 3076;
            // This column does not set Visible, unlike the hidden group above it.
            this.Schema.Add(TzClientDataView.CreationDate, column);

            #endregion
        }

        /// <summary>
        /// Selektion einer DataView-Zeile, der Selectionchanged-Event löst einen Refresh des Panes aus
        /// </summary>
        protected override void OnSelectedRowChanged(TzRow row)
        {
            // Each selection change rewrites all pane values from the newly selected row.
            this.UpdatePane();
        }

        /// <summary>
        /// Anzeige der aktuellen Kundendaten
        /// </summary>
        public override void ShowProperties()
        {
            // Nothing happens without a selection or when the row has no Tag; otherwise the client
            // is loaded and the detail form opens.
            TzRow row = this.Grid.SelectedRow;

            if (row != null && row.Tag != null)
            {
                TzClientDataRow dr = row.Tag as TzClientDataRow;

                this.GetClient(dr);
            }
        }

        /// <summary>
        /// Abfrage aller Dataview-Informationen anhand der Query des Managers.
        /// </summary>
        public override TzQuery GetQuery()
        {
            // Requests the whole client list; FillData reads the answer from the result's "Client"
            // table.
            return new TzQuery(this, TzCommand.GetClientList);
        }

        /// <summary>
        /// Zeigt die Kunden des aktuellen Kollektivs
        /// </summary>
        /// <param name="ds">
        /// DataSet mit dem Ergebnis der Query.
        /// </param>
        public override void FillData(DataSet ds)
        {
            base.FillData(ds);

            // Precondition: the DataSet must contain a table named "Client", because dt.Rows is
            // read directly below.
            DataTable dt = ds.Tables["Client"];

            TzRow rowToSelect = null;

            // Grid updates are suspended, the old rows are cleared, and the new rows are collected
            // first and added in one AddRange call.
            this.Grid.BeginUpdate();
            this.Grid.ClearRows();

            ArrayList rows = new ArrayList(dt.Rows.Count);
            foreach (DataRow rowClient in dt.Rows)
            {
                TzClientDataRow dr = new TzClientDataRow();
                // Import copies the raw DataRow into a TzClientDataRow, which becomes the row's
                // Tag and the source for the pane and all menu actions.
                dr.Import(rowClient);

                TzRow row = this.Grid.NewRow();
                row.Tag = dr;
                // Text values are trimmed through StringTrimValue; only userName uses the
                // untrimmed StringValue.
                row["code"].Value = dr[TzClientFilter.Code].StringTrimValue;
                row["name"].Value = dr[TzClientFilter.Name].StringTrimValue;
                row["countryCode"].Value = dr[TzClientFrnFilter.HomeCountryCode].StringTrimValue;
                row["languageCode"].Value = dr[TzClientFrnFilter.ClientLanguageCode].StringTrimValue;
                row["currencyCode"].Value = dr[TzClientFrnFilter.KeyCurrency].StringTrimValue;
                row["city"].Value = dr[TzClientFilter.City].StringTrimValue;
                row["zip"].Value = dr[TzClientFilter.ZIPCode].StringTrimValue;
                row["street"].Value = dr[TzClientFilter.Street].StringTrimValue;
                row["telephone"].Value = dr[TzClientFilter.TelephoneNumber].StringTrimValue;
                row["person"].Value = dr[TzClientFilter.ContactPerson].StringTrimValue;
                row["remarks"].Value = dr[TzClientFilter.Remarks].StringTrimValue;
                row["vatNumber"].Value = dr[TzClientFilter.VATNumber].StringTrimValue;
                row["vatRequired"].Value = dr[TzClientFilter.VATRequired].BooleanValue;
                row["vatSimplefied"].Value = dr[TzClientFilter.VATSimplefied].BooleanValue;

                // Dates are written first and checked against the SQL minimum below.
                row["backupTS"].Value = dr[TzClientFilter.BackupTimestamp].DateTimeValue;
                row["lastTimestamp"].Value = dr[TzClientFilter.LastTimestamp].DateTimeValue;
                row["isTemplate"].Value = dr[TzClientFilter.IsTemplate].BooleanValue;
                row["modifyDate"].Value = dr[TzClientFilter.ModifyDate].DateTimeValue;
                row["userName"].Value = dr[TzClientFrnFilter.UserNameModify].StringValue;
                row["creationDate"].Value = dr[TzClientFilter.CreationDate].DateTimeValue;
                row["locXMLBackupState"].Value = dr[TzClientFrnFilter.LocXMLBackupState].StringTrimValue;

                // wenn das Datum leer/null ist, soll die Zelle leer sein
                if (row["backupTS"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                {
                    // SqlDateTime.MinValue is the smallest value SQL Server's datetime type holds.
                    // An empty date such as DateTime.MinValue lies before it, so the cell is
                    // hidden instead of showing that value.
                    row["backupTS"].Visible = false;
                }

                // wenn das Datum leer/null ist, soll die Zelle leer sein
                if (row["lastTimestamp"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                {
                    row["lastTimestamp"].Visible = false;
                }

                // wenn das Datum leer/null ist, soll die Zelle leer sein
                if (row["creationDate"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                {
                    row["creationDate"].Visible = false;
                }

                // The build number is written after the date checks. If it equals
                // TzVersion.MinVersion as a string, its cell is hidden.
                row["buildNumber"].Value = dr[TzClientFilter.BuildNumber].StringTrimValue;

                // initiales LocalClient (SSTS12-8-21-9-1)
                if (row["buildNumber"].StringTrimValue == TzVersion.MinVersion.ToString())
                {
                    row["buildNumber"].Visible = false;
                }

                // Only the row whose client ID equals netClient.Client.ID is remembered for
                // selection. If several match, the last one wins; if none match, rowToSelect stays
                // null.
                rows.Add(row);

                // aktueller Kunde wird in der Grid dargestellt
                if (dr.ID == this.netClient.Client.ID)
                {
                    // dem DataView mitteilen, dass diese Zeile selektiert werden soll.
                    rowToSelect = row;
                }
            }

            // All buffered rows enter the grid in one call while updates are still suspended.
            this.Grid.Rows.AddRange(rows);

            this.Grid.EndUpdate();

            // Das Select muss erst hier ausgeführt werden, da durch das NewRow weiter oben die Zeile neu selektiert wird,
            // und beim Refresh der Detailansicht immer der erste Rowknoten genommen wird.
            this.Grid.SelectRow(rowToSelect);
        }

        /// <summary>
        /// Abarbeiten des Delete-Events (es werden alle selektierten Zeilen als Parameter übergeben)
        /// </summary>
        /// <param name="args">Event-Parameter</param>
        /// <returns>löschen?</returns>
        public override bool OnShowDeleteMessage(GridDeleteMessageEventArgs args)
        {
            DialogResult val;

            // The using block disposes the dialog on every path, including the return inside it.
            using (TzFormDeleteClient form = new TzFormDeleteClient())
            {
                // Auflisten der zu löschenden Mandanten in TzFormDeleteClient ListBox
                foreach (TzRow row in args.rows)
                {
                    // Each row's Tag is listed in the dialog, so every selected client appears
                    // there.
                    form.Clients.Add(row.Tag as TzDataRow);
                }

                val = form.ShowDialog(this.Grid);

                if (val == DialogResult.OK)
                {
                    // Stored only on OK; DeleteRows reads this value afterwards.
                    this.removeArchive = form.RemoveArchive;
                }

                // True lets the grid go on to delete the rows; any other dialog result stops the
                // deletion.
                return val == DialogResult.OK;
            }
        }

        public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
        {
            // The Tag of each row to delete is collected into one list, and all of them are sent
            // in a single DeleteClients call.
            List<TzDataRow> clients = new List<TzDataRow>();

            foreach (TzRow row in rows)
            {
                clients.Add(row.Tag as TzDataRow);
            }

            // Löscht (alle) selektierten Kunden
            args.Cancel = this.netClient.DeleteClients(clients, this.removeArchive) != TzCommandError.None;

            base.DeleteRows(args, rows);
        }

        /// <summary>
        /// Lädt die Daten des angegebenen Kunden vom Server und öffnet das Client-Detail-Formular.
        /// </summary>
        /// <param name="clientInfo">ClientInfo Objekt, für welches die Client-Daten vom Server gefordert werden sollen.</param>
        public void GetClient(TzClientDataRow clientInfo)
        {
            // The selected client's data travels as a table in the request DataSet. ProcessQuery
            // returns a separate result object.
            TzQuery query = new TzQuery(this, TzCommand.GetClient);
            query.DS.Tables.Add(clientInfo.ExportToDataTable());

            TzQuery result = TzClient.Manager.ProcessQuery(query);

            // On failure no form is shown. Both query objects are disposed at the end either way.
            if (result.Result == TzCommandError.None)
            {
                // ClientForm is one shared form, so a second Properties call refills the same
                // window instead of opening another.
                TzFormClientDetail form = this.netClient.ClientForm;
                form.FillData(result.DS, ClientAction.NONE);

                // Wenn das Formular schon offen ist (und hinter anderen Formularen verdeckt ist),
                // wird das Formular nach vorne geholt, ansonsten wird es einfach angezeigt.
                if (form.Visible)
                {
                    form.Activate();
                }
                else
                {
                    form.Show();
                }
            }

            query.Dispose();
            result.Dispose();
        }

        /// <summary>
        /// Update des Panes eines DataViews abhängig von der ausgewählten Zeile, diese Methode wird Initial bzw.
        /// beim Sote-Event  OnSelectedRowChanged aufgerufen
        /// </summary>
        private void UpdatePane()
        {
            // Without a usable selection, an empty TzClientDataRow is used, so the pane is
            // overwritten instead of keeping the previous client's values.
            TzRow row = this.Grid.SelectedRow;
            TzClientDataRow item = null;

            if (row != null && row.Tag != null)
            {
                item = row.Tag as TzClientDataRow;
            }
            else
            {
                item = new TzClientDataRow();
            }

            // Aktualisieren des Panes (die Werte der einzelnen Items im ReadingPane)
            {
                this.Pane.BeginUpdate();

                // Example: code "17" and name "North" give the caption "17 - North".
                this.Pane.Caption = item[TzClientFilter.Code].StringTrimValue + " - " + item[TzClientFilter.Name].StringTrimValue;

                // These keys must match the names given to the groups and subitems in InitGrid.
                this.Pane.Items["general_attributes"].SubItems["client_number"].Value = item[TzClientFilter.Code].StringTrimValue.ToString();
                this.Pane.Items["general_attributes"].SubItems["name"].Value = item[TzClientFilter.Name].StringTrimValue;
                this.Pane.Items["general_attributes"].SubItems["street"].Value = item[TzClientFilter.Street].StringTrimValue;
                this.Pane.Items["general_attributes"].SubItems["zip_code"].Value = item[TzClientFilter.ZIPCode].StringTrimValue;
                this.Pane.Items["general_attributes"].SubItems["city"].Value = item[TzClientFilter.City].StringTrimValue;

                this.Pane.Items["key_data"].SubItems["home_country"].Value = item[TzClientFrnFilter.HomeCountryCode].StringTrimValue;
                this.Pane.Items["key_data"].SubItems["key_currency"].Value = item[TzClientFrnFilter.KeyCurrency].StringTrimValue;
                this.Pane.Items["key_data"].SubItems["client_language"].Value = item[TzClientFrnFilter.ClientLanguageCode].StringTrimValue;
                this.Pane.Items["key_data"].SubItems["contact"].Value = item[TzClientFilter.ContactPerson].StringTrimValue;
                this.Pane.Items["key_data"].SubItems["telephone"].Value = item[TzClientFilter.TelephoneNumber].StringTrimValue;
                this.Pane.Items["key_data"].SubItems["remarks"].Value = item[TzClientFilter.Remarks].StringTrimValue;

                this.Pane.Items["tax_settings"].SubItems["vat_number"].Value = item[TzClientFilter.VATNumber].StringTrimValue;
                // The three tax flags are written as bool values, not text.
                this.Pane.Items["tax_settings"].SubItems["vat_required"].Value = item[TzClientFilter.VATRequired].BooleanValue;
                this.Pane.Items["tax_settings"].SubItems["vat_simplified"].Value = item[TzClientFilter.VATSimplefied].BooleanValue;
                this.Pane.Items["tax_settings"].SubItems["template_client"].Value = item[TzClientFilter.IsTemplate].BooleanValue;

                this.Pane.EndUpdate();
            }
        }

        /// <summary>
        /// Zeigt einen Kundeneditor an.
        /// </summary>
        private void mi_New_OnClick(object sender, System.EventArgs args)
        {
            // The wizard is started through netClient; no list reload happens here.
            this.netClient.ClientWizard();
        }

        /// <summary>
        /// Öffnet das Detailformular zum angegeben Kunden
        /// </summary>
        private void mi_Properties_OnClick(object sender, System.EventArgs args)
        {
            this.ShowProperties();
        }

        /// <summary>
        /// Setzt den angegebenen Kunden im Clientmanager als aktuellen Kunden.
        /// </summary>
        private void mi_SetClient_OnClick(object sender, System.EventArgs args)
        {
            TzRow row = this.Grid.SelectedRow;

            // Wenn keine Zeile ausgewählt ist, muss man nichts machen.
            if (row == null)
            {
                return;
            }

            // Das Tag der Zeile enthält die gekapselten Client-Informationen.
            TzDataRow dr = row.Tag as TzDataRow;

            // Only the client ID is passed; the grid is not reloaded here.
            this.netClient.SetGlobalClient(dr.ID);
        }

        private void mi_CloneClient_OnClick(object sender, System.EventArgs args)
        {
            TzRow row = this.Grid.SelectedRow;
            // Without a selected row, cloning does nothing.
            if (row == null)
            {
                return;
            }

            TzDataRow dr = row.Tag as TzDataRow;
            // This builds the label passed with the clone request. Code "17" with name "North"
            // gives "17 - North"; an empty or blank code gives just "North".
            var clientStr = string.IsNullOrEmpty(dr[TzClientFilter.Code].StringTrimValue) ? dr[TzClientFilter.Name].StringTrimValue :
                string.Format("{0} - {1}", dr[TzClientFilter.Code].StringTrimValue, dr[TzClientFilter.Name].StringTrimValue); // client# + " - " + Name
            // After a successful clone, the list is reloaded and the detail form opens for
            // whatever row is selected after the reload.
            if (this.netClient.CloneClient(dr.ID, clientStr) == TzCommandError.None)
            {
                this.GetDataView(false);
                this.ShowProperties();
            }
        }

        /// <summary>
        /// Update die Dataview, wenn der aktuelle Client gespeichert wurde
        /// (Wird von dem Client-Formular gefeuert)
        /// </summary>
        private void Manager_OnSaveClient(TzQuery query)
        {
            // A saved client reloads the whole list so the grid and pane show the stored values.
            this.GetDataView(false);
        }
        #endregion
    }
}
