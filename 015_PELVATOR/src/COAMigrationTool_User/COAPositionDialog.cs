/*
 * Lets the user choose where one COA item sits in a tree, either an existing item or a new one.
 * MoveItem or NewItem builds a new COAMigration from the given one, fills a COATree from it and
 * marks the item's node in red. The Up and Down buttons, or the arrow keys when the tree lacks
 * focus, then shift that node through Next. Callers read the chosen place from GroupKey, ParentKey
 * and their InitKey forms, which describe the node's current tree parent and previous sibling.
 * COATree turns the COA's nested items into TreeNodes, filters them by type and account area, and
 * indexes them by item ID for FindNode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;
using DradaVel;
using PelvaTor;
using Obbenix;
using System.Collections.Generic;

namespace COAMigrationTool
{
    public class COAPositionDialog : TzForm
    {
        /// <summary>
        /// The node being placed, set by MoveItem or NewItem. The four key properties dereference
        /// it without a check, so one of those methods must run first.
        /// </summary>
        private TreeNode newNode;
        private System.ComponentModel.IContainer components;
        private TzButton btnOK;
        private TzButton btnCancel;
        private COATree coaTree;
        private TzButton btnUp;
        private TzButton btnDown;

        protected override void Localization()
        {
            btnOK.TextID = 520000;
            btnCancel.TextID = 520001;
            btnUp.TextID = 309030;
            btnDown.TextID = 309031;

            base.Localization();
        }

        public COAPositionDialog()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so it overrides the HideSelection = false set there
            // and in the COATree constructor.
            this.coaTree.HideSelection = true;
        }

        public COAMigration COA { get; private set; }

        /// <summary>
        /// Key of the node's tree parent, the group it now sits in; null when the node is at root
        /// level.
        /// </summary>
        public string GroupKey
        {
            get
            {
                if (this.newNode.Parent == null)
                    return null;

                return ((COATreeView)this.newNode.Parent.Tag).Key;
            }
        }

        /// <summary>
        /// Key of the previous sibling, the item the node now follows; null when it is first in its
        /// collection.
        /// </summary>
        public string ParentKey
        {
            get
            {
                if (this.newNode.PrevNode == null)
                    return null;

                return ((COATreeView)this.newNode.PrevNode.Tag).Key;
            }
        }

        /// <summary>
        /// GroupInitKey and ParentInitKey read the same two nodes as GroupKey and ParentKey but
        /// return InitKey instead of Key.
        /// </summary>
        public string GroupInitKey
        {
            get
            {
                if (this.newNode.Parent == null)
                    return null;

                return ((COATreeView)this.newNode.Parent.Tag).InitKey;
            }
        }

        public string ParentInitKey
        {
            get
            {
                if (this.newNode.PrevNode == null)
                    return null;

                return ((COATreeView)this.newNode.PrevNode.Tag).InitKey;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.btnOK.Enabled = true;
            this.btnOK.Focus();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the tree has focus the arrows keep their normal navigation. Elsewhere, for
            // example with OK focused, Up and Down click the move buttons, and returning true
            // stops the key going further.
            if(!this.coaTree.Focused)
            {
                if (keyData == Keys.Up)
                {
                    this.btnUp.PerformClick();
                    return true;
                }

                if(keyData == Keys.Down)
                {
                    this.btnDown.PerformClick();
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Builds a new COAMigration from coa and shows it with the item id marked. The tree is
        /// limited to that item's account area. If id is not found, accareaFID stays -1 and every
        /// area is shown.
        /// </summary>
        public void MoveItem(COAMigration coa, int id)
        {
            this.Text = TzLocalization.CreateText(309032, "Set COA item position...");

            int accareaFID = -1;

            this.COA = new COAMigration(coa);

            DradaVel.COATreeView coaItem = this.COA.FindItem(id);
            if (coaItem != null)
                accareaFID = coaItem.AccAreaFID;

            this.coaTree.AccAreaFID = accareaFID;

            this.coaTree.BeginUpdate();
            this.coaTree.Build(this.COA, false);

            this.newNode = this.coaTree.FindNode(id);
            this.coaTree.SelectedNode = this.newNode;
            this.newNode.ForeColor = Color.Red;
            this.coaTree.EndUpdate();
        }

        /// <summary>
        /// Adds an item with the given code and name to a new COAMigration built from coa, then
        /// shows it for placement. The keys passed to COA.NewItem are the Group and Parent keys of
        /// the item with parentID, not that item's own Key. When parentID is not found, both keys
        /// stay null and the tree is not filtered by area.
        /// </summary>
        public void NewItem(COAMigration coa, string code, string name, int parentID)
        {
            this.Text = TzLocalization.CreateText(309033, "Create new COA Item...");

            string groupKey = null;
            string parentKey = null;
            int accareaFID = -1;

            this.COA = new COAMigration(coa);

            DradaVel.COATreeView coaItem = this.COA.FindItem(parentID);
            if (coaItem != null)
            {
                accareaFID = coaItem.AccAreaFID;
                groupKey = coaItem.Group == null ? null : coaItem.Group.Key;
                parentKey = coaItem.Parent == null ? null : coaItem.Parent.Key;
            }

            DradaVel.COATreeView newCoaItem = new DradaVel.COATreeView((AccountArea)null);
            newCoaItem.Code = code;
            newCoaItem.Name = name;

            this.COA.NewItem(newCoaItem, groupKey, parentKey);

            this.coaTree.AccAreaFID = accareaFID;

            this.coaTree.BeginUpdate();
            this.coaTree.Build(this.COA, false);

            // The node is looked up by newCoaItem.ID as read after COA.NewItem has run.
            this.newNode = this.coaTree.FindNode(newCoaItem.ID);
            this.coaTree.SelectedNode = this.newNode;
            this.newNode.ForeColor = Color.Red;
            this.coaTree.EndUpdate();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            this.Next(false);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            this.Next(true);
        }

        /// <summary>
        /// upDown true moves the node down toward NextNode, false moves it up. The neighbour in
        /// that direction decides the result. A group sibling takes the node inside it, and any
        /// other sibling trades places with it. With no sibling, the node leaves its group and sits
        /// just before the group (up) or just after it (down).
        /// </summary>
        void Next(bool upDown)
        {
            if (this.newNode == null)
                return;

            this.coaTree.BeginUpdate();
            this.coaTree.CollapseAll();

            bool selectNodeOnly = true;

            try
            { 
                TreeNode selNode = upDown ? newNode.NextNode : newNode.PrevNode;
                if (selNode == null)
                {
                    selectNodeOnly = false;
                    selNode = newNode.Parent;
                }

                // At the top or bottom of the root level nothing moves, but the finally block
                // still runs.
                if (selNode == null)
                    return;

                COATreeView treeView = (COATreeView)selNode.Tag;

                // Entering a group: moving down makes the node the group's first child and moving
                // up makes it the last child. Only a sibling group is entered; when selNode is the
                // parent, selectNodeOnly is false and the node steps out instead.
                if (treeView.Type == (int)COATypes.GROUP && selectNodeOnly)
                {
                    // Remove on the tree's own collection still detaches the node from whatever
                    // collection holds it, including one inside a group.
                    this.coaTree.Nodes.Remove(newNode);
                    int pos = upDown ? 0 : selNode.Nodes.Count;
                    selNode.Nodes.Insert(pos, newNode);
                    return;
                }

                this.coaTree.Nodes.Remove(newNode);

                // The index is read after removal. For siblings A, N, B with N moving down, B
                // drops from index 2 to 1 and N goes in at 2, giving A, B, N. Moving up, A stays
                // at 0 and N goes in at 0, giving N, A, B. When selNode is a parent group at index
                // 3, up inserts at 3 and down at 4.
                int idx = selNode.Index;

                (selNode.Parent == null ? this.coaTree.Nodes : selNode.Parent.Nodes).
                    Insert(upDown ? idx + 1 : idx, newNode);

            }
            finally
            {
                // Runs on every exit, early returns included, so the update opened above is always
                // ended. It also reselects, expands and reddens the node after CollapseAll.
                this.coaTree.EndUpdate();
                this.coaTree.SelectedNode = newNode;
                newNode.ExpandAll();
                newNode.ForeColor = Color.Red;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new TzButton();
            this.btnCancel = new TzButton();
            this.coaTree = new COATree();
            this.btnUp = new TzButton();
            this.btnDown = new TzButton();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = SystemColors.Control;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(416, 411);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.TextID = 0;
            this.btnOK.TooltipText = "";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(497, 411);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextID = 0;
            this.btnCancel.TooltipText = "";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // coaTree
            // 
            this.coaTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.coaTree.HideSelection = false;
            this.coaTree.ImageIndex = 0;
            this.coaTree.Location = new Point(12, 12);
            this.coaTree.Name = "coaTree";
            this.coaTree.SelectedImageIndex = 0;
            this.coaTree.Size = new Size(391, 383);
            this.coaTree.TabIndex = 2;
            // 
            // btnUp
            // 
            this.btnUp.Anchor = AnchorStyles.Right;
            this.btnUp.BackColor = SystemColors.Control;
            this.btnUp.Location = new Point(416, 166);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(156, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "Move UP";
            this.btnUp.TextID = 0;
            this.btnUp.TooltipText = "";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = AnchorStyles.Right;
            this.btnDown.BackColor = SystemColors.Control;
            this.btnDown.Location = new Point(416, 195);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(156, 23);
            this.btnDown.TabIndex = 4;
            this.btnDown.Text = "Move Down";
            this.btnDown.TextID = 0;
            this.btnDown.TooltipText = "";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // COAPositionDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(584, 446);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.coaTree);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new Size(480, 320);
            this.Name = "COAPositionDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Set COA item position...";
            this.ResumeLayout(false);
        }
    }

    public class COATree : TreeView
    {
        /// <summary>
        /// Maps item ID to its TreeNode. Build clears and refills it, so FindNode only sees nodes
        /// from the latest build.
        /// </summary>
        Dictionary<int, TreeNode> dictNodes = new Dictionary<int, TreeNode>();

        /// <summary>
        /// When true, AddNodes skips every item that is not a group.
        /// </summary>
        public bool onlyGroups = false;
        /// <summary>
        /// Account area filter: -1 shows all areas, and any other value skips items from other
        /// areas.
        /// </summary>
        public int AccAreaFID = -1;

        public COATree()
        {
            this.HideSelection = false;
            // AddNodes picks icons by the order they are added: 0 account, 1 account copy, 2
            // group, 3 comment, 4 counter, 5 mirror minus, 6 result, 7 mirror plus.
            this.ImageList = new ImageList();
            this.ImageList.ImageSize = new Size(16, 16);
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccount.ico")));
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountCopy.ico")));
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountGroupClosed.ico")));
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAComment.ico")));
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COACounter.ico")));
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAMirrorAccountMinus.ico")));
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAResult.ico")));
            this.ImageList.Images.Add(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAMirrorAccountPlus.ico")));
        }

        /// <summary>
        /// Rebuilds the whole tree from coa.Nodes and selects the first root node if there is one.
        /// </summary>
        public void Build(COA coa, bool expanded)
        {
            this.dictNodes.Clear();

            this.BeginUpdate();
            this.Nodes.Clear();
            AddNodes(this.Nodes, coa.Nodes, expanded);
            this.EndUpdate();

            if (this.Nodes.Count > 0)
                this.SelectedNode = this.Nodes[0];
        }

        void AddNodes(TreeNodeCollection treeNodes, DataRowList<COATreeView> itemNodes, bool expanded)
        {
            foreach (COATreeView t in itemNodes)
            {
                // A skipped item takes its whole subtree with it, because children are only added
                // under a node that was created.
                if (this.onlyGroups && t.Type != (int)COATypes.GROUP)
                    continue;

                if (this.AccAreaFID != -1 && t.AccAreaFID != this.AccAreaFID)
                    continue;

                TreeNode node = treeNodes.Add(t.Code + " - " + t.Name);
                node.Tag = t;

                // Dictionary.Add throws if two shown items share an ID.
                this.dictNodes.Add(t.ID, node);

                if (t.Type == (int)COATypes.GROUP)
                    node.ImageIndex = node.SelectedImageIndex = 2;
                else if (t.Type == (int)COATypes.ACCOUNT)
                    node.ImageIndex = node.SelectedImageIndex = 0;
                else if (t.Type == (int)COATypes.ACCOUNTALIAS)
                    node.ImageIndex = node.SelectedImageIndex = 1;
                else if (t.Type == (int)COATypes.MIRRORMINUS)
                    node.ImageIndex = node.SelectedImageIndex = 5;
                else if (t.Type == (int)COATypes.COUNTER)
                    node.ImageIndex = node.SelectedImageIndex = 4;
                else if (t.Type == (int)COATypes.RESULT)
                    node.ImageIndex = node.SelectedImageIndex = 6;
                else if (t.Type == (int)COATypes.COMMENT)
                    node.ImageIndex = node.SelectedImageIndex = 3;
                else
                    node.ImageIndex = node.SelectedImageIndex = 0;

                if (t.Nodes.Count > 0)
                    AddNodes(node.Nodes, t.Nodes, expanded);

                if (expanded)
                    node.Expand();
            }
        }

        /// <summary>
        /// Returns null for any ID that is not in the last build, including items filtered out by
        /// onlyGroups or AccAreaFID.
        /// </summary>
        public TreeNode FindNode(int id)
        {
            if (this.dictNodes.ContainsKey(id))
                return this.dictNodes[id];

            return null;
        }
    }
}
