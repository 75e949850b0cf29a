/*
 * Settings for the SyncBanks action, with no stored options and an empty Details text, marked as
 * client- and multi-client-dependent.
 */
using IxtaVik;

namespace RenvaVex
{
	public class SyncBankSettings : Settings, IActionSettings
	{
		public bool ClientDependent { get { return true; } }
		public bool MultiClientDependent { get { return true; } }
		public string Details { get { return string.Empty; } }
		public ActionType ActionType { get { return ActionType.SyncBanks; } }
		public bool InitSQL { get { return false; } }
	}
}
