/*
 * A form sized to the primary screen whose window region is cut to arrow shapes. It serves as a
 * drop marker while a field is dragged back into the grid. Show first collapses the region to
 * nothing; SetCoordArrows then places a 10x44 arrow set at a point and rebuilds the region. A drag
 * is accepted only for a TzFieldInfoReadOnly from this same grid, and only while the cursor's Y
 * lies inside the grid's screen bounds. A drop is handed to the grid's MakeDragDrop, after which
 * the form disposes itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace PelriDor
{
	/// <summary>
	/// Summary description for TzFormArrowsReadOnly
	/// </summary>
	internal class TzFormArrowsReadOnly : TzGridFormNoFocus
	{
		private Graphics ArrowsGraphics;
		private GraphicsPath path;
		public Rectangle ArrowsRectangle = Rectangle.Empty;
		/// <summary>
		/// Default arrow box of 10 wide by 44 tall; CreateControls divides it into thirds and
		/// sixths.
		/// </summary>
		private Size ArrowsDefSize = new Size(10, 44);
		private SolidBrush brush = new SolidBrush(Color.LimeGreen);
		private TzGridReadOnly m_grid;

		public Point ArrowsLocation
		{
			get{ return ArrowsRectangle.Location; }
			set
			{
				if (ArrowsRectangle.Location != value)
					ArrowsRectangle.Location = value;
			}
		}

		public TzFormArrowsReadOnly(TzGridReadOnly grid)
		{
			m_grid = grid;
			// Sized to the whole primary screen so the arrow region can be placed anywhere within
			// it.
			Size = Screen.PrimaryScreen.Bounds.Size;
			this.AllowDrop = true;
		}

		private void MakeDefRect()
		{
			ArrowsRectangle.Size = ArrowsDefSize;
			CreateControls();
		}

		/// <summary>
		/// Hides the base Show, so the empty region applies only when the call goes through this
		/// type. The form appears with no visible area until SetCoordArrows runs.
		/// </summary>
		public new void Show()
		{
			MakeEmptyRect();
			base.Show ();
		}

		private void MakeEmptyRect()
		{
			ArrowsRectangle.Size = Size.Empty;
			CreateControls();
		}

		public void SetCoordArrows(Point p)
		{
			// Rebuilds when the point moves or when Show has emptied the region. The first call
			// after Show therefore always draws, even at an unchanged point.
			if (ArrowsRectangle.Location != p || ArrowsRectangle.Size == Size.Empty)
			{
				ArrowsRectangle.Location = p;
				MakeDefRect();
			}			
		}

		/// <summary>
		/// Rebuilds the region from four polygons: a bar with a downward triangle at the top, and a
		/// bar with an upward triangle at the bottom. At 10x44 placed at (x,y), w/3=3 and h/6=7, so
		/// the top bar spans x+3 to x+7 and y to y+7. The down triangle runs from y+7 to its tip at
		/// (x+5, y+14). With an empty size every point collapses onto the location.
		/// </summary>
		private void CreateControls()
		{
			if (path != null)
				path.Dispose();

			path = new GraphicsPath();
			//Des down Arrow *--|
			Point ArrowsLocation = ArrowsRectangle.Location;
			int w = ArrowsRectangle.Width;
			int h = ArrowsRectangle.Height;
			path.AddPolygon(new Point[]
				{
					new Point(ArrowsLocation.X + w / 3, ArrowsLocation.Y + h / 6),
					new Point(ArrowsLocation.X + w / 3, ArrowsLocation.Y),
					new Point(ArrowsLocation.X + w - w / 3, ArrowsLocation.Y),
					new Point(ArrowsLocation.X + w - w / 3, ArrowsLocation.Y + h / 6),
					new Point(ArrowsLocation.X + w / 3, ArrowsLocation.Y + h / 6)
				});			
			//\/
			path.AddPolygon(new Point[]
				{
					new Point(ArrowsLocation.X + w / 2, ArrowsLocation.Y + h / 3),
					new Point(ArrowsLocation.X, ArrowsLocation.Y + h / 6),
					new Point(ArrowsLocation.X + w, ArrowsLocation.Y + h / 6),
					new Point(ArrowsLocation.X + w / 2, ArrowsLocation.Y + h / 3)
				});			

                                                                                                        //|--*
			path.AddPolygon(new Point[]
				{
					new Point(ArrowsLocation.X + w / 3, ArrowsLocation.Y + h - h / 6),
					new Point(ArrowsLocation.X + w / 3, ArrowsLocation.Y + h),
					new Point(ArrowsLocation.X + w - w / 3, ArrowsLocation.Y + h),
					new Point(ArrowsLocation.X + w - w / 3, ArrowsLocation.Y + h - h / 6),
					new Point(ArrowsLocation.X + w / 3, ArrowsLocation.Y + h - h / 6)
				});			
			//^
			path.AddPolygon(new Point[]
				{
					new Point(ArrowsLocation.X + w / 2 - 1, ArrowsLocation.Y + h - h / 3 - 1),
					new Point(ArrowsLocation.X - 1, ArrowsLocation.Y + h - h / 6),
					new Point(ArrowsLocation.X + w, ArrowsLocation.Y + h - h / 6),
					new Point(ArrowsLocation.X + w / 2 - 1, ArrowsLocation.Y + h - h / 3 - 1)
				});			

			Region r = new Region(path);
			// Assigning Region clips the window to the arrow polygons; with an empty
			// ArrowsRectangle the shapes are degenerate and nothing shows.
			Region = r;
			Refresh();
		}
		
		#region Overridens

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			Rectangle r = Rectangle.Empty;
			// Builds the grid's rectangle in screen coordinates; only its top and bottom are
			// tested below, so the horizontal position never affects acceptance.
			r.Location = m_grid.PointToScreen(Point.Empty);
			r.Size = m_grid.Size;

			if ( (drgevent.Data.GetDataPresent(typeof(TzFieldInfoReadOnly))) && 
				((drgevent.Data.GetData(typeof(TzFieldInfoReadOnly)) as TzFieldInfoReadOnly).Grid == m_grid) && 
				drgevent.Y > r.Top && drgevent.Y < r.Bottom)
				drgevent.Effect = DragDropEffects.Move;
			else
				drgevent.Effect = DragDropEffects.None;
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(TzFieldInfoReadOnly)))
			{
				// The grid handles the drop first, then the form disposes itself, so every drag
				// needs a newly created instance.
				m_grid.MakeDragDrop(drgevent);
				Dispose();
			}
			else
				base.OnDragDrop (drgevent);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (path != null)
					path.Dispose();
				if (ArrowsGraphics != null)
					ArrowsGraphics.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;

				// Creates a visible child-style tool window with no parent handle that also
				// receives double clicks.
				cp.ClassStyle = (int) System.Win32.CS_CLASSSTYLE.CS_DBLCLKS; 
						
				cp.Style = unchecked((int) (System.Win32.WS_STYLE.WS_CHILD | 
											System.Win32.WS_STYLE.WS_VISIBLE | 
											System.Win32.WS_STYLE.WS_CLIPCHILDREN | 
											System.Win32.WS_STYLE.WS_CLIPSIBLINGS));
				cp.ExStyle = (int) System.Win32.WS_STYLE_EX.WS_EX_TOOLWINDOW;
						
				cp.Parent = IntPtr.Zero;		  

				return cp;
			}
		}

		/// <summary>
		/// Fills the arrow box in green; the window region limits the visible fill to the arrow
		/// shapes.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Graphics gr = pevent.Graphics;
			ArrowsGraphics = gr;

			gr.FillRectangle(brush, ArrowsRectangle);
		}
		#endregion
	}
}
