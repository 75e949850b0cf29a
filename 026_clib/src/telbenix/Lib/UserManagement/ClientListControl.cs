using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using PelvaTor;

using PelriDor;

using IxtaVik;

namespace TelbeNix.UserManagement
{
  /// <summary>
  /// Liste der Mandanten des Servers (Seite "Clients" des Agenten und der Benutzerverwaltung).
  /// Geschrieben aus den Aufrufern: Konstruktor und RefreshData; die Daten kommen über CMD_CLIENTS_GET
  /// (Tabelle "Client"; der Systembenutzer erhält alle Mandanten des Servers).
  /// </summary>
  public class ClientListControl : UserControl
  {
    private TzBaseClientManager _manager;

    private TzGrid gridClients;
    private TzToolStrip toolStrip;
    private TzToolStripButton tsbRefresh;
    private TzStatusStrip statusStrip;
    private TzToolStripStatusLabel tslInfo;

    public ClientListControl()
    {
      gridClients = new TzGrid();
      toolStrip = new TzToolStrip();
      tsbRefresh = new TzToolStripButton();
      statusStrip = new TzStatusStrip();
      tslInfo = new TzToolStripStatusLabel();

      SuspendLayout();

      tsbRefresh.Name = "tsbRefresh";
      tsbRefresh.Text = "Refresh";
      tsbRefresh.TextID = 284379;
      tsbRefresh.Click += tsbRefresh_Click;
      toolStrip.Items.Add(tsbRefresh);
      toolStrip.Name = "toolStrip";
      toolStrip.Dock = DockStyle.Top;

      tslInfo.Name = "tslInfo";
      statusStrip.Items.Add(tslInfo);
      statusStrip.Name = "statusStrip";

      gridClients.Name = "gridClients";
      gridClients.Dock = DockStyle.Fill;
      gridClients.CanAddNewRow = false;
      gridClients.AllowDelete = false;
      gridClients.ReadOnly = true;

      Controls.Add(gridClients);
      Controls.Add(toolStrip);
      Controls.Add(statusStrip);
      Name = "ClientListControl";
      ResumeLayout(false);
      PerformLayout();

      if (DesignMode) return;

      gridClients.BeginUpdate();

      TzColumn l_column = new TzColumn("code", "Code");
      l_column.Width = 100;
      gridClients.Columns.Add(l_column, -1);

      l_column = new TzColumn("name", "Name");
      l_column.CaptionID = 510139;
      l_column.Width = 260;
      gridClients.Columns.Add(l_column, -1);

      gridClients.EndUpdate(TzGridRedrawObjectType.None);
    }

    /// <summary>
    /// Lädt die Mandanten vom Server; selectCode: der Mandant, dessen Zeile danach gewählt ist (oder null)
    /// </summary>
    public void RefreshData(TzBaseClientManager manager, string selectCode = null)
    {
      _manager = manager;

      using (TzQuery query = new TzQuery(TzCommand.CMD_CLIENTS_GET))
      {
        using (TzQuery result = _manager.ProcessQuery(query))
        {
          if (result.Result != TzCommandError.NoError)
          {
            gridClients.ClearRows();
            tslInfo.Text = result.GetErrorMessage(false);
            return;
          }

          FillGrid(result.DS.Tables["Client"], selectCode);
        }
      }
    }

    private void FillGrid(DataTable clients, string selectCode)
    {
      TzRow l_selected = null;
      try
      {
        gridClients.BeginUpdate();
        gridClients.ClearRows();

        if (clients == null) return;

        List<TzRow> l_rows = new List<TzRow>();
        foreach (DataRow l_dataRow in clients.Rows)
        {
          TzDataRow l_client = new TzDataRow(TzTable.Client, l_dataRow);

          TzRow l_row = gridClients.NewRow();
          l_row.Tag = l_client;
          l_row["code"].Value = l_client[TzClientFilter.code].StringTrimValue;
          l_row["name"].Value = l_client[TzClientFilter.name].StringTrimValue;
          l_rows.Add(l_row);

          if (selectCode != null && string.Equals(selectCode, l_client[TzClientFilter.code].StringTrimValue, StringComparison.OrdinalIgnoreCase))
            l_selected = l_row;
        }

        gridClients.Rows.AddRange(l_rows);
        tslInfo.Text = l_rows.Count.ToString();
      }
      finally
      {
        gridClients.EndUpdate();
      }

      if (l_selected != null)
        gridClients.SelectedRow = l_selected;
    }

    private void tsbRefresh_Click(object sender, EventArgs e)
    {
      if (_manager != null)
        RefreshData(_manager);
    }
  }
}
