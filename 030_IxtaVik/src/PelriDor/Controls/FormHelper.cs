using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Hilfen für Fenster: ein modales Unterfenster (ShowDialog) sperrt sein Besitzerfenster; Auswahlfelder
	/// (TableButtonEdit), die aus einem nicht modalen Fenster heraus ein weiteres öffnen, geben es wieder frei.
	/// </summary>
	public static class FormHelper
	{
		/// <summary>Gibt das Fenster für Eingaben frei (enable true) oder sperrt es.</summary>
		public static void EnableWindow(Form form, bool enable)
		{
			if (form == null || form.IsDisposed)
				return;
			form.Enabled = enable;
		}
	}
}
