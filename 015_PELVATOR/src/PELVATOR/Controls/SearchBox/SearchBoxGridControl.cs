using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor.Controls.SearchBox
{
	/// <summary>
	/// Editor einer Gitterspalte (TzColumn.EditControl) mit einem Suchfeld: der Zellwert ist der angezeigte Text der
	/// gewählten Zeile, die Kennung der Wahl liefert SearchControl.SelectedID.
	/// </summary>
	public class SearchBoxGridControl : UserControl, IControlsInfo
	{
		private readonly SearchBoxControl searchControl;
		private object defaultValue;

		public SearchBoxGridControl(SearchBoxControl searchControl)
		{
			this.searchControl = searchControl ?? throw new ArgumentNullException(nameof(searchControl));
			searchControl.Dock = DockStyle.Fill;
			searchControl.SelectedRowChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
			Controls.Add(searchControl);
		}

		/// <summary>Das Suchfeld des Editors.</summary>
		public SearchBoxControl SearchControl
		{
			get { return searchControl; }
		}

		#region IControlsInfo

		public event EventHandler ValueChanged;
		public string ToolTipText { get { return String.Empty; } }
		public bool IsBindingGrid { get; set; }
		public bool EmulateMouseClick { get { return false; } }
		public bool GenerateValueChangedOnLeaving { get { return true; } }
		public bool IsDefaultDrawing { get { return true; } }
		public TzFilterControl FilterControl { get { return null; } }
		public object DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}
		/// <summary>Der Text des Suchfelds; leer setzen hebt die Wahl auf.</summary>
		public object Value
		{
			get { return searchControl.Text; }
			set
			{
				string text = TextValue(value);
				if (text.Length == 0)
					searchControl.Reset(false);
				else if (searchControl.Text != text)
					searchControl.Text = text;
			}
		}
		public string TextValue(object value)
		{
			return value == null || value is DBNull ? String.Empty : value.ToString();
		}
		public object IsCorrectValue(object value)
		{
			return value;
		}
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			value = text;
			return !String.IsNullOrEmpty(text);
		}
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
		}

		#endregion

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			searchControl.Focus();
		}
	}
}
