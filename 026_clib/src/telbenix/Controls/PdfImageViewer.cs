using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TelbeNix.Controls
{
	/// <summary>
	/// Vorschau eines Dokuments: zeigt ein Bild oder die erste Seite eines PDF (gerendert mit poppler, pdftoppm).
	/// LoadFile(null) leert die Vorschau.
	/// </summary>
	public class PdfImageViewer : UserControl
	{
		#region Fields

		private readonly PictureBox pictureBox;

		#endregion

		#region Constructor

		public PdfImageViewer()
		{
			pictureBox = new PictureBox();
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox.BackColor = Color.White;
			Controls.Add(pictureBox);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Lädt die Datei in die Vorschau; false, wenn sie sich nicht als Bild zeigen lässt (dann ist die Vorschau leer).
		/// </summary>
		public bool LoadFile(string filePath)
		{
			ClearImage();
			if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
				return false;

			try
			{
				if (Path.GetExtension(filePath).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
					pictureBox.Image = RenderFirstPage(filePath);
				else
					pictureBox.Image = LoadImage(filePath);
			}
			catch (Exception)
			{
				// keine Bilddatei oder kein lesbares PDF: keine Vorschau
				ClearImage();
			}
			return pictureBox.Image != null;
		}

		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				ClearImage();
			base.Dispose(disposing);
		}

		#endregion

		#region Private Methods

		private void ClearImage()
		{
			Image image = pictureBox.Image;
			pictureBox.Image = null;
			image?.Dispose();
		}

		/// <summary>Liest das Bild in den Speicher, damit die Datei nicht gesperrt bleibt.</summary>
		private static Image LoadImage(string filePath)
		{
			using (Image image = Image.FromFile(filePath))
				return new Bitmap(image);
		}

		/// <summary>Rendert die erste Seite des PDF mit pdftoppm (poppler) in ein PNG und liest es.</summary>
		private static Image RenderFirstPage(string filePath)
		{
			string outputRoot = Path.Combine(Path.GetTempPath(), "PdfImageViewer_" + Guid.NewGuid().ToString("N"));
			var info = new ProcessStartInfo("pdftoppm", $"-r 96 -f 1 -l 1 -png \"{filePath}\" \"{outputRoot}\"")
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardError = true
			};
			using (Process process = Process.Start(info))
			{
				process.StandardError.ReadToEnd();
				process.WaitForExit();
			}

			string[] pages = Directory.GetFiles(Path.GetDirectoryName(outputRoot), Path.GetFileName(outputRoot) + "*.png");
			try
			{
				return pages.Length == 0 ? null : LoadImage(pages.OrderBy(p => p).First());
			}
			finally
			{
				foreach (string page in pages)
					File.Delete(page);
			}
		}

		#endregion
	}
}
