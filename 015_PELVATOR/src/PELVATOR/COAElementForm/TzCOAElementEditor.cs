/*
 * Provides a base WinForms control for editing one element of a chart-of-accounts tree inside its
 * owner form. It has a header with Print, Apply, Save and Cancel buttons and a name label, and a
 * main panel left to derived editors. GetData loads a DataSet with the Settings, COATreeView and
 * Report tables into the owner form's shared item and print menu. SaveClick creates a query, lets
 * SaveData append the item to it, sends it through TzClient.Manager, and then refreshes, closes or
 * starts a new element. The current item and the drag and COA settings all live on OwnerForm, so
 * OwnerForm must be set before most members are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Ředitor (uživatelské zobrazení) pro vkládání prvků Osnovy účtů (COA), 
	/// Odpovídá dle zvoleného prvku např. editoru s přiřazuním atd.
	/// </summary>
	public class TzCOAElementEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Poskytovatel nápovědy formuláře.
		/// </summary>
		protected TzHelpProvider helpProvider;
		private Panel panel_Header;
		private TzButton btn_Cancel;
		private TzButton btn_Save;
		protected Panel panel_Main;
		/// <summary>
		/// Created in InitEditor rather than InitializeComponent, and hidden there; it lists the
		/// elements of ElementType that FillElements loads.
		/// </summary>
		protected TzTreeItemButtonEdit be_Elements;

		/// <summary>
		/// Acts as the filter in FillElements and as the type passed to CreateElement when a new
		/// element is started.
		/// </summary>
		private TzTreeItemType m_ElementType;
		/// <summary>
		/// Formulář pro zobrazení editoru.
		/// </summary>
		protected TzFormCOAElement m_OwnerForm;
		/// <summary>
		/// Příznak, zda se jedná o nový prvek.
		/// </summary>
		protected bool isNewElement;

		/// <summary>
		/// Výkonný SQL dotaz.
		/// </summary>
		protected TzQuery query;

		/// <summary>
		/// Zámek pro aktualizaci.
		/// </summary>
		protected TzEventLocker lockEvents = new TzEventLocker(true, null);

		/// <summary>
		/// Příznak, zda je návrh (číslo) prvku generován (kód záznamu), 
		/// nebo je nastaven dle uživatelského vstupu.
		/// </summary>
		protected bool beGenerated;
		private TzPopupButton btn_Print;
		private TzLabel lbl_ElementName;
		private TzButton btn_Apply;

		/// <summary>
		/// Inicializuje nový objekt ředitoru pro položku stromu Osnova účtů (COA)
		/// </summary>
		public TzCOAElementEditor() : base()
		{
			// InitEditor is virtual and runs from the base constructor, so an override runs before
			// the derived constructor body and must call the base version to get the header
			// controls and be_Elements.
			InitEditor();
		}

		/// <summary>
		/// Získá nebo nastaví formulář pro zobrazení editoru.
		/// </summary>
		public TzFormCOAElement OwnerForm
		{
			get {return m_OwnerForm;}
			set {m_OwnerForm = value;}
		}

		/// <summary>
		/// Získá reference panelu aktivního stromu Osnova účtů (COA).
		/// </summary>
		public TzReadingPane Pane
		{
			// Pane and COATreeItemInfo read through OwnerForm, so OwnerForm must be assigned
			// before either is used.
			get {return OwnerForm.Pane;}
		}

		/// <summary>
		/// Získá nebo nastaví typ aktuálního prvku Osnovy účtů (COA).
		/// </summary>
		public TzTreeItemType ElementType
		{
			get {return m_ElementType;}
			set {m_ElementType = value;}
		}

		/// <summary>
		/// Získá aktuální prvek stromu Osnova účtů (COA).
		/// </summary>
		public TzCOATreeViewDataRow COATreeItemInfo
		{
			get {return OwnerForm.COATreeItemInfo;}
		}

		/// <summary>
		/// Indikuje zda se jedná o generovaný námrh označení prvku (kód záznamu).
		/// </summary>
		public bool IsBEGenerated {get {return beGenerated;}}

		/// <summary>
		/// Získá téma nápovědy editoru.
		/// </summary>
		public virtual TzHelpTopic HelpTopic
		{
			get {return TzHelpTopic.Default;}
		}

		#region >> Public events <<
		/// <summary>
		/// Handles the save clicked event, performs edit operation on database.
		/// </summary>
		/// <param name="withClose">Determines if the form should be closed or saved only.</param>
		public void SaveClick(bool withClose)
		{
			// The query is kept in a field so that SaveData can add its table to query.DS; each
			// click gets a new query, which the finally block disposes.
			query = new TzQuery(this, TzCommand.COATreeViewEdit);
			try
			{
				// When CheckData fails, SaveData returns false and nothing is sent; the query is
				// still disposed.
				if (!SaveData())
				{
					return;
				}
				bool askDelete;
				// Each pass sends the same query again; a pass is repeated only after the user
				// answers Yes to the missing-record question.
				do
				{
					askDelete = false;
					using (TzQuery result = TzClient.Manager.ProcessQuery(query, false))
					{
						if (result.Result != TzCommandError.OK)
						{
							if (result.Result == TzCommandError.NotExistCOARecord)
							{
								if (MessageBox.Show(this, TzLocalization.GetEnumText(result.Result) + TzLocalization.CreateText(510197, ". Do you want to remove it from contra account?"), TzLocalization.GetEnumText(TzCommand.COATreeViewEdit), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
								{
									// Yes marks NotExistCOARecord as an allowed error on the query
									// and resends; No leaves the loop without showing the error
									// message.
									query.AllowError(new List<TzCommandError> { result.Result });
									askDelete = true;
									// Inside a do-while, continue goes to the while test;
									// askDelete is true, so the loop repeats after the using block
									// disposes this result.
									continue;
								}
								break;
							}
							result.ShowMessage(this);
							break;
						}

						TzClient.Manager.GenerateEvents(result);

						// An ID of -1 marks an element that was new before this save, the same
						// marker GetData uses.
						bool isNewItem = COATreeItemInfo.ID == -1;
						if (OwnerForm.COATreeView != null)
						{
							OwnerForm.COATreeView.OnCOASaveCOATreeItem(result.DS);
						}

						// Save on a new Tally closes the form and switches the tree to counter
						// mode. Save on any other new element starts another new element of the
						// same type. Save on an existing element closes the form.
						if (withClose)
						{
							if (isNewItem)
							{
								if (ElementType == TzTreeItemType.Tally)
								{
									OwnerForm.Close();
									OwnerForm.COATreeView?.EnterToCounterMode();
								}
								else
								{
									OwnerForm.COATreeView?.CreateElement(ElementType);
								}
							}
							else
							{
								OwnerForm.Close();
							}
						}
						else
						{
							// Apply reloads the saved row by the ID in the result's COATreeView
							// table, so the result must hold at least one row; a new element then
							// reloads under its server-given ID.
							TzDataTable dt = new TzDataTable(TzTable.COATreeView, result.DS);
							OwnerForm.GetTreeItem(dt.Rows[0].ID);
						}
					}
				}
				while (askDelete);
			}
			finally
			{
				query?.Dispose();
			}
		}

		/// <summary>
		/// Naplní prvky editoru.
		/// </summary>
		/// <param name="dt">Tabule dat.</param>
		public void FillElements(DataTable dt)
		{
			// A null table leaves the current list unchanged.
			if (dt == null)
			{
				return;
			}

			// The lock stops Clear and Add from reaching be_Elements_SelectedItemChanged and
			// reloading items while the list is rebuilt.
			lockEvents.Lock();
			be_Elements.BeginUpdate();
			be_Elements.Items.Clear();

			TreeItem item;
			TzRow row;
			foreach(DataRow dr in dt.Rows)
			{
				item = new TreeItem();
				item.Info.Import(dr, false);
				// Only rows whose imported type equals ElementType are listed; for example, a
				// Tally editor skips every row of another type.
				if (item.Info.Type != ElementType)
				{
					continue;
				}
				row = be_Elements.NewItem();
				// The TreeItem kept in Tag is read back by be_Elements_SelectedItemChanged to get
				// the selected ID.
				row.Tag = item;
				row["text"].Value = item.Name;
				row["code"].Value = item.Info["code"].StringValue;
				row["name"].Value = item.Info["name"].StringValue;

				be_Elements.Items.Add(row);
			}
			be_Elements.EndUpdate();
			lockEvents.Unlock();
		}

		/// <summary>
		/// Ověřuje zda lze editor uložit.
		/// </summary>
		public void CheckSaveEnabled()
		{
			// Both buttons follow CheckData; the base version always returns true, so both stay
			// enabled.
			btn_Save.Enabled = btn_Apply.Enabled = CheckData();
		}

		#endregion

		#region >> Protected and Private methods. <<
		/// <summary>
		/// Inicializuje ředitor zobrazení.
		/// </summary>
		public virtual void InitEditor()
		{
			InitializeComponent();

			// The selection handler is attached here, after InitializeComponent, because the
			// control is built outside the designer code.
			this.be_Elements = new TzTreeItemButtonEdit();
			this.be_Elements.AutoComplete = true;
			this.be_Elements.ButtonText = "...";
			this.be_Elements.ButtonWidth = 18;
			this.be_Elements.ButtonWidthPercent = 20;
			this.be_Elements.Caption = "COA Elements";
			this.be_Elements.DefaultColumnIndex = 0;
			this.be_Elements.DefaultValue = null;
			this.be_Elements.EditStyle = TzButtonEditStyle.ComboBoxOnly;
			this.be_Elements.EditText = "";
			this.be_Elements.FixedButton = false;
			this.be_Elements.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_Elements.Location = new System.Drawing.Point(404, 11);
			this.be_Elements.Name = "be_Elements";
			this.be_Elements.ReadOnly = false;
			this.be_Elements.SelectedItem = null;
			this.be_Elements.Size = new System.Drawing.Size(87, 20);
			this.be_Elements.TabIndex = 0;
			this.be_Elements.Value = null;
			this.be_Elements.Visible = false;
			this.be_Elements.SelectedItemChanged += new EventHandler(be_Elements_SelectedItemChanged);
			this.helpProvider = new TzHelpProvider();
		}

		/// <summary>
		/// Rozpojde ředitor zobrazení.
		/// </summary>
		public virtual void DoneEditor()
		{
			// The fields are set to null after disposal, so a repeated call skips them.
			if (this.be_Elements != null)
			{
				this.be_Elements.Dispose();
				this.be_Elements = null;
			}
			if (this.helpProvider != null)
			{
				this.helpProvider.Dispose();
				this.helpProvider = null;
			}
		}

		/// <summary>
		/// Inicializace textů.
		/// </summary>
		public virtual void Localization()
		{
			// The TextID values select localized captions that replace the design-time Text.
			btn_Save.TextID = 520005;
			btn_Cancel.TextID = 520001;
			btn_Apply.TextID = 520006;

			this.btn_Print.TextID = 13939;
		}

		/// <summary>
		/// Příprava pro naplnění hodnotami.
		/// </summary>
		public virtual void Perepare()
		{
		}

		/// <summary>
		/// Setup focus for elements.
		/// </summary>
		public virtual void SetupFocus()
		{
			// A minimized owner form is restored first, so that activating it shows it.
			if (OwnerForm.WindowState == FormWindowState.Minimized)
			{
				OwnerForm.WindowState = FormWindowState.Normal;
			}
			OwnerForm.Activate();
		}

		/// <summary>
		/// Naplní elementy editoru daty a vypočtenými hodnotami.
		/// </summary>
		/// <param name="ds">Sada dat.</param>
		public virtual void GetData(DataSet ds)
		{
			// This runs before the item is imported below, so CheckData sees the state from before
			// the load.
			this.CheckSaveEnabled();

			TzCOATreeViewSettingsConfig config = new TzCOATreeViewSettingsConfig();
			DataTable tb_Settings = ds.Tables["Settings"];
			TzConfigManager.Deserialize(config, tb_Settings);

			DataTable tb_COATreeItemInfo = ds.Tables["COATreeView"];
			// The first COATreeView row overwrites the owner form's shared item, so the table
			// needs at least one row.
			COATreeItemInfo.Import(tb_COATreeItemInfo.Rows[0], false);

			OwnerForm.COADragSettings.coaTreeViewID = COATreeItemInfo.ID;
			// SaveData later sends coaTreeViewID as the source ID. The parent ID is only taken
			// from parentFID for existing elements; a new element keeps the value already set on
			// the form.
			isNewElement = OwnerForm.COADragSettings.coaTreeViewID == -1;

			if (isNewElement)
			{
				// Only new elements get the debit/credit and comparison defaults from the
				// deserialized settings.
				COATreeItemInfo["isCredit"].Value = config.debitCreditDefault;
				COATreeItemInfo["compareFID"].Value = config.compareFIDDefault;

				this.lbl_ElementName.Text = string.Empty;
				OwnerForm.FillModifyInfo();
			}
			else
			{
				OwnerForm.COADragSettings.parentID = COATreeItemInfo[TzCOATreeViewFilter.Filter_parentFID].IntValue;
				this.lbl_ElementName.Text = COATreeItemInfo.ToString();
				OwnerForm.FillModifyInfo(COATreeItemInfo[TzCOATreeViewFrnFilter.Filter_modifyUserName].StringValue, COATreeItemInfo[TzCOATreeViewFilter.Filter_modifyDate].DateTimeValue);
			}

			// beGenerated is true only while be_Elements_SelectedItemChanged runs, so a load
			// caused by the user's selection does not overwrite the box text.
			if (!beGenerated)
			{
				if (this.COATreeItemInfo.ID == -1)
				{
					this.be_Elements.EditText = string.Empty;
				}
				else
				{
					this.be_Elements.SetValue(COATreeItemInfo.ToString());
				}
			}
			
			DataTable tb_Reports = ds.Tables["Report"];

			// The menu is rebuilt on each load; Print is disabled when the Report table is missing
			// or has no rows.
			this.btn_Print.Items.Clear();
			if (tb_Reports != null && tb_Reports.Rows.Count > 0)
			{
				TzReportInfo row;
				ToolStripMenuItem mi;
				foreach (DataRow dr in tb_Reports.Rows)
				{
					row = new TzReportInfo();
					row.Import(tb_Reports, dr);

					mi = new ToolStripMenuItem(row["name"].StringTrimValue);
					mi.Tag = row;

					this.btn_Print.Items.Add(mi);
				}
			}
			this.btn_Print.Enabled = this.btn_Print.Items.Count > 0;
		}

		/// <summary>
		/// Uloží editovaná data.
		/// </summary>
		public virtual bool SaveData()
		{
			// Derived versions return false to stop the save. On success exactly one table is
			// added to query.DS, which needs the query that SaveClick created.
			if (!CheckData())
			{
				return false;
			}

			// The source is the edited element's ID (-1 for a new one), the destination is the
			// parent ID, and coaFID and accAreaFID come from the form's COA settings.
			COATreeItemInfo["coaTreeViewID_Src"].Value = OwnerForm.COADragSettings.coaTreeViewID;
			COATreeItemInfo["coaTreeViewID_Dst"].Value = OwnerForm.COADragSettings.parentID;
			COATreeItemInfo["coaFID"].Value = OwnerForm.COASettings["coaID"].IntValue;
			COATreeItemInfo["accAreaFID"].Value = OwnerForm.COASettings["accAreaID"].IntValue;
			COATreeItemInfo["action"].Value = OwnerForm.COADragSettings.action;
			// Writes the field's integer form back into its own value.
			COATreeItemInfo["type"].Value = COATreeItemInfo["type"].IntValue;

			// Combines the primary-key flag with the source, destination and coaFID flags;
			// ExportToDataTable uses this filter to build the exported table.
			TzFilter ff = TzFilter.EmptyFilter | COATreeItemInfo.TableInfo.FilterPrimary | TzCOATreeViewFrnFilter.Filter_coaTreeViewID_Src | TzCOATreeViewFrnFilter.Filter_coaTreeViewID_Dst | TzCOATreeViewFrnFilter.Filter_coaFID;

			query.DS.Tables.Add(COATreeItemInfo.ExportToDataTable(ff));
			return true;
		}

		/// <summary>
		/// Ověřuje validitu dat. Vrací true, pokud jsou zadaná data platná.
		/// </summary>
		/// <returns>Indikace platnosti dat editoru.</returns>
		public virtual bool CheckData()
		{
			return true;
		}

		/// <summary>
		/// Do daného panelu naplní editorem.
		/// </summary>
		/// <param name="ds">Editovaná data.</param>
		public virtual void FillPane(DataSet ds)
		{
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			// Captions are set before base.OnLoad raises Load, so Load handlers already see the
			// localized text.
			Localization();
			base.OnLoad(e);
		}
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Once the control is placed in its form, Enter clicks Save and Esc clicks Cancel.
			if (OwnerForm != null)
			{
				OwnerForm.AcceptButton = btn_Save;
				OwnerForm.CancelButton = btn_Cancel;
			}
		}

		/// <summary>
		/// Alt+PageUp and Alt+PageDown step through be_Elements; returning true consumes the key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				//Alt + PageUp
				case Keys.PageUp | Keys.Alt:
					this.be_Elements.SelectPrevItem();
					return true;

				//Alt + PageDown
				case Keys.PageDown | Keys.Alt:
					this.be_Elements.SelectNextItem();
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#region >> Events <<
		private void be_Elements_SelectedItemChanged(object sender, EventArgs e)
		{
			// Changes made while FillElements holds the lock are ignored.
			if (lockEvents.Locked)
			{
				return;
			}

			beGenerated = true;
			if (this.be_Elements.SelectedItem != null)
			{
				TreeItem item = this.be_Elements.SelectedItem.Tag as TreeItem;
				// The item is reloaded only when a different element is selected.
				if (this.COATreeItemInfo.ID != item.ID)
				{
					OwnerForm.GetTreeItem(true, false, item.ID);
				}
			}
			else
			{
				// Clearing the selection while an existing element is shown starts a new element
				// of the same type; if the editor already shows a new element, nothing happens.
				if (this.COATreeItemInfo.ID!=-1)
				{
					OwnerForm.COATreeView?.CreateElement(this.ElementType);
				}
			}
			beGenerated = false;
		}

		private void btn_Apply_Click(object sender, EventArgs e)
		{
			// The button handlers act only while the editor is visible.
			if (this.Visible)
			{
				this.SaveClick(false);
			}
		}
		private void btn_Save_Click(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				this.SaveClick(true);
			}
		}
		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				OwnerForm.Close();
			}
		}
		#endregion

		#region component initialization
		private void btn_Print_ItemClicked(ToolStripItem item)
		{
			// Tag was set to a TzReportInfo when GetData built the menu.
			TzReportInfo ri  = item.Tag as TzReportInfo;
			Guid reportID = ri["reportID"].GuidValue;
			TzReportType reportType = (TzReportType)ri["reportType"].IntValue;
			bool withInquiry = false;

			DataTable tb_Settings = new DataTable("ReportSettings");
			tb_Settings.Columns.Add("coaTreeViewID", typeof(int));
			// DefaultValue is applied when NewRow creates the row, so isTyped is true in the
			// single settings row.
			tb_Settings.Columns.Add("isTyped", typeof(bool)).DefaultValue = true;
			DataRow newRow = tb_Settings.NewRow();
			newRow["coaTreeViewID"] = this.COATreeItemInfo["coaTreeViewID"].IntValue;
			tb_Settings.Rows.Add(newRow);

			TzClient.ReportManager.PrintReport(reportID, -1, null, null, false, tb_Settings, null, false, withInquiry, reportType, TzReportPrintFromSource.CoaElementForm);
		}



		private void InitializeComponent()
		{
			this.panel_Header = new System.Windows.Forms.Panel();
			this.btn_Print = new PelriDor.TzPopupButton();
			this.btn_Apply = new PelriDor.TzButton();
			this.lbl_ElementName = new PelriDor.TzLabel();
			this.btn_Save = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.panel_Main = new System.Windows.Forms.Panel();
			this.panel_Header.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Header
			// 
			this.panel_Header.Controls.Add(this.btn_Print);
			this.panel_Header.Controls.Add(this.btn_Apply);
			this.panel_Header.Controls.Add(this.lbl_ElementName);
			this.panel_Header.Controls.Add(this.btn_Save);
			this.panel_Header.Controls.Add(this.btn_Cancel);
			this.panel_Header.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_Header.Location = new System.Drawing.Point(0, 0);
			this.panel_Header.Name = "panel_Header";
			this.panel_Header.Padding = new System.Windows.Forms.Padding(8);
			this.panel_Header.Size = new System.Drawing.Size(640, 40);
			this.panel_Header.TabIndex = 0;
			// 
			// btn_Print
			// 
			this.btn_Print.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Print.Dock = System.Windows.Forms.DockStyle.Right;
			this.btn_Print.Enabled = false;
			this.btn_Print.Location = new System.Drawing.Point(280, 8);
			this.btn_Print.Name = "btn_Print";
			this.btn_Print.Size = new System.Drawing.Size(88, 24);
			this.btn_Print.TabIndex = 1;
			this.btn_Print.Text = "Print";
			this.btn_Print.TextID = 0;
			this.btn_Print.TooltipText = "";
			this.btn_Print.UseVisualStyleBackColor = true;
			this.btn_Print.ItemClicked += new PelriDor.TzPopupButton.ItemClickedEventHandler(this.btn_Print_ItemClicked);
			// 
			// btn_Apply
			// 
			this.btn_Apply.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Apply.Dock = System.Windows.Forms.DockStyle.Right;
			this.btn_Apply.Location = new System.Drawing.Point(368, 8);
			this.btn_Apply.Name = "btn_Apply";
			this.btn_Apply.Size = new System.Drawing.Size(88, 24);
			this.btn_Apply.TabIndex = 2;
			this.btn_Apply.Text = "Apply";
			this.btn_Apply.TextID = 0;
			this.btn_Apply.TooltipText = "";
			this.btn_Apply.UseVisualStyleBackColor = false;
			this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
			// 
			// lbl_ElementName
			// 
			this.lbl_ElementName.AutoEllipsis = true;
			this.lbl_ElementName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_ElementName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbl_ElementName.Location = new System.Drawing.Point(8, 8);
			this.lbl_ElementName.Name = "lbl_ElementName";
			this.lbl_ElementName.Size = new System.Drawing.Size(448, 24);
			this.lbl_ElementName.TabIndex = 0;
			this.lbl_ElementName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_ElementName.TextID = 0;
			this.lbl_ElementName.TooltipText = "";
			// 
			// btn_Save
			// 
			this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Save.Dock = System.Windows.Forms.DockStyle.Right;
			this.btn_Save.Location = new System.Drawing.Point(456, 8);
			this.btn_Save.Name = "btn_Save";
			this.btn_Save.Size = new System.Drawing.Size(88, 24);
			this.btn_Save.TabIndex = 3;
			this.btn_Save.Text = "Save";
			this.btn_Save.TextID = 0;
			this.btn_Save.TooltipText = "";
			this.btn_Save.UseVisualStyleBackColor = false;
			this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.btn_Cancel.Location = new System.Drawing.Point(544, 8);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_Cancel.TabIndex = 4;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// panel_Main
			// 
			this.panel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Main.Location = new System.Drawing.Point(0, 40);
			this.panel_Main.Name = "panel_Main";
			this.panel_Main.Size = new System.Drawing.Size(640, 280);
			this.panel_Main.TabIndex = 1;
			// 
			// TzCOAElementEditor
			// 
			this.Controls.Add(this.panel_Main);
			this.Controls.Add(this.panel_Header);
			this.MinimumSize = new System.Drawing.Size(640, 320);
			this.Name = "TzCOAElementEditor";
			this.Size = new System.Drawing.Size(640, 320);
			this.panel_Header.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// DoneEditor and the container are released only when disposing is true, not when called
		/// from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneEditor();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
