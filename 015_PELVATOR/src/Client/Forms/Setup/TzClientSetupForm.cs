/*
 * A dialog that gathers a new client's number, name, fiscal year, database server and storage,
 * plus an optional template, and sends them as one client-creation query. InitForm creates the
 * controls and the XML list, and FillData must run after it. FillData loads the template files,
 * the database clients, the servers and the storages. Choosing a server fills the storage list and
 * then FillClients, which rebuilds the template list. CheckClient runs after each edit and decides
 * whether Create is enabled. The Create handler builds one row from the controls and closes the
 * form only when the query succeeds.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

using IxtaVik;
using PelriDor;
using System.Xml;
using System.Xml.XPath;
using System.Linq;
using PelvaTor.Controls;
using PelvaTor.Classes;

namespace PelvaTor
{
	public class TzFormClientWizard : TzForm
    {
        /// <summary>
        /// One template file from the template folder. The parameterless constructor gives a blank
        /// entry whose empty Name stands for "no template" at index 0 of the list.
        /// </summary>
        internal class XMLFileInfo
        {
            public readonly string Version = string.Empty;
            public readonly string Name = string.Empty;
            public readonly string FilePath = string.Empty;
            public readonly bool IsTemplate = true;
            public readonly bool IsValid = true;
            /// <summary>
            /// The fiscal-year defaults are the first and last day of the current year, and the
            /// file constructor never sets them.
            /// </summary>
            public readonly DateTime FYBegin = new DateTime(DateTime.Now.Year, 1, 1);
            public readonly DateTime FYEnd = new DateTime(DateTime.Now.Year, 12, 31);
            public XMLFileInfo()
            {
            }
            public XMLFileInfo(string filePath)
            {
                FilePath = filePath;
                if (!File.Exists(filePath))
                {
                    IsValid = false;
                    return;
                }
                XPathDocument doc;
                using (XmlReader reader = XmlReader.Create(filePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null }))
                    doc = new XPathDocument(reader);
                // "//Client" picks the first Client element at any depth. A file without one is
                // marked invalid, and FillData skips it.
                XPathNavigator nav = doc.CreateNavigator().SelectSingleNode("//Client");
                if (nav == null)
                {
                    IsValid = false;
                    return;
                }
                XPathNavigator nameNav = nav.SelectSingleNode("name");
                if (nameNav != null)
                    Name = nameNav.Value;
                XPathNavigator versionNav = nav.SelectSingleNode("version");
                if (versionNav != null)
                    Version = versionNav.Value;
                XPathNavigator isTemplateNav = nav.SelectSingleNode("isTemplate");
                // When the element is absent, IsTemplate stays true. Text that bool.Parse cannot
                // read throws out of the constructor and stops the folder scan in FillData.
                if (isTemplateNav != null)
                    IsTemplate = bool.Parse(isTemplateNav.Value);
            }
            /// <summary>
            /// The combo box shows this text, and the comparer sorts by it.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Sorts entries by display name with string.Compare. The empty name of the blank entry
        /// compares lower than any non-empty name, so the blank entry stays first after Sort.
        /// </summary>
        internal class XMLFileInfoComparer<T> : IComparer<XMLFileInfo>
        {
            public int Compare(XMLFileInfo x, XMLFileInfo y)
            {
                return string.Compare(x.ToString(), y.ToString());
            }
        }

        private TzButton btn_Cancel;
        private TzButton btn_Create;
        private TzTextBox tb_ClientNumber;
        CompanyControl tb_Name;
        private TzLabel lbl_Name;
        private TzLabel lbl_ClientNumber;
        private TzLabel lbl_ListOfTemplateClient;
        private TzLabel lbl_FiscalYearUntil;
        private TzLabel lbl_FiscalYearFrom;
        private TzComboBox ce_ListClient;
        private TzDateTimePicker dtp_FiscalYearUntil;
        private Line line_Properties;
        private Line line_ClientTemplate;
        private Line line_FiscalYear;
        private TzDateTimePicker dtp_FiscalYearFrom;
        private TzCheckBox chb_ShowAll;
        /// <summary>
        /// Clients loaded from the database, with a blank row inserted at index 0 to match the
        /// blank XML entry.
        /// </summary>
        private TzDataTable dt_DBClients = null;
        private TzRadioButton rb_FromXML;
        private TzRadioButton rb_FromDB;
        /// <summary>
        /// Created in InitForm. Index 0 always holds the blank entry once FillData has run.
        /// </summary>
        private List<XMLFileInfo> xmlClients;
        private TzComboBox cb_DBStorage;
        private TzLabel lbl_DataStorage;
        TzClient netClient;
        /// <summary>
        /// Every instance/database pair from the data set. cb_DBServer_SelectedIndexChanged filters
        /// these for the chosen server.
        /// </summary>
        private List<DradeRenStorage> dbs = new List<DradeRenStorage>();
        private TzComboBox cb_DBServer;
        private TzLabel lbl_DBServer;

	    /// <summary>
	    /// Set by the Create handler to the company settings, or to company data fetched by Uid.
	    /// </summary>
	    public object addonsData;

        public override TzHelpTopic HelpTopic
        {
            get { return TzHelpTopic.NewClient; }
        }

        /// <summary>
        /// Held while FillClients rebuilds the list, so the storage and radio handlers ignore the
        /// change events that the rebuild raises.
        /// </summary>
        TzEventLocker lockEvent = new TzEventLocker(true);

		public TzFormClientWizard()
		{
		}

		/// <summary>
		/// Expects the tables "Client", "Instance" and "DB". The cast of each name, instance and
		/// database cell to string throws if a cell is DBNull.
		/// </summary>
		public void FillData(DataSet ds)
		{
            DataTable clientsDataTable  = ds.Tables["Client"],
                instancesDataTable      = ds.Tables["Instance"],
                databasesDataTable      = ds.Tables["DB"];

            tb_ClientNumber.Text = "";
			tb_Name.Text = "";
			DateTime dt = DateTime.Now;
			// Setting From raises its ValueChanged handler, which also moves Until. For example,
			// January 1 plus one year minus one day gives December 31, the same value the next
			// line sets.
			dtp_FiscalYearFrom.Value = new DateTime (dt.Year, 1, 1);
			dtp_FiscalYearUntil.Value = new DateTime (dt.Year, 12, 31);

            dt_DBClients = new TzDataTable(TzTable.Clients, clientsDataTable);
            // The inserted blank row keeps index 0 meaning "no template" in database mode too.
            dt_DBClients.Rows.Insert (0, new TzDataRow (TzTable.Clients));

			xmlClients.Clear();
			xmlClients.Insert(0, new XMLFileInfo());

			// Without the folder, only the blank entry stays in the XML list.
			if (Directory.Exists(TzClient.ClientSettings.TemplateClientsFolder))
            {
                foreach (string file in Directory.GetFiles(TzClient.ClientSettings.TemplateClientsFolder, "*.xml"))
                {
                    XMLFileInfo fileInfo = new XMLFileInfo(file);
                    if (fileInfo.IsValid)
                        xmlClients.Add(fileInfo);
                }
				xmlClients.Sort (new XMLFileInfoComparer<XMLFileInfo>());
			}
			// If the XML radio was already checked, no change event fires here.
			rb_FromXML.Checked = true;

            // заполняем список серверов списком, полученным из базы данных
            cb_DBServer.Items.Clear();
            foreach(DataRow dr in instancesDataTable.Rows)
            {
                string instanceName = (string)dr["name"];
                cb_DBServer.Items.Add(instanceName);
            }

            dbs.Clear();
            foreach (DataRow dr in databasesDataTable.Rows)
            {
                DradeRenStorage s = new DradeRenStorage();
                s.Instance = (string)dr["instance"];
                s.Database = (string)dr["database"];
                dbs.Add(s);
            }

            // Selecting index 0 raises cb_DBServer_SelectedIndexChanged, which fills the storages
            // and the template list. With no instances, neither list is filled.
            if (cb_DBServer.Items.Count > 0)
            {
                cb_DBServer.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Проверка имени нового клиента и периода учета
        /// </summary>
        private void CheckClient()
        {
            // Each of the four checks turns its label red and clears enable when it fails, so
            // Create is enabled only when all four pass.
            bool enable = true;

            if (string.IsNullOrEmpty(tb_Name.Text.Trim()))
            {
                lbl_Name.ForeColor = Color.Red;
                enable = false;
            }
            else
            {
                lbl_Name.ForeColor = SystemColors.ControlText;
            }

            // For example, a From date later than the Until date turns both fiscal-year labels
            // red.
            if (dtp_FiscalYearFrom.Value > dtp_FiscalYearUntil.Value)
            {
                lbl_FiscalYearFrom.ForeColor = Color.Red;
                lbl_FiscalYearUntil.ForeColor = Color.Red;
                enable = false;
            }
            else
            {
                lbl_FiscalYearFrom.ForeColor = SystemColors.ControlText;
                lbl_FiscalYearUntil.ForeColor = SystemColors.ControlText;
            }

            if (cb_DBServer.SelectedItem == null)
            {
                lbl_DBServer.ForeColor = Color.Red;
                enable = false;
            }
            else
            {
                lbl_DBServer.ForeColor = SystemColors.ControlText;
            }

            if (cb_DBStorage.SelectedItem == null)
            {
                lbl_DataStorage.ForeColor = Color.Red;
                enable = false;
            }
            else
            {
                lbl_DataStorage.ForeColor = SystemColors.ControlText;
            }

            btn_Create.Enabled = enable;
        }

        private void FillClients()
        {
            // The lock silences the storage and radio handlers while the items and the selection
            // change below.
            lockEvent.Lock();
            try
            {
                bool onlyTemplates = chb_ShowAll.Checked == false? true: false;

                ce_ListClient.Items.Clear();
                // The default is index 1, the first entry after the blank one. An entry whose name
                // equals the fixed string replaces it with its own position.
                int selectedIndex = 1;
                if (rb_FromXML.Checked)
                {
                    foreach (XMLFileInfo fileInfo in xmlClients)
                    {
                        // The blank entry keeps the default IsTemplate of true, so it passes the
                        // template-only filter.
                        if (!onlyTemplates || fileInfo.IsTemplate)
                        {
                            ce_ListClient.Items.Add(fileInfo);
                            if (fileInfo.Name == "KMU Aktiengesellschaft")
                                selectedIndex = ce_ListClient.Items.Count - 1;
                        }
                    }
                }
                else
                {
                    foreach (TzDataRow row in dt_DBClients.Rows)
                    {
                        // The check on Items.Count lets the first row through whatever its flag
                        // is, and that first row is the blank row inserted by FillData.
                        if (!onlyTemplates || ce_ListClient.Items.Count == 0 || row[TzClientFilter.IsTemplateClient].BooleanValue)
                        {
                            row.ToStringMethod = TzClientDataRow.NameStringMethod;
                            ce_ListClient.Items.Add(row);
                            if (row[TzClientFilter.Name].StringValue == "KMU Aktiengesellschaft")
                                selectedIndex = ce_ListClient.Items.Count - 1;
                        }
                    }
                }
                // When the list holds only the blank entry, index 1 does not exist, so index 0 is
                // used. For example, blank plus two templates with no name match gives index 1.
                ce_ListClient.SelectedIndex = ce_ListClient.Items.Count == 1? 0: selectedIndex;
            }
            finally
            {
                // Unlocking in finally keeps the handlers working even if filling the list throws.
                lockEvent.Unlock();
            }
            // Runs after unlock to recompute the state of Create for the new list.
            CheckClient();
        }

        protected override void InitForm()
        {
            base.InitForm();
            // The controls must exist before the list and the client below, and all of it must
            // exist before FillData.
            InitializeComponent();

			// Cancel is registered with the manager here, and DoneForm removes it again.
			if (TzClient.Manager != null)
                TzClient.Manager.AllowHandle(btn_Cancel);
			xmlClients = new List<XMLFileInfo>();
			netClient = TzClient.Instance;
        }

        protected override void DoneForm()
        {
            if (TzClient.Manager != null)
                TzClient.Manager.DeniedHandle(btn_Cancel);
            base.DoneForm();
        }
        /// <summary>
        /// Assigns text IDs before base.Localization. btn_Cancel is assigned twice, and the later
        /// ID wins.
        /// </summary>
        protected override void	Localization()
		{
            TextID					= 2100;
			line_Properties.TextID	= 2101;

			lbl_ClientNumber.TextID	= 2102;
			lbl_Name.TextID			= 2103;

            line_ClientTemplate.TextID	    = 2104;
			lbl_ListOfTemplateClient.TextID	= 2105;

			line_FiscalYear.TextID		= 2106;
			lbl_FiscalYearFrom.TextID	= 2107;
			lbl_FiscalYearUntil.TextID	= 2108;

			btn_Create.TextID = 2109;
			btn_Cancel.TextID = 2110;

            chb_ShowAll.TextID = 2111;
            rb_FromXML.TextID = 2112;
            rb_FromDB.TextID = 2113;
			btn_Cancel.TextID = 520001;
            lbl_DBServer.TextID = 2114;
            lbl_DataStorage.TextID = 2115;
			base.Localization();
		}

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            tb_ClientNumber.Focus();
        }

        /// <summary>
        /// Return and Escape are caught for the whole form, even while a text box or combo box has
        /// focus. PerformClick raises Click only when the button can be selected, so a disabled
        /// Create does nothing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                btn_Create.Focus();
                btn_Create.PerformClick();
                return true;
            }
            else
                if(keyData == Keys.Escape)
            {
                btn_Cancel.Focus();
                btn_Cancel.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Rebuilds the storage list for the chosen server. When no storage matches, the selection
        /// stays empty and CheckClient marks Data storage red.
        /// </summary>
        private void cb_DBServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            string instance = cb_DBServer.Text;
            cb_DBStorage.Items.Clear();
            var ds = dbs.Where(d => d.Instance.EqualNoCase(instance));
            foreach (var m in ds)
            {
                cb_DBStorage.Items.Add(m);
            }
            if (cb_DBStorage.Items.Count > 0)
            {
                // This selection raises the storage handler, which also calls FillClients unless
                // the list is locked.
                cb_DBStorage.SelectedIndex = 0;
            }
            FillClients();
        }

        private void cb_DataStorage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lockEvent.Locked) return;
            FillClients();
        }

        private void rb_XMLClients_CheckedChanged(object sender, EventArgs e)
        {
            if (lockEvent.Locked) return;
            FillClients();
        }

        private void chb_ShowAll_CheckedChanged(object sender, EventArgs e)
        {
            FillClients();
        }

        private void ce_ListClient_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resolves the company data first, possibly awaiting a lookup by Uid, and then sends the
        /// creation query on the UI thread.
        /// </summary>
        private async void btn_Create_Click(object sender, EventArgs e)
        {
            addonsData = tb_Name.CompanySettings;
            if (addonsData == null && tb_Name.CompanyDescription != null)
                addonsData = await MelroVikManager.GetCompanyByUid(tb_Name.CompanyDescription.Uid, true, default(System.Threading.CancellationToken), this);

            bool isNewClientDBMode = rb_FromDB.Checked;

            using (TzQuery query = new TzQuery(this, this, TzCommand.ClientCreate))
            {
                netClient.SaveClientConfig (query);

                TzDataRow row = new TzDataRow(TzTable.TemplateClients);
                row[TzTemplateClientFilter.Number].Value = tb_ClientNumber.Text.Trim();
                row[TzTemplateClientFilter.Name].Value = tb_Name.Text.Trim();
                row[TzTemplateClientFilter.FiscalYearBegin].Value = dtp_FiscalYearFrom.Value.Date;
                row[TzTemplateClientFilter.FiscalYearEnd].Value = dtp_FiscalYearUntil.Value.Date;

                row[TzTemplateClientFilter.IsFromDB].Value = isNewClientDBMode;
                // Sends the selected storage ID, or an empty string when no storage is selected.
                row[TzTemplateClientFilter.ClientDBStorage].Value = cb_DBStorage.SelectedItem == null? string.Empty: ((DradeRenStorage)cb_DBStorage.SelectedItem).ID;

                // Index 0 is the blank entry, which forces database mode with an empty template
                // Guid whatever radio is checked.
                if (ce_ListClient.SelectedIndex == 0)
                {
                    row[TzTemplateClientFilter.IsFromDB].Value = true;
                    row[TzTemplateClientFilter.TemplateClientDB].Value = Guid.Empty;
                }
                else
                {
                    row[TzTemplateClientFilter.IsFromDB].Value = isNewClientDBMode;
                    if (isNewClientDBMode)
                    {
                        // In database mode the template is identified by the client Guid of the
                        // selected row.
                        row[TzTemplateClientFilter.TemplateClientDB].Value = ce_ListClient.SelectedItem == null ? Guid.Empty : ((TzDataRow)ce_ListClient.SelectedItem)[TzClientFilter.Client].GuidValue;
                    }
                    else
                        if (ce_ListClient.SelectedItem != null)
                    {
                        // In XML mode the whole template file is read and sent as text, and no
                        // template Guid is set.
                        using (StreamReader sr = File.OpenText(((XMLFileInfo)ce_ListClient.SelectedItem).FilePath))
                        {
                            row[TzTemplateClientFilter.ClientData].Value = sr.ReadToEnd();
                        }
                    }

                }
                // The single row is exported as a table into the query's data set, next to the
                // config written by SaveClientConfig.
                query.DS.Tables.Add(row.ExportToDataTable());
                using (TzQuery answer = TzClient.Manager.ProcessQuery(query, false))
                {
                    // On failure the message is shown, DialogResult.None keeps the dialog open,
                    // and Activate brings it back to the front.
                    if (answer.Result != TzCommandError.Ok)
                    {
                        answer.ShowMessage(this);
                        DialogResult = DialogResult.None;
                        Activate();
                        return;
                    }

                    TzClient.Manager.GenerateEvents(answer);

                    // Clearing Owner before activating it lets the former owner take focus when
                    // this form closes.
                    Form owner = Owner;
                    Owner = null;
                    if (owner != null)
                        owner.Activate();

                    //фикс для GetCompanyByUid связан с модальностью окна диалога (await)
                    DialogResult = DialogResult.OK;
                    // DialogResult is set before Close because the code is running after an await
                    // inside the click handler.
                    Close();
                }
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult of Cancel closes the modal dialog after this call.
            TzClient.Manager.Abort();
        }

        private void dtp_FiscalYearFrom_ValueChanged(object sender, EventArgs e)
        {
            // Until can never be earlier than From. It is reset to the day before From's
            // anniversary, so the first of April gives the thirty-first of March of the next year.
            dtp_FiscalYearUntil.MinValue = dtp_FiscalYearFrom.Value;
            dtp_FiscalYearUntil.Value = dtp_FiscalYearFrom.Value.Date.AddYears(1).AddDays(-1);
            CheckClient();
        }

        private void dtp_FiscalYearUntil_ValueChanged(object sender, EventArgs e)
        {
            CheckClient();
        }

        private void tb_Name_TextChanged(object sender, EventArgs e)
        {
            CheckClient();
        }

		#region Component Designer generated code

		/// <summary>
		/// Builds the layout and wires the handlers. Create starts disabled, and Accept and Cancel
		/// are bound to Create and Cancel.
		/// </summary>
		private void InitializeComponent()
		{
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_Create = new PelriDor.TzButton();
            this.line_Properties = new PelriDor.Line();
            this.tb_Name = new PelvaTor.Controls.CompanyControl();
            this.lbl_Name = new PelriDor.TzLabel();
            this.lbl_ClientNumber = new PelriDor.TzLabel();
            this.ce_ListClient = new PelriDor.TzComboBox();
            this.lbl_ListOfTemplateClient = new PelriDor.TzLabel();
            this.line_ClientTemplate = new PelriDor.Line();
            this.line_FiscalYear = new PelriDor.Line();
            this.lbl_FiscalYearUntil = new PelriDor.TzLabel();
            this.lbl_FiscalYearFrom = new PelriDor.TzLabel();
            this.dtp_FiscalYearUntil = new PelriDor.TzDateTimePicker();
            this.dtp_FiscalYearFrom = new PelriDor.TzDateTimePicker();
            this.tb_ClientNumber = new PelriDor.TzTextBox();
            this.chb_ShowAll = new PelriDor.TzCheckBox();
            this.rb_FromXML = new PelriDor.TzRadioButton();
            this.rb_FromDB = new PelriDor.TzRadioButton();
            this.cb_DBStorage = new PelriDor.TzComboBox();
            this.lbl_DataStorage = new PelriDor.TzLabel();
            this.cb_DBServer = new PelriDor.TzComboBox();
            this.lbl_DBServer = new PelriDor.TzLabel();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(234, 321);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 21;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Create
            // 
            this.btn_Create.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Create.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Create.Enabled = false;
            this.btn_Create.Location = new System.Drawing.Point(50, 321);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(100, 23);
            this.btn_Create.TabIndex = 20;
            this.btn_Create.Text = "Create";
            this.btn_Create.TextID = 0;
            this.btn_Create.TooltipText = "";
            this.btn_Create.UseVisualStyleBackColor = false;
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
            // 
            // line_Properties
            // 
            this.line_Properties.Caption = "Properties";
            this.line_Properties.ForeColor = System.Drawing.Color.Blue;
            this.line_Properties.LineColor = System.Drawing.Color.DarkGray;
            this.line_Properties.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Properties.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Properties.LineWidth = 1;
            this.line_Properties.Location = new System.Drawing.Point(8, 8);
            this.line_Properties.Name = "line_Properties";
            this.line_Properties.Size = new System.Drawing.Size(364, 18);
            this.line_Properties.TabIndex = 0;
            this.line_Properties.Text = "Properties";
            this.line_Properties.TextID = 0;
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(160, 52);
            this.tb_Name.MaxLength = 100;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(212, 20);
            this.tb_Name.TabIndex = 4;
            this.tb_Name.TextChanged += new System.EventHandler(this.tb_Name_TextChanged);
            // 
            // lbl_Name
            // 
            this.lbl_Name.AutoEllipsis = true;
            this.lbl_Name.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_Name.ForeColor = System.Drawing.Color.Black;
            this.lbl_Name.Location = new System.Drawing.Point(16, 52);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(134, 18);
            this.lbl_Name.TabIndex = 3;
            this.lbl_Name.Text = "Name";
            this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Name.TextID = 0;
            this.lbl_Name.TooltipText = "";
            // 
            // lbl_ClientNumber
            // 
            this.lbl_ClientNumber.AutoEllipsis = true;
            this.lbl_ClientNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_ClientNumber.ForeColor = System.Drawing.Color.Black;
            this.lbl_ClientNumber.Location = new System.Drawing.Point(16, 28);
            this.lbl_ClientNumber.Name = "lbl_ClientNumber";
            this.lbl_ClientNumber.Size = new System.Drawing.Size(134, 18);
            this.lbl_ClientNumber.TabIndex = 1;
            this.lbl_ClientNumber.Text = "Client Number";
            this.lbl_ClientNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ClientNumber.TextID = 0;
            this.lbl_ClientNumber.TooltipText = "";
            // 
            // ce_ListClient
            // 
            this.ce_ListClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ce_ListClient.IsLocalizableItems = true;
            this.ce_ListClient.Location = new System.Drawing.Point(160, 216);
            this.ce_ListClient.Name = "ce_ListClient";
            this.ce_ListClient.Size = new System.Drawing.Size(212, 21);
            this.ce_ListClient.TabIndex = 14;
            this.ce_ListClient.SelectedIndexChanged += new System.EventHandler(this.ce_ListClient_SelectedIndexChanged);
            // 
            // lbl_ListOfTemplateClient
            // 
            this.lbl_ListOfTemplateClient.AutoEllipsis = true;
            this.lbl_ListOfTemplateClient.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_ListOfTemplateClient.ForeColor = System.Drawing.Color.Black;
            this.lbl_ListOfTemplateClient.Location = new System.Drawing.Point(16, 218);
            this.lbl_ListOfTemplateClient.Name = "lbl_ListOfTemplateClient";
            this.lbl_ListOfTemplateClient.Size = new System.Drawing.Size(143, 18);
            this.lbl_ListOfTemplateClient.TabIndex = 13;
            this.lbl_ListOfTemplateClient.Text = "List of Template Clients";
            this.lbl_ListOfTemplateClient.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ListOfTemplateClient.TextID = 0;
            this.lbl_ListOfTemplateClient.TooltipText = "";
            // 
            // line_ClientTemplate
            // 
            this.line_ClientTemplate.Caption = "Client Template";
            this.line_ClientTemplate.ForeColor = System.Drawing.Color.Blue;
            this.line_ClientTemplate.LineColor = System.Drawing.Color.DarkGray;
            this.line_ClientTemplate.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_ClientTemplate.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_ClientTemplate.LineWidth = 1;
            this.line_ClientTemplate.Location = new System.Drawing.Point(8, 88);
            this.line_ClientTemplate.Name = "line_ClientTemplate";
            this.line_ClientTemplate.Size = new System.Drawing.Size(364, 18);
            this.line_ClientTemplate.TabIndex = 5;
            this.line_ClientTemplate.Text = "Client Template";
            this.line_ClientTemplate.TextID = 0;
            // 
            // line_FiscalYear
            // 
            this.line_FiscalYear.Caption = "Fiscal Year";
            this.line_FiscalYear.ForeColor = System.Drawing.Color.Blue;
            this.line_FiscalYear.LineColor = System.Drawing.Color.DarkGray;
            this.line_FiscalYear.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_FiscalYear.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_FiscalYear.LineWidth = 1;
            this.line_FiscalYear.Location = new System.Drawing.Point(8, 240);
            this.line_FiscalYear.Name = "line_FiscalYear";
            this.line_FiscalYear.Size = new System.Drawing.Size(364, 21);
            this.line_FiscalYear.TabIndex = 15;
            this.line_FiscalYear.Text = "Fiscal Year";
            this.line_FiscalYear.TextID = 0;
            // 
            // lbl_FiscalYearUntil
            // 
            this.lbl_FiscalYearUntil.AutoEllipsis = true;
            this.lbl_FiscalYearUntil.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_FiscalYearUntil.ForeColor = System.Drawing.Color.Black;
            this.lbl_FiscalYearUntil.Location = new System.Drawing.Point(16, 282);
            this.lbl_FiscalYearUntil.Name = "lbl_FiscalYearUntil";
            this.lbl_FiscalYearUntil.Size = new System.Drawing.Size(128, 18);
            this.lbl_FiscalYearUntil.TabIndex = 18;
            this.lbl_FiscalYearUntil.Text = "Fiscal Year Until";
            this.lbl_FiscalYearUntil.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_FiscalYearUntil.TextID = 0;
            this.lbl_FiscalYearUntil.TooltipText = "";
            // 
            // lbl_FiscalYearFrom
            // 
            this.lbl_FiscalYearFrom.AutoEllipsis = true;
            this.lbl_FiscalYearFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_FiscalYearFrom.Location = new System.Drawing.Point(16, 260);
            this.lbl_FiscalYearFrom.Name = "lbl_FiscalYearFrom";
            this.lbl_FiscalYearFrom.Size = new System.Drawing.Size(128, 18);
            this.lbl_FiscalYearFrom.TabIndex = 16;
            this.lbl_FiscalYearFrom.Text = "Fiscal Year From";
            this.lbl_FiscalYearFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_FiscalYearFrom.TextID = 0;
            this.lbl_FiscalYearFrom.TooltipText = "";
            // 
            // dtp_FiscalYearUntil
            // 
            this.dtp_FiscalYearUntil.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_FiscalYearUntil.Location = new System.Drawing.Point(160, 282);
            this.dtp_FiscalYearUntil.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_FiscalYearUntil.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_FiscalYearUntil.Name = "dtp_FiscalYearUntil";
            this.dtp_FiscalYearUntil.ReadOnly = false;
            this.dtp_FiscalYearUntil.Size = new System.Drawing.Size(142, 20);
            this.dtp_FiscalYearUntil.TabIndex = 19;
            this.dtp_FiscalYearUntil.Value = new System.DateTime(2004, 9, 10, 14, 39, 16, 937);
            this.dtp_FiscalYearUntil.ValueChanged += new System.EventHandler(this.dtp_FiscalYearUntil_ValueChanged);
            // 
            // dtp_FiscalYearFrom
            // 
            this.dtp_FiscalYearFrom.AllowSetValueBeyondMinimumMaximumValues = false;
            this.dtp_FiscalYearFrom.Location = new System.Drawing.Point(160, 256);
            this.dtp_FiscalYearFrom.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtp_FiscalYearFrom.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtp_FiscalYearFrom.Name = "dtp_FiscalYearFrom";
            this.dtp_FiscalYearFrom.ReadOnly = false;
            this.dtp_FiscalYearFrom.Size = new System.Drawing.Size(142, 20);
            this.dtp_FiscalYearFrom.TabIndex = 17;
            this.dtp_FiscalYearFrom.Value = new System.DateTime(2004, 9, 10, 14, 39, 16, 953);
            this.dtp_FiscalYearFrom.ValueChanged += new System.EventHandler(this.dtp_FiscalYearFrom_ValueChanged);
            // 
            // tb_ClientNumber
            // 
            this.tb_ClientNumber.AllowPaste = true;
            this.tb_ClientNumber.Location = new System.Drawing.Point(160, 28);
            this.tb_ClientNumber.MaxLength = 10;
            this.tb_ClientNumber.Name = "tb_ClientNumber";
            this.tb_ClientNumber.Size = new System.Drawing.Size(212, 20);
            this.tb_ClientNumber.TabIndex = 2;
            // 
            // chb_ShowAll
            // 
            this.chb_ShowAll.Location = new System.Drawing.Point(162, 138);
            this.chb_ShowAll.Name = "chb_ShowAll";
            this.chb_ShowAll.Size = new System.Drawing.Size(210, 18);
            this.chb_ShowAll.TabIndex = 8;
            this.chb_ShowAll.TabStop = false;
            this.chb_ShowAll.Text = "Show All";
            this.chb_ShowAll.TextID = 0;
            this.chb_ShowAll.UseVisualStyleBackColor = true;
            this.chb_ShowAll.CheckedChanged += new System.EventHandler(this.chb_ShowAll_CheckedChanged);
            // 
            // rb_FromXML
            // 
            this.rb_FromXML.Checked = true;
            this.rb_FromXML.Location = new System.Drawing.Point(16, 110);
            this.rb_FromXML.Name = "rb_FromXML";
            this.rb_FromXML.Size = new System.Drawing.Size(143, 24);
            this.rb_FromXML.TabIndex = 6;
            this.rb_FromXML.Text = "From XML";
            this.rb_FromXML.TextID = 0;
            this.rb_FromXML.UseVisualStyleBackColor = true;
            this.rb_FromXML.CheckedChanged += new System.EventHandler(this.rb_XMLClients_CheckedChanged);
            // 
            // rb_FromDB
            // 
            this.rb_FromDB.Location = new System.Drawing.Point(16, 135);
            this.rb_FromDB.Name = "rb_FromDB";
            this.rb_FromDB.Size = new System.Drawing.Size(143, 18);
            this.rb_FromDB.TabIndex = 7;
            this.rb_FromDB.Text = "From DataBase";
            this.rb_FromDB.TextID = 0;
            this.rb_FromDB.UseVisualStyleBackColor = true;
            // 
            // cb_DBStorage
            // 
            this.cb_DBStorage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_DBStorage.IsLocalizableItems = true;
            this.cb_DBStorage.Location = new System.Drawing.Point(160, 190);
            this.cb_DBStorage.Name = "cb_DBStorage";
            this.cb_DBStorage.Size = new System.Drawing.Size(211, 21);
            this.cb_DBStorage.TabIndex = 12;
            this.cb_DBStorage.SelectedIndexChanged += new System.EventHandler(this.cb_DataStorage_SelectedIndexChanged);
            // 
            // lbl_DataStorage
            // 
            this.lbl_DataStorage.AutoEllipsis = true;
            this.lbl_DataStorage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_DataStorage.ForeColor = System.Drawing.Color.Black;
            this.lbl_DataStorage.Location = new System.Drawing.Point(16, 192);
            this.lbl_DataStorage.Name = "lbl_DataStorage";
            this.lbl_DataStorage.Size = new System.Drawing.Size(143, 18);
            this.lbl_DataStorage.TabIndex = 11;
            this.lbl_DataStorage.Text = "Data storage";
            this.lbl_DataStorage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DataStorage.TextID = 0;
            this.lbl_DataStorage.TooltipText = "";
            // 
            // cb_DBServer
            // 
            this.cb_DBServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_DBServer.IsLocalizableItems = true;
            this.cb_DBServer.Location = new System.Drawing.Point(160, 164);
            this.cb_DBServer.Name = "cb_DBServer";
            this.cb_DBServer.Size = new System.Drawing.Size(211, 21);
            this.cb_DBServer.TabIndex = 10;
            this.cb_DBServer.SelectedIndexChanged += new System.EventHandler(this.cb_DBServer_SelectedIndexChanged);
            // 
            // lbl_DBServer
            // 
            this.lbl_DBServer.AutoEllipsis = true;
            this.lbl_DBServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_DBServer.ForeColor = System.Drawing.Color.Black;
            this.lbl_DBServer.Location = new System.Drawing.Point(16, 166);
            this.lbl_DBServer.Name = "lbl_DBServer";
            this.lbl_DBServer.Size = new System.Drawing.Size(143, 18);
            this.lbl_DBServer.TabIndex = 9;
            this.lbl_DBServer.Text = "Data server";
            this.lbl_DBServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_DBServer.TextID = 0;
            this.lbl_DBServer.TooltipText = "";
            // 
            // TzFormClientWizard
            // 
            this.AcceptButton = this.btn_Create;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 361);
            this.Controls.Add(this.cb_DBServer);
            this.Controls.Add(this.lbl_DBServer);
            this.Controls.Add(this.cb_DBStorage);
            this.Controls.Add(this.lbl_DataStorage);
            this.Controls.Add(this.chb_ShowAll);
            this.Controls.Add(this.rb_FromDB);
            this.Controls.Add(this.rb_FromXML);
            this.Controls.Add(this.tb_ClientNumber);
            this.Controls.Add(this.tb_Name);
            this.Controls.Add(this.lbl_FiscalYearUntil);
            this.Controls.Add(this.lbl_FiscalYearFrom);
            this.Controls.Add(this.dtp_FiscalYearUntil);
            this.Controls.Add(this.dtp_FiscalYearFrom);
            this.Controls.Add(this.line_FiscalYear);
            this.Controls.Add(this.line_ClientTemplate);
            this.Controls.Add(this.ce_ListClient);
            this.Controls.Add(this.lbl_ListOfTemplateClient);
            this.Controls.Add(this.lbl_Name);
            this.Controls.Add(this.lbl_ClientNumber);
            this.Controls.Add(this.line_Properties);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Create);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 400);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "TzFormClientWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Client Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
