namespace PelvaTor
{
	/// <summary>
	/// Skonto im Zahlungslauf der Debitoren (TzPaymentRunSettings.DiscountDebtor): TzPaymentRunEditor liest 0 als
	/// "Berechtigung prüfen" (CheckDate), 1 als "immer abziehen", 2 als "nie abziehen"; TzFormDefaults schreibt sie.
	/// </summary>
	public enum TzDebtorAccountsbalanceDiscountType
	{
		EntitlementCheck = 0,
		AlwaysDeduct = 1,
		NeverDeduct = 2,
	}

	/// <summary>Skonto im Zahlungslauf der Kreditoren (TzPaymentRunSettings.DiscountCreditor), Werte wie bei den Debitoren.</summary>
	public enum TzCreditorAccountsbalanceDiscountType
	{
		EntitlementCheck = TzDebtorAccountsbalanceDiscountType.EntitlementCheck,
		AlwaysDeduct = TzDebtorAccountsbalanceDiscountType.AlwaysDeduct,
		NeverDeduct = TzDebtorAccountsbalanceDiscountType.NeverDeduct,
	}

	/// <summary>
	/// Fälligkeit im Zahlungslauf der Debitoren (TzPaymentRunSettings.DueDateTypeDebtor), gelesen als TzDueDateType:
	/// 1 Fälligkeit mit Skonto, 2 Fälligkeit der Rechnung, 3 Skonto- und Fälligkeitsdatum (die Optionsfelder der Vorgaben).
	/// </summary>
	public enum TzDebtorAccountsbalanceDuedateType
	{
		ClearingDateDuedate = 1,
		InvoiceDate = 2,
		Doubledue = 3,
	}

	/// <summary>Fälligkeit im Zahlungslauf der Kreditoren (TzPaymentRunSettings.DueDateTypeCreditor), Werte wie bei den Debitoren.</summary>
	public enum TzCreditorAccountsbalanceDuedateType
	{
		ClearingDateDuedate = TzDebtorAccountsbalanceDuedateType.ClearingDateDuedate,
		InvoiceDate = TzDebtorAccountsbalanceDuedateType.InvoiceDate,
		Doubledue = TzDebtorAccountsbalanceDuedateType.Doubledue,
	}
}
