/*
 * Paints toolbars, menu bars, status bars, combo boxes, drop-down and menu buttons, context menu
 * items and floating window borders with GDI+. It takes every colour, pen, brush and menu metric
 * from UISchema.Current at the moment of each call and keeps no state of its own. Each Draw method
 * gets the control or item plus a Graphics or PaintEventArgs and paints in layers: gradient
 * background, border, text, then image or glyph. MeasureContextMenuItem sets an item's Width and
 * Height. DrawContextMenuBarItem paints from those bounds and calls DrawItemText, DrawShortcut,
 * MeasureCheckImageBounds, DrawCheckImageBounds, DrawImage and DrawCheck. Gradient brushes built
 * for a fill are disposed once that fill is done.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace PelriDor
{
	public class TzUIDrawManager : ITzUIDrawMenuBarItem, ITzUIDrawBar, ITzUIDrawBarItem, ITZUIDrawMenuBar, ITZUIDrawFloatWindow
	{
		/// <summary>
		/// One shared instance, created when the type is first used and returned by DrawManager.
		/// The class has no fields besides this one, so every caller can share the same object.
		/// </summary>
		private static TzUIDrawManager m_drawManager = new TzUIDrawManager();
		public static TzUIDrawManager DrawManager
		{
			get
			{
				return TzUIDrawManager.m_drawManager;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public TzUIDrawManager()
		{
		}
		
		
		#region GraphicsObjects

		/// <summary>
		/// Has no body. Nothing is cached here, because each drawing method reads UISchema.Current
		/// on every call.
		/// </summary>
		public void InitializeGraphicsObjects()
		{
		}

		#endregion

		#region Bar Painting
		/// <summary>
		/// Fills the bar with a gradient from BarBeginColor to BarEndColor. Vertical bars use
		/// GetHGBrush and horizontal ones GetVGBrush, so the blend runs across the bar's thickness.
		/// It then draws a grip of 2x2 dots, each laid over a shadow dot shifted one pixel.
		/// </summary>
		public void DrawBar(UIBarBase bar, PaintEventArgs pe)
		{
			LinearGradientBrush brush;

			if (bar.IsVertical)
				brush = UISchema.Current.BarBeginColor.GetHGBrush(UISchema.Current.BarEndColor, bar.ClientRectangle);
			else
				brush = UISchema.Current.BarBeginColor.GetVGBrush(UISchema.Current.BarEndColor, bar.ClientRectangle);

			pe.Graphics.FillRectangle(brush, bar.ClientRectangle);

			if (bar.IsVertical)
			{
				// Vertical bars get a row of dots at y=4, stepping 4 pixels along x. The loop
				// limit is taken from bar.Height, and each shadow dot sits one pixel to the right.
				for (int x=4;x+4<bar.Height-4;x+=4)
				{
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsShadowColor.Brush,new Rectangle(x+1,4,2,2));
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsColor.Brush,new Rectangle(x,4,2,2));
				}
			}
			else
			{
				// Horizontal bars get a column of dots at x=3 with shadows at x=4, one pixel
				// lower. For Height 25 the test y+4<21 lets y be 4, 8, 12 and 16, giving four
				// dots.
				for (int y=4;y+4<bar.Height-4;y+=4)
				{
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsShadowColor.Brush,new Rectangle(4,y+1,2,2));
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsColor.Brush,new Rectangle(3,y,2,2));
				}
			}
			brush.Dispose();
		}

		/// <summary>
		/// Same grip as DrawBar, but the background always uses GetHGBrush with the BarManager
		/// colours. The loop limit is bar.Height instead of Height-4, so for Height 25 y runs 4
		/// through 20 and draws five dots.
		/// </summary>
		public void DrawMenuBar(UIBarBase bar, PaintEventArgs pe)
		{
			LinearGradientBrush brush = UISchema.Current.BarManagerBeginColor.GetHGBrush(UISchema.Current.BarManagerEndColor, bar.ClientRectangle);
			pe.Graphics.FillRectangle(brush, bar.ClientRectangle);

			if (bar.IsVertical)
			{
				for (int x=4;x+4<bar.Height;x+=4)
				{
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsShadowColor.Brush,new Rectangle(x+1,4,2,2));
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsColor.Brush,new Rectangle(x,4,2,2));
				}
			}
			else
			{
				for (int y=4;y+4<bar.Height;y+=4)
				{
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsShadowColor.Brush,new Rectangle(4,y+1,2,2));
					pe.Graphics.FillRectangle(UISchema.Current.BarPointsColor.Brush,new Rectangle(3,y,2,2));
				}
			}
			brush.Dispose();
		}

		/// <summary>
		/// Paints only the custom button area (CustomButtonRectangle) and its glyph: a short line
		/// with a small triangle under it. The glyph is placed by offsets from the bottom-right
		/// corner of the client rectangle. A selected button uses the selection gradient. Otherwise
		/// it uses the custom button gradient, with begin and end swapped on vertical toolbars.
		/// </summary>
		public void DrawToolBar(UIToolBar toolbar, PaintEventArgs pe)
		{
			Rectangle bounds = toolbar.CustomButtonRectangle;
			LinearGradientBrush brush = null;

			if (toolbar.CustomButtonSelected)
				brush = UISchema.Current.BarItemBeginSelectColor.GetVGBrush(UISchema.Current.BarItemEndSelectColor, bounds);
			else
			{
				if (toolbar.IsVertical)
					brush = UISchema.Current.ToolBarCustomButtonEndColor.GetVGBrush(UISchema.Current.ToolBarCustomButtonBeginColor, bounds);
				else
					brush = UISchema.Current.ToolBarCustomButtonBeginColor.GetVGBrush(UISchema.Current.ToolBarCustomButtonEndColor, bounds);
			}

			// The shadow shape is drawn first, and the main-colour shape over it one pixel up and
			// left. With a 100x25 client area the shadow line runs from (98,15) to (94,15), the
			// main line from (97,14) to (93,14), and the shadow triangle is
			// (99,18),(96,20),(94,18).
			if (!toolbar.IsVertical)
			{
				pe.Graphics.FillRectangle(brush, bounds);
				pe.Graphics.DrawLine(UISchema.Current.ToolBarCustomButtonShadowColor.Pen, new Point(toolbar.ClientRectangle.Width-2, toolbar.ClientRectangle.Height-10), new Point(toolbar.ClientRectangle.Width-6, toolbar.ClientRectangle.Height-10));
				Point[] points1 = new Point[] {
												  new Point(toolbar.ClientRectangle.Width-1, toolbar.ClientRectangle.Height-7),
												  new Point(toolbar.ClientRectangle.Width-4, toolbar.ClientRectangle.Height-5),
												  new Point(toolbar.ClientRectangle.Width-6, toolbar.ClientRectangle.Height-7)};
				pe.Graphics.FillPolygon(UISchema.Current.ToolBarCustomButtonShadowColor.Brush, points1);

				pe.Graphics.DrawLine(UISchema.Current.ToolBarCustomButtonColor.Pen, new Point(toolbar.ClientRectangle.Width-3, toolbar.ClientRectangle.Height-11), new Point(toolbar.ClientRectangle.Width-7, toolbar.ClientRectangle.Height-11));
				Point[] points2 = new Point[] {
												  new Point(toolbar.ClientRectangle.Width-2, toolbar.ClientRectangle.Height-8),
												  new Point(toolbar.ClientRectangle.Width-5, toolbar.ClientRectangle.Height-5),
												  new Point(toolbar.ClientRectangle.Width-7, toolbar.ClientRectangle.Height-8)};
				pe.Graphics.FillPolygon(UISchema.Current.ToolBarCustomButtonColor.Brush, points2);
			}
			else
			{
				// Vertical toolbars get the same glyph turned a quarter: the line is vertical near
				// x=Width-10 and the triangle points right.
				pe.Graphics.FillRectangle(brush, bounds);
				pe.Graphics.DrawLine(UISchema.Current.ToolBarCustomButtonShadowColor.Pen, new Point(toolbar.ClientRectangle.Width-10, toolbar.ClientRectangle.Height-2), new Point(toolbar.ClientRectangle.Width-10, toolbar.ClientRectangle.Height-6));
				Point[] points1 = new Point[] {
												  new Point(toolbar.ClientRectangle.Width-7, toolbar.ClientRectangle.Height-1),
												  new Point(toolbar.ClientRectangle.Width-5, toolbar.ClientRectangle.Height-4),
												  new Point(toolbar.ClientRectangle.Width-7, toolbar.ClientRectangle.Height-6)};
				pe.Graphics.FillPolygon(UISchema.Current.ToolBarCustomButtonShadowColor.Brush, points1);

				pe.Graphics.DrawLine(UISchema.Current.ToolBarCustomButtonColor.Pen, new Point(toolbar.ClientRectangle.Width-11, toolbar.ClientRectangle.Height-3), new Point(toolbar.ClientRectangle.Width-11, toolbar.ClientRectangle.Height-7));
				Point[] points2 = new Point[] {
												  new Point(toolbar.ClientRectangle.Width-8, toolbar.ClientRectangle.Height-2),
												  new Point(toolbar.ClientRectangle.Width-5, toolbar.ClientRectangle.Height-5),
												  new Point(toolbar.ClientRectangle.Width-8, toolbar.ClientRectangle.Height-7)};
				pe.Graphics.FillPolygon(UISchema.Current.ToolBarCustomButtonColor.Brush, points2);
			}
			brush.Dispose();
		}

		/// <summary>
		/// When the container sits on a form, the gradient's extent is the form's client size, not
		/// the container's. The colour at a point then depends on the form's size rather than the
		/// container's. A right-positioned container widens that area by one pixel on each side and
		/// uses a 180-degree angle, so the blend runs the other way.
		/// </summary>
		public void DrawBarContainer(UIBarContainer bar, PaintEventArgs pe)
		{
			LinearGradientBrush brush;
			if (bar.FindForm()!=null)
			{
				if (bar.Position==UIBarPosition.Right)
				{
					Rectangle r = bar.FindForm().ClientRectangle;
					r.Inflate(1,0);
					brush = new LinearGradientBrush(r, UISchema.Current.BarManagerBeginColor, UISchema.Current.BarManagerEndColor, 180f, true);
				}
				else
					brush = new LinearGradientBrush(bar.FindForm().ClientRectangle, UISchema.Current.BarManagerBeginColor, UISchema.Current.BarManagerEndColor, LinearGradientMode.Horizontal);
			}
			else
				brush = UISchema.Current.BarManagerBeginColor.GetHGBrush(UISchema.Current.BarManagerEndColor, bar.ClientRectangle);
			// Without a form, the gradient falls back to the container's own client rectangle
			// through GetHGBrush.
			pe.Graphics.FillRectangle(brush, bar.ClientRectangle);
			brush.Dispose();
		}

		public void DrawStatusBar (UIStatusBar bar, PaintEventArgs pe)
		{
			// Rows 0, 1 and 2 each get a one-pixel line in a different schema colour, forming the
			// top edge of the bar.
			pe.Graphics.DrawLine(UISchema.Current.StatusBarFirstLineColor.Pen, new Point(0,0), new Point(bar.Width,0));
			pe.Graphics.DrawLine(UISchema.Current.StatusBarSecondLineColor.Pen, new Point(0,1), new Point(bar.Width,1));
			pe.Graphics.DrawLine(UISchema.Current.StatusBarThirdColor.Pen, new Point(0,2), new Point(bar.Width,2));

			// The rest is a two-part vertical gradient: begin to middle, then middle to end. For
			// Height 22 the upper part covers y 3 to 14 (height 12). The lower part covers y 15 to
			// 20 (height 22-15-1=6). The end-colour line then goes on row 21.
			Rectangle upper = new Rectangle(0,3,bar.Width,(bar.Height/2)+1);
			LinearGradientBrush brush_u = UISchema.Current.StatusBarBeginColor.GetVGBrush(UISchema.Current.StatusBarMiddleColor, upper);
			pe.Graphics.FillRectangle(brush_u, upper);
			brush_u.Dispose();

			Rectangle lower = new Rectangle(0,upper.Bottom,bar.Width,bar.Height-upper.Bottom-1);
			LinearGradientBrush brush_l = UISchema.Current.StatusBarMiddleColor.GetVGBrush(UISchema.Current.StatusBarEndColor, lower);
			pe.Graphics.FillRectangle(brush_l, lower);
			brush_l.Dispose();

			pe.Graphics.DrawLine(UISchema.Current.StatusBarEndColor.Pen, new Point(0,bar.Height-1), new Point(bar.Width,bar.Height-1));
			Form frm = bar.FindForm();
			// The size grip is drawn only when the bar is on a form that is not maximized. Six
			// light dots form a stair in the corner, tracing from (Right-3,Height-3): three on the
			// bottom row 4 pixels apart, two on the row above, one at the top. The dark set
			// repeats this pattern one pixel up and left. Because the dark dots are drawn second,
			// the light ones show only along their bottom-right edge.
			if (frm!=null && frm.WindowState != FormWindowState.Maximized)
			{
				Rectangle dot = new Rectangle(bar.Right-3, bar.Height-3,2,2);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemLightColor.Brush,dot);
				
				dot.Offset(-4,0);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemLightColor.Brush,dot);
				
				dot.Offset(-4,0);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemLightColor.Brush,dot);

				dot.Offset(4,-4);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemLightColor.Brush,dot);

				dot.Offset(4,0);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemLightColor.Brush,dot);

				dot.Offset(0,-4);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemLightColor.Brush,dot);

				dot = new Rectangle(bar.Right-4, bar.Height-4,2,2);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemDarkColor.Brush,dot);
				
				dot.Offset(-4,0);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemDarkColor.Brush,dot);
				
				dot.Offset(-4,0);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemDarkColor.Brush,dot);

				dot.Offset(4,-4);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemDarkColor.Brush,dot);

				dot.Offset(4,0);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemDarkColor.Brush,dot);

				dot.Offset(0,-4);
				pe.Graphics.FillRectangle(UISchema.Current.StatusBarItemDarkColor.Brush,dot);
					
				// clipping for sizegrip
				GraphicsPath path = new GraphicsPath();
				// Setting the clip here makes anything drawn afterwards with this Graphics stay
				// out of the rightmost 16 pixels, where the grip sits.
				path.AddRectangle(new Rectangle(0,0,bar.Width-16,bar.Height));
				pe.Graphics.Clip = new Region(path);
				path.Dispose();
			}
		}

		/// <summary>
		/// Paints a highlight only when the item is selected or pushed and also enabled; a disabled
		/// item gets nothing here. Pushed takes priority over selected when choosing the gradient.
		/// </summary>
		public void DrawBarItemBase (UIButtonBase item, Graphics g)
		{
			if ((item.State & DrawItemState.Selected) != 0 || item.Pushed)
			{
				if (item.Enabled)
				{
					LinearGradientBrush brush;
					if (item.Pushed)
						brush = UISchema.Current.BarItemPushedBeginColor.GetVGBrush(UISchema.Current.BarItemPushedEndColor, item.Bounds);
					else
						brush = UISchema.Current.BarItemBeginSelectColor.GetVGBrush(UISchema.Current.BarItemEndSelectColor, item.Bounds);
					g.FillRectangle(brush, item.Bounds);
					// The width is cut by one because DrawRectangle outlines one pixel past the
					// width. That keeps the right edge inside the item's bounds.
					Size size = new Size(item.Size.Width-1, item.Size.Height);
					g.DrawRectangle(UISchema.Current.BarItemBorderColor.Pen, new Rectangle(item.Location, size));
					brush.Dispose();
				}
			}
		}

		public void DrawBarButtonBase (UIToolButton button, Graphics g)
		{
			// A sealed button gets its own gradient and border before any text or image is drawn
			// on top.
			if (button.Sealed)
			{
				LinearGradientBrush brush;
				brush = UISchema.Current.BarButtonSealedBeginColor.GetVGBrush(UISchema.Current.BarButtonSealedEndColor, button.Bounds);
				g.FillRectangle(brush, button.Bounds);
				g.DrawRectangle(UISchema.Current.BarItemBorderColor.Pen, button.Bounds);
				brush.Dispose();
			}

			// Text is centred both ways. Vertical buttons turn the text vertical and align it to
			// the near edge on the line axis.
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			if (button.IsVertical)
			{
				format.LineAlignment = StringAlignment.Near;
				format.FormatFlags = StringFormatFlags.DirectionVertical;
			}
			else
				format.FormatFlags = StringFormatFlags.NoWrap;
			// With no image, text is drawn only if ShowCaption is set. With an image, the image is
			// always drawn and the caption sits beside or below it.
			if (button.Image == null && button.ShowCaption)
			{
				if (button.Enabled)
					g.DrawString(button.Text, button.Font, UISchema.Current.BarButtonNormalTextColor.Brush, button.Bounds, format);
				else
					g.DrawString(button.Text, button.Font, UISchema.Current.BarButtonDisabledTextColor.Brush, button.Bounds, format);
			}
			else if (button.Image != null)
			{
				Rectangle imagebounds = new Rectangle(0,0,0,0);
				// Image only: the image is centred in the button, one pixel lower. A 24x22 button
				// at (0,0) with a 16x16 image puts the image at (4,4). DrawImageUnscaled uses only
				// this rectangle's location.
				if (button.Text == string.Empty || (button.ShowCaption == false))
					imagebounds = new Rectangle(new Point(button.Location.X+(button.Width-button.Image.Width)/2, button.Location.Y+(button.Height-button.Image.Height)/2+1), new Size(button.Image.Width, button.Height));
				else
				{
					// Image with caption: the image size is placed at the button's corner, shrunk
					// by 2 on every side, then made square. A 16x16 image becomes 12x12 at
					// Location+2. The width of this rectangle also sets where the text starts.
					imagebounds = new Rectangle(button.Location,new Size(button.Image.Width, button.Image.Height));
					imagebounds.Inflate(-2, -2);
					int delta;
					if (button.IsVertical)
						delta = imagebounds.Width-imagebounds.Height;
					else
						delta = imagebounds.Height-imagebounds.Width;
					// The longer side is cut to match the shorter. Height is cut from both ends,
					// so Y moves down. Width is cut with X put back, so only the right side
					// shrinks. A 20x16 image on a horizontal bar becomes 16x12 and then 12x12.
					if (delta>0)
						imagebounds.Inflate(0, -delta/2);
					if (delta<0)
					{
						int x = imagebounds.X;
						imagebounds.Inflate(delta/2, 0);
						imagebounds.X=x;
					}
				}
				// Vertical buttons place the text under the image, 5 pixels shorter than the space
				// left. Horizontal buttons start the text 5 pixels before the image's right edge.
				Rectangle txtr;
				if (button.IsVertical)
					txtr = new Rectangle(button.Location.X, button.Bounds.Top + imagebounds.Height, button.Bounds.Width, button.Bounds.Height - imagebounds.Height - 5);
				else
					txtr = new Rectangle(button.Location.X + imagebounds.Width-5, button.Bounds.Top, button.Bounds.Width - 5, button.Bounds.Height);
				if (button.ShowCaption)
				{
					if (button.Enabled)
						g.DrawString(button.Text, button.Font, UISchema.Current.BarButtonNormalTextColor.Brush, txtr, format);
					else
						g.DrawString(button.Text, button.Font, UISchema.Current.BarButtonDisabledTextColor.Brush, txtr, format);
				}
				// The image is drawn after the text, so it covers any overlap. Disabled images are
				// greyed by ControlPaint against the schema background colour.
				if (button.Enabled)
					g.DrawImageUnscaled(button.Image, imagebounds);
				else
					ControlPaint.DrawImageDisabled(g, button.Image, imagebounds.X, imagebounds.Y, UISchema.Current.BackgroundColor);
			}
		}

		/// <summary>
		/// Draws the caption in the item bounds. When enabled it also draws the field background,
		/// the drop button gradient and, when selected or pushed, the borders. The arrow and the
		/// selected item's text are drawn enabled or not.
		/// </summary>
		public void DrawBarComboBox(UIToolComboBox combobox, Graphics g)
		{
			Rectangle button = combobox.GetButtonRectangle();
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			if (combobox.IsVertical)
				format.FormatFlags = StringFormatFlags.DirectionVertical;
			else
				format.FormatFlags = StringFormatFlags.NoWrap;
			// Text
			if (combobox.ShowCaption)
			{
				if (combobox.Enabled)
					g.DrawString(combobox.Text, combobox.Font, UISchema.Current.BarButtonNormalTextColor.Brush, combobox.Bounds, format);
				else
					g.DrawString(combobox.Text, combobox.Font, UISchema.Current.BarButtonDisabledTextColor.Brush, combobox.Bounds, format);
			}
			if (combobox.Enabled)
			{
				Size comboSize = combobox.GetComboBoxRectangle().Size;
				// Background
				g.FillRectangle(UISchema.Current.ComboBoxItemNormalBackgroundColor.Brush, combobox.GetComboBoxRectangle());
			
				// Button
				LinearGradientBrush brush;
				// Brush choice: pushed uses the pushed gradient, unselected the plain button
				// gradient, and selected the selection gradient.
				if (combobox.Pushed)
					brush = UISchema.Current.BarItemPushedBeginColor.GetVGBrush(UISchema.Current.BarItemPushedEndColor, button);
				else
					if ((combobox.State & DrawItemState.Selected)==0)
					brush = UISchema.Current.ComboBoxButtonBeginColor.GetVGBrush(UISchema.Current.ComboBoxButtonEndColor, button);
				else
					brush = UISchema.Current.BarItemBeginSelectColor.GetVGBrush(UISchema.Current.BarItemEndSelectColor, button);
				// An unselected button is filled here. The selected-or-pushed branch below fills
				// the button with the same brush and then adds the borders.
				if ((combobox.State & DrawItemState.Selected)==0)
					g.FillRectangle(brush, button);
				
				// Border
				
				if ((combobox.State & DrawItemState.Selected)!=0 || combobox.Pushed)
				{
					g.FillRectangle(brush, button);
					Rectangle comboBorder = combobox.GetComboBoxRectangle();
					comboBorder = new Rectangle(comboBorder.Left,comboBorder.Top,comboBorder.Width-1,comboBorder.Height-1);
					g.DrawRectangle(UISchema.Current.BarItemBorderColor.Pen, comboBorder);
					// A one-pixel line separates field from button. On vertical combos the button
					// is below the field, so the line runs along the button's top. On horizontal
					// ones it runs one pixel left of the button.
					if (combobox.IsVertical)
						g.DrawLine(UISchema.Current.BarItemBorderColor.Pen, button.Left-1, button.Top, button.Right, button.Top);
					else
						g.DrawLine(UISchema.Current.BarItemBorderColor.Pen, button.Left-1, button.Top, button.Left-1, button.Top+button.Height);
				}
				brush.Dispose();
			}
			// Arrow
			Point[] arrow = new Point[] {
											new Point(button.Left+button.Width/2-3, button.Top+button.Height/2),
											new Point(button.Left+button.Width/2+3, button.Top+button.Height/2),
											new Point(button.Left+button.Width/2, button.Top+button.Height/2+3)};
			// Downward triangle, 6 wide and 3 tall, centred in the button. For a 13x20 button at
			// (100,0) the points are (103,10),(109,10),(106,13).
			g.FillPolygon(UISchema.Current.ToolBarCustomButtonColor.Brush, arrow);

			Rectangle settextRect;
			// The text area is the field minus the button: minus its height on vertical combos,
			// minus its width on horizontal ones.
			if (combobox.IsVertical)
				settextRect = new Rectangle(combobox.GetComboBoxRectangle().Location.X, combobox.GetComboBoxRectangle().Location.Y,
					combobox.GetComboBoxRectangle().Width, combobox.GetComboBoxRectangle().Height-button.Height);
			else
				settextRect = new Rectangle(combobox.GetComboBoxRectangle().Location.X, combobox.GetComboBoxRectangle().Location.Y,
					combobox.GetComboBoxRectangle().Width-button.Width, combobox.GetComboBoxRectangle().Height);
			// A negative SelectedIndex means nothing is selected, so no text is drawn and
			// SelectedItem is not read.
			if (combobox.SelectedIndex>=0)
				g.DrawString(combobox.SelectedItem.ToString(), combobox.Font, UISchema.Current.ComboBoxItemNormalTextColor.Brush, settextRect, format);
		}

		public void DrawBarComboBoxItem(UIComboBoxItem item, Graphics g)
		{
			// A null item draws nothing.
			if (item == null)
				return;

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
			// Selected items use the selected background and text colours; all others use the
			// normal pair. The font comes from the owning combo box.
			if ((item.State & DrawItemState.Selected)!=0)
			{
				g.FillRectangle(UISchema.Current.ComboBoxItemSelectedBackgroundColor.Brush, item.Bounds);
				g.DrawString(item.Text, item.Owner.Font, UISchema.Current.ComboBoxItemSelectedTextColor.Brush, item.Bounds, format);
			}
			else
			{
				g.FillRectangle(UISchema.Current.ComboBoxItemNormalBackgroundColor.Brush, item.Bounds);
				g.DrawString(item.Text, item.Owner.Font, UISchema.Current.ComboBoxItemNormalTextColor.Brush, item.Bounds, format);
			}
		}

		/// <summary>
		/// Draws two nested one-pixel frames: a shadow at the region's edge and the border one
		/// pixel inside. The form must have a Region set, as its bounds are read from it. One is
		/// taken off width and height so DrawRectangle stays inside those bounds.
		/// </summary>
		public void DrawBarComboBoxBorder(Form form, Graphics g)
		{
			RectangleF r = form.Region.GetBounds(g);
			Rectangle rect = new Rectangle((int)r.X, (int)r.Y, (int)r.Width-1, (int)r.Height-1);
			g.DrawRectangle(UISchema.Current.ComboBoxShadowBorderColor.Pen, rect);
			rect.Inflate(-1,-1);
			g.DrawRectangle(UISchema.Current.ComboBoxBorderColor.Pen, rect);
		}

		/// <summary>
		/// Has no body, so calls to it paint nothing.
		/// </summary>
		public void DrawBarDropDownButtonBase(UIDropDownButtonBase dropbtn, Graphics g)
		{
		}

		public void DrawBarDropDownButton(UIDropDownButton dropbtn, Graphics g)
		{
			// Selected but not pushed draws only a split line at the button's left edge. Pushed
			// repaints the whole item with the pushed gradient, border and text. The arrow is
			// drawn in every state.
			Rectangle button = dropbtn.GetButtonRectangle();
			// Split
			if ((dropbtn.State & DrawItemState.Selected)!=0 && dropbtn.Pushed==false)
				g.DrawLine(UISchema.Current.BarItemBorderColor.Pen, new Point(button.Left,button.Top), new Point(button.Left,button.Bottom));
			else
				if (dropbtn.Pushed)
			{
				LinearGradientBrush brush;
				brush = UISchema.Current.BarItemPushedBeginColor.GetVGBrush(UISchema.Current.BarItemPushedEndColor, dropbtn.Bounds);
				g.FillRectangle(brush, dropbtn.Bounds);
				Size size = new Size(dropbtn.Size.Width-1, dropbtn.Size.Height);
				g.DrawRectangle(UISchema.Current.BarItemBorderColor.Pen, new Rectangle(dropbtn.Location, size));
				brush.Dispose();
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				if (dropbtn.IsVertical)
					format.LineAlignment = StringAlignment.Near;
				else
					format.LineAlignment = StringAlignment.Center;
				if (dropbtn.IsVertical)
					format.FormatFlags = StringFormatFlags.DirectionVertical;
				else
					format.FormatFlags = StringFormatFlags.NoWrap;
				// HotkeyPrefix.Show turns an ampersand in the text into an underline under the
				// next character.
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				Rectangle txtRect = new Rectangle(dropbtn.Bounds.Left, dropbtn.Bounds.Top, dropbtn.Bounds.Width - button.Width, dropbtn.Bounds.Height-button.Height);
				if (dropbtn.Enabled)
					g.DrawString(dropbtn.Text, dropbtn.Font, UISchema.Current.BarButtonNormalTextColor.Brush, dropbtn.Bounds, format);
				else
					g.DrawString(dropbtn.Text, dropbtn.Font, UISchema.Current.BarButtonDisabledTextColor.Brush, dropbtn.Bounds, format);
			}
			// Arrow
			Point[] arrow = new Point[] {
											new Point(button.Left+2, button.Top+button.Height/2),
											new Point(button.Left+7, button.Top+button.Height/2),
											new Point(button.Left+4, button.Top+button.Height/2+3)};
			// Small downward triangle near the button's left. For a button at (40,0) with height
			// 20 the points are (42,10),(47,10),(44,13).
			g.FillPolygon(UISchema.Current.ToolBarCustomButtonColor.Brush, arrow);
		}

		public void DrawBarMenuButton (UIMenuButton button, Graphics g)
		{
			// While its popup is open, the button gets the pushed gradient and border. The text is
			// drawn centred every time, with ampersands shown as underlines.
			if (button.IsPopup)
			{
				LinearGradientBrush brush;
				brush = UISchema.Current.BarItemPushedBeginColor.GetVGBrush(UISchema.Current.BarItemPushedEndColor, button.Bounds);
				g.FillRectangle(brush, button.Bounds);
				Size size = new Size(button.Size.Width-1, button.Size.Height);
				g.DrawRectangle(UISchema.Current.BarItemBorderColor.Pen, new Rectangle(button.Location, size));
				brush.Dispose();
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			if (button.IsVertical)
				format.FormatFlags = StringFormatFlags.DirectionVertical;
			else
				format.FormatFlags = StringFormatFlags.NoWrap;
			format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			if (button.Enabled)
				g.DrawString(button.Text, button.Font, UISchema.Current.BarButtonNormalTextColor.Brush, button.Bounds, format);
			else
				g.DrawString(button.Text, button.Font, UISchema.Current.BarButtonDisabledTextColor.Brush, button.Bounds, format);
		}

		/// <summary>
		/// Draws two one-pixel lines, the second in the shadow colour one pixel right and down. On
		/// vertical bars they run horizontally at Y+4. On horizontal bars they run vertically at
		/// X+4.
		/// </summary>
		public void DrawBarSeparator(UIToolSeparator item, Graphics g)
		{
			if (item.IsVertical)
			{
				g.DrawLine(UISchema.Current.BarPointsColor.Pen, new Point(item.Location.X+2, item.Location.Y + 4), new Point(item.Location.X+item.Width-2, item.Location.Y+4));
				g.DrawLine(UISchema.Current.BarPointsShadowColor.Pen, new Point(item.Location.X+3, item.Location.Y + 5), new Point(item.Location.X+item.Width-1, item.Location.Y+5));
			}
			else
			{
				g.DrawLine(UISchema.Current.BarPointsColor.Pen, new Point(item.Location.X+4, item.Location.Y + 2), new Point(item.Location.X+4, item.Location.Y+item.Height-2));
				g.DrawLine(UISchema.Current.BarPointsShadowColor.Pen, new Point(item.Location.X+5, item.Location.Y + 3), new Point(item.Location.X+5, item.Location.Y+item.Height-1));
			}
		}

		// DrawStatusBarItem
		public void DrawStatusBarItem(UIStatusBarItem item, Graphics g)
		{
			// Border
			int BorderIndent = 2;
			// The border box is inset 2 on the left and 5 at the top, and its right edge lands on
			// the item's right edge. For an item at (10,0) sized 80x22 this gives (12,5,78,16),
			// with right 90 and bottom 21.
			Rectangle borders = new Rectangle(item.Location.X+BorderIndent, item.Location.Y+BorderIndent+3, item.Bounds.Width-BorderIndent, item.Bounds.Height-BorderIndent-4);
			// Raised: light top and left, dark bottom and right. Sunken swaps the two. Line draws
			// only a dark and a light divider at the right edge, shortened by BorderIndent at each
			// end. Flat: a dark outline. None and any other value draw no border.
			switch (item.BorderStyle)
			{
				case UIStatusBarItemBorderStyle.Raised:
					g.DrawLine(UISchema.Current.StatusBarItemLightColor.Pen, new Point(borders.Left,borders.Top), new Point(borders.Left,borders.Bottom));
					g.DrawLine(UISchema.Current.StatusBarItemLightColor.Pen, new Point(borders.Left,borders.Top), new Point(borders.Right,borders.Top));
					g.DrawLine(UISchema.Current.StatusBarItemDarkColor.Pen, new Point(borders.Left,borders.Bottom), new Point(borders.Right,borders.Bottom));
					g.DrawLine(UISchema.Current.StatusBarItemDarkColor.Pen, new Point(borders.Right,borders.Top), new Point(borders.Right,borders.Bottom));
					break;
				case UIStatusBarItemBorderStyle.Sunken:
					g.DrawLine(UISchema.Current.StatusBarItemDarkColor.Pen, new Point(borders.Left,borders.Top), new Point(borders.Left,borders.Bottom));
					g.DrawLine(UISchema.Current.StatusBarItemDarkColor.Pen, new Point(borders.Left,borders.Top), new Point(borders.Right,borders.Top));
					g.DrawLine(UISchema.Current.StatusBarItemLightColor.Pen, new Point(borders.Left,borders.Bottom), new Point(borders.Right,borders.Bottom));
					g.DrawLine(UISchema.Current.StatusBarItemLightColor.Pen, new Point(borders.Right,borders.Top), new Point(borders.Right,borders.Bottom));
					break;
				case UIStatusBarItemBorderStyle.Line:
					g.DrawLine(UISchema.Current.StatusBarItemDarkColor.Pen, new Point(borders.Right,borders.Top+BorderIndent), new Point(borders.Right,borders.Bottom-BorderIndent));
					g.DrawLine(UISchema.Current.StatusBarItemLightColor.Pen, new Point(borders.Right+1,borders.Top+BorderIndent), new Point(borders.Right+1,borders.Bottom-BorderIndent));
					break;
				case UIStatusBarItemBorderStyle.Flat:
					g.DrawRectangle(UISchema.Current.StatusBarItemDarkColor.Pen, borders);
					break;
				case UIStatusBarItemBorderStyle.None:
					break;
			}
			// The text box is inset 3 pixels from the left and top, not the border's 2 and 5.
			Rectangle textrectangle = new Rectangle(item.Location.X+BorderIndent+1, item.Location.Y+BorderIndent+1, item.Bounds.Width-BorderIndent - 1, item.Bounds.Height-BorderIndent-1);
			// The text joins a leading space, Text, Splitter and Value. Text "Line", Splitter ": "
			// and Value "12" give " Line: 12".
			string text = " "+item.Text+item.Splitter+item.Value;
			// The text
			StringFormat format = new StringFormat();
			// Horizontal alignment comes from the item. Vertical items switch to vertical text
			// aligned near the start.
			format.Alignment = item.Alignment;
			format.LineAlignment = StringAlignment.Center;
			if (item.IsVertical)
			{
				format.LineAlignment = StringAlignment.Near;
				format.FormatFlags = StringFormatFlags.DirectionVertical;
			}
			else
				format.FormatFlags = StringFormatFlags.NoWrap;
			g.DrawString(text, item.Font, UISchema.Current.BarButtonNormalTextColor.Brush, textrectangle, format);
		}
		#endregion


		#region Context Menu Bar Item Painting
		public void DrawContextMenuBarItem(UIMenuItem menuItem, Graphics g)
		{
			// The whole item is filled with the background colour, then a strip
			// ContextMenuGlyphWidth wide at the left gets the glyph gradient.
			Rectangle bounds = menuItem.Bounds;
			Rectangle glyphRect = new Rectangle(bounds.Location, new Size(UISchema.Current.ContextMenuGlyphWidth, bounds.Height));
			Brush glyphBrush = UISchema.Current.ContextMenuBeginGlyphColor.GetHGBrush(UISchema.Current.ContextMenuEndGlyphColor, glyphRect);
			g.FillRectangle(UISchema.Current.BackgroundColor.Brush, menuItem.Bounds);
			g.FillRectangle(glyphBrush, glyphRect);
			// Text that trims to "-" or "_" marks a separator. It is drawn as one line on the
			// item's second row, starting at ContextMenuTextIdent.
			if ( menuItem.Text.Trim() == "-" || menuItem.Text.Trim() == "_" )
				g.DrawLine(UISchema.Current.ContextMenuSeparatorColor.Pen, UISchema.Current.ContextMenuTextIdent, bounds.Y+1, UISchema.Current.ContextMenuTextIdent+bounds.Width, bounds.Y+1);
			else
			{
				Size textSize = g.MeasureString(menuItem.Text, UISchema.Current.ContextMenuTextFont).ToSize();
				// The text is centred vertically. For bounds with Y 20 and height 22, and text 15
				// high, the top is 20+(22-15-1)/2=23.
				Rectangle textbounds = new Rectangle(UISchema.Current.ContextMenuTextIdent, bounds.Y+(bounds.Height-textSize.Height-1)/2, bounds.Width-UISchema.Current.ContextMenuTextIdent, textSize.Height);
				// Disabled and selected: background fill, selection border, disabled text.
				// Disabled only: disabled text. Selected only: selection fill and border with
				// selected text. Otherwise: normal text.
				if ((menuItem.State & DrawItemState.Disabled)!=0)
				{
					if ((menuItem.State & DrawItemState.Selected)!=0)
					{
						// bounds is reassigned one pixel smaller for DrawRectangle. The submenu
						// arrow further down is then placed from this smaller rectangle on
						// selected items.
						bounds = new Rectangle(bounds.Location, new Size(bounds.Width-1, bounds.Height-1));
						g.FillRectangle(UISchema.Current.BackgroundColor.Brush, bounds);
						g.DrawRectangle(UISchema.Current.ContextMenuSelectionBorderColor.Pen, bounds);
						DrawItemText(menuItem, g, UISchema.Current.ContextMenuTextFont, UISchema.Current.ContextMenuDisabledTextColor.Brush, textbounds);
					}
					else
						DrawItemText(menuItem, g, UISchema.Current.ContextMenuTextFont, UISchema.Current.ContextMenuDisabledTextColor.Brush, textbounds);
				}
				else if ((menuItem.State & DrawItemState.Selected)!=0)
				{
					bounds = new Rectangle(bounds.Location, new Size(bounds.Width-1, bounds.Height-1));
					g.FillRectangle(UISchema.Current.ContextMenuSelectionBackgroundColor.Brush, bounds);
					g.DrawRectangle(UISchema.Current.ContextMenuSelectionBorderColor.Pen, bounds);
					DrawItemText(menuItem, g, UISchema.Current.ContextMenuTextFont, UISchema.Current.ContextMenuSelectedTextColor.Brush, textbounds);
				}
				else
					DrawItemText(menuItem, g, UISchema.Current.ContextMenuTextFont, UISchema.Current.ContextMenuNormalTextColor.Brush, textbounds);

				// The shortcut is drawn at the right side of the item, on the same row as the
				// text.
				DrawShortcut(menuItem, g, textbounds);

				// An image takes precedence: a checked item with an image gets the check box
				// behind the image instead of a check mark. Without an image, Checked draws box
				// and mark. Only a radio item that is not checked reaches the ring branch.
				if (menuItem.Image != null)
				{
					Rectangle checkRectangle = MeasureCheckImageBounds(menuItem, g);
					if (menuItem.Checked)
						DrawCheckImageBounds(menuItem, g, checkRectangle);
					DrawImage(menuItem, g, checkRectangle);
				}
				else if (menuItem.Checked)
				{
					Rectangle checkRectangle = MeasureCheckImageBounds(menuItem, g);
					DrawCheckImageBounds(menuItem, g, checkRectangle);;
					DrawCheck(menuItem, g, checkRectangle);
				}
				else if (menuItem.RadioCheck)
				{
					// Draws an outline circle inset by a third of the box width on each side. An
					// 18x18 box gives a 6x6 ring at its centre.
					Rectangle checkRectangle = MeasureCheckImageBounds(menuItem, g);
					SolidBrush brush = ((menuItem.State&DrawItemState.Disabled)!=0)? new SolidBrush(UISchema.Current.ContextMenuDisabledTextColor): new SolidBrush(UISchema.Current.ContextMenuNormalTextColor);
					Point center = new Point(checkRectangle.X + checkRectangle.Width/2, checkRectangle.Y + checkRectangle.Width/2);
					Rectangle glyph = Rectangle.Inflate(checkRectangle, -checkRectangle.Width/3, -checkRectangle.Width/3);
					glyph.Width = glyph.Height;
					using (Pen pen = new Pen(brush))
						g.DrawEllipse(pen, glyph);
				}

				// Items with child items get a right-pointing triangle 5 wide and 8 tall, near the
				// right edge and in the disabled colour when the item is disabled.
				if (menuItem.Items.Count > 0)
				{
					Point[] arrow = new Point[] {
												   new Point(bounds.Right-6, bounds.Top + bounds.Height/2),
												   new Point(bounds.Right-11, bounds.Top + bounds.Height/2 - 4),
												   new Point(bounds.Right-11, bounds.Top + bounds.Height/2 + 4)};
					if (menuItem.Enabled)
						g.FillPolygon( UISchema.Current.ContextMenuNormalTextColor.Brush, arrow );
					else
						g.FillPolygon( UISchema.Current.ContextMenuDisabledTextColor.Brush, arrow );
				}
			}
			// The glyph brush is disposed here, so it is released on both the separator path and
			// the text path.
			glyphBrush.Dispose();
		}

		/// <summary>
		/// Draws the item text in the given font and brush, clipped to rect. HotkeyPrefix.Show
		/// underlines the character after an ampersand.
		/// </summary>
		public void DrawItemText(UIMenuItem menuItem, Graphics g, Font font, Brush brush, Rectangle rect)
		{
			StringFormat format = new StringFormat();
			format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			g.DrawString(menuItem.Text, font, brush, rect, format);
		}

		/// <summary>
		/// Draws the border at the region's edge, then two background-colour frames one and two
		/// pixels inside it. The menu must have a Region set.
		/// </summary>
		public void DrawContextMenuBar(UIContextMenu menu, Graphics g)
		{
			RectangleF b = menu.Region.GetBounds(g);
			Rectangle rect = new Rectangle((int)b.Left, (int)b.Top, (int)b.Width-1, (int)b.Height-1);
			g.DrawRectangle(UISchema.Current.BorderColor.Pen, rect);
			g.DrawRectangle(UISchema.Current.BackgroundColor.Pen, Rectangle.Inflate(rect, -1, -1));
			g.DrawRectangle(UISchema.Current.BackgroundColor.Pen, Rectangle.Inflate(rect, -2, -2));
		}

		public void MeasureContextMenuItem(UIMenuItem menuItem)
		{
			Size textSize = Size.Empty;
			// If this item is a separator then set the size specifically
			if ( menuItem.Text.Trim() == "-" || menuItem.Text.Trim() == "_" )
			{
				menuItem.Width = 20+UISchema.Current.ContextMenuTextIdent;
				menuItem.Height = 3;
			}
			else
			{
				string text = menuItem.Text;
				// The shortcut enum name is added after three spaces before measuring. Its width
				// is then added once more below, on top of the combined string's width.
				if (menuItem.ShowShortcut && menuItem.Shortcut != Shortcut.None)
					text = text+"   "+menuItem.Shortcut.ToString();
				textSize = UIUtils.TextSize(text, UISchema.Current.ContextMenuTextFont);
				menuItem.Width = textSize.Width + UISchema.Current.ContextMenuTextIdent + UISchema.Current.ContextMenuTextPostIdent; 
				// The height comes from the schema's GetContextMenuItemHeight for the measured
				// text height. The width adds the text indent before and after the text.
				menuItem.Height = UISchema.Current.GetContextMenuItemHeight(textSize.Height);
				if (menuItem.ShowShortcut && menuItem.Shortcut != Shortcut.None)
				{
					Rectangle t = Rectangle.Empty;
					t.Size = UIUtils.TextSize(menuItem.Shortcut.ToString(), UISchema.Current.ContextMenuTextFont);
					t.Location = new Point(menuItem.Bounds.X + menuItem.Bounds.Width - t.Width, menuItem.Bounds.Y);
					menuItem.Width += t.Width;
				}
			}
		}

		/// <summary>
		/// Builds a box inside the left glyph strip: strip width ContextMenuGlyphWidth, item height
		/// minus one, shrunk by one, then the longer side cut to the shorter. Width 24 and item
		/// height 22 give 22x19 after the shrink. Delta is -3, and -3/2 truncates to -1, so the
		/// width drops to 20 with X kept: a 20x19 box, one pixel off square.
		/// </summary>
		public Rectangle MeasureCheckImageBounds(UIMenuItem menuItem, Graphics g)
		{
			Rectangle glyphrect = new Rectangle(menuItem.Bounds.Location, new Size(menuItem.Bounds.Width-1, menuItem.Bounds.Height-1));
			Rectangle measureRect = new Rectangle(glyphrect.Location, new Size(UISchema.Current.ContextMenuGlyphWidth, glyphrect.Height));
			measureRect.Inflate(-1,-1);
			int delta = measureRect.Height-measureRect.Width;
			if (delta>0)
				measureRect.Inflate(0, -delta/2);
			if (delta<0)
			{
				int x = measureRect.X;
				measureRect.Inflate(delta/2, 0);
				measureRect.X=x;
			}
			return measureRect;
		}

		public void DrawCheckImageBounds(UIMenuItem menuItem, Graphics g, Rectangle measureRect)
		{
			// Disabled items get only an outline. Enabled ones get a fill whose fixed colour
			// depends on selection, then the selection border.
			if ((menuItem.State & DrawItemState.Disabled)!=0)
				g.DrawRectangle(UISchema.Current.ContextMenuDisabledTextColor.Pen, measureRect);
			else
			{
				if ((menuItem.State & DrawItemState.Selected)!=0)
					g.FillRectangle(new SolidBrush(Color.FromArgb(254,128,62)), measureRect);
				else
					g.FillRectangle(new SolidBrush(Color.FromArgb(255,192,111)), measureRect);
				g.DrawRectangle(UISchema.Current.ContextMenuSelectionBorderColor.Pen, measureRect);
			}
		}

		/// <summary>
		/// Centres the image inside the box shrunk by one. A 20x19 box at (1,1) and a 16x16 image
		/// give the box (2,2,18,17) and an image origin of (3,2).
		/// </summary>
		public void DrawImage(UIMenuItem menuItem, Graphics g, Rectangle measureRect)
		{
			Rectangle r = new Rectangle(0,0,menuItem.Image.Width, menuItem.Image.Height);
			measureRect.Inflate(-1,-1);
			r.X = measureRect.X+(measureRect.Width-r.Width)/2;
			r.Y = measureRect.Y+(measureRect.Height-r.Height)/2;
			if (menuItem.Enabled)
				g.DrawImageUnscaled(menuItem.Image, r);
			else
				ControlPaint.DrawImageDisabled(g, menuItem.Image, r.X, r.Y, UISchema.Current.BackgroundColor);
		}

		private void DrawShortcut(UIMenuItem menuItem, Graphics g, Rectangle measureRect)
		{
			// Shortcut enum names are made readable by adding a plus after each modifier.
			// "CtrlShiftS" becomes "Ctrl+Shift+S".
			if (menuItem.ShowShortcut && menuItem.Shortcut != Shortcut.None)
			{
				string str = menuItem.Shortcut.ToString();
				str = menuItem.Shortcut.ToString();
				str = str.Replace("Ctrl","Ctrl+");
				str = str.Replace("Shift", "Shift+");
				str = str.Replace("Alt", "Alt+");
				Rectangle t = Rectangle.Empty;
				t.Size = g.MeasureString(str, UISchema.Current.ContextMenuTextFont).ToSize();
				// Five pixels of padding go on the measured width, and the box sits 5 more pixels
				// in from the item's right edge, aligned with the text row.
				t.Size = new Size(t.Size.Width + 5, t.Height);
				t.Location = new Point(menuItem.Bounds.X + menuItem.Bounds.Width - t.Width - 5,measureRect.Y);
				if ((menuItem.State & DrawItemState.Disabled)!=0)
					g.DrawString(str, UISchema.Current.ContextMenuTextFont, UISchema.Current.ContextMenuDisabledTextColor.Brush, t);
				else
					g.DrawString(str, UISchema.Current.ContextMenuTextFont, (menuItem.State & DrawItemState.Selected)!=0?
						UISchema.Current.ContextMenuSelectedTextColor.Brush: UISchema.Current.ContextMenuNormalTextColor.Brush, t);
			}
		}

		public void DrawCheck(UIMenuItem menuItem, Graphics g, Rectangle measureRect)
		{
			// A plain check is drawn as two strokes with a 2-pixel pen, using the disabled colour
			// when the item is disabled. Each end point's X moves by the same amount as its Y,
			// giving 45-degree strokes. In an 18x18 box at (0,0) the first stroke runs from (6,9)
			// to (9,12).
			if (!menuItem.RadioCheck)
			{
				Pen pen = ((menuItem.State&DrawItemState.Disabled)!=0)? new Pen(UISchema.Current.ContextMenuDisabledTextColor, 2): new Pen(UISchema.Current.ContextMenuNormalTextColor, 2);
				Point a1 = new Point(measureRect.X + measureRect.Width/3, measureRect.Y+measureRect.Height/2);
				Point a2 = new Point(0, measureRect.Y + measureRect.Height*2/3);
				a2.X = a1.X + a2.Y - a1.Y;
				g.DrawLine(pen, a1, a2);
				a2.Y ++;
				Point a3 = new Point(0, measureRect.Y + measureRect.Height/3);
				a3.X = a2.X + a3.Y - a2.Y;
				g.DrawLine(pen, a2, a3);				
				pen.Dispose();
			}
			else
			{
				// Radio items get a filled circle inset by a third of the box width. Its width is
				// set to its height so it stays round.
				SolidBrush brush = ((menuItem.State&DrawItemState.Disabled)!=0)? new SolidBrush(UISchema.Current.ContextMenuDisabledTextColor): new SolidBrush(UISchema.Current.ContextMenuNormalTextColor);
				Point center = new Point(measureRect.X + measureRect.Width/2, measureRect.Y + measureRect.Width/2);
				Rectangle glyph = Rectangle.Inflate(measureRect, -measureRect.Width/3, -measureRect.Width/3);
				glyph.Width = glyph.Height;
				g.FillEllipse(brush, glyph);
			}
		}

		#endregion


		#region Manager Drawings
		/// <summary>
		/// Fills the panel with the dark float window colour and writes the text at its top-left
		/// corner in a 10-point bold Arial font, created on each call.
		/// </summary>
		public void DrawTopPanel(string text, Panel panel, Graphics g)
		{
			Font font = new Font("Arial", 10, FontStyle.Bold);

			g.FillRectangle(UISchema.Current.FloatWindowDarkColor.Brush, panel.ClientRectangle);
			g.DrawString(text, font, UISchema.Current.FLoatWindowLightColor.Brush, new Point(0,0));
		}


		/// <summary>
		/// Draws three nested one-pixel frames from the region's bounds: two dark, then a light one
		/// innermost. The window must have a Region set.
		/// </summary>
		public void DrawFloatWindowBorder(UIFloatWindow form, Graphics g)
		{
			RectangleF b = form.Region.GetBounds(g);
			Rectangle rect = new Rectangle((int)b.X, (int)b.Y, (int)b.Width-1, (int)b.Height-1);
			g.DrawRectangle(UISchema.Current.FloatWindowDarkColor.Pen, rect);
			rect.Inflate(-1,-1);
			g.DrawRectangle(UISchema.Current.FloatWindowDarkColor.Pen, rect);
			rect.Inflate(-1,-1);
			g.DrawRectangle(UISchema.Current.FLoatWindowLightColor.Pen, rect);
		}


		#endregion
	}
}
