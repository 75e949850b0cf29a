using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
  /// <summary>
  /// Dialog von TzControlSettingsComponent: zeigt die Felder des Formulars mit Sichtbarkeit, Tabulatorhalt und
  /// Reihenfolge; Änderungen wirken sofort auf die Felder (Abbrechen setzt sie über die Komponente zurück).
  /// </summary>
  public class TzFormControlSettings : TzForm
  {
    private List<TzControlSettingsItem> items = new List<TzControlSettingsItem>();
    private DataGridView grid = new DataGridView();
    private TzCheckBox chb_UseTabing = new TzCheckBox();
    private TzCheckBox chb_SimpleCCApproach = new TzCheckBox();
    private TzCheckBox chb_SplitTextDifference = new TzCheckBox();

    public bool AllowUseTabing { get { return chb_UseTabing.Enabled; } set { chb_UseTabing.Enabled = value; } }
    public bool AllowSimpleCCApproach { get { return chb_SimpleCCApproach.Enabled; } set { chb_SimpleCCApproach.Enabled = value; } }
    public bool UseTabing { get { return chb_UseTabing.Checked; } set { chb_UseTabing.Checked = value; } }
    public bool SimpleCCApproach { get { return chb_SimpleCCApproach.Checked; } set { chb_SimpleCCApproach.Checked = value; } }
    public bool SplitTextDifference { get { return chb_SplitTextDifference.Checked; } set { chb_SplitTextDifference.Checked = value; } }

    public TzFormControlSettings()
    {
      Text = "Field settings";
      FormBorderStyle = FormBorderStyle.SizableToolWindow;
      ShowInTaskbar = false;
      Size = new Size(360, 420);

      grid.Dock = DockStyle.Fill;
      grid.AllowUserToAddRows = false;
      grid.AllowUserToDeleteRows = false;
      grid.RowHeadersVisible = false;
      grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      grid.MultiSelect = false;
      grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "text", HeaderText = "Field", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
      grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "visible", HeaderText = "Visible", Width = 55 });
      grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "tabStop", HeaderText = "Tab stop", Width = 55 });
      grid.CurrentCellDirtyStateChanged += (s, e) => grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      grid.CellValueChanged += grid_CellValueChanged;

      chb_UseTabing.Text = "Use tabulator";
      chb_SimpleCCApproach.Text = "Simple cost centre entry";
      chb_SplitTextDifference.Text = "Split text difference";
      chb_SimpleCCApproach.CheckedChanged += (s, e) => { if (SimpleCCApproach) SplitTextDifference = false; };
      FlowLayoutPanel options = new FlowLayoutPanel { Dock = DockStyle.Top, FlowDirection = FlowDirection.TopDown, AutoSize = true };
      options.Controls.AddRange(new Control[] { chb_UseTabing, chb_SimpleCCApproach, chb_SplitTextDifference });
      foreach (Control c in options.Controls)
        c.AutoSize = true;

      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
      TzButton btn_Cancel = new TzButton { Text = TzLocalization.CreateText(520001, "Cancel"), DialogResult = DialogResult.Cancel };
      TzButton btn_OK = new TzButton { Text = "OK", DialogResult = DialogResult.OK };
      TzButton btn_Down = new TzButton { Text = "Down" };
      TzButton btn_Up = new TzButton { Text = "Up" };
      btn_Up.Click += (s, e) => MoveItem(-1);
      btn_Down.Click += (s, e) => MoveItem(1);
      btn_OK.Click += (s, e) => Close();
      btn_Cancel.Click += (s, e) => Close();
      buttons.Controls.AddRange(new Control[] { btn_Cancel, btn_OK, btn_Down, btn_Up });

      Controls.Add(grid);
      Controls.Add(options);
      Controls.Add(buttons);
    }

    /// <summary>Zeigt die Felder in ihrer Tabulatorreihenfolge.</summary>
    public void FillItems(List<TzControlSettingsItem> items)
    {
      this.items = items;
      grid.Rows.Clear();
      foreach (TzControlSettingsItem item in items)
      {
        int index = grid.Rows.Add(item.text, item.visible, item.tabStop);
        grid.Rows[index].Cells["visible"].ReadOnly = item.mandatory;
      }
    }

    private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex < 0 || e.RowIndex >= items.Count)
        return;
      TzControlSettingsItem item = items[e.RowIndex];
      item.visible = (bool)grid.Rows[e.RowIndex].Cells["visible"].Value;
      item.tabStop = (bool)grid.Rows[e.RowIndex].Cells["tabStop"].Value;
      item.Apply();
    }

    /// <summary>Schiebt das gewählte Feld in der Tabulatorreihenfolge um einen Platz.</summary>
    private void MoveItem(int step)
    {
      if (grid.CurrentRow == null)
        return;
      int index = grid.CurrentRow.Index, other = index + step;
      if (other < 0 || other >= items.Count)
        return;
      TzControlSettingsItem item = items[index];
      int order = item.tabOrder;
      item.tabOrder = items[other].tabOrder;
      items[other].tabOrder = order;
      items[index] = items[other];
      items[other] = item;
      FillItems(items);
      grid.CurrentCell = grid.Rows[other].Cells[0];
    }
  }

  /// <summary>Zahlenfeld mit Auf/Ab-Knöpfen; die Tabulatorführung von TzControlSettingsComponent überspringt es.</summary>
  public class TzUpDownControl : NumericUpDown
  {
  }
}
