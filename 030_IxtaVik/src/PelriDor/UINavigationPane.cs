/*
 * Hosts a header, a content pane and a block of navigation buttons, and decides which buttons show
 * as full-width rows and which as small icons in a bottom toolbar. ReCalculate sizes the header
 * and pane, turns full buttons into small ones until the pane is at least 60 pixels high, stores
 * the remaining button area in m_Rect and calls ResizeItems to place each button there. Setting
 * SelectedIndex raises a cancellable OnButtonPressed event, tears down the old button's items and
 * loads the new button's items into the parent UI. Mouse handlers cover selection, hover focus
 * with tooltips, splitter dragging that changes how many buttons are full, drag-and-drop
 * reordering, and a special button whose menu lists buttons that did not fit. BeginUpdate and
 * EndUpdate share m_UpdateLocker, and layout is recomputed only when EndUpdate leaves it unlocked.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Summary description for UINavigationPane.
	/// </summary>
	public class UINavigationPane : System.Windows.Forms.Control
	{
		private System.ComponentModel.Container components;

		/// <summary>
		/// Locked between BeginUpdate and EndUpdate; OnPaintBackground draws nothing while it is
		/// locked.
		/// </summary>
		private TzEventLocker m_UpdateLocker = new TzEventLocker(true);

		private UI m_Parent;
		private UIHeaderPane m_Header;
		private UIPane m_Pane;

		private ToolTip toolTip;
		private bool isDisposed = false;
		private UINavigationBarButtonCollection m_Buttons;
		/// <summary>
		/// The special button is not a member of m_Buttons; FocusedIndex uses the index
		/// CountButtons to stand for it, so with 3 buttons the index 3 means this button.
		/// </summary>
		private UINavigationBarButton m_SpecButton;
		/// <summary>
		/// Set on a left press over a visible button; OnMouseMove starts a drag once the mouse is
		/// more than 5 pixels from dragPoint.
		/// </summary>
		private UINavigationBarButton dragButton;
		private Point dragPoint = Point.Empty;

		/// <summary>
		/// Button area directly below the pane, as high as CalculateHeight returns: the splitter
		/// strip at its top, then the full buttons, then the toolbar at its bottom.
		/// </summary>
		private Rectangle m_Rect;
		/// <summary>
		/// Both strips are recomputed in OnPaintBackground, so the mouse hit tests use the
		/// rectangles from the last paint.
		/// </summary>
		private Rectangle m_SplitterRect;
		private Rectangle m_ToolbarRect;

		private bool m_SplitterActive = false;
		/// <summary>
		/// Screen Y positions taken from Cursor.Position, not client coordinates, while the
		/// splitter is dragged.
		/// </summary>
		private int m_NewCoordY = 0;
		private int m_OldCoordY = 0;

		/// <summary>
		/// -1 means no button is selected; the same value is used for FocusedIndex when nothing is
		/// under the mouse.
		/// </summary>
		private int m_SelectedIndex = -1;
		private int m_FocusedIndex = -1;

		private int m_HeightSmallButton = 32;
		private int m_WidthSmallButton = 22;

		private Bitmap m_SpecBitmap;
		private TzContextMenuStrip m_SpecMenu;

		/// <summary>
		/// Locked for the duration of ResizeItems; AllowUpdate reports false while it is held.
		/// </summary>
		private TzEventLocker m_LockUpdate = new TzEventLocker(true);

		public event UINavigationButtonPressedEventHandler OnButtonPressed;

		public UINavigationPane()
		{
			// Without a parent, the control creates its own UI instance, so m_Parent is never null
			// after construction.
			m_Parent = new UI();

			// InitControl runs first because it creates the header, pane and buttons that the rest
			// of the control relies on.
			InitControl();
			InitializeComponent();
		}

		public UINavigationPane(UI parent)
		{
			m_Parent = parent;

			InitControl();
			InitializeComponent();
		}

		public string Caption
		{
			get
			{
				return m_Header.Caption;
			}
			set
			{
				m_Header.Caption = value;
			}
		}

		public int CaptionID
		{
			get
			{
				return m_Header.CaptionID;
			}
			set
			{
				m_Header.CaptionID = value;
			}
		}

		public ToolTip Tooltip
		{
			get
			{
				return toolTip;
			}
		}

		public UIPane Pane
		{
			get
			{
				return m_Pane;
			}
		}

		public UIPaneItems Items
		{
			get
			{
				return m_Pane.Items;
			}
		}

		public UIPaneItem SelectedItem
		{
			get
			{
				return m_Pane.SelectedItem;
			}
			set
			{
				m_Pane.SelectedItem = value;
			}
		}

		public UI Parent
		{
			get
			{
				return m_Parent;
			}
		}

		public int CountButtons
		{
			get
			{
				return m_Buttons.Count; 
			}
		}

		/// <summary>
		/// Последняя (нижняя) видимая полная кнопка.
		/// </summary>
		private UINavigationBarButton LastVisibleButton
		{
			get
			{
				// Scans from the end, so it returns the bottom-most visible full button; a button
				// that is also Hidden can still be returned. MovingButtons(false) turns this
				// button small.
				for (int i = m_Buttons.Count - 1; i >= 0; i--)
				{
					UINavigationBarButton button = m_Buttons[i];

					if (button.Visible && button.State == UINavigationBarButtonState.Large)
						return button;
				}

				return null;
			}
		}

		/// <summary>
		/// Последняя (самая верхняя) не видимая полная кнопка.
		/// </summary>
		private UINavigationBarButton LastInvisibleButton
		{
			get
			{
				// Scans from the start, so it returns the first visible small button;
				// MovingButtons(true) turns this button full.
				for (int i = 0; i < m_Buttons.Count; i++)
				{
					UINavigationBarButton button = m_Buttons[i];

					if (button.Visible && button.State == UINavigationBarButtonState.Small)
						return button;
				}

				return null;
			}
		}

		/// <summary>
		/// Навигационные кнопки.
		/// </summary>
		public UINavigationBarButtonCollection Buttons
		{
			get
			{
                return m_Buttons;
			}
		}

        public List<UINavigationBarButton> ActiveButtons
        {
            get
            {
                // Includes visible buttons of every state, whether or not ResizeItems marked them
                // Hidden.
                List<UINavigationBarButton> buttons = new List<UINavigationBarButton>(); ;
                foreach(UINavigationBarButton button in m_Buttons)
                {
                    if (button.Visible)
                        buttons.Add(button);
                }
                return buttons;
            }
        }

        public List<UINavigationBarButton> LargeButtons
        {
            get
            {
                // Only full, visible buttons that are not Hidden count, and CalculateHeight
                // reserves one row per button in this list.
                List<UINavigationBarButton> buttons = new List<UINavigationBarButton>();
                foreach (UINavigationBarButton button in m_Buttons)
                {
                    if (button.State == UINavigationBarButtonState.Large && button.Visible && !button.Hidden)
                        buttons.Add(button);
                }
                return buttons;
            }
        }

		/// <summary>
		/// Индекс кнопки выбранной в данный момент.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return m_SelectedIndex;
			}
			set
			{
				// Формируем событие перед выбором кнопки.
				if (m_SelectedIndex != value)
				{
					// Button stays null when deselecting (value -1); any other value must be a
					// valid index into m_Buttons.
					UINavigationButtonPressedEventArgs pressedArgs = new UINavigationButtonPressedEventArgs();
					
					if (value != -1)
						pressedArgs.Button = m_Buttons[value];
					
					// The event fires before any state changes, so a handler that sets Cancel
					// leaves the old selection and items untouched.
					if (OnButtonPressed != null)
						OnButtonPressed(this, pressedArgs);
					
					// Отменили выбор кнопки.
					if (pressedArgs.Cancel)
						return;

					// l stays null when deselecting or when an exception occurs before the
					// assignment; the finally block always writes it, so the parent is left with
					// no link in those cases.
					ISpeedLink l = null;
					try
					{
						// Сбрасываем счетчик контролов.
						m_Parent.Items.Clear();
						
						// Схема панели кнопок.
						int oldValue = m_SelectedIndex;
						// The new index is stored first; the previous index is kept in oldValue so
						// that button can be cleared and its items finished with DonePane.
						m_SelectedIndex = value;
						
						// Уже есть выбранная кнопка.
						if (oldValue != -1 && CountButtons > 0)
						{
							UINavigationBarButton oldButton = m_Buttons[oldValue];
							oldButton.Selected = false;
							oldButton.Focused = false;
							foreach (UIPaneItem p in oldButton.Items)
							{
								p.DonePane();
							}
						}
						
						// Нужно обнулить контрол.
						CaptionID = 0;
						Caption = "";

						// Выделяем новую.
						if (value != -1)
						{
							// Очищаем панель данных.
							m_Parent.DataPane.Clear();
							
							UINavigationBarButton button = m_Buttons[value];
							UINavigationBarButton button2 = button as UINavigationBarButton;
							
							// The selected button itself becomes the parent's SelectedLink once
							// the finally block runs.
							if (button2 != null)
								l = button2;
							
							// Переключаем кнопку.
							button.Selected = true;
							// The header caption shows the button's text, set after CaptionID was
							// reset to 0.
							Caption = button.Text;

							// Добавляем контролы на панель.
							foreach (UIPaneItem p in button.Items)
							{
								// Добавляем контролы панели.
								m_Parent.Items.Add(p);
								
								// Добавляем события.
								p.InitPane();
							}
						}
					}
					finally
					{
						// Создаем навигационную таблицу событий.
						m_Parent.SelectedLink = l;
					}
				}
				else if (value == -1)
				{
					// Нужно обнулить контрол.
					CaptionID = 0;
					// Reached only when the index is already -1: no event is raised and no items
					// are touched; only the caption and link are reset.
					Caption = "";

					m_Parent.SelectedLink = null;
				}
			}
		}

		/// <summary>
		/// Кнопка, которая выделена в данный момент.
		/// </summary>
		public UINavigationBarButton SelectedButton
		{
			get
			{
				if (SelectedIndex >= 0)
					return Buttons[SelectedIndex];
				
				return null;
			}
			set
			{
				// A button that IndexOf places at -1 makes this a deselect.
				SelectedIndex = Buttons.IndexOf(value);
			}
		}

		public int FocusedIndex
		{
			get
			{
				return m_FocusedIndex;
			}
            set
            {
                if (m_FocusedIndex != value)
                {
                    // The old index is kept so the old button can lose its focus and tooltip
                    // before the new one gains them; an index outside 0..CountButtons focuses
                    // nothing.
                    int oldValue = m_FocusedIndex;

                    m_FocusedIndex = value;

                    // Убрать фокус со старой кнопки.
                    if (oldValue >= 0 && oldValue < CountButtons)
                    {
                        DelTooltip();

                        m_Buttons[oldValue].Focused = false;

                        Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    else if (oldValue == CountButtons)
                    {
                        DelTooltip();

                        m_SpecButton.Focused = false;

                        Cursor = System.Windows.Forms.Cursors.Default;
                    }

                    // Установить фокус на новую кнопку.
                    if (value >= 0 && value < CountButtons)
                    {
                        SetTooltip(m_Buttons[value].Tooltip);

                        m_Buttons[value].Focused = true;

                        Cursor = System.Windows.Forms.Cursors.Hand;
                    }
                    else if (value == CountButtons)
                    {
                        SetTooltip(m_SpecButton.Tooltip);

                        m_SpecButton.Focused = true;

                        Cursor = System.Windows.Forms.Cursors.Hand;
                    }
                }
            }
		}

		public bool AllowUpdate
		{
			get
			{
				// True only when m_LockUpdate is not held and the control has a non-zero size.
				if (m_LockUpdate.Unlocked && Height > 0 && Width > 0)
					return true;
				return false;
			}
		}

		private void InitControl()
		{
			Name = "UINavigationPane";

			AllowDrop = true;
			TabStop = false;

			// Custom painting with double buffering; ResizeRedraw is off, and OnResize forces a
			// repaint through UpdateControl instead.
			SetStyle(ControlStyles.Opaque, false);
			SetStyle(ControlStyles.ResizeRedraw, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);

			BackColor = SchemaManager.Current.BackgroundColor;

			toolTip = new ToolTip();

			m_Buttons = new UINavigationBarButtonCollection();
			m_Buttons.Parent = this;

			m_SpecMenu = new TzContextMenuStrip();
			m_SpecMenu.Name = "SpecMenu";

			m_SpecButton = new UINavigationBarButton();
			m_SpecButton.Name = "SpecButton";
			m_SpecButton.Parent = this;

			// Draws a 16x16 glyph line by line for the special button's small image; the pens and
			// Graphics are disposed right after.
			m_SpecBitmap = new Bitmap(16,16);
			Graphics g = Graphics.FromImage(m_SpecBitmap);

			// Создание кисти для выделения.
			Pen pen1 = new Pen(new SolidBrush(Color.FromArgb(164, 191, 226)));
			Pen pen2 = new Pen(new SolidBrush(Color.FromArgb(10, 19, 29)));
			Pen pen3 = new Pen(new SolidBrush(Color.FromArgb(65, 76, 90)));

			g.DrawLine(pen1, new Point(4, 3), new Point(6, 5));
			g.DrawLine(pen1, new Point(4, 7), new Point(6, 5));

			g.DrawLine(pen2, new Point(5, 3), new Point(7, 5));
			g.DrawLine(pen2, new Point(5, 7), new Point(7, 5));

			g.DrawLine(pen3, new Point(6, 3), new Point(8, 5));
			g.DrawLine(pen3, new Point(6, 7), new Point(8, 5));

			g.DrawLine(pen1, new Point(7, 3), new Point(9, 5));
			g.DrawLine(pen1, new Point(7, 7), new Point(9, 5));

			g.DrawLine(pen2, new Point(8, 3), new Point(10, 5));
			g.DrawLine(pen2, new Point(8, 7), new Point(10, 5));

			g.DrawLine(pen3, new Point(9, 3), new Point(11, 5));
			g.DrawLine(pen3, new Point(9, 7), new Point(11, 5));

			g.DrawLine(pen1, new Point(10, 3), new Point(12, 5));
			g.DrawLine(pen1, new Point(10, 7), new Point(12, 5));

			g.DrawLine(pen1, new Point(5, 11), new Point(8, 14));
			g.DrawLine(pen1, new Point(11, 11), new Point(8, 14));

			g.DrawLine(pen2, new Point(6, 11), new Point(10, 11));
			g.DrawLine(pen2, new Point(7, 12), new Point(9, 12));
			g.DrawLine(pen2, new Point(8, 11), new Point(8, 13));

			pen1.Dispose();
			pen2.Dispose();
			pen3.Dispose();

			g.Dispose();

			m_SpecButton.ImageSmall = m_SpecBitmap;

			// Создание заголовка.
			m_Header = new UIHeaderPane();
			m_Header.Name = "Header";
			m_Header.TabIndex = 0;

			// Создание панели кнопки.
			m_Pane = new UIPane(m_Parent);
			m_Pane.Name	   = "Pane";
			m_Pane.TabIndex = 1;

			// At construction Height may still be 0, in which case the loop turns every full
			// button small; OnResize later runs the layout again through UpdateControl.
			ReCalculate();

			Controls.Add(m_Header);
			Controls.Add(m_Pane);

			UpdateControl();

			// Подключение к недавно созданному контролу события изменения схемы.
			SchemaManager.SchemaChanged += new SchemaManager.SchemaChangedEventHandler(UISchema_SchemaChanged);
		}

		private void DoneControl()
		{
			// The isDisposed flag makes repeated Dispose calls return without repeating the
			// cleanup.
			if (isDisposed)
				return;

			isDisposed = true;

			// Отключение от недавно уничтоженного контроля события изменения схемы.
			SchemaManager.SchemaChanged -= new SchemaManager.SchemaChangedEventHandler(UISchema_SchemaChanged);

			if (toolTip != null)
			{
				toolTip.Dispose();
				toolTip = null;
			}

			if (m_Buttons != null)
			{
				m_Buttons.Clear();
				m_Buttons.Parent = null;
				m_Buttons = null;
			}

			if (m_SpecButton != null)
			{
				m_SpecButton.Dispose();
				m_SpecButton = null;
			}

			if (m_SpecMenu != null)
			{
				m_SpecMenu.Dispose();	
				m_SpecMenu = null;
			}

			if (m_Header != null)
			{
				m_Header.Dispose();
				m_Header = null;
			}

			if (m_Pane != null)
			{
				m_Pane.Dispose();
				m_Pane = null;
			}

			if (components != null)
			{
				components.Dispose();
			}
		}

			
		/// <summary>
		/// Вычисляет прямоугольник для панельки (контейнера кнопок)
		/// </summary>
		private void ReCalculate()
		{
            // pHeight is the height of the button area and pPanelHeight the height left for the
            // content pane.
            int pHeight;
			int pPanelHeight;

			while (true)
			{
				// Расчитать высоту для панельки кнопок.
				pHeight = CalculateHeight();

				// Рассчитать высоту контейнера.
				pPanelHeight = Height - m_Header.Height - pHeight - 2;

				// Слишком малая высота панели.
				if (pPanelHeight < 60)
				{
					// Уменьшаем последнюю полную кнопку.
					MovingButtons(false);

                    // The loop also stops once no full buttons remain, so the pane height can stay
                    // below 60 or become negative on a very short control.
                    if (LargeButtons.Count == 0)
					    break;
				}
				else
					break;
			}

			m_Header.Visible = true;
			m_Header.Left = 1;
			m_Header.Top = 1;
			m_Header.Width = this.Width - 2;
			m_Header.Height = SchemaManager.Current.HeaderHeight;

			m_Pane.Left = 1;
			m_Pane.Top = m_Header.Height + 1;
			m_Pane.Width = this.Width - 2;
			m_Pane.Height = pPanelHeight;
			
			// m_Rect starts at the pane's bottom edge, so the splitter, the full buttons and the
			// toolbar lie below the pane.
			m_Rect = new Rectangle(m_Pane.Left, m_Pane.Bottom,
				m_Pane.Width, pHeight);
			
			ResizeItems();
		}

		public void SelectFirstItem()
		{
			m_Parent.SelectItem(0);
		}

		/// <summary>
		/// Запрет на обновление верхнего контрола.
		/// </summary>
		public void BeginUpdate()
		{
			// Приостанавливаем обновление.
			if (m_UpdateLocker.Unlocked)
			{
				// Приостанавливаем обновление панели.
				this.SuspendLayout();

				// Блокирует обновление контрола.
				m_Pane.BeginUpdate();
			}

			// Добавляем дочерний контрол с запретом обновления.
			m_UpdateLocker.Lock();
		}

		/// <summary>
		/// Разрешить перерисовку уже новой схемой.
		/// </summary>
		public void EndUpdate()
		{
			// Разблокируем.
			m_UpdateLocker.Unlock();

			// The layout is recomputed, the pane unlocked and the control repainted only when this
			// Unlock leaves the locker unlocked, so nested calls defer this work to the last one.
			if (m_UpdateLocker.Unlocked)
			{
				// Пересчитываем расположение контролов.
				ReCalculate();

				// Разблокируем контрол.
				m_Pane.EndUpdate();

				// Возобновление обновления панели.
				this.ResumeLayout(true);

				// Делаем перерисовку.
				this.Invalidate();
			}
		}

		/// <summary>
		/// Обновить верхний контрол.
		/// </summary>
		public void UpdateControl()
		{
			// Wrapping the color changes in BeginUpdate and EndUpdate also runs ReCalculate and a
			// repaint, which OnResize and schema changes rely on.
			BeginUpdate();

			// Установим цвет панели навигации.
			BackColor = SchemaManager.Current.BackgroundColor;
			m_Pane.BackColor = SchemaManager.Current.BackgroundColor;

			EndUpdate();
		}

		/// <summary>
		/// Обновление контрола при присоединении его к форме в режиме дизайна.
		/// </summary>
		public void DesignUpdate()
		{
			if (this.DesignMode)
				UpdateControl();
		}

		public void SetTooltip(string text)
		{
			// One tooltip is attached to the whole control, and its text is swapped as the focused
			// button changes.
			toolTip.SetToolTip(this, text);
		}

		public void DelTooltip()
		{
			// RemoveAll clears every tooltip this ToolTip holds, not only the one for this
			// control.
			toolTip.RemoveAll();
		}

		/// <summary>
		/// Добавить кнопку.
		/// </summary>
		/// <param name="button"></param>
		public void AddButton(UINavigationBarButton button)
		{
			m_Buttons.Add(button);
		}

		/// <summary>
		/// Расчет высоты панельки управления.
		/// </summary>
		/// <returns></returns>
		public int CalculateHeight()
		{
			// Example: 3 full buttons at 32 plus a toolbar of 32 and a splitter of 8 gives 136.
			return SchemaManager.Current.NavigationButtonHeight * LargeButtons.Count +
				SchemaManager.Current.NavigationToolBarHeight + SchemaManager.Current.NavigationSplitterHeight;
		}

		/// <summary>
		/// Переразмещает кнопки, с учетом видимости кнопок.
		/// </summary>
		public void ResizeItems()
		{
            m_LockUpdate.Lock();

			Point location;

			// Full buttons stack downward from just under the splitter.
			int coordY = m_Rect.Top + SchemaManager.Current.NavigationSplitterHeight;

			// Вычисляем координату по x для расположения кнопки.
			int coordX = m_Rect.Width - m_WidthSmallButton - 1;
			
			// Вычисляем координату по y для расположения кнопки.
			int coordY2 = m_Rect.Bottom - SchemaManager.Current.NavigationToolBarHeight + 1;

			// Переразмещаем специальную кнопку
			m_SpecButton.State = UINavigationBarButtonState.Small;
			m_SpecButton.Location = new Point(coordX, coordY2);
			m_SpecButton.Size = new Size(m_WidthSmallButton, m_HeightSmallButton);

			foreach (UINavigationBarButton button in m_Buttons)
			{
				if (button.Visible)
				{
					// Once the toolbar cannot fit another small button, this and every later
					// visible button is Hidden, full ones included. Example: width 200 and small
					// width 22 give positions 177 (special), 155, 133, 111, 89, 67, 45, 23, 1, so
					// eight small buttons fit.
					if (coordX - m_WidthSmallButton < 1)
					{
						button.Hidden = true;
					}
					else
					{
						button.Hidden = false;

						// Тип кнопки полный.
						if (button.State == UINavigationBarButtonState.Large)
						{
							// Перемещаем кнопку на рабочую панель.
							location = new Point(m_Rect.Left, coordY);
							
							// Переразмещение кнопки
							button.Location = location;
							button.Size = new Size(m_Rect.Width, SchemaManager.Current.NavigationButtonHeight);
							
							// Увеличиваем сдвиг для следующей кнопки.
							coordY += SchemaManager.Current.NavigationButtonHeight;
						}

						// Кнопка сильно уменьшена.
						else if (button.State == UINavigationBarButtonState.Small)
						{
							// Уменьшаем координату для расположения кнопки.
							coordX -= m_WidthSmallButton;

							// Перемещаем кнопку на панель управления.
							location = new Point(coordX, coordY2);

							// Переразмещение кнопки
							button.Location = location;
							button.Size = new Size(m_WidthSmallButton, m_HeightSmallButton);
						}
					}
				}
			}
            m_LockUpdate.Unlock();
		}

		/// <summary>
		/// Перемещает последнюю кнопку в нужное положение.
		/// </summary>
		/// <param name="isMovedUp">Направление движения True - вверх, False - вниз.</param>
		public void MovingButtons(bool isMovedUp)
		{
			// Двигаем кнопку вверх.
			if (isMovedUp)
			{
				UINavigationBarButton bt = LastInvisibleButton;

				if (bt != null)
				{
					bt.State = UINavigationBarButtonState.Large;
					return;
				}
			}

			// Двигаем кнопку вниз.
			else
			{
                UINavigationBarButton bt = LastVisibleButton;

                if (bt != null)
                {
                    bt.State = UINavigationBarButtonState.Small;
                }
            }
		}

		public void SetIndex(int index)
		{
			// Sets the index only: no event, no teardown, no item loading and no link change.
			m_SelectedIndex = index;
		}
		#region control method's and overrides

		#region override

		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				DoneControl();
			}

			base.Dispose (disposing);
		}

		protected override void OnResize(EventArgs e)   
		{
			// UpdateControl runs ReCalculate through EndUpdate, so each resize re-lays out the
			// header, pane and buttons.
			UpdateControl();

			base.OnResize (e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
            base.OnPaintBackground(e);

			// Skipped while an update is pending, which also keeps m_SplitterRect and
			// m_ToolbarRect from being updated until EndUpdate runs.
			if (Height > 0 && Width > 0 && m_UpdateLocker.Unlocked)
			{
				Graphics g = e.Graphics;

				// Вывод заголовка панели на экран.
				g.FillRectangle(SchemaManager.Current.BackgroundColor.Brush, this.ClientRectangle);
			
				// Рисуем рамку.
				g.DrawRectangle(SchemaManager.Current.BorderColor.Pen, 0, 0, Width - 1, Height - 1);

				m_SplitterRect = new Rectangle(m_Rect.Left, m_Rect.Top,
					m_Rect.Width, SchemaManager.Current.NavigationSplitterHeight);

				m_ToolbarRect = new Rectangle(m_Rect.Left, m_Rect.Bottom - SchemaManager.Current.NavigationToolBarHeight,
					m_Rect.Width, SchemaManager.Current.NavigationToolBarHeight);

				LinearGradientBrush backBrushFirst = new LinearGradientBrush(m_SplitterRect,
					SchemaManager.Current.NavigationSplitterBeginColor,
					SchemaManager.Current.NavigationSplitterEndColor, LinearGradientMode.Vertical);

				LinearGradientBrush backBrushSecond = new LinearGradientBrush(m_ToolbarRect,
					SchemaManager.Current.NavigationButtonLostColorOne,
					SchemaManager.Current.NavigationButtonLostColorTwo, LinearGradientMode.Vertical);

				g.FillRectangle(backBrushFirst, m_SplitterRect);

				g.FillRectangle(backBrushSecond, m_ToolbarRect);

				// Рисуем точки на спиттере.
				for (int i = 0; i < 9; i++)
				{
					g.FillRectangle(SchemaManager.Current.NavigationSplitterPointOneColor.Brush,
					m_Rect.Left + m_Rect.Width / 2 - 16 + i * 4, m_Rect.Top +
						SchemaManager.Current.NavigationSplitterHeight / 2 - 1, 2, 2);

					g.FillRectangle(SchemaManager.Current.NavigationSplitterPointTwoColor.Brush,
						m_Rect.Left + m_Rect.Width / 2 - 17 + i * 4, m_Rect.Top +
							SchemaManager.Current.NavigationSplitterHeight / 2 - 2, 2, 2);

					g.FillRectangle(SchemaManager.Current.NavigationSplitterPointThreeColor.Brush,
						m_Rect.Left + m_Rect.Width / 2 - 16 + i * 4, m_Rect.Top +
							SchemaManager.Current.NavigationSplitterHeight / 2 - 1, 1, 1);
				}
			
				// Нарисуем линию.
				g.DrawLine(SchemaManager.Current.BorderColor.Pen, m_Rect.Left, m_Rect.Bottom - SchemaManager.Current.NavigationToolBarHeight, m_Rect.Right,
					m_Rect.Bottom - SchemaManager.Current.NavigationToolBarHeight);

				// The special button is drawn first, then every visible button that ResizeItems
				// did not hide.
				m_SpecButton.Draw(g);

				// Вывод кнопок настройки на экран.
				foreach (UINavigationBarButton button in m_Buttons)
				{
					if (button.Visible && !button.Hidden)
						button.Draw(g);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			Point mouse = new Point(e.X, e.Y);

			if (e.Button == MouseButtons.Left)
			{
				// dragButton is reset on each left press, so a press outside every button cannot
				// start a drag.
				dragButton = null;

				foreach (UINavigationBarButton bt in m_Buttons)
				{
					if (bt.Visible)
					{
						Rectangle rect = bt.Rect;

						if (rect.Contains(mouse))
						{
							dragPoint = mouse;
							dragButton = bt;
							break;
						}
					}
				}

				if (m_SplitterRect.Contains(mouse))
				{
					m_SplitterActive = true;
					// Both positions start at the same screen Y, so the first move measures its
					// offset from the press point.
					m_OldCoordY = m_NewCoordY = Cursor.Position.Y;
				}

				// Проверка на схему.
				Rectangle rect2 = m_SpecButton.Rect;

				// A press on the special button never selects a button; it returns after building
				// the menu.
				if (rect2.Contains(mouse))
				{
					m_SpecButton.Selected = true;

					m_SpecMenu.Items.Clear();

					// Создаем меню для настройки схемы.
					foreach (UINavigationBarButton bt in m_Buttons)
					{
						// Only buttons that ResizeItems hid go into the menu, and the menu is
						// shown only if at least one exists.
						if (bt.Hidden)
						{
							TzMenuItem m_Item = new TzMenuItem(bt.Text, m_SpecMenuItem_Click);
							// Each menu item receives its own copy of the button's small image.
							m_Item.Image = new Bitmap(bt.ImageSmall);
							m_Item.Tag = bt;
							m_SpecMenu.Items.Add(m_Item);
						}
					}

					// Отображаем схему.
					if (m_SpecMenu.Items.Count > 0)
					{
						Point point = PointToScreen(
							new Point(Left + m_SpecButton.Location.X + m_SpecButton.Width,
							Top + m_SpecButton.Location.Y + m_SpecButton.Height - m_SpecMenu.Height + 2));

						m_SpecMenu.Show(point);
					}

					return;
				}

				// Toolbox navigation buttons.
				int selectedIndex = -1;

				// Only buttons that are visible and not hidden can be selected by a click.
				for (int indexButton = 0; indexButton < CountButtons; indexButton++)
				{
					if (m_Buttons[indexButton].Visible && !m_Buttons[indexButton].Hidden) 
					{
						Rectangle rect = m_Buttons[indexButton].Rect;

						if (rect.Contains(mouse))
						{
							selectedIndex = indexButton;
							break;
						}
					}
				}

				if (selectedIndex != -1)
				{
					SelectedIndex = selectedIndex;
					
					// Cancel SelectedIndex event.
					if (SelectedIndex != selectedIndex)
						return;

					// Selected flags are set again so that exactly one visible button stays
					// marked; the same button clicked again also comes through here.
					for (int indexButton = 0; indexButton < CountButtons; indexButton++)
					{
						if (indexButton == selectedIndex)
						{
							m_Buttons[selectedIndex].Selected = true;
						}
						else if (m_Buttons[indexButton].Visible)
						{
							if (m_Buttons[indexButton].Selected)
							{
								m_Buttons[indexButton].Selected = false;
								m_Buttons[indexButton].Focused = false;
							}
						}
					}

					// Clicking a button also selects the first item of its content.
					SelectFirstItem();
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				foreach (UINavigationBarButton bt in m_Buttons)
				{
					if (bt.Visible)
					{
						Rectangle rect = bt.Rect;

						if (rect.Contains(mouse))
						{
							Point popup = PointToScreen(
								new Point(Left + bt.Rect.Right, Top + bt.Rect.Top));

							bt.ShowMenu(popup);
							
							return;
						}
					}
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Point mouse = new Point(e.X, e.Y);

			// Перетаскивание кнопки.
			if (e.Button == MouseButtons.Left)
			{
				if (dragButton != null && TzUtils.Distance(mouse, dragPoint) > 5)
				{
					// DoDragDrop runs until the drop ends, and the return skips the splitter and
					// hover handling for this move.
					DoDragDrop(dragButton, DragDropEffects.Move);
					return;
				}
			}

			// Перемещение спиттера.
			if (m_SplitterRect.Contains(mouse) || m_SplitterActive)
			{
				Cursor = Cursors.SizeNS;
			}

			if (m_SplitterActive)
			{
				m_NewCoordY = Cursor.Position.Y;

				int delta = m_NewCoordY - m_OldCoordY;

				// The offset builds up until it reaches one button height; at 32, dragging 32
				// pixels up gives delta -32 and makes one more button full, while dragging down
				// makes one small.
				if (Math.Abs(delta) >= SchemaManager.Current.NavigationButtonHeight)
				{
					int count = LargeButtons.Count;

					if (count <= CountButtons && count >= 0 && delta != 0 && m_Parent != null)
					{
						BeginUpdate();

						MovingButtons(delta < 0);

						EndUpdate();
					}

					// The reference point moves only after a step, so shorter moves keep adding
					// up.
					m_OldCoordY = m_NewCoordY;
				}
			}

			int selectedIndex = -1;

			for (int indexButton = 0; indexButton < CountButtons; indexButton++)
			{
				if (m_Buttons[indexButton].Visible)
				{
					if (m_Buttons[indexButton].Rect.Contains(mouse))
					{
						selectedIndex = indexButton;
						break;
					}
				}
			}

			// Если мы работаем со специальной кнопкой - это последняя.
			if (m_SpecButton.Rect.Contains(mouse))
			{
				selectedIndex = CountButtons;
			}

			FocusedIndex = selectedIndex;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			if (m_SplitterActive)
			{
				m_OldCoordY = m_NewCoordY;

				m_SplitterActive = false;
			}

			m_SpecButton.Selected = false;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);

			// Clearing the focus also removes the tooltip and the hand cursor of the last hovered
			// button.
			FocusedIndex = -1;

			Cursor = Cursors.Default;
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter (drgevent);

			// Only navigation buttons are accepted; any other data leaves the effect unchanged.
			if (drgevent.Data.GetDataPresent(typeof(UINavigationBarButton)))
			{
				drgevent.Effect = DragDropEffects.Move;
			}
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop (drgevent);

			if (drgevent.Data.GetDataPresent(typeof(UINavigationBarButton)))
			{
				UINavigationBarButton src = drgevent.Data.GetData(typeof(UINavigationBarButton)) as UINavigationBarButton;

				int from = Buttons.IndexOf(src);
				int to = -1;

				// Точка сброса в координатах контрола.

				Point p = new Point(drgevent.X, drgevent.Y);
				// Drop coordinates are given in screen space, so they are converted before testing
				// button rectangles.
				Point clientPoint = PointToClient(p);

				foreach (UINavigationBarButton bt in Buttons)
				{
					if (bt.Visible)
					{
						if (bt.Rect.Contains(clientPoint))
						{
							to = Buttons.IndexOf(bt);
							break;
						}
					}
				}

				if (from == -1 || to == -1)
					return;

				// Each step swaps neighbours at x and x+step, carrying the dragged button to the
				// target; moving from 1 to 4 swaps 1-2, 2-3 and 3-4, shifting the buttons in
				// between by one place.
				int step = from < to ? 1 : -1;

				for (int x = from; x != to; x += step)
					m_Buttons.Swap(m_Buttons[x], m_Buttons[x + step]);
			}
		}
		#endregion
		#region internal method

		/// <summary>
		/// Выбор элемента из меню.
		/// </summary>
		private void m_SpecMenuItem_Click(object sender, EventArgs args)
		{
			// Tag holds the hidden button the menu item was built for in OnMouseDown.
			UINavigationBarButton button = (sender as TzMenuItem).Tag as UINavigationBarButton;

			SelectedButton = button;

			// Selected stays false when a handler cancelled the selection, so the first item is
			// chosen only on success.
			if (button.Selected)
				SelectFirstItem();
		}

		private void UISchema_SchemaChanged()
		{
			// The static event may fire on another thread, so the update is marshalled to the
			// control's thread with Invoke.
			if (InvokeRequired)
				Invoke(new Action(UpdateControl));
			else
				UpdateControl();
		}
		#endregion
		#endregion
		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}

	/// <summary>
	/// Passed to OnButtonPressed; the SelectedIndex setter reads Cancel after the handlers return
	/// and stops the selection when it is true.
	/// </summary>
	public class UINavigationButtonPressedEventArgs
	{
		public UINavigationBarButton Button;
		public bool Cancel = false;
	}
}
