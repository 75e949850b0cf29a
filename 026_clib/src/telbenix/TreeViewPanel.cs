/*
 * A user control shows a tree view in the left pane of a split container and puts the panel whose
 * name matches the selected node into the right pane. UpdatePanels, which runs on load, indexes
 * the panels in Panels by name. Selection events from the tree are handled here and passed on as
 * the control's own events, but not while the event locker is held. A node's Tag can hold a
 * PanelTag, which names a panel and a callback, or an EmptyTag, which holds only a callback. For
 * the forms designer, a smart-tag action list opens editors for Nodes and Panels through a context
 * object that passes dialogs and change notifications to the host's services.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace TelbeNix
{
    /// <summary>
    /// TreeViewActionList
    /// </summary>
    public class TreeViewActionList : DesignerActionList
    {
        /// <summary>
        /// Designer whose component the actions work on; EditValue receives it as the
        /// ComponentDesigner, so editors reach the component's site services through it.
        /// </summary>
        private TreeViewPanelDesigner _designer;
        /// <summary>
        /// TreeViewActionList
        /// </summary>
        /// <param name="designer">TreeViewPanelDesigner</param>
        public TreeViewActionList(TreeViewPanelDesigner designer)
            : base(designer.Component)
        {
            _designer = designer;
        }
        /// <summary>
        /// ImageList
        /// </summary>
        public ImageList ImageList
        {
            get { return ((TreeViewPanel)Component).ImageList; }
            set { TypeDescriptor.GetProperties(Component)["ImageList"].SetValue(Component, value); }
        }
        /// <summary>
        /// NodesDialog
        /// </summary>
        public void NodesDialog()
        {
            // Opens whatever UITypeEditor the type descriptor reports for the control's Nodes
            // property, and stores the result as EditorServiceContext.EditValue decides.
            EditorServiceContext.EditValue(_designer, Component, "Nodes");
        }
        /// <summary>
        /// PanelsDialog
        /// </summary>
        public void PanelsDialog()
        {
            EditorServiceContext.EditValue(_designer, Component, "Panels");
        }
        /// <summary>
        /// GetSortedActionItems
        /// </summary>
        /// <returns>DesignerActionItemCollection</returns>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            // The method items name public members of this class by string, so renaming
            // NodesDialog, PanelsDialog or ImageList breaks them; the final true also lists the
            // method items as designer verbs on the component's context menu.
            items.Add(new DesignerActionMethodItem(this, "NodesDialog", "Nodes", "PropertiesCategoryName", "Edit TreeViewPanel Nodes", true));
            items.Add(new DesignerActionMethodItem(this, "PanelsDialog", "Panels", "PropertiesCategoryName", "Edit TreeViewPanel Panels", true));
            items.Add(new DesignerActionPropertyItem("ImageList", "ImageList", "PropertiesCategoryName", "ImageList"));
            return items;
        }
    }
    /// <summary>
    /// EditorServiceContext
    /// </summary>
    internal class EditorServiceContext : IWindowsFormsEditorService, ITypeDescriptorContext, IServiceProvider
    {
        /// <summary>
        /// Designer whose Component is the object being edited and whose site supplies every
        /// service this class does not answer itself.
        /// </summary>
        private ComponentDesigner _designer;
        /// <summary>
        /// Fetched lazily by ChangeService and reused from then on.
        /// </summary>
        private IComponentChangeService _componentChangeSvc;
        /// <summary>
        /// Property under edit, reported as the context's PropertyDescriptor and named in change
        /// notifications; may stay null.
        /// </summary>
        private PropertyDescriptor _targetProperty;
        /// <summary>
        /// EditorServiceContext
        /// </summary>
        /// <param name="designer">designer</param>
        internal EditorServiceContext(ComponentDesigner designer)
        {
            // This constructor leaves _targetProperty null.
            _designer = designer;
        }
        /// <summary>
        /// EditorServiceContext
        /// </summary>
        /// <param name="designer">designer</param>
        /// <param name="prop">prop</param>
        internal EditorServiceContext(ComponentDesigner designer, PropertyDescriptor prop)
        {
            _designer = designer;
            _targetProperty = prop;
            // With no property given, the component's default property is taken only if its type
            // implements ICollection; otherwise _targetProperty stays null.
            if (prop == null)
            {
                prop = TypeDescriptor.GetDefaultProperty(designer.Component);
                if ((prop != null) && typeof(ICollection).IsAssignableFrom(prop.PropertyType))
                {
                    _targetProperty = prop;
                }
            }
        }
        /// <summary>
        /// EditorServiceContext
        /// </summary>
        /// <param name="designer">designer</param>
        /// <param name="prop">prop</param>
        /// <param name="newVerbText">newVerbText</param>
        internal EditorServiceContext(ComponentDesigner designer, PropertyDescriptor prop, string newVerbText)
            : this(designer, prop)
        {
            // The chained constructor has already chosen _targetProperty, and the verb's handler
            // OnEditItems reads it.
            _designer.Verbs.Add(new DesignerVerb(newVerbText, new EventHandler(this.OnEditItems)));
        }
        /// <summary>
        /// EditValue
        /// </summary>
        /// <param name="designer">designer</param>
        /// <param name="component">component</param>
        /// <param name="propName">propName</param>
        /// <returns>object</returns>
        public static object EditValue(ComponentDesigner designer, object component, string propName)
        {

            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(component)[propName];
            // The same object is passed to the editor both as type descriptor context and as
            // service provider, so the editor's ShowDialog and change notifications come back to
            // this class.
            var context = new EditorServiceContext(designer, descriptor);
            UITypeEditor editor = descriptor.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
            object oldValue = descriptor.GetValue(component);
            object newValue = editor.EditValue(context, context, oldValue);
            // This is a reference comparison: an editor that changes a collection in place returns
            // the same instance, and nothing is written back; only a different object goes through
            // SetValue.
            if (newValue != oldValue)
            {
                try
                {
                    descriptor.SetValue(component, newValue);
                }
                catch (CheckoutException)
                {
                }
            }
            return newValue;
        }

        private IComponentChangeService ChangeService
        {
            get
            {
                if (_componentChangeSvc == null)
                {
                    // Resolved through this object's own GetService, which asks the component's
                    // site; when there is no site the result is null and the lookup is tried again
                    // next time.
                    _componentChangeSvc = (IComponentChangeService)((IServiceProvider)this).GetService(typeof(IComponentChangeService));
                }
                return _componentChangeSvc;
            }
        }
        IContainer ITypeDescriptorContext.Container
        {
            get
            {
                // An unsited component has no container, so the context reports null.
                if (_designer.Component.Site != null)
                {
                    return _designer.Component.Site.Container;
                }
                return null;
            }
        }
        void ITypeDescriptorContext.OnComponentChanged()
        {
            // The member is named, but old and new values are passed as null.
            this.ChangeService.OnComponentChanged(_designer.Component, _targetProperty, null, null);
        }
        bool ITypeDescriptorContext.OnComponentChanging()
        {
            try
            {
                // Returns false only when the change service throws the shared
                // CheckoutException.Canceled instance, which tells the editor to abandon the edit;
                // any other checkout failure propagates.
                this.ChangeService.OnComponentChanging(_designer.Component, _targetProperty);
            }
            catch (CheckoutException exception)
            {
                if (exception == CheckoutException.Canceled)
                {
                    return false;
                }
                throw;
            }
            return true;
        }
        object ITypeDescriptorContext.Instance
        {
            get
            {
                return _designer.Component;
            }
        }
        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get
            {
                return _targetProperty;
            }
        }
        object IServiceProvider.GetService(Type serviceType)
        {
            // This object answers for itself as both context and IWindowsFormsEditorService, so
            // editors reach ShowDialog below; other services come from the site, or null when
            // unsited.
            if ((serviceType == typeof(ITypeDescriptorContext)) || (serviceType == typeof(IWindowsFormsEditorService)))
            {
                return this;
            }
            if (_designer.Component.Site != null)
            {
                return _designer.Component.Site.GetService(serviceType);
            }
            return null;
        }
        /// <summary>
        /// Drop-down requests are ignored, so only editors that open a modal dialog can work
        /// through this context.
        /// </summary>
        void IWindowsFormsEditorService.CloseDropDown()
        {
        }
        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
        }

        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            // The host's IUIService shows the dialog when it is available; otherwise the dialog
            // opens modally, with the component as owner if it is an IWin32Window, else with no
            // owner.
            IUIService uiservice = (IUIService)((IServiceProvider)this).GetService(typeof(IUIService));
            if (uiservice != null)
            {
                return uiservice.ShowDialog(dialog);
            }
            return dialog.ShowDialog(_designer.Component as IWin32Window);
        }

        private void OnEditItems(object sender, EventArgs e)
        {
            // Edits the current collection instance in place and discards the editor's result;
            // returns without doing anything when the value is null or its editor is not a
            // CollectionEditor.
            object instance = _targetProperty.GetValue(_designer.Component);
            if (instance == null)
            {
                return;
            }
            CollectionEditor editor = TypeDescriptor.GetEditor(instance, typeof(UITypeEditor)) as CollectionEditor;
            if (editor != null)
            {
                editor.EditValue(this, this, instance);
            }
        }
    }
    /// <summary>
    /// NativeMethods
    /// </summary>
    internal class NativeMethods
    {
        /// <summary>
        /// Each overload binds the same user32 SendMessage and differs only in how wParam and
        /// lParam are marshalled: as pointers, integers, a string buffer, or a hit-test structure
        /// copied in and back out.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, string lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, [In, Out] TV_HITTESTINFO lParam);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 1)] // Pack 1 is important!
        public class TV_HITTESTINFO
        {
            /// <summary>
            /// Fields are laid out in declaration order; the caller fills the point, and flags and
            /// hItem hold the result after the call.
            /// </summary>
            public int pt_x = 0;
            public int pt_y = 0;
            public int flags = 0;
            public int hItem = 0;
        }
    }
    /// <summary>
    /// TreeViewPanel
    /// </summary>
    [Designer(typeof(TreeViewPanelDesigner))]
    public class TreeViewPanel : UserControl
    {
        /// <summary>
        /// BeforeSelectedChanged
        /// </summary>
        public event TreeViewCancelEventHandler BeforeSelectedChanged;
        /// <summary>
        /// BeforeCollapsed
        /// </summary>
        public event TreeViewCancelEventHandler BeforeCollapsed;
        /// <summary>
        /// BeforeExpanded
        /// </summary>
        public event TreeViewCancelEventHandler BeforeExpanded;

        /// <summary>
        /// AfterSelectedChanged
        /// </summary>
        public event TreeViewEventHandler AfterSelectedChanged;

        /// <summary>
        /// AfterExpanded
        /// </summary>
        public event TreeViewEventHandler AfterExpanded;

        /// <summary>
        /// Source list serialized by the designer. UpdatePanels copies it into dictPanels, so a
        /// panel added here later is not found on selection until UpdatePanels runs again.
        /// </summary>
        private List<ScrollableControl> listPanel = new List<ScrollableControl>();
        /// <summary>
        /// Panels
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ScrollableControl> Panels
        {
            get { return listPanel; }
        }

        /// <summary>
        /// Name index used by the select handler; when two panels share a name, the one added later
        /// replaces the earlier.
        /// </summary>
        private Dictionary<string, ScrollableControl> dictPanels = new Dictionary<string, ScrollableControl>();
        /// <summary>
        /// Nodes
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeNodeCollection Nodes
        {
            get { return treeView.Nodes; }
        }
        /// <summary>
        /// SelectedNode
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeNode SelectedNode
        {
            get { return treeView.SelectedNode; }
            set { treeView.SelectedNode = value; }
        }
        /// <summary>
        /// SelectedName
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedName
        {
            // Null when nothing is selected. Setting a name that no node has clears the selection,
            // because FindNode returns null.
            get { return this.SelectedNode?.Name; }
            set { treeView.SelectedNode = FindNode(value); }
        }
        /// <summary>
        /// SelectedPanel
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollableControl SelectedPanel
        {
            // Changed only when the AfterSelect handler shows a panel.
            get { return selectedPanel; }
            set
            {
                // Setting does not show the panel directly: it selects the node with the panel's
                // name and relies on AfterSelect, and it does nothing when no node has that name.
                if (value == null)
                {
                    this.SelectedNode = null;
                }
                else
                {
                    Select(value.Name);
                }
            }

        }
        /// <summary>
        /// Panel hosted in the right pane now; SetPanel also compares against it to skip
        /// reselecting the same panel.
        /// </summary>
        private ScrollableControl selectedPanel = null;
        /// <summary>
        /// ImageList
        /// </summary>
        public ImageList ImageList
        {
            get { return treeView.ImageList; }
        }

        /// <summary>
        /// Held during SuspendLayout/ResumeLayout and while an EmptyTag callback runs; while it is
        /// locked, the select handlers neither switch panels nor raise events.
        /// </summary>
        private IxtaVik.TzEventLocker locker = new IxtaVik.TzEventLocker(true);
        /// <summary>
        /// TreeViewPanel
        /// </summary>
        public TreeViewPanel()
        {
            InitializeComponent();
            // Handlers are attached after InitializeComponent because that is where treeView is
            // created.
            treeView.BeforeSelect += new TreeViewCancelEventHandler(treeView_BeforeSelect);
            treeView.BeforeCollapse += new TreeViewCancelEventHandler(treeView_BeforeCollapse);
            treeView.BeforeExpand += new TreeViewCancelEventHandler(treeView_BeforeExpand);
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            treeView.AfterExpand += new TreeViewEventHandler(treeView_AfterExpand);
        }

        /// <summary>
        /// SplitterDistance
        /// </summary>
        public int SplitterDistance
        {
            get { return splitContainer.SplitterDistance; }
            set { splitContainer.SplitterDistance = value; }
        }
        /// <summary>
        /// SplitContainer
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SplitContainer SplitContainer
        {
            get { return splitContainer; }
        }
        /// <summary>
        /// PanelSize
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size PanelSize
        {
            // Client area of the right pane; placeholder panels made in design mode take this
            // size.
            get { return splitContainer.Panel2.ClientSize; }
        }
        /// <summary>
        /// NodeFont
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Font NodeFont
        {
            get { return treeView.Font; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Indexes panels and expands the tree before base.OnLoad raises Load, so Load handlers
            // can already select by name.
            UpdatePanels();
            base.OnLoad(e);
        }
        /// <summary>
        /// AddPanel
        /// </summary>
        /// <param name="panel">panel</param>
        private void AddPanel(ScrollableControl panel)
        {
            // Replaces the entry for a name that is already indexed, so the panel listed later
            // wins.
            if (dictPanels.ContainsKey(panel.Name))
            {
                ScrollableControl oldPanel = dictPanels[panel.Name];
                dictPanels[panel.Name] = panel;
            }
            else
                dictPanels.Add(panel.Name, panel);
            // Only in the designer do panels draw their name, so an empty page can still be
            // identified.
            if (this.DesignMode)
                panel.Paint += new PaintEventHandler(panel_Paint);
        }
        /// <summary>
        /// SetPanel
        /// </summary>
        /// <param name="panel">panel</param>
        private void SetPanel(ScrollableControl panel)
        {
            // Reselecting the panel already shown returns early, so it is not removed and added
            // back to the pane.
            if (selectedPanel == panel)
                return;
            // The previous panel is only removed from the pane, not disposed, so it can be shown
            // again later.
            if (selectedPanel != null)
                splitContainer.Panel2.Controls.Remove(selectedPanel);
            selectedPanel = panel;
            // A null panel leaves the right pane empty.
            if (selectedPanel != null)
            {
                selectedPanel.Location = Point.Empty;
                selectedPanel.Size = splitContainer.Panel2.ClientSize;
                // Placed at the origin and sized to the pane first, then docked to fill it, so it
                // follows later resizes of the pane.
                selectedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                selectedPanel.TabStop = false;
                selectedPanel.TabIndex = 0;
                splitContainer.Panel2.Controls.Add(selectedPanel);
            }
        }

        /// <summary>
        /// FindNode
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="nodes">nodes</param>
        /// <returns>node</returns>
        private TreeNode FindNode(string name, TreeNodeCollection nodes)
        {

            // Depth-first in pre-order with an exact, case-sensitive comparison; a parent is
            // tested before its children and earlier siblings before later ones. Example: with A
            // (children B, C) and D at the root, FindNode("C") visits A, B, C and stops.
            foreach (TreeNode node in nodes)
            {
                if (node.Name == name)
                    return node;
                if (node.Nodes.Count > 0)
                {
                    var node0 = FindNode(name, node.Nodes);
                    if (node0 != null)
                        return node0;
                }

            }
            return null;
        }
        /// <summary>
        /// FindNodes
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="nodes">nodes</param>
        /// <param name="list">list</param>
        private void FindNodes(string name, TreeNodeCollection nodes, List<TreeNode> list)
        {
            foreach (TreeNode node in nodes)
            {
                // Substring match, case-sensitive, collecting every hit in pre-order; an empty
                // name matches every node.
                if (node.Name.Contains(name))
                    list.Add(node);
                if (node.Nodes.Count > 0)
                {
                    FindNodes(name, node.Nodes, list);
                }
            }
        }

        /// <summary>
        /// TreeVisibility
        /// </summary>
        public void TreeVisibility(bool visible)
        {
            // Collapsing the left pane lets the right pane take the whole width.
            splitContainer.Panel1Collapsed = !visible;
        }
        /// <summary>
        /// UpdatePanels
        /// </summary>
        public void UpdatePanels()
        {
            // Runs from OnLoad and can be called again after Panels changes; every call also
            // expands the whole tree.
            foreach (ScrollableControl panel in listPanel)
                AddPanel(panel);
            ExpandAll();
        }

        /// <summary>
        /// ExpandAll
        /// </summary>
        public void ExpandAll()
        {
            treeView.ExpandAll();
        }

        /// <summary>
        /// CollapseAll
        /// </summary>
        public void CollapseAll()
        {
            treeView.CollapseAll();
        }
        /// <summary>
        /// GetHitTest
        /// </summary>
        /// <param name="point">point</param>
        /// <returns>bool</returns>
        public bool GetHitTest(System.Drawing.Point point)
        {
            TreeNode node = treeView.GetNodeAt(point);
            // The same point is tested against the tree's nodes and the splitter rectangle, with
            // no conversion between the tree's and the split container's coordinates.
            return (node != null) || splitContainer.SplitterRectangle.Contains(point);
        }
        /// <summary>
        /// FindNode
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>node</returns>
        public TreeNode FindNode(string name)
        {
            return FindNode(name, treeView.Nodes);
        }
        /// <summary>
        /// FindNodes
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>list</returns>
        public List<TreeNode> FindNodes(string name)
        {
            List<TreeNode> list = new List<TreeNode>();
            FindNodes(name, treeView.Nodes, list);
            return list;
        }

        /// <summary>
        /// Select
        /// </summary>
        /// <param name="name">name</param>
        public bool Select(string name)
        {
            // A name that no node has returns false and leaves the selection alone; a match goes
            // through SelectedNode, so the tree's select events fire and AfterSelect shows the
            // panel.
            TreeNode node = FindNode(name);
            if (node == null)
                return false;
            this.SelectedNode = node;
            return true;
        }
        /// <summary>
        /// SelectFirst
        /// </summary>
        public void SelectFirst()
        {
            // Clearing the selection first makes the following assignment a real change, even when
            // the first node was already selected.
            treeView.SelectedNode = null;
            if (treeView.Nodes.Count > 0)
                treeView.SelectedNode = treeView.Nodes[0];
        }


        /// <summary>
        /// LocalizeNode
        /// </summary>
        /// <param name="name">node name</param>
        /// <param name="stringID">stringID</param>
        /// <param name="text">default text or tooltip</param>
        public void LocalizeNode(string name, int stringID, string text)
        {
            // A non-positive id skips the lookup, and the default text serves as both caption and
            // tooltip.
            if (stringID <= 0)
            {
                LocalizeNode(name, text, text);
                return;
            }
            // The localization object is built from the id and the default text; its Text and
            // ToolTipText are used, and it is disposed at once.
            using (IxtaVik.TzLocalizationString lt = new IxtaVik.TzLocalizationString(stringID, text))
                LocalizeNode(name, lt.Text, lt.ToolTipText);
        }
        /// <summary>
        /// LocalizeNode
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="text">text</param>
        /// <param name="tooltip">tooltip</param>
        public void LocalizeNode(string name, string text, string tooltip = null)
        {
            // Names that no node has are ignored without error.
            TreeNode node = FindNode(name);
            if (node != null)
            {
                node.Text = text;
                // Only null falls back to the caption; an empty tooltip string is kept as given.
                node.ToolTipText = tooltip ?? text;
            }
        }
        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="name">name</param>
        public void Remove(string name)
        {
            TreeNode node = FindNode(name);
            if (node != null)
            {
                // Removes the node and its whole subtree from the tree, then drops the first panel
                // in Panels with the same name.
                node.Remove();
                foreach (ScrollableControl panel in Panels)
                    if (panel.Name == name)
                    {
                        this.Panels.Remove(panel);
                        // The break also ends the foreach before it would go on over a list that
                        // has just been changed.
                        break;
                    }
            }
        }

        /// <summary>
        /// SuspendLayout
        /// </summary>
        public new void SuspendLayout()
        {
            // This hides the base method rather than overriding it, so only calls made through a
            // TreeViewPanel reference take the lock.
            base.SuspendLayout();
            locker.Lock();
        }
        /// <summary>
        /// ResumeLayout
        /// </summary>
        /// <param name="performLayout">performLayout</param>
        public new void ResumeLayout(bool performLayout = false)
        {
            // The lock is released in reverse order. The default false means the parameterless
            // call ResumeLayout() on this class does not perform layout, unlike the base method.
            locker.Unlock();
            base.ResumeLayout(performLayout);
        }
        /// <summary>
        /// SetTreePadding
        /// </summary>
        /// <param name="padding">padding</param>
        public void SetTreePadding(Padding padding)
        {
            // Padding sits between the left pane's edge and the docked tree.
            splitContainer.Panel1.Padding = padding;
        }
        /// <summary>
        /// panel_Paint
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            // Attached only in design mode. Placeholder panels made by AfterSelect have Tag set to
            // true, so they are drawn in red with a prefix; panels with a null Tag show their name
            // in gray, centered at the bottom of panel.Bounds.
            ScrollableControl panel = sender as ScrollableControl;
            Brush b = System.Drawing.Brushes.Gray;
            string text = panel.Name;
            if (panel.Tag != null)
            {
                b = System.Drawing.Brushes.Red;
                text = "TODO: " + text;
            }
            StringFormat s = new StringFormat();
            s.Alignment = StringAlignment.Center;
            s.LineAlignment = StringAlignment.Far;
            e.Graphics.DrawString(text, new System.Drawing.Font(System.Drawing.SystemFonts.CaptionFont, System.Drawing.FontStyle.Bold), b, panel.Bounds, s);
        }

        /// <summary>
        /// treeView_BeforeSelect
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs args)
        {
            // While locked, subscribers cannot cancel the selection and are not told about it.
            if (locker.Locked)
                return;
            if (this.BeforeSelectedChanged != null)
            {
                this.BeforeSelectedChanged(this, args);
            }
        }
        /// <summary>
        /// treeView_AfterSelect
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs args)
        {
            if (locker.Locked)
                return;
            try
            {
                // The node is null when the selection was cleared; the finally block still raises
                // the event.
                var node = args.Node;
                if (node != null)
                {
                    // A PanelTag takes priority over lookup by name: its panel is shown (a null
                    // panel empties the pane), its handler runs, and the finally block still
                    // raises AfterSelectedChanged.
                    if (node.Tag != null && node.Tag is PanelTag)
                    {
                        PanelTag panelTag = node.Tag as PanelTag;
                        this.SetPanel(panelTag.panel);
                        panelTag.Run();
                        return;
                    }
                    // At run time, a node with no panel of its own passes control to its first
                    // child, repeatedly, until a node with a panel or a leaf is reached. From here
                    // on, node is that descendant, and the EmptyTag check below reads the
                    // descendant's Tag.
                    while (!this.DesignMode && node.Nodes.Count > 0 && !dictPanels.ContainsKey(node.Name))
                        node = node.Nodes[0];
                    // In design mode the walk is skipped and each node gets its own page. A
                    // missing page becomes a placeholder named after the node, sized to the pane,
                    // marked by Tag for red painting, and indexed, but not added to Panels; at run
                    // time a missing page leaves the pane empty.
                    if (dictPanels.ContainsKey(node.Name))
                        SetPanel(dictPanels[node.Name]);
                    else
                    {
                        Panel panel = null;
                        if (this.DesignMode)
                        {
                            panel = new Panel();
                            panel.Size = this.PanelSize;
                            panel.Name = node.Name;
                            panel.Tag = true;
                            AddPanel(panel);
                        }
                        SetPanel(panel);
                    }
                    if (node.Tag != null && node.Tag is EmptyTag)
                    {
                        // The callback runs with the lock held, so selection changes it makes do
                        // not re-enter this handler; the finally block releases the lock even if
                        // the callback throws.
                        locker.Lock();
                        try
                        {
                            (node.Tag as EmptyTag).Run();
                        }
                        finally
                        {
                            locker.Unlock();
                        }
                    }
                }
            }
            finally
            {
                // Raised in a finally block, so subscribers hear about the selection even after
                // the PanelTag early return or an exception above; args still names the node the
                // tree selected, not the descendant whose panel is shown.
                if (this.AfterSelectedChanged != null)
                {
                    this.AfterSelectedChanged(this, args);
                }
            }
        }
        /// <summary>
        /// treeView_BeforeCollapse
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void treeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Expand and collapse events ignore the locker; the same args object is passed on, so
            // a subscriber that sets Cancel stops the tree.
            if (this.BeforeCollapsed != null)
                this.BeforeCollapsed(this, e);
        }
        /// <summary>
        /// treeView_BeforeExpand
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (this.BeforeExpanded != null)
                this.BeforeExpanded(this, e);
        }
        /// <summary>
        /// treeView_AfterExpand
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (this.AfterExpanded != null)
                this.AfterExpanded(this, e);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView = new System.Windows.Forms.TreeView();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(140, 320);
            this.treeView.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            this.splitContainer.Size = new System.Drawing.Size(400, 320);
            this.splitContainer.SplitterDistance = 140;
            this.splitContainer.TabIndex = 1;
            // 
            // TreeViewPanel
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "TreeViewPanel";
            this.Size = new System.Drawing.Size(400, 320);
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.SplitContainer splitContainer;
    }
    /// <summary>
    /// PanelTag
    /// </summary>
    public class PanelTag
    {
        /// <summary>
        /// panel
        /// </summary>
        public readonly ScrollableControl panel;
        /// <summary>
        /// handler
        /// </summary>
        public Action<object> handler;
        /// <summary>
        /// obj
        /// </summary>
        public object obj;
        /// <summary>
        /// PanelTag
        /// </summary>
        /// <param name="panel">panel</param>
        /// <param name="handler">handler</param>
        /// <param name="obj">obj</param>
        public PanelTag(ScrollableControl panel, Action<object> handler = null, object obj = null)
        {
            // The panel may be null, in which case the select handler empties the right pane.
            this.panel = panel;
            this.handler = handler;
            this.obj = obj;
        }
        /// <summary>
        /// Run
        /// </summary>
        public void Run()
        {
            // The handler receives obj as given; a null handler makes this a no-op.
            if (handler != null)
                handler(obj);
        }
        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // The tag's text is the panel's name, or an empty string when there is no panel.
            if (panel != null)
                return panel.Name;
            return "";
        }
    }
    /// <summary>
    /// EmptyTag
    /// </summary>
    public class EmptyTag
    {
        /// <summary>
        /// handler
        /// </summary>
        public readonly Action handler;
        /// <summary>
        /// objHandler
        /// </summary>
        public readonly Action<object> objHandler;
        /// <summary>
        /// obj
        /// </summary>
        public readonly object obj;
        /// <summary>
        /// EmptyTag
        /// </summary>
        /// <param name="handler">handler</param>
        public EmptyTag(Action handler)
        {
            // Each constructor fills one of the two handler fields and leaves the other null.
            this.handler = handler;
        }
        /// <summary>
        /// EmptyTag
        /// </summary>
        /// <param name="objHandler">objHandler</param>
        /// <param name="obj">obj</param>
        public EmptyTag(Action<object> objHandler, object obj)
        {
            this.objHandler = objHandler;
            this.obj = obj;
        }
        /// <summary>
        /// Run
        /// </summary>
        public void Run()
        {
            // The parameterless handler takes priority; when both are null, nothing runs.
            if (handler != null)
                handler();
            else if (objHandler != null)
                objHandler(obj);
        }
    }
}
