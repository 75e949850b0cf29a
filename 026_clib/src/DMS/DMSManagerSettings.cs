/*
 * Holds the provider settings list, which the constructor starts as an empty list.
 */
using RenvaVex;

namespace TelbeNix
{
	public class DMSManagerSettings : Settings
	{
		public SettingsList<DMSProviderSettings> DMSProviderSettings { get; set; }

		public DMSManagerSettings()
		{
			DMSProviderSettings = new SettingsList<DMSProviderSettings>();
		}
	}
}
