namespace IxtaVik {
	using System;
	using EZAG;
	using IxtaVik.ESR;
	using IxtaVik.Impl;

	/// <summary>
	/// Satz einer Debit-Direct-Datei (PostFinance-Lastschrift; Saetze zu 700 Zeichen wie bei EZAG).
	/// Kopfteil (50 Zeichen): Datei-ID, Faelligkeit, Reserve, Steuerzeichen, DD-Kundennummer (6),
	/// Reserve (12), Auftragsnummer (2), Transaktionsart (2), Laufnummer (6), Reserve (7).
	/// </summary>
	public abstract class TzDirectDebitRecord {
		DateTime	m_dueDate;
		int			m_orderNum;
		string		m_customerNum = string.Empty;
		int			m_transactionSerialNum;
		string		m_currency = "CHF";

		public abstract TRANSACTION_TYPE TransactionType { get; }

		public DateTime DueDate {
			get { return this.m_dueDate; }
			set { this.m_dueDate = value; }
		}

		public int OrderNum {
			get { return this.m_orderNum; }
			set { this.m_orderNum = value; }
		}

		public string CustomerNum {
			get { return this.m_customerNum; }
			set { this.m_customerNum = value; }
		}

		public int TransactionSerialNum {
			get { return this.m_transactionSerialNum; }
			set { this.m_transactionSerialNum = value; }
		}

		public string Currency {
			get { return this.m_currency; }
			set { this.m_currency = value; }
		}

		/// <summary>
		/// DD-Kundennummer: 5 Ziffern und Pruefziffer (Modulo 10 rekursiv). Fehlt die Pruefziffer, wird sie angehaengt;
		/// eine falsche gibt ESRException(CHECK_DIGIT_INVALID_SENDER_ID).
		/// </summary>
		protected string GetCustomerNumWithCheckDigit() {
			string num = this.m_customerNum.Trim();
			string baseNum = GetStrFixLen(num.Length > 5 ? num.Substring(0, 5) : num, 5, Constants.ZERO, false);
			string checkDigit = ESRCheckDigit.GetCheckDigit(baseNum, TzCommandError.CHECK_DIGIT_INVALID_SENDER_ID).ToString();
			if (num.Length > 5 && num.Substring(5) != checkDigit)
				throw new ESRException(TzCommandError.CHECK_DIGIT_INVALID_SENDER_ID);
			return baseNum + checkDigit;
		}

		/// <summary>
		/// Text auf feste Laenge: zu lang wird abgeschnitten, zu kurz links- (isLeftJustified) oder rechtsbuendig aufgefuellt
		/// </summary>
		public static string GetStrFixLen(string inputString, int length, string stringToFill, bool isLeftJustified) {
			return EZAGPaymentRecord.GetStrFixLen(inputString, length, stringToFill, !isLeftJustified);
		}

		public override string ToString() {
			return Constants.FILE_ID +
				this.m_dueDate.ToString(Constants.DATE_FORMAT) +
				new string('0', 5) +
				Constants.CONTROL_CHAR +
				GetCustomerNumWithCheckDigit() +
				new string('0', 12) +
				GetStrFixLen(this.m_orderNum.ToString(), 2, Constants.ZERO, false) +
				((int)this.TransactionType).ToString("00") +
				GetStrFixLen(this.m_transactionSerialNum.ToString(), 6, Constants.ZERO, false) +
				new string('0', 7);
		}
	}

	/// <summary>
	/// Kopfsatz (TA 00)
	/// </summary>
	public class TzDirectDebitHeaderReacord : TzDirectDebitRecord {
		public override TRANSACTION_TYPE TransactionType {
			get { return TRANSACTION_TYPE.T00; }
		}

		public override string ToString() {
			return base.ToString() + new string(' ', 650);
		}
	}

	/// <summary>
	/// Lastschrift auf ein Postkonto (TA 47): Waehrung, Betrag in Rappen (13), Postkonto des Schuldners (9),
	/// Referenznummer (27), Adresse Schuldner (140), Adresse Auftraggeber (140), Mitteilung (4 x 35), Reserve (178)
	/// </summary>
	public class TzDirectDebitPostalRecord : TzDirectDebitRecord {
		decimal				m_amount;
		string				m_debtorPostalAccount = string.Empty;
		string				m_referenceNumber = string.Empty;
		DirectDebitAddress	m_debtorAddress = new DirectDebitAddress();
		DirectDebitAddress	m_ordererAddress = new DirectDebitAddress();
		TzLSVMessage		m_message = new TzLSVMessage();

		public override TRANSACTION_TYPE TransactionType {
			get { return TRANSACTION_TYPE.T47; }
		}

		public decimal Amount {
			get { return this.m_amount; }
			set { this.m_amount = value; }
		}

		public string DebtorPostalAccount {
			get { return this.m_debtorPostalAccount; }
			set { this.m_debtorPostalAccount = value; }
		}

		public string ReferenceNumber {
			get { return this.m_referenceNumber; }
			set { this.m_referenceNumber = value; }
		}

		public DirectDebitAddress DebtorAddress {
			get { return this.m_debtorAddress; }
		}

		public DirectDebitAddress OrdererAddress {
			get { return this.m_ordererAddress; }
		}

		public TzLSVMessage Message {
			get { return this.m_message; }
		}

		public override string ToString() {
			return base.ToString() +
				GetStrFixLen(this.Currency, 3, Constants.SPACE, true) +
				EZAGPaymentRecord.GetAmountStr(this.m_amount, 13) +
				GetStrFixLen(this.m_debtorPostalAccount.Trim(), 9, Constants.ZERO, false) +
				GetStrFixLen(this.m_referenceNumber.Trim(), 27, Constants.ZERO, false) +
				this.m_debtorAddress.ToString() +
				this.m_ordererAddress.ToString() +
				this.m_message.ToString() +
				new string(' ', 178);
		}
	}

	/// <summary>
	/// Totalsatz (TA 97): Waehrung, Anzahl Lastschriften (6), Gesamtbetrag in Rappen (13), Reserve (628)
	/// </summary>
	public class TzDirectDebitTotalRecord : TzDirectDebitRecord {
		decimal	m_totalAmount;
		int		m_numberOfTransaction;

		public override TRANSACTION_TYPE TransactionType {
			get { return TRANSACTION_TYPE.T97; }
		}

		public decimal TotalAmount {
			get { return this.m_totalAmount; }
			set { this.m_totalAmount = value; }
		}

		public int NumberOfTransaction {
			get { return this.m_numberOfTransaction; }
			set { this.m_numberOfTransaction = value; }
		}

		public override string ToString() {
			return base.ToString() +
				GetStrFixLen(this.Currency, 3, Constants.SPACE, true) +
				GetStrFixLen(this.m_numberOfTransaction.ToString(), 6, Constants.ZERO, false) +
				EZAGPaymentRecord.GetAmountStr(this.m_totalAmount, 13) +
				new string(' ', 628);
		}
	}
}
