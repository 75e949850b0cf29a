/*
 * Holds the state of one grid column: how it looks, how it sorts, its filter and the control used
 * to edit its cells. Several setters tell the owning grid about a change through its Grid_*
 * callbacks, but only while Grid is set. Init creates the caption localizer. Its events rewrite
 * Caption and ask the grid to update bounds. The two internal SetFilter overloads store the filter
 * and DisableFilter clears it. Dispose runs Done, which detaches the grid and disposes the edit
 * control and the localizer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelriDor
{
	[TzCustomConfigClass()]
	public class TzColumn : IDisposable
	{
		private bool m_isEqual = true;
		private bool m_isInvert = false;
		private bool m_isEmpty = false;
		/// <summary>
		/// The filter is either one value in filter or a range in minValue/maxValue. Each SetFilter
		/// overload clears the other form, so both are never set at once.
		/// </summary>
		private object filter = null;
		private object minValue = null;
		private object maxValue = null;

		private Control editControl = null;
		private bool defaultEditControl = true;
		private TzLocalizationString t_Caption = null;
		private TzGrid grid = null;
		private object tag = null;
		private int orderNumber = -1;
		private bool allowFiltering = true;
		private bool canResize = true;
		private bool allowSort = true;
		private bool canEdit = true;
		private string name = string.Empty;
		private string caption = string.Empty;
		private bool visible = true;
		private int width = 50;
		private SortOrder sortType = System.Windows.Forms.SortOrder.None;
		private HorizontalAlignment textAlign = HorizontalAlignment.Left;
		private Color backColor = Color.Empty;
		/// <summary>
		/// References the TzGridEdit built by the EditControl getter so that TextAlign can be
		/// forwarded to it.
		/// </summary>
		private TzGridEdit _edit = null;
		/// <summary>
		/// Width that RestoreWidth goes back to. A value of 0 or less means there is nothing to
		/// restore.
		/// </summary>
		internal int defWidth = 0;
		internal bool defVisible;
		private bool m_searchEntryEnabled = true;

		private bool m_exportAsDate = false;

		[Browsable(false)]
		public bool DefaultEditControl
		{
			get
			{
				return defaultEditControl;
			}
		}

		[Browsable(false)]
		public object Filter
		{
			get
			{
				return this.filter;
			}
		}

		[Browsable(false)]
		public object MinValue
		{
			get
			{
				return this.minValue;
			}
		}
		
		[Browsable(false)]
		public object MaxValue
		{
			get
			{
				return this.maxValue;
			}
		}

		[Browsable(false)]
		public bool IsEqual
		{
			get
			{
				return this.m_isEqual;
			}
		}

		[Browsable(false)]
		public bool IsInvert
		{
			get
			{
				return this.m_isInvert;
			}
		}

		[Browsable(false)]
		public bool IsEmpty
		{
			get
			{
				return this.m_isEmpty;
			}
		}

		[Browsable(false)]
		public bool Filtered
		{
			get
			{
				// Only the values and the empty flag count here, not m_isEqual or m_isInvert. For
				// example, SetFilter(null, false, true, false) leaves Filtered false.
				if (this.filter == null && this.minValue == null && this.maxValue == null && m_isEmpty == false)
				{
					return false;
				}
				return true;
			}
		}

		[Browsable(false)]
		public Control EditControl
		{
			get
			{
				// Creates the default editor on first read and names it after the column, so a
				// column "Price" gets "Price_edit". Unlike the setter, this path does not add the
				// editor to the grid's Controls.
				if (editControl == null)
				{
					_edit = new TzGridEdit(this.Grid);
					_edit.TextAlign = this.TextAlign;
					_edit.TabStop = false;
					_edit.Name = Name+"_edit";
					editControl = _edit;
				}
				return editControl;
			}
			set
			{
				// Null, or the control already in use, is ignored. Any other control must
				// implement IControlsInfo or an exception is thrown. The previous editor, even the
				// default one, is disposed. The new control is hidden and added to the grid once,
				// and defaultEditControl stays false from then on.
				if (value != null && value != editControl)
				{
					if (!(value is IControlsInfo))
						throw new Exception("Edit control must implements interface IControlsInfo !");
					if (editControl != null)
					{
						editControl.Dispose();
						editControl = null;
					}

					defaultEditControl = false;
					value.Visible = false;
					editControl = value;
					if (Grid != null && !Grid.Controls.Contains(editControl))
						Grid.Controls.Add(editControl);
				}
			}
		}

		[Browsable(false)]
		public IControlsInfo IEditInfo
		{
			get
			{
				return EditControl as IControlsInfo;
			}
		}

		[Browsable(false)]
		[TzConfigItem()]
		public SortOrder SortType
		{
			get
			{
				return sortType;
			}
			set
			{
				// A change is dropped while AllowSort is false. The grid re-sorts only when the
				// value actually changes.
				if (sortType != value && this.AllowSort)
				{
					sortType = value;
					if (this.Grid != null)
						Grid.Grid_Sorted(this);
				}
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CaptionID
		{
			// Both this and Description read t_Caption, so they work only until Dispose sets it to
			// null.
			get { return t_Caption.LocalizationID; }
			set { t_Caption.LocalizationID = value; }
		}
		[TzConfigItem()]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int OrderNumber
		{
			set
			{
				orderNumber = value;
			}
			get
			{
				return orderNumber;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Description
		{
			get
			{
				return t_Caption.ToolTipText;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal TzGrid Grid
		{
			get
			{
				return grid;
			}
			set
			{
				grid = value;
			}
		}

		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

		[Category("Behavior")]
		public bool AllowFiltering
		{
			get
			{
				return allowFiltering;
			}
			set
			{
				// The grid is notified only when the flag really flips.
				if (allowFiltering != value)
				{
					allowFiltering = value;
					if (this.Grid != null)
						Grid.Grid_FilterAllowChanged(this);
				}
			}
		}

		[Category("Behavior")]
		public bool AllowResize
		{
			get
			{
				return canResize;
			}
			set
			{
				canResize = value;
			}
		}

		[Category("Behavior")]
		public bool AllowSort
		{
			get
			{
				return allowSort;
			}
			set
			{
				allowSort = value;
			}
		}

		[Category("Behavior")]
		public bool AllowEdit
		{
			get
			{
				return canEdit;
			}
			set
			{
				if (value != canEdit)
				{
					canEdit = value;
				}
			}
		}

		[Category("Appearance")]
		public HorizontalAlignment TextAlign
		{
			get
			{
				return textAlign;
			}
			set
			{
				textAlign = value;
				// Only the default editor is updated; a custom EditControl keeps its own
				// alignment.
				if (_edit != null) _edit.TextAlign = value;
			}
		}

		[Description("Get or set name of column. Must be unique")]
		[Category("Design")]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (value != name)
				{
					name = value;
					OnNameChanged();
				}
			}
		}

		[Category("Appearance")]
		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				if (value != caption)
				{
					caption = value;
					OnCaptionChanged();
				}
			}
		}

		[TzConfigItem()]
		[Category("Appearance")]
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				if (value != visible)
				{
					visible = value;
					OnVisibleChanged();
				}
			}
		}

		[TzConfigItem()]
		[Category("Appearance")]
		public int Width
		{
			get
			{
				return width;
			}
			set
			{
				// Negative widths are ignored without error, as are unchanged values.
				if (value != width && value >= 0)
				{
					width = value;
					OnWidthChanged();
				}
			}
		}

		[Category("Appearance")]
		public Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				if (value != backColor)
				{
					backColor = value;
					// A color change reaches the grid through the same width-changed callback.
					OnWidthChanged();
				}
			}
		}

		public bool ExportAsDate
		{
			get
			{
				return m_exportAsDate;
			}
			set
			{
				m_exportAsDate = value;
			}
		}

		public bool SearchEntryEnabled
		{
			get
			{
				return m_searchEntryEnabled;
			}
			set
			{
				m_searchEntryEnabled = value;
			}
		}

		public TzColumn()
		{
			Init();
		}
		/// <summary>
		/// Spalte ohne Überschrift (z.B. die Auswahlspalte; 013 TzFormRegisterSQLServer)
		/// </summary>
		public TzColumn(string Name) : this(Name, string.Empty)
		{
		}
		/// <summary>
		/// Sets the name field directly, so no name callback fires. Caption goes through its
		/// property before Init, so the localizer is seeded with the given caption.
		/// </summary>
		public TzColumn(string Name, string Caption)
		{
			name = Name;
			this.Caption = Caption;
			Init();
		}

		private void Init()
		{
			// Seeds the localizer with whatever Caption holds at this point. With the
			// parameterless constructor that is the empty string.
			t_Caption = new TzLocalizationString(this.Caption);
			t_Caption.LocalizeString += new TzLocalizeStringEventHandler(t_Caption_LocalizeString);
			t_Caption.UpdateBoundsRequired += new TzLocalizeStringEventHandler(t_Caption_UpdateBoundsRequired);
		}

		/// <summary>
		/// A second call finds every field already null and does nothing. The edit control is
		/// disposed whether it is the default editor or a custom one.
		/// </summary>
		private void Done()
		{
			grid = null;
			if (editControl != null)
			{
				editControl.Dispose();
				editControl = null;
			}
			if (t_Caption != null)
			{
				t_Caption.LocalizeString -= new TzLocalizeStringEventHandler(t_Caption_LocalizeString);
				t_Caption.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(t_Caption_UpdateBoundsRequired);
				t_Caption.Dispose();
				t_Caption = null;
			}
		}

		/// <summary>
		/// Goes through the Width setter, so the grid hears of the change. If defWidth was never
		/// set above 0, nothing happens.
		/// </summary>
		public void RestoreWidth()
		{
			if (this.defWidth > 0)
			{
				this.Width = this.defWidth;
			}
		}

		/// <summary>
		/// Copies only the listed layout settings, not filter, sort, Tag, BackColor, editor or
		/// grid. The copy has no grid, so its setters raise no callbacks. Its localizer was seeded
		/// with an empty caption before Caption is assigned.
		/// </summary>
		public TzColumn Clone()
		{
			return new TzColumn()
						{
							AllowEdit = AllowEdit,
							AllowResize = AllowResize,
							AllowSort = AllowSort,
							Caption = Caption,
							Name = Name,
							TextAlign = TextAlign,
							Visible = Visible,
							Width = Width
						};
		}

		protected void OnNameChanged()
		{
			if (this.Grid != null)
				Grid.Grid_ColumnNameChanged(this);
		}

		/// <summary>
		/// Caption changes use the same grid callback as name changes.
		/// </summary>
		protected void OnCaptionChanged()
		{
			if (this.Grid != null)
				Grid.Grid_ColumnNameChanged(this);
		}

		protected void OnWidthChanged()
		{
			if (this.Grid != null)
				Grid.Grid_ColumnWidthChanged(this);
		}
		protected void OnVisibleChanged()
		{
			if (this.Grid != null)
				Grid.Grid_ColumnVisibleChanged(this);
		}

		/// <summary>
		/// Leaves m_isEqual and m_isInvert as they were. Only the fields that Filtered checks are
		/// reset.
		/// </summary>
		internal void DisableFilter()
		{
			this.filter = null;
			this.minValue = null;
			this.maxValue = null;
			this.m_isEmpty = false;
		}

		internal void SetFilter(object minValue, object maxValue, bool isEqual, bool isInvert, bool isEmpty)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.filter = null;
			m_isEqual = isEqual;
			m_isInvert = isInvert;
			this.m_isEmpty = isEmpty;
		}

		internal void SetFilter(object value, bool isEqual, bool isInvert, bool isEmpty)
		{
			this.filter = value;
			this.minValue = this.maxValue = null;
			m_isEqual = isEqual;
			m_isInvert = isInvert;
			this.m_isEmpty = isEmpty;
		}

		private void t_Caption_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			// Strips every ampersand, so "&Name" becomes "Name". It assigns through Caption so the
			// grid is told of the change.
			Caption = args.Text.Replace("&", "");
		}

		private void t_Caption_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
		{
			if (this.Grid != null)
				Grid.Grid_UpdateBounds(this);	
		}

		private void Dispose(bool disposable)
		{
			if(disposable)
			{
				Done();
			}
		}

		/// <summary>
		/// Finalization is suppressed before cleanup. The class declares no finalizer of its own.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(true);
		}
	}
}
