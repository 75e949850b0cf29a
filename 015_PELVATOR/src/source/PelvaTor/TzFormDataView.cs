/*
 * Edits one data view owned by a TzDataViewManager: its name, comment, filter criteria, column
 * visibility, sort column and direction, and attached report. The constructor that takes a manager
 * builds the designer layout and toolbar in InitForm, then fills every control from the manager's
 * DataView in OnInitFields, and the manager's DataViewChanged event runs OnInitFields again.
 * Controls made for schema items are cached in three hashtables keyed by item enum, so a refresh
 * reuses them instead of stacking new ones. OnApplyChanges writes the controls back into the
 * DataView, and every save, view switch or None-state edit calls it before persisting.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using IxtaVik;
using PelriDor;
using ObbenixTools;
using System.Collections.Generic;

namespace PelvaTor
{
	/// <summary>
	/// Dialog form with the Report, Filters, Visibilities and Ordering tab pages, driven entirely
	/// by the manager passed to the constructor.
	/// </summary>
	public class TzFormDataView : TzForm
	{
		#region Protected Members

		#region Fileds

		protected System.Windows.Forms.Panel pnVisible;
		protected System.Windows.Forms.Panel pnVisButtons;
		protected System.Windows.Forms.Panel panel_Top;
		protected System.Windows.Forms.Panel pn_Ordering;
		protected System.Windows.Forms.Panel pn_OrderButtons;
		protected System.Windows.Forms.Panel pn_Filters;
		protected System.Windows.Forms.Panel pn_FilterButtons;
		protected TzLabel lbl_Name;
		protected TzLabel lbl_Comment;
		protected TzButton btnSelectAll;
		protected TzButton btnClearAll;
		protected TzTabControl tb_Properties;
		protected TzTabPage tp_Order;
		protected TzTabPage tp_Visible;
		protected TzTabPage tp_Filters;
		protected TzTextBox tb_Name;
		protected TzTextBox tb_comments;
		protected TzButton btn_EnableAll;
		protected TzButton btn_DisableAll;
		protected Line tzLine;
		protected TzRadioButton rb_ASC;
		protected TzRadioButton rb_DESC;

		// Manager
		protected TzDataViewManager m_dataViewManager;
		/// <summary>
		/// Item enum to TzEnumGroupBox; rebuilt on each OnInitFields from the boxes found in the
		/// control tree plus new ones, and read by OnApplyChanges and DoneForm.
		/// </summary>
		private Hashtable m_htCriteria;
		/// <summary>
		/// Item enum to TzEnumRadioButton; never cleared, so each radio button is created once and
		/// reused on every later refresh.
		/// </summary>
		private Hashtable m_htOrder;
		/// <summary>
		/// Item enum to TzEnumCheckBox; like m_htOrder, it is never cleared and keeps its
		/// checkboxes across refreshes.
		/// </summary>
		private Hashtable m_htSelect;
		private TzToolStrip tbMain;
		/// <summary>
		/// Lists the saved views; choosing one switches the manager to that view.
		/// </summary>
		private TzToolStripCustomCombobox m_comboViews;
		/// <summary>
		/// Target list for Save As New: a "New" placeholder row at index 0, then every
		/// Default-state view.
		/// </summary>
		private TzToolStripCustomCombobox m_cmbSveTo;
		private TzToolStripButton m_tbtnDelete;
		protected TzToolStripButton m_tbtnSave;
		private TzToolStripButton m_tbtnSaveAsNew;
		private TzToolStripComboBox m_comboReports;
		private TzToolStripLabel m_lblView;
		private TzToolStripLabel m_lblReport;
		/// <summary>
		/// ProcessReportProperties casts this to IReportPropertyControl, so any control assigned
		/// here must implement that interface.
		/// </summary>
		private System.Windows.Forms.Control m_reportPropertiesControl;
		private TzTabPage tp_Report;
		/// <summary>
		/// Held locked while the combos are filled, so setting SelectedIndex from code does not
		/// switch views in m_comboViews_SelectedIndexChanged.
		/// </summary>
		private TzEventLocker refreschLocker = new TzEventLocker(true);

		/// <summary>
		/// The constructor runs OnInitFields before a caller can set this, so a change only takes
		/// effect on the next refresh after DataViewChanged.
		/// </summary>
		private bool m_showVisibilties = true;		

		#endregion

		#region Methods

		/// <summary>
		/// Leaves the manager null and does not call InitForm or OnInitFields itself.
		/// </summary>
		public TzFormDataView()
		{
		}

		/// <summary>
		/// The manager is stored before InitForm runs, because InitForm builds the toolbar and
		/// hashtables only when m_dataViewManager is non-null.
		/// </summary>
		public TzFormDataView(TzDataViewManager dataViewManager)
			:
			base(false,true)
		{			
			m_dataViewManager = dataViewManager;

			InitForm();

			if(dataViewManager != null)
			{
				OnInitFields();
			}
		}


		public TzDataViewManager DataViewManager
		{
			get
			{
				return m_dataViewManager;
			}
		}

		public bool ShowVisibilties
		{
			get
			{
				return m_showVisibilties;
			}
			set
			{
				m_showVisibilties = value;
			}
		}

		/// <summary>
		/// Hosts a report settings control in tp_Report, docked to fill; assigning null removes the
		/// current control.
		/// </summary>
		public System.Windows.Forms.Control ReportPropertiesControl
		{
			get
			{
				return m_reportPropertiesControl;
			}
			set
			{
				if (m_reportPropertiesControl != null)
				{
					if (value != null)
					{
						if (!value.Equals(m_reportPropertiesControl))
						{
							// A different control replaces the old one; when the same instance is
							// assigned again it is not removed before Add.
							tp_Report.Controls.Remove(m_reportPropertiesControl);
						}
						value.Dock = DockStyle.Fill;
						tp_Report.Controls.Add(value);
					}
					else
					{
						tp_Report.Controls.Remove(m_reportPropertiesControl);
					}
				}
				else
				{
					if (value != null)
					{
						value.Dock = DockStyle.Fill;
						tp_Report.Controls.Add(value);
					}
				}
				m_reportPropertiesControl = value;
				// OnInitFields removes tp_Report when no control is set, so assigning one later
				// puts the page back as the first tab.
				if (value != null && !tb_Properties.TabPages.Contains(tp_Report))
				{
					tb_Properties.TabPages.Insert(0, tp_Report);
				}
			}
		}

		#endregion

		#region Override

		/// <summary>
		/// The designer controls must exist before the toolbar items are added to tbMain; the
		/// toolbar stays disabled until OnShown.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();

			if(m_dataViewManager != null)
			{
				refreschLocker.Lock();

				// Unsubscribed in DoneForm; every DataViewChanged repopulates the whole form.
				m_dataViewManager.DataViewChanged += new EventHandler(m_dataViewManager_DataViewChanged);
				this.tbMain.Enabled = false;

				m_lblView = new TzToolStripLabel();
				m_lblView.Text = "View:";
				m_lblView.TextID = 255512;
				m_comboViews = new TzToolStripCustomCombobox();
				m_comboViews.SelectedIndexChanged += new EventHandler(m_comboViews_SelectedIndexChanged);
				m_cmbSveTo = new TzToolStripCustomCombobox();
				m_tbtnDelete = new TzToolStripButton("Delete", new EventHandler(miDelete_OnClick));
				m_tbtnDelete.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				// Icons are read from embedded resources, so these names must match the assembly's
				// manifest resource names.
				m_tbtnDelete.Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Delete.ico"));
				m_tbtnDelete.TextImageRelation = TextImageRelation.TextBeforeImage;
				m_tbtnDelete.TextID = 255514;

				m_tbtnSave = new TzToolStripButton("Save", new EventHandler(btnSave_Click));
				m_tbtnSave.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				m_tbtnSave.TextImageRelation = TextImageRelation.TextBeforeImage;
				m_tbtnSave.Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Save.bmp"));
				m_tbtnSave.TextID = 255515;

				m_tbtnSaveAsNew = new TzToolStripButton("Save As New", new EventHandler(btnSaveAsNew_Click));
				m_tbtnSaveAsNew.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				m_tbtnSaveAsNew.TextImageRelation = TextImageRelation.TextBeforeImage;
				m_tbtnSaveAsNew.Image = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp"));
				m_tbtnSaveAsNew.TextID = 255516;

				m_lblReport = new TzToolStripLabel();
				m_lblReport.Text = "Report:";
				m_lblReport.TextID = 255518;

				m_comboReports = new TzToolStripComboBox();

				// The order of the Add calls sets the toolbar layout: view selector, Save, Save As
				// New with its target combo, Delete, then report selector.
				tbMain.Items.Add(m_lblView);
				tbMain.Items.Add(m_comboViews);
				tbMain.Items.Add(m_tbtnSave);
				tbMain.Items.Add(new ToolStripSeparator());
				tbMain.Items.Add(m_tbtnSaveAsNew);
				tbMain.Items.Add(m_cmbSveTo);
				tbMain.Items.Add(new ToolStripSeparator());
				tbMain.Items.Add(m_tbtnDelete);
				tbMain.Items.Add(new ToolStripSeparator());
				tbMain.Items.Add(m_lblReport);
				tbMain.Items.Add(m_comboReports);

				// Created only here, so the hashtables exist only when a manager was supplied.
				m_htOrder = new Hashtable();
				m_htSelect = new Hashtable();
				m_htCriteria = new Hashtable();

				refreschLocker.Unlock();
			}
		}

		/// <summary>
		/// Each criteria box is detached from its parent and released with DoneFiler before the
		/// toolbar is disposed and the base teardown runs.
		/// </summary>
		protected override void DoneForm()
		{
			// Handlers compare equal by target and method, so a new delegate instance removes the
			// one added in InitForm.
			m_dataViewManager.DataViewChanged -= new EventHandler(m_dataViewManager_DataViewChanged);

			foreach(TzEnumGroupBox enumGroupbox in m_htCriteria.Values)
			{
				if (enumGroupbox.Parent != null)
				{
					enumGroupbox.Parent.Controls.Remove(enumGroupbox);
				}
				enumGroupbox.DoneFiler();
				enumGroupbox.ValueChanged -= new EventHandler(TzFormDataView_ValueChanged);
			}

			if(tbMain != null)
			{
				tbMain.Dispose();
				tbMain = null;
			}

			base.DoneForm();
		}

		/// <summary>
		/// Replaces the designer texts, whose TextID is 0, with localized text IDs.
		/// </summary>
		protected override void Localization()
		{
			base.Localization();

			this.TextID = 255500;
			lbl_Name.TextID = 255501;
			lbl_Comment.TextID = 255502;
			btn_DisableAll.TextID = 255503;
			btn_EnableAll.TextID = 255504;
			btnClearAll.TextID = 255505;
			btnSelectAll.TextID = 255506;
			rb_ASC.TextID = 255507;
			rb_DESC.TextID = 255508;
			tp_Filters.TextID = 255509;
			tp_Order.TextID = 255510;
			tp_Visible.TextID = 255511;

			tp_Report.TextID = 255724;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown (e);

			// Enabling only after the form is shown keeps toolbar actions from running during
			// construction and the first populate.
			this.tbMain.Enabled = true;
		}
		#endregion
		#endregion

	
		#region Control member

		/// <summary>
		/// Hook for subclasses: returning false keeps the radio button out of pn_Ordering, but it
		/// still goes into m_htOrder, and OnApplyChanges never sees it because it reads
		/// pn_Ordering.Controls.
		/// </summary>
		protected virtual bool OnInitOrderField(TzColumn column, Enum itemEnum)
		{
			return true;
		} // OnInitOrderField

		/// <summary>
		/// Hook like OnInitOrderField: returning false keeps the checkbox out of pnVisible, so its
		/// visibility is never written back.
		/// </summary>
		protected virtual bool OnInitSelectField(TzColumn column, Enum itemEnum)
		{
			return true;
		} // OnInitSelectField

		#region OnInitFields
		/// <summary>
		/// This function initializes the fields of the form with the fields
		/// values from the current view.
		/// </summary>
		protected virtual void OnInitFields()
		{
			refreschLocker.Lock();

			if (!ShowVisibilties)
			{
				tb_Properties.TabPages.Remove(tp_Visible);
			}

			if (ReportPropertiesControl == null)
			{
				tb_Properties.TabPages.Remove(tp_Report);
			}

			// Both combos are rebuilt on every call, which is why the locker is held during this
			// method.
			m_comboViews.Items.Clear();
			m_cmbSveTo.Items.Clear();
				
			// Placeholder target for Save As New, with an empty Guid and Default state, selected
			// first so a new view is the default target.
			TzDataViewDataRow newViewDataRow = new TzDataViewDataRow();
			newViewDataRow[TzDataViewFilter.Name].Value = TzLocalization.CreateText(255723, "New");
			newViewDataRow[TzDataViewFilter.ID].Value = Guid.Empty;
			newViewDataRow[TzDataViewFilter.State].Value = (int)TzDataViewState.Default;
			m_cmbSveTo.AddItem(newViewDataRow);

			m_cmbSveTo.SelectedIndex = 0;
									
			TzDataViewState viewState = m_dataViewManager.DataView.State;

			// Initialize view combo box.
			if (m_dataViewManager.DataView.ViewsTable.Rows.Count > 0)
			{
				foreach (TzDataRow row in m_dataViewManager.DataView.ViewsTable)
				{
					TzDataViewDataRow dataViewDataRow = new TzDataViewDataRow();
					row.CopyTo(dataViewDataRow);
							
					// None, Static and Temp rows show the manager's fixed display strings instead
					// of their stored names; Default rows keep their saved names.
					TzDataViewState state = (TzDataViewState)(dataViewDataRow[TzDataViewFilter.State].IntValue);
					if (state == TzDataViewState.None)
					{
						dataViewDataRow[TzDataViewFilter.Name].Value = m_dataViewManager.NoneFilterString;
					}
					else if (state == TzDataViewState.Static)
					{
						dataViewDataRow[TzDataViewFilter.Name].Value = m_dataViewManager.StaticFilterString;
					}
					else if (state == TzDataViewState.Temp)
					{
						dataViewDataRow[TzDataViewFilter.Name].Value = m_dataViewManager.TempFilterString;
					}

					// Only Default views are user-saved targets, so they are shown in italics and
					// also listed in the save-to combo.
					if(state == TzDataViewState.Default)
					{
						m_comboViews.AddItem(dataViewDataRow, FontStyle.Italic);
					}
					else
					{
						m_comboViews.AddItem(dataViewDataRow);
					}
							
					if (state == TzDataViewState.Default)
					{
						m_cmbSveTo.AddItem(dataViewDataRow, FontStyle.Italic);
					}

					// A non-Default current view is matched by state, a Default one by ID; for
					// example, a current Temp view selects the Temp row. If several rows match,
					// the last one stays selected.
					if ((viewState != TzDataViewState.Default && viewState == state) ||
						(viewState == TzDataViewState.Default && (m_dataViewManager.DataView.ID == dataViewDataRow[TzDataViewFilter.ID].GuidValue)))
					{
						m_comboViews.SelectedIndex = m_comboViews.Items.Count - 1;
					}
				}
			}
			else
			{
				// With no saved views, the DataView is renamed and the combo gets one plain string
				// entry.
				m_dataViewManager.DataView.Name = "Default View";
				m_comboViews.Items.Add("Default View");
				m_comboViews.SelectedIndex = 0;
			}

			// Reports
			if (m_dataViewManager.DataView.ReportsTable.Rows.Count > 0)
			{
				// Each report row is wrapped in a TzReportDataRow; the one whose reportBodyFID
				// equals the view's ReportBodyFID is selected.
				foreach (DataRow row in m_dataViewManager.DataView.ReportsTable.Rows)
				{
					TzReportDataRow newRow = new TzReportDataRow();
					newRow.Import(row, false);
					m_comboReports.Items.Add(newRow);
					if ((int)row["reportBodyFID"] == m_dataViewManager.DataView.ReportBodyFID)
					{
						m_comboReports.SelectedIndex = m_comboReports.Items.Count - 1;
					}
				}
			}

			tb_Name.Text = m_dataViewManager.DataView.Name;
			tb_comments.Text = m_dataViewManager.DataView.Comment;

			RefreshButtonsEnabled();

			// Visibility checkboxes fill two columns: the first at (10,10), the second at
			// (210,10), then Y grows by 24 so the third sits at (10,34).
			int iX = 10;
			int iY = 10;
			int iYofst = 24;
			int iXofst = 200;
			bool even = true;

			int iXorder = 10;
			int iYorder = 10;
			int iYofstOrder = 24;
			int iXofstOrder = 200;
			bool evenOrder = true;

            // Filter boxes fill two columns too: the right column is at 10 plus the current
            // filter's width plus 20, and Y grows by that filter's height plus 24 after each
            // right-column box.
            int iXFilter = 10;
            int iYFilter = 10;
            int iYofstFilter = 24;
            int iXofstFilter = 20;
            bool evenFilter = true;

			// Filters
			// unbind previos controls
			foreach(object o in m_htCriteria.Values)
			{
				((TzEnumGroupBox)o).ValueChanged -= new EventHandler(TzFormDataView_ValueChanged);
			}
			// Boxes made by an earlier call sit in pn_Filters inside this form's tree, so the
			// rebind finds and reuses them. Two boxes with the same Enum would make Hashtable.Add
			// throw.
			m_htCriteria.Clear();
			BindCriteriaControl(this.Controls);
			
			bool tabShowVisible = false;
			bool tabShowOrder = false;

			// Get ordering column id
			Enum orderEnum = null;
			// Schema items with no matching DataView item get no controls.
			foreach (TzSchemaItem schemaItem in m_dataViewManager.Schema)
			{
				TzColumn column = schemaItem.Column;
				TzDataViewItem item = m_dataViewManager.DataView[schemaItem.Enum];
				if (item != null)
				{
					if (item.CriteriaField != null)
					{
						TzEnumGroupBox enumGroupbox = null;
						if (m_htCriteria.Contains(item.ItemEnum))
						{
							enumGroupbox = (m_htCriteria[item.ItemEnum] as TzEnumGroupBox);
						}
						else
						{
							int tempXFilter = iXFilter;
							enumGroupbox = new TzEnumGroupBox();
							enumGroupbox.ValueChanged+=new EventHandler(TzFormDataView_ValueChanged);
							enumGroupbox.Enum = item.ItemEnum;

							m_htCriteria.Add(item.ItemEnum, enumGroupbox);
							if(!evenFilter)
							{
								// The current item's own filter width sets the right column's X,
								// so rows can be misaligned when filter widths differ.
								tempXFilter = iXFilter + schemaItem.Filter.Size.Width + iXofstFilter;
							}
							enumGroupbox.Location = new Point(tempXFilter, iYFilter);
							if(!evenFilter)
							{
								iYFilter += schemaItem.Filter.Size.Height + iYofstFilter;
							}
							pn_Filters.Controls.Add(enumGroupbox);
							evenFilter = !evenFilter;
						}
						enumGroupbox.Text = schemaItem.Caption;
						TzFilterControl filterControl = schemaItem.Filter;
						// The filter control belongs to the schema item; its state is loaded from
						// the criteria field and then placed into the group box.
						filterControl.Filtered = item.CriteriaField.Enabled;
						
						filterControl.SetValues(item.CriteriaField.SingleValue, item.CriteriaField.FirstValue, item.CriteriaField.LastValue, item.CriteriaField.IsEqual, item.CriteriaField.IsInverted, item.CriteriaField.IsEmpty);
						enumGroupbox.FilterControl = filterControl;

                        // Static views are read-only, and the same rule disables the radio buttons
                        // and the ordering panel below.
                        enumGroupbox.Enabled = !(m_dataViewManager.DataView.State == TzDataViewState.Static);
					}
					// Ordering and visibility are offered only for schema items that have a
					// column.
					if (column != null)
					{
						if (item.OrderField != null)
						{
							tabShowOrder = true;
														
							TzEnumRadioButton btn = null;

							if (m_htOrder.Contains(item.ItemEnum))
							{
								btn = m_htOrder[item.ItemEnum] as TzEnumRadioButton;
							}
							else
							{
								btn = new TzEnumRadioButton(column.Caption, item.ItemEnum);
								m_htOrder.Add(item.ItemEnum, btn);
								btn.FlatStyle = FlatStyle.System;
								int tempX = iXorder;
								if (!evenOrder)
								{
									tempX = iXorder + iXofstOrder; 
								}
								btn.Location = new Point(tempX, iYorder);
								if (!evenOrder)
								{
									iYorder += iYofstOrder;
								}
								if (OnInitOrderField(column, item.ItemEnum))
								{
									pn_Ordering.Controls.Add(btn);
								}
								evenOrder = !evenOrder;
							}

							// If several items report IsOrdered, the last one wins, both for the
							// checked radio button and for the ASC/DESC direction.
							if (item.OrderField.IsOrdered)
							{
								orderEnum = item.ItemEnum;
							}

							if (item.OrderField.IsOrdered)
							{
								rb_ASC.Checked = item.OrderField.IsASC;
								rb_DESC.Checked = !item.OrderField.IsASC;
							}
							// Set on every refresh, including reused buttons, so a state change is
							// applied.
							btn.Enabled = !(m_dataViewManager.DataView.State == TzDataViewState.Static);
						}

						if (item.SelectField != null)
						{
							tabShowVisible = true;

							TzEnumCheckBox chk = null;

							// Selection Component
							if (m_htSelect.Contains(item.ItemEnum))
							{
								chk = m_htSelect[item.ItemEnum] as TzEnumCheckBox;
							}
							else
							{
								// New checkboxes are wired to chb_CheckedChanged; reused ones
								// already carry the handler.
								chk = new TzEnumCheckBox(column.Caption,item.ItemEnum);
								m_htSelect.Add(item.ItemEnum, chk);
								chk.CheckedChanged+=new EventHandler(chb_CheckedChanged);
								int tempX = iX;
								if (!even)
								{
									tempX = iX + iXofst; 
								}
								chk.Location = new Point(tempX, iY);
								if (!even)
								{
									iY += iYofst;
								}
								if (OnInitSelectField(column, item.ItemEnum))
								{
									pnVisible.Controls.Add(chk);
								}
								CheckOrdering(chk);
								even = !even;
							}
							// The checked state is refreshed for new and reused checkboxes alike.
							chk.Checked = item.SelectField.Visible;
						}
					}
				}
			}			

			// Set the correct ordering
			if (orderEnum != null)
			{
				(m_htOrder[orderEnum] as TzEnumRadioButton).Checked = true;
			}

			// Disabling the panel also blocks reused radio buttons that were enabled earlier.
			pn_Ordering.Enabled = !(m_dataViewManager.DataView.State == TzDataViewState.Static);

			// Tabs with nothing to show are removed; only tp_Report is ever inserted again, so
			// these pages stay hidden on later refreshes.
			if (!tabShowVisible)
			{
				this.tb_Properties.TabPages.Remove(tp_Visible);
			}

			if (!tabShowOrder)
			{
				this.tb_Properties.TabPages.Remove(tp_Order);
			}

			// Name and comment can be edited only for Temp or Default views.
			this.tb_Name.Enabled = this.tb_comments.Enabled = m_dataViewManager.DataView.State == TzDataViewState.Temp 
				|| m_dataViewManager.DataView.State == TzDataViewState.Default;

			refreschLocker.Unlock();
		} // OnInitFields

		#endregion

		#region OnApplyChanges
		/// <summary>
		/// Copies every editable control back into the manager's DataView; it does not persist
		/// anything, and the callers save afterwards.
		/// </summary>
		protected virtual void OnApplyChanges()
		{
			m_dataViewManager.DataView.Name = tb_Name.Text;
			m_dataViewManager.DataView.Comment = tb_comments.Text;
			if (m_comboReports.SelectedItem != null)
			{
				// With no report selected, ReportBodyFID is set to -1.
				m_dataViewManager.DataView.ReportBodyFID = (m_comboReports.SelectedItem as TzReportDataRow)[TzReportFrnFilter.Report].IntValue;
			}
			else
			{
				m_dataViewManager.DataView.ReportBodyFID = -1;
			}

			// Each child of pn_Ordering is cast to TzEnumRadioButton, so a subclass must not add
			// other control types there. Only the first checked button is applied, with the
			// direction from rb_ASC.
			foreach (TzEnumRadioButton radio in pn_Ordering.Controls)
			{
				// Set order
				if (radio.Checked)
				{
					m_dataViewManager.DataView.SetOrdering(radio.Enum, rb_ASC.Checked);
					break;
				}
			}

			// Each checkbox belongs to an item that had a SelectField when it was created, so that
			// field is written directly.
			foreach (TzEnumCheckBox check in pnVisible.Controls)
			{
				// Set visibility
				m_dataViewManager.DataView[check.Enum].SelectField.Visible = check.Checked;
			}

			// Criteria

			foreach (TzEnumGroupBox box in m_htCriteria.Values)
			{
				// The filter is taken from the box's first child. Boxes with no children are
				// skipped.
				if (box.Controls.Count > 0)
				{
					TzFilterControl filter = box.Controls[0] as TzFilterControl;
					// The equality, inversion and empty flags are copied whether or not the filter
					// is active.
					m_dataViewManager.DataView[box.Enum].CriteriaField.IsEqual = filter.IsEqual;
					m_dataViewManager.DataView[box.Enum].CriteriaField.IsInverted = filter.IsInverted;
					m_dataViewManager.DataView[box.Enum].CriteriaField.IsEmpty = filter.IsEmpty;
					if (box.FilterControl.Filtered)
					{
						// A non-null single value wins and leaves First/LastValue as they were;
						// otherwise the range is written.
						if (filter.SingleValue != null)
						{
							m_dataViewManager.DataView[box.Enum].CriteriaField.SingleValue = filter.SingleValue;
						}
						else
						{
							m_dataViewManager.DataView[box.Enum].CriteriaField.FirstValue = filter.FirstValue;
							m_dataViewManager.DataView[box.Enum].CriteriaField.LastValue = filter.LastValue;
						}
					} 
					else
					{
						// An inactive filter clears all three stored values.
						m_dataViewManager.DataView[box.Enum].CriteriaField.SingleValue = null;
						m_dataViewManager.DataView[box.Enum].CriteriaField.FirstValue = null;
						m_dataViewManager.DataView[box.Enum].CriteriaField.LastValue = null;
					}
				}
			}
		} // OnApplyChanges

        #endregion

        #region RefreshButtonsEnabled
        /// <summary>
        /// Button state by view state: Default enables all three; Temp enables Save and Save As
        /// New; None enables only Save; Static disables all. Save shows text 255515 only for
        /// Default.
        /// </summary>
        protected virtual void RefreshButtonsEnabled()
        {
            TzDataViewState viewState = m_dataViewManager.DataView.State;
            m_tbtnSaveAsNew.Enabled = (viewState == TzDataViewState.Temp
                || viewState == TzDataViewState.Default);
            m_tbtnSaveAsNew.TextID = 255516;
            m_tbtnSave.Enabled = !(viewState == TzDataViewState.Static);
            m_tbtnSave.TextID = (viewState == TzDataViewState.Default) ? 255515 : 255521;
            m_tbtnDelete.Enabled = viewState == TzDataViewState.Default;
        } // RefreshButtonsEnabled
		
		#endregion

		#endregion
		#region Local functions

		#region Checking
		private void CheckOrdering(TzEnumCheckBox chb)
		{
		}

		/// <summary>
		/// Setting Checked raises each checkbox's CheckedChanged; non-checkbox children are
		/// skipped.
		/// </summary>
		private void ChangeCheckings(bool isChecked)
		{
			foreach (Control c in pnVisible.Controls)
			{
				if (c is TzEnumCheckBox)
				{
					((c as TzEnumCheckBox)).Checked = isChecked;
				}
			}
		}
		#endregion

		#region BindCriteriaControl

		/// <summary>
		/// Depth-first: children are searched before the control itself, and every TzEnumGroupBox
		/// found is subscribed and indexed by its Enum.
		/// </summary>
		private void BindCriteriaControl(System.Collections.IList controls)
		{
			foreach (Control c in controls)
			{
				BindCriteriaControl(c.Controls);
				if (c is TzEnumGroupBox)
				{
					((c as TzEnumGroupBox)).ValueChanged += new EventHandler(TzFormDataView_ValueChanged);
					m_htCriteria.Add(((c as TzEnumGroupBox)).Enum, c);
				}
			}		
		}
		#endregion

		#region ProcessReportProperties
		/// <summary>
		/// Runs only when a report control is set: saves the data view, sends the control's changed
		/// settings to the server, then prints the report for this view.
		/// </summary>
		private void ProcessReportProperties()
		{
			if (ReportPropertiesControl != null)
			{
				m_dataViewManager.SaveDataView();
				if (((IReportPropertyControl)ReportPropertiesControl).Changed)
				{
					using (TzQuery query = new TzQuery(this, TzClientCommand.SetReportProperty))
					{
						DataSet ds = ((IReportPropertyControl)ReportPropertiesControl).Save();
						foreach (DataTable table in ds.Tables)
						{
							// Tables are copied because a DataTable can belong to only one
							// DataSet, and the originals still belong to the DataSet returned by
							// Save.
							query.DS.Tables.Add(table.Copy());
						}
						TzClient.Manager.Query(query);
					}

				}
				// The ID is read after SaveDataView has run and is passed to the report as the
				// dataViewFID parameter.
				Guid dataViewID = m_dataViewManager.DataView.ID;
				Hashtable parameters = new Hashtable();
				parameters.Add("dataViewFID", dataViewID); 
				TzClient.ReportManager.PrintReport(((IReportPropertyControl)ReportPropertiesControl).ReportID, 
					((IReportPropertyControl)ReportPropertiesControl).ReportFilterID, 
					null, parameters, false, null, null, false, false, 0, TzReportPrintFromSource.DataViewForm);
			}
		}
		#endregion

		#endregion

		#region Generated event handling functions

		#region TzFormDataView_ValueChanged

		/// <summary>
		/// Applies the current changes and saves into the temporary storage in the case the view
		/// is currently in none state.
		/// </summary>
		private void TzFormDataView_ValueChanged(object sender, EventArgs e)
		{
			// Only a None-state view is saved on each edit, as Temp; other states keep edits in
			// the controls until a save.
			if (m_dataViewManager.DataView.State == TzDataViewState.None)
			{
				OnApplyChanges();
				m_dataViewManager.SaveDataViewByState(TzDataViewState.Temp);
			}
		} // TzFormDataView_ValueChanged
		#endregion

		#region chb_CheckedChanged
		private void chb_CheckedChanged(object sender, EventArgs e)
		{
			CheckOrdering(sender as TzEnumCheckBox);
		}
		#endregion

		#region btnSaveAsNew_Click
		/// <summary>
		/// Applies the edits, clears the ID and marks the view Default, then saves it into the row
		/// picked in the save-to combo, either the placeholder or an existing Default view.
		/// </summary>
		private void btnSaveAsNew_Click(object sender, System.EventArgs e)
		{
			OnApplyChanges();
			m_dataViewManager.DataView.ID = Guid.Empty;
			m_dataViewManager.DataView.Default = true;

			TzDataViewDataRow dataViewDataRow = (m_cmbSveTo.SelectedItem as TzToolStripComboItem).Tag as TzDataViewDataRow;

			// A blank name or comment keeps the target row's value, for example the placeholder's
			// localized "New".
			if (tb_Name.Text.Trim() != string.Empty)
			{
				dataViewDataRow[TzDataViewFilter.Name].Value = tb_Name.Text;
			}
			if (tb_comments.Text.Trim() != string.Empty)
			{
				dataViewDataRow[TzDataViewFilter.Comment].Value = tb_comments.Text;
			}
            dataViewDataRow[TzDataViewFilter.UseImmediate].Value = m_dataViewManager.DataView.UseImmediate;
            // The row is forced to Default state and exported as a table for RefreshDataView
            // before the report is processed.
            dataViewDataRow[TzDataViewFilter.State].Value = (int)TzDataViewState.Default;
            m_dataViewManager.DataView.RefreshDataView(dataViewDataRow.ExportToDataTable(), null, null, null);
            ProcessReportProperties();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion

		#region btnSelectAll_Click
		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			ChangeCheckings(true);
		}
		#endregion

		#region btnClearAll_Click
		private void btnClearAll_Click(object sender, System.EventArgs e)
		{
			ChangeCheckings(false);
		}
		#endregion

		#region btnSave_Click
		/// <summary>
		/// A None view is promoted to Temp so the save is kept; views in any other state keep their
		/// state.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{			
			OnApplyChanges();
			
			if(m_dataViewManager.DataView.State == TzDataViewState.None)
			{
				m_dataViewManager.DataView.State = TzDataViewState.Temp;
			}
			ProcessReportProperties();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

        #region btn_EnableAll_Click
        private void btn_EnableAll_Click(object sender, System.EventArgs e)
		{
			// Each child of pn_Filters is cast to TzEnumGroupBox; this activates every filter.
			foreach(TzEnumGroupBox groupBox in pn_Filters.Controls)
			{
				groupBox.FilterControl.Filtered = true;
			}
		}
		#endregion

        #region tzButton1_Click
        /// <summary>
        /// Click handler of Disable All; it deactivates every filter in pn_Filters.
        /// </summary>
        private void tzButton1_Click(object sender, System.EventArgs e)
		{
			foreach(TzEnumGroupBox groupBox in pn_Filters.Controls)
			{
				groupBox.FilterControl.Filtered = false;
			}
		}
		#endregion

        #region m_comboViews_SelectedIndexChanged
        private void m_comboViews_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignored while the combos are being filled from code.
			if (refreschLocker.Locked)
			{
				return;
			}
			// The edits are applied to the current view first; then the selected row's state is
			// set and the view is saved under that row's ID.
			OnApplyChanges();
			
			TzDataViewDataRow dataViewDataRow = (m_comboViews.SelectedItem as TzToolStripComboItem).Tag as TzDataViewDataRow;
			m_dataViewManager.DataView.State = (TzDataViewState)dataViewDataRow[TzDataViewFilter.State].IntValue;
			m_dataViewManager.SaveDataView((Guid)dataViewDataRow[TzDataViewFilter.ID].GuidValue);
		}
		#endregion

        #region miDelete_OnClick
        /// <summary>
        /// Deletion is left entirely to the manager.
        /// </summary>
        private void miDelete_OnClick(object sender, EventArgs e)
		{
			m_dataViewManager.DeleteDataView();
		}
		#endregion

        #region m_dataViewManager_DataViewChanged
        private void m_dataViewManager_DataViewChanged(object sender, EventArgs e)
		{
			// Runs again for the same form, so the cached controls in the hashtables are reused.
			OnInitFields();
		}
		#endregion
		
		#region InitializeComponent

		/// <summary>
		/// Designer layout: tp_Report is added first so it is tab 0, and the Filters and
		/// Visibilities button handlers are wired here, with Disable All on tzButton1_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel_Top = new System.Windows.Forms.Panel();
			this.tbMain = new TzToolStrip();
			this.tzLine = new Line();
			this.lbl_Comment = new TzLabel();
			this.lbl_Name = new TzLabel();
			this.tb_comments = new TzTextBox();
			this.tb_Name = new TzTextBox();
			this.tb_Properties = new TzTabControl();
			this.tp_Report = new TzTabPage();
			this.tp_Filters = new TzTabPage();
			this.pn_Filters = new System.Windows.Forms.Panel();
			this.pn_FilterButtons = new System.Windows.Forms.Panel();
			this.btn_EnableAll = new TzButton();
			this.btn_DisableAll = new TzButton();
			this.tp_Visible = new TzTabPage();
			this.pnVisible = new System.Windows.Forms.Panel();
			this.pnVisButtons = new System.Windows.Forms.Panel();
			this.btnClearAll = new TzButton();
			this.btnSelectAll = new TzButton();
			this.tp_Order = new TzTabPage();
			this.pn_Ordering = new System.Windows.Forms.Panel();
			this.pn_OrderButtons = new System.Windows.Forms.Panel();
			this.rb_DESC = new TzRadioButton();
			this.rb_ASC = new TzRadioButton();
			this.panel_Top.SuspendLayout();
			this.tb_Properties.SuspendLayout();
			this.tp_Filters.SuspendLayout();
			this.pn_FilterButtons.SuspendLayout();
			this.tp_Visible.SuspendLayout();
			this.pnVisButtons.SuspendLayout();
			this.tp_Order.SuspendLayout();
			this.pn_OrderButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Top
			// 
			this.panel_Top.Controls.Add(this.tbMain);
			this.panel_Top.Controls.Add(this.tzLine);
			this.panel_Top.Controls.Add(this.lbl_Comment);
			this.panel_Top.Controls.Add(this.lbl_Name);
			this.panel_Top.Controls.Add(this.tb_comments);
			this.panel_Top.Controls.Add(this.tb_Name);
			this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_Top.Location = new System.Drawing.Point(0, 0);
			this.panel_Top.Name = "panel_Top";
			this.panel_Top.Size = new System.Drawing.Size(784, 118);
			this.panel_Top.TabIndex = 0;
			// 
			// tbMain
			// 
			this.tbMain.ConfigActive = true;
			this.tbMain.Location = new System.Drawing.Point(0, 0);
			this.tbMain.Name = "tbMain";
			this.tbMain.Size = new System.Drawing.Size(784, 25);
			this.tbMain.TabIndex = 9;
			// 
			// tzLine
			// 
			this.tzLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tzLine.Caption = "";
			this.tzLine.LineColor = System.Drawing.Color.DarkGray;
			this.tzLine.LineOrientation = LineOrientation.RIGHT;
			this.tzLine.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.tzLine.LineWidth = 1;
			this.tzLine.Location = new System.Drawing.Point(0, 28);
			this.tzLine.Name = "tzLine";
			this.tzLine.Size = new System.Drawing.Size(771, 8);
			this.tzLine.TabIndex = 7;
			this.tzLine.TabStop = false;
			this.tzLine.TextID = 0;
			// 
			// lbl_Comment
			// 
			this.lbl_Comment.AutoEllipsis = false;
			this.lbl_Comment.Location = new System.Drawing.Point(7, 78);
			this.lbl_Comment.Name = "lbl_Comment";
			this.lbl_Comment.Size = new System.Drawing.Size(83, 20);
			this.lbl_Comment.TabIndex = 6;
			this.lbl_Comment.Text = "Comment";
			this.lbl_Comment.TextID = 0;
			this.lbl_Comment.TooltipText = "";
			// 
			// lbl_Name
			// 
			this.lbl_Name.AutoEllipsis = false;
			this.lbl_Name.Location = new System.Drawing.Point(7, 42);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(83, 20);
			this.lbl_Name.TabIndex = 5;
			this.lbl_Name.Text = "Name";
			this.lbl_Name.TextID = 0;
			this.lbl_Name.TooltipText = "";
			// 
			// tb_comments
			// 
			this.tb_comments.AllowPaste = true;
			this.tb_comments.Location = new System.Drawing.Point(96, 78);
			this.tb_comments.Name = "tb_comments";
			this.tb_comments.Size = new System.Drawing.Size(236, 20);
			this.tb_comments.TabIndex = 1;
			// 
			// tb_Name
			// 
			this.tb_Name.AllowPaste = true;
			this.tb_Name.Location = new System.Drawing.Point(96, 42);
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Size = new System.Drawing.Size(236, 20);
			this.tb_Name.TabIndex = 0;
			// 
			// tb_Properties
			// 
			this.tb_Properties.Controls.Add(this.tp_Report);
			this.tb_Properties.Controls.Add(this.tp_Filters);
			this.tb_Properties.Controls.Add(this.tp_Visible);
			this.tb_Properties.Controls.Add(this.tp_Order);
			this.tb_Properties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_Properties.ItemSize = new System.Drawing.Size(20, 20);
			this.tb_Properties.Location = new System.Drawing.Point(0, 118);
			this.tb_Properties.Name = "tb_Properties";
			this.tb_Properties.SelectedIndex = 0;
			this.tb_Properties.Size = new System.Drawing.Size(784, 444);
			this.tb_Properties.TabIndex = 1;
			// 
			// tp_Report
			// 
			this.tp_Report.AccessArea = TzAccessArea.None;
			this.tp_Report.BackColor = System.Drawing.Color.Transparent;
			this.tp_Report.Location = new System.Drawing.Point(4, 24);
			this.tp_Report.Name = "tp_Report";
			this.tp_Report.Size = new System.Drawing.Size(776, 416);
			this.tp_Report.TabIndex = 3;
			this.tp_Report.Text = "Report Properties";
			this.tp_Report.TooltipText = "";
			this.tp_Report.UseVisualStyleBackColor = true;
			// 
			// tp_Filters
			// 
			this.tp_Filters.AccessArea = TzAccessArea.None;
			this.tp_Filters.BackColor = System.Drawing.Color.Transparent;
			this.tp_Filters.Controls.Add(this.pn_Filters);
			this.tp_Filters.Controls.Add(this.pn_FilterButtons);
			this.tp_Filters.Location = new System.Drawing.Point(4, 24);
			this.tp_Filters.Name = "tp_Filters";
			this.tp_Filters.Size = new System.Drawing.Size(784, 420);
			this.tp_Filters.TabIndex = 2;
			this.tp_Filters.Text = "Filters";
			this.tp_Filters.TooltipText = "";
			this.tp_Filters.UseVisualStyleBackColor = true;
			// 
			//  pn_Filters
			//  
			this.pn_Filters.AutoScroll = true;
			this.pn_Filters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pn_Filters.Location = new System.Drawing.Point(0, 0);
			this.pn_Filters.Name = "pn_Filters";
			this.pn_Filters.Size = new System.Drawing.Size(672, 420);
			this.pn_Filters.TabIndex = 8;

			// 
			// pn_FilterButtons
			// 
			this.pn_FilterButtons.Controls.Add(this.btn_EnableAll);
			this.pn_FilterButtons.Controls.Add(this.btn_DisableAll);
			this.pn_FilterButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.pn_FilterButtons.Location = new System.Drawing.Point(672, 0);
			this.pn_FilterButtons.Name = "pn_FilterButtons";
			this.pn_FilterButtons.Size = new System.Drawing.Size(112, 420);
			this.pn_FilterButtons.TabIndex = 9;
			// 
			// btn_EnableAll
			// 
			this.btn_EnableAll.BackColor = System.Drawing.SystemColors.Control;
			this.btn_EnableAll.Location = new System.Drawing.Point(12, 12);
			this.btn_EnableAll.Name = "btn_EnableAll";
			this.btn_EnableAll.Size = new System.Drawing.Size(88, 23);
			this.btn_EnableAll.TabIndex = 4;
			this.btn_EnableAll.Text = "Enable All";
			this.btn_EnableAll.TextID = 0;
			this.btn_EnableAll.TooltipText = "";
			this.btn_EnableAll.UseVisualStyleBackColor = true;
			this.btn_EnableAll.Click += new System.EventHandler(this.btn_EnableAll_Click);
			// 
			// btn_DisableAll
			// 
			this.btn_DisableAll.BackColor = System.Drawing.SystemColors.Control;
			this.btn_DisableAll.Location = new System.Drawing.Point(12, 40);
			this.btn_DisableAll.Name = "btn_DisableAll";
			this.btn_DisableAll.Size = new System.Drawing.Size(88, 23);
			this.btn_DisableAll.TabIndex = 0;
			this.btn_DisableAll.Text = "Disable All";
			this.btn_DisableAll.TextID = 0;
			this.btn_DisableAll.TooltipText = "";
			this.btn_DisableAll.UseVisualStyleBackColor = true;
			this.btn_DisableAll.Click += new System.EventHandler(this.tzButton1_Click);
			// 
			// tp_Visible
			// 
			this.tp_Visible.AccessArea = TzAccessArea.None;
			this.tp_Visible.BackColor = System.Drawing.Color.Transparent;
			this.tp_Visible.Controls.Add(this.pnVisible);
			this.tp_Visible.Controls.Add(this.pnVisButtons);
			this.tp_Visible.Location = new System.Drawing.Point(4, 24);
			this.tp_Visible.Name = "tp_Visible";
			this.tp_Visible.Size = new System.Drawing.Size(784, 420);
			this.tp_Visible.TabIndex = 1;
			this.tp_Visible.Text = "Visibilities";
			this.tp_Visible.TooltipText = "";
			this.tp_Visible.UseVisualStyleBackColor = true;
			// 
			// pnVisible
			// 
			this.pnVisible.AutoScroll = true;
			this.pnVisible.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnVisible.Location = new System.Drawing.Point(0, 0);
			this.pnVisible.Name = "pnVisible";
			this.pnVisible.Size = new System.Drawing.Size(672, 420);
			this.pnVisible.TabIndex = 6;
			// 
			// pnVisButtons
			// 
			this.pnVisButtons.Controls.Add(this.btnClearAll);
			this.pnVisButtons.Controls.Add(this.btnSelectAll);
			this.pnVisButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnVisButtons.Location = new System.Drawing.Point(672, 0);
			this.pnVisButtons.Name = "pnVisButtons";
			this.pnVisButtons.Size = new System.Drawing.Size(112, 420);
			this.pnVisButtons.TabIndex = 7;
			// 
			// btnClearAll
			// 
			this.btnClearAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnClearAll.Location = new System.Drawing.Point(12, 40);
			this.btnClearAll.Name = "btnClearAll";
			this.btnClearAll.Size = new System.Drawing.Size(88, 23);
			this.btnClearAll.TabIndex = 5;
			this.btnClearAll.Text = "Clear All";
			this.btnClearAll.TextID = 0;
			this.btnClearAll.TooltipText = "";
			this.btnClearAll.UseVisualStyleBackColor = false;
			this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelectAll.Location = new System.Drawing.Point(12, 12);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(88, 23);
			this.btnSelectAll.TabIndex = 4;
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.TextID = 0;
			this.btnSelectAll.TooltipText = "";
			this.btnSelectAll.UseVisualStyleBackColor = false;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// tp_Order
			// 
			this.tp_Order.AccessArea = TzAccessArea.None;
			this.tp_Order.AutoScroll = true;
			this.tp_Order.BackColor = System.Drawing.Color.Transparent;
			this.tp_Order.Controls.Add(this.pn_Ordering);
			this.tp_Order.Controls.Add(this.pn_OrderButtons);
			this.tp_Order.Location = new System.Drawing.Point(4, 24);
			this.tp_Order.Name = "tp_Order";
			this.tp_Order.Size = new System.Drawing.Size(784, 420);
			this.tp_Order.TabIndex = 0;
			this.tp_Order.Text = "Ordering";
			this.tp_Order.TooltipText = "";
			this.tp_Order.UseVisualStyleBackColor = true;
			// 
			// pn_Ordering
			// 
			this.pn_Ordering.AutoScroll = true;
			this.pn_Ordering.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pn_Ordering.Location = new System.Drawing.Point(0, 0);
			this.pn_Ordering.Name = "pn_Ordering";
			this.pn_Ordering.Size = new System.Drawing.Size(672, 420);
			this.pn_Ordering.TabIndex = 8;
			// 
			// pn_OrderButtons
			// 
			this.pn_OrderButtons.Controls.Add(this.rb_DESC);
			this.pn_OrderButtons.Controls.Add(this.rb_ASC);
			this.pn_OrderButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.pn_OrderButtons.Location = new System.Drawing.Point(672, 0);
			this.pn_OrderButtons.Name = "pn_OrderButtons";
			this.pn_OrderButtons.Size = new System.Drawing.Size(112, 420);
			this.pn_OrderButtons.TabIndex = 9;
			// 
			// rb_DESC
			// 
			this.rb_DESC.Location = new System.Drawing.Point(8, 32);
			this.rb_DESC.Name = "rb_DESC";
			this.rb_DESC.Size = new System.Drawing.Size(88, 24);
			this.rb_DESC.TabIndex = 1;
			this.rb_DESC.Text = "Descending";
			this.rb_DESC.TextID = 0;
			// 
			// rb_ASC
			// 
			this.rb_ASC.Checked = true;
			this.rb_ASC.Location = new System.Drawing.Point(8, 8);
			this.rb_ASC.Name = "rb_ASC";
			this.rb_ASC.Size = new System.Drawing.Size(88, 24);
			this.rb_ASC.TabIndex = 0;
			this.rb_ASC.Text = "Ascending";
			this.rb_ASC.TextID = 0;
			// 
			// TzFormDataView
			// 
			this.ClientSize = new System.Drawing.Size(784, 562);
			this.Controls.Add(this.tb_Properties);
			this.Controls.Add(this.panel_Top);
			this.Name = "TzFormDataView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Data View Properties";
			this.panel_Top.ResumeLayout(false);
			this.panel_Top.PerformLayout();
			this.tb_Properties.ResumeLayout(false);
			this.tp_Filters.ResumeLayout(false);
			this.pn_FilterButtons.ResumeLayout(false);
			this.tp_Visible.ResumeLayout(false);
			this.pnVisButtons.ResumeLayout(false);
			this.tp_Order.ResumeLayout(false);
			this.pn_OrderButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	} // TzFormDataView
}
