using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Hilfen für Steuerelemente.
	/// </summary>
	public static class ControlHelper
	{
		/// <summary>
		/// true, wenn das Steuerelement im Designer steht: DesignMode gilt erst, wenn das Steuerelement einen Site hat,
		/// und nicht für eingebettete Steuerelemente; darum zählen auch die Sites der Eltern und der Modus des
		/// Lizenz-Managers (im Konstruktor).
		/// </summary>
		public static bool IsRealDesignerMode(this Control control)
		{
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return true;
			for (Control c = control; c != null; c = c.Parent)
			{
				if (c.Site != null && c.Site.DesignMode)
					return true;
			}
			return false;
		}
	}
}
