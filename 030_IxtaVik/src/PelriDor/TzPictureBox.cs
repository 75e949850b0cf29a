using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Kontrolka, dziedzicząca po UserControl, umo¿liwiająca
	/// zachowanie proporcji rysowanego rysunku i umieszczający go na œrodku
	/// obszaru klienta.
	/// </summary>
	public class TzPictureBox: System.Windows.Forms.UserControl
	{
		#region Data Members
		/// <summary>
		/// Wskaznik na obiekt rysujący.
		/// </summary>
		private Image m_Image = null;
		#endregion
		#region Properties
		/// <summary>
		/// W³asność, ustawia rysunek do kontrolki.
		/// </summary>
		public Image Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
				Invalidate();
			}
		}
		#endregion
		#region Constructors and destructors
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public TzPictureBox()
		{
			InitControl();
		}
		#endregion
		#region Control's Events
		/// <summary>
		/// Zdarzenie, zmiana rozmiaru kontrolki.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Invalidate();
		}
		/// <summary>
		/// Zdarzenie, odrysowanie t³a klienta.
		/// </summary>
		/// <param name="pevent"></param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
			if (Image != null && Height != 0 && Width != 0)
			{
				float width = Image.Width;
				float height = Image.Height;
				float ratioWidth = (float)(Width / width);
				float ratioHeight = (float)(Height / height);
				Rectangle rect;
				if (ratioWidth < ratioHeight)
				{
					rect = new Rectangle(0, (int)(Height - height * ratioWidth)/2, Width, (int)(height * ratioWidth)); 
				}
				else
				{
					rect = new Rectangle((int)(Width - width * ratioHeight)/2, 0, (int)(width *
						ratioHeight), Height);
				}
				pevent.Graphics.DrawImage(Image, rect);
			}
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
		#region Members
		/// <summary>
		/// Inicjalizuje stan kontrolki.
		/// </summary>
		private void InitControl()
		{
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
				System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
				System.Windows.Forms.ControlStyles.DoubleBuffer, true);
		}
		/// <summary>
		/// Zwalnia zasoby.
		/// </summary>
		private void DoneControl()
		{
		}
		#endregion
	}
}
