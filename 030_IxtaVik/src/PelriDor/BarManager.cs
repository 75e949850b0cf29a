/*
 * Shows a toolbar as a borderless floating window and docks it back into the bar manager. The
 * static Show opens the window at the cursor, and the title panel then takes the mouse so the drag
 * continues at once. Every location change asks the manager whether the window's bounds fall on a
 * dock area. If they do, or the title is double-clicked, the bar is handed back to the manager and
 * the window disposes itself. While the window floats, its size follows the bar's size, and it
 * hides and shows along with the parent form's activation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using static PelriDor.TzUIDrawManager;


namespace PelriDor
{
    /// <summary>
    /// the main class of the float bar.
    /// </summary>
    public class UIFloatWindow : Form
    {
		#region Interop

		public const int WS_CHILDWINDOW		= 0x40000000;
		public const int WS_VISIBLE			= 0x10000000;
		public const int WS_CLIPSIBLINGS	= 0x04000000;
		public const int WS_CLIPCHILDREN	= 0x02000000;

		public const int WS_EX_TOOLWINDOW	= 0x00000080;
		public const int WS_EX_TOPMOST		= 0x00000008;

		public const int CS_DBLCLKS			= 0x0008;

		public const int WS_EX_CONTROLPARENT= 0x00010000;

		#endregion

		#region Members

		private UITopPanel		    m_topPanel;
		private UIBarBase		    m_innerBar;
		private UIBarManager	    m_barManager;

		private System.ComponentModel.Container components;

		private bool				m_update;
		private System.Windows.Forms.Form		m_parentForm;

		#endregion

		public static void Show(UIBarBase bar, UIBarManager barManager, Form parentForm)
		{
			UIFloatWindow floatWindow = new UIFloatWindow(bar, parentForm);

			floatWindow.BarManager = barManager;
					
			Point screenLocation = Cursor.Position;
			
			// If the window would run past the parent's right edge, it opens to the left of the
			// cursor instead. For example, cursor X 900, width 200 and parent right 1000 give 1100
			// > 1000, so X becomes 700.
			if (screenLocation.X + floatWindow.Width > parentForm.Right)
			{
				screenLocation.X -= floatWindow.Width;
			}

			bar.Position = UIBarPosition.None;
			floatWindow.Show(screenLocation);
		}

		#region Initialize

		/// <summary>
		/// The window hides until Show places it. It lays out the title panel and the bar before it
		/// subscribes to events, so the first ResizeForm does not depend on any handler.
		/// </summary>
		public UIFloatWindow(UIBarBase bar, Form parentForm)
		{
			Hide();
			ResizeRedraw = true;
			m_innerBar = bar;
			m_innerBar.Position = UIBarPosition.None;

			m_topPanel = new UITopPanel(this);
			m_innerBar.Height = 25;

			this.Controls.Add(m_topPanel);
			this.Controls.Add(m_innerBar);

			//Resize this form
			ResizeForm();

			m_parentForm = parentForm;
			// The floating window follows the parent: it hides when the parent deactivates and
			// shows again when the parent activates.
			m_parentForm.Deactivate += new EventHandler(m_parentForm_Deactivate);
			m_parentForm.Activated +=new EventHandler(m_parentForm_Activated);

			m_innerBar.Disposed += new EventHandler(m_innerBar_Disposed);
			m_innerBar.SizeChanged +=new EventHandler(m_innerBar_SizeChanged);
		
			InitializeComponent();
		}



		#endregion

		public UIBarManager BarManager
		{
			get { return m_barManager; }
			set { m_barManager = value; }
		}

		public void Show(Point location)
		{
			// m_update stops OnLocationChanged from docking the bar and OnPaintBackground from
			// drawing while the window is first shown and placed.
			m_update = true;

			Show();

			Location = location;

			m_update = false;

			Invalidate();

			// The drag starts without a mouse-down, so a bar pulled off its container keeps
			// following the cursor.
			m_topPanel.BeginMove();
		}

		/// <summary>
		/// The bar and title sit inside a 3-pixel margin, and the window's region and size add 6 to
		/// each dimension. A bar 200 wide and 25 high under the 16-high title gives a 206 x 47
		/// window.
		/// </summary>
		private void ResizeForm()
		{
			m_topPanel.Location = new System.Drawing.Point(3, 3);
			m_innerBar.Location = new System.Drawing.Point(3, m_topPanel.Bottom);
			m_topPanel.Width = m_innerBar.Width;	
			m_topPanel.Text = m_innerBar.Text;

			GraphicsPath path = new GraphicsPath();      
			path.AddRectangle(new Rectangle(0, 0, m_innerBar.Width + 6, 
				m_topPanel.Height + m_innerBar.Height + 6));


			Region = new Region(path);
			path.Dispose();
			Height = m_topPanel.Height + m_innerBar.Height + 6;
			Width = m_innerBar.Width + 6;
		}

		private void DockBarToContainer()
		{
			// Double-click docking only happens when the bar remembers its previous container, and
			// it reuses that container's position.
			if (m_innerBar.PrevBarContainer != null)
			{				
				Hide();

				Controls.Remove(m_innerBar);
				m_innerBar.Position = m_innerBar.PrevBarContainer.Position;
				BarManager.AddBar(m_innerBar);

				// A new delegate with the same target and method removes the existing
				// subscription, so the disposed window no longer reacts to bar resizes.
				m_innerBar.SizeChanged -= new EventHandler(m_innerBar_SizeChanged);
				
				Close();
				Dispose();
			}
		}

		protected override void Dispose( bool disposing )
		{
			// The subscriptions to the parent and the bar are removed and m_innerBar is cleared
			// even when disposing is false. The null check in OnLocationChanged relies on this
			// cleared field.
			m_parentForm.Deactivate -= new EventHandler(m_parentForm_Deactivate);
			m_parentForm.Activated -= new EventHandler(m_parentForm_Activated);

			if (m_innerBar != null)
			{
				m_innerBar.Disposed -= new EventHandler(m_innerBar_Disposed);
				m_innerBar = null;
			}  

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams p = base.CreateParams;
                //Setup the CreateParms structure and the Parent
				p.ClassStyle = CS_DBLCLKS;
				// This is a child-window style with a zero parent, combined with tool-window and
				// topmost extended styles. The window stays above others and is left out of the
				// taskbar.
				p.Style = (int) (WS_CLIPCHILDREN |	
												WS_CLIPSIBLINGS | 
												WS_VISIBLE | 
												WS_CHILDWINDOW);

                p.ExStyle = (int)(WS_EX_CONTROLPARENT |	
												WS_EX_TOOLWINDOW |
												WS_EX_TOPMOST);
                

				p.Parent = System.IntPtr.Zero;
				return p;
			}
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			int location;
			
			// The manager reports which dock position, if any, the current bounds hit, and it
			// returns the dock line through location.
			UIBarPosition barPosition = BarManager.GetBarFromPoints(Bounds, out location);

			// A docking position is ignored while Show is still placing the window and after the
			// bar has been detached by Dispose.
			if (barPosition != UIBarPosition.None && !m_update && m_innerBar != null)
			{
				Hide();
				Controls.Remove(m_innerBar);
				m_innerBar.Position = barPosition;
				m_innerBar.DockLine = location;
				BarManager.AddBar(m_innerBar);

				m_innerBar.SizeChanged -= new EventHandler(m_innerBar_SizeChanged);
				
				Close();
				Dispose();
			}
            
			base.OnLocationChanged (e);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if (m_update)
            {
                return;
            }
            
			DrawManager.DrawFloatWindowBorder(this, pevent.Graphics);
		}
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

		#region Events

		/// <summary>
		/// A disposed bar leaves nothing to float, so the window closes with it.
		/// </summary>
		private void m_innerBar_Disposed(object sender, EventArgs e)
		{
			Close();
			this.Dispose();
		}

		private void m_parentForm_Activated(object sender, EventArgs e)
		{
			Show();
		}

		private void m_parentForm_Deactivate(object sender, EventArgs e)
		{
			Hide();
		}

		private void m_innerBar_SizeChanged(object sender, EventArgs e)
		{
			ResizeForm();
		}
		#endregion

        #region titlebar
        private class UITopPanel : Panel
        {
            private UIFloatWindow m_parent;
            private bool m_bBarMoved;
            private Point m_startLocation;
            private Point m_startPoint;

            /// <summary>
            /// The title strip is a fixed 16 pixels high, and ResizeForm stacks the bar beneath it.
            /// </summary>
            public UITopPanel(UIFloatWindow parent)
            {
                m_parent = parent;
                this.Height = 16;
            }

            public void BeginMove()
            {
                m_bBarMoved = true;
                // Capturing the mouse keeps move and up events coming to this panel even when the
                // cursor leaves it during a fast drag.
                this.Capture = true;

                m_startPoint = Cursor.Position;
                m_startLocation = this.Parent.Location;

                Cursor = Cursors.SizeAll;
            }

            #region Events

            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (this.FindForm() != null)
                {
                    this.FindForm().BringToFront();
                }

                if (e.Button == MouseButtons.Left)
                {
                    this.BeginMove();
                }

                base.OnMouseDown(e);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                if (m_bBarMoved && m_startPoint != Cursor.Position)
                {
                    // The new form location is the starting location moved by the cursor's travel.
                    // A start of (100,100), a start cursor of (150,110) and a cursor now at
                    // (170,130) give (120,120).
                    Point pt = m_startLocation;
                    pt.Offset(-(m_startPoint.X - Cursor.Position.X),
                              -(m_startPoint.Y - Cursor.Position.Y));

                    this.Parent.Location = pt;
                }

                // A left-button drag that began without BeginMove starts the move here.
                if (!m_bBarMoved && e.Button == MouseButtons.Left)
                {
                    this.BeginMove();
                }

                base.OnMouseMove(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (this.Capture || m_bBarMoved)
                {
                    this.Capture = false;
                    m_bBarMoved = false;
                    this.Cursor = Cursors.Default;
                }
                base.OnMouseUp(e);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                DrawManager.DrawTopPanel(Text, this, e.Graphics);
            }

            protected override void OnDoubleClick(EventArgs e)
            {
                // Double-clicking the title returns the bar to its previous container.
                m_parent.DockBarToContainer();
            }

            #endregion
        }
        #endregion
    }
}
