namespace IxtaVik
{


	public enum TzPaymentType
	{
		All=-1,
		None=0,
		
		/// <summary>
		///   ESR+ - Payment
		/// </summary>
		[TzISOPaymentType("CH01")]
		[TzLocalization(532950,"ISR")]
		ESR,
		
		/// <summary>
		///   red - payment with ESR+ coding. Payment data sent to the bank.
		/// </summary>
		[TzISOPaymentType("CH03")]
		[TzLocalization(532951, "Red PS Bank")]
		RoterESBank,

		/// <summary>
		///   red - payment with ESR+ coding. Payment data sent to the Post.
		/// </summary>
		[TzISOPaymentType("CH02")]
		[TzLocalization(532952, "Red PS Post")]
		RoterESPost,

		/// <summary>
		///   red - payment with ESR+ coding. Payment data sent to the Trust.
		/// </summary>
		[TzISOPaymentType("CH03")]
		[TzLocalization(532953, "Red PS Trust")]
		RoterESTreuhand,

		[TzLocalization(532954, "LSV")]
		LSV,

		[TzLocalization(532955, "Manual")]
		Manual,

		///<summary>Postal Mandate. Payment by postal mandate </summary>
		[TzISOPaymentType("CPP")]
		[TzLocalization(532956, "Postal Mandate")]
		Postmandant,

		[TzLocalization(532957, "Foreign Currency")]
		Fremdwauhrung,

		[TzLocalization(532958, "IBAN")]
		IBAN,

		[TzLocalization(532959, "SEPA")]
		SEPA,

		[TzLocalization("QR", null, null, null)]
		QR,

		// Vorgabe für Zahlungsverbindungen ohne Zahlungsart: Debitor (Eingang) / Kreditor (Ausgang)
		Income = ESR,
		Outlay = IBAN,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		pmUndefined = None,
		pmIPO = ESR,
		pmLSV = LSV,
		DirectDebit = LSV,
		pmIPI = IBAN,
		Giro = IBAN,
		Transfer = IBAN,
		QRcode = QR,
		pmQRR = QR,
		TellerIndiviual = Fremdwauhrung,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Ueberweisungsan = IBAN,
		SEPAUeberweisungsentw = SEPA,
		SEPAUeberweisungsanw = SEPA,
		SEPAGutschrift = SEPA,
		SEPALastschriftanw = LSV,
		SEPAAbbuchung = LSV,
		SEPARueckErlLastschriftanw = LSV,
		Scheckanw = Manual,
		Sonstige = Manual,
		LZB = Manual,
		TransferPayment = IBAN,
		BankReference = QR,
		Cash = Manual,
		AccountPayment = ESR,
		LastSchecksVouchers = LSV,
		Check = Manual,
		Cheque = Manual,
		// SEPA-Lastschrift über Postfinance (009 OnPayment.CreateOrderRecord: IBAN und RF-Referenz nötig)
		pmNKM = SEPA,
		BillExchange = Manual,
		BankAdvice = IBAN,
		Debit = LSV,
		#endregion
		// Namen der Zahlungsverbindungen (015 TzGridPayMethod): ohne Art, IBAN, QR-IBAN, roter Einzahlungsschein Post (Bank 9000)
		Undef = None,
		IBANOwn = IBAN,
		BarcodeIBANQR = QR,
		Online = RoterESPost,

		// Parteifenster (015): Zahlungsarten, die eine Bank verlangen (Lastschrift, Gutschrift)
		DebitNote = LSV,
		CreditNote = SEPA,
		// Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden (QR-Rechnung)
		inSepa = QR,
		// Scan eines Einzahlungsscheins (015 ScanPayslipInvoice): Einzahlungsschein mit ESR-Referenz
		inPayslip = ESR,
	}

	/// <summary>
	/// Zahlungsart einer Zahlungsverbindung, für die das Unterschriftsdatum zählt (Lastschrift-Auftrag, Postmandat)
	/// </summary>
	public enum TzPayMethodPayType
	{
		PayOrder = TzPaymentType.LSV,
		PayCash = TzPaymentType.Postmandant
	}
}
