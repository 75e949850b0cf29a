using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace PelriDor
{
	/// <summary>
	/// Kontrolka wyœwietlaj¹ca kolumny odczytów.
	/// </summary>
	public class TzReading: System.Windows.Forms.Control
	{
		#region Data Members
		/// <summary>
		/// Wskaznik na obiekt rysuj¹cy liniê Reading'a.
		/// </summary>
		private static System.Drawing.Pen m_Pen = null;
		/// <summary>
		/// Wskaznik na obiekt rysuj¹cy liniê oddzielaj¹c¹ Item'y.
		/// </summary>
		private static System.Drawing.Pen m_PenItem = null;
		/// <summary>
		/// Wskaznik na obiekt rysuj¹cy czcionkê Item'ów.
		/// </summary>
		private static System.Drawing.Font m_FontItem = null;
		/// <summary>
		/// Wskaznik na obiekt rysuj¹cy czcionkê u¿ywan¹ do wyœwietlania
		/// nazwy Readinga.
		/// </summary>
		private static System.Drawing.Font m_FontCaption = null;
		/// <summary>
		/// Wskaznik na obiekt rysuj¹cy czcionkê u¿ywan¹ do wyœwietlania
		/// nazw odczytów.
		/// </summary>
		private static System.Drawing.Font m_FontCaptionItem = null;
		/// <summary>
		/// Wskaznik na obiekt odpowiedzialny za iloœæ oraz rodzaj marginesów 
		/// dla Item'ów.
		/// </summary>
		private static System.Drawing.StringFormat m_FormatItem = null;
		/// <summary>
		/// Wskaznik na obiekt odpowiedzialny za iloœæ oraz rodzaj marginesów 
		/// dla etykiet.
		/// </summary>
		private static System.Drawing.StringFormat m_FormatCaption = null;
		/// <summary>
		/// Zasób dla kontrolki.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Wlasciciel.
		/// </summary>
		private TzReadingPane m_Parent = null;
		/// <summary>
		/// Kolekcja item'ów.
		/// </summary>
		private ReadingItemCollection m_Items = null;
		/// <summary>
		/// Rozmiar kontrolki.
		/// </summary>
		private Rectangle m_Rect;
		/// <summary>
		/// Obiket blokuj¹cy zmiany rozmiaru.
		/// </summary>
		private IxtaVik.TzEventLocker m_LockUpdate;
		/// <summary>
		/// Pozycja kursora.
		/// </summary>
		private Point m_Point;
		/// <summary>
		/// Aktywny element.
		/// </summary>
		private ReadingItem currItem;
		private bool m_ActiveResize;
		#endregion
		#region Properties
		/// <summary>
		/// W³asnoœæ, rodzaj linii u¿ywanej do rysowania Reading'a.
		/// </summary>
		public static System.Drawing.Pen Pen
		{
			get
			{
				if(m_Pen == null)
				{
					m_Pen = new System.Drawing.Pen(Color.Black);
				}
				return m_Pen;
			}
		}
		/// <summary>
		/// W³asnoœæ, rodzaj linii u¿ywanej do rysowania linii oddzielaj¹cyh Item'y.
		/// </summary>
		public static System.Drawing.Pen PenItem
		{
			get
			{
				if(m_PenItem == null)
				{
					m_PenItem = new System.Drawing.Pen(Color.DarkGray);
					m_PenItem.DashStyle = DashStyle.Dot;
				}
				return m_PenItem;
			}
		}
		/// <summary>
		/// W³asnoœæ, czcionka u¿ywana do rysowania Item'ów.
		/// </summary>
		public static System.Drawing.Font FontItem
		{
			get
			{
				if(m_FontItem == null)
				{
					m_FontItem = new System.Drawing.Font("Microsoft Sans Serif", (float)8.0);
				}
				return m_FontItem;
			}
		}
		/// <summary>
		/// W³asnoœæ, czcionka u¿ywana do rysowania nazwy Readingu.
		/// </summary>
		public static System.Drawing.Font FontCaption
		{
			get
			{
				if(m_FontCaption == null)
				{
					m_FontCaption = new System.Drawing.Font("Microsoft Sans Serif", (float)10,
						System.Drawing.FontStyle.Bold, GraphicsUnit.Point,
						((System.Byte)(204)));
				}
				return m_FontCaption;
			}
		}
		/// <summary>
		/// W³asnoœæ, czcionka u¿ywana do wyœwietlania nazw odczytów.
		/// </summary>
		public static System.Drawing.Font FontCaptionItem
		{
			get
			{
				if(m_FontCaptionItem == null)
				{
					m_FontCaptionItem = new System.Drawing.Font("Microsoft Sans Serif", (float)10,
						System.Drawing.FontStyle.Bold, GraphicsUnit.Point,
						((System.Byte)(204)));
				}
				return m_FontCaptionItem;
			}
		}
		/// <summary>
		/// W³asnoœæ, dostarcza obiektu odpowiedzialnego za rodzaj marginesów dla
		/// Item'ów.
		/// </summary>
		public static StringFormat FormatItem
		{
			get
			{
				if(m_FormatItem == null)
				{
					m_FormatItem = new StringFormat();
					m_FormatItem.Alignment = StringAlignment.Near;
					m_FormatItem.LineAlignment = StringAlignment.Center;
				}
				return m_FormatItem;
			}
		}
		/// <summary>
		/// W³asnoœæ, dostarcza obiektu odpowiedzialnego za rodzaj marginesów dla
		/// etykiet.
		/// </summary>
		public static StringFormat FormatCaption
		{
			get
			{
				if(m_FormatCaption == null)
				{
					m_FormatCaption = new StringFormat();
					m_FormatCaption.Alignment = StringAlignment.Near;
					m_FormatCaption.LineAlignment = StringAlignment.Center;
					m_FormatCaption.FormatFlags = StringFormatFlags.NoWrap;
					m_FormatCaption.Trimming = StringTrimming.EllipsisCharacter;
				}
				return m_FormatCaption;
			}
		}
		#endregion
		#region Constructors and destructors
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public TzReading(TzReadingPane parent)
		{
			m_Parent = parent;
			InitControl();
		}
		#endregion
		/// <summary>
		/// W³asnoœæ, kolekcja item'ów.
		/// </summary>
		[Editor(typeof(ReadingItemCollectionEditor), typeof (UITypeEditor))]
		[TypeConverter(typeof(CollectionConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ReadingItemCollection Items
		{
			get
			{
				return m_Items;
			}
		}
		#region Controls members
		//
		// Method: BeginUpdate()
		// Does: Blokuje mo¿liwosæ zmiany rozmiaru.
		//
		public void BeginUpdate()
		{
			m_LockUpdate.Lock();
		}
		//
		// Method: EndUpdate()
		// Does: Umo¿liwia zmiany rozmiaru.
		//
		public void EndUpdate()
		{
			m_LockUpdate.Unlock();
			if(m_LockUpdate.Unlocked)
			{
				Invalidate();
			}
		}
		/// <summary>
		/// Metoda, aktualizuje rozmiar kontrolki.
		/// </summary>
		public void UpdateControl()
		{
			ResizeItems();
			Invalidate();
		}
		/// <summary>
		/// Metoda, zmienia rozmiar kontrolki.
		/// </summary>
		public void ResizeItems()
		{
			int x = 6, y, maxheight = 0, width;
			foreach(ReadingItem item in m_Items)
			{
				y = 8;
				item.Lock();
				item.Location = new Point(x, y);
				item.Unlock();
				x += item.Width + 20;
				y += item.Height;
				if(y > maxheight)
				{
					maxheight = y;
				}
			}
			width = x;
			if(Height != maxheight || Width != width)
			{
				m_LockUpdate.Lock();
				Height = maxheight;
				Width = width;
				m_LockUpdate.Unlock();
			}
		}
		/// <summary>
		/// Inicjalizuje stan kontrolki.
		/// </summary>
		private void InitControl()
		{
			m_Items = new ReadingItemCollection();
			m_Items.Parent = this;
			m_LockUpdate = new IxtaVik.TzEventLocker(true, null);
			InitializeComponent();
			TabStop = false;
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.UserMouse |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
		}
		/// <summary>
		/// Zwalnia zasoby.
		/// </summary>
		private void DoneControl()
		{
			m_Items.Clear();
			if( components != null )
				components.Dispose();
		}
		/// <summary>
		/// Metoda, rysuje kontrolkê.
		/// </summary>
		/// <param name="graphics"></param>
		private void Draw(Graphics graphics)
		{
			if(m_Parent.AllowUpdate && Width > 0 && Height > 0)
			{
				m_Rect = new Rectangle(0, 0, Width, Height);
				Bitmap virtualImage = new Bitmap(Width, Height);
				Graphics graph = Graphics.FromImage(virtualImage);
				graph.FillRectangle(SystemBrushes.Window, m_Rect);
				foreach(ReadingItem column in m_Items)
				{
					column.Draw(graph);
					graph.DrawLine(Pens.DarkGray, new Point(column.Location.X + column.Width + 10, column.Location.Y), new Point(column.Location.X + column.Width + 10, Height-10));
				}
				graphics.DrawImage(virtualImage, 0, 0);
				graph.Dispose();
				virtualImage.Dispose();
			}
		}
		private void ResizeItem(Point p)
		{
			int changeWidth = p.X - m_Point.X;
			if(currItem.Width + changeWidth >= 100)
			{
				currItem.Lock();
				currItem.Width = currItem.Width + changeWidth;
				currItem.Unlock();
				UpdateControl();
				m_Parent.OnSettingsChanged();
			}
			else
			{
				currItem.Width = 100;
				m_ActiveResize = false;
			}
			m_Point = p;
		}
		private ReadingItem FindItem(Point p)
		{
			foreach(ReadingItem item in m_Items)
			{
				int width = item.Location.X + item.Width + 10;
				if(p.X > width - 2 && p.X < width + 2)
				{
					return item;
				}
			}
			return null;
		}
		#endregion
		#region Control's events
		/// <summary>
		/// Obs³uga zdarzenia OnPaintBackground, odpowiedzialnego za 
		/// odmalowanie t³a kontrolki.
		/// </summary>
		/// <param name="pevent"></param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if(m_LockUpdate.Unlocked)
			{
				Draw(pevent.Graphics);
			}
		}
		/// <summary>
		/// Obs³uga zdarzenia OnMouseDown, odpowiedzialnego za obs³ugê
		/// zdarzenia MouseDown.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if(e.Button == MouseButtons.Left)
			{
				Point p = new Point(e.X, e.Y);
				currItem = FindItem(p);
				if(currItem == null)
				{
					m_ActiveResize = false;
					Cursor = Cursors.Default;
					return;
				}
				m_ActiveResize = true;
				Cursor = Cursors.VSplit;
				m_Point = p;
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			Point p = new Point(e.X, e.Y);
			ReadingItem item = FindItem(p);
			if(currItem != null && !m_ActiveResize)
			{
				m_ActiveResize = (p.X > (currItem.Location.X + currItem.Width + 10));
			}
			if(m_ActiveResize || item != null)
			{
				Cursor = Cursors.VSplit;
			}
			else
			{
				Cursor = Cursors.Default;
			}
			if(e.Button == MouseButtons.Left && m_ActiveResize)
			{
				ResizeItem(p);
				return;
			}
			m_Point = p;

		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			Point p = new Point(e.X, e.Y);
			Cursor = Cursors.Default;
			m_ActiveResize = false;
			if(currItem != null)
			{
				ResizeItem(p);
			}
			currItem = null;
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			Cursor = Cursors.Default;
			m_ActiveResize = false;
			currItem = null;
		}
		/// <summary>
		/// Obs³uga destruktora.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing == true)
			{
				DoneControl();
			}
			base.Dispose(disposing);
		}
		#endregion
		/// <summary> 
		/// Metoda, zawiera kod inicjalizacji kontrolki.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			BackColor = System.Drawing.SystemColors.Window;
			Name = "Reading";
			Size = new System.Drawing.Size(760, 504);
			ResumeLayout(false);

		}
	}
}
