#region Using directives

using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Was die Anmeldung und die Formulare des PelvaTor am Client-Manager brauchen: Verbindung zur Adresse der
	/// Anmeldemaske und die Controls, die während einer laufenden Anfrage bedienbar bleiben.
	/// </summary>
	public partial class TzClientManager
	{
		/// <summary>
		/// Verbindet mit dem Server unter der Adresse der Anmeldemaske (ip|name[:port][\instanz]).
		/// </summary>
		public bool Connect(string address, out string message)
		{
			Settings.ServerAddress = address;
			return Connect(out message);
		}

		/// <summary>
		/// True: Password ist bereits verschlüsselt; die Anmeldemaske gibt das Passwort im Klartext (false).
		/// </summary>
		public bool IsCrypted { get; set; }

		/// <summary>
		/// Das Control (z. B. Abbrechen) bleibt bedienbar, während eine Anfrage läuft.
		/// </summary>
		public void AllowHandle(Control control)
		{
			TzHandleUtils.AllowHandle(control);
		}
		/// <summary>
		/// Das Formular bleibt bedienbar; allowClose: es darf auch geschlossen werden.
		/// </summary>
		public void AllowHandle(Form form, bool allowClose)
		{
			TzHandleUtils.AllowHandle(form, allowClose);
		}
		public void DeniedHandle(Control control)
		{
			TzHandleUtils.DeniedHandle(control);
		}
	}
}
