/*
 * Toolbar for picking, creating, editing, deleting and saving settings templates. InitTemplates
 * builds the list with a default template first and copies of the supplied templates after it.
 * FillTemplates must run next: it sorts that list into the combo box and selects the entry whose
 * GUID matches templates.Default. Selecting an entry offers to save unsaved edits to the previous
 * template, records the new default, makes it the Settings object and raises TemplateChanged.
 * Settings listens to the current template's property changes, so edits set IsModified and show
 * the Save button; subscribers to TemplateSaved and TemplateDeleted can refuse a save or a delete.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using TelbeNix;
// das Eigenschaftenfenster einer Vorlage ist 015 TzFormTemplateSettings (Name, Beschreibung, Einstellungen)
using TzFormTemplateProperties = PelvaTor.TzFormTemplateSettings;

namespace PelvaTor
{
    [TzCustomConfigClassAttribute()]
    public class TzTemplateBar : PelriDor.TzToolStrip
    {
        #region VARS

        private System.ComponentModel.IContainer components;


        private PelriDor.TzToolStripComboBox    tcb_Templates;
        private PelriDor.TzToolStripDropDownButton   tdbtn_Templates;
        private PelriDor.TzMenuItem   mi_New;
        private PelriDor.TzMenuItem   mi_Properties;
        private PelriDor.TzMenuItem   mi_Delete;
        private PelriDor.TzToolStripButton tbtn_Save;
        private ToolStripSeparator ts_Sep1;

        /// <summary>
        /// Owned list shown in the combo box. Its Default holds the GUID of the entry to select and
        /// is updated on selection, creation, editing and deletion.
        /// </summary>
        private TzTemplateSettingsItems<TzTemplateSettings>     templates;
        /// <summary>
        /// The template whose PropertyChanged is observed; assign it only through the Settings
        /// property so the subscription moves with it.
        /// </summary>
        private TzTemplateSettings                              settings;

        /// <summary>
        /// The template built from XML in InitTemplates; it is the first entry added and is
        /// compared by reference in IsDefaultTemplate.
        /// </summary>
        private TzTemplateSettings                              defaultTemplate;

        /// <summary>
        /// When true, NewTemplate turns new import templates into the custom kind for the current
        /// client; the flag is also passed to the new template dialog.
        /// </summary>
        public bool                    onlyCustom;
        #endregion

        #region PROPERTIES

        [TzConfigItem()]
        public TzTemplateSettingsItems<TzTemplateSettings>  Templates
        {
            get { return templates;}
        }

        public TzTemplateSettings CurrTemplate
        {
            get { return tcb_Templates.SelectedItem as TzTemplateSettings;}
            set { tcb_Templates.SelectedItem = value;}
        }

        public TzTemplateSettings DefaultTemplate
        {
            get { return defaultTemplate;}
        }
        public TzTemplateSettings Settings
        {
            get { return settings;}
            // The old template is detached before the new one is attached, so edits to an inactive
            // template never mark the bar modified; assigning null, as Done does, only detaches.
            set  
            { 
                if (settings != null)
                    settings.PropertyChanged -= settings_PropertyChanged;

                settings = value;

                if (settings != null)
                    settings.PropertyChanged += settings_PropertyChanged;
            }
        }

        public bool IsDefaultTemplate
        {
            // Reference comparison: true only for the very object created in InitTemplates, not
            // for an equal copy of it.
            get { return (CurrTemplate == defaultTemplate); }
        }

        public bool IsModified
        {
            get { return Settings.isModified; }
            // The flag lives on the template, while the Save button's visibility follows the value
            // even when Settings is null.
            set
            {
                if (Settings != null)
                    Settings.isModified = value;
                tbtn_Save.Visible = value;
            }
        }

        #endregion
        #region EVENTS
        public event TemplateEventHandler1 TemplateChanged;
        /// <summary>
        /// TemplateSaved and TemplateDeleted handlers return a bool, which SaveSelected and
        /// DeleteTemplate read as accept or refuse.
        /// </summary>
        public event TemplateEventHandler2 TemplateSaved;
        public event TemplateEventHandler1 TemplateOnSaved;

        public event TemplateEventHandler2 TemplateCreated;
        public event TemplateEventHandler2 TemplateDeleted;
        #endregion

        #region VARS
        /// <summary>
        /// While locked, settings_PropertyChanged ignores changes; DiscardChanges locks it around
        /// Restore.
        /// </summary>
        private TzEventLocker lockProperties = new TzEventLocker(true);
        /// <summary>
        /// Passed to the new template dialog along with onlyCustom and the list.
        /// </summary>
        public bool isImport = true;
        #endregion

        #region CONSTRUCTORS

        public TzTemplateBar()
        {
            Init();
        }

        public TzTemplateBar(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            //
            // Required for Windows.Forms Class Composition Designer support
            //

            Init();
        }

     
        private void Init()
        {
            InitializeComponent();

            mi_New.TextID = 157507;
            mi_Properties.TextID = 157508;
            mi_Delete.TextID = 157509;
            this.tdbtn_Templates.TextID = 157500;
            this.tbtn_Save.TextID = 157501;
            // The properties entry is visible only when TzTypesSettings.isDebugMode is set.
            mi_Properties.Visible = TzTypesSettings.isDebugMode;
        }


        private void Done()
        {
            if (components != null)
            {
                components.Dispose();
                components = null;
            }

            if (templates != null)
            {
                templates.Clear();
                templates = null;
            }

            // Setting Settings to null also unsubscribes from the last template's PropertyChanged.
            Settings = null;
        }

#endregion
#region METHODS

        private string SaveTemplate(TzTemplateSettings template)
        {
            // SaveDefaultTemplate passes the string returned by Save on to its caller;
            // SaveSelected ignores it.
            return template.Save();
        }

        public  void InitTemplates(Type type, String xmlString, List<TzTemplateSettings> listSettings)
        {
            // Each call replaces the whole list, so templates from an earlier call are dropped.
            templates = new TzTemplateSettingsItems<TzTemplateSettings>();
            templates.Init(type);

            // Import and export types use their shared Default instances; any other type is
            // created through its parameterless constructor.
            if (type == typeof(TzImportSettings))
                defaultTemplate = TzImportSettings.Default;
            else if (type == typeof(TzExportSettings))
                defaultTemplate = TzExportSettings.Default;
            else
                defaultTemplate = Activator.CreateInstance(type) as TzTemplateSettings;

            // The default is rebuilt from xmlString: body is set first and Restore loads from it.
            // GUID, the skip-wizard flag and the name are then reset, so values read from the XML
            // do not carry over.
            defaultTemplate.body = xmlString;

            defaultTemplate.Restore();

            defaultTemplate.GUID = Guid.Empty;
            defaultTemplate.IsSkipWizard = false;
            defaultTemplate.Name = "";

            // The default is added before the supplied templates; FillTemplates later sorts the
            // list with TzTemplateSettingsComparer.
            templates.Add(defaultTemplate);

            foreach (TzTemplateSettings ps in listSettings)
            {
                // GUID is copied after Clone so each copy keeps its source's identity and can
                // match templates.Default.
                TzTemplateSettings bps = ps.Clone() as TzTemplateSettings;
                bps.GUID = ps.GUID;
                templates.Add(bps);
            }

         }

        public  void FillTemplates()
        {
            templates.Sort(new TzTemplateSettingsComparer());

            tcb_Templates.Items.Clear();
            Object obj = null;

            foreach (TzTemplateSettings ps in templates )
            {
                // isShowed is reset for every entry on each refill.
                ps.isShowed = false;
                tcb_Templates.Items.Add(ps);

                if (ps.GUID == templates.Default)
                    obj = ps;
            }

            // If no GUID matches templates.Default, the first sorted entry is selected; with an
            // empty list the selection becomes null.
            if (obj == null && tcb_Templates.Items.Count > 0)
                obj = tcb_Templates.Items[0];

            tcb_Templates.SelectedItem = obj;

            // A refill ends unmodified, which hides the Save button.
            IsModified = false;
        }

        public  bool NewTemplate()
        {
            using (TzFormNewTemplate form = new TzFormNewTemplate())
            {
                form.Name = "FormNewTemplate";
                form.Owner = this.FindForm();
                form.FillData(isImport, onlyCustom, templates);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    TzTemplateSettings ts = form.Template;

                    // The import fields are changed between Lock and Unlock calls on the template.
                    if (this.onlyCustom && (ts is TzImportSettings))
                    {
                        TzImportSettings  tis = ts as TzImportSettings;
                        tis.Lock();
                        tis.ImportKind = TzImportKind.Custom;
                        tis.ImportClient = TzClient.Instance.Client.Name;
                        tis.Unlock();
                    }

                    // A new template starts virtual; SaveSelected clears the flag once
                    // TemplateSaved accepts it.
                    ts.isVirtual = true;

                    templates.Add(ts);

                    // Making the new template the default before FillTemplates is what makes the
                    // refill select it.
                    templates.Default = ts.GUID;

                    FillTemplates();

                    return true;
                }
                return false;
            }
         }

        public  String SaveDefaultTemplate()
        {
            return SaveTemplate(defaultTemplate);
        }

        public bool SaveSelected()
        {
            bool bResult = true;

            TzTemplateSettings template = this.Settings;

            // body is kept so a refused save can restore the template's previous text.
            string  body = template.body;

            SaveTemplate(template);
            // A default template, or a bar with no TemplateSaved handler, counts as saved at once.
            // Otherwise the handler's answer decides whether the template stays modified and
            // whether false is returned.
            if (!template.IsDefault && TemplateSaved != null)
            {
                if (TemplateSaved(template))
                {
                    template.isVirtual = false;
                    IsModified = false;
                }
                else
                {
                    template.body = body;
                    bResult = false;
                    IsModified = true;
                }
            }
            else
                IsModified = false;


            // TemplateOnSaved fires after every attempt, including a refused one.
            if (TemplateOnSaved != null)
                TemplateOnSaved(template);

            return bResult;
        }


        public bool AcceptModified(bool isAsc)
        {
             if (!IsModified)
                return true;

             // An unmodified template returns true at once. With isAsc the user chooses: Yes saves
             // and No discards. Without isAsc the changes are saved without asking.
             if (isAsc)
            if (MessageBox.Show(this.FindForm(),
                                TzLocalization.CreateToolTipText(157520, "Template '{0}' is modified. Do you want to save it?", Settings),
                                TzLocalization.CreateText(157520, "Save template"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                 return SaveSelected();
            else 
                 return DiscardChanges();


            return SaveSelected();
        }


        public bool DiscardChanges()
        {
            TzTemplateSettings ts = Settings;
            // Restore runs while lockProperties is locked, so the changes it makes do not reach
            // settings_PropertyChanged and set IsModified again.
            lockProperties.Lock();
            ts.Restore();
            lockProperties.Unlock();
            IsModified = false;
            return true;
        }


        public void FocusCommbo()
        {
            tcb_Templates.Focus();
        }


        protected override void Dispose( bool disposing )
        {
            // Done runs only when disposing is true, releasing components, the list and the
            // settings subscription.
            if(disposing)
        	    Done();

		    base.Dispose( disposing );
        }

#endregion

#region EVENTS
        /// <summary>
        /// Creates new template.
        /// </summary>
        void mi_New_Click(object sender, System.EventArgs e)
        {
            NewTemplate();
        }

        /// <summary>
        /// Shows the properties dialog for selected template.
        /// </summary>
        void mi_Properties_Click(object sender, System.EventArgs e)
        {
            using (TzFormTemplateProperties  form = new TzFormTemplateProperties())
            {
                form.Name = "FormTemplateProperties";
                form.Owner = this.FindForm();

                // The dialog edits a clone, so Cancel leaves the listed template untouched. On OK
                // the clone replaces the old entry: it becomes default, is added and made
                // Settings, and the old entry is removed. The list is then refilled and marked
                // modified, since the change still needs saving.
                TzTemplateSettings tsOld = CurrTemplate;

                TzTemplateSettings ts = (TzTemplateSettings)tsOld.Clone();

                ts.GUID = tsOld.GUID;

                form.Template = ts;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    templates.Default = ts.GUID;
                    templates.Add(ts);
                    Settings = ts;
                    templates.Remove(tsOld);
                    FillTemplates();
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Deletes selected template.
        /// </summary>
        void DeleteTemplate()
        {
            // A TemplateDeleted handler returning false vetoes the removal; with no handler the
            // delete goes ahead.
            if (TemplateDeleted != null && !TemplateDeleted(CurrTemplate))
                return;

            templates.Remove(CurrTemplate);

            Guid  gd = Guid.Empty;

            // The new default is the last remaining entry. For example, removing the third of four
            // sorted entries selects the one that was fourth. An empty list clears the default.
            if (templates.Count > 0)
                gd  = templates[templates.Count-1].GUID;

            templates.Default = gd;
            FillTemplates();
        }


        /// <summary>
        /// Deletes selected template.
        /// </summary>
        void mi_Delete_Click(object sender, System.EventArgs e)
        {
             DeleteTemplate();
        }


        /// <summary>
        /// Saves currently selected template.
        /// </summary>
        void mi_SaveAsSelected_Click(object sender, System.EventArgs e)
        {
            SaveSelected();
        }


        /// <summary>
        /// Controls Hot Keys for combobox.
        /// </summary>
        void tcb_Templates_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Pressing Delete in the combo box deletes the selected template, but only when one is
            // selected.
            if (e.KeyCode == Keys.Delete && CurrTemplate != null)
                DeleteTemplate();
        }


        /// <summary>
        /// Raise template changed event.
        /// </summary>
        void tcb_Templates_SelectedItemChanged(object sender, System.EventArgs e)
        {
            // The save prompt appears only while the previously active template is still in the
            // list; after DeleteTemplate removes it, no question is asked.
            if (templates.Contains(settings))
                AcceptModified(true);

            TzTemplateSettings ts =  CurrTemplate;

            // With nothing selected, the default is cleared and the tooltip emptied.
            if (ts == null)
            {
                templates.Default = Guid.Empty;
                this.tcb_Templates.ToolTipText = "";
            }
            else
            {
                templates.Default = ts.GUID;
                this.tcb_Templates.ToolTipText = ts.GetLocalizeDescription();
            }
            OnTemplateChanged();
        }


        private void OnTemplateChanged()
        {
            // Settings is switched before TemplateChanged is raised, so handlers already see the
            // new template as the observed one.
            this.Settings = CurrTemplate;

            if (TemplateChanged != null)
                TemplateChanged(this.Settings);
            FocusCommbo();
        }


        private void tbtn_Save_Click(object sender, System.EventArgs e)
        {
            SaveSelected();
        }


        private void settings_PropertyChanged(object sender, TzTemplateSettingsEventArgs args)
        {
            // A change counts only while lockProperties is unlocked and only for a non-default
            // template. The handler sets Cancel, applies the change through ChangeValue, and then
            // marks the bar modified.
            if (lockProperties.Unlocked && !args.Sender.IsDefault)
            {
                args.Cancel = true;
                 args.ChangeValue();
                IsModified = true;
            }
        }
        #endregion


#region Component Designer generated code


        /// <summary>
        /// Creates the strip items and wires their handlers; SelectedItemChanged and KeyDown on the
        /// combo box drive selection and deletion.
        /// </summary>
        private void InitializeComponent()
        {
		    this.tcb_Templates = new PelriDor.TzToolStripComboBox();
		    this.tdbtn_Templates = new PelriDor.TzToolStripDropDownButton();
		    this.mi_New = new PelriDor.TzMenuItem();
		    this.mi_Properties = new PelriDor.TzMenuItem();
		    this.mi_Delete = new PelriDor.TzMenuItem();
		    this.ts_Sep1 = new System.Windows.Forms.ToolStripSeparator();
		    this.tbtn_Save = new PelriDor.TzToolStripButton();
            this.SuspendLayout();
			// 
			// tbtn_Save
			// 
			this.tbtn_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbtn_Save.Name = "tbtn_Save";
			this.tbtn_Save.Size = new System.Drawing.Size(60, 18);
			this.tbtn_Save.Text = "Save ...";
			this.tbtn_Save.ToolTipText = "Save ...";
			this.tbtn_Save.Click += new System.EventHandler(this.tbtn_Save_Click);
			// 
			// tcb_Templates
			// 
			this.tcb_Templates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tcb_Templates.Name = "tcb_Templates";
			this.tcb_Templates.Size = new System.Drawing.Size(240, 21);
			this.tcb_Templates.SelectedItemChanged += new System.EventHandler(this.tcb_Templates_SelectedItemChanged);
			this.tcb_Templates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tcb_Templates_KeyDown);
			// 
			// tdbtn_Templates
			// 
			this.tdbtn_Templates.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_New,
            this.mi_Properties,
            this.mi_Delete});
			this.tdbtn_Templates.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tdbtn_Templates.Name = "tdbtn_Templates";
			this.tdbtn_Templates.Size = new System.Drawing.Size(69, 22);
			this.tdbtn_Templates.Text = "Templates";
			// 
			// mi_New
			// 
			this.mi_New.Name = "mi_New";
			this.mi_New.Size = new System.Drawing.Size(152, 22);
			this.mi_New.Text = "New";
			this.mi_New.Click += new System.EventHandler(this.mi_New_Click);
			// 
			// mi_Properties
			// 
			this.mi_Properties.Name = "mi_Properties";
			this.mi_Properties.Size = new System.Drawing.Size(152, 22);
			this.mi_Properties.Text = "Properties";
			this.mi_Properties.Click += new System.EventHandler(this.mi_Properties_Click);
			// 
			// mi_Delete
			// 
			this.mi_Delete.Name = "mi_Delete";
			this.mi_Delete.Size = new System.Drawing.Size(152, 22);
			this.mi_Delete.Text = "Delete";
			this.mi_Delete.Click += new System.EventHandler(this.mi_Delete_Click);
			// 
			// TzToolStrip
			// 
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tdbtn_Templates,
            this.tcb_Templates,
            this.tbtn_Save});
			this.Name = "TzLastTemplateBar";
			this.Text = "Templates";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
