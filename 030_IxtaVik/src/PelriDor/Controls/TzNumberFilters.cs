using System;

namespace PelriDor
{
	/// <summary>
	/// Filter für Zahlenspalten: Wert, von, bis (zwei Zahlenfelder im Stil von TzComboFilter).
	/// </summary>
	public class TzDecimalFilter : TzFilterControl
	{
		private TzTextBox tb_From;
		private TzTextBox tb_To;

		public TzDecimalFilter() : this(TzInputType.Decimal)
		{
		}
		protected TzDecimalFilter(TzInputType inputType)
		{
			InitializeComponent();
			tb_From.InputType = inputType;
			tb_To.InputType = inputType;
			tb_From.TextChanged += control_From_ValueChanged;
			tb_To.TextChanged += control_To_ValueChanged;
		}

		/// <summary>Der Wert eines Felds (leer: keiner).</summary>
		protected virtual object ValueOf(TzTextBox box)
		{
			return box.Text.Trim().Length == 0 ? null : (object)box.DecimalValue;
		}
		/// <summary>Setzt den Wert eines Felds (Gegenstück zu ValueOf).</summary>
		protected virtual void SetValueOf(TzTextBox box, object value)
		{
			box.DecimalValue = Convert.ToDecimal(value);
		}
		public override object SingleValue
		{
			get { return IsSingle && Filtered ? ValueOf(tb_From) : null; }
		}
		public override object FirstValue
		{
			get
			{
				if (Filtered && (SelectionMode == TzSelectionMode.From || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Greater))
					return ValueOf(tb_From);
				return null;
			}
		}
		public override object LastValue
		{
			get
			{
				if (Filtered && (SelectionMode == TzSelectionMode.To || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Less))
					return ValueOf(tb_To);
				return null;
			}
		}
		protected override void FilteredChanged(bool filtered)
		{
			locker = true;
			base.FilteredChanged(filtered);
			if (!filtered)
			{
				tb_From.Text = String.Empty;
				tb_To.Text = String.Empty;
			}
			else if (SelectionMode == TzSelectionMode.None)
				SelectionMode = TzSelectionMode.Single;
			locker = false;
		}
		protected override void FromToChanged(TzSelectionMode selectionMode)
		{
			locker = true;
			switch (selectionMode)
			{
				case TzSelectionMode.None:
					tb_From.Text = String.Empty;
					tb_To.Text = String.Empty;
					break;
				case TzSelectionMode.Single:
				case TzSelectionMode.From:
				case TzSelectionMode.Greater:
					tb_To.Text = String.Empty;
					break;
				case TzSelectionMode.To:
				case TzSelectionMode.Less:
					tb_From.Text = String.Empty;
					break;
			}
			locker = false;
		}
		public override void SetValues(object singleValue, object firstValue, object lastValue, bool isEqual, bool isInvert, bool isEmpty)
		{
			base.SetValues(singleValue, firstValue, lastValue, isEqual, isInvert, isEmpty);
			locker = true;
			if (singleValue != null)
				SetValueOf(tb_From, singleValue);
			else
			{
				if (firstValue != null)
					SetValueOf(tb_From, firstValue);
				if (lastValue != null)
					SetValueOf(tb_To, lastValue);
			}
			locker = false;
		}
		private void InitializeComponent()
		{
			tb_From = new TzTextBox();
			tb_To = new TzTextBox();
			SuspendLayout();
			tb_From.Location = new System.Drawing.Point(6, 12);
			tb_From.Name = "tb_From";
			tb_From.Size = new System.Drawing.Size(134, 21);
			tb_From.TabIndex = 11;
			tb_To.Location = new System.Drawing.Point(158, 12);
			tb_To.Name = "tb_To";
			tb_To.Size = new System.Drawing.Size(134, 21);
			tb_To.TabIndex = 12;
			Controls.Add(tb_To);
			Controls.Add(tb_From);
			Name = "TzDecimalFilter";
			Controls.SetChildIndex(cmb_Selection, 0);
			Controls.SetChildIndex(tb_From, 0);
			Controls.SetChildIndex(chb_Filtered, 0);
			Controls.SetChildIndex(tb_To, 0);
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// Filter für Ganzzahlspalten.
	/// </summary>
	public class TzIntFilter : TzDecimalFilter
	{
		public TzIntFilter() : base(TzInputType.Integer)
		{
		}
		protected override object ValueOf(TzTextBox box)
		{
			return box.Text.Trim().Length == 0 ? null : (object)box.IntValue;
		}
	}
}
