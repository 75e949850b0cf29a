#region Using directives

using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients, den die Sage-Sesam-Migration (FormMigration) ruft: Abbruch der laufenden Anfrage beim
	/// Abbrechen oder Schliessen des Assistenten.
	/// </summary>
	public partial class TzClient
	{
		#region Abort

		/// <summary>
		/// Bricht die laufende Anfrage ab: mit ask nach Rückfrage im Fenster owner, sonst sofort (beim Schliessen des
		/// Fensters).
		/// </summary>
		/// <returns>true, wenn abgebrochen wurde (false: der Benutzer hat die Rückfrage verneint)</returns>
		public bool Abort(IWin32Window owner, bool ask)
		{
			if (ask)
				return Abort(owner);
			AbortNow();
			return true;
		}

		#endregion
	}
}
