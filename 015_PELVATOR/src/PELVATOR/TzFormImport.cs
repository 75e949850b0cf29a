/*
 * Defines the dialogs used around data import. The protocol form runs a server query from
 * `sendQuery` when it is first shown and passes the outcome to an import protocol control and an
 * optional callback. It keeps OK disabled until that work ends, and can close itself when the
 * query succeeds without errors. The insertion-rules form loads a rule string and user and client
 * ids from a DataSet in `FillData`, then sends them back as a one-row table with a
 * `SetImportModes` command. `TzAreaInfo` wraps an access-area value so a combo box can show its
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzFormImport : TzForm
    {
        internal enum ParsingResult { OK, CancelledByUser, Exception }

        /// <summary>
        /// Orders `CultureInfo` objects by their `ToString` text, for untyped sorts such as
        /// `ArrayList.Sort`. If either argument is not a `CultureInfo`, the cast throws
        /// `InvalidCastException`.
        /// </summary>
        internal class CultureComparer : IComparer
        {
            public int Compare(object obj1, object obj2)
            {
                CultureInfo c1 = (CultureInfo)obj1;
                CultureInfo c2 = (CultureInfo)obj2;

                return string.Compare(c1.ToString(), c2.ToString());
            }
        }
    }
    /// <summary>
    /// `sendQuery` must be set before the form is shown, because `OnShown` reads its command and
    /// sends it.
    /// </summary>
    public class TzFormImportProtocol : TzForm
    {
        private Button btn_OK;
        private TzImportProtocol importProtocol;
        private Button btn_Cancel;
        private TzClient netClient;
        /// <summary>
        /// When true, the form closes on its own after a query with result `None` and no errors in
        /// the protocol.
        /// </summary>
        public bool autoClose;
        public TzQuery sendQuery;
        public TzQuery readQuery;
        /// <summary>
        /// Optional callback that receives `readQuery` after the query finishes and before the
        /// protocol is refreshed again.
        /// </summary>
        public QueryEventHandler ProcessingMethod;

        public TzFormImportProtocol()
        {

        }


        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            netClient = TzClient.Instance;
            // Registers the form with the shared client. `DoneForm` releases it with
            // `DeniedHandle`, so the two calls are paired.
            netClient.AllowHandle(this, false);
        }

        protected override void DoneForm()
        {
            netClient.DeniedHandle(this);
            base.DoneForm();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // `ReadImportLog` takes a localized title by ID. `VerifyVAT` sets `TextID` to -1 and
            // writes the text directly. Any other command keeps the current title.
            switch (sendQuery.Cmd)
            {
                case TzCommand.ReadImportLog: TextID = 150337; break;
                case TzCommand.VerifyVAT:
                    TextID = -1;
                    this.Text = TzLocalization.CreateText(311, "Verify VAT");
                    break;
            }
            // The protocol's `ImportProcess` is passed to the client as a delegate along with the
            // query.
            readQuery = netClient.ProcessQuery(sendQuery, false, importProtocol.ImportProcess);
            // On cancellation the form closes at once. OK is never enabled and `ProcessingMethod`
            // is never called.
            if (readQuery.Result == TzCommandError.Cancled)
            {
                this.Close();
                return;
            }
            // The error state is captured before the callback and the second `ImportProcess` call,
            // so the auto-close decision uses the protocol as it stood right after the query.
            bool isExistErrors = importProtocol.IsExistErrors();

            ProcessingMethod?.Invoke(readQuery);

            importProtocol.ImportProcess();
            // OK starts disabled in the designer, so the user cannot accept until processing has
            // ended.
            btn_OK.Enabled = true;
            btn_OK.Focus();
            if (readQuery.Result == TzCommandError.None)
            {
                if (autoClose && !isExistErrors)
                    Close();
            }
            else
            {
                // Any result other than `None` shows its message, and the form stays open even if
                // `autoClose` is set.
                readQuery.ShowMessage(this);
            }
        }




        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // While a request is running, Cancel aborts it instead of hiding the form.
            if (TzClient.Manager.IsProcessing)
            {
                TzClient.Manager.Abort();
                return;
            }
            Hide();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            Hide();
        }


        private void InitializeComponent()
        {
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.importProtocol = new PelvaTor.TzImportProtocol();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(513, 491);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(95, 23);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(412, 491);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(95, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // importProtocol
            // 
            this.importProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.importProtocol.ItemSize = new System.Drawing.Size(20, 20);
            this.importProtocol.Location = new System.Drawing.Point(12, 12);
            this.importProtocol.Name = "importProtocol";
            this.importProtocol.SelectedIndex = 0;
            this.importProtocol.Size = new System.Drawing.Size(600, 466);
            this.importProtocol.TabIndex = 3;
            // 
            // TzFormImportProtocol
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(624, 526);
            this.Controls.Add(this.importProtocol);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(480, 320);
            this.Name = "TzFormImportProtocol";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Details";
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// Edits import rules for one user and client pair and saves them through `TzClient.Manager`.
    /// </summary>
    public class TzFormInsertionRules : TzForm
    {
        private TzGroupBox gb_importSettings_Logic;
        private TzRadioButton rb_OR;
        private TzRadioButton rb_AND;
        private TzButton btn_Close;
        private TzButton btn_Finish;
        private TzLabel lbl_ActionType;
        private TzLabel lbl_Mode;
        private TzLabel lbl_Table;
        private TzCheckBox chb_Deny;
        private TzComboBox cmb_Action;
        private TzComboBox cmb_table;
        private TzComboBox cmb_Mode;
        private CheckedListBox clb_fields;
        private Panel pnl_ImportDetailTop;
        private Panel pnl_ImportDetail_Bottom;

        private SaR sar;
        /// <summary>
        /// `clientFID` and `userFID` stay -1 until `FillData` reads them from the DataSet.
        /// </summary>
        private int clientFID = -1;
        private int userFID = -1;

        public TzFormInsertionRules()
        {

        }

        /// <summary>
        /// Call this before Finish, which serializes `sar`. It reads only the first row of the
        /// "SAR" table, so a missing table or an empty one throws.
        /// </summary>
        public void FillData(DataSet ds)
        {
            DataRow row = ds.Tables["SAR"].Rows[0];
            userFID = Convert.ToInt32(row["userFID"]);
            clientFID = Convert.ToInt32(row["clientFID"]);
            sar = new SaR((string)row["sar"]);

            // The Mode combo gets one `TzAreaInfo` per enum value, in the order `GetEnums` returns
            // them, and the first entry is selected.
            cmb_Mode.Items.Clear();
            foreach (TzGroupAccessArea areaEnum in TzAttributProvider.GetEnums(typeof(TzGroupAccessArea)))
            {
                TzAreaInfo area = new TzAreaInfo(TzAttributProvider.GetName(areaEnum), areaEnum);
                cmb_Mode.Items.Add(area);
            }
            cmb_Mode.SelectedIndex = 0;
        }

        /// <summary>
        /// The index order must match the `cmb_Action` items: Deny, Insert as New, Update Existing,
        /// Use Existing. For example, index 2 gives `Update`. No selection (index -1) throws.
        /// </summary>
        private TzCoincidenceAction GetCurrentActionGlobal()
        {
            switch (cmb_Action.SelectedIndex)
            {
                case 0: return TzCoincidenceAction.Cancel;
                case 1: return TzCoincidenceAction.Insert;
                case 2: return TzCoincidenceAction.Update;
                case 3: return TzCoincidenceAction.Coincidence;
                default: throw new Exception("Error getting action global");
            }
        }

        /// <summary>
        /// The inverse of `GetCurrentActionGlobal`. An action not listed here leaves the selection
        /// unchanged.
        /// </summary>
        private void SetCurrentActionGlobal(TzCoincidenceAction action)
        {
            switch (action)
            {
                case TzCoincidenceAction.Cancel:
                    cmb_Action.SelectedIndex = 0;
                    break;
                case TzCoincidenceAction.Insert:
                    cmb_Action.SelectedIndex = 1;
                    break;
                case TzCoincidenceAction.Update:
                    cmb_Action.SelectedIndex = 2;
                    break;
                case TzCoincidenceAction.Coincidence:
                    cmb_Action.SelectedIndex = 3;
                    break;
            }
        }

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();
            // `DoneForm` removes this handler with a new delegate to the same method. Delegate
            // equality makes that removal match the one added here.
            if (TzClient.Manager != null)
            {
                TzClient.Manager.OnSaveImportModes += new DataSetEventHandler(Manager_OnSaveImportModes);
            }
        }

        protected override void DoneForm()
        {
            if (TzClient.Manager != null)
            {
                TzClient.Manager.OnSaveImportModes -= new DataSetEventHandler(Manager_OnSaveImportModes);
            }

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 170000;
            this.gb_importSettings_Logic.TextID = 170001;
            this.rb_OR.TextID = 170002;
            this.rb_AND.TextID = 170003;
            this.chb_Deny.TextID = 170004;
            this.btn_Close.TextID = 170005;
            this.btn_Finish.TextID = 170006;
            this.lbl_ActionType.TextID = 170007;
            this.lbl_Mode.TextID = 170008;
            this.lbl_Table.TextID = 170009;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cmb_detail_table_SelectedIndexChanged(object sender, EventArgs e)
        {
            throw new Exception("TODO");
        }

        private void btn_Detail_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds a one-row "SaR" table with `groupFID` fixed at -1 and sends it synchronously.
        /// Only a `None` result sets OK and closes the form. Both query objects are disposed either
        /// way.
        /// </summary>
        private void btn_Detail_Finish_Click(object sender, EventArgs e)
        {
            TzQuery query = new TzQuery(this, TzCommand.SetImportModes);
            DataTable tbl = query.DS.Tables.Add("SaR");
            tbl.Columns.Add("sar", typeof(string));
            tbl.Columns.Add("userFID", typeof(int));
            tbl.Columns.Add("groupFID", typeof(int));
            tbl.Columns.Add("clientFID", typeof(int));
            DataRow row = tbl.NewRow();
            row["userFID"] = userFID;
            row["groupFID"] = -1;
            row["clientFID"] = clientFID;
            row["sar"] = sar.SarToString();
            tbl.Rows.Add(row);
            TzQuery query1 = TzClient.Manager.ProcessQuery(query);
            if (query1.Result == TzCommandError.None)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            query.Dispose();
            query1.Dispose();
        }

        private void cmb_Action_SelectedIndexChanged(object sender, EventArgs e)
        {
            throw new Exception("TODO");
        }

        private void rb_AND_CheckedChanged(object sender, EventArgs e)
        {
            throw new Exception("TODO");
        }

        private void chb_Deny_CheckedChanged(object sender, EventArgs e)
        {
            throw new Exception("TODO");
        }

        private void clb_fields_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            throw new Exception("TODO");
        }

        /// <summary>
        /// Escape closes the form. Enter runs Finish only while that button is enabled.
        /// </summary>
        private void TzFormInsertionRules_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                this.Close();
                return;
            }
            if (e.KeyData == Keys.Enter && btn_Finish.Enabled)
                this.btn_Detail_Finish_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Setting `DialogResult` on a modal form closes it once the manager reports that the save
        /// is done.
        /// </summary>
        private void Manager_OnSaveImportModes(DataSet ds)
        {
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.clb_fields = new System.Windows.Forms.CheckedListBox();
            this.pnl_ImportDetailTop = new System.Windows.Forms.Panel();
            this.lbl_Table = new PelriDor.TzLabel();
            this.cmb_Mode = new PelriDor.TzComboBox();
            this.cmb_table = new PelriDor.TzComboBox();
            this.lbl_Mode = new PelriDor.TzLabel();
            this.gb_importSettings_Logic = new PelriDor.TzGroupBox();
            this.rb_OR = new PelriDor.TzRadioButton();
            this.rb_AND = new PelriDor.TzRadioButton();
            this.pnl_ImportDetail_Bottom = new System.Windows.Forms.Panel();
            this.btn_Close = new PelriDor.TzButton();
            this.btn_Finish = new PelriDor.TzButton();
            this.chb_Deny = new PelriDor.TzCheckBox();
            this.cmb_Action = new PelriDor.TzComboBox();
            this.lbl_ActionType = new PelriDor.TzLabel();
            this.pnl_ImportDetailTop.SuspendLayout();
            this.gb_importSettings_Logic.SuspendLayout();
            this.pnl_ImportDetail_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // clb_fields
            // 
            this.clb_fields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clb_fields.Location = new System.Drawing.Point(0, 80);
            this.clb_fields.Name = "clb_fields";
            this.clb_fields.Size = new System.Drawing.Size(536, 182);
            this.clb_fields.TabIndex = 1;
            this.clb_fields.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clb_fields_ItemCheck);
            // 
            // pnl_ImportDetailTop
            // 
            this.pnl_ImportDetailTop.Controls.Add(this.lbl_Table);
            this.pnl_ImportDetailTop.Controls.Add(this.cmb_Mode);
            this.pnl_ImportDetailTop.Controls.Add(this.cmb_table);
            this.pnl_ImportDetailTop.Controls.Add(this.lbl_Mode);
            this.pnl_ImportDetailTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_ImportDetailTop.Location = new System.Drawing.Point(0, 0);
            this.pnl_ImportDetailTop.Name = "pnl_ImportDetailTop";
            this.pnl_ImportDetailTop.Size = new System.Drawing.Size(536, 80);
            this.pnl_ImportDetailTop.TabIndex = 0;
            // 
            // lbl_Table
            // 
            this.lbl_Table.AutoEllipsis = false;
            this.lbl_Table.Location = new System.Drawing.Point(24, 48);
            this.lbl_Table.Name = "lbl_Table";
            this.lbl_Table.Size = new System.Drawing.Size(128, 23);
            this.lbl_Table.TabIndex = 2;
            this.lbl_Table.Text = "Table Name";
            this.lbl_Table.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Table.TextID = 0;
            this.lbl_Table.TooltipText = "";
            // 
            // cmb_Mode
            // 
            this.cmb_Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Mode.IsLocalizableItems = true;
            this.cmb_Mode.Location = new System.Drawing.Point(168, 16);
            this.cmb_Mode.Name = "cmb_Mode";
            this.cmb_Mode.Size = new System.Drawing.Size(344, 21);
            this.cmb_Mode.TabIndex = 1;
            this.cmb_Mode.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // cmb_table
            // 
            this.cmb_table.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_table.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_table.IsLocalizableItems = true;
            this.cmb_table.Location = new System.Drawing.Point(168, 48);
            this.cmb_table.Name = "cmb_table";
            this.cmb_table.Size = new System.Drawing.Size(344, 21);
            this.cmb_table.TabIndex = 3;
            this.cmb_table.SelectedIndexChanged += new System.EventHandler(this.cmb_detail_table_SelectedIndexChanged);
            // 
            // lbl_Mode
            // 
            this.lbl_Mode.AutoEllipsis = false;
            this.lbl_Mode.Location = new System.Drawing.Point(24, 16);
            this.lbl_Mode.Name = "lbl_Mode";
            this.lbl_Mode.Size = new System.Drawing.Size(128, 23);
            this.lbl_Mode.TabIndex = 0;
            this.lbl_Mode.Text = "Mode Name";
            this.lbl_Mode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Mode.TextID = 0;
            this.lbl_Mode.TooltipText = "";
            // 
            // gb_importSettings_Logic
            // 
            this.gb_importSettings_Logic.Controls.Add(this.rb_OR);
            this.gb_importSettings_Logic.Controls.Add(this.rb_AND);
            this.gb_importSettings_Logic.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gb_importSettings_Logic.Location = new System.Drawing.Point(0, 262);
            this.gb_importSettings_Logic.Name = "gb_importSettings_Logic";
            this.gb_importSettings_Logic.Size = new System.Drawing.Size(536, 40);
            this.gb_importSettings_Logic.TabIndex = 2;
            this.gb_importSettings_Logic.TabStop = false;
            this.gb_importSettings_Logic.Text = "Logical operator";
            // 
            // rb_OR
            // 
            this.rb_OR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_OR.Location = new System.Drawing.Point(376, 8);
            this.rb_OR.Name = "rb_OR";
            this.rb_OR.Size = new System.Drawing.Size(104, 24);
            this.rb_OR.TabIndex = 1;
            this.rb_OR.Text = "OR";
            this.rb_OR.TextID = 0;
            this.rb_OR.CheckedChanged += new System.EventHandler(this.rb_AND_CheckedChanged);
            // 
            // rb_AND
            // 
            this.rb_AND.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_AND.Checked = true;
            this.rb_AND.Location = new System.Drawing.Point(240, 8);
            this.rb_AND.Name = "rb_AND";
            this.rb_AND.Size = new System.Drawing.Size(104, 24);
            this.rb_AND.TabIndex = 0;
            this.rb_AND.TabStop = true;
            this.rb_AND.Text = "AND";
            this.rb_AND.TextID = 0;
            this.rb_AND.CheckedChanged += new System.EventHandler(this.rb_AND_CheckedChanged);
            // 
            // pnl_ImportDetail_Bottom
            // 
            this.pnl_ImportDetail_Bottom.Controls.Add(this.btn_Close);
            this.pnl_ImportDetail_Bottom.Controls.Add(this.btn_Finish);
            this.pnl_ImportDetail_Bottom.Controls.Add(this.chb_Deny);
            this.pnl_ImportDetail_Bottom.Controls.Add(this.cmb_Action);
            this.pnl_ImportDetail_Bottom.Controls.Add(this.lbl_ActionType);
            this.pnl_ImportDetail_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_ImportDetail_Bottom.Location = new System.Drawing.Point(0, 302);
            this.pnl_ImportDetail_Bottom.Name = "pnl_ImportDetail_Bottom";
            this.pnl_ImportDetail_Bottom.Size = new System.Drawing.Size(536, 104);
            this.pnl_ImportDetail_Bottom.TabIndex = 3;
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(449, 69);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 4;
            this.btn_Close.Text = "Close";
            this.btn_Close.TextID = 0;
            this.btn_Close.TooltipText = "";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Detail_Close_Click);
            // 
            // btn_Finish
            // 
            this.btn_Finish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Finish.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Finish.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_Finish.Location = new System.Drawing.Point(356, 69);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new System.Drawing.Size(75, 23);
            this.btn_Finish.TabIndex = 3;
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.TextID = 0;
            this.btn_Finish.TooltipText = "";
            this.btn_Finish.UseVisualStyleBackColor = false;
            this.btn_Finish.Click += new System.EventHandler(this.btn_Detail_Finish_Click);
            // 
            // chb_Deny
            // 
            this.chb_Deny.Location = new System.Drawing.Point(16, 40);
            this.chb_Deny.Name = "chb_Deny";
            this.chb_Deny.Size = new System.Drawing.Size(376, 24);
            this.chb_Deny.TabIndex = 2;
            this.chb_Deny.TabStop = false;
            this.chb_Deny.Text = "Cancel operation if any wrong";
            this.chb_Deny.TextID = 0;
            this.chb_Deny.CheckedChanged += new System.EventHandler(this.chb_Deny_CheckedChanged);
            // 
            // cmb_Action
            // 
            this.cmb_Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Action.IsLocalizableItems = true;
            this.cmb_Action.Items.AddRange(new object[] {
            "Deny",
            "Insert as New",
            "Update Existing",
            "Use Existing"});
            this.cmb_Action.Location = new System.Drawing.Point(160, 8);
            this.cmb_Action.Name = "cmb_Action";
            this.cmb_Action.Size = new System.Drawing.Size(240, 21);
            this.cmb_Action.TabIndex = 1;
            this.cmb_Action.SelectedIndexChanged += new System.EventHandler(this.cmb_Action_SelectedIndexChanged);
            // 
            // lbl_ActionType
            // 
            this.lbl_ActionType.AutoEllipsis = false;
            this.lbl_ActionType.Location = new System.Drawing.Point(16, 8);
            this.lbl_ActionType.Name = "lbl_ActionType";
            this.lbl_ActionType.Size = new System.Drawing.Size(128, 23);
            this.lbl_ActionType.TabIndex = 0;
            this.lbl_ActionType.Text = "Choose Action";
            this.lbl_ActionType.TextID = 0;
            this.lbl_ActionType.TooltipText = "";
            // 
            // TzFormInsertionRules
            // 
            this.AcceptButton = this.btn_Finish;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(536, 406);
            this.Controls.Add(this.clb_fields);
            this.Controls.Add(this.pnl_ImportDetailTop);
            this.Controls.Add(this.gb_importSettings_Logic);
            this.Controls.Add(this.pnl_ImportDetail_Bottom);
            this.Name = "TzFormInsertionRules";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Insertion Rules";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TzFormInsertionRules_KeyUp);
            this.pnl_ImportDetailTop.ResumeLayout(false);
            this.gb_importSettings_Logic.ResumeLayout(false);
            this.pnl_ImportDetail_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Pairs a display name with an access area. `ToString` returns the name, so combo boxes show
    /// it as item text.
    /// </summary>
    public class TzAreaInfo
    {
        private string name = String.Empty;
        public TzGroupAccessArea accArea = TzGroupAccessArea.Admin;

        public TzAreaInfo(string name, TzGroupAccessArea accArea)
        {
            this.name = name;
            this.accArea = accArea;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
