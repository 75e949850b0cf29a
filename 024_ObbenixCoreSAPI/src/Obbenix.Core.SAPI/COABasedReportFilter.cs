/*
 * Carries the settings of chart-of-accounts based reports: current and previous period ranges,
 * inclusion flags, five title-before and five title-after switches, id selections and a budget
 * range. The constructor fills in defaults, so a new filter, such as one returned by
 * Report.CreateReportFilter, can be used before a caller changes anything.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
	[Guid("D91D7380-E393-4715-A634-F38B743C40CE")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class COABasedReportFilter : ReportFilter, ICOABasedReportFilter
	{
		public COABasedReportFilter()
		{
			// Unlike the account statement filters, the ranges here default to the full DateTime
			// range, not the SqlDateTime range.
			this.DateFrom = DateTime.MinValue;
			this.DateUntil = DateTime.MaxValue;

			this.PrevDateFrom = DateTime.MinValue;
			this.PrevDateUntil = DateTime.MaxValue;
			
			// WholeProject and UseForPreviousYear are not set here, so they start false.
			this.InclEmptyItem = false;
			this.InclAccountCode = true;
			this.InclInvisibleItem = false;
			this.ShowAccPercentage = true;
			this.InclZeroAccount = false;
			this.IncludeInactive = false;
			
			this.InclZeroCounterResult = true;
			this.InclZeroGroup = true;

			// Only the first before-title switch starts on, while all five after-title switches
			// start on.
			this.TitleBefore1 = true;
			this.TitleBefore2 = false;
			this.TitleBefore3 = false;
			this.TitleBefore4 = false;
			this.TitleBefore5 = false;

			this.TitleAfter1 = true;
			this.TitleAfter2 = true;
			this.TitleAfter3 = true;
			this.TitleAfter4 = true;
			this.TitleAfter5 = true;

			// These three id selections, like BudgetFID below, all start at -1.
			this.CoaFID = -1;
			this.CoaViewFID = -1;
			this.AccAreaFID = -1;

			this.BudgetDateFrom = DateTime.MinValue;
			this.BudgetDateUntil = DateTime.MaxValue;
			this.BudgetFID = -1;
		}

		#region ICOABasedReportFilter Members

		public DateTime DateFrom { get; set; }
		public DateTime DateUntil { get; set; }

		public DateTime PrevDateFrom { get; set; }
		public DateTime PrevDateUntil { get; set; }

		public bool WholeProject { get; set; }
		public bool InclAccountCode { get; set; }
		public bool InclZeroGroup { get; set; }
		public bool InclEmptyItem { get; set; }
		public bool InclZeroAccount { get; set; }
		public bool InclZeroCounterResult { get; set; }
		public bool InclInvisibleItem { get; set; }
		public bool ShowAccPercentage { get; set; }
		public bool UseForPreviousYear { get; set; }
		public bool IncludeInactive { get; set; }

		public bool TitleBefore1 { get; set; }
		public bool TitleBefore2 { get; set; }
		public bool TitleBefore3 { get; set; }
		public bool TitleBefore4 { get; set; }
		public bool TitleBefore5 { get; set; }
		public bool TitleAfter1 { get; set; }
		public bool TitleAfter2 { get; set; }
		public bool TitleAfter3 { get; set; }
		public bool TitleAfter4 { get; set; }
		public bool TitleAfter5 { get; set; }

		public int CoaFID { get; set; }
		public int CoaViewFID { get; set; }
		public int AccAreaFID { get; set; }
		public DateTime BudgetDateFrom { get; set; }
		public DateTime BudgetDateUntil { get; set; }
		public int BudgetFID { get; set; }

		#endregion
	}
}
