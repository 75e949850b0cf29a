/*
 * Exposes a depreciation row to COM with a Name, read through StringTrimValue and written as
 * given, and a decimal Rate. Each property goes through the TzDataRow indexer.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
	[Guid("C8DB377B-D2A1-4EA8-8F30-6CF26A4C2B09")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class Depreciation : TzDataRow, IDepreciation
	{
		public Depreciation()
			: base(TzTable.Depreciation)
		{
		}

		public string Name
		{
			get { return this[TzDepreciationFilter.name].StringTrimValue; }
			set { this[TzDepreciationFilter.name].Value = value; }
		}
		public decimal Rate
		{
			get { return this[TzDepreciationFilter.rate].DecimalValue; }
			set { this[TzDepreciationFilter.rate].Value = value; }
		}
	}
}
