/*
 * Shows two button-edit fields as a from/to filter on top of the base filter control, and returns
 * their texts as the single, first or last value depending on the selection mode. The first
 * constructor copies the source field's setup into both fields and registers this filter with the
 * source. Changes to the mode or to the filtered state clear whichever field the new mode does not
 * use. SetValues loads stored values back into the fields.
 */
using System;
using System.Windows.Forms;

namespace PelriDor
{
	public class TzButtonEditFilter : TzFilterControl
	{
		public TzButtonEdit be_To;

		public TzButtonEdit be_From;

		public TzButtonEditFilter(TzButtonEdit edit)
		{
			InitializeComponent();
			edit.CopyTo(be_From);
			edit.CopyTo(be_To);
			// neue Zeilen des Auswahlfelds übernehmen auch "von" und "bis"
			edit.filterControl = this;
			be_From.SelectedItemChanged += control_From_ValueChanged;
			be_To.SelectedItemChanged += control_To_ValueChanged;
		}

		public TzButtonEditFilter(TableButtonEdit edit)
		{
			InitializeComponent();
			be_From.SelectedItemChanged += control_From_ValueChanged;
			be_To.SelectedItemChanged += control_To_ValueChanged;
		}

		public override object SingleValue
		{
			get
			{
				if (IsSingle && Filtered)
				{
					// Single mode reads only the From field, so the To field's text never affects
					// the single value.
					return be_From.EditText;
				}
				return null;
			}
		}

		public override object FirstValue
		{
			get
			{
				if (Filtered && (SelectionMode == TzSelectionMode.From || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Greater))
				{
					return be_From.EditText;
				}
				return null;
			}
		}

		public override object LastValue
		{
			get
			{
				if (Filtered && (SelectionMode == TzSelectionMode.To || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Less))
				{
					return be_To.EditText;
				}
				return null;
			}
		}

		protected override void FilteredChanged(bool filtered)
		{
			locker = true;
			base.FilteredChanged(filtered);
			// Switching the filter off clears both fields. Switching it on while no mode is chosen
			// selects Single, so the From field counts.
			if (!filtered)
			{
				be_From.SelectedItem = null;
				be_To.SelectedItem = null;
			}
			else if (SelectionMode == TzSelectionMode.None)
			{
				SelectionMode = TzSelectionMode.Single;
			}
			locker = false;
		}

		protected override void FromToChanged(TzSelectionMode selectionMode)
		{
			locker = true;
			switch (selectionMode)
			{
			case TzSelectionMode.None:
				be_From.SelectedItem = null;
				be_To.SelectedItem = null;
				break;
			case TzSelectionMode.Single:
			case TzSelectionMode.From:
			// These modes read only the From field, so the To field is emptied.
			case TzSelectionMode.Greater:
				be_To.SelectedItem = null;
				break;
			case TzSelectionMode.To:
			case TzSelectionMode.Less:
				be_From.SelectedItem = null;
				break;
			}
			locker = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (be_From != null)
				{
					be_From.Dispose();
					// Nulling the fields makes a repeated Dispose call skip them.
					be_From = null;
				}
				if (be_To != null)
				{
					be_To.Dispose();
					be_To = null;
				}
			}
			base.Dispose(disposing);
		}

		public override void SetValues(object singleValue, object firstValue, object lastValue, bool isEqual, bool isInvert, bool isEmpty)
		{
			base.SetValues(singleValue, firstValue, lastValue, isEqual, isInvert, isEmpty);
			// A non-null single value takes precedence, and firstValue and lastValue are then
			// ignored. Any null value leaves its field unchanged.
			if (singleValue != null)
			{
				be_From.SetValue(singleValue);
			}
			else
			{
				if (firstValue != null)
				{
					be_From.SetValue(firstValue);
				}
				if (lastValue != null)
				{
					be_To.SetValue(lastValue);
				}
			}
			locker = false;
		}

		private void InitializeComponent()
		{
			be_From = new TzButtonEdit();
			be_To = new TzButtonEdit();
			SuspendLayout();
			be_From.AutoComplete = true;
			be_From.ButtonText = "...";
			be_From.ButtonWidth = 27;
			be_From.ButtonWidthPercent = 20;
			be_From.Caption = "TzForm";
			be_From.DefaultColumnIndex = -1;
			be_From.DefaultValue = null;
			be_From.EditStyle = TzButtonEditStyle.ButtonRight;
			be_From.EditText = "";
			be_From.FixedButton = false;
			be_From.FlatStyle = System.Windows.Forms.FlatStyle.System;
			be_From.Location = new System.Drawing.Point(6, 13);
			be_From.Name = "be_From";
			be_From.ReadOnly = false;
			be_From.SelectedItem = null;
			be_From.Size = new System.Drawing.Size(139, 20);
			be_From.TabIndex = 11;
			be_From.Value = null;
			be_To.AutoComplete = true;
			be_To.ButtonText = "...";
			be_To.ButtonWidth = 27;
			be_To.ButtonWidthPercent = 20;
			be_To.Caption = "TzForm";
			be_To.DefaultColumnIndex = -1;
			be_To.DefaultValue = null;
			be_To.EditStyle = TzButtonEditStyle.ButtonRight;
			be_To.EditText = "";
			be_To.FixedButton = false;
			be_To.FlatStyle = System.Windows.Forms.FlatStyle.System;
			be_To.Location = new System.Drawing.Point(157, 13);
			be_To.Name = "be_To";
			be_To.ReadOnly = false;
			be_To.SelectedItem = null;
			be_To.Size = new System.Drawing.Size(135, 20);
			be_To.TabIndex = 12;
			be_To.Value = null;
			Controls.Add(be_To);
			Controls.Add(be_From);
			Name = "TzButtonEditFilter";
			Controls.SetChildIndex(cmb_Selection, 0);
			Controls.SetChildIndex(be_From, 0);
			Controls.SetChildIndex(chb_Filtered, 0);
			Controls.SetChildIndex(be_To, 0);
			ResumeLayout(false);
		}
	}
}
