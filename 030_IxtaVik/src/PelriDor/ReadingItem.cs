using System;
using System.Drawing;
using System.ComponentModel;

namespace PelriDor
{
	/// <summary>
	/// Klasa, dostarczajaca niezbednych metod oraz atrybutow dla obiekt rysujacego 
	/// elementy Readingu.
	/// </summary>
	[IxtaVik.TzCustomConfigClass()]
	[TypeConverter(typeof(ReadingItemConverter))]
	public class ReadingItem: IDisposable
	{
		#region Data members
		/// <summary>
		/// Numer kolejny.
		/// </summary>
		private static int m_Counter = 0;
		/// <summary>
		/// Wlasciciel.
		/// </summary>
		private TzReading m_Parent = null;
		/// <summary>
		/// Nazwa.
		/// </summary>
		private string m_Name = "ReadingItem";
		/// <summary>
		/// Podelementy.
		/// </summary>
		private ReadingSubItemCollection m_SubItems;
		/// <summary>
		/// Minimalna szerokosc linii.
		/// </summary>
		private int m_MinWidthLine = 20;
		/// <summary>
		/// Obszar rysowania elementu.
		/// </summary>
		private Rectangle m_Rect;
		/// <summary>
		/// Obszar rysowania nazwy elementu.
		/// </summary>
		private Rectangle m_RectCaption;
		/// <summary>
		/// Obszar rysowania wartosci.
		/// </summary>
		private Rectangle m_RectItem;
		/// <summary>
		/// Obiekt blokujacy aktualizacje.
		/// </summary>
		private IxtaVik.TzEventLocker m_LockUpdate;
		/// <summary>
		/// Tekst.
		/// </summary>
		private IxtaVik.TzLocalizationString m_Caption;
		/// <summary>
		/// Wysokosc elementu.
		/// </summary>
		private int m_Height = 24;
		/// <summary>
		/// Szerokosc elementu.
		/// </summary>
		private int m_Width = 200;
		/// <summary>
		/// Wspolrzedna gorna.
		/// </summary>
		private int m_Top;
		/// <summary>
		/// Wspolrzedna lewa.
		/// </summary>
		private int m_Left;
		/// <summary>
		/// Szerokosc zajmowana przez tekst.
		/// </summary>
		private int m_WidthCaption = 50;
		#endregion

		#region Properties
		/// <summary>
		/// Wlasnosc, numer kolejny.
		/// </summary>
		public static int Counter
		{
			get
			{
				return m_Counter++;
			}
		}
		#endregion
		/// <summary>
		/// Konstruktor bezargumentowy.
		/// </summary>
		public ReadingItem() 
		{
			Init();
		}
		/// <summary>
		/// Wlasnosc, Podelementy.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ReadingSubItemCollection SubItems
		{
			get
			{
				return m_SubItems;
			}
		}
		/// <summary>
		/// Wlasnosc, Tekst.
		/// </summary>
		[Browsable(true)]
		public string Caption
		{
			get
			{
				return m_Caption.Text;
			}
			set
			{
				if (m_Caption.Text != value)
				{
					m_Caption.Text = value;
					Update();
				}
			}
		}
		/// <summary>
		/// Pobranie lub ustawienie zasobu t³umaczonego przez kontrolkê.
		/// </summary>
		[Browsable(true)]
		public int CaptionID
		{
			get
			{
				return m_Caption.LocalizationID;
			}
			set
			{
				m_Caption.LocalizationID = value;
			}
		}
		/// <summary>
		/// Wlasnosc, Nazwa.
		/// </summary>
		[Browsable(true)]
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}
		/// <summary>
		/// Wlasnosc szerokosc zajmowana przez tekst.
		/// </summary>
		[IxtaVik.TzConfigItem()]
		[Browsable(true)]
		public int WidthCaption
		{
			get
			{
				return m_WidthCaption;
			}
			set
			{
				m_WidthCaption = value;
				Update();
			}
		}
		/// <summary>
		/// Wlasnosc, szerokosc elementu.
		/// </summary>
		[IxtaVik.TzConfigItem()]
		[Browsable(true)]
		public int Width
		{
			get
			{
				return m_Width;
			}
			set
			{
				m_Width = value;
				Update();
			}
		}
		/// <summary>
		/// Wlasnosc, wysokosc elementu.
		/// </summary>
		[IxtaVik.TzConfigItem()]
		[Browsable(false)]
		public int Height
		{
			get
			{
				return m_Height;
			}
			set
			{
				m_Height = value;
				Update();
			}
		}
		/// <summary>
		/// Wlasnosc, wspolrzedne elementu.
		/// </summary>
		[Browsable(false)]
		public Point Location
		{
			get
			{
				return new Point(m_Left, m_Top);
			}
			set
			{
				m_Left = value.X;
				m_Top = value.Y;
				Update();
			}
		}
		/// <summary>
		/// Wlasnosc, rozmiar elementu.
		/// </summary>
		[Browsable(false)]
		public Size Size
		{
			get
			{
				return new Size(m_Width, m_Height);
			}
		}
		/// <summary>
		/// Wlasnosc, wlasciciel.
		/// </summary>
		[Browsable(false)]
		public TzReading Parent
		{
			get
			{
				return m_Parent;
			}
			set
			{
				m_Parent = value;
			}
		}
		/// <summary>
		/// Wlasnosc, maksymalna szerokosc zajmowana przez tekst.
		/// </summary>
		private int MaxWidthCaption
		{
			get
			{
				//
				// Faktyczna szerokosc zajmowana przez tekst to: int(width * wspolczynnik / 100)
				// gdzie wspolczynnik jest procentem calej dostepnej szerokosci.
				// Wspolczynnik mozna zmieniac zaleznie od potrzeb programisty.
				//
				return (int)((float)(m_WidthCaption * (m_Width - m_MinWidthLine) / 100f));
			}
		}
		/// <summary>
		/// Wlasnosc, maksymalna szerokosc zajmowana przez wartosci.
		/// </summary>
		private int MaxWidthValue
		{
			get
			{
				//
				// Szerokosc zajmowana przez wartosci, to wyrazenie:
				// _szerokosc_ - _wspolczynnik_ - _szerokosc_'caption'_:
				// uzaleznione jest bezposrednio od zmiennej 'MaxWidthCaption'.
				//
				return (m_Width - m_MinWidthLine - MaxWidthCaption);
			}
		}
		#region Element's methods
		private void Init()
		{
			InitControl();
		}
		//
		// Inicjalizuje stan obiektu.
		//
		private void InitControl()
		{
			m_Name += Counter.ToString();
			m_SubItems = new ReadingSubItemCollection();
			m_SubItems.Parent = this;
			m_LockUpdate = new IxtaVik.TzEventLocker(true, null);
			m_Caption = new IxtaVik.TzLocalizationString("");
			m_Caption.LocalizeString += Caption_LocalizeString; ;
			IxtaVik.TzLocalization.BeginLocalization += TzLocalization_BeginLocalization;
			IxtaVik.TzLocalization.EndLocalization += TzLocalization_EndLocalization;
		}
		/// <summary>
		/// Metoda, zwalnia zasoby.
		/// </summary>
		private void DoneControl()
		{
			SubItems.Clear();
			if(m_Caption != null)
			{
				m_Caption.LocalizeString -= Caption_LocalizeString;
				m_Caption.Dispose();
				m_Caption = null;
			}
			IxtaVik.TzLocalization.BeginLocalization -= TzLocalization_BeginLocalization;
			IxtaVik.TzLocalization.EndLocalization -= TzLocalization_EndLocalization;
		}
		/// <summary>
		/// Metoda, rysuje element.
		/// </summary>
		/// <param name="g"></param>
		public void Draw(Graphics g)
		{
			m_Rect = new Rectangle(Location.X, Location.Y, Width, Height);
			m_RectCaption = new Rectangle(new Point(Location.X, Location.Y), new Size(Width, 18));
			g.FillRectangle(SystemBrushes.Window, m_Rect);
			g.DrawString(Caption, TzReading.FontCaptionItem, Brushes.Blue, m_RectCaption, TzReading.FormatCaption);
			Size szCaption;
			Size szValue;
			Point p1, p2;
			foreach(ReadingSubItem subItem in m_SubItems)
			{
				szCaption = subItem.SizeCaptionRequire(MaxWidthCaption);
				p1 = new Point(subItem.Location.X + szCaption.Width, subItem.Location.Y + szCaption.Height);
				p2 = new Point(subItem.Location.X + MaxWidthCaption + m_MinWidthLine, subItem.Location.Y + szCaption.Height);
				m_RectItem = new Rectangle(subItem.Location, new Size(MaxWidthCaption, szCaption.Height));
				g.DrawString(subItem.Caption, TzReading.FontItem, Brushes.Black, m_RectItem, TzReading.FormatItem);
				if(subItem.ShowValue)
				{
					g.DrawLine(TzReading.PenItem, p1, p2);
					szValue = subItem.SizeValueRequire(MaxWidthValue);
					m_RectItem = new Rectangle(new Point(subItem.Location.X + MaxWidthCaption + m_MinWidthLine, subItem.Location.Y), new Size(MaxWidthValue, szValue.Height));
					subItem.Draw(g, m_RectItem);
				}
			}
		}
		#endregion
		#region Element's actions
		//
		// Method: Invalidate()
		// Does: Spowodowuje zaktualizowanie reading.
		//
		public void Invalidate()
		{
			if(m_Parent != null && m_LockUpdate.Unlocked)
			{
				m_Parent.UpdateControl();
			}
		}
		//
		// Method: BeginUpdate()
		// Does: Zablokowuje mo¿liwosæ zmiany rozmiaru.
		//
		public void BeginUpdate()
		{
			Lock();
		}
		//
		// Method: EndUpdate()
		// Does: Umo¿liwia zmiane rozmiarów.
		//
		public void EndUpdate()
		{
			Unlock();
			if(m_LockUpdate.Unlocked)
			{
				Update();
			}
		}
		//
		// Method: Lock()
		// Does: Blokuje mo¿liwoœæ zmiany rozmiaru.
		//
		public void Lock()
		{
			m_LockUpdate.Lock();
		}
		//
		// Method: Unlock()
		// Does: Umo¿liwia zmianê rozmiaru.
		//
		public void Unlock()
		{
			m_LockUpdate.Unlock();
		}
		//
		// Method: Update()
		// Does: Przelicza rozmiary i odswieza reading.
		//
		public void Update()
		{
			ResizeSubItems();
			Invalidate();
		}
		//
		// Method: ResizeSubItems()
		// Does: Zmienia rozmiary, gdy element sie powieksza.
		//
		public void ResizeSubItems()
		{
			int y = 24, height;
			m_Height = y;
			Size sizeCaption, sizeValue;
			int valueHeight, captionHeight;
			foreach(ReadingSubItem subItem in m_SubItems)
			{
				sizeCaption = subItem.SizeCaptionRequire(MaxWidthCaption);
				captionHeight = sizeCaption.Height;
				sizeValue = subItem.SizeValueRequire(MaxWidthValue);
				valueHeight = sizeValue.Height;
				subItem.Location = new Point(Location.X, Location.Y + y);
				height = (captionHeight > valueHeight) ? captionHeight : valueHeight;
				y += height + 6;
			}
			m_Height += y;
		}
		#endregion
		private void Caption_LocalizeString(object sender, IxtaVik.TzLocalizeEventArgs args)
		{
			Update();
		}

		private void TzLocalization_BeginLocalization(object sender, EventArgs e)
		{
			BeginUpdate();
		}

		private void TzLocalization_EndLocalization(object sender, EventArgs e)
		{
			EndUpdate();
		}

		public void Dispose()
		{
			DoneControl();
		}
	}
}
