/*
 * Forms the shared frame of a column filter: a mode list, a hidden Filtered flag, and Invert and
 * Empty check boxes. Derived controls add their own value inputs, report values through
 * SingleValue, FirstValue and LastValue, and react through the FilteredChanged and FromToChanged
 * hooks. The handlers of those inputs call control_From_ValueChanged or control_To_ValueChanged,
 * which switch filtering on, widen the mode and raise ValueChanged. SetValues runs in the opposite
 * direction and turns stored values into check states and a mode.
 */
using System;
using System.Windows.Forms;

namespace PelriDor
{
	public class TzFilterControl : UserControl
	{
		/// <summary>
		/// The declaration order differs from the order of the mode list; SelectionMode translates
		/// between the two.
		/// </summary>
		protected enum TzSelectionMode
		{
			None,
			Single,
			FromTo,
			From,
			To,
			Greater,
			Less
		}

		/// <summary>
		/// While true, control_From_ValueChanged and control_To_ValueChanged do nothing, so value
		/// changes made from code are not treated as user edits and raise no ValueChanged.
		/// </summary>
		protected bool locker;

		protected TzCheckBox chb_Filtered;

		protected TzComboBox cmb_Selection;

		protected TzLabel lbl_Type;

		protected IxtaVik.TzLocalizationString str_equalTo;

		protected IxtaVik.TzLocalizationString str_fromTo;

		protected IxtaVik.TzLocalizationString str_from;

		protected IxtaVik.TzLocalizationString str_to;

		protected IxtaVik.TzLocalizationString str_greaterThan;

		protected IxtaVik.TzLocalizationString str_lessThan;

		protected TzCheckBox chb_IsEmpty;

		protected TzCheckBox chb_Inverted;

		private string columnText = string.Empty;

		/// <summary>
		/// The base ignores assignments and always reports false.
		/// </summary>
		public virtual bool OnlySingle
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public bool IsSingle
		{
			get
			{
				return SelectionMode == TzSelectionMode.Single;
			}
		}

		/// <summary>
		/// Positions 0 to 5 must match the order in which InitControl adds the items: Equal to,
		/// Greater than, Less than, From To, From, To. Any other position, including -1, reads as
		/// None, and writing None or any unlisted value sets -1.
		/// </summary>
		protected virtual TzSelectionMode SelectionMode
		{
			get
			{
				switch (cmb_Selection.SelectedIndex)
				{
				case 0:
					return TzSelectionMode.Single;
				case 1:
					return TzSelectionMode.Greater;
				case 2:
					return TzSelectionMode.Less;
				case 3:
					return TzSelectionMode.FromTo;
				case 4:
					return TzSelectionMode.From;
				case 5:
					return TzSelectionMode.To;
				default:
					return TzSelectionMode.None;
				}
			}
			set
			{
				switch (value)
				{
				case TzSelectionMode.Single:
					cmb_Selection.SelectedIndex = 0;
					break;
				case TzSelectionMode.Greater:
					cmb_Selection.SelectedIndex = 1;
					break;
				case TzSelectionMode.Less:
					cmb_Selection.SelectedIndex = 2;
					break;
				case TzSelectionMode.FromTo:
					cmb_Selection.SelectedIndex = 3;
					break;
				case TzSelectionMode.From:
					cmb_Selection.SelectedIndex = 4;
					break;
				case TzSelectionMode.To:
					cmb_Selection.SelectedIndex = 5;
					break;
				default:
					cmb_Selection.SelectedIndex = -1;
					break;
				}
			}
		}

		public virtual object SingleValue
		{
			get
			{
				return null;
			}
		}

		public virtual object FirstValue
		{
			get
			{
				return null;
			}
		}

		public virtual object LastValue
		{
			get
			{
				return null;
			}
		}

		public string ColumnText
		{
			get
			{
				return columnText;
			}
			set
			{
				columnText = value;
			}
		}

		public virtual bool Filtered
		{
			get
			{
				return chb_Filtered.Checked;
			}
			set
			{
				chb_Filtered.Checked = value;
			}
		}

		/// <summary>
		/// True for Equal to, From To, From and To; false for Greater than, Less than or no choice.
		/// The comparison is by reference, which holds because these same string objects are the
		/// list items.
		/// </summary>
		public virtual bool IsEqual
		{
			get
			{
				if (!(cmb_Selection.SelectedItem == str_equalTo) && !(cmb_Selection.SelectedItem == str_from) && !(cmb_Selection.SelectedItem == str_to))
				{
					return cmb_Selection.SelectedItem == str_fromTo;
				}
				return true;
			}
		}

		public virtual bool IsInverted
		{
			get
			{
				return chb_Inverted.Checked;
			}
		}

		public virtual bool IsEmpty
		{
			get
			{
				return chb_IsEmpty.Checked;
			}
		}

		public event EventHandler ValueChanged;

		public TzFilterControl()
		{
			InitControl();
		}

		/// <summary>
		/// Order of checks: with no values and Empty off the filter is switched off; Empty wins
		/// over any value and clears the mode; a single value gives Single; two bounds give FromTo;
		/// one bound picks To or Less, or From or Greater, by isEqual. Example: firstValue 5,
		/// lastValue null and isEqual false give Greater.
		/// </summary>
		public virtual void SetValues(object singleValue, object firstValue, object lastValue, bool isEqual, bool isInvert, bool isEmpty)
		{
			// Every return path leaves locker raised; the combo filter override lowers it after
			// setting its lists.
			locker = true;
			chb_Inverted.Checked = isInvert;
			chb_IsEmpty.Checked = isEmpty;
			if (singleValue == null && firstValue == null && lastValue == null && !isEmpty)
			{
				Filtered = false;
				return;
			}
			Filtered = true;
			if (isEmpty)
			{
				SelectionMode = TzSelectionMode.None;
				return;
			}
			if (singleValue != null)
			{
				SelectionMode = TzSelectionMode.Single;
				return;
			}
			if (firstValue != null && lastValue != null)
			{
				SelectionMode = TzSelectionMode.FromTo;
				return;
			}
			if (firstValue == null && lastValue != null && isEqual)
			{
				SelectionMode = TzSelectionMode.To;
				return;
			}
			if (firstValue != null && lastValue == null && !isEqual)
			{
				SelectionMode = TzSelectionMode.Greater;
				return;
			}
			if (firstValue == null && lastValue != null && !isEqual)
			{
				SelectionMode = TzSelectionMode.Less;
				return;
			}
			if (firstValue != null && lastValue == null && isEqual)
			{
				SelectionMode = TzSelectionMode.From;
			}
		}

		/// <summary>
		/// Called from the constructor, so an override runs before the derived constructor body.
		/// </summary>
		public virtual void InitControl()
		{
			InitializeComponent();
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, value: true);
			str_from = new IxtaVik.TzLocalizationString(520016, "From");
			str_fromTo = new IxtaVik.TzLocalizationString(520017, "From To");
			str_to = new IxtaVik.TzLocalizationString(520018, "To");
			str_equalTo = new IxtaVik.TzLocalizationString(520057, "Equal to");
			str_greaterThan = new IxtaVik.TzLocalizationString(520058, "Greater than");
			str_lessThan = new IxtaVik.TzLocalizationString(520059, "Less than");
			// The designer's placeholder items are replaced by localized ones in the order
			// SelectionMode expects.
			cmb_Selection.Items.Clear();
			cmb_Selection.Items.Add(str_equalTo);
			cmb_Selection.Items.Add(str_greaterThan);
			cmb_Selection.Items.Add(str_lessThan);
			cmb_Selection.Items.Add(str_fromTo);
			cmb_Selection.Items.Add(str_from);
			cmb_Selection.Items.Add(str_to);
			// The text ids are set here because InitializeComponent assigns 0 to each of them.
			lbl_Type.TextID = 520021;
			chb_Filtered.TextID = 520022;
			chb_Inverted.TextID = 520056;
			chb_IsEmpty.TextID = 520107;
		}

		/// <summary>
		/// Each string is set to null after it is disposed, so a second call, such as from Dispose
		/// after an explicit call, does nothing more.
		/// </summary>
		public virtual void DoneControl()
		{
			if (str_from != null)
			{
				str_from.Dispose();
				str_from = null;
			}
			if (str_fromTo != null)
			{
				str_fromTo.Dispose();
				str_fromTo = null;
			}
			if (str_to != null)
			{
				str_to.Dispose();
				str_to = null;
			}
			if (str_equalTo != null)
			{
				str_equalTo.Dispose();
				str_equalTo = null;
			}
			if (str_lessThan != null)
			{
				str_lessThan.Dispose();
				str_lessThan = null;
			}
			if (str_greaterThan != null)
			{
				str_greaterThan.Dispose();
				str_greaterThan = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// If the index changes, the cmb_Selection change handler runs, and FromToChanged lets a
		/// derived control empty its inputs.
		/// </summary>
		public void Clear()
		{
			SelectionMode = TzSelectionMode.None;
		}

		/// <summary>
		/// Unchecking Filtered drops the mode; checking it leaves the mode unchanged at this level.
		/// </summary>
		protected virtual void FilteredChanged(bool filtered)
		{
			if (!filtered)
			{
				SelectionMode = TzSelectionMode.None;
			}
		}

		protected virtual void FromToChanged(TzSelectionMode selectionMode)
		{
		}

		/// <summary>
		/// A pick in the lower input turns filtering on and widens the mode: None becomes Single,
		/// and To or Less becomes FromTo. Single, From, Greater and FromTo stay as they are.
		/// </summary>
		protected void control_From_ValueChanged(object sender, EventArgs e)
		{
			if (!locker)
			{
				if (!Filtered)
				{
					Filtered = true;
				}
				if (SelectionMode == TzSelectionMode.None)
				{
					SelectionMode = TzSelectionMode.Single;
				}
				else if (SelectionMode == TzSelectionMode.To || SelectionMode == TzSelectionMode.Less)
				{
					SelectionMode = TzSelectionMode.FromTo;
				}
				if (this.ValueChanged != null)
				{
					this.ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// For the upper input, None becomes To, and From, Single or Greater becomes FromTo. To,
		/// Less and FromTo stay as they are.
		/// </summary>
		protected void control_To_ValueChanged(object sender, EventArgs e)
		{
			if (!locker)
			{
				if (!Filtered)
				{
					Filtered = true;
				}
				if (SelectionMode == TzSelectionMode.None)
				{
					SelectionMode = TzSelectionMode.To;
				}
				else if (SelectionMode == TzSelectionMode.From || SelectionMode == TzSelectionMode.Single || SelectionMode == TzSelectionMode.Greater)
				{
					SelectionMode = TzSelectionMode.FromTo;
				}
				if (this.ValueChanged != null)
				{
					this.ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		private void chb_Filtered_CheckedChanged(object sender, EventArgs e)
		{
			FilteredChanged(chb_Filtered.Checked);
		}

		/// <summary>
		/// Choosing any mode switches filtering on, but clearing the choice to -1 does not; in both
		/// cases FromToChanged receives the new mode.
		/// </summary>
		private void cmb_Selection_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!Filtered && cmb_Selection.SelectedIndex > -1)
			{
				Filtered = true;
			}
			FromToChanged(SelectionMode);
		}

		/// <summary>
		/// chb_Filtered starts checked and hidden, so a new control counts as filtered and the flag
		/// can change only from code.
		/// </summary>
		private void InitializeComponent()
		{
			chb_IsEmpty = new TzCheckBox();
			chb_Inverted = new TzCheckBox();
			lbl_Type = new TzLabel();
			cmb_Selection = new TzComboBox();
			chb_Filtered = new TzCheckBox();
			SuspendLayout();
			chb_IsEmpty.Location = new System.Drawing.Point(201, 77);
			chb_IsEmpty.Name = "chb_IsEmpty";
			chb_IsEmpty.Size = new System.Drawing.Size(96, 24);
			chb_IsEmpty.TabIndex = 60;
			chb_IsEmpty.TabStop = false;
			chb_IsEmpty.Text = "Empty";
			chb_IsEmpty.TextID = 0;
			chb_IsEmpty.CheckedChanged += new System.EventHandler(chb_IsEmpty_CheckedChanged);
			chb_Inverted.Location = new System.Drawing.Point(201, 56);
			chb_Inverted.Name = "chb_Inverted";
			chb_Inverted.Size = new System.Drawing.Size(96, 24);
			chb_Inverted.TabIndex = 59;
			chb_Inverted.TabStop = false;
			chb_Inverted.Text = "Invert";
			chb_Inverted.TextID = 0;
			lbl_Type.AutoEllipsis = true;
			lbl_Type.Location = new System.Drawing.Point(3, 40);
			lbl_Type.Name = "lbl_Type";
			lbl_Type.Size = new System.Drawing.Size(47, 20);
			lbl_Type.TabIndex = 57;
			lbl_Type.Text = "Type";
			lbl_Type.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			lbl_Type.TextID = 0;
			lbl_Type.TooltipText = "";
			cmb_Selection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmb_Selection.FormattingEnabled = true;
			cmb_Selection.IsLocalizableItems = true;
			cmb_Selection.Items.AddRange(new object[4] { "Single", "From To", "From", "To" });
			cmb_Selection.Location = new System.Drawing.Point(56, 39);
			cmb_Selection.Name = "cmb_Selection";
			cmb_Selection.Size = new System.Drawing.Size(136, 21);
			cmb_Selection.TabIndex = 10;
			cmb_Selection.SelectedIndexChanged += new System.EventHandler(cmb_Selection_SelectedIndexChanged);
			chb_Filtered.Checked = true;
			chb_Filtered.CheckState = System.Windows.Forms.CheckState.Checked;
			chb_Filtered.Location = new System.Drawing.Point(201, 36);
			chb_Filtered.Name = "chb_Filtered";
			chb_Filtered.Size = new System.Drawing.Size(91, 24);
			chb_Filtered.TabIndex = 9;
			chb_Filtered.TabStop = false;
			chb_Filtered.Text = "Filtered";
			chb_Filtered.TextID = 0;
			chb_Filtered.Visible = false;
			chb_Filtered.CheckedChanged += new System.EventHandler(chb_Filtered_CheckedChanged);
			Controls.Add(chb_IsEmpty);
			Controls.Add(chb_Inverted);
			Controls.Add(lbl_Type);
			Controls.Add(cmb_Selection);
			Controls.Add(chb_Filtered);
			Name = "TzFilterControl";
			base.Size = new System.Drawing.Size(300, 96);
			ResumeLayout(false);
		}

		/// <summary>
		/// Ticking Empty forces filtering on; ValueChanged is raised both when it is ticked and
		/// when it is unticked.
		/// </summary>
		private void chb_IsEmpty_CheckedChanged(object sender, EventArgs e)
		{
			if (chb_IsEmpty.Checked && !chb_Filtered.Checked)
			{
				chb_Filtered.Checked = true;
			}
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, EventArgs.Empty);
			}
		}
	}
}
