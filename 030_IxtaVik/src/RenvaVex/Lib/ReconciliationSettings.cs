/*
 * Settings for the Reconciliation action, with AutoConfirm as its only stored option.
 */
using IxtaVik;

namespace RenvaVex
{
	public class ReconciliationSettings : Settings, IActionSettings
	{
		public ActionType ActionType { get { return ActionType.Reconciliation; } }
		public bool ClientDependent { get { return true; } }
		public bool MultiClientDependent { get { return true; } }
		public string Details { get { return TzLocalization.Localize("Reconciliation"); } }
		public bool InitSQL { get { return true; } }
		/// <summary>
		/// ReadSettings leaves missing elements at their constructor defaults, so saved XML without
		/// AutoConfirm loads as true.
		/// </summary>
		public bool AutoConfirm { get; set; } = true;
	}
}
