using System;

namespace TordaVo.Parsers.QrBillData
{
	/// <summary>
	/// Zahlteil einer Schweizer QR-Rechnung (Swiss Payments Code, Version 0200)
	/// </summary>
	public class QrBill
	{
		public string Account { get; set; }
		public Contact Creditor { get; set; }
		public decimal? Amount { get; set; }
		public string Currency { get; set; }
		public Contact UltimateDebtor { get; set; }

		/// <summary>
		/// QRR, SCOR oder NON
		/// </summary>
		public string ReferenceType { get; set; }
		public string Reference { get; set; }
		public string UnstructuredMessage { get; set; }
		public BillingInformation BillingInformation { get; set; }
	}

	public class Contact
	{
		public string Name { get; set; }
		public Address Address { get; set; }
	}

	public class Address
	{
		/// <summary>
		/// S (strukturiert: Strasse, Hausnummer, PLZ, Ort) oder K (kombiniert: zwei Adresszeilen)
		/// </summary>
		public string AddressType { get; set; }
		public string Street { get; set; }
		public string HouseNumber { get; set; }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string PostalCode { get; set; }
		public string City { get; set; }
		public string Country { get; set; }
	}

	/// <summary>
	/// Rechnungsinformationen nach Swico-Syntax S1
	/// </summary>
	public class BillingInformation
	{
		public string BillNumber { get; set; }
		public DateTime? VaucherDate { get; set; }
		public string CustomerReference { get; set; }
		public string VatNumber { get; set; }
		public DateTime[] VatDates { get; set; }
		public Vat[] VatDetails { get; set; }
		public Vat[] VatImportTax { get; set; }
		public Condition[] Conditions { get; set; }
	}

	public class Vat
	{
		public decimal Rate { get; set; }

		/// <summary>
		/// Netto-Betrag zum Satz; leer, wenn der Satz für den ganzen Rechnungsbetrag gilt
		/// </summary>
		public decimal? Amount { get; set; }
	}

	public class Condition
	{
		/// <summary>
		/// Skonto in Prozent
		/// </summary>
		public decimal Discount { get; set; }
		public int Days { get; set; }
	}
}
