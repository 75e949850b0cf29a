/*
 * Docks up to four bar containers along the top, left, right and bottom edges of a parent control
 * and keeps them laid out as the parent resizes. Assigning a container or the Parent adds the
 * containers to the parent's controls, docks them, and hooks the parent's Resize and the schema
 * change event. Changing Parent first detaches everything from the old parent. Bars and the menu
 * bar are routed to the container whose edge matches their Position. Any container's resize is
 * passed on through this manager's Resize event, and GetBarFromPoints maps a dragged rectangle to
 * the edge it should dock to.
 */
#region ================== Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace PelriDor
{
	[Designer(typeof(BarManagerDisigner))]
	public class UIBarManager : Component
	{
		#region ================== Variables

		/// <summary>
		/// The control the containers are added to and docked in; while it is null, InitializeAll
		/// does nothing.
		/// </summary>
		private Control m_parent;
		private UIMenuBar m_menu;
		private UIStatusBar m_statusBar;
		private UIBarContainer m_topContainer;
		private UIBarContainer m_leftContainer;
		private UIBarContainer m_rightContainer;
		private UIBarContainer m_bottomContainer;
		/// <summary>
		/// Base for the container names built in the Name setter.
		/// </summary>
		private string m_name;

		#endregion

		#region ================== Declaration

		/// <summary>
		/// Raised with the resized container as sender whenever any container resizes outside
		/// UpdateControl's own layout pass, which detaches the handler while it moves the
		/// containers.
		/// </summary>
		public event EventHandler Resize;
		private System.ComponentModel.Container components = null;
		#endregion

		#region ================== Constructors

		public UIBarManager()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Parent's setter already runs InitializeAll; the repeated call only re-hooks the schema
		/// and parent Resize events, whose handlers are removed before being added so they are not
		/// doubled.
		/// </summary>
		public UIBarManager(Control parent)
		{
			InitializeComponent();
			Parent = parent;
			InitializeAll();
		}
		public UIBarManager(IContainer container)
		{
			// Registers with the designer's container so this manager is disposed along with it.
			container.Add(this);
			InitializeComponent();
		}

		#endregion

		#region ================== Methods

		/// <summary>
		/// Each container setter stores the container, points its BarManager back at this manager
		/// and reruns InitializeAll, which docks it into Parent if one is set.
		/// </summary>
		public UIBarContainer TopContainer
		{
			get
			{
				return m_topContainer;
			}
			set
			{
				m_topContainer = value;
				m_topContainer.BarManager = this;
				InitializeAll();
			}
		}

		public UIBarContainer LeftContainer
		{
			get
			{
				return m_leftContainer;
			}
			set
			{
				m_leftContainer = value;
				m_leftContainer.BarManager = this;
				InitializeAll();
			}

		}

		public UIBarContainer RightContainer
		{
			get
			{
				return m_rightContainer;
			}
			set
			{
				m_rightContainer = value;
				m_rightContainer.BarManager = this;
				InitializeAll();
			}
		}

		public UIBarContainer BottomContainer
		{
			get
			{
				return m_bottomContainer;
			}
			set
			{
				m_bottomContainer = value;
				m_bottomContainer.BarManager = this;
				InitializeAll();
			}
		}

		[Browsable(false)]
		public UIMenuBar Menu
		{

			get
			{
				return m_menu;
			}
		}

		[Browsable(false)]
		public UIStatusBar StatusBar
		{
			get
			{
				return m_statusBar;
			}
		}

		/// <summary>
		/// Setting the same parent again does nothing. A different parent first has the containers
		/// and events detached from the old one and is then attached. Assigning null leaves
		/// everything detached.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public Control Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				if (m_parent != null)
				{
					if (m_parent.Equals(value))
						return;
					DeInitializeAll();
				}

				m_parent = value;
				InitializeAll();

			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			// Only containers already assigned are renamed, e.g. Name "bars" gives
			// "bars_topContainer"; containers assigned later keep their own names.
			set
			{
				m_name = value;

				if (m_topContainer != null)
					m_topContainer.Name = Name + "_topContainer";

				if (m_leftContainer != null)
					m_leftContainer.Name = Name + "_leftContainer";

				if (m_rightContainer != null)
					m_rightContainer.Name = Name + "_rightContainer";

				if (m_bottomContainer != null)
					m_bottomContainer.Name = Name + "_bottomContainer";
			}
		}

		private void SetEvents(bool flag)
		{

		}

		private void InvokeResizing(Object sender, EventArgs args)
		{
			if (Resize != null)
			{
				Resize(sender, args);
			}
		}

		/// <summary>
		/// Edges are checked in the order top, left, bottom, right and the first match wins, so a
		/// rectangle near two edges docks to the earlier one. Container bounds are relative to the
		/// form, so the form's Left and Top are added before comparing them with the rectangle's
		/// screen X and Y. dockLine receives the container's highest dock line, or 0 for bottom and
		/// None.
		/// </summary>
		public UIBarPosition GetBarFromPoints(Rectangle frmRectangle, out int dockLine)
		{
			// The form is found only through TopContainer; without one, no position is ever
			// reported.
			Form f = TopContainer != null ? TopContainer.FindForm() : null;
			if (f == null)
			{
				dockLine = 0;
				return UIBarPosition.None;
			}
			if (TopContainer != null)
			{
				// E.g. a container Bottom of 50 in a form at Top 100 means any rectangle whose Y
				// is at most 150 docks top.
				if (TopContainer.Bottom + f.Top >= frmRectangle.Y)
				{
					dockLine = TopContainer.GetMaxDockLine(null);
					return UIBarPosition.Top;
				}
			}
			if (LeftContainer != null)
			{
				if (LeftContainer.Right + f.Left >= frmRectangle.X)
				{
					dockLine = LeftContainer.GetMaxDockLine(null);
					return UIBarPosition.Left;
				}
			}

			if (BottomContainer != null)
			{
				if (BottomContainer.Top + f.Top <= frmRectangle.Y)
				{
					dockLine = 0;
					return UIBarPosition.Bottom;
				}
			}

			if (RightContainer != null)
			{
				// Half the rectangle's width is subtracted, so it docks right once its middle
				// reaches the container's left edge: Left 700, form Left 100 and width 200 give a
				// threshold X of 700.
				if (RightContainer.Left - (frmRectangle.Width / 2) + f.Left <= frmRectangle.X)
				{
					dockLine = RightContainer.GetMaxDockLine(null);
					return UIBarPosition.Right;
				}
			}


			dockLine = 0;
			return UIBarPosition.None;
		}

		/// <summary>
		/// Places, sizes and docks each assigned container in Parent, then runs UpdateControl and
		/// hooks the schema and parent Resize events. Returns at once when there is no parent.
		/// </summary>
		private void InitializeAll()
		{
			if (m_parent == null)
				return;

			if (TopContainer != null)
			{
				m_topContainer.Location = new Point(0, 0);
				// A container starts with zero depth across its edge; DockLineHeight is 25 for top
				// and bottom and 35 for the sides.
				m_topContainer.Size = new Size(m_parent.Width, 0);
				m_topContainer.DockLineHeight = 25;
				m_parent.Controls.Add(m_topContainer);
				m_topContainer.Dock = DockStyle.Top;
				// WinForms docks controls from the back of the z-order first, so sending each
				// container back lets it take the outer edge ahead of the parent's other controls;
				// containers sent back later dock before earlier ones.
				m_topContainer.SendToBack();
				TopContainer.Resize += new EventHandler(InvokeResizing);
			}

			if (LeftContainer != null)
			{
				m_leftContainer.Location = new Point(0, 0);
				m_leftContainer.Size = new Size(0, m_parent.Height);
				m_leftContainer.DockLineHeight = 35;
				m_parent.Controls.Add(m_leftContainer);
				m_leftContainer.Dock = DockStyle.Left;
				m_leftContainer.SendToBack();
				LeftContainer.Resize += new EventHandler(InvokeResizing);
			}

			if (RightContainer != null)
			{
				m_rightContainer.Location = new Point(m_parent.Width, 0);
				m_rightContainer.Size = new Size(0, m_parent.Height);
				m_rightContainer.DockLineHeight = 35;
				m_parent.Controls.Add(m_rightContainer);
				m_rightContainer.Dock = DockStyle.Right;
				m_rightContainer.SendToBack();
				RightContainer.Resize += new EventHandler(InvokeResizing);
			}

			if (BottomContainer != null)
			{
				m_bottomContainer.Location = new Point(0, m_parent.Height);
				m_bottomContainer.Size = new Size(m_parent.Width, 0);
				m_bottomContainer.DockLineHeight = 25;
				m_parent.Controls.Add(m_bottomContainer);
				m_bottomContainer.Dock = DockStyle.Bottom;
				m_bottomContainer.SendToBack();
				BottomContainer.Resize += new EventHandler(InvokeResizing);
			}

			UpdateControl();

			// Removing before adding keeps repeated calls from registering these handlers twice.
			UISchema.SchemaChanged -= UISchema_SchemaChanged;
			UISchema.SchemaChanged += UISchema_SchemaChanged;
			m_parent.Resize -= new EventHandler(m_parent_SizeChanged);
			m_parent.Resize += new EventHandler(m_parent_SizeChanged);
		}

		/// <summary>
		/// Reverses InitializeAll for the current parent by unhooking events and removing the
		/// containers from its Controls, without disposing them. The schema handler is removed even
		/// when there is no parent.
		/// </summary>
		private void DeInitializeAll()
		{
			UISchema.SchemaChanged -= UISchema_SchemaChanged;
			if (m_parent == null)
				return;

			if (TopContainer != null)
			{
				TopContainer.Resize -= new EventHandler(InvokeResizing);
				if (m_parent.Controls.Contains(TopContainer))
					m_parent.Controls.Remove(TopContainer);
			}

			if (LeftContainer != null)
			{
				LeftContainer.Resize -= new EventHandler(InvokeResizing);
				m_parent.Controls.Remove(LeftContainer);
			}

			if (RightContainer != null)
			{
				RightContainer.Resize -= new EventHandler(InvokeResizing);
				m_parent.Controls.Remove(RightContainer);
			}

			if (BottomContainer != null)
			{
				BottomContainer.Resize -= new EventHandler(InvokeResizing);
				m_parent.Controls.Remove(BottomContainer);
			}
			m_parent.Resize -= new EventHandler(m_parent_SizeChanged);
		}

		private UIBarContainer GetBarContainerFromParent(UIBarPosition barPos)
		{
			if (m_parent == null)
				return null;

			for (int i = 0; i < m_parent.Controls.Count; i++)
			{
				if (m_parent.Controls[i].GetType().Equals(typeof(UIBarContainer)))
					if ((m_parent.Controls[i] as UIBarContainer).Position == barPos)
						if ((m_parent.Controls[i] as UIBarContainer).BarManager != null)
							if ((m_parent.Controls[i] as UIBarContainer).BarManager.Equals(this))
								return (m_parent.Controls[i] as UIBarContainer);
			}

			return null;
		}

		/// <summary>
		/// Replaces any status bar; passing the one already held does nothing.
		/// </summary>
		public void SetStatusBar(UIStatusBar bar)
		{
			if (m_statusBar != null)
				if (m_statusBar.Equals(bar))
					return;

			m_statusBar = bar;
		}

		public void RemoveStatusBar()
		{
			m_statusBar = null;
		}

		/// <summary>
		/// Passing the menu already held does nothing; while a different one is set this throws, so
		/// RemoveMenuBar must be called first.
		/// </summary>
		public void SetMenuBar(UIMenuBar bar)
		{
			if (m_menu != null)
				if (m_menu.Equals(bar))
					return;

			if (m_menu != null)
				throw (new ArgumentException("Only one menu bar can be added to bar manager"));

			m_menu = bar;
		}

		public void RemoveMenuBar()
		{
			m_menu = null;
		}

		/// <summary>
		/// Puts the bar into the container for its Position, which must already be assigned. Any
		/// other Position, such as None, adds nothing.
		/// </summary>
		public void AddBar(UIBarBase bar)
		{

			switch (bar.Position)
			{
				case UIBarPosition.Left:
					LeftContainer.Items.Add(bar);
					break;
				case UIBarPosition.Right:
					RightContainer.Items.Add(bar);
					break;
				case UIBarPosition.Top:
					TopContainer.Items.Add(bar);
					break;
				case UIBarPosition.Bottom:
					BottomContainer.Items.Add(bar);
					break;
			}
		}

		public void RemoveBar(UIBarBase bar)
		{
			switch (bar.Position)
			{
				case UIBarPosition.Left:
					LeftContainer.Items.Remove(bar);
					break;
				case UIBarPosition.Right:
					RightContainer.Items.Remove(bar);
					break;
				case UIBarPosition.Top:
					TopContainer.Items.Remove(bar);
					break;
				case UIBarPosition.Bottom:
					BottomContainer.Items.Remove(bar);
					break;
			}
		}

		/// <summary>
		/// Moves the stored menu to position before adding it, so m_menu must already be set
		/// through SetMenuBar or AddMenu().
		/// </summary>
		public void AddMenu(UIBarPosition position)
		{
			m_menu.Position = position;

			switch (m_menu.Position)
			{
				case UIBarPosition.Left:
					LeftContainer.Items.Add(m_menu);
					break;
				case UIBarPosition.Right:
					RightContainer.Items.Add(m_menu);
					break;
				case UIBarPosition.Top:
					TopContainer.Items.Add(m_menu);
					break;
				case UIBarPosition.Bottom:
					BottomContainer.Items.Add(m_menu);
					break;
			}
		}

		/// <summary>
		/// Creates a default menu named "MenuBar" when none is held, then adds it at its current
		/// Position.
		/// </summary>
		public void AddMenu()
		{
			if (m_menu == null)
			{
				m_menu = new UIMenuBar();
				m_menu.Name = "MenuBar";
			}

			switch (m_menu.Position)
			{
				case UIBarPosition.Left:
					LeftContainer.Items.Add(m_menu);
					break;
				case UIBarPosition.Right:
					RightContainer.Items.Add(m_menu);
					break;
				case UIBarPosition.Top:
					TopContainer.Items.Add(m_menu);
					break;
				case UIBarPosition.Bottom:
					BottomContainer.Items.Add(m_menu);
					break;
			}
		}

		/// <summary>
		/// Searches the container matching the menu's current Position, so it finds the menu only
		/// if Position is unchanged since it was added.
		/// </summary>
		public void RemoveMenu()
		{
			switch (m_menu.Position)
			{
				case UIBarPosition.Left:
					LeftContainer.Items.Remove(m_menu);
					break;
				case UIBarPosition.Right:
					RightContainer.Items.Remove(m_menu);
					break;
				case UIBarPosition.Top:
					TopContainer.Items.Remove(m_menu);
					break;
				case UIBarPosition.Bottom:
					BottomContainer.Items.Remove(m_menu);
					break;
			}
		}

		/// <summary>
		/// Lays out the containers by hand: top at the origin across the full width, bottom against
		/// the client bottom, and the sides between them. Before each container is moved, its
		/// Resize handler is detached and BeginUpdate is called. EndUpdate and the handler are
		/// restored afterwards, so this pass raises no Resize to listeners. Expects Parent to be
		/// set.
		/// </summary>
		public void UpdateControl()
		{
			SetEvents(false);

			if (TopContainer != null)
			{
				TopContainer.Resize -= new EventHandler(InvokeResizing);
				TopContainer.BeginUpdate();

				TopContainer.Location = new Point(0, 0);
				TopContainer.Width = m_parent.Width;
			}

			if (BottomContainer != null)
			{
				BottomContainer.Resize -= new EventHandler(InvokeResizing);
				BottomContainer.BeginUpdate();

				BottomContainer.Location = new Point(0, m_parent.ClientRectangle.Bottom - BottomContainer.Height);
				BottomContainer.Width = m_parent.Width;

			}

			if (LeftContainer != null)
			{
				LeftContainer.Resize -= new EventHandler(InvokeResizing);
				LeftContainer.BeginUpdate();

				// Side containers start at the top container's bottom and fill the height left by
				// top and bottom: a parent height of 400 with top 50 and bottom 25 gives a height
				// of 325 starting at y 50.
				if (TopContainer != null)
				{
					
					LeftContainer.Location = new Point(0, TopContainer.Bottom);
					if (BottomContainer != null)
						LeftContainer.Height = m_parent.Height - TopContainer.Height - BottomContainer.Height;
					else
						LeftContainer.Height = m_parent.Height - TopContainer.Height;
				}
				else
				{
					LeftContainer.Location = new Point(0, 0);
					LeftContainer.Height = m_parent.Height;
				}
			}

			if (RightContainer != null)
			{
				RightContainer.Resize -= new EventHandler(InvokeResizing);
				RightContainer.BeginUpdate();

				if (TopContainer != null)
				{
					RightContainer.Location = new Point(m_parent.ClientRectangle.Right - RightContainer.Width, TopContainer.Bottom);
					if (BottomContainer != null)
						RightContainer.Height = m_parent.Height - TopContainer.Height - BottomContainer.Height;
					else
						RightContainer.Height = m_parent.Height - TopContainer.Height;
				}
				else
				{
					RightContainer.Location = new Point(m_parent.ClientRectangle.Right - RightContainer.Width, 0);
					RightContainer.Height = m_parent.Height;
				}

			}

			if (TopContainer != null)
			{
				TopContainer.EndUpdate();
				TopContainer.Resize += new EventHandler(InvokeResizing);
			}

			if (BottomContainer != null)
			{
				BottomContainer.EndUpdate();
				BottomContainer.Resize += new EventHandler(InvokeResizing);
			}

			if (RightContainer != null)
			{
				RightContainer.EndUpdate();
				RightContainer.Resize += new EventHandler(InvokeResizing);
			}

			if (LeftContainer != null)
			{
				LeftContainer.EndUpdate();
				LeftContainer.Resize += new EventHandler(InvokeResizing);
			}

			SetEvents(true);
		}
		#endregion

		/// <summary>
		/// DeInitializeAll runs first so the parent and the schema event drop their references to
		/// this manager before the containers are disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeInitializeAll();
				if (TopContainer != null)
					TopContainer.Dispose();
				if (LeftContainer != null)
					LeftContainer.Dispose();
				if (RightContainer != null)
					RightContainer.Dispose();
				if (BottomContainer != null)
					BottomContainer.Dispose();

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	
		#region Evnets
		/// <summary>
		/// Repaints every assigned container when the schema changes.
		/// </summary>
		void UISchema_SchemaChanged()
		{
			if (TopContainer != null)
				TopContainer.Refresh();
			if (LeftContainer != null)
				LeftContainer.Refresh();
			if (RightContainer != null)
				RightContainer.Refresh();
			if (BottomContainer != null)
				BottomContainer.Refresh();
		}

		/// <summary>
		/// Re-lays out the containers whenever the parent resizes.
		/// </summary>
		private void m_parent_SizeChanged(object sender, EventArgs e)
		{
			UpdateControl();
		}
		#endregion

			

	}
}
