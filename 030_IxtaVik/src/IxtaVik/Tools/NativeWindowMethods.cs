using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxtaVik
{
	/// <summary>
	/// Fensterfunktionen von user32, mit denen ein Formular ohne Titelleiste an einem Control verschoben wird
	/// (ReleaseCapture, dann WM_NCLBUTTONDOWN mit HT_CAPTION). Ohne user32 (Mono unter Linux) macht SendMessage
	/// dasselbe selbst: das Fenster folgt der Maus, solange die linke Taste gedrückt ist.
	/// </summary>
	public static class NativeWindowMethods
	{
		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;

		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		static extern bool ReleaseCaptureWin32();

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		static extern IntPtr SendMessageWin32(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Gibt die Maus frei, die ein Control gefangen hat
		/// </summary>
		public static bool ReleaseCapture()
		{
			if (!TzTypesSettings.IsLinux)
				return ReleaseCaptureWin32();

			foreach (Form form in Application.OpenForms)
			{
				Control captured = FindCapture(form);
				if (captured != null)
				{
					captured.Capture = false;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Schickt eine Fenstermeldung; ohne user32 nur WM_NCLBUTTONDOWN/HT_CAPTION (Fenster mit der Maus verschieben)
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			if (!TzTypesSettings.IsLinux)
				return SendMessageWin32(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam).ToInt32();

			Form form = Control.FromHandle(hWnd) as Form;
			if (form == null || msg != WM_NCLBUTTONDOWN || wParam != HT_CAPTION)
				return 0;

			// wie die Verschiebeschleife von Windows: bis die linke Taste losgelassen wird
			Point start = Cursor.Position;
			Point origin = form.Location;
			while ((Control.MouseButtons & MouseButtons.Left) != 0 && !form.IsDisposed)
			{
				Point now = Cursor.Position;
				form.Location = new Point(origin.X + now.X - start.X, origin.Y + now.Y - start.Y);
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			return 0;
		}

		static Control FindCapture(Control parent)
		{
			if (parent.Capture)
				return parent;
			foreach (Control child in parent.Controls)
			{
				Control found = FindCapture(child);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
