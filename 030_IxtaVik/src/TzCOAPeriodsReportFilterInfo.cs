/*
 * Holds the criteria for a report with three numbered columns. It has chart, view and area ids,
 * then for each of columns 1 to 3 a date range, two balance flags, a fiscal year and a budget. It
 * makes no SetID call, so the class names no identifier field.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCOAPeriodsReportFilterInfo.
	/// </summary>
	public class TzCOAPeriodsReportFilterInfo : TzInfo
	{
		#region Constructors
		public TzCOAPeriodsReportFilterInfo()
		{
		}
		#endregion 

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("coaFID", typeof(int), -1);
			AddField("coaViewFID" , typeof(int), -1);
			AddField("accAreaFID" , typeof(int), -1);
			// Each date default is the clock time when InitFields runs, including the time of day,
			// so an untouched range starts and ends at nearly the same instant.
			AddField("dateFrom1" , typeof(DateTime), DateTime.Now);
			AddField("dateUntil1" , typeof(DateTime), DateTime.Now);
			AddField("dateFrom2" , typeof(DateTime), DateTime.Now);
			AddField("dateUntil2" , typeof(DateTime), DateTime.Now);
			AddField("dateFrom3" , typeof(DateTime), DateTime.Now);
			AddField("dateUntil3" , typeof(DateTime), DateTime.Now);
			AddField("isBalance1", typeof(bool), true);
			AddField("isBalance2", typeof(bool), true);
			AddField("isBalance3", typeof(bool), true);
			AddField("isBalanceCF1", typeof(bool), true);
			AddField("isBalanceCF2", typeof(bool), true);
			AddField("isBalanceCF3", typeof(bool), true);
			AddField("firstFiscalYearFID", typeof(int), -1);
			AddField("secondFiscalYearFID", typeof(int), -1);
			AddField("thirdFiscalYearFID", typeof(int), -1);
			AddField("firstBudgetFID", typeof(int), -1);
			AddField("secondBudgetFID", typeof(int), -1);
			AddField("thirdBudgetFID", typeof(int), -1);
			
		}
		#endregion 
	}
}
