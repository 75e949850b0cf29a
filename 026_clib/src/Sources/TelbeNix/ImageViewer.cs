using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TelbeNix
{
	/// <summary>
	/// Zeigt ein Bild (Scan, Beleg) eingepasst in die Fläche (TzFormImageViewer). Die Datei wird in den Speicher
	/// gelesen und nicht gesperrt, damit das Fenster eine temporäre Datei danach löschen kann.
	/// </summary>
	public class ImageViewer : UserControl
	{
		private readonly PictureBox pictureBox;
		private Image ownedImage;

		public ImageViewer()
		{
			pictureBox = new PictureBox();
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox.BackColor = SystemColors.AppWorkspace;
			Controls.Add(pictureBox);
		}

		/// <summary>
		/// Lädt das Bild der Datei path; lässt sie sich nicht lesen, zeigt es placeholder (null: nichts).
		/// </summary>
		public void LoadImage(string path, Image placeholder)
		{
			Image image = null;
			try
			{
				if (!String.IsNullOrEmpty(path) && File.Exists(path))
				{
					using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
					using (Image loaded = Image.FromStream(stream))
						image = new Bitmap(loaded);
				}
			}
			catch (ArgumentException)
			{
				image = null;
			}
			catch (IOException)
			{
				image = null;
			}
			catch (UnauthorizedAccessException)
			{
				image = null;
			}
			SetImage(image ?? placeholder);
			ownedImage = image;
		}

		private void SetImage(Image image)
		{
			Image old = pictureBox.Image;
			pictureBox.Image = image;
			if (old != null && old != image && old == ownedImage)
				old.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				SetImage(null);
			base.Dispose(disposing);
		}
	}
}
