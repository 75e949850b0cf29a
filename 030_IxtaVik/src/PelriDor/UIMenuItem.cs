/*
 * Represents a context-menu entry owned by a UIContextMenu. It stores text, size, check,
 * radio-group and shortcut settings, and can own a nested UIContextMenu that acts as its submenu.
 * Changing text, font, shortcut or visibility asks the parent menu to resize, remeasure or
 * relocate its items, and drawing goes through the shared draw manager. A click toggles the check
 * state, then either opens the submenu or closes the whole menu chain, and finally raises
 * OnItemClick followed by the handler passed to the constructor. Localized text and tooltips come
 * from a TzLocalizationString.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using static PelriDor.TzUIDrawManager;

namespace PelriDor
{
	/// <summary>
	/// Summary description for UIMenuItem.
	/// </summary>
	public class UIMenuItem: System.ComponentModel.Component
	{
		/// <summary> 
		/// menu item oclick event
		/// </summary>
		public event System.EventHandler OnItemClick;

		private string m_text = string.Empty;

		private bool m_checked;

		private System.Drawing.Point m_location;

		private int m_height = 19;

		private int m_width = 40;

		private bool m_showShortcut = true;

		private System.Drawing.Bitmap m_image;

		private bool m_radioCheck;

		private UIContextMenu m_parent;

		private UIContextMenu m_innerMenu;

		private System.Windows.Forms.DrawItemState m_state;

		private System.Drawing.Font m_font;

		private Shortcut m_shortcut;

		/// <summary>
		/// Index of the first '&amp;' in the text, written by GetHotKey; it stays -1 until a text
		/// with a hotkey is parsed.
		/// </summary>
		private int m_amperPos = -1;

		/// <summary>
		/// Character following the first '&amp;', or empty when there is none.
		/// </summary>
		private string m_hotKey = string.Empty;

		private bool m_canChecked;

		private bool m_visible = true;

		/// <summary>
		/// Callback from the constructor, invoked after OnItemClick on each accepted click.
		/// </summary>
		private System.EventHandler m_handler;

		/// <summary>
		/// Radio items in the same parent menu that share this index exclude each other when
		/// checked.
		/// </summary>
		private int m_groupIndex;

		private object m_tag;

	    private TzLocalizationString m_Text;

		public UIMenuItem()
		{
            InitControl();
		}

		public UIMenuItem(string text)
		{
			// Parent is not set yet, so the setter only parses the hotkey; InitControl afterwards
			// seeds localization with this text.
			Text = text;
            InitControl();
		}

		public UIMenuItem(string text, System.EventHandler handler)
		{
			Text = text;
			m_handler = handler;
            InitControl();
		}

		/// <summary>
		/// resource id text for menu item
		/// </summary>
		public int TextID
		{
			set { m_Text.LocalizationID = value; }
		}

		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
				// The hotkey is reparsed on every assignment, before any resize of the parent
				// menu.
				GetHotKey();
				if (m_parent == null)
				{
					return; // don't replace this
				}
				m_parent.ResizeMenu();
			}
		}

		public string HotKey
		{
			get
			{
				return m_hotKey;
			}
		}

		public int AmpersantPosition
		{
			get { return m_amperPos; }
		}

		public int Height
		{
			get
			{
				return m_height;
			}
			set
			{
				m_height = value;
			}
		}

		public int Width
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = value;
			}
		}

		public Shortcut Shortcut
		{
			get
			{
				return m_shortcut;
			}
			set
			{
				m_shortcut = value;
				if (m_parent != null)
				{
					m_parent.MeasureItem(this);
				}
			}
		}

		public virtual System.Windows.Forms.DrawItemState State
		{
			get
			{
				return m_state;
			}
			set
			{
				if (m_state == value)
				{
					return;
				}
				m_state = value;
			}
		}

		public System.Drawing.Font Font
		{
			set
			{
				m_font = value;
				if (m_parent != null)
				{
					m_parent.MeasureItem(this);
				}
			}
			get
			{
				if (m_font == null)
				{
					// With no font of its own the item uses the parent menu's font.
					return m_parent.Font;
				}
				return m_font;
			}
		}

		public System.Drawing.Point Location
		{
			set
			{
				m_location = value;
			}
			get
			{
				return m_location;
			}
		}

		public bool Checked
		{
			get
			{
				return m_checked;
			}
			set
			{
				// Checking a radio item clears every other radio item with the same GroupIndex in
				// the parent, and checking one that is already checked returns early. Example:
				// with A and B in group 1 and B checked, setting A to true sets B to false and
				// then stores true for A. Unchecking only stores false.
				if (m_radioCheck)
				{
					if (m_checked && value)
					{
						return;
					}
					if (value)
					{
						if (m_parent == null)
						{
							m_checked = value;
							return;
						}
						foreach (UIMenuItem item in m_parent.Items)
						{
							if (item.RadioCheck && item.GroupIndex == GroupIndex &&
								!item.Equals(this))
							{
								item.Checked = false;
							}
						}
					}
				}
				m_checked = value;
			}
		}

		public bool Enabled
		{
			get { return (State & DrawItemState.Disabled) == 0; }
			set
			{
				if (value)
				{
					State = State & ~DrawItemState.Disabled; //any mask
				}
				else
				{
					State = State | DrawItemState.Disabled; // disabled mask
				}
			}
		}

		public bool RadioCheck
		{
			get
			{
				return m_radioCheck;
			}
			set
			{
				m_radioCheck = value;
			}
		}

		public System.Drawing.Bitmap Image
		{
			get
			{
				return m_image;
			}
			set
			{
				m_image = value;
			}
		}

		public System.Drawing.Rectangle Bounds
		{
			get
			{
				// The rectangle is one pixel taller than the item, so a height of 19 gives 20.
				return new Rectangle(m_location.X, m_location.Y, m_width, m_height + 1);
			}
		}

		public System.Drawing.Size Size
		{
			get
			{
				return new Size(m_width, m_height);
			}
			set
			{
				m_width = value.Width;
				m_height = value.Height;
			}
		}

		public UIContextMenu Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
				// The submenu is created on first assignment and named from the parent name plus
				// the text without spaces. Example: parent "main" and text "Save As" give
				// "mainSaveAsContextMenu". Later assignments only re-point the submenu's
				// ParentMenu.
				if (m_innerMenu == null)
				{
					m_innerMenu = new UIContextMenu(m_parent.Name + Text.Replace(" ", string.Empty) + "ContextMenu" );
					m_innerMenu.ParentMenu = m_parent;
				}
				else
				{
					m_innerMenu.ParentMenu = m_parent;
				}
			}
		}

		public bool ShowShortcut
		{
			get
			{
				return m_showShortcut;
			}
			set
			{
				m_showShortcut = value;
				if (m_parent != null)
				{
					m_parent.MeasureItem(this);
				}
			}
		}

		public UIContextMenuItemsCollection Items
		{
			get
			{
				// The submenu is created lazily, so reading Items returns a collection even for
				// plain items; this path does not set ParentMenu.
				if (m_innerMenu == null)
				{
					if (m_parent == null)
					{
						m_innerMenu = new UIContextMenu("ContextMenu");
					}
					else
					{
						m_innerMenu = new UIContextMenu(m_parent.Name + Text.Replace(" ", string.Empty) + "ContextMenu");
					}
				}

				return m_innerMenu.Items;
			}
		}

		public bool HasInnerMenu
		{
			get
			{
				// Unlike Items, this never creates the submenu, and it is true only when the
				// submenu has entries.
				if (m_innerMenu != null && m_innerMenu.Items.Count > 0)
				{
					return true;
				}
				return false;
			}
		}

		public bool CanChecked
		{
			get
			{
				return m_canChecked;
			}
			set
			{
				m_canChecked = value;
				// Turning checking off also clears the current check.
				if (!value) // if can't checked ally,initial checked property on state false
				{
					Checked = false;
				}
			}
		}

		public int GroupIndex
		{
			get
			{
				return m_groupIndex;
			}
			set
			{
				m_groupIndex = value;
			}
		}

		public object Tag
		{
			get
			{
				return m_tag;
			}
			set
			{
				m_tag = value;
			}
		}

		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
				if (m_parent != null)
				{
					m_parent.Relocate();
				}
			}
		}

        private void InitControl()
        {
			m_Text = new TzLocalizationString( Text );
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
			m_Text.UpdateBoundsRequired += new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
        }

		private void DoneControl()
		{
			if( m_Text != null )
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
    
				m_Text.Dispose();
				m_Text = null;
			}
		}
        
        #region Methods for drawing

		public void DrawItem()
		{
			if (m_parent != null)
			{
				// Inflated by 2 pixels per side, as in UIButtonBase.DrawItem.
				m_parent.Invalidate(System.Drawing.Rectangle.Inflate(Bounds, 2, 2));
			}
		}

		public void ShowInnerMenu()
		{
			// Reading Items may create an empty submenu. The submenu opens only when it has
			// entries and the parent is visible; it is placed at the item's top-right corner in
			// screen coordinates and recorded as the parent's open child.
			if (Items.Count > 0 && m_parent.Visible)
			{
				m_innerMenu.Show(m_parent.PointToScreen(new System.Drawing.Point(Bounds.Right, Bounds.Top)));
                m_parent.OpenChildMenu = m_innerMenu;
			}
		}

		public void HideInnerMenu()
		{
			if (m_innerMenu != null)
			{
				m_innerMenu.Hide();
			}
		}

		#region Invoke events (click, handler)

		private void InvokeOnItemClick(object sender, System.EventArgs e)
		{
			if (OnItemClick != null)
			{
				OnItemClick(sender, e);
			}
		}

		private void InvokeHandler(object sender, System.EventArgs e)
		{
			if (m_handler != null)
			{
				m_handler(sender, e);
			}
		}

		#endregion

		private void GetHotKey()
		{
			m_hotKey = string.Empty;
			// Splits on the first '&' only. Example: "Save &As" gives "Save " and "As", so the
			// hotkey is "A" and the position is 5. With no '&', or with '&' as the last character,
			// the hotkey is empty and m_amperPos keeps its previous value.
			string[] strings = m_text.Split("&".ToCharArray(), 2);
			if (strings.Length < 2 || strings[1].Length == 0)
			{
				return;
			}
			m_hotKey = strings[1][0].ToString();
			m_amperPos = strings[0].Length;
		}
		
        #endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}

		public virtual void Draw(System.Drawing.Graphics g)
		{
			DrawManager.DrawContextMenuBarItem(this, g);
		}

		public virtual void OnClick(System.EventArgs e)
		{
			// Disabled items ignore clicks entirely.
			if (this.Enabled == true)
			{
				DrawManager.MeasureCheckImageBounds(this, m_parent.CreateGraphics());
				m_parent.PointToClient(Control.MousePosition);
				if (m_canChecked)
				{
					// A radio item that is already checked is not toggled, so clicking can only
					// turn radio items on.
					if (!m_radioCheck || !m_checked)
					{
						Checked = !Checked;
					}
				}
				// Items with a submenu, or any item in a menu whose ClickClose is off, keep the
				// menu open and try to open their submenu; otherwise the whole chain of menus
				// closes.
				if (Items.Count > 0 || !m_parent.ClickClose)
				{
					if (!m_parent.ClickClose)
					{
						m_parent.Invalidate(Bounds);
					}
					ShowInnerMenu();
				}
				else
				{
					m_parent.CascadeClose();
				}
				m_parent.Refresh();
				// Both callbacks fire last, after the menu has been refreshed.
				this.InvokeOnItemClick(this, e);
				this.InvokeHandler(this, e);
			}
		}

		public virtual void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			ShowInnerMenu();
		}

		public virtual void OnMouseEnter(System.EventArgs e)
		{
			m_state |= DrawItemState.Selected;


			// The submenu opens only if the cursor is actually inside this item's bounds.
			if (Bounds.Contains(m_parent.PointToClient(Control.MousePosition)))
			{
				ShowInnerMenu();
			}
			DrawItem();
			if (m_parent != null)
			{
				m_parent.SetTooltip(m_Text.ToolTipText);
			}
		}

		public virtual void OnMouseHover(System.EventArgs e)
		{
		}

		public virtual void OnMouseLeave(System.EventArgs e)
		{
			m_state = State & ~DrawItemState.Selected;
			// Reading Items here may create an empty submenu; only a submenu with entries is
			// hidden.
			if (Items.Count > 0)
			{
				m_innerMenu.Hide();
			}
			DrawItem();
			if (m_parent != null)
			{
				m_parent.DelTooltip();
			}
		}

		public virtual void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
		}

		public virtual void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			// Going through the setter reparses the hotkey and resizes the parent menu.
			Text = args.Text;
		}

		private void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
		{
			// Reports the item's rectangle in screen coordinates, converting Location from the
			// parent menu's client space.
			args.Bounds = new Rectangle(m_parent.PointToScreen(this.Location), this.Size);
		}
	}
}
