/*
 * Shows a collapsible tree in one column of a TzGrid. The constructor adds that column, with this
 * control as its edit control, and hooks the grid's filter events. Callers number rows with AddRow
 * and AddSubRows, which store a TzGridTreeNodeInfo in each row's cell of the column. Expanding a
 * node inserts its child rows directly under it, and collapsing removes them, recursing into
 * nested nodes. Before filtering, every node is expanded and its state saved; after filtering, the
 * saved states come back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using TelbeNix.Properties;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelriDor
{
	public class TzGridTreeNodeControl : Control, IControlsInfo
	{
		private TzGrid grid;
		public string ColumnName { get; private set; } = "TzGridTreeNodeControl";
		/// <summary>
		/// Tracks nesting of the filter events, so only the matching call pair expands and then
		/// restores nodes.
		/// </summary>
		private TzEventLocker _nodeLocker = new TzEventLocker(true);
		public static readonly Image groupImage = Resources.GroupClosed.ToBitmap();
		public static readonly Image itemImage = Resources.Report.ToBitmap();
		/// <summary>
		/// Draw changes this shared format before each string it draws.
		/// </summary>
		StringFormat stringFormat = StringFormat.GenericTypographic;

		public TzGridTreeNodeControl(TzGrid grid, string columnName = null)
		{
			this.grid = grid ?? throw new ArgumentNullException(nameof(grid));
			if (!string.IsNullOrEmpty(columnName))
			{
				ColumnName = columnName;
			}

			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;

			// add missing column
			var column = new TzColumn();
			column.Name = ColumnName;
			column.Width = 60;
			column.EditControl = this;
			// The column exists from construction, so every row created after it has a cell under
			// ColumnName.
			grid.Columns.Add(column);

			grid.BeforeFilterRows += Grid_BeforeFilterRows;
			grid.AfterFilterRows += Grid_AfterFilterRows;
		}

		/// <summary>
		/// Expands all collapsed nodes and keeps their old state in ExpandedValue. The BeginUpdate
		/// here is closed by the EndUpdate in Grid_AfterFilterRows.
		/// </summary>
		private void Grid_BeforeFilterRows()
		{
			// check block
			var oldStateLocker = _nodeLocker.Locked;
			_nodeLocker.Lock();
			// The expansion runs only if the locker already reported Locked before this call.
			if (oldStateLocker)
			{
				_nodeLocker.Lock();

				// show all rows
				grid.BeginUpdate();
				// Count is read again on each pass, so child rows inserted by an expansion are
				// visited too, and nested collapsed nodes open as well.
				for (int i = 0; i < grid.Rows.Count; i++)
				{
					TzRow row = grid.Rows[i];
					TzGridTreeNodeInfo info = (TzGridTreeNodeInfo)row[ColumnName].Value;
					if (info != null)
					{
						info.ExpandedValue = info.Expanded;
						if (!info.Expanded)
						{
							info.Expanded = true;
							ExpandRows(row, info.Rows, info.Expanded);
						}
					}
				}
			}
		}

		/// <summary>
		/// Restores each node's saved Expanded state, clears ExpandedValue, then adds or removes
		/// the node's child rows to match.
		/// </summary>
		private void Grid_AfterFilterRows()
		{
			_nodeLocker.Unlock();
			if (_nodeLocker.Locked)
			{
				for (int i = 0; i < grid.RowsCount; i++)
				{
					TzRow row = grid.Rows[i];
					TzGridTreeNodeInfo info = (TzGridTreeNodeInfo)row[ColumnName].Value;
					if (info != null)
					{
						if (info.ExpandedValue != null)
						{
							info.Expanded = (bool)info.ExpandedValue;
							info.ExpandedValue = null;
						}
						ExpandRows(row, info.Rows, info.Expanded);
					}
				}

				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Raises the shared counter before storing it, so an index of 0 gives this row Index 1.
		/// </summary>
		public void AddRow(ref int index, TzRow row)
		{
			index = index + 1;
			row[ColumnName].Value = new TzGridTreeNodeInfo(index);
		}

		/// <summary>
		/// Numbers the parent first and then each child in order. For example, index 0 with two
		/// children gives the parent 1 and the children 2 and 3, and leaves index at 3. Sort later
		/// uses these numbers to restore tree order.
		/// </summary>
		public void AddSubRows(ref int index, TzRow row, Image image, string text, List<TzRow> rows, bool expanded = false, bool isAutoExpand = false)
		{
			index = index + 1;
			TzGridTreeNodeInfo info = new TzGridTreeNodeInfo(index);

			foreach (var r in rows)
			{
				index = index + 1;
				r[ColumnName].Value = new TzGridTreeNodeInfo(index);
			}

			info.ParentRow = row;
			row[ColumnName].Editable = true;
			row[ColumnName].Visible = true;
			row[ColumnName].Value = info;
			info.Text = text;
			info.Image = image;
			// Rows stays unset when the list is empty.
			if (rows != null && rows.Count > 0)
			{
				info.Rows = new List<TzRow>(rows);
			}

			info.Expanded = expanded;
			info.IsAutoExpand = isAutoExpand;
			// Auto-expand nodes always start expanded, whatever the expanded argument says.
			if (info.IsAutoExpand && !info.Expanded)
				info.Expanded = true;

			if (info.Expanded)
				ExpandRows(row, info.Rows, true);
		}

		/// <summary>
		/// Inserting at the parent's position plus one puts each child's own children after that
		/// child but ahead of its later siblings. This gives a depth-first layout.
		/// </summary>
		private void ExpandRows(TzRow row, List<TzRow> rows, bool toExpand)
		{
			grid.BeginUpdate();
			try
			{
				TzGridTreeNodeInfo info = (TzGridTreeNodeInfo)row[ColumnName].Value;
				if (toExpand)
				{
					int index = grid.Rows.IndexOf(row) + 1;
					grid.InsertRows(index, rows.ToArray());
					foreach (var r in rows)
					{
						TzGridTreeNodeInfo sub_info = r[ColumnName].Value as TzGridTreeNodeInfo;
						// Children get their parent info only here, when they are first inserted.
						sub_info.Parent = info; // only row parent is set earlier        
						if (sub_info.IsAutoExpand && !sub_info.Expanded && sub_info.Rows.Count > 0)
						{
							// expand node                    
							sub_info.Expanded = !sub_info.Expanded;
							ExpandRows(r, sub_info.Rows, toExpand);
						}
					}
				}
				else
				{
					// Collapsing also sets every expanded child to collapsed, so the next expand
					// shows the children closed unless they auto-expand.
					grid.Rows.Remove(info.Rows);
					foreach (var r in rows)
					{
						TzGridTreeNodeInfo sub_info = r[ColumnName].Value as TzGridTreeNodeInfo;
						if (sub_info.Expanded && sub_info.Rows.Count > 0)
						{
							// shrink node
							sub_info.Expanded = !sub_info.Expanded;
							ExpandRows(r, sub_info.Rows, toExpand);
						}
					}
				}
			}
			finally
			{
				// The guard keeps EndUpdate from running on a grid whose control has already been
				// torn down.
				if (!IsDisposed)
					grid.EndUpdate();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			TzRow row = grid.SelectedRow;
			// Acts on the grid's selected row, not on the click point. Only left clicks on nodes
			// that have children toggle.
			if (row != null && e.Button == MouseButtons.Left)
			{
				TzGridTreeNodeInfo info = (TzGridTreeNodeInfo)row[ColumnName].Value;
				if (info != null && info.Rows.Count > 0)
				{
					// expand node
					info.Expanded = !info.Expanded;

					grid.BeginUpdate();
					try
					{
						ExpandRows(row, info.Rows, info.Expanded);
						// Re-sorting on this column after the toggle keeps the rows in Index
						// order.
						grid.Sort(ColumnName, SortOrder.Ascending);
					}
					finally
					{
						grid.EndUpdate();
					}
				}
			}
			// Runs on every mouse down, whether or not a node toggled.
			grid.ControlLostFocus(false, true);
		}

		/// <summary>
		/// Caches one text brush per fore color, so Draw does not build a new one for each cell.
		/// </summary>
		Dictionary<Color, Brush> ht_Brushes = new Dictionary<Color, Brush>();

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Draw(e.Graphics, ClientRectangle, info, Font, ForeColor, Color.Blue, true);
		}

		/// <summary>
		/// Indents 6 px per level, then draws a 6x6 box. For example, at level 2 with Left 0 the
		/// box sits at x 14. The icon starts 9 px later, at 23, as a square of the row's height,
		/// and the text follows it. Any part that would pass the right edge is skipped.
		/// </summary>
		public void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
		{
			g.FillRectangle(new SolidBrush(backColor), DisplayRectangle);
			string text = "";
			int level = 0;
			Image image = null;
			bool expanded = true;
			bool hasSubNodes = false;

			if (value != null && value is TzGridTreeNodeInfo)
			{
				TzGridTreeNodeInfo info = (TzGridTreeNodeInfo)value;
				text = info.Text;
				image = info.Image;
				level = info.Level;
				expanded = info.Expanded;
				hasSubNodes = info.Rows.Count > 0;
			}

			var pos_x = DisplayRectangle.Left + 2 + level * 6;
			if (hasSubNodes && (pos_x + 6 + 3) < DisplayRectangle.Right)
			{
				g.DrawRectangle(Pens.Gray, pos_x, DisplayRectangle.Top + DisplayRectangle.Height / 2 - 3, 6, 6);
				g.DrawLine(Pens.Gray, pos_x, DisplayRectangle.Top + DisplayRectangle.Height / 2, pos_x + 6, DisplayRectangle.Top + DisplayRectangle.Height / 2);
				// The horizontal line alone shows a minus; a collapsed node also gets a vertical
				// line, which makes a plus.
				if (!expanded)
					g.DrawLine(Pens.Gray, pos_x + 3, DisplayRectangle.Top + DisplayRectangle.Height / 2 - 3, pos_x + 3, DisplayRectangle.Top + DisplayRectangle.Height / 2 + 3);
			}
			pos_x = pos_x + 9;
			if (image != null && (pos_x + DisplayRectangle.Height + 2) < DisplayRectangle.Right)
			{
				g.DrawImage(image, pos_x, DisplayRectangle.Top, DisplayRectangle.Height, DisplayRectangle.Height);
				pos_x = pos_x + DisplayRectangle.Height + 2;
			}

			int next_x = pos_x - DisplayRectangle.X;
			// Text is drawn only if more than 8 px of width remain.
			if (DisplayRectangle.Width - next_x > 8)
			{
				if (!ht_Brushes.ContainsKey(foreColor))
				{
					ht_Brushes.Add(foreColor, new SolidBrush(foreColor));
				}

				RectangleF rectf = new RectangleF(pos_x, DisplayRectangle.Top + 2, DisplayRectangle.Width - next_x - 2, DisplayRectangle.Height);

				stringFormat.Alignment = StringAlignment.Near;
				stringFormat.LineAlignment = StringAlignment.Near;
				// A blue background, which is what OnPaint passes, gets white text.
				g.DrawString(text, font, (backColor == Color.Blue ? Brushes.White : ht_Brushes[foreColor]), rectf, stringFormat);
			}
		}

		public event EventHandler ValueChanged;

		public string ToolTipText
		{
			get { return string.Empty; }
		}

		public TzFilterControl FilterControl
		{
			get { return null; }
		}

		public bool GenerateValueChangedOnLeaving
		{
			get { return false; }
		}

		public bool IsDefaultDrawing
		{
			get
			{
				return false;
			}
		}

		public bool EmulateMouseClick
		{
			get
			{
				return true;
			}
		}

		public object DefaultValue
		{
			get { return null; }
			set { }
		}

		public bool IsBindingGrid
		{
			get { return false; }
			set { }
		}

		TzGridTreeNodeInfo info = null;

		public object Value
		{
			get { return info; }
			set
			{
				// Values of any other type are ignored, and the current info is kept.
				if (value == null || value is TzGridTreeNodeInfo)
				{
					info = (TzGridTreeNodeInfo)value;
				}
			}
		}

		public object IsCorrectValue(object value)
		{
			if (value == null || value is TzGridTreeNodeInfo)
				return true;
			return false;
		}

		/// <summary>
		/// Always false, so the column accepts no text filter.
		/// </summary>
		public bool ParseFilter(string text, ref object value, ref object minValue, ref object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			return false;
		}

		public string TextValue(object value)
		{
			if (value != null && value is TzGridTreeNodeInfo)
				return ((TzGridTreeNodeInfo)value).Text;
			return string.Empty;
		}

		/// <summary>
		/// Orders by the Index that AddRow and AddSubRows assigned, which restores the depth-first
		/// tree order. Each element must be a TzGridTreeNodeInfo.
		/// </summary>
		public void Sort(ArrayList ar)
		{
			var comparer = Comparer<TzGridTreeNodeInfo>.Create((k1, k2) => k1.Index.CompareTo(k2.Index));
			ar.Sort(comparer);
		}
	}
}
