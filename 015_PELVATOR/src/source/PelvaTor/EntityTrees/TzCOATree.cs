/*
 * Shows charts of accounts (COAs) as root nodes with their views as child nodes, and lets the user
 * create, rename and delete both through a context menu, the Delete key and in-place label
 * editing. GetCOAList fills the tree from one server query, which returns the "COA", "COAView" and
 * "AccountArea" tables, and caches the account areas. Selecting a node copies its tag, and its
 * parent's or first child's tag, into m_coaInfo and m_coaViewInfo. Later deletes, renames and new
 * views act on that copied state, not on the node. Delete and rename requests go through the
 * client manager and change the tree only when the result is None. The two lock flags keep mouse
 * and selection events quiet while the tree is rebuilt.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaTor
{
	using PelriDor;
	using IxtaVik;

  public class TzCOATree : System.Windows.Forms.TreeView
  {	
    /// <summary>
    /// OnAfterSelect enables menu entries by position, so the order they are added to the context
    /// menu matters: rename and delete COA sit at 1 and 2, and rename and delete view at 5 and 6,
    /// with separators at 3 and 7.
    /// </summary>
    private TzMenuItem mi_NewCOA;
    private TzMenuItem mi_RenameCOA;
    private TzMenuItem mi_DeleteCOA;
    private TzMenuItem mi_NewCOAView;
    private TzMenuItem mi_RenameCOAView;
    private TzMenuItem mi_DeleteCOAView;
    private TzMenuItem mi_ExportHRM;

    /// <summary>
    /// Filled through CopyTo from the selected node's tag. DeleteCOA, NewCOA, NewCOAView and COA
    /// renames read it as the current COA.
    /// </summary>
    private TzCOAInfo         m_coaInfo = new TzCOAInfo();
    /// <summary>
    /// Filled from the selected view node, or from the first child of a selected COA. DeleteCOAView
    /// and view renames read it.
    /// </summary>
    private TzCOAViewInfo     m_coaViewInfo = new TzCOAViewInfo();
    /// <summary>
    /// Both flags start true, so clicks and selections are ignored until the first successful
    /// GetCOAList clears them. Rebuilds and deletes set them again around their tree changes.
    /// </summary>
    private bool              m_LockMouseDown = true;
    private bool              m_LockSelect = true;

    private TzFormCOAElement    coaElementForm;
    private TzHelpProvider			helpProvider;
		private TzClient		  	    client;
		private TzClientManager		  manager;

    /// <summary>
    /// Cleared and refilled from the "AccountArea" table on each successful GetCOAList. AccAreas
    /// hands out this same list instance.
    /// </summary>
    private System.Collections.Generic.List<TzAccountAreaDataRow>  accAreaList = new System.Collections.Generic.List<TzAccountAreaDataRow>();

    public TzCOATree()
    {      
      InitializeComponent();
      InitControl();
    }

    public TzFormCOAElement FormCOAElement
    {
      get { return coaElementForm; }
    }

    public System.Collections.Generic.List<TzAccountAreaDataRow> AccAreas
    {
      get { return accAreaList; }
    }

    /// <summary>
    /// Returns the query's error code. On success, if COAListed has a handler, it returns that
    /// handler's result instead.
    /// </summary>
    public TzCommandError GetCOAList()
    {
      TzCommandError  result = TzCommandError.None;      
      
      // Cleared before the query runs, so a failed query leaves the tree empty.
      Nodes.Clear();

      using (TzQuery query = new TzQuery(this, TzCommand.DashboardCOA_OverviewList))
      {
        using (TzQuery listQuery = manager.ProcessQuery(query))
        {
          result = listQuery.Result;

          if (result == TzCommandError.None)
          {
            m_LockMouseDown = true;
            m_LockSelect    = true;
            System.Data.DataSet  ds = listQuery.DS;
						DataTable dtCOA = ds.Tables["COA"];
            DataTable dtCOAView = ds.Tables["COAView"];
            DataTable dtAccountArea = ds.Tables["AccountArea"];

            accAreaList.Clear();

            foreach(DataRow dr in dtAccountArea.Rows)
            {
              TzAccountAreaDataRow ai = new TzAccountAreaDataRow();
              ai.Import(dr, false);
              accAreaList.Add(ai);
            }

            BeginUpdate();
            // Every view row is imported and tested once per COA row. With 3 COAs and 10 views
            // that is 30 imports. A view whose coaFID matches no coaID is never shown.
            foreach(DataRow dr in dtCOA.Rows)
            {
              TzCOAInfo    coa = new TzCOAInfo();						
              coa.Import(dtCOA, dr);
              // Image 0 is the closed folder and image 1 the open folder shown while selected.
              // Views use the blank image 2 in both states, following the ImageList order set in
              // InitControl.
              TreeNode  coaNode = new TreeNode(coa.ToString(), 0, 1);
              coaNode.Tag = coa;

              foreach(DataRow viewRow in dtCOAView.Rows)
              {
                TzCOAViewInfo    coaView = new TzCOAViewInfo();
                coaView.Import(dtCOAView, viewRow);
                if (coaView["coaFID"].IntValue == coa["coaID"].IntValue)
                {
                  TreeNode  coaViewNode = new TreeNode(coaView.ToString(), 2, 2);
                  coaViewNode.Tag = coaView;
                  coaNode.Nodes.Add(coaViewNode);
                }
              }            
              Nodes.Add(coaNode);
            }
            // Collapsing and clearing the selection happen inside BeginUpdate. Selecting the first
            // root afterwards runs OnAfterSelect, which fills m_coaInfo, while m_LockSelect is
            // still true, so COASelected is not raised during a reload.
            CollapseAll();
            SelectedNode = null;
            EndUpdate();

            if (Nodes.Count > 0) SelectedNode = Nodes[0];

            m_LockMouseDown = false;
            m_LockSelect    = false;
            if (COAListed != null) return COAListed();
          }
        }

        return result;
      }
    }

    /// <summary>
    /// The wizard gets the current COA. On OK, only the first "COA" row is used, and every returned
    /// "COAView" row is attached under it without checking coaFID. Selecting the new node runs
    /// OnAfterSelect unlocked, so COASelected fires if the COA came with at least one view.
    /// </summary>
    public void NewCOA()
    {
      using(TzFormCOAWizard dlgWizard = new TzFormCOAWizard(m_coaInfo))
      {
        if (dlgWizard.ShowDialog(TzClient.MainForm) == DialogResult.OK)
        {
          DataTable  dtCOA     = dlgWizard.DS.Tables["COA"];
          DataTable  dtCOAView = dlgWizard.DS.Tables["COAView"];
          DataRow    drCOA     = dtCOA.Rows[0];

          TzCOAInfo     coa = new TzCOAInfo();
          coa.Import(dtCOA, drCOA);
          TreeNode  coaNode = new TreeNode(coa.ToString(), 0, 1);
          coaNode.Tag = coa;

          foreach(DataRow viewRow in dtCOAView.Rows)
          {
            TzCOAViewInfo    coaView = new TzCOAViewInfo();
            coaView.Import(dtCOAView, viewRow);
            TreeNode  coaViewNode = new TreeNode(coaView.ToString(), 2, 2);
            coaViewNode.Tag = coaView;
            coaNode.Nodes.Add(coaViewNode);
          }
          Nodes.Add(coaNode);
          SelectedNode = coaNode;
        }
      }
    }

    /// <summary>
    /// Asks for confirmation, then sends the coaID of the current COA, not of a node passed in. The
    /// tree node is removed only after the server reports no error. It throws if no root with that
    /// ID is found.
    /// </summary>
    public void DeleteCOA()
    {
      if (MessageBox.Show(TzLocalization.CreateText(12104, "Delete COA ?"), 
                          TzLocalization.CreateText(12105, "Deleting COA..."), 
                          MessageBoxButtons.OKCancel, 
                          MessageBoxIcon.Warning) == DialogResult.OK)
      {
        using(TzQuery query = new TzQuery(this, TzCommand.DashboardCOA_Delete))
        {
          DataTable  dt = query.DS.Tables.Add("COA");
          dt.Columns.Add("coaID", typeof(int));
          DataRow dr = dt.NewRow();
          dr["coaID"] = m_coaInfo["coaID"].IntValue;
          dt.Rows.Add(dr);

          using(TzQuery delQuery = manager.ProcessQuery(query))
          {
            if (delQuery.Result == TzCommandError.None)
            {
              m_LockMouseDown = true;
              m_LockSelect    = true;
              BeginUpdate();
              TreeNode coaNode = null;
              if (!FindCOANode(m_coaInfo.ID.IntValue, out coaNode))
              {
                throw new Exception("COA Node not found");
              }
              coaNode.Remove();

              // The selection remaining after the removal is read, cleared inside the update, and
              // set again once the locks are released. That makes AfterSelect run unlocked, so the
              // copied state and the menu match the node now selected.
              TreeNode selNode = SelectedNode;
              SelectedNode = null;
              EndUpdate();
              m_LockMouseDown = false;
              m_LockSelect    = false;
              SelectedNode    = selNode;
            }
          }
        }
      }
    }
    
    /// <summary>
    /// The new view is preset with the current COA's ID as its parent key before the wizard opens.
    /// </summary>
    public void NewCOAView()
    {
      TzCOAViewInfo    coaView = new TzCOAViewInfo();
      coaView["coaFID"].Value = m_coaInfo["coaID"].IntValue;

      using(TzFormCOAViewWizard dlgWizard = new TzFormCOAViewWizard(coaView))
      {
        if (dlgWizard.ShowDialog(TzClient.MainForm) == DialogResult.OK)
        {
          // The wizard's query is disposed here after use. The parent node is found from the
          // coaFID in the returned row, not from the current selection, and a missing parent
          // throws.
          using (TzQuery query = dlgWizard.Query)
          {
            DataTable  dt = query.DS.Tables["COAView"];
            DataRow    dr = dt.Rows[0];

            coaView = new TzCOAViewInfo();
            coaView.Import(dt, dr);

            TreeNode  coaNode = null;
            TreeNode  viewNode = null;
            if (!FindCOANode(coaView["coaFID"].IntValue, out coaNode))
            {
              throw new Exception("COA Node not found: " + coaView["coaFID"].IntValue.ToString());
            }
            viewNode = new TreeNode(coaView.ToString(), 2, 2);
            viewNode.Tag = coaView;
            coaNode.Nodes.Add(viewNode);
            SelectedNode = viewNode;
          }
        }
      }
    }

    /// <summary>
    /// Same pattern as DeleteCOA, keyed by the coaViewID of the current view. The view node is
    /// searched for only one level below each root.
    /// </summary>
    public void DeleteCOAView()
    {
      if (MessageBox.Show(TzLocalization.CreateText(12102, "Delete COA View ?"), 
                          TzLocalization.CreateText(12103, "Deleting COA View..."), 
                          MessageBoxButtons.OKCancel, 
                          MessageBoxIcon.Warning) == DialogResult.OK)
      {
        using(TzQuery query = new TzQuery(this, TzCommand.DashboardCOA_ViewDelete))
        {
          DataTable  dt = query.DS.Tables.Add("COAView");
          dt.Columns.Add("coaViewID", typeof(int));
          DataRow dr = dt.NewRow();
          dr["coaViewID"] = m_coaViewInfo["coaViewID"].IntValue;
          dt.Rows.Add(dr);

          using(TzQuery delQuery = manager.ProcessQuery(query))
          {
            if (delQuery.Result == TzCommandError.None)
            {
              m_LockMouseDown = true;
              m_LockSelect    = true;
              BeginUpdate();
              TreeNode viewNode = null;
              if (!FindCOAViewNode(m_coaViewInfo.ID.IntValue, out viewNode))
              {
                throw new Exception("COA View Node not found");
              }
              viewNode.Remove();
              TreeNode selNode = SelectedNode;
              SelectedNode = null;
              EndUpdate();
              m_LockMouseDown = false;
              m_LockSelect    = false;

              SelectedNode = selNode;
            }
          }
        }
      }
    }

    /// <summary>
    /// Counts the steps up to a root. A COA node gives 0 and a view node gives 1, and the rest of
    /// the class branches on exactly these two values.
    /// </summary>
    public int GetTreeNodeLevel(TreeNode node)
    {
      int i=0;
      while (node.Parent != null)
      {
        node = node.Parent;
        ++i;
      }
      return i;
    }

    private void InitControl()
    {
      BorderStyle      = BorderStyle.None;
      Dock             = DockStyle.Fill;
      ImageIndex       = 0;
      SelectedImageIndex = 0;
      HideSelection    = false;
      ImageList        = ImageList;
      LabelEdit        = true;
      Location         = new System.Drawing.Point(0, 0);
      Name             = "coaTree";
      Size             = new System.Drawing.Size(272, 264);
      TabIndex         = 0;

      // The three images must be added in this order because nodes refer to them by index: 0
      // closed, 1 open, 2 blank.
      ImageList = new ImageList();
      ImageList.ImageSize        = new System.Drawing.Size(16, 16);
      ImageList.TransparentColor = System.Drawing.Color.Transparent;
      ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderClose.ico")));
      ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.FolderOpen.ico")));
      ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Blank.ico")));

      mi_NewCOA = new TzMenuItem("New COA", new System.EventHandler(NewCOAHandler));
      mi_NewCOA.TextID= 22800;
      mi_RenameCOA = new TzMenuItem("Rename COA", new System.EventHandler(RenameCOAHandler));
      mi_RenameCOA.TextID = 22801;
      mi_DeleteCOA = new TzMenuItem("Delete COA", new System.EventHandler(DeleteCOAHandler));
      mi_DeleteCOA.TextID = 22802;

      mi_NewCOAView = new TzMenuItem("New COA View", new System.EventHandler(NewViewHandler));
      mi_NewCOAView.TextID = 22803;
      mi_RenameCOAView = new TzMenuItem("Rename COA View", new System.EventHandler(RenameViewHandler));
      mi_RenameCOAView.TextID = 22804;
      mi_DeleteCOAView = new TzMenuItem("Delete COA View", new System.EventHandler(DeleteViewHandler));
      mi_DeleteCOAView.TextID = 22805;

      // The lambda reads the client field when the item is clicked, not when it is created.
      mi_ExportHRM = new TzMenuItem("Export HRM2", new System.EventHandler((_,__) => client.ExportHRM2()));
      TzLocalization.Localize(mi_ExportHRM, "ID_HRM2_EXPORT");

      ContextMenuStrip = new TzContextMenuStrip();
      ContextMenuStrip.Name = "menuCOA";
      ContextMenuStrip.Items.Add(mi_NewCOA);
      ContextMenuStrip.Items.Add(mi_RenameCOA);
      ContextMenuStrip.Items.Add(mi_DeleteCOA);
      ContextMenuStrip.Items.Add(new ToolStripSeparator());
      ContextMenuStrip.Items.Add(mi_NewCOAView);
      ContextMenuStrip.Items.Add(mi_RenameCOAView);
      ContextMenuStrip.Items.Add(mi_DeleteCOAView);
      ContextMenuStrip.Items.Add(new ToolStripSeparator());
      ContextMenuStrip.Items.Add(mi_ExportHRM);

      // Handlers are attached to the static TzClient events only when an instance exists.
      // DoneControl detaches them under the same check.
      client = TzClient.Instance;
			manager = TzClient.Manager;
			
      // A single element form is kept for the control's lifetime and owned by the main form.
      // OnAfterSelect keeps its coaID, coaViewID and isMaster settings in step with the selection.
      coaElementForm      = new TzFormCOAElement();
      coaElementForm.Name = "FormCOAElement";
      coaElementForm.Owner= TzClient.MainForm;
      if (client != null)
      {
      	TzClient.ClientChanged += OnClientChanged;
        TzClient.FiscalYearChanged += OnFiscalYearChanged;
  	  }

      helpProvider = new TzHelpProvider();
      helpProvider.SetHelpKeyword(this, TzHelpTopic.COA_Management);
    }

    /// <summary>
    /// Runs only from Dispose(true). Detaching from the static TzClient events matters because a
    /// static event keeps each subscriber reachable. The menu is cleared and disposed before the
    /// menu items it held.
    /// </summary>
    private void DoneControl()
    {    
      if (helpProvider != null)
      {
        helpProvider.SetShowHelp(this, false);  
        helpProvider.Dispose();
        helpProvider = null;
      }

		  if (client != null)
		  {
	      TzClient.ClientChanged -= OnClientChanged;
	      TzClient.FiscalYearChanged -= OnFiscalYearChanged;
		    client = null;
		  }

			if (ContextMenuStrip != null)
			{
				ContextMenuStrip.Items.Clear();
				ContextMenuStrip.Dispose();
				ContextMenuStrip = null;
			}
      if (mi_NewCOA != null)
      {
        mi_NewCOA.Dispose();
        mi_NewCOA = null;
      }
      if (mi_RenameCOA != null)
      {
        mi_RenameCOA.Dispose();
        mi_RenameCOA = null;
      }
      if (mi_DeleteCOA != null)
      {
        mi_DeleteCOA.Dispose();
        mi_DeleteCOA = null;
      }

      if (mi_NewCOAView != null)
      {
        mi_NewCOAView.Dispose();
        mi_NewCOAView = null;
      }
      if (mi_RenameCOAView != null)
      {
        mi_RenameCOAView.Dispose();
        mi_RenameCOAView = null;
      }
      if (mi_DeleteCOAView != null)
      {
        mi_DeleteCOAView.Dispose();
        mi_DeleteCOAView = null;
      }

      if (coaElementForm != null)
      {
        coaElementForm.Dispose();
        coaElementForm = null;
      }
      
			manager = null;
    }

    /// <summary>
    /// Linear search of root nodes only, comparing the tag's coaID column. Returns the first match,
    /// or false with a null node.
    /// </summary>
    private bool FindCOANode(int coaID, out TreeNode findCOANode)
    {
      foreach(TreeNode node in Nodes)
      {
        TzCOAInfo  coa = node.Tag as TzCOAInfo;
        if (coa["coaID"].IntValue == coaID)
        {
          findCOANode = node;
          return true;
        }
      }
      findCOANode = null;
      return false;
    }

    /// <summary>
    /// Searches only the children of each root, returning the first view whose coaViewID matches.
    /// </summary>
    private bool FindCOAViewNode(int coaViewID, out TreeNode findCOAViewNode)
    {
      foreach(TreeNode coaNode in Nodes)
      {
        foreach(TreeNode viewNode in coaNode.Nodes)
        {
          TzCOAViewInfo  coaView = viewNode.Tag as TzCOAViewInfo;
          if (coaView["coaViewID"].IntValue == coaViewID)
          {
            findCOAViewNode = viewNode;
            return true;
          }
        }
      }
      findCOAViewNode = null;
      return false;
    }

    /// <summary>
    /// Does nothing when the label is null or empty, which happens when an edit ends without a
    /// change. The update uses the IDs in m_coaInfo and m_coaViewInfo, set when the node was
    /// selected, rather than the edited node's tag. A server error sets CancelEdit, so the old
    /// label comes back. On success only the cached name is updated.
    /// </summary>
    protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
    {
      if (!String.IsNullOrEmpty(e.Label))
      {
        TreeNode  node = e.Node;
        if (node != null)
        {
          if (GetTreeNodeLevel(node) == 0)
          {
            using (TzQuery q = new TzQuery(this, TzCommand.DashboardCOA_Update))
            {
							TzCOADataRow  dr = new TzCOADataRow();
              dr.ID = m_coaInfo["coaID"].IntValue;
              dr[TzCOAFilter.Name].Value = e.Label;
              dr[TzCOAFrnFilter.MasterCOAFID].Value = -1;
              q.DS.Tables.Add(dr.ExportToDataTable());
              using (TzQuery updQuery = manager.ProcessQuery(q))
              {
                if (updQuery.Result != TzCommandError.None)
                {
                  e.CancelEdit = true;
                }
                else
                {
                  m_coaInfo["name"].Value = e.Label;
                }
              }
            }
          }
          else if (GetTreeNodeLevel(node) == 1)
          {
            using (TzQuery q = new TzQuery(this, TzCommand.DashboardCOA_ViewUpdate))
            {
							TzCOAViewDataRow  dr = new TzCOAViewDataRow();
              dr.ID = m_coaViewInfo["coaViewID"].IntValue;
              dr[TzCOAViewFilter.COAFID].Value = m_coaViewInfo["coaFID"].IntValue;
              dr[TzCOAViewFilter.Name].Value = e.Label;
              q.DS.Tables.Add(dr.ExportToDataTable());
              using (TzQuery updQuery = manager.ProcessQuery(q))
              {
                if (updQuery.Result != TzCommandError.None)
                {
                  e.CancelEdit = true;
                }
                else
                {
                  m_coaViewInfo["name"].Value = e.Label;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// A COA node enables the COA rename and delete entries. A view node enables the view entries
    /// instead.
    /// </summary>
    protected override void OnAfterSelect(TreeViewEventArgs e)
    {
      base.OnAfterSelect(e);

      bool newSelect = false;
      TreeNode  curNode = e.Node;
      if (GetTreeNodeLevel(curNode) == 0)
      {
        this.ContextMenuStrip.Items[1].Enabled = true;
        this.ContextMenuStrip.Items[2].Enabled = true;
        this.ContextMenuStrip.Items[5].Enabled = false;
        this.ContextMenuStrip.Items[6].Enabled = false;
        (curNode.Tag as TzCOAInfo).CopyTo(m_coaInfo);
        // A COA without views leaves m_coaViewInfo holding the previous view and does not set
        // newSelect, so COASelected is not raised for it.
        if (curNode.Nodes.Count > 0)
        {
          (curNode.Nodes[0].Tag as TzCOAViewInfo).CopyTo(m_coaViewInfo);
          if (coaElementForm != null)
          {
            coaElementForm.COASettings["coaID"].Value = m_coaInfo["coaID"].IntValue;
            coaElementForm.COASettings["coaViewID"].Value = m_coaViewInfo["coaViewID"].IntValue;
            coaElementForm.COASettings["isMaster"].Value = m_coaInfo["isMaster"].BooleanValue;
          }
          newSelect = true;
        }
      }
      else if (GetTreeNodeLevel(curNode) == 1)
      {
        this.ContextMenuStrip.Items[1].Enabled = false;
        this.ContextMenuStrip.Items[2].Enabled = false;
        this.ContextMenuStrip.Items[5].Enabled = true;
        this.ContextMenuStrip.Items[6].Enabled = true;
        // A view's parent tag is copied too, so m_coaInfo always belongs to the selected view.
        TzCOAInfo      coaInfo     = curNode.Parent.Tag as TzCOAInfo;
        TzCOAViewInfo  coaViewInfo = curNode.Tag as TzCOAViewInfo;
        coaInfo.CopyTo(m_coaInfo);
        coaViewInfo.CopyTo(m_coaViewInfo);
        if (coaElementForm != null)
        {
          coaElementForm.COASettings["coaID"].Value = m_coaInfo["coaID"].IntValue;
          coaElementForm.COASettings["coaViewID"].Value = m_coaViewInfo["coaViewID"].IntValue;
          coaElementForm.COASettings["isMaster"].Value = m_coaInfo["isMaster"].BooleanValue;
        }
        newSelect = true;
      }

      // Suppressed while m_LockSelect is set, so reloads and deletes do not raise COASelected for
      // their own intermediate selections.
      if (!m_LockSelect)
      {
        if (COASelected != null && newSelect)
        {
          COASelected();
        }
      }
    }

    /// <summary>
    /// The Delete key is dispatched by node level. The key then still goes to the base class, whose
    /// result is returned.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
      if (keyData == Keys.Delete)
      {
        TreeNode  selNode = SelectedNode;
        if (selNode != null)
        {
          if (GetTreeNodeLevel(selNode) == 0)
          {
            DeleteCOA();
          }
          else if (GetTreeNodeLevel(selNode) == 1)
          {
            DeleteCOAView();
          }
        }
      }

      return base.ProcessDialogKey(keyData);
    } // ProcessDialogKey()

    /// <summary>
    /// While unlocked, a right-click first selects the node under the pointer, which runs
    /// OnAfterSelect and sets the menu's enabled entries. It then shows the menu at the screen
    /// cursor. Over empty space the menu opens for the current selection.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (!m_LockMouseDown)
      {
        if (e.Button == MouseButtons.Right)
        {
          TreeNode  selNode = GetNodeAt(e.X, e.Y);
          if (selNode != null)
          {
            SelectedNode = selNode;
          }
          this.ContextMenuStrip.Show(Cursor.Position);
        }
      }
      base.OnMouseDown(e);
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
    /// Hides the element form when the client changes, because its settings belong to the previous
    /// client.
    /// </summary>
    private void OnClientChanged(Object sender, EventArgs args)
    {
      if (coaElementForm != null)
      {
        if (coaElementForm.Visible)
        {
          coaElementForm.Hide();
        }
      }
    }

    private void OnFiscalYearChanged(Object sender, EventArgs e)
    {
    }

    private void NewCOAHandler(Object sender, EventArgs args)
    {
      NewCOA();
    }

    /// <summary>
    /// Rename COA and rename view both only start label editing. OnAfterLabelEdit picks the command
    /// by the node's level.
    /// </summary>
    private void RenameCOAHandler(Object sender, EventArgs args)
    {
      if (SelectedNode != null) SelectedNode.BeginEdit();
    }

    private void DeleteCOAHandler(Object sender, EventArgs args)
    {
      DeleteCOA();
    }

    private void NewViewHandler(Object sender, EventArgs args)
    {
      NewCOAView();
    }

    private void RenameViewHandler(Object sender, EventArgs args)
    {
      if (SelectedNode != null) SelectedNode.BeginEdit();
    }

    private void DeleteViewHandler(Object sender, EventArgs args)
    {
      DeleteCOAView();
    }

    /// <summary>
    /// COAListed is called after a successful load, and its return value becomes GetCOAList's
    /// result. COASelected is called after an unlocked selection that set both a COA and a view.
    /// </summary>
    public CommandErrorEventHandler COAListed;
    public ResultEventHandler       COASelected;

    /// <summary>
    /// Runs before InitControl, which overwrites the Name set here with "coaTree".
    /// </summary>
    private void InitializeComponent()
    {
      // 
      // TzCOATreeView
      // 
      this.Name = "TzCOATreeView";
      this.Size = new System.Drawing.Size(272, 264);
    }
  }
}
