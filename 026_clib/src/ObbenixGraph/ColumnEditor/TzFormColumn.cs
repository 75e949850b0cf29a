/*
 * Shows a bitmap of a column, btm_column, in a borderless screen-sized window whose Region is only
 * ColumnRectangle, so the image can follow the mouse during a drag. SetCoordDrag moves the
 * rectangle and rebuilds the region. The form owns the bitmap and disposes it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PelriDor
{
	internal class TzFormColumn : TzGridFormNoFocus
	{
		public Bitmap btm_column;
		private GraphicsPath path;
		public Rectangle ColumnRectangle = Rectangle.Empty;


		/// <summary>
		/// Changing the size does not rebuild the region; it shows up only on the next SetCoordDrag
		/// with a new location.
		/// </summary>
		public Size ColRectSize
		{
			get
			{
				return this.ColumnRectangle.Size;
			}
			set
			{
				if (this.ColumnRectangle.Size != value)
				{
					this.ColumnRectangle.Size = value;
				}
			}
		}

		public TzFormColumn()
		{
			this.Size = Screen.PrimaryScreen.Bounds.Size;
		}

		public void SetCoordDrag(Point p)
		{
			// The region is rebuilt only when the location changes.
			if (this.ColumnRectangle.Location != p)
			{
				this.ColumnRectangle.Location = p;
				CreateControls();
			}
		}

		void CreateControls()
		{
			if (this.path != null)
				this.path.Dispose();
			this.path = new GraphicsPath();
			this.path.AddRectangle(ColumnRectangle);
			Region	rgn = new Region(this.path);
			this.Region = rgn;
			this.Refresh();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Graphics g = pevent.Graphics;
			if (this.btm_column != null)
				g.DrawImage(this.btm_column, this.ColumnRectangle);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.btm_column != null)
					btm_column.Dispose();
				if (this.path != null)
					path.Dispose();
			}
			base.Dispose (disposing);
		}
	}
}
