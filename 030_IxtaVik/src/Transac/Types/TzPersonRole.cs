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
		// keine bestimmte Rolle: Debitoren und Kreditoren zusammen (kein Filter nach Rolle)
		Undefined = 4,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		Debitor = DebtorPerson,
		Debtor = DebtorPerson,
		CUSTOMER = DebtorPerson,
		Kunde = DebtorPerson,
		Buyer = DebtorPerson,
		Client = DebtorPerson,
		Debit = DebtorPerson,
		eDebitor = DebtorPerson,
		eRoleCustomer = DebtorPerson,
		persRoleCustomer = DebtorPerson,
		PPRole_Debtor = DebtorPerson,
		prCustomer = DebtorPerson,
		ptReceivable = DebtorPerson,
		Recivable = DebtorPerson,
		role_Customer = DebtorPerson,
		role_Debtor = DebtorPerson,
		TzDebitor = DebtorPerson,
		Payer = DebtorPerson,
		Creditor = CreditorPerson,
		Credit = CreditorPerson,
		Kreditor = CreditorPerson,
		Lieferant = CreditorPerson,
		Seller = CreditorPerson,
		Vendor = CreditorPerson,
		Provider = CreditorPerson,
		// DMSManager.ActivateSettings: Ablage der Debitoren (Empfänger der Rechnung)
		Receiver = DebtorPerson,
		eCreditor = CreditorPerson,
		eRoleSupplier = CreditorPerson,
		persRoleSupplier = CreditorPerson,
		PPRole_Creditor = CreditorPerson,
		prCreditor = CreditorPerson,
		PrsRoleCreditor = CreditorPerson,
		role_Creditor = CreditorPerson,
		role_Vendor = CreditorPerson,
		TzCreditor = CreditorPerson,
		PAYER = CreditorPerson,
		CommonPerson = PartyPerson,
		Contact = PartyPerson,
		Kontakt = PartyPerson,
		Person = PartyPerson,
		None = Undefined,
		ALL = Undefined,
		Both = Undefined,
		role_Undefined = Undefined,
		PersonRoleDefault = Undefined,
		// Namen, unter denen die Aufrufer (024 TzClientManager) die Werte verwenden
		PartyBuyer = DebtorPerson,
		PartySeller = CreditorPerson,
		// Namen, unter denen die Aufrufer (028 IxvaLia) die Werte verwenden: Kontaktperson der Partei, Debitor, Kreditor
		Party = PartyPerson,
		ZPR_DEBITOR = DebtorPerson,
		ZPR_CREDITOR = CreditorPerson,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Partner = PartyPerson,
		tzPersDebtor = DebtorPerson,
		tzPersCreditor = CreditorPerson,
		#endregion
		// Name, unter dem die Seite der Fremdwährungsbewertung (015) Sachkonten (ohne Personenrolle) prüft
		General = Undefined,
		// Namen der Zahlungsmasken und der Parteiauswahl (015): Parteien beider Rollen
		All = Undefined,
		DebtorCreditor = Undefined,
		// Vorgabe der Parteiauswahl im Designer (015 TzReportPartyStatementPropertiesControl): Partei ohne Rolle
		PersonRole = PartyPerson,
		// Namen der Zahlungsaufträge und Zahlungsverbindungen (015 FormPaymentOrder, TzGridPayMethod): Debitor, Kreditor (Rechnungssteller der QR-Rechnung), ohne Rolle
		TZ_PERSON_ROLE_DEBTOR = DebtorPerson,
		TZ_PERSON_ROLE_CREDITOR = CreditorPerson,
		Biller = CreditorPerson,
		Blank = Undefined,

		// Namen aus den Stammdaten-Listen und dem Parteifenster (015)
		DebitorCreditor = Undefined,
	}
}
