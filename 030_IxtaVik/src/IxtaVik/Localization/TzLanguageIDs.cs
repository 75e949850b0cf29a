namespace IxtaVik
{
	/// <summary>
	/// Übersetzungs-IDs unter den Namen, die die Formulare des Clients verwenden (Spalten der Mandantenauswahl
	/// TzFormClientSelection). Die Nummern sind die der Mandantenlisten im Client (TzGridClients, TzClientDVManager:
	/// Bereich 30xx), des Titels und der Knöpfe der Mandantenauswahl in 026 (304000, 252005/252006).
	/// </summary>
	public enum TzLanguageIDs
	{
		Code = 3000,
		Name = 3001,
		ENS_CountryCode = 3002,
		Language = 3003,
		CrncyCode = 3004,
		City = 3005,
		ZIP = 3006,
		Street = 3007,
		Telephone = 3008,
		AD_Person = 3009,
		ENS_Remarks = 3010,
		VatNum = 3011,
		VATRequired = 3012,
		VATSimplefied = 3013,
		IsTemplate = 3016,
		BackupTimestamp = 3017,
		EDIT_LastTimestamp = 3018,
		ModifyDate = 3071,
		UserName = 3072,
		Build = 3075,
		CreationDate = 3076,
		XMLBackupState = 3440,
		BtnOk = 252005,
		BtnCancel = 252006,
		Client_Selection = 304000,
	}
}
