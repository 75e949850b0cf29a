/*
 * Adds a system "Last" template to the template list, plus a "Default" one in debug mode. Edits
 * made to Default or to a user template are redirected: the current values are copied into Last,
 * the change lands on Last, and Last becomes the selection, so the original template is left as it
 * was. While Last is selected, Save and a drop-down let the user copy Last's settings into a
 * chosen non-system template. Settings follows the current template through OnTemplateChanged and
 * listens to its PropertyChanged event, and Done clears it. Last can be saved to and loaded from a
 * string through TzConfigManager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using IxtaVik;
using PelriDor;

namespace TelbeNix
{
	public delegate void TemplateEventHandler(TzTemplateSettings template);

	public class TzLastTemplateBar : TzTemplateBar
	{
		TzToolStripButton tbtn_Save;
		TzToolStripDropDownButton tbtn_SaveCustom;		
		TzToolStripComboBox tcb_SaveAsItems;
		TzMenuItem mi_SaveAsSelected;

		TzTemplateSettings settings, def, last;
		
		bool readOnly, isAutoChanged;

		public TzTemplateSettings Last { get { return last; } }

		public bool IsLastTemplate { get { return CurrTemplate == last; } }

		public TzTemplateSettings Settings 
		{ 
			get { return settings; }
			// The setter unsubscribes from the old template before subscribing to the new one, so
			// only the current template's changes reach settings_PropertyChanged. Assigning null,
			// as Done does, only detaches.
			set 
			{
				if (settings != null)
				{
					settings.PropertyChanged -= new TzTemplateSettingsEventHandler(settings_PropertyChanged);
				}
				settings = value; 
				if (settings != null)
				{
					settings.PropertyChanged += new TzTemplateSettingsEventHandler(settings_PropertyChanged);
				}
			} 
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			// Only the template selectors are disabled here; the save buttons are shown or hidden
			// by ProcessLast.
			set { readOnly = value; tdbtn_Templates.Enabled = tcb_Templates.Enabled = !readOnly; }
		}

		public bool IsAutoChanged { get { return isAutoChanged; } set { isAutoChanged = value; } }

		public TzLastTemplateBar()
		{
		}

		protected override void Init()
		{
			isAutoInitTemplates = false;

			base.Init();

			InitializeComponent();

			tdbtn_Templates.TextID = 157500;
			tbtn_Save.TextID = 157501;
			mi_SaveAsSelected.TextID = 157502;
		}

		protected override void Done()
		{
			base.Done();

			Settings = null;
		}

		public override void InitTemplates()
		{
			base.InitTemplates();

			// Default is created only in debug mode, so otherwise def stays null and the def
			// comparison in settings_PropertyChanged never matches.
			if (TzTypesSettings.isDebugMode)
			{
				def = CreateTemplateItem("Default", "Use Default Template", null);
				def.IsSystem = true;
				def.GUID = Guid.Empty;
				def.LocalizeName = LocalizeDefaultName;
				def.LocalizeDescription = LocalizeDefaultDescription;
				Templates.Add(def);
			}

			last = CreateTemplateItem("Last", "Use Last Template", null);
			last.IsSystem = true;
			last.GUID = Guid.Empty;
			last.LocalizeName = LocalizeLastName;
			last.LocalizeDescription = LocalizeLastDescription;
			Templates.Add(last);
		}

		public override void FillTemplates()
		{
			bool process = false;

			// if last got changed by outside code by re-assigning the Last property then re-sync it with the manager
			if (!Templates.Contains(Last))
			{
				// The replacement is found by IsSystem and the old Last's Name. The process flag
				// delays OnTemplateChanged until after base.FillTemplates, so Settings is
				// re-pointed once the list is rebuilt.
				foreach (TzTemplateSettings template in Templates)
				{
					if (template.IsSystem && template.Name == Last.Name)
					{
						last = template;
						process = true;
						break;
					}
				}
			}

			base.FillTemplates();

			if (process)
			{
				OnTemplateChanged();
			}
		}

		public string SaveLastTemplate() { return TzConfigManager.Serialize(last); }
		public void LoadLastTemplate(string xmlString) { TzConfigManager.Deserialize(last, xmlString); }

		public void SetLastTemplate() 
		{
			// This records the template being left so ProcessLast can preselect it as the save
			// target. Selecting Last then runs the selection-changed handler.
			prevTemplate = CurrTemplate;
			tcb_Templates.SelectedItem = last;
		}

		private void ProcessLast()
		{
			TzTemplateSettings selected = PrevTemplate, template = CurrTemplate;

			// The save controls are shown only while Last is current and at least one non-system
			// template exists to save into. Otherwise both buttons are hidden.
			bool enable = template == last;

			if (enable)
			{
				tcb_SaveAsItems.Items.Clear();

				foreach (TzTemplateSettings setttings in Templates)
				{
					if (!setttings.IsSystem)
					{
						tcb_SaveAsItems.Items.Add(setttings);

						if (setttings == selected)
						{
							tcb_SaveAsItems.SelectedItem = setttings;
						}
					}
				}

				if (tcb_SaveAsItems.Items.Count > 0)
				{
					mi_SaveAsSelected.Enabled = tcb_SaveAsItems.Enabled = true;

					if (tcb_SaveAsItems.SelectedItem == null)
					{
						// When the previous template is not in the list, such as Default or Last
						// itself, the first user template is preselected instead.
						tcb_SaveAsItems.SelectedItem = tcb_SaveAsItems.Items[0];
					}
				}
				else
				{
					enable = false;
					mi_SaveAsSelected.Enabled = tcb_SaveAsItems.Enabled = false;
				}
			}

			tbtn_Save.Visible = enable;
			tbtn_SaveCustom.Visible = enable;
		}

		protected override void OnTemplateChanged()
		{
			Settings = CurrTemplate;

			base.OnTemplateChanged();
		}

		private void SaveSelected()
		{
			// isAutoChanged is true while copying and reselecting, so readers of IsAutoChanged can
			// tell this change from a user edit.
			isAutoChanged = true;

			TzTemplateSettings template = tcb_SaveAsItems.SelectedItem as TzTemplateSettings;

			if (template == null)
			{
				throw new Exception
					(
					(tcb_SaveAsItems.SelectedItem == null) ? 
					"Exception: SaveSelected method - SelectedItem is null" : 
					"Exception: SaveSelected method - template is null"
					);
			}

			// This overwrites the chosen user template with the current one's settings and selects
			// it. ProcessLast then hides the save controls, because Last is no longer current.
			CurrTemplate.CopyTo(template);

			tcb_Templates.SelectedItem = template;

			isAutoChanged = false;
		}

		private string LocalizeLastName(TzTemplateSettings settings)
		{
			return TzLocalization.CreateText(157503, "Last");
		}

		private string LocalizeLastDescription(TzTemplateSettings settings)
		{
			return TzLocalization.CreateText(157504, "Use Last Template");
		}

		private string LocalizeDefaultName(TzTemplateSettings settings)
		{
			return TzLocalization.CreateText(157515, "Default");
		}

		private string LocalizeDefaultDescription(TzTemplateSettings settings)
		{
			return TzLocalization.CreateText(157516, "Use Default Template");
		}

		private void settings_PropertyChanged(object sender, TzTemplateSettingsEventArgs args)
		{
			// Only Default or a user template qualifies; edits to Last or to other system
			// templates pass through. The edit is cancelled on the original and applied to Last
			// instead, and Last is then selected.
			if (!IsLastTemplate && CurrTemplate != null && (CurrTemplate == def || !CurrTemplate.IsSystem))
			{
				isAutoChanged = true;

				args.Cancel = true;

				Settings.CopyTo(Last);

				// The copy is made before ChangeValue, so Last ends up with all of the current
				// template's values plus the new one.
				args.ChangeValue(Last);

				SetLastTemplate();

				isAutoChanged = false;
			}
		}

		protected override void tcb_Templates_SelectedItemChanged(object sender, EventArgs e)
		{
			base.tcb_Templates_SelectedItemChanged(sender, e);

			// This runs after the base handler, so CurrTemplate and PrevTemplate already reflect
			// the new selection.
			ProcessLast();
		}

		private void tbtn_Save_Click(object sender, EventArgs e)
		{
			SaveSelected();
		}

		private void mi_SaveAsSelected_Click(object sender, EventArgs e)
		{
			SaveSelected();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbtn_Save = new PelriDor.TzToolStripButton();
			this.tbtn_SaveCustom = new PelriDor.TzToolStripDropDownButton();
			this.tcb_SaveAsItems = new PelriDor.TzToolStripComboBox();
			this.mi_SaveAsSelected = new PelriDor.TzMenuItem();
			this.SuspendLayout();
			// 
			// tbtn_Save
			// 
			this.tbtn_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbtn_Save.Name = "tbtn_Save";
			this.tbtn_Save.Size = new System.Drawing.Size(59, 18);
			this.tbtn_Save.Text = "Save ...";
			this.tbtn_Save.TextID = -1;
			this.tbtn_Save.ToolTipText = "Save ...";
			this.tbtn_Save.Click += new System.EventHandler(this.tbtn_Save_Click);
			// 
			// tbtn_SaveCustom
			// 
            this.tbtn_SaveCustom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tcb_SaveAsItems,
            this.mi_SaveAsSelected});
			this.tbtn_SaveCustom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbtn_SaveCustom.Name = "tbtn_Save";
			this.tbtn_SaveCustom.Size = new System.Drawing.Size(59, 18);
			this.tbtn_SaveCustom.Text = "";
			this.tbtn_SaveCustom.TextID = -1;
			this.tbtn_SaveCustom.ToolTipText = "Save ...";
			// 
			// tcb_SaveAsItems
			// 
			this.tcb_SaveAsItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tcb_SaveAsItems.Name = "tcb_SaveAsItems";
			this.tcb_SaveAsItems.Size = new System.Drawing.Size(121, 21);
			// 
			// mi_SaveAsSelected
			// 
			this.mi_SaveAsSelected.Name = "mi_SaveAsSelected";
			this.mi_SaveAsSelected.Size = new System.Drawing.Size(181, 22);
			this.mi_SaveAsSelected.Text = "Save As Selected";
			this.mi_SaveAsSelected.TextID = -1;
			this.mi_SaveAsSelected.Click += new System.EventHandler(this.mi_SaveAsSelected_Click);
			// 
			// TzLastTemplateBar
			// 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtn_Save,
            this.tbtn_SaveCustom});
			this.Name = "TzLastTemplateBar";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
