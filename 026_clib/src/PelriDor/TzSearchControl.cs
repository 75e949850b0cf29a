/*
 * A compact search cell for a grid. TzSearchControl hosts one editor child, chosen by SearchType,
 * to the left of a square "..." button that raises SearchClick. The editor child is a text box for
 * Edit or ComboBox, a person-role text box, or a three-state check box. Value reads from whichever
 * child exists, and its setter normalizes input through IsCorrectValue before writing text or a
 * check state and raising ValueChanged. TzSearchInfo holds a single value or a min/max range with
 * flags and renders them as filter text, resolving date strings through the shared static
 * TzGUIDateJokerManager. TzBoolFilter narrows the inherited filter panel to true/false choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Lays out its editor child in rect, the area left of the button, whose side equals Height.
	/// Until SearchType has been set, no editor child exists and Value returns null.
	/// </summary>
	public class TzSearchControl : UserControl, IControlsInfo
	{
		/// <summary>
		/// A custom-painted button with four visual states. It raises its own Click from mouse-up,
		/// because standard click handling is switched off in the constructor.
		/// </summary>
		internal class TzDropDownButton : Control
		{
			/// <summary>
			/// Records whether the pointer is over the button, so that mouse-up can return to Hover
			/// rather than Normal.
			/// </summary>
			private bool m_bMouseInside;
			private System.ComponentModel.Container components;
			/// <summary>
			/// The state OnPaint uses to pick its color set; it starts as Normal (0).
			/// </summary>
			private ButtonState m_buttonState;
			/// <summary>
			/// Centers the "..." text horizontally within the client rectangle.
			/// </summary>
			private StringFormat strFormat;

			/// <summary>
			/// Each state has three colors: the border line, the corner points and the fill. The
			/// arrow color is shared by every state except Disabled.
			/// </summary>
			private Color m_normalBorderLineColor = Color.FromArgb(100, 120, 156);
			private Color m_normalBorderPointColor = Color.FromArgb(230, 238, 252);
			private Color m_normalFillColor = Color.FromArgb(179, 209, 252);

			private Color m_hoverBorderLineColor = Color.FromArgb(156, 178, 229);
			private Color m_hoverBorderPointColor = Color.FromArgb(207, 219, 236);
			private Color m_hoverFillColor = Color.FromArgb(198, 235, 255);

			private Color m_pushedBorderLineColor = Color.FromArgb(185, 203, 243);
			private Color m_pushedBorderPointColor = Color.FromArgb(217, 227, 246);
			private Color m_pushedFillColor = Color.FromArgb(124, 164, 240);
			private Color m_disabledBorderLineColor = Color.FromArgb(232, 232, 223);
			private Color m_disabledBorderPointColor = Color.FromArgb(243, 243, 238);
			private Color m_disabledFillColor = Color.FromArgb(237, 237, 230);
			private Color m_disabledArrowColor = Color.FromArgb(201, 201, 194);
			private Color m_arrowColor = Color.FromArgb(77, 97, 133);

			/// <summary>
			/// Raised from OnMouseUp; handlers attached through a TzDropDownButton reference
			/// subscribe to this event.
			/// </summary>
			public event EventHandler Click;
			public TzDropDownButton()
			{
				this.strFormat = new StringFormat();
				this.strFormat.Alignment = StringAlignment.Center;

				// With StandardClick off, the base click notification is not produced, so
				// OnMouseUp is the only place a click is reported.
				this.SetStyle(ControlStyles.StandardClick, false);
			}
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(disposing);
			}
			protected override void OnResize(EventArgs e)
			{
				base.OnResize(e);
				// Repaints because the drawn rectangle is derived from ClientSize.
				this.Invalidate();
			}
			protected override void OnMouseDown(MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Left && this.m_buttonState != ButtonState.Disabled)
				{
					// Capturing the mouse makes the matching mouse-up arrive here even if the
					// pointer has left the button.
					this.Capture = true;
					this.m_buttonState = ButtonState.Pushed;
					this.Invalidate();
				}
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				// Reacts only to a release that follows a captured left press, so releases without
				// a prior press are ignored.
				if (this.Capture && this.m_buttonState != ButtonState.Disabled)
				{
					this.Capture = false;
					// A release outside the button returns it to Normal, yet Click is still raised
					// below.
					this.m_buttonState = (m_bMouseInside ? ButtonState.Hover : ButtonState.Normal);
					this.Invalidate();
					if (Click != null)
					{
						Click(this, e);
					}
				}
			}
			protected override void OnMouseEnter(EventArgs e)
			{
				if (this.m_buttonState != ButtonState.Disabled)
				{
					m_bMouseInside = true;
					// Pushed is kept while the mouse re-enters during a drag, so the pressed look
					// stays until release.
					this.m_buttonState = (this.m_buttonState == ButtonState.Pushed ? ButtonState.Pushed : ButtonState.Hover);
					this.Invalidate();
				}
				base.OnMouseEnter(e);
			}

			protected override void OnMouseLeave(EventArgs e)
			{
				if (this.m_buttonState != ButtonState.Disabled)
				{
					m_bMouseInside = false;
					this.m_buttonState = (this.m_buttonState == ButtonState.Pushed ? ButtonState.Pushed : ButtonState.Normal);
					this.Invalidate();
				}
				base.OnMouseLeave(e);
			}
			protected override void OnEnter(EventArgs e)
			{
				base.OnEnter(e);
			}
			protected override void OnPaint(PaintEventArgs pe)
			{
				// Width and height are reduced by one so that DrawRectangle's outline stays inside
				// the client area; a 20-pixel-wide button gets an outline from x=0 to x=19.
				Rectangle rc = new Rectangle(0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
				Graphics g = pe.Graphics;
				switch (this.m_buttonState)
				{
					case ButtonState.Hover:
						DrawButtonFace(g, rc, this.m_hoverFillColor, this.m_hoverBorderLineColor, this.m_hoverBorderPointColor, this.m_arrowColor);
						break;
					case ButtonState.Normal:
						DrawButtonFace(g, rc, this.m_normalFillColor, this.m_normalBorderLineColor, this.m_normalBorderPointColor, this.m_arrowColor);
						break;
					case ButtonState.Pushed:
						DrawButtonFace(g, rc, this.m_pushedFillColor, this.m_pushedBorderLineColor, this.m_pushedBorderPointColor, this.m_arrowColor);
						break;
					case ButtonState.Disabled:
						DrawButtonFace(g, rc, this.m_disabledFillColor, this.m_disabledBorderLineColor, this.m_disabledBorderPointColor, this.m_disabledArrowColor);
						break;
				}

				base.OnPaint(pe);
			}
			private void DrawButtonFace(Graphics g, Rectangle rc, Color fillColor, Color borderLineColor, Color borderPointColor, Color arrowColor)
			{
				using (SolidBrush fillBrush = new SolidBrush(fillColor))
				{
					using (SolidBrush arrowBrush = new SolidBrush(arrowColor))
					{
						using (Pen borderPen = new Pen(borderLineColor))
						{
							using (Pen borderPointPen = new Pen(borderPointColor))
							{
								using (Pen arrowPen = new Pen(arrowColor, 2))
								{
									// Fills the face, outlines it, paints 1-pixel squares over the
									// four corners in the point color, then centers "..." across
									// the whole client rectangle.
									g.FillRectangle(fillBrush, rc);
									g.DrawRectangle(borderPen, rc);
									g.DrawRectangle(borderPointPen, -1, -1, 1, 1);
									g.DrawRectangle(borderPointPen, 0, rc.Bottom, 1, 1);
									g.DrawRectangle(borderPointPen, rc.Right, 0, 1, 1);
									g.DrawRectangle(borderPointPen, rc.Right, rc.Bottom, 1, 1);
									g.DrawString("...", Font, arrowBrush, ClientRectangle, strFormat);
								}
							}
						}
					}
				}
			}
			private enum ButtonState
			{
				Normal = 0,
				Hover = 1,
				Pushed = 2,
				Disabled = 3
			}
		}

		/// <summary>
		/// At most one of _edit, _editPersonRole and _check exists at a time, because the
		/// SearchType setter disposes any child that does not match the new type.
		/// personRoleSelector is filled by ParseToPersonRole in the Value setter and read back by
		/// the Value getter.
		/// </summary>
		TzDropDownButton button;
		TzFilterPersonRole.TzPersonRoleSelector personRoleSelector;
		TzTextBox _edit = null;
		TzPersonRoleControl _editPersonRole = null;
		TzGridCheckBoxControl _check = null;
		Control currentControl = null;
		TzSearchType searchType;
		/// <summary>
		/// An off-screen check box that is never added to Controls; Draw renders it into a bitmap.
		/// </summary>
		CheckBox _checkBox = new CheckBox();

		SolidBrush backBrush = new SolidBrush(System.Drawing.Color.White);
		SolidBrush foreBrush = new SolidBrush(System.Drawing.Color.Black);

		/// <summary>
		/// Raised from ProcessCmdKey, either when Delete or Backspace hits a fully selected text,
		/// or when Delete is pressed in check box mode.
		/// </summary>
		public event EventHandler DeletePressed;

		public event EventHandler SearchClick;
		public TzSearchType SearchType
		{
			get
			{
				return searchType;
			}
			set
			{
				// Rebuilds the child only on first use or when the type actually changes;
				// assigning the current type again does nothing.
				if (currentControl == null || value != searchType)
				{
					searchType = value;
					// Edit and ComboBox both use a text box, but changing to ComboBox still
					// disposes the existing text box and creates a new one below.
					bool isEdit = (_edit != null && searchType != TzSearchType.Edit);
					bool isEditPersonRole = (_editPersonRole != null && searchType != TzSearchType.PersonRole);
					bool isCheck = (_check != null && searchType != TzSearchType.CheckBox);
					if (isEdit == true)
					{
						// Handlers are detached before disposal, so the discarded child no longer
						// holds references to this control.
						_edit.KeyDown -= new KeyEventHandler(edit_KeyDown);
						_edit.LostFocus -= new EventHandler(edit_LostFocus);
						Controls.Remove(_edit);
						_edit.Dispose();
						_edit = null;
					}
					if (isCheck == true)
					{
						_check.Click -= new EventHandler(_check_Click);
						Controls.Remove(_check);
						_check.Dispose();
						_check = null;
					}
					if (isEditPersonRole == true)
					{
						this._editPersonRole.KeyDown -= new KeyEventHandler(edit_KeyDown);
						this._editPersonRole.LostFocus -= new EventHandler(edit_LostFocus);
						this.Controls.Remove(this._editPersonRole);
						this._editPersonRole.Dispose();
						this._editPersonRole = null;
						// The selector belongs to the text of the removed person-role box, so it
						// is dropped with it.
						this.personRoleSelector = null;
					}
					// currentControl is reassigned only when a new child is created in one of
					// these branches.
					if (searchType == TzSearchType.CheckBox)
					{
						if (_check == null)
						{
							_check = new TzGridCheckBoxControl();
							_check.AutoCheck = false;
							_check.Click += new EventHandler(_check_Click);
							_check.CheckState = CheckState.Indeterminate;
							_check.Visible = true;
							currentControl = _check;
						}
					}
					else if ((searchType == TzSearchType.Edit || searchType == TzSearchType.ComboBox))
					{
						if (_edit == null)
						{
							_edit = new TzTextBox();
							_edit.BorderStyle = BorderStyle.FixedSingle;
							_edit.KeyDown += new KeyEventHandler(edit_KeyDown);
							_edit.LostFocus += new EventHandler(edit_LostFocus);
							currentControl = _edit;
						}
					}
                    else if (searchType == TzSearchType.PersonRole)
                    {
                        if (this._editPersonRole == null)
                        {
                            this._editPersonRole = new TzPersonRoleControl();
                            this._editPersonRole.BorderStyle = BorderStyle.FixedSingle;
                            this._editPersonRole.KeyDown += new KeyEventHandler(edit_KeyDown);
                            this._editPersonRole.LostFocus += new EventHandler(edit_LostFocus);
                            currentControl = this._editPersonRole;
                        }
                    }

					// The child fills rect at the origin, with TabIndex 0 so that it comes before
					// the button's 1. rect.Size is whatever the last OnResize computed.
					Controls.Add(currentControl);
					currentControl.Location = new System.Drawing.Point(0, 0);
					currentControl.TabStop = true;
					currentControl.TabIndex = 0;
					currentControl.Size = rect.Size;
				}
			}
		}

		/// <summary>
		/// AutoCheck is off, so this handler alone advances the state: Checked goes to Unchecked,
		/// Unchecked to Indeterminate, and Indeterminate to Checked.
		/// </summary>
		private void _check_Click(object sender, EventArgs e)
		{
			_check.CheckState = (_check.CheckState == CheckState.Checked ? CheckState.Unchecked :
				(_check.CheckState == CheckState.Unchecked ? CheckState.Indeterminate : CheckState.Checked));
		}




		/// <summary>
		/// Reads and writes the Enabled flag of the text child, preferring _edit. With only a check
		/// box present, get returns false and set has no effect.
		/// </summary>
		public bool EditReadOnly
		{
			get
			{
				if (_edit != null)
				{
					return _edit.Enabled;
				}
				else if (this._editPersonRole != null)
				{
					return this._editPersonRole.Enabled;
				}
				return false;
			}

			set
			{
				if (_edit != null)
				{
					this._edit.Enabled = value;
				}
                else if (this._editPersonRole != null)
                {
                    this._editPersonRole.Enabled = value;
                }
            }
		}
		/// <summary>
		/// The editor area, kept by OnResize as the full height by the width left of the button.
		/// </summary>
		Rectangle rect = Rectangle.Empty;
		#region IControlsInfo Members

		/// <summary>
		/// The IControlsInfo members below return fixed values, except DefaultValue and Value.
		/// </summary>
		public string ToolTipText
		{
			get
			{
				return string.Empty;
			}
		}

		public bool IsBindingGrid
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public bool EmulateMouseClick
		{
			get
			{
				return false;
			}
		}

		public TzFilterControl FilterControl
		{
			get
			{
				return null;
			}
		}

		public event EventHandler ValueChanged;

		public bool GenerateValueChangedOnLeaving
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Always reports failure and leaves every ref argument untouched.
		/// </summary>
		public bool ParseFilter(string text, ref object value, ref Object minValue, ref Object maxValue, ref bool isEqual, ref bool isInvert, ref bool isEmpty)
		{
			return false;
		}

		/// <summary>
		/// An empty condition: no value, no bounds, with isEqual set to true.
		/// </summary>
		private TzSearchInfo defaultValue = new TzSearchInfo(null, null, null, false, true, false, false);
		public object DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				// Null and non-TzSearchInfo assignments are ignored, so the previous default is
				// kept.
				if (value != null)
				{
					TzSearchInfo temp = value as TzSearchInfo;
					if (temp != null)
					{
						defaultValue = temp;
					}
				}
			}
		}

		public bool IsDefaultDrawing
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// A snapshot of the text taken when the control becomes visible; Escape restores it.
		/// </summary>
		private string tempValue = string.Empty;

		public object Value
		{
			// A text box returns its raw text. The person-role box returns its text with the
			// selector's display string replaced by the selector's Value. The check box returns a
			// bool, or an empty string when Indeterminate. With no child, the result is null.
			get
			{
				if (this._edit != null)
				{
					return _edit.Text;
				}
				else if (this._editPersonRole != null)
				{
					string value = this._editPersonRole.Text;
					if (this.personRoleSelector != null)
					{
						value = value.Replace(this.personRoleSelector.ToString(), this.personRoleSelector.Value.ToString());
					}
					return value;
				}
				else if (_check != null)
				{
					if (_check.CheckState != CheckState.Indeterminate)
					{
						return _check.Checked;
					}
					else
					{
						return string.Empty;
					}
				}
				return null;
			}

			set
			{
				if (_check != null)
				{
					// The check box is reset first, so that input without a bool or CheckState
					// leaves it Indeterminate.
					_check.CheckState = CheckState.Indeterminate;
				}
				// IsCorrectValue never returns null, so this branch runs on every assignment and
				// ValueChanged fires each time.
				Object obj = IsCorrectValue(value);
				if (obj != null)
				{
					if (_edit != null)
					{
						// An exact type comparison: a TzSearchInfo is shown through ToRealString,
						// which keeps date strings as typed.
						if (obj.GetType() == typeof(TzSearchInfo))
						{
							_edit.Text = ((TzSearchInfo)obj).ToRealString();
						}
						else
						{
							_edit.Text = obj.ToString();
						}
					}
                    else if (this._editPersonRole != null)
                    {
                        string text = string.Empty;
                        if (obj.GetType() == typeof(TzSearchInfo))
                        {
                            text = ((TzSearchInfo)obj).ToRealString();
                        }
                        else
                        {
                            text = obj.ToString();
                        }
                        // Converts the text for display and may fill personRoleSelector through
                        // the ref argument; the Value getter uses that selector to undo the
                        // substitution.
                        text = TzFilterPersonRole.TzPersonRoleSelector.ParseToPersonRole(text, ref this.personRoleSelector);
                        this._editPersonRole.Text = text;
                    }
                    else if (_check != null)
					{
						// String input, which IsCorrectValue also accepts, matches none of the
						// branches below and so leaves the box Indeterminate.
						CheckState checkState = CheckState.Indeterminate;
						if (obj.GetType() == typeof(TzSearchInfo))
						{
							Object temp = ((TzSearchInfo)obj).Value;
							if (temp != null)
							{
								if (temp.GetType() == typeof(bool))
								{
									checkState = ((bool)temp) ? CheckState.Checked : CheckState.Unchecked;
								}
								else if (temp.GetType() == typeof(CheckState))
								{
									checkState = (CheckState)temp;
								}
							}
						}
						else if (obj.GetType() == typeof(bool))
						{
							checkState = ((bool)obj) ? CheckState.Checked : CheckState.Unchecked;
						}
						else if (obj.GetType() == typeof(CheckState))
						{
							checkState = (CheckState)obj;
						}
						_check.CheckState = checkState;
					}
					if (ValueChanged != null)
					{
						ValueChanged(this, EventArgs.Empty);
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Passes through a TzSearchInfo, string, bool or CheckState, compared by exact type. Null
		/// or any other type becomes a fresh empty TzSearchInfo; an int 5, for example, gives an
		/// info whose ToString is "" because it has no value, no bounds and IsEmpty is false.
		/// </summary>
		public object IsCorrectValue(object value)
		{
            if (value != null)
            {
                if (value.GetType() == typeof(TzSearchInfo) || value.GetType() == typeof(string))
                {
                    return value;
                }
            }
            if (value != null)
			{
				if (value.GetType() == typeof(bool) || value.GetType() == typeof(CheckState))
				{
					return value;
				}
			}
			return new TzSearchInfo(null, null, null, false, true, false, false);
		}

		/// <summary>
		/// Null gives an empty string; everything else gives its ToString.
		/// </summary>
		public string TextValue(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return value.ToString();
		}
		StringFormat strFormat = new StringFormat();

		/// <summary>
		/// Computes a 12x12 check box square inside rect from the alignment returned for
		/// MiddleCenter. With Center/Center and rect 40x16, x=(40-13+1)/2=14 and y=(16-12)/2-1=1,
		/// giving (Left+14, Top+1, 12, 12).
		/// </summary>
		protected Rectangle BoxRectangle(Rectangle rect)
		{
			StringFormat sf = TzControlPaint.GetStringFormat(System.Drawing.ContentAlignment.MiddleCenter);
			int x = 0;
			int y = 0;
			if (sf.Alignment == StringAlignment.Near)
			{
				x = 0;
			}
			else if (sf.Alignment == StringAlignment.Center)
			{
				x = (rect.Width - 13 + 1) / 2;
			}
			else
			{
				x = rect.Width - 11;
			}
			if (sf.LineAlignment == StringAlignment.Center)
			{
				y = (rect.Height - 12) / 2 - 1;
			}
			else if (sf.LineAlignment == StringAlignment.Near)
			{
				y = 0;
			}
			else
			{
				y = rect.Height - 12 - 2;
			}
			return new Rectangle(rect.Left + x, rect.Top + y, 12, 12);
		}

		/// <summary>
		/// Draws only bool or CheckState values; anything else, or null, draws nothing. The
		/// off-screen check box is sized to DisplayRectangle, rendered into a temporary bitmap and
		/// drawn at the rectangle's top-left corner. editable=false renders it disabled.
		/// </summary>
		public void Draw(Graphics g, Rectangle DisplayRectangle, Object value, Font font, Color foreColor, Color backColor, bool editable)
		{
			if (value != null)
			{
				if (value.GetType() == typeof(bool) || value.GetType() == typeof(CheckState))
				{
					if (value.GetType() == typeof(bool))
					{
						_checkBox.Checked = (bool)value;
					}
					else
						if (value.GetType() == typeof(CheckState))
					{
						_checkBox.CheckState = (CheckState)value;
					}
					_checkBox.Size = DisplayRectangle.Size;
					_checkBox.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
					_checkBox.Font = font;
					_checkBox.ForeColor = foreColor;
					_checkBox.BackColor = backColor;
					_checkBox.Enabled = editable;
					using (Bitmap checkBoxImage = new Bitmap(_checkBox.Width, _checkBox.Height))
					{
						_checkBox.DrawToBitmap(checkBoxImage, new Rectangle(0, 0, checkBoxImage.Width, checkBoxImage.Height));
						Point x = new Point(DisplayRectangle.Location.X, DisplayRectangle.Location.Y);
						g.DrawImage(checkBoxImage, x);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Filtering and ImportFromTable are empty bodies for this control.
		/// </summary>
		public void Filtering(TzGrid grid, TzColumn column)
		{
		}

		#region IControlBase Members


		public void ImportFromTable(DataTable dt)
		{
		}
		#endregion

		/// <summary>
		/// Creates only the button. Setting Height to 16 triggers OnResize, which places a 16x16
		/// button at the right edge; no editor exists until SearchType is assigned.
		/// </summary>
		public TzSearchControl()
		{
			defaultValue = new TzSearchInfo(null, null, null, false, true, false, false);

			button = new TzDropDownButton();

			button.Click += new EventHandler(button_Click);
			button.TabStop = true;
			button.TabIndex = 1;
			rect.Location = new System.Drawing.Point(0, 0);
			Height = 16;

			Controls.Add(button);
		}

		private void edit_LostFocus(object sender, EventArgs e)
		{
			bool isTextLostFocus = ((Control)sender).Focused;
			bool isTextContainLostFocus = this.Focused;
			bool isButtonLostFocus = button.Focused;
		}

		/// <summary>
		/// Escape restores the text captured in OnVisibleChanged, undoing edits made since the
		/// control was shown.
		/// </summary>
		private void edit_KeyDown(object sender, KeyEventArgs e)
		{
			Control c = (Control)sender;
			if (e.KeyData == Keys.Escape)
			{
				c.Text = tempValue;
			}
		}

		/// <summary>
		/// When shown, snapshots the text for Escape and selects all of it, so typing replaces it
		/// and Delete or Backspace can raise DeletePressed.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible == true)
			{
				if (_edit != null)
				{
					tempValue = _edit.Text;
					this._edit.SelectAll();
				}
				else if (this._editPersonRole != null)
				{
					this.tempValue = this._editPersonRole.Text;
					this._editPersonRole.SelectAll();
				}
			}
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Passes focus to the text child so keystrokes reach it; the check box is not focused
		/// here.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (_edit != null)
			{
				_edit.Focus();
			}
			else if (this._editPersonRole != null)
			{
				this._editPersonRole.Focus();
			}
		}

		/// <summary>
		/// The key is handled before the child sees it. Because &amp;&amp; binds tighter than ||,
		/// Delete is always taken, but Backspace only when the whole text is selected. Empty text
		/// counts as fully selected, since "" equals "".
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (this._edit != null && this._edit.Visible == true)
			{
				if (keyData == Keys.Delete || keyData == Keys.Back && this._edit.SelectedText == this._edit.Text)
				{
					// With a handler attached and the whole text selected, the event replaces
					// local deletion; otherwise the text is edited here.
					if (DeletePressed != null && this._edit.SelectedText == this._edit.Text)
					{
						DeletePressed(this, EventArgs.Empty);
					}
					else
					{
						// Removes the selection, or one character to the right of the caret. For
						// example, "abc" with the caret at 1 and no selection becomes "ac", with
						// the caret kept at 1; at the end of the text nothing changes.
						int start = _edit.SelectionStart;
						if (_edit.SelectionLength > 0)
						{
							_edit.Text = _edit.Text.Remove(start, _edit.SelectionLength);
							_edit.SelectionStart = start;
						}
						else
						{
							if (start < _edit.Text.Length)
							{
								_edit.Text = _edit.Text.Remove(start, 1);
								_edit.SelectionStart = start;
							}
						}
					}
					// Returning true stops the key from reaching the text box, which is why the
					// deletion is performed manually above.
					return true;
				}
			}
			// The same handling as above, applied to the person-role box.
			if (_editPersonRole != null && _editPersonRole.Visible == true)
			{
				if (keyData == Keys.Delete || keyData == Keys.Back && this._editPersonRole.SelectedText == this._editPersonRole.Text)
				{
					if (DeletePressed != null && this._editPersonRole.SelectedText == this._editPersonRole.Text)
					{
						DeletePressed(this, EventArgs.Empty);
					}
					else
					{
						int start = this._editPersonRole.SelectionStart;
						if (this._editPersonRole.SelectionLength > 0)
						{
							this._editPersonRole.Text = this._editPersonRole.Text.Remove(start, this._editPersonRole.SelectionLength);
							this._editPersonRole.SelectionStart = start;
						}
						else
						{
							if (start < this._editPersonRole.Text.Length)
							{
								this._editPersonRole.Text = this._editPersonRole.Text.Remove(start, 1);
								this._editPersonRole.SelectionStart = start;
							}
						}
					}
					return true;
				}
			}

			// In check box mode, only Delete with a subscribed handler is consumed; other keys
			// fall through to the base.
			if (this._check != null && keyData == Keys.Delete && this.DeletePressed != null)
			{
				this.DeletePressed(this, EventArgs.Empty);
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Keeps the button square on the right. For Width 100 and Height 16, the button sits at
		/// (84,0) with size 16x16 and rect becomes 84x16, which is then applied to the current
		/// child.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			button.Height = Height;
			button.Location = new Point(Width - Height, 0);
			button.Width = Height;
			rect.Width = Width - Height;
			rect.Height = Height;
			if (currentControl != null)
			{
				currentControl.Size = new Size(rect.Width, rect.Height);
			}
			base.OnResize(e);
		}

		/// <summary>
		/// Children are disposed explicitly, along with the brushes and string format this control
		/// created.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (button != null)
				{
					button.Dispose();
				}
				if (_edit != null)
				{
					_edit.Dispose();
				}
                if (this._editPersonRole != null)
                {
                    this._editPersonRole.Dispose();
                }
                if (_check != null)
				{
					_check.Dispose();
				}
				if (backBrush != null)
				{
					backBrush.Dispose();
				}
				if (foreBrush != null)
				{
					foreBrush.Dispose();
				}
				if (strFormat != null)
				{
					strFormat.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Re-raises the button click with this control as sender.
		/// </summary>
		private void button_Click(object sender, EventArgs e)
		{
			if (SearchClick != null)
			{
				SearchClick(this, EventArgs.Empty);
			}
		}
	}
	/// <summary>
	/// A search condition: a single value, or a min/max range, plus equality, inversion, empty and
	/// date flags. Equals compares only Value, MinValue, MaxValue and IsEmpty, so two instances
	/// that differ only in IsEqual, IsInvert or isDate count as equal.
	/// </summary>
	public class TzSearchInfo
	{
		private bool isDate = false;
		private bool isEqual = true;
		/// <summary>
		/// Set only during ToRealString, to stop GetString from resolving date strings.
		/// </summary>
		private bool realValue = false;

		public TzSearchInfo(object value, object minValue, object maxValue, bool isDate, bool isEqual, bool isInvert, bool isEmpty)
		{
			this.isDate = isDate;
			this.value = value;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.isEqual = isEqual;
			this.isInvert = isInvert;
			this.isEmpty = isEmpty;
		}

		private bool isInvert = false;
		private bool isEmpty = false;
		private object value;
		private object minValue;
		private object maxValue;

		public object Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}

		/// <summary>
		/// Returns the ToString form with date strings left as typed, then clears the flag again.
		/// </summary>
		public string ToRealString()
		{
			realValue = true;
			string result = ToString();
			realValue = false;
			return (result);
		}

		/// <summary>
		/// When isDate is set and realValue is false, a string is resolved through
		/// TzGUIDateJokerManager, and if that succeeds it is formatted as a date. Every DateTime,
		/// resolved or given, prints as dd.MM.yyyy. ToString passes only non-null values here.
		/// </summary>
		private string GetString(object value)
		{
			if (isDate == true)
			{
				if (value.GetType() == typeof(string))
				{
					if (realValue == false)
					{
						DateTime date = DateTime.Now;
						if (TzGUIDateJokerManager.GetDate(value.ToString(), out date) == true)
						{
							value = date;
						}
					}
				}
			}

			if (value.GetType() == typeof(DateTime))
			{
				return ((DateTime)(value)).ToString("dd.MM.yyyy");
			}
			else
			{
				return value.ToString();
			}
		}


		public object MinValue
		{
			get
			{
				return minValue;
			}
			set
			{
				minValue = value;
			}
		}

		public object MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				maxValue = value;
			}
		}

		public bool IsEqual
		{
			get
			{
				return isEqual;
			}
			set
			{
				isEqual = value;
			}
		}

		public bool IsInvert
		{
			get
			{
				return isInvert;
			}
			set
			{
				isInvert = value;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return isEmpty;
			}
			set
			{
				isEmpty = value;
			}
		}

		/// <summary>
		/// Builds the filter text. IsEmpty gives =""; a value of 5 gives "=5"; a min of 3 alone
		/// gives " &gt; 3", or " &gt;= 3" when IsEqual; a max of 7 alone gives " &lt; 7", or "
		/// &lt;= 7"; both bounds give "3 &lt;separator&gt; 7", never with "=". IsInvert prefixes
		/// "!", so "=5" becomes "!=5".
		/// </summary>
		public override string ToString()
		{
			string result = string.Empty;
			if (IsEmpty == true)
			{
				result = "=\"\"";
			}
			else
			{
				if (value != null)
				{
					result = GetString(value);
				}
				else
				{
					if (minValue != null && maxValue == null)
					{
						result = " > " + GetString(minValue);
					}
					else
					{
						if (minValue == null && maxValue != null)
						{
							result = " < " + GetString(maxValue);
						}
						else
						{
							if (minValue != null && maxValue != null)
							{
								result = GetString(minValue) + " " + IxtaVik.TzTypesSettings.SeparatorFilterFromTo + " " + GetString(maxValue);
							}
						}
					}
				}
				if (IsEqual == true && result != string.Empty && IsEmpty == false)
				{
					if (value != null)
					{
						result = result.Insert(0, "=");
					}
					else
					{
						if (minValue == null || maxValue == null)
						{
							// Index 2 falls right after the leading " >" or " <", turning it into
							// " >=" or " <=". A full range skips this step.
							result = result.Insert(2, "=");
						}
					}
				}
			}
			// Applies to the IsEmpty text too, giving !="".
			if (IsInvert == true && result != string.Empty)
			{
				result = result.Insert(0, "!");
			}
			return result;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			TzSearchInfo insideObj = obj as TzSearchInfo;
			if (insideObj == null)
			{
				return false;
			}
			else if (object.Equals(insideObj.Value, this.Value) && object.Equals(insideObj.MaxValue, this.MaxValue) && object.Equals(insideObj.MinValue, this.MinValue) && insideObj.IsEmpty == this.IsEmpty)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resets the value, the bounds and isEmpty; isEqual, isInvert and isDate keep their
		/// current settings.
		/// </summary>
		public void Clear()
		{
			this.value = this.minValue = (this.maxValue = null);
			this.isEmpty = false;
		}

		/// <summary>
		/// True when any value or bound is set, or when IsEmpty is set.
		/// </summary>
		public bool Filtered
		{
			get
			{
				return this.value != null || this.minValue != null || this.maxValue != null || this.isEmpty;
			}

		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
	/// <summary>
	/// A single static manager is shared by every caller. Its fiscal-year bounds start as the
	/// current time for both ends until SetDates replaces them, and GetDate resolves with whatever
	/// bounds were set last.
	/// </summary>
	public class TzGUIDateJokerManager
	{
		private static IxtaVik.TzDateTimeJockerManager manager = new IxtaVik.TzDateTimeJockerManager(DateTime.Now, DateTime.Now);

		public static void SetDates(DateTime fyBegin, DateTime fyEnd)
		{
			manager.BeginFYDate = fyBegin;
			manager.EndFYDate = fyEnd;
		}

		public static bool GetDate(string jokerString, out DateTime retDate)
		{
			return manager.GetDate(jokerString, out retDate);
		}
	}
	/// <summary>
	/// Reduces the inherited selection combo to the relabelled equal-to entry plus two added
	/// entries mapped to true and false, and hides the empty and inverted check boxes.
	/// SelectedIndex 0 means not filtered.
	/// </summary>
	public class TzBoolFilter : TzFilterControl
	{
		private IxtaVik.TzLocalizationString str_True;
		private IxtaVik.TzLocalizationString str_False;

		#region Constructors

		public TzBoolFilter()
		{
			this.InitializeComponent();

			// Both entries are localization strings created with an id and a default text. They
			// are compared by reference in SingleValue and disposed in DoneControl.
			str_True = new IxtaVik.TzLocalizationString(520034, "Only", null);
			str_False = new IxtaVik.TzLocalizationString(520035, "Exclusive", null);
			str_equalTo.Text = "Inclusive";
			str_equalTo.LocalizationID = 520036;
			lbl_Type.TextID = 520033;

			this.cmb_Selection.Items.Remove(str_from);
			this.cmb_Selection.Items.Remove(str_fromTo);
			this.cmb_Selection.Items.Remove(str_to);
			this.cmb_Selection.Items.Remove(str_greaterThan);
			this.cmb_Selection.Items.Remove(str_lessThan);
			this.cmb_Selection.Items.Add(str_True);
			this.cmb_Selection.Items.Add(str_False);
		}

		#endregion Constructors

		/// <summary>
		/// Index 0 maps to None and any other index to Single; setting Single selects index 1.
		/// </summary>
		protected override TzSelectionMode SelectionMode
		{
			get
			{
				if (this.cmb_Selection.SelectedIndex == 0)
				{
					return TzSelectionMode.None;
				}
				return TzSelectionMode.Single;
			}
			set
			{
				if (value == TzSelectionMode.Single)
				{
					this.cmb_Selection.SelectedIndex = 1;
				}
				else
				{
					this.cmb_Selection.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Keeps the combo in step with the filtered flag by going through the SelectionMode
		/// setter.
		/// </summary>
		protected override void FilteredChanged(bool filtered)
		{
			if (filtered)
			{
				this.SelectionMode = TzSelectionMode.Single;
			}
			else
			{
				this.SelectionMode = TzSelectionMode.None;
			}
		}

		/// <summary>
		/// Derived from the combo selection alone, so assignments are ignored.
		/// </summary>
		public override bool Filtered
		{ 
			get
			{
				return this.cmb_Selection.SelectedIndex != 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// Compares the selected item by reference against the two added entries, returning true,
		/// false or null.
		/// </summary>
		public override System.Object SingleValue
		{
			get
			{
				if (this.cmb_Selection.SelectedItem == str_True)
				{
					return true;
				}
				if (this.cmb_Selection.SelectedItem == str_False)
				{
					return false;
				}
				return null;
			}
		}

		#region ISearchCondition Members

		/// <summary>
		/// Only singleValue is used: a non-null value goes through Convert.ToBoolean to pick an
		/// entry, and null selects the equal-to entry. The inherited locker flag is cleared
		/// afterwards.
		/// </summary>
		public override void SetValues(System.Object singleValue, System.Object firstValue,
			System.Object lastValue, bool isEqual, bool isInvert, bool isEmpty)
		{
			if (singleValue != null)
			{
				this.cmb_Selection.SelectedItem = System.Convert.ToBoolean(singleValue) ? str_True : str_False;
			}
			else
			{
				this.cmb_Selection.SelectedItem = this.str_equalTo;
			}
			this.locker = false;
		}

		/// <summary>
		/// Runs the base cleanup first, then disposes the two added localization strings and nulls
		/// them, so a second call skips them.
		/// </summary>
		public override void DoneControl()
		{
			base.DoneControl();

			if (this.str_True != null)
			{
				this.str_True.Dispose();
				this.str_True = null;
			}
			if (this.str_False != null)
			{
				this.str_False.Dispose();
				this.str_False = null;
			}
		}

		#endregion ISearchCondition Members

		#region Windows Form Designer generated code

		/// <summary>
		/// Hides the check boxes that this filter does not use and positions the combo and its
		/// label.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// chb_Filtered
			// 
			this.chb_Filtered.Visible = false;
			// 
			// cmb_Selection
			// 
			this.cmb_Selection.Location = new System.Drawing.Point(73, 23);
			this.cmb_Selection.Size = new System.Drawing.Size(193, 21);
			// 
			// lbl_Type
			// 
			this.lbl_Type.Location = new System.Drawing.Point(3, 22);
			this.lbl_Type.Size = new System.Drawing.Size (64, 20);
			// 
			// chb_IsEmpty
			// 
			this.chb_IsEmpty.Visible = false;
			// 
			// chb_Inverted
			// 
			this.chb_Inverted.Visible = false;
			// 
			// TzBoolFilter
			// 
			this.Name = "TzBoolFilter";
			this.ResumeLayout(false);

		}

		#endregion Windows Form Designer generated code
	}
}
