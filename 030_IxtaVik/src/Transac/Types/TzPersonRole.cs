namespace IxtaVik
{

	public enum TzPersonRole
	{

		PartyPerson = 1,
		[TzLocalization(533551, "Debtor")]
		DebtorPerson = 2,
		[TzLocalization(533550, "Creditor")]
		CreditorPerson = 3,
		// Rechnungen: Kunde = Debitor, Lieferant = Kreditor
		Customer = DebtorPerson,
		Supplier = CreditorPerson,
		// DMS-Profil (DMSProfileSettings): Debitoren- und Kreditoren-Ablage
		[TzLocalization(533551, "Debtor")]
		RECV = DebtorPerson,
		[TzLocalization(533550, "Creditor")]
		PAYB = CreditorPerson,
	}
}
