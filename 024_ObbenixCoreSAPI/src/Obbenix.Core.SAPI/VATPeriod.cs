/*
 * Wraps a VAT period row that exposes only its start date, stored as given. ToString formats that
 * date with ToShortDateString, so the text follows the current culture's short date pattern.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;
namespace DradaVel
{
	[Guid("E64490BB-21BE-45d6-A58B-7DBCDABAD334")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class VATPeriod : TzDataRow, IVATPeriod
	{
		public VATPeriod()
			: base(TzTable.VATPeriod)
		{
		}

		public override string ToString()
		{
			return this.DateFrom.ToShortDateString();
		}


		#region IVATPeriod Members

		public DateTime DateFrom
		{
			get { return this[TzVATPeriodFilter.dateFrom].DateValue; }
			set { this[TzVATPeriodFilter.dateFrom].Value = value; }
		}

		#endregion
	}
}
