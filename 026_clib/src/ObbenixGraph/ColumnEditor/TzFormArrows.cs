/*
 * Draws a green drop marker for column drag and drop: a top bar with a downward-pointing triangle
 * and a bottom bar with an upward-pointing one, both inside ArrowsRectangle. The form is
 * screen-sized but its Region is cut to those four polygons, so only the marker shows. Show
 * collapses the rectangle to nothing. SetCoordArrows places it with the default 10×44 size and
 * rebuilds the region. A drop of TzFieldInfo is passed to the grid's MakeDragDrop, after which the
 * form disposes itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PelriDor
{
	internal class TzFormArrows : TzGridFormNoFocus
	{
		Graphics ArrowsGraphics;
		GraphicsPath path;
		TzGrid m_grid;
		public Rectangle ArrowsRectangle = Rectangle.Empty;
		/// <summary>
		/// Default marker box: 10 pixels wide and 44 tall.
		/// </summary>
		Size ArrowsDefSize = new Size(10, 44);
		SolidBrush brush = new SolidBrush(Color.LimeGreen);

		public Point ArrowsLocation
		{
			get
			{
				return this.ArrowsRectangle.Location;
			}
			set
			{
				if (this.ArrowsRectangle.Location != value)
				{
					this.ArrowsRectangle.Location = value;
				}
			}
		}


		public TzFormArrows(TzGrid grid)
		{
			m_grid = grid;
			// Covers the primary screen's size so the marker can sit anywhere within it; the
			// Region hides the rest.
			this.Size = Screen.PrimaryScreen.Bounds.Size;
			this.AllowDrop = true;
		}

		private void MakeDefRect()
		{
			this.ArrowsRectangle.Size = ArrowsDefSize;
			CreateControls();
		}

		public void Show()
		{
			// Zero size makes every polygon collapse to one point, so the region is empty and
			// nothing shows until SetCoordArrows runs.
			MakeEmptyRect();
			base.Show ();
		}

		private void MakeEmptyRect()
		{
			this.ArrowsRectangle.Size = Size.Empty;
			CreateControls();
		}

		public void SetCoordArrows(Point p)
		{
			// Rebuilds when the point moves. It also rebuilds when the box is still empty after
			// Show, even at the same point.
			if (this.ArrowsRectangle.Location != p || this.ArrowsRectangle.Size == Size.Empty)
			{
				this.ArrowsRectangle.Location = p;
				MakeDefRect();
			}
		}

		/// <summary>
		/// Replaces the previous path, then builds four polygons. For a 10×44 box at (0,0), cx/3=3,
		/// cy/6=7 and cy/3=14. The top bar spans x 3..7 and y 0..7, with a triangle from
		/// (0,7)-(10,7) down to (5,14). The bottom bar spans y 37..44, with a triangle from
		/// (-1,37)-(10,37) up to (4,29).
		/// </summary>
		void CreateControls()
		{
			if (this.path != null)
				this.path.Dispose();
			this.path = new GraphicsPath();
			Point pt = this.ArrowsRectangle.Location;
			int cx = ArrowsRectangle.Width;
			int cy = ArrowsRectangle.Height;
			path.AddPolygon(new Point[]{
										   new Point(pt.X + cx / 3, pt.Y + cy / 6),
										   new Point(pt.X + cx / 3, pt.Y),
										   new Point(pt.X + cx - cx / 3, pt.Y),
										   new Point(pt.X + cx - cx / 3, pt.Y + cy / 6),
										   new Point(pt.X + cx / 3, pt.Y + cy / 6)
									   });
			path.AddPolygon(new Point[]{
										   new Point(pt.X + cx / 2, pt.Y + cy / 3),
										   new Point(pt.X, pt.Y + cy / 6),
										   new Point(pt.X + cx, pt.Y + cy / 6),
										   new Point(pt.X + cx / 2, pt.Y + cy / 3)
									   });

			path.AddPolygon(new Point[]{
										   new Point(pt.X + cx / 3, pt.Y + cy - cy / 6),
										   new Point(pt.X + cx / 3, pt.Y + cy),
										   new Point(pt.X + cx - cx / 3, pt.Y + cy),
										   new Point(pt.X + cx - cx / 3, pt.Y + cy - cy / 6),
										   new Point(pt.X + cx / 3, pt.Y + cy - cy / 6)
									   });
			path.AddPolygon(new Point[]{
										   new Point(pt.X + cx / 2 - 1, pt.Y + cy - cy / 3 - 1),
										   new Point(pt.X - 1, pt.Y + cy - cy / 6),
										   new Point(pt.X + cx, pt.Y + cy - cy / 6),
										   new Point(pt.X + cx / 2 - 1, pt.Y + cy - cy / 3 - 1)
									   });
			Region	rgn = new Region(this.path);
			this.Region = rgn;
			this.Refresh();
		}


		protected override void OnDragOver(DragEventArgs drgevent)
		{
			Rectangle rr = Rectangle.Empty;
			rr.Location = m_grid.PointToScreen(Point.Empty);
			rr.Size = m_grid.Size;
			// Accepts a move only for a TzFieldInfo from this same grid and only while the screen
			// Y lies strictly inside the grid's vertical span. X is not checked.
			if (drgevent.Data.GetDataPresent(typeof(TzFieldInfo)) &&
				(drgevent.Data.GetData(typeof(TzFieldInfo)) as TzFieldInfo).Grid == m_grid &&
				drgevent.Y > rr.Top && drgevent.Y < rr.Bottom)
				drgevent.Effect = DragDropEffects.Move;
			else
				drgevent.Effect = DragDropEffects.None;
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(TzFieldInfo)))
			{
				// After the grid handles the drop the form disposes itself, so one instance serves
				// a single drag.
				m_grid.MakeDragDrop(drgevent);
				this.Dispose();
			}
			else
			{
				base.OnDragDrop (drgevent);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.path != null)
					path.Dispose();
				if (this.ArrowsGraphics != null)
					ArrowsGraphics.Dispose();
			}
			base.Dispose (disposing);
		}
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams	cp = base.CreateParams;
				// These assignments replace the base class styles rather than adding to them.
				cp.ClassStyle = 0x0008 /*CS_DBLCLKS*/;
				cp.Style = unchecked((int)0x56000000) /*WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN*/;
				cp.ExStyle = 0x80 /*WS_EX_TOOLWINDOW*/;
				cp.Parent = IntPtr.Zero;
				return cp;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Graphics g = pevent.Graphics;
			this.ArrowsGraphics = g;
			// Fills the whole rectangle; the Region clips the fill to the arrow shapes.
			g.FillRectangle(brush , ArrowsRectangle);
		}
	}

}
