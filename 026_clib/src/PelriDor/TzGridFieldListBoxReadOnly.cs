/*
 * A control listing hidden grid columns as 18-pixel rows of text, held in a
 * TzFieldInfoReadOnlyCollection that calls FieldResize on each change. Draw paints the rows into
 * an off-screen bitmap, and OnPaintBackground copies that bitmap to the screen. A vertical scroll
 * bar shifts FieldsTop by whole rows. Dropping a field hides its grid column and lists it here;
 * double-clicking a row shows the column again and removes the row. Pressing and moving on a row
 * starts a drag that uses the header image and arrow marker owned by the shared
 * TzGridDrawReadOnly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using Microsoft.Win32;
using System.Reflection;

namespace PelriDor
{
	/// <summary>
	/// Summary description for TzGridFieldListBoxReadOnly
	/// </summary>
	internal class TzGridFieldListBoxReadOnly : Control
	{
		#region Declarations

		TzGridReadOnly grid;
		internal TzGridDrawReadOnly gridDraw;
		private VScrollBar vScrollBar;
		private TzFieldInfoReadOnlyCollection FieldInfoCollection;
		private int FieldsTop;
		private bool isDown = false;

		private int FieldHeight
		{
			get{ return 18; }
		}

		private int indColumn = -1;
		private StringFormat stringFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
		private Rectangle rectColumn = Rectangle.Empty;
		private Rectangle rectColumnText = Rectangle.Empty;
		private SolidBrush brushWhite = new SolidBrush(Color.White);
		private SolidBrush brushBlack = new SolidBrush(Color.Black);
		private SolidBrush brushBack = new SolidBrush(Color.FromArgb(236, 233, 216));
		private Bitmap t_bitmap;
		private Graphics t_gr;

		#endregion
		
		#region Constructors

		internal TzGridFieldListBoxReadOnly(TzGridReadOnly grid, TzGridDrawReadOnly gridDraw): base()
		{
			// A placeholder bitmap so Draw has a target before the first OnResize builds one
			// matching the control's size.
			t_bitmap = new Bitmap(10, 10);
			t_gr = Graphics.FromImage(t_bitmap);

			this.grid = grid;
			this.gridDraw = gridDraw;

			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;

			FieldInfoCollection = new TzFieldInfoReadOnlyCollection(this);

			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);

			AllowDrop = true;

			vScrollBar = new VScrollBar();
			vScrollBar.Enabled = false;
			vScrollBar.Visible = true;
			vScrollBar.Anchor = AnchorStyles.None;
			vScrollBar.Name = "vScrollBar";
			vScrollBar.SmallChange = 1;
			vScrollBar.LargeChange = 3;
			vScrollBar.Minimum = 0;
			vScrollBar.Value = 0;
			vScrollBar.Maximum = 0;
			vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
			Controls.Add(vScrollBar);
			vScrollBar.Top = 1;
			
			rectColumn.X = 0;
			rectColumnText.X = 2;
		}
		
		#endregion
		
		#region Methods
		
		public void Draw()
		{
			t_gr.FillRectangle(brushWhite, ClientRectangle);

			if (stringFormat.Alignment != StringAlignment.Near)
				stringFormat.Alignment = StringAlignment.Near;

			for (int i = 0; i < FieldInfoCollection.Count; i++)
			{
				// Row i sits at FieldsTop + 18*i. With the scroll bar at value 2, FieldsTop is
				// -36, so row 0 starts at -36 and row 2 is the first one drawn at the top.
				rectColumn.Y = rectColumnText.Y = FieldsTop + FieldHeight * i;

				t_gr.FillRectangle(brushBack, rectColumn);
				t_gr.DrawRectangle(Pens.Black, rectColumn);

				t_gr.DrawString(FieldInfoCollection[i].Description, Font, brushBlack, rectColumnText, stringFormat);
			}

			t_gr.DrawRectangle(Pens.Black, 0, 0, Width - 1, Height - 1);

			// Invalidate makes OnPaintBackground copy the freshly drawn bitmap to the screen.
			Invalidate();
		}

		public void FieldResize()
		{
			// Scrolling is enabled only when the rows overflow the height. For example, 5 rows
			// need 90 pixels, so a 100-pixel box keeps the bar disabled and resets FieldsTop to 0.
			if (FieldInfoCollection.Count * FieldHeight > Height)
			{
				vScrollBar.Enabled = true;
				FResize();
			}
			else
			{
				vScrollBar.Enabled = false;
				FieldsTop = 0;
			}
		}

		private void FResize()
		{
			// Maximum is the last row index and LargeChange the number of whole visible rows. With
			// 10 rows in 100 pixels, that gives Maximum 9 and LargeChange 5, so the bar can reach
			// at most value 5 (9-5+1).
			vScrollBar.Maximum = FieldInfoCollection.Count - 1;
			vScrollBar.LargeChange = Height / FieldHeight;
		}
		#endregion

		#region Events	handling
	
		private void vScrollBar_ValueChanged(object sender, EventArgs e)
		{
			FieldsTop = -vScrollBar.Value * FieldHeight;
			Draw();
		}
		
		#endregion

		#region Overridens

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.DrawImageUnscaled(t_bitmap, ClientRectangle);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			// The dropped field's column is looked up in the grid by name and hidden. The field is
			// then listed here and marked IsMoved, which the drag source checks once DoDragDrop
			// returns.
			TzFieldInfoReadOnly fieldInfo = e.Data.GetData(typeof(TzFieldInfoReadOnly)) as TzFieldInfoReadOnly;
			if (fieldInfo != null ) 
			{
				grid.Columns[fieldInfo.Name].Visible = false;

				FieldInfoCollection.Add(fieldInfo);
				
				fieldInfo.IsMoved = true;
				
				FResize();
				FieldResize();
				Draw();
			}
			else
				base.OnDragDrop(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			TzFieldInfoReadOnly fieldInfo = e.Data.GetData(typeof(TzFieldInfoReadOnly)) as TzFieldInfoReadOnly;

			if ((fieldInfo!=null)&&(fieldInfo.Grid == this.grid))
				e.Effect = DragDropEffects.Move;
			else 
				base.OnDragOver(e);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			// While the drag continues, the header image follows the mouse; on drop or cancel,
			// both helper forms are hidden.
			if (e.Action == DragAction.Continue)
				gridDraw._formColumn.SetCoordDrag(Control.MousePosition - gridDraw._dxdy);
			else
			{
				gridDraw._formColumn.Hide();
				gridDraw._formArrows.Hide();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Integer division picks the row under the cursor: y=40 with FieldsTop -18 gives
			// (40+18)/18 = 3. The X test excludes clicks on the scroll bar.
			int curField = (e.Y - FieldsTop) / FieldHeight;
			
			if (curField < FieldInfoCollection.Count && e.X < vScrollBar.Left)
			{
				if (e.Button == MouseButtons.Left)
				{
					if (e.Clicks == 2)
					{
						TzFieldInfoReadOnly fieldInfo = FieldInfoCollection[curField];
						MakeColumnVisible(fieldInfo);
					}
					else if (e.Clicks == 1)
					{
						indColumn = curField;
						isDown = true;
				
						// Prepares the floating header image at row width before any drag starts,
						// so a following mouse move can show it straight away.
						gridDraw._dxdy.Height = 19;
						gridDraw._dxdy.Width = (Width-1) / 2;
						gridDraw.DrawColumn(FieldInfoCollection[curField].Description, rectColumn.Width+1);
						gridDraw._formColumn.ColRectSize = new Size(rectColumn.Width+1, FieldHeight-1);
					}
				}
				else
					base.OnMouseDown(e);
			}
			else
				base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (indColumn > -1 && isDown)
			{
				gridDraw._formColumn.SetCoordDrag(Control.MousePosition - gridDraw._dxdy);
				gridDraw._formColumn.Show();
				gridDraw._formColumn.BringToFront();

				// A fresh arrows form is created for each drag, because the one from the previous
				// drag has been disposed.
				gridDraw._formArrows = new TzFormArrowsReadOnly(grid);
				
				// DoDragDrop blocks until the drop completes or is cancelled, so the cleanup below
				// runs after the drag ends.
				DragDropEffects dropResult = DoDragDrop(FieldInfoCollection[indColumn], DragDropEffects.Move);

				// The entry is removed only if the drop was accepted and the target marked it
				// IsMoved.
				if (dropResult != DragDropEffects.None && FieldInfoCollection[indColumn].IsMoved)
				{
					FieldInfoCollection.Remove(FieldInfoCollection[indColumn]);
					FResize();
					FieldResize();
					Draw();
				}

				gridDraw._formArrows.Dispose();
				indColumn = -1;
				isDown = false;
			}
			else
				base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			isDown = false;
			base.OnMouseUp(e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Places the scroll bar inside a 1-pixel border on the right. Row rectangles stop 3
			// pixels short of it, and the text rectangle starts at x=2 and is 2 pixels narrower
			// still.
			vScrollBar.Left = Width - vScrollBar.Width - 1;
			vScrollBar.Height = Height - 2;

			rectColumnText.Height = rectColumn.Height = FieldHeight;
			rectColumn.Width = Width - vScrollBar.Width - 3;
			rectColumnText.Width = Width - vScrollBar.Width - 3 - 2;
			
			if (t_bitmap != null)
			{
				t_bitmap.Dispose();
				t_gr.Dispose();
			}

			// Bitmap needs positive dimensions, so a control shrunk to zero still gets a 1x1
			// bitmap instead of throwing.
			t_bitmap = new Bitmap(Math.Max(1, Width - vScrollBar.Width), Math.Max(1, Height));
			t_gr = Graphics.FromImage(t_bitmap);

			Draw();
			FieldResize();			

			base.OnResize (e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				vScrollBar.Dispose();
				stringFormat.Dispose();
			}
			base.Dispose (disposing);
		}

		#endregion

		#region Work with Fields Manipulate
		/// <summary>
		/// Inserts in ascending Description order, before the first entry that compares greater.
		/// Equal descriptions therefore go after existing ones, so adding "B" to [A, C] lands at
		/// index 1. string.CompareTo is culture-sensitive.
		/// </summary>
		internal void AddField(TzFieldInfoReadOnly value)
		{
			int place = FieldInfoCollection.Count;
			string cp = value.Description;
			
			for (int i = 0; i < FieldInfoCollection.Count; i++) 
			{
				if (FieldInfoCollection[i].Description.CompareTo(cp) > 0) 
				{
					place = i;
					break;
				}
			}

			FieldInfoCollection.Insert(place, value);
			Draw();
		}
		
		internal void RemoveField(TzFieldInfoReadOnly value)
		{
			FieldInfoCollection.Remove(value);
			Draw();
		}
		
		/// <summary>
		/// Finds the first listed field with this exact name; returns false, changing nothing, when
		/// none matches.
		/// </summary>
		internal bool MakeColumnVisible(string columnName)
		{
			TzFieldInfoReadOnly FieldInfo = null;

			foreach(TzFieldInfoReadOnly FInfo in FieldInfoCollection)
			{
				if (FInfo.Name == columnName)
				{
					FieldInfo = FInfo;	
					break;
				}
			}

			if (FieldInfo == null)
				return false;

			MakeColumnVisible(FieldInfo);

			return true;
		}

		private void MakeColumnVisible(TzFieldInfoReadOnly fi)
		{
			// The whole change sits between BeginUpdate and EndUpdate. The column's index is
			// captured before it becomes visible, then passed to ChangePlace with Columns.Count as
			// the target.
			grid.BeginUpdate();

			int IndOfColToIns = grid.Columns.IndexOf(grid.Columns[fi.Name]);
			FieldInfoCollection.Remove(fi);
			grid.Columns[fi.Name].Visible = true;
			grid.Columns.ChangePlace(IndOfColToIns, grid.Columns.Count);
			
			Draw();
			grid.EndUpdate();
		}

		public void Clear()
		{
			FieldInfoCollection.Clear();
			Draw();
		}
	
		#endregion
	}
}
