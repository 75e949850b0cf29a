/*
 * Holds the settings of one grid column: name, caption, width, visibility, sort order, filtering,
 * editing and alignment. When Grid is set, it reports changes back to the owning TzGridReadOnly
 * through that grid's Grid_* callbacks. Every setter that notifies first compares with the stored
 * value, so assigning the same value again causes no callback. The caption is tied to a
 * TzLocalizationString built in Init: its LocalizeString event rewrites Caption, and its
 * UpdateBoundsRequired event asks the grid to recompute bounds. Dispose detaches the grid,
 * disposes the edit control, and unhooks and disposes the localization string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Xsl;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;
using System.ComponentModel;

namespace PelriDor
{
	/// <summary>
	/// Summary description for TzColumnReadOnly
	/// </summary>
	[TzCustomConfigClass]
	public class TzColumnReadOnly : IDisposable
	{
		#region Declarations

		private bool defaultEditControl = true;
		private TzSearchInfo filter = new TzSearchInfo(null, null, null, false, false, false, false);
		/// <summary>
		/// Starts at -1; this class only stores it and returns it through OrderNumber, it never
		/// reads it itself.
		/// </summary>
		private int orderNumber = -1;
		private bool allowFiltering = true;
		private bool canResize = true;
		private bool allowSort = true;
		private string name = string.Empty;
		private string caption = string.Empty;
		private bool visible = true;
		/// <summary>
		/// Default width of 50 pixels; the Width setter rejects negatives, so the property never
		/// lowers it below zero.
		/// </summary>
		private int width = 50;
		private Color backColor = Color.Empty;
		private TzLocalizationString t_Caption;
		private TzGridReadOnly grid;
		private object tag;
		private Control editControl;
		private TzGridEdit _edit;
		private SortOrder sortType = SortOrder.None;
		private bool canEdit = false;
		private HorizontalAlignment textAlign = HorizontalAlignment.Left;
		private bool m_exportAsDate = false;
		private bool m_searchEntryEnabled = true;

		#endregion

		#region Properties
		[Browsable(false)]
		public bool DefaultEditControl
		{
			get{ return defaultEditControl; }
		}

		[Browsable(false)]
		public TzSearchInfo Filter
		{
			get{ return filter; }
		}
	
		[Browsable(false)]
		public Control EditControl
		{
			// On first read this builds a default TzGridEdit. It copies the current TextAlign and
			// names the editor after the column, so column "Price" gets "Price_edit". Unlike a
			// control assigned through the setter, this one is not added to the grid's Controls
			// here.
			get
			{
				if (editControl == null)
				{
					_edit = new TzGridEdit(null);
					_edit.TextAlign = TextAlign;
					_edit.TabStop = false;
					_edit.Name = Name + "_edit";

					editControl = _edit;
				}
				return editControl; 
			}

			set
			{ 
				// Null and the control already in use are both ignored, so assigning null never
				// removes an existing editor.
				if (value == null || value == editControl)
					return;
					
				// A replacement must implement IControlsInfo, which IEditInfo casts to. Otherwise
				// an exception is thrown before the old control is touched.
				if (!(value is IControlsInfo))
					throw new Exception("Edit control must implements interface IControlsInfo !");
					
				// The previous editor, default or custom, is disposed before the new one is
				// stored.
				if (editControl != null)
				{
					editControl.Dispose();
					editControl = null;
				}

				// Marks the column as using a caller-supplied editor; nothing in this class sets
				// the flag back to true.
				defaultEditControl = false;
				// The new editor starts hidden. It is added to the grid's controls once, and only
				// if the column is already attached to a grid.
				value.Visible = false;
				editControl = value;
					
				if (Grid != null && !Grid.Controls.Contains(editControl))
					Grid.Controls.Add(editControl);
			}
		}

		[Browsable(false)]
		public IControlsInfo IEditInfo
		{
			get{ return EditControl as IControlsInfo; }
		}

		[Browsable(false)]
		[TzConfigItem]
		public SortOrder SortType
		{
			get { return sortType; }
			set
			{
				// Ignored when the value is unchanged or sorting is not allowed. Turning AllowSort
				// off therefore keeps the current sort order rather than clearing it.
				if (sortType == value || !AllowSort)
					return;

				sortType = value;

				if (Grid != null)
					Grid.Grid_Sorted(this);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CaptionID
		{
			// Reads and writes straight through to the localization string created in Init.
			get{ return t_Caption.LocalizationID; }
			set{ t_Caption.LocalizationID = value; }
		}

		[TzConfigItem]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int OrderNumber
		{
			get{ return orderNumber; }
			set{ orderNumber = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Description
		{
			// Read-only; it comes from the localization string's tooltip text, not from Caption.
			get{ return t_Caption.ToolTipText; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal TzGridReadOnly Grid
		{
			get{ return grid; }
			set{ grid = value; }
		}

		public object Tag
		{
			get{ return tag; }
			set{ tag = value; }
		}

        [Category("Behavior")]
        public bool AllowFiltering
		{
			get{ return allowFiltering; }
			set
			{
				// Only a real change reaches the grid, through Grid_FilterAllowChanged.
				if (allowFiltering != value)
				{
					allowFiltering = value;
					if (Grid != null)
						Grid.Grid_FilterAllowChanged(this);
				}
			}
		}

	    
	    [Category("Behavior")]
	    public bool AllowResize
		{
			get{ return canResize; }
			set
			{
				// Only stored; unlike the other Behavior settings with callbacks, no grid callback
				// runs here.
				canResize = value;
			}
		}

	    [Category("Behavior")]
	    public bool AllowSort
		{
			get{ return allowSort; }
			set{ allowSort = value; }
		}

	    [Category("Behavior")]
	    public bool AllowEdit
		{
			get{ return canEdit; }

			set
			{ 
				if (value == canEdit)
					return;

				canEdit = value;
			}
		}

		[Category("Appearance")]
		public HorizontalAlignment TextAlign
		{
			get{ return textAlign; }
			set
			{ 
				textAlign = value;
				// Keeps the default edit box aligned with the column; a custom editor assigned
				// through EditControl is not updated here.
				if (_edit != null)
					_edit.TextAlign = value;
			}
		}

		[Category("Design")]
		[Description("Get or set name of column. Must be unique")]
		public string Name
		{
			get{ return name; }
			set
			{ 
				// Equal names are ignored; a real change is reported to the grid through
				// Grid_ColumnNameChanged.
				if (value == name)
					return;

				name = value; 
				OnNameChanged();
			}
		}

		[Category("Appearance")]
		public string Caption
		{
			get{ return caption; }
			set
			{ 
				if (value == caption)
					return;

				caption = value;
				OnCaptionChanged();
			}
		}

		[TzConfigItem]
		[Category("Appearance")]
		public bool Visible
		{
			get{ return visible; }
			set
			{ 
				if (value == visible)
					return;

				visible = value;
				OnVisibleChanged();
			}
		}

		[TzConfigItem]
		[Category("Appearance")]
		public int Width
		{
			get{ return width; }
			set
			{ 
				// Negative values are silently dropped, so setting -5 leaves the width at its
				// previous value, for example 50.
				if (value == width || value < 0)
					return;
	                     
				width = value; 
				OnWidthChanged();
			}
		}

		[Category("Appearance")]
		public Color BackColor
		{
			get{ return backColor; }
			set
			{ 
				if (value == backColor)
					return;

				backColor = value;
				// A colour change is reported to the grid through the same callback as a width
				// change.
				OnWidthChanged();
			
			}
		}

		public bool ExportAsDate
		{
			get { return m_exportAsDate; }
			set { m_exportAsDate = value; }
		}

		public bool SearchEntryEnabled
		{
			get{ return m_searchEntryEnabled; }
			set{ m_searchEntryEnabled = value; }
		}
		#endregion

		#region Constructors

		public TzColumnReadOnly()
		{
			Init();
		}
	
		/// <summary>
		/// The name field is set directly, while Caption goes through its property. Grid is still
		/// null at this point, so neither triggers a callback. Init runs last so the localization
		/// string is seeded with the caption just set.
		/// </summary>
		public TzColumnReadOnly(string Name, string Caption)
		{
			name = Name;
			this.Caption = Caption;
			Init();
		}
		#endregion

		#region Methods
		private void Init()
		{
			// Seeds the localization string with the current caption; the parameterless
			// constructor leaves that caption empty.
			t_Caption = new TzLocalizationString(Caption);
			t_Caption.LocalizeString += new TzLocalizeStringEventHandler(t_Caption_LocalizeString);
			t_Caption.UpdateBoundsRequired += new TzLocalizeStringEventHandler(t_Caption_UpdateBoundsRequired);
		}


		/// <summary>
		/// Releases what the column owns and nulls each reference, so running it a second time does
		/// nothing.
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
				// Removing handlers with new delegate instances works, because delegates compare
				// equal when they share the same target and method.
				t_Caption.LocalizeString -= new TzLocalizeStringEventHandler(t_Caption_LocalizeString);
				t_Caption.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(t_Caption_UpdateBoundsRequired);
				t_Caption.Dispose();
				t_Caption = null;
			}
		}

		/// <summary>
		/// Copies only the layout and permission settings into a new TzColumn. Grid, Tag, the edit
		/// control, filter, sort order, BackColor, CaptionID, ExportAsDate and SearchEntryEnabled
		/// are not carried over.
		/// </summary>
		public TzColumn Clone()
		{
			return new TzColumn()
				{
					AllowEdit		= AllowEdit,
					AllowResize		= AllowResize,
					AllowSort		= AllowSort,
					Caption			= Caption,
					Name			= Name,
					TextAlign		= TextAlign,
					Visible			= Visible,
					Width			= Width
				};
		}

		protected void OnNameChanged()
		{
			if (Grid != null)
				Grid.Grid_ColumnNameChanged(this);
		}

		/// <summary>
		/// Caption changes use the same grid callback as name changes.
		/// </summary>
		protected void OnCaptionChanged()
		{
			if (Grid != null)
				Grid.Grid_ColumnNameChanged(this);
		}

		protected void OnWidthChanged()
		{
			if (Grid != null)
				Grid.Grid_ColumnWidthChanged(this);
		}

		protected void OnVisibleChanged()
		{
			if (Grid != null)
				Grid.Grid_ColumnVisibleChanged(this);
		}

		#endregion

		#region Events handling

		private void t_Caption_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			// Localized text becomes the caption with every ampersand removed, so "&Total" becomes
			// "Total". It goes through the Caption setter, so the grid is notified of the change.
			Caption = args.Text.Replace("&", "");
		}

		private void t_Caption_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
		{
			if (Grid != null)
				Grid.Grid_UpdateBounds(this);
		}

		#endregion

		#region Clean-UP
		private void Dispose(bool disposable)
		{
			if (disposable)
				Done();
		}

		public void Dispose()
		{
			// Finalization is suppressed before Done runs; the column's cleanup is all handled by
			// Done.
			GC.SuppressFinalize(this);
			Dispose(true);
		}
		#endregion
	}
}
