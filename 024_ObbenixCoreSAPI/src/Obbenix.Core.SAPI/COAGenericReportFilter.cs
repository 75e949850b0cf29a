/*
 * Extends the chart-of-accounts filter with three switches for budget, difference and FC output.
 * The base constructor runs first, so all inherited defaults apply before these three are set to
 * false.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
	[Guid("0C25C6A5-FE0A-40F9-A249-D6186EC00DF8")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class COAGenericReportFilter : COABasedReportFilter, ICOAGenericReportFilter
	{
		public COAGenericReportFilter()
		{
			this.UseForBudget = false;
			this.UseForDifference = false;
			this.UseForFC = false;
		}

		#region ICOAGenericReportFilter Members

		public bool UseForBudget { get; set; }
		public bool UseForDifference { get; set; }
		public bool UseForFC { get; set; }

		#endregion
	}
}
