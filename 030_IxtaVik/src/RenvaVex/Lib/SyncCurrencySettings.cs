/*
 * Settings for the SyncCurrency action. IsDailyRate is its only stored option and chooses the
 * localized Details text: daily rates when true, average monthly rates when false.
 */
using IxtaVik;

namespace RenvaVex
{
	public class SyncCurrencySettings : Settings, IActionSettings
	{
		public bool IsDailyRate { get; set; }
		public ActionType ActionType { get { return ActionType.SyncCurrency; } }
		public bool ClientDependent { get { return true; } }
		public bool MultiClientDependent { get { return true; } }

		public string Details
		{
			get
			{
				return this.IsDailyRate ? TzLocalization.CreateText(301102, "Daily Rates") : TzLocalization.CreateText(301103, "Average Monthly Rates");
			}
		}

		public bool InitSQL { get { return false; } }
	}
}
