/*
 * Thin splitter bar that draws an XOR ghost of itself while dragged and reports the distance
 * moved. A left-button press starts a drag at the bar's screen position. Each mouse move inside
 * the allowed range erases the ghost and redraws it at the new place. Release or leaving the bar
 * ends the drag, erases the ghost and raises OnSplit with the offset along the splitter's axis.
 * The bar also follows SchemaManager's background colour through a static event subscription that
 * Dispose removes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	public class UISplitter : Control
	{
        /// <summary>
        /// The subscriber does the actual resizing: the splitter itself never moves, it only passes
        /// on the X or Y delta between the press position and the final ghost position.
        /// </summary>
        public event UISplitterEventHandler OnSplit;
		private IContainer components;
		/// <summary>
		/// Its client coordinates are where MinExtra and MinSize are checked during a drag.
		/// </summary>
		private UI m_Parent;
		private bool m_IsActive;
		/// <summary>
		/// Screen position of the bar when the drag started, the base for the delta passed to
		/// OnSplit.
		/// </summary>
		private Point m_OldPoint;
		private Point m_NewPoint;
		/// <summary>
		/// Current screen position of the ghost; FillReversibleRectangle works in screen
		/// coordinates.
		/// </summary>
		private Point m_Point;
		/// <summary>
		/// Exclusive lower limit, in parent client coordinates, for the ghost position.
		/// </summary>
		private int m_MinExtra;
		/// <summary>
		/// Exclusive upper limit: the ghost moves only while MinExtra &lt; position &lt; MinSize.
		/// </summary>
		private int m_MinSize;
		private UISplitterType m_Type;

		public int MinExtra
		{
			get
			{
				return this.m_MinExtra;
			}
			set
			{
				this.m_MinExtra = value;
			}
		}

		public int MinSize
		{
			get
			{
				return this.m_MinSize;
			}
			set
			{
				this.m_MinSize = value;
			}
		}

		public UISplitterType SplitterType
		{
			get
			{
				return this.m_Type;
			}
			set
			{
				this.m_Type = value;
			}
		}

		public UISplitter(UI parent)
		{
			this.m_Parent = parent;
			this.InitControl();
			this.InitializeComponent();
		}

		private void InitControl()
		{
			base.Name = "UISplitter";
            this.BackColor = (Color)SchemaManager.Current.BackgroundColor;
            this.SetStyle(ControlStyles.Selectable, false);
            // Subscribing to a static event keeps this control referenced until Dispose
            // unsubscribes it.
            SchemaManager.SchemaChanged += new SchemaManager.SchemaChangedEventHandler(this.UISchema_SchemaChanged);
		}

		private void InvokeOnSplit(UISplitterEventArgs args)
		{
            if (this.OnSplit != null)
            {
                this.OnSplit.Invoke(this, args);
            }
		}

		private void UpdateControl()
		{
            this.BackColor = (Color)SchemaManager.Current.BackgroundColor;
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			base.OnMouseEnter(e);
			// Clears any earlier drag state on re-entry, since a drag ended outside the bar may
			// not have cleared it.
			this.m_IsActive = false;
			switch (this.m_Type)
			{
			case UISplitterType.Horizontal:
				// Horizontal bars drag up and down (HSplit cursor, Y delta), vertical bars left
				// and right (VSplit cursor, X delta).
				base.Cursor = Cursors.HSplit;
				return;
			case UISplitterType.Vertical:
				base.Cursor = Cursors.VSplit;
				return;
			default:
				return;
			}
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leaving the bar counts as releasing it: the ghost is erased and the split is
			// reported, just as in OnMouseUp.
			if (this.m_IsActive)
			{
				this.m_NewPoint = this.m_Point;
				switch (this.m_Type)
				{
				case UISplitterType.Horizontal:
					ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
					this.InvokeOnSplit(new UISplitterEventArgs(0, this.m_NewPoint.Y - this.m_OldPoint.Y));
					break;
				case UISplitterType.Vertical:
					ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
					this.InvokeOnSplit(new UISplitterEventArgs(this.m_NewPoint.X - this.m_OldPoint.X, 0));
					break;
				}
				this.m_IsActive = false;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				this.m_IsActive = true;
				// The drag starts at the bar's own top-left corner in screen coordinates, not at
				// the click point, so the ghost covers the bar exactly.
				this.m_Point = base.PointToScreen(new Point(0, 0));
				this.m_OldPoint = this.m_Point;
				switch (this.m_Type)
				{
				case UISplitterType.Horizontal:
					// The first reversible fill draws the ghost; drawing it again at the same
					// place erases it, so every move pairs an erase with a draw.
					ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
					return;
				case UISplitterType.Vertical:
					ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
					return;
				default:
					return;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.m_IsActive)
			{
				switch (this.m_Type)
				{
				case UISplitterType.Horizontal:
				{
					// Only the mouse Y is taken; the ghost keeps the bar's left edge.
					Point point = base.PointToScreen(new Point(0, e.Y));
					Point point2 = this.m_Parent.PointToClient(point);
					// Outside the range nothing changes and the ghost stays at its last allowed
					// position, which is what OnSplit will report.
					if (point2.Y > this.m_MinExtra && point2.Y < this.m_MinSize)
					{
						ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
						this.m_Point = point;
						ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
						return;
					}
					break;
				}
				case UISplitterType.Vertical:
				{
					Point point = base.PointToScreen(new Point(e.X, 0));
					Point point2 = this.m_Parent.PointToClient(point);
					if (point2.X > this.m_MinExtra && point2.X < this.m_MinSize)
					{
						ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
						this.m_Point = point;
						ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
						return;
					}
					break;
				}
				default:
					return;
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (this.m_IsActive)
			{
				this.m_NewPoint = this.m_Point;
				switch (this.m_Type)
				{
				case UISplitterType.Horizontal:
					ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
					// Example: a start at screen Y 200 and a final ghost at Y 260 raise OnSplit
					// with (0, 60); dragging up gives a negative value.
					this.InvokeOnSplit(new UISplitterEventArgs(0, this.m_NewPoint.Y - this.m_OldPoint.Y));
					break;
				case UISplitterType.Vertical:
					ControlPaint.FillReversibleRectangle(new Rectangle(this.m_Point, base.Size), this.BackColor);
					this.InvokeOnSplit(new UISplitterEventArgs(this.m_NewPoint.X - this.m_OldPoint.X, 0));
					break;
				}
				this.m_IsActive = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// ein geschlossenes Hauptfenster antwortet nicht mehr auf Schemawechsel (Invoke ohne Fenster brach den Wechsel ab)
			SchemaManager.SchemaChanged -= new SchemaManager.SchemaChangedEventHandler(this.UISchema_SchemaChanged);
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void UISchema_SchemaChanged()
		{
			if (this.InvokeRequired)
			{
				// Schema changes may be raised from another thread, so the colour update is
				// marshalled onto the control's UI thread.
				base.Invoke(new System.Action(this.UpdateControl));
				return;
			}
			this.UpdateControl();
		}

		private void InitializeComponent()
		{
			this.components = new Container();
		}
	}
}
