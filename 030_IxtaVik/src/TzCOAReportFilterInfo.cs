/*
 * Holds report criteria: three date ranges (current, previous and budget), chart, view, area and
 * budget ids that default to -1, and useForPreviousYear, which starts true.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCOAReportFilterInfo.
	/// </summary>
	public class TzCOAReportFilterInfo : TzInfo
	{
		#region Constructors
		public TzCOAReportFilterInfo()
		{
		}
		#endregion 

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			// The dates default to DateTime.Now, so all six share roughly one moment, including
			// its time of day.
			AddField("dateFrom" , typeof(DateTime), DateTime.Now);
			AddField("dateUntil" , typeof(DateTime), DateTime.Now);
			AddField("prevDateFrom", typeof(DateTime), DateTime.Now);
			AddField("prevDateUntil", typeof(DateTime), DateTime.Now);
			AddField("budgetDateFrom", typeof(DateTime), DateTime.Now);
			AddField("budgetDateUntil", typeof(DateTime), DateTime.Now);
			AddField("coaFID", typeof(int), -1);
			AddField("coaViewFID" , typeof(int), -1);
			AddField("accAreaFID" , typeof(int), -1);
			AddField("budgetFID" , typeof(int), -1);
			AddField("useForPreviousYear" , typeof(bool), true);
			
		}
		#endregion 
	}
}
