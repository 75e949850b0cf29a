/*
 * Wraps a VAT code row with its code, description, inclusive flag, rate, quote, linked account and
 * VAT period. Code and Description are returned untrimmed, unlike most string columns in these
 * rows. IsInputTax and AccountCode are read-only, and ToString shows the code.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
	[Guid("AEF90F39-74AF-45b0-895E-048C4EB250F4")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class VAT : TzDataRow, IVAT
	{
		public VAT()
			: base(TzTable.VAT)
		{
		}

		public override string ToString()
		{
			return this.Code;
		}

		#region IVAT Members

		/// <summary>
		/// AccountFID, IsInputTax, Quote, Rate, VatPeriodFID and AccountCode use the TzVATFrnFilter
		/// key set, while Code, Description and IsInclusive use TzVATFilter.
		/// </summary>
		public int AccountFID
		{
			get { return this[TzVATFrnFilter.accountFID].IntValue; }
			set { this[TzVATFrnFilter.accountFID].Value = value; }
		}
		public string Code
		{
			get { return this[TzVATFilter.code].StringValue; }
			set { this[TzVATFilter.code].Value = value; }
		}
		public string Description
		{
			get { return this[TzVATFilter.description].StringValue; }
			set { this[TzVATFilter.description].Value = value; }
		}
		public bool IsInclusive
		{
			get { return this[TzVATFilter.isInclusive].BooleanValue; }
			set { this[TzVATFilter.isInclusive].Value = value; }
		}
		public bool IsInputTax
		{
			get { return this[TzVATFrnFilter.isInputTax].BooleanValue; }
		}
		public decimal Quote
		{
			get { return this[TzVATFrnFilter.quote].DecimalValue; }
			set { this[TzVATFrnFilter.quote].Value = value; }
		}
		public decimal Rate
		{
			get { return this[TzVATFrnFilter.rate].DecimalValue; }
			set { this[TzVATFrnFilter.rate].Value = value; }
		}

		public int VatPeriodFID
		{
			get { return this[TzVATFrnFilter.vatPeriodFID].IntValue; }
			set { this[TzVATFrnFilter.vatPeriodFID].Value = value; }
		}
		public string AccountCode
		{
			get { return this[TzVATFrnFilter.accountCode].StringValue; }
		}

		#endregion
	}
}
