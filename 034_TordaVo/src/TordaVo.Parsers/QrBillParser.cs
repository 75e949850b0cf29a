using System;
using TordaVo.Core.Services;
using TordaVo.Helpers;
using TordaVo.Parsers.QrBillData;

namespace TordaVo.Parsers
{
	public interface IBillingInfoParser
	{
		BillingInformation Parse(string input, ILogger logger = null);
	}

	public interface IQrBillParser
	{
		QrBill Parse(string input, ILogger logger = null);
	}

	/// <summary>
	/// Liest den Inhalt des QR-Codes einer QR-Rechnung (eine Angabe pro Zeile)
	/// </summary>
	public class QrBillParser : IQrBillParser
	{
		private readonly IBillingInfoParser _billingInfoParser = new BillingInfoParser();

		public QrBill Parse(string input, ILogger logger = null)
		{
			var lines = (input ?? string.Empty).TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

			if (lines.Length < 31) throw new InvalidLengthException(lines.Length);
			if (lines[0] != "SPC") throw new InvalidQrTypeException(lines[0]);
			if (lines[1] != "0200") throw new InvalidVersionException(lines[1]);
			if (lines[2] != "1") throw new InvalidCodingTypeException(lines[2]);
			if (lines[30] != "EPD") throw new MissingTrailerException();
			// nach EPD: Rechnungsinformationen und höchstens zwei alternative Verfahren
			if (lines.Length > 34) throw new InvalidAlternativeSchemesCount(lines.Length - 32);

			return new QrBill
			{
				Account = lines[3],
				Creditor = GetAddress(lines, 4),
				Amount = lines[18].ToDecimal(),
				Currency = lines[19],
				UltimateDebtor = GetAddress(lines, 20),
				ReferenceType = lines[27],
				Reference = lines[28],
				UnstructuredMessage = lines[29],
				BillingInformation = lines.Length > 31 ? _billingInfoParser.Parse(lines[31], logger) : null
			};
		}

		// Adresse: Typ, Name, Strasse/Zeile 1, Nr./Zeile 2, PLZ, Ort, Land
		private static Contact GetAddress(string[] lines, int index)
		{
			var addressType = lines[index];
			if (addressType == string.Empty && lines[index + 1] == string.Empty) return null;
			if (addressType != "S" && addressType != "K") throw new InvalidAddressTypeException(addressType);

			var address = new Address { AddressType = addressType, PostalCode = lines[index + 4], City = lines[index + 5], Country = lines[index + 6] };
			if (addressType == "S")
			{
				address.Street = lines[index + 2];
				address.HouseNumber = lines[index + 3];
			}
			else
			{
				address.AddressLine1 = lines[index + 2];
				address.AddressLine2 = lines[index + 3];
			}
			return new Contact { Name = lines[index + 1], Address = address };
		}
	}
}
