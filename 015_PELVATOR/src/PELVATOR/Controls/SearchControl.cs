using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;

namespace PelvaTor.Controls
{
	#region ISearchControl

	/// <summary>
	/// Suchleiste über einer Ansicht (Kostenstellen-Baum CCTreeView): die Ansicht gibt an, welche Elemente sie hat,
	/// welchen Text ein Element zeigt und wie ein gefundenes Element ausgewählt bzw. fokussiert wird.
	/// </summary>
	public interface ISearchControl<T>
	{
		/// <summary>Die Elemente, in denen gesucht wird</summary>
		Func<List<T>> GetElementsFunc { get; set; }

		/// <summary>Der Text eines Elements, in dem gesucht wird</summary>
		Func<T, string> GetTextItemFunc { get; set; }

		/// <summary>Wählt ein gefundenes Element in der Ansicht aus</summary>
		Action<T> SelectItemAction { get; set; }

		/// <summary>Gibt der Ansicht mit dem gefundenen Element den Fokus (Enter in der Suche)</summary>
		Action<T> FocusItemAction { get; set; }
	}

	#endregion

	#region SearchControl

	/// <summary>
	/// Suchleiste wie die des Kontenplan-Baums (TzCOATreeView): der Knopf btn_Search in der Werkzeugleiste blendet sie
	/// ein und aus; jede Eingabe wählt das erste Element, dessen Text den Suchtext enthält, "Suchen" das nächste.
	/// </summary>
	public class SearchControl<T> : UserControl, ISearchControl<T>
	{
		#region controls

		public TzToolStripButton btn_Search;

		private TableLayoutPanel tableLayoutPanel;
		private TzLabel lbl_Input;
		private TextBox tb_SearchItem;
		private TzButton btn_Find;
		private TzButton btn_Cancel;

		#endregion

		/// <summary>Index des zuletzt gefundenen Elements</summary>
		private int lastFoundIndex = -1;

		public Func<List<T>> GetElementsFunc { get; set; }
		public Func<T, string> GetTextItemFunc { get; set; }
		public Action<T> SelectItemAction { get; set; }
		public Action<T> FocusItemAction { get; set; }

		public SearchControl()
		{
			InitializeComponent();
		}

		#region Suche

		/// <summary>
		/// Sucht ab dem Element nach startIndex das nächste Element, dessen Text den Suchtext enthält (ohne Gross-/Kleinschreibung),
		/// und wählt es aus; liefert es oder default, wenn keines passt.
		/// </summary>
		private T Search(string text, int startIndex, out bool found)
		{
			found = false;
			if (GetElementsFunc == null || GetTextItemFunc == null || string.IsNullOrEmpty(text))
			{
				return default(T);
			}

			List<T> elements = GetElementsFunc() ?? new List<T>();
			for (int n = 0; n < elements.Count; n++)
			{
				int i = (startIndex + n) % elements.Count;
				string itemText = GetTextItemFunc(elements[i]) ?? string.Empty;
				if (itemText.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					lastFoundIndex = i;
					found = true;
					SelectItemAction?.Invoke(elements[i]);
					return elements[i];
				}
			}
			return default(T);
		}

		private void SearchMode(bool visible)
		{
			Visible = visible;
			btn_Search.Checked = visible;
			lastFoundIndex = -1;
			if (visible)
			{
				tb_SearchItem.Focus();
				tb_SearchItem.SelectAll();
			}
		}

		#endregion

		#region events

		private void btn_Search_Click(object sender, EventArgs e)
		{
			SearchMode(btn_Search.Checked);
		}

		private void tb_SearchItem_TextChanged(object sender, EventArgs e)
		{
			string text = tb_SearchItem.Text.Trim();
			btn_Find.Enabled = !string.IsNullOrEmpty(text);
			lastFoundIndex = -1;
			bool found;
			Search(text, 0, out found);
		}

		private void btn_Find_Click(object sender, EventArgs e)
		{
			string text = tb_SearchItem.Text.Trim();
			bool found;
			Search(text, lastFoundIndex + 1, out found);
			if (!found)
			{
				MessageBox.Show(this,
					TzLocalization.CreateToolTipText(12109, "The following specified text was not found{x}{x}\"{0}\"", text),
					TzLocalization.CreateText(12109, "Search"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			SearchMode(false);
		}

		private void tb_SearchItem_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				SearchMode(false);
			}
			else if (e.KeyCode == Keys.Enter && lastFoundIndex >= 0 && GetElementsFunc != null)
			{
				List<T> elements = GetElementsFunc();
				if (elements != null && lastFoundIndex < elements.Count)
				{
					FocusItemAction?.Invoke(elements[lastFoundIndex]);
				}
			}
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.btn_Search = new TzToolStripButton("Search");
			this.tableLayoutPanel = new TableLayoutPanel();
			this.lbl_Input = new TzLabel();
			this.tb_SearchItem = new TextBox();
			this.btn_Find = new TzButton();
			this.btn_Cancel = new TzButton();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_Search
			// 
			this.btn_Search.CheckOnClick = true;
			this.btn_Search.CheckState = CheckState.Unchecked;
			this.btn_Search.TextID = 21005;
			this.btn_Search.Click += new EventHandler(this.btn_Search_Click);
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 4;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 400F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
			this.tableLayoutPanel.Controls.Add(this.lbl_Input, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.tb_SearchItem, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.btn_Find, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.btn_Cancel, 3, 0);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.Padding = new Padding(0, 2, 0, 0);
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			// 
			// lbl_Input
			// 
			this.lbl_Input.AutoEllipsis = true;
			this.lbl_Input.Dock = DockStyle.Fill;
			this.lbl_Input.Margin = new Padding(0);
			this.lbl_Input.Text = "Enter code or name";
			this.lbl_Input.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tb_SearchItem
			// 
			this.tb_SearchItem.Dock = DockStyle.Fill;
			this.tb_SearchItem.Margin = new Padding(4, 0, 4, 0);
			this.tb_SearchItem.TextChanged += new EventHandler(this.tb_SearchItem_TextChanged);
			this.tb_SearchItem.PreviewKeyDown += new PreviewKeyDownEventHandler(this.tb_SearchItem_PreviewKeyDown);
			// 
			// btn_Find
			// 
			this.btn_Find.Dock = DockStyle.Fill;
			this.btn_Find.Enabled = false;
			this.btn_Find.Margin = new Padding(0);
			this.btn_Find.Text = "Find";
			this.btn_Find.UseVisualStyleBackColor = true;
			this.btn_Find.Click += new EventHandler(this.btn_Find_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Dock = DockStyle.Fill;
			this.btn_Cancel.Margin = new Padding(0);
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
			// 
			// SearchControl
			// 
			this.BorderStyle = BorderStyle.Fixed3D;
			this.Controls.Add(this.tableLayoutPanel);
			this.Size = new Size(800, 33);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}

	#endregion
}
