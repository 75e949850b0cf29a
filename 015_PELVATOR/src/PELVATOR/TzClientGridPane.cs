/*
 * A user control that stacks a client grid over a splitter and a reading pane, where the pane
 * shows the fields of the selected client. Both constructors build the children in InitControl.
 * Grid events for selection, double-click, Enter and delete are turned into this control's own
 * events, and a selection change also refreshes the pane through UpdatePane. GridRatio is the
 * percentage of height given to the grid: ResizeControl applies it once the control has a parent,
 * and grid_SizeChanged updates it while the pane is visible. When ConfigActive is set, settings
 * are loaded through TzConfigManager in OnLoad and saved in Dispose.
 */
#pragma warning disable RCS1139 // Add summary element to documentation comment
namespace PelvaTor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using IxtaVik;
    using DradaVel;
    using PelriDor;

    //***************************************************************
    [
        TzCustomConfigClassAttribute()
    ]
#pragma warning disable RCS1181 // Convert comment to documentation comment
    ///<summary>TzClientGridPane-Instanz als Grid</summary>
#pragma warning restore RCS1181 // Convert comment to documentation comment
    public class TzClientGridPane : UserControl
    {
        /// <summary>
        /// Upper part of the control; UpdatePane reads the selected row's Tag as a Client.
        /// </summary>
        private TzGridClients grid;
        private Splitter splitter;
        private TzReadingPane pane;
        private TzMenuItem mi_Preview;
        /// <summary>
        /// Set only by the two-argument constructor, before InitControl runs; it decides whether
        /// the preview menu item exists and whether PreviewVisible can store a new value.
        /// </summary>
        private bool m_previewPane;
        /// <summary>
        /// The PreviewVisible setter is the only place that copies this flag onto the splitter and
        /// pane visibility.
        /// </summary>
        private bool m_previewVisible;

        /// <summary>
        /// Read by OnLoad and Dispose to decide whether settings are loaded and saved.
        /// </summary>
        private bool m_configActive = true;
        /// <summary>
        /// Percent of this control's height given to the grid; 50 splits it in half.
        /// </summary>
        private int m_GridRatio = 50;

        // Events
        public event NullEventHandler PropertiesClicked;
        public event RowsEventHandler RowsDeleteRequired;
        public event RowEventHandler SelectedRowChanged;
        public event NullEventHandler PreviewVisibleChanged;

        // Properties
        [TzConfigItemAttribute()]
        public bool PreviewVisible
        {
            get { return m_previewVisible; }
            set
            {
                // Without a preview pane, mi_Preview is null and the stored flag stays as it was,
                // but the splitter and pane are still set from that flag and the event still
                // fires.
                if (m_previewPane == true)
                {
                    m_previewVisible = value;
                    mi_Preview.Checked = m_previewVisible;
                }

                splitter.Visible = m_previewVisible;
                pane.Visible = m_previewVisible;

                // Raised on every assignment, even when the value does not change.
                PreviewVisibleChanged?.Invoke();
            }
        }

        [TzConfigItemAttribute()]
        public TzGridClients Grid { get => grid; }

        [TzConfigItemAttribute()]
        public TzReadingPane Pane { get => pane; }

        public bool ConfigActive { get => m_configActive; set => m_configActive = value; }

        [TzConfigItemAttribute()]
        public int GridRatio
        {
            get { return m_GridRatio; }
            set
            {
                // Values outside 0..100 are dropped and the previous ratio stays, so 120 leaves 50
                // in place.
                if (value >= 0 && value <= 100)
                {
                    m_GridRatio = value;
                }
            }
        }

        /// <summary>
        /// Null when the control was built without a preview pane.
        /// </summary>
        public TzMenuItem mi_PreviewPane { get => mi_Preview; }

        /// <summary>
        /// Leaves m_previewPane false and subControl null, so there is no preview menu item and the
        /// reading pane uses its default constructor.
        /// </summary>
        public TzClientGridPane()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            InitControl();
        }

        /// <param name="previewPane"></param>
        /// <param name="subControl"></param>
        public TzClientGridPane(bool previewPane, Control subControl)
        {
            InitializeComponent();

            // Both fields must be set before InitControl, which reads them.
            m_previewPane = previewPane;
            this.subControl = subControl;

            InitControl();
        }

        public void GetClients()
        {
            grid.GetClients();
        }

        /// <summary>
        /// Example with height 568 and ratio 50: grid height 284, splitter at 284 with height 5,
        /// pane at 289 with height 568-284-5=279. The bottom-docked controls keep their heights and
        /// the Fill-docked grid takes what is left.
        /// </summary>
        void ResizeControl()
        {
            this.SuspendLayout();

            grid.Location = new Point(0, 0);
            grid.Size = new Size(this.Width, GridRatio * this.Height / 100);
            splitter.Location = new Point(0, grid.Bottom);
            splitter.Size = new Size(this.Width, 5);
            pane.Location = new Point(0, splitter.Bottom);
            pane.Size = new Size(this.Width, this.Height - grid.Height - splitter.Height);

            this.ResumeLayout(true);
        }

        /// <summary>
        /// With no selection or an untagged row, a new empty Client fills the pane, so the fields
        /// show that client's values instead of stale data.
        /// </summary>
        void UpdatePane()
        {
            TzRow row = Grid.SelectedRow;
            Client client = null;

            if (row != null && row.Tag != null)
            {
                client = row.Tag as Client;
            }
            else
            {
                client = new Client();
            }

            // The pane redraws once, at EndUpdate, instead of once for each field.
            Pane.BeginUpdate();
            // The item and subitem keys used below must match the names given to the groups and
            // subitems in InitControl.
            Pane.Caption = client[TzClientFilter.ClientNumber].StringTrimValue + " - " + client[TzClientFilter.ClientName].StringTrimValue;
            Pane.Items["general_attributes"].SubItems["client_number"].Value = client[TzClientFilter.ClientNumber].StringTrimValue.ToString();
            Pane.Items["general_attributes"].SubItems["name"].Value = client[TzClientFilter.ClientName].StringTrimValue;
            Pane.Items["general_attributes"].SubItems["street"].Value = client[TzClientFilter.ClientAddress].StringTrimValue;
            Pane.Items["general_attributes"].SubItems["zip_code"].Value = client[TzClientFilter.ClientPostCode].StringTrimValue;
            Pane.Items["general_attributes"].SubItems["city"].Value = client[TzClientFilter.ClientAddress2].StringTrimValue;
            Pane.Items["key_data"].SubItems["home_country"].Value = client[TzClientFrnFilter.ClientPlace].StringTrimValue;
            Pane.Items["key_data"].SubItems["key_currency"].Value = client[TzClientFrnFilter.ClientCurrency].StringTrimValue;
            Pane.Items["key_data"].SubItems["client_language"].Value = client[TzClientFrnFilter.ClientLanguage].StringTrimValue;
            Pane.Items["key_data"].SubItems["contact"].Value = client[TzClientFilter.ContactPerson].StringTrimValue;
            Pane.Items["key_data"].SubItems["telephone"].Value = client[TzClientFilter.ClientPhone].StringTrimValue;
            Pane.Items["key_data"].SubItems["remarks"].Value = client[TzClientFilter.Info].StringTrimValue;
            Pane.Items["tax_settings"].SubItems["vat_number"].Value = client[TzClientFilter.ClientTaxPayNo].StringTrimValue;
            // These last three fields take BooleanValue, not a trimmed string.
            Pane.Items["tax_settings"].SubItems["vat_required"].Value = client[TzClientFilter.ClientTaxMandatory].BooleanValue;
            Pane.Items["tax_settings"].SubItems["vat_simplified"].Value = client[TzClientFilter.ClientTaxSimplified].BooleanValue;
            Pane.Items["tax_settings"].SubItems["template_client"].Value = client[TzClientFilter.ClientTaxTemplate].BooleanValue;
            Pane.EndUpdate();
        }

        /// <summary>
        /// Called by both constructors after InitializeComponent, so m_previewPane and subControl
        /// are already set.
        /// </summary>
        protected virtual void InitControl()
        {
            this.SuspendLayout();

            // TzGrid
            //
            grid = new TzGridClients();
            // Fill docking lets the grid take whatever space the bottom-docked splitter and pane
            // leave.
            grid.Dock = DockStyle.Fill;
            grid.Name = "TzGridClients";
            grid.Location = new Point(0, 0);
            grid.Size = new Size(this.Width, this.Height / 2);
            // Configuration on the children is switched off, and Grid and Pane are marked as
            // config items of this control instead.
            grid.ConfigActive = false;

            grid.MenuItemDeleteID = 520007;
            grid.MenuItemSortUpID = 520008;
            grid.MenuItemSortDownID = 520009;
            grid.MenuItemRemoveID = 520010;
            grid.MenuItemFieldChooserID = 520011;

            if (m_previewPane == true)
            {
                mi_Preview = new TzMenuItem("Preview Pane", grid_Preview);
                mi_Preview.CheckOnClick = true;
                // PreviewVisible is still false at this point, so the item starts unchecked.
                mi_Preview.Checked = PreviewVisible;
                mi_Preview.TextID = 520013;

                grid.AddMenuItemToBottom(mi_Preview, TzContextMenuItemEnabled.OnRowSelected, true);
            }

            grid.DeleteCaptionID = 520014;
            grid.DeleteMessageID = 520015;

            //
            // Splitter
            //
            splitter = new Splitter();
            splitter.Dock = DockStyle.Bottom;
            splitter.Name = "Splitter";
            splitter.Location = new Point(0, grid.Bottom);
            splitter.Size = new Size(this.Width, 5);
            splitter.BorderStyle = BorderStyle.FixedSingle;

            //
            // TzReadingPane
            //
            if (subControl == null)
            {
                pane = new TzReadingPane();
            }
            else
            {
                pane = new TzReadingPane(subControl);
            }

            pane.Dock = DockStyle.Bottom;
            pane.Name = "Pane";
            pane.Location = new Point(0, splitter.Bottom);
            pane.Size = new Size(this.Width, this.Height - grid.Height - splitter.Height);
            pane.ButtonOpenID = 26900;
            pane.IsButtonVisible = true;

            pane.ConfigActive = false;
            pane.BeginUpdate();
            pane.Items.Clear();

            // The later assignment is the one that stays in effect.
            pane.ButtonOpenID = 3600;  // Open
            pane.IsButtonVisible = true;

            {
                // Each group sits in its own block so the name group can be reused. The Name set
                // here is the key UpdatePane looks up.
                ReadingItem group = new ReadingItem();
                group.CaptionID = 3601;  // General Attributes
                group.Height = 168;
                group.Location = new Point(6, 8);
                group.Name = "general_attributes";

                // Subitems
                //
                group.SubItems.Add(new ReadingSubItem("client_number", 3602));  // Client number
                group.SubItems.Add(new ReadingSubItem("name", 3603));   // Name
                group.SubItems.Add(new ReadingSubItem("street", 3604));   // Street
                group.SubItems.Add(new ReadingSubItem("zip_code", 3605));   // ZIP code
                group.SubItems.Add(new ReadingSubItem("city", 3606));   // City

                group.Width = 260;
                group.WidthCaption = 50;

                pane.Items.Add(group);
            }
            {
                ReadingItem group = new ReadingItem();
                group.CaptionID = 3607;  // Key Data
                group.Height = 168;
                // The groups sit side by side: 6+260=266 leaves a gap before 286, and 286+300=586
                // leaves one before 606.
                group.Location = new Point(286, 8);
                group.Name = "key_data";

                // Subitems
                //
                group.SubItems.Add(new ReadingSubItem("home_country", 3608));   // Home country
                group.SubItems.Add(new ReadingSubItem("key_currency", 3609));   // Key currency
                group.SubItems.Add(new ReadingSubItem("client_language", 3610));   // Client language
                group.SubItems.Add(new ReadingSubItem("contact", 3611));   // Contact
                group.SubItems.Add(new ReadingSubItem("telephone", 3612));   // Telephone
                group.SubItems.Add(new ReadingSubItem("remarks", 3613));   // Remarks

                group.Width = 300;
                group.WidthCaption = 60;

                pane.Items.Add(group);
            }
            {
                ReadingItem group = new ReadingItem();
                group.CaptionID = 3614;  // Tax Settings
                group.Height = 208;
                group.Location = new Point(606, 8);
                group.Name = "tax_settings";

                // Subitems
                //
                group.SubItems.Add(new ReadingSubItem("vat_number", 3615));   // VAT number
                group.SubItems.Add(new ReadingSubItem("vat_required", 3616));   // VAT required
                group.SubItems.Add(new ReadingSubItem("vat_simplified", 3617));   // VAT simplified
                group.SubItems.Add(new ReadingSubItem("template_client", 3620));   // Template client

                group.Width = 300;
                group.WidthCaption = 60;

                pane.Items.Add(group);
            }

            pane.EndUpdate();

            // Handlers
            //
            grid.SelectedIndexChanged += grid_SelectedIndexChanged;
            grid.MouseDoubleClicked += grid_MouseDoubleClicked;
            grid.BeforeRowsDeleted += grid_BeforeRowDeleted;
            grid.KeyDown += grid_KeyDown;
            grid.SizeChanged += grid_SizeChanged;

            pane.OpenButtonClicked += pane_OpenButtonClicked;

            // The order of adding sets the dock order: the pane docks to the bottom first, the
            // splitter goes above it, and the grid fills the rest.
            this.Controls.Add(grid);
            this.Controls.Add(splitter);
            this.Controls.Add(pane);
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Detaches the handlers, then disposes and nulls the grid and pane, so a second call does
        /// nothing.
        /// </summary>
        protected virtual void DoneControl()
        {
            if (grid != null)
            {
                grid.SelectedIndexChanged -= grid_SelectedIndexChanged;
                grid.MouseDoubleClicked -= grid_MouseDoubleClicked;
                grid.BeforeRowsDeleted -= grid_BeforeRowDeleted;
                grid.KeyDown -= grid_KeyDown;
                grid.SizeChanged -= grid_SizeChanged;

                grid.Dispose();
                grid = null;
            }
            if (pane != null)
            {
                pane.OpenButtonClicked -= pane_OpenButtonClicked;
                pane.Dispose();
                pane = null;
            }
        }

        /// <summary>
        /// External subscribers run first, then the grid shows its own properties view.
        /// </summary>
        protected virtual void OnPropertiesClicked()
        {
            PropertiesClicked?.Invoke();

            Grid.ShowProperties();
        }

        /// <param name="row"></param>
        protected virtual void OnSelectedRowChanged(TzRow row)
        {
            SelectedRowChanged?.Invoke(row);

            UpdatePane();
        }

        /// <param name="rows"></param>
        protected virtual void OnRowDeleteRequired(TzRow[] rows)
        {
            RowsDeleteRequired?.Invoke(rows);
        }

        protected override void OnLoad(EventArgs e)
        {
            if (ConfigActive == true)
            {
                // Runs before LoadItem, so it works on the columns as InitControl built them, not
                // as loaded.
                grid.SaveColumnDefaults();

                TzConfigManager.Instance.LoadItem(this);
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// The layout is applied only once there is a parent. m_ResizeActive is on only while
        /// parented, so size changes before that do not overwrite the ratio.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (this.Parent != null)
            {
                ResizeControl();
            }

            m_ResizeActive = (this.Parent != null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // Saving happens before DoneControl while Grid and Pane still exist, since both
                // are config items.
                if (ConfigActive == true)
                {
                    TzConfigManager.Instance.SaveItem(this);
                }

                DoneControl();
            }

            base.Dispose(disposing);
        }

        void grid_SelectedIndexChanged(TzRow row)
        {
            OnSelectedRowChanged(row);
        }

        /// <summary>
        /// Gates grid_SizeChanged; OnParentChanged sets it.
        /// </summary>
        bool m_ResizeActive = false;

        /// <summary>
        /// Example: a grid of 300 in a 568 control gives 30000/568 = 52 after integer division.
        /// This runs only while the preview is visible, because a hidden pane lets the grid take
        /// nearly all the height.
        /// </summary>
        void grid_SizeChanged(object sender, System.EventArgs e)
        {
            if (m_ResizeActive && PreviewVisible == true && this.Height > 0)
            {
                m_GridRatio = grid.Height * 100 / this.Height;
            }
        }

        /// <summary>
        /// The menu item's check state goes through the PreviewVisible setter, which shows or hides
        /// the splitter and pane and raises PreviewVisibleChanged.
        /// </summary>
        void grid_Preview(object sender, System.EventArgs args)
        {
            PreviewVisible = mi_Preview.Checked;
        }

        /// <summary>
        /// Enter does the same as a double-click or the pane's open button.
        /// </summary>
        void grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnPropertiesClicked();
            }
        }

        void grid_MouseDoubleClicked(object sender, System.EventArgs e)
        {
            OnPropertiesClicked();
        }

        /// <summary>
        /// The grid's own delete is cancelled, and the rows are handed to RowsDeleteRequired
        /// subscribers.
        /// </summary>
        void grid_BeforeRowDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            args.Cancel = true;

            OnRowDeleteRequired(rows);
        }

        void pane_OpenButtonClicked(object sender, System.EventArgs e)
        {
            OnPropertiesClicked();
        }

        /// <summary>
        /// Set only by the two-argument constructor before InitControl, which passes it to the
        /// reading pane.
        /// </summary>
        private Control subControl;

        #region Component Designer generated code
        /// <summary>
        /// Gives the default size 832x568 that InitControl's first sizes are based on.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // TzClientGridPane
            //
            this.Name = "TzClientGridPane";
            this.Size = new System.Drawing.Size(832, 568);
        }
        #endregion
    }
}
#pragma warning restore RCS1139 // Add summary element to documentation comment
