/*
 * Presents a range filter over a fixed list of values with two drop-down lists, a lower bound on
 * the left and an upper bound on the right, on top of the shared filter frame. Both lists are
 * filled from the same list. A pick in either list goes to the base handlers, which switch
 * filtering on and widen the selection mode. The base then calls FilteredChanged and FromToChanged
 * here, and these clear whichever list the current mode does not read. When isEnum is set, the
 * properties report list positions instead of the items themselves.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PelriDor
{
	public class TzComboFilter : TzFilterControl
	{
		private TzComboBox cmb_To;

		private TzComboBox cmb_From;

		/// <summary>
		/// When true, the value properties return SelectedIndex positions, and SetValues uses
		/// positions only if at least one incoming value is an int.
		/// </summary>
		private bool isEnum;

		public TzComboFilter(IList list, bool isEnum)
		{
			InitializeComponent();
			this.isEnum = isEnum;
			SyncItems(list);
			// Handlers are attached only after the first fill, so loading the items does not run
			// the auto-filter logic.
			cmb_From.SelectedIndexChanged += control_From_ValueChanged;
			cmb_To.SelectedIndexChanged += control_To_ValueChanged;
		}

		/// <summary>
		/// Both lists get the same items in the same order, so a position names the same value in
		/// each; the clear drops any current selection.
		/// </summary>
		public void SyncItems(IList list)
		{
			cmb_From.Items.Clear();
			cmb_To.Items.Clear();
			foreach (object item in list)
			{
				cmb_From.Items.Add(item);
				cmb_To.Items.Add(item);
			}
		}

		public override object SingleValue
		{
			get
			{
				if (isEnum)
				{
					if (IsSingle && Filtered)
					{
						return cmb_From.SelectedIndex;
					}
					return null;
				}
				if (IsSingle && Filtered)
				{
					return cmb_From.SelectedItem;
				}
				return null;
			}
		}

		/// <summary>
		/// Example: with items A, B, C, C picked on the left and mode FromTo, this returns 2 when
		/// isEnum and "C" otherwise, and it returns null whenever the filter is off.
		/// </summary>
		public override object FirstValue
		{
			get
			{
				if (isEnum)
				{
					if (Filtered && (SelectionMode == TzSelectionMode.From || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Greater))
					{
						return cmb_From.SelectedIndex;
					}
					return null;
				}
				if (Filtered && (SelectionMode == TzSelectionMode.From || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Greater))
				{
					return cmb_From.SelectedItem;
				}
				return null;
			}
		}

		/// <summary>
		/// Mirrors FirstValue for the right list, which is read by the To, FromTo and Less modes.
		/// </summary>
		public override object LastValue
		{
			get
			{
				if (isEnum)
				{
					if (Filtered && (SelectionMode == TzSelectionMode.To || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Less))
					{
						return cmb_To.SelectedIndex;
					}
					return null;
				}
				if (Filtered && (SelectionMode == TzSelectionMode.To || SelectionMode == TzSelectionMode.FromTo || SelectionMode == TzSelectionMode.Less))
				{
					return cmb_To.SelectedItem;
				}
				return null;
			}
		}

		protected override void FilteredChanged(bool filtered)
		{
			locker = true;
			base.FilteredChanged(filtered);
			// Turning the filter off empties both lists; turning it on with no mode chosen falls
			// back to Single, so the left list alone carries the value.
			if (!filtered)
			{
				cmb_From.SelectedIndex = -1;
				cmb_To.SelectedIndex = -1;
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
			// Clears the list the new mode does not read: Single, From and Greater read only the
			// left list, To and Less read only the right one, None reads neither, and FromTo keeps
			// both.
			switch (selectionMode)
			{
			case TzSelectionMode.None:
				cmb_From.SelectedIndex = -1;
				cmb_To.SelectedIndex = -1;
				break;
			case TzSelectionMode.Single:
			case TzSelectionMode.From:
			case TzSelectionMode.Greater:
				cmb_To.SelectedIndex = -1;
				break;
			case TzSelectionMode.To:
			case TzSelectionMode.Less:
				cmb_From.SelectedIndex = -1;
				break;
			}
			locker = false;
		}

		public override void SetValues(object singleValue, object firstValue, object lastValue, bool isEqual, bool isInvert, bool isEmpty)
		{
			base.SetValues(singleValue, firstValue, lastValue, isEqual, isInvert, isEmpty);
			if (isEnum && ((singleValue != null && singleValue is int) || (firstValue != null && firstValue is int) || (lastValue != null && lastValue is int)))
			{
				// A single value goes to the left list and any bounds are ignored, in line with
				// the Single mode the base picks in that case.
				if (singleValue != null)
				{
					cmb_From.SelectedIndex = (int)singleValue;
				}
				else
				{
					if (firstValue != null)
					{
						cmb_From.SelectedIndex = (int)firstValue;
					}
					if (lastValue != null)
					{
						cmb_To.SelectedIndex = (int)lastValue;
					}
				}
			}
			else if (singleValue != null)
			{
				cmb_From.SelectedItem = singleValue;
			}
			else
			{
				if (firstValue != null)
				{
					cmb_From.SelectedItem = firstValue;
				}
				if (lastValue != null)
				{
					cmb_To.SelectedItem = lastValue;
				}
			}
			// The base SetValues raises locker and does not lower it on any of its return paths,
			// so it is lowered here only after both lists hold their new values.
			locker = false;
		}

		/// <summary>
		/// Runs after the base constructor has created cmb_Selection and chb_Filtered, so
		/// SetChildIndex can order the new lists among them.
		/// </summary>
		private void InitializeComponent()
		{
			cmb_From = new TzComboBox();
			cmb_To = new TzComboBox();
			SuspendLayout();
			cmb_From.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmb_From.FlatStyle = System.Windows.Forms.FlatStyle.System;
			cmb_From.FormattingEnabled = true;
			cmb_From.Location = new System.Drawing.Point(6, 12);
			cmb_From.Name = "cmb_From";
			cmb_From.Size = new System.Drawing.Size(134, 21);
			cmb_From.TabIndex = 11;
			cmb_To.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmb_To.FlatStyle = System.Windows.Forms.FlatStyle.System;
			cmb_To.FormattingEnabled = true;
			cmb_To.Location = new System.Drawing.Point(158, 12);
			cmb_To.Name = "cmb_To";
			cmb_To.Size = new System.Drawing.Size(134, 21);
			cmb_To.TabIndex = 12;
			Controls.Add(cmb_To);
			Controls.Add(cmb_From);
			Name = "TzComboFilter";
			Controls.SetChildIndex(cmb_Selection, 0);
			Controls.SetChildIndex(cmb_From, 0);
			Controls.SetChildIndex(chb_Filtered, 0);
			Controls.SetChildIndex(cmb_To, 0);
			ResumeLayout(false);
		}
	}
}
