using System;
using TordaVo.Core.Parsers;
using TordaVo.Parsers.PayslipData;

namespace TordaVo.Parsers.PayslipData
{
	/// <summary>
	/// Zahlungsdaten eines Einzahlungsscheins (ESR)
	/// </summary>
	public class Payslip
	{
		public string Account { get; set; }
		public string Reference { get; set; }
		public decimal? Amount { get; set; }
		public string Currency { get; set; }
	}
}

namespace TordaVo.Parsers
{
	/// <summary>
	/// Zerlegt eine ESR-Codierzeile; Zeilen mit falscher Prüfziffer werden abgewiesen
	/// </summary>
	public class PayslipParser : IPayslipParser
	{
		public Payslip Parse(string payslip)
		{
			var number = new PayslipNumber(payslip);
			if (number.CheckResult != ESRCheckResult.OK)
				throw new FormatException($"Invalid payslip '{payslip}': {number.CheckResult}");

			return new Payslip
			{
				Account = number.PartyNum,
				Reference = number.ReferenceNum,
				Amount = number.DecimalAmount,
				Currency = number.CurrencyCode
			};
		}
	}
}
