/*
 * Shows the localization item tree in the data pane, with two links in the More pane that act on
 * it. InitMode creates the tree in server mode, adds the links and then loads the tree through
 * GetTreeView; DoneMode removes both. "Fixed Items" calls the tree's FixedItems, and "Find Item"
 * asks for a string ID in a dialog and passes it to FindItem.
 */
using System;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;
using PelvaTor.Navigator;
using PelvaTor;

namespace MivaVan.Action.Localization
{
  /// <summary>
  /// Category NavPane
  /// </summary>
  public class NavPane : UIPaneItem
  {
    //---------- Objects ------------------------------------------------------
    TzLinkLabel link_FixedItems;
    TzLinkLabel link_FindString;
    TzLocTreeView Tree;

    /// <summary>
    /// Initializes a new instance of the NavPane class.
    /// </summary>
    /// <param name="ui">UI.</param>
    public NavPane(UI ui) : base(ui) { }

    protected override void InitMode()
    {
      base.InitMode();

      //---------- Create DataPane --------------------------------------------
      ui.DataCaption = "Localization Items TreeView";

      Tree = new TzLocTreeView(ui);
      Tree.Size = ui.DataPaneSize;
      Tree.Dock = DockStyle.Fill;
      Tree.ServerMode = true;
      ui.DataControlAdd(Tree);

      //---------- Create MorePane --------------------------------------------
      link_FixedItems = new TzLinkLabel();
      link_FixedItems.Text = "Fixed Items";
      link_FixedItems.Location = new System.Drawing.Point(10, 10);
      link_FixedItems.Width = 200;
      link_FixedItems.LinkClicked += new LinkLabelLinkClickedEventHandler(link_FixedItems_LinkClicked);

      link_FindString = new TzLinkLabel();
      link_FindString.Text = "Find Item";
      // Set at the first link's bottom edge so the two links stack without a gap; this reads
      // Bottom after the first link's location and size are set.
      link_FindString.Location = new System.Drawing.Point(10, link_FixedItems.Bottom);
      link_FindString.Width = 200;
      link_FindString.LinkClicked += new LinkLabelLinkClickedEventHandler(link_FindString_LinkClicked);

      m_Panel.Controls.Add(link_FixedItems);
      m_Panel.Controls.Add(link_FindString);

      // The tree is loaded only after it has been added to the data pane.
      Tree.GetTreeView();
    }
    //------------------------------------------------------------------------
    protected override void DoneMode()
    {
      // Clears the More pane links, then removes the tree, then calls base.DoneMode, undoing
      // InitMode in reverse.
      m_Panel.Controls.Clear();
      ui.DataControlRemove(Tree);

      base.DoneMode();
    }
    //------------------------------------------------------------------------
    private void link_FixedItems_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Tree.FixedItems();
    }
    //------------------------------------------------------------------------
    private void link_FindString_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      FormFindString form = new FormFindString();
      // Only an OK result moves the tree to the item; the form is disposed in either case.
      if (form.ShowDialog() == DialogResult.OK)
      {
        int stringid = form.StringID;
        Tree.FindItem(stringid);
      }
      form.Dispose();
    }
    //------------------------------------------------------------------------
  }
}
