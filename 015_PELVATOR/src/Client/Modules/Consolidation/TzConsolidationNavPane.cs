/*
 * Supplies the consolidation mode's navigation pane, which builds a consolidation grid whenever
 * the mode is entered. The grid and its toolbar are placed in the parent's data area, and the grid
 * then loads clients. Leaving the mode removes both and drops the grid. A client change reloads
 * the grid's clients, and the two sub-mode links return through GoToMode to generate a
 * consolidation or add a client.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  public class TzConsolidationNavPane : TzNavPane
  {
    private TzGridConsolidation grid;

    public TzConsolidationNavPane(UI ui)
      : base(ui, ModeActionEnum.ConsolidationMode,
      TzLicenseItemType.Consolidation, TzAccessArea.RightConsolidation,
      TzHelpTopic.HightFromCBFImport)
    {
    }

    protected override void InitControl()
    {
      base.InitControl();

      InitializeComponent();
    }

    protected override void InitMode()
    {
      base.InitMode();

      // A new grid is built on each mode entry, because DoneMode discards the previous one.
      grid = new TzGridConsolidation();
      grid.Dock = DockStyle.Fill;
      grid.Location = new Point(0, 0);
      grid.Size = Parent.DataPaneSize;

      Parent.DataControlAdd(grid);
      Parent.AddBar(grid.ToolBar);

      grid.GetClients();
    }

    protected override void DoneMode()
    {
      base.DoneMode();

      // The guard skips removal when no grid exists, and resetting to null lets a repeated
      // DoneMode skip as well.
      if (grid != null)
      {
        Parent.RemoveBar(grid.ToolBar);
        Parent.DataControlRemove(grid, true);
        grid = null;
      }
    }

    protected override void OnClientChanged()
    {
      base.OnClientChanged();
      grid.GetClients();
    }

    public override bool GoToMode(UIPaneItemSubMode subMode)
    {
      // When the base rejects the sub-mode, no grid action runs.
      if (!base.GoToMode(subMode))
      {
        return false;
      }

      // Any other action value falls through and still returns true.
      switch ((ModeActionEnum)subMode.ActionEnum)
      {
        case ModeActionEnum.GenerateConsolidation:
          grid.GenerateConsolidation();
          break;
        case ModeActionEnum.AddConsolidationClient:
          grid.AddClient();
          break;
      }

      return true;
    }

    protected override List<ISpeedLink> GetLinks()
    {
      return new List<ISpeedLink>() {
        new UIPaneItemSubMode(this, ModeActionEnum.GenerateConsolidation),
        new UIPaneItemSubMode(this, ModeActionEnum.AddConsolidationClient),
      };
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // m_Panel
      // 
      this.m_Panel.Size = new System.Drawing.Size(212, 314);
      // 
      // TzConsolidationNavPane
      // 
      this.Name = "TzConsolidationNavPane";
      this.Size = new System.Drawing.Size(216, 336);
      this.Controls.SetChildIndex(this.m_Panel, 0);
      this.ResumeLayout(false);

    }
  }
}
