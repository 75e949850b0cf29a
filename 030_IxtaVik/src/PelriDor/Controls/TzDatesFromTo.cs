/*
 * Lets the user pick a date range with two TzDateTimePicker controls and a check box, which either
 * marks the range as a whole period or, after SetWithoutCheckBox, enables and disables the
 * pickers. Each picker's ValueChanged handler moves the other picker's bound to its own value,
 * then calls CheckWholePeriod to tick the box when the range equals the fiscal-year dates
 * (IsFiscalYear) or the picker limits. Ticking the box writes those dates into the pickers, whose
 * handlers then re-run the check. The control also takes its parent's background colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PelriDor
{
	/// <summary>
	/// Summary description for TzDatesFromTo.
	/// </summary>
	public class TzDatesFromTo : System.Windows.Forms.UserControl
	{
		private TzLabel lbl_DateFrom;
		public TzCheckBox checkBox;
		private TzDateTimePicker dtp_DateFrom;
		private TzDateTimePicker dtp_DateTo;
		private TzLabel lbl_DateTo;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Chooses whether the check box means the fiscal-year range or the full picker limits,
		/// both in CheckWholePeriod and when the box is ticked.
		/// </summary>
		private bool isFiscalYear;

		private bool isWithoutCheckbox;

		public bool IsFiscalYear
		{
			get
			{
				return isFiscalYear;
			}
			set
			{
				isFiscalYear = value;
			}
		}
		
		/// <summary>
		/// Until set, the fiscal-year range spans every DateTime value.
		/// </summary>
		private DateTime date_FY_From = DateTime.MinValue;
		private DateTime date_FY_To = DateTime.MaxValue;

		public DateTime DateFYFrom
		{
			get
			{
				return date_FY_From;
			}
			set
			{
				date_FY_From = value;
			}
		}
		public DateTime DateFYTo
		{
			get
			{
				return date_FY_To;
			}
			set
			{
				date_FY_To = value;
			}
		}

		/// <summary>
		/// The getter reads only the To picker, while the From picker's MaxValue is later
		/// overwritten by dtp_DateTo_ValueChanged, so the two limits can differ.
		/// </summary>
		public DateTime MaxValue
		{
			get
			{
				return dtp_DateTo.MaxValue;
			}
			set
			{
				dtp_DateTo.MaxValue = value;
				dtp_DateFrom.MaxValue = value;
			}
		}

		public DateTime MinValue
		{
			get
			{
				return dtp_DateFrom.MinValue;
			}
			set
			{
				dtp_DateFrom.MinValue = value;
				dtp_DateTo.MinValue = value;
			}
		}

		public DateTime DateFrom
		{
			get
			{
				return dtp_DateFrom.Value;
			}
			set
			{
				dtp_DateFrom.Value = value;
			}
		}

		public DateTime DateTo
		{
			get
			{
				return dtp_DateTo.Value;
			}
			set
			{
				dtp_DateTo.Value = value;
			}
		}

		public string Label
		{
			get
			{
				return checkBox.Text;
			}
			set
			{
				checkBox.Text = value;
			}
		}
		public int DateFromLabelID
		{
			set
			{
				lbl_DateFrom.TextID = value;
			}
		}
		public int DateToLabelID
		{
			set
			{
				lbl_DateTo.TextID = value;
			}
		}
		public int CheckBoxLabelID
		{
			set
			{
				checkBox.TextID = value;
			}
		}

		public TzDatesFromTo()
		{
			this.InitializeComponent();
		}
		
		/// <summary>
		/// After this, the box no longer reflects the range; checkBox_CheckedChanged uses it only
		/// to enable or disable both pickers.
		/// </summary>
		public void SetWithoutCheckBox()
		{
			this.isWithoutCheckbox = true;
			this.checkBox.TextID = 93207;
		}
		
		public void SetCheckBoxLeft(int left)
		{
			this.checkBox.Left = left;
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.lbl_DateFrom = new TzLabel();
			this.checkBox = new TzCheckBox();
			this.dtp_DateFrom = new TzDateTimePicker();
			this.dtp_DateTo = new TzDateTimePicker();
			this.lbl_DateTo = new TzLabel();
			this.SuspendLayout();
			// 
			// lbl_DateFrom
			// 
			this.lbl_DateFrom.Location = new System.Drawing.Point(8, 33);
			this.lbl_DateFrom.Name = "lbl_DateFrom";
			this.lbl_DateFrom.Size = new System.Drawing.Size(104, 23);
			this.lbl_DateFrom.TabIndex = 27;
			this.lbl_DateFrom.Text = "Date From";
			this.lbl_DateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_DateFrom.TooltipText = "";
			// 
			// checkBox
			// 
			this.checkBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.checkBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBox.Location = new System.Drawing.Point(11, 0);
			this.checkBox.Name = "checkBox";
			this.checkBox.Size = new System.Drawing.Size(434, 24);
			this.checkBox.TabIndex = 24;
			this.checkBox.TabStop = false;
			this.checkBox.Text = "Whole Fiscal Year";
			this.checkBox.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// dtp_DateFrom
			// 
			this.dtp_DateFrom.Location = new System.Drawing.Point(112, 33);
			this.dtp_DateFrom.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_DateFrom.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_DateFrom.Name = "dtp_DateFrom";
			this.dtp_DateFrom.ReadOnly = false;
			this.dtp_DateFrom.Size = new System.Drawing.Size(96, 20);
			this.dtp_DateFrom.TabIndex = 25;
			this.dtp_DateFrom.Value = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
			this.dtp_DateFrom.ValueChanged += new System.EventHandler(this.dtp_DateFrom_ValueChanged);
			// 
			// dtp_DateTo
			// 
			this.dtp_DateTo.Location = new System.Drawing.Point(352, 33);
			this.dtp_DateTo.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_DateTo.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_DateTo.Name = "dtp_DateTo";
			this.dtp_DateTo.ReadOnly = false;
			this.dtp_DateTo.Size = new System.Drawing.Size(96, 20);
			this.dtp_DateTo.TabIndex = 26;
			this.dtp_DateTo.Value = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
			this.dtp_DateTo.ValueChanged += new System.EventHandler(this.dtp_DateTo_ValueChanged);
			// 
			// lbl_DateTo
			// 
			this.lbl_DateTo.Location = new System.Drawing.Point(242, 33);
			this.lbl_DateTo.Name = "lbl_DateTo";
			this.lbl_DateTo.Size = new System.Drawing.Size(104, 23);
			this.lbl_DateTo.TabIndex = 28;
			this.lbl_DateTo.Text = "Date To";
			this.lbl_DateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_DateTo.TooltipText = "";
			// 
			// TzDatesFromTo
			// 
			this.Controls.Add(this.lbl_DateFrom);
			this.Controls.Add(this.checkBox);
			this.Controls.Add(this.dtp_DateFrom);
			this.Controls.Add(this.dtp_DateTo);
			this.Controls.Add(this.lbl_DateTo);
			this.Name = "TzDatesFromTo";
			this.Size = new System.Drawing.Size(456, 64);
			this.ResumeLayout(false);
		}
		#endregion

		private void CheckWholePeriod()
		{
			if(this.isWithoutCheckbox)
			{
				return;
			}
			// With equal limits nothing is decided, so the box keeps its state.
			if(this.MinValue != this.MaxValue)
			{
				if(this.IsFiscalYear)
				{
					this.checkBox.Checked = this.DateFYFrom == this.DateFrom && this.DateFYTo == this.DateTo;
				}
				else
				{
					this.checkBox.Checked = this.MinValue == this.DateFrom && this.MaxValue == this.DateTo;
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void OnParentBackColorChanged(System.EventArgs e)
		{
			base.OnParentBackColorChanged (e);

			if (this.Parent != null)
			{
				this.BackColor = this.Parent.BackColor;
			}
		}

		protected override void OnParentChanged(System.EventArgs e)
		{
			base.OnParentChanged (e);

			// Runs the colour copy when the control is first placed on a parent, not only when the
			// parent's colour later changes.
			this.OnParentBackColorChanged (e);
		}

		private void dtp_DateFrom_ValueChanged(object sender, System.EventArgs e)
		{
			// Keeps the To picker's lower limit at the chosen start; e.g. From set to 1 March
			// makes 1 March the earliest allowed To.
			this.dtp_DateTo.MinValue = this.dtp_DateFrom.Value;
			this.CheckWholePeriod();
		}

		private void dtp_DateTo_ValueChanged(object sender, System.EventArgs e)
		{
			this.dtp_DateFrom.MaxValue = this.dtp_DateTo.Value;
			this.CheckWholePeriod();
		}

		private void checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.isWithoutCheckbox)
			{
				this.dtp_DateTo.Enabled = this.dtp_DateFrom.Enabled = !this.checkBox.Checked;
				return;
			}

			if(this.checkBox.Checked)
			{
				if(this.isFiscalYear)
				{
					this.DateFrom = this.date_FY_From;
					this.DateTo = this.date_FY_To;
				}
				else
				{
					// Leaves DateFrom unchanged when the lower limit is still the framework
					// minimum.
					if(this.MinValue != DateTimePicker.MinimumDateTime)
					{
						this.DateFrom = this.MinValue;
					}
					this.DateTo = this.MaxValue;
				}
			}
		}
	}
}
