/*
 * Carries options for an official VAT report on top of the base report filter and round-trips them
 * through row 0 of the base DataTable. GetReportFilter appends one column per option and copies
 * the properties in; SetReportFilter restores the base part, then unboxes each column back. It
 * also answers true for ShowAdditionalTitle.
 */
using System;
using System.Data;


namespace IxtaVik
{
	public class TzReportFilter_VAT_Official : TzReportFilter_Base
	{
		/// <summary>
		/// Fixed at true for this filter; with no setter, it cannot be switched off per instance.
		/// </summary>
		protected override bool ShowAdditionalTitle
		{
			get { return true; }
		}

		private DateTime dateFrom = DateTime.MinValue;
		public DateTime DateFrom
		{
			get { return dateFrom; }
			set { dateFrom = value; }
		}

		/// <summary>
		/// Unlike the date ranges of the other filters, the end date here also starts at
		/// DateTime.MinValue, so a fresh filter has both bounds equal to MinValue.
		/// </summary>
		private DateTime dateUntil = DateTime.MinValue;
		public DateTime DateUntil
		{
			get { return dateUntil; }
			set { dateUntil = value; }
		}

		private bool emptyBlank = false;
		public bool EmptyBlank
		{
			get { return emptyBlank; }
			set { emptyBlank = value; }
		}

		private bool isReconciliation = false;
		public bool IsReconciliation
		{
			get { return isReconciliation; }
			set { isReconciliation = value; }
		}

		private bool isRatePreprinted = false;
		public bool IsRatePreprinted
		{
			get { return isRatePreprinted; }
			set { isRatePreprinted = value; }
		}

		private bool deductPreviousReports = false;
		public bool DeductPreviousReports
		{
			get { return deductPreviousReports; }
			set { deductPreviousReports = value; }
		}

		private int offsetTop = 0;
		public int OffsetTop
		{
			get { return offsetTop; }
			set { offsetTop = value; }
		}

		private int offsetLeft = 0;
		public int OffsetLeft
		{
			get { return offsetLeft; }
			set { offsetLeft = value; }
		}

		private int currencyFID = -1;
		public int CurrencyFID
		{
			get { return currencyFID; }
			set { currencyFID = value; }
		}

		/// <summary>
		/// Starts at 0 and is stored in a decimal column, so SetReportFilter can only unbox it as
		/// decimal.
		/// </summary>
		private decimal exchangeRate = 0;
		public decimal ExchangeRate
		{
			get { return exchangeRate; }
			set { exchangeRate = value; }
		}

		private string creatorDetails = string.Empty;
		public string CreatorDetails
		{
			get { return creatorDetails; }
			set { creatorDetails = value; }
		}

		public TzReportFilter_VAT_Official(int filterID, string filterName)
			: base(filterID, filterName)
		{ }

		public override DataTable GetReportFilter()
		{
			DataTable dt = base.GetReportFilter();

			dt.Columns.Add("dateFrom", typeof(DateTime)).DefaultValue = DateTime.MinValue;
			dt.Columns.Add("dateUntil", typeof(DateTime)).DefaultValue = DateTime.MinValue;
			dt.Columns.Add("emptyBlank", typeof(bool)).DefaultValue = false;
			dt.Columns.Add("deductPreviousReports", typeof(bool)).DefaultValue = false;
			dt.Columns.Add("isRatePreprinted", typeof(bool)).DefaultValue = false;
			dt.Columns.Add("isReconciliation", typeof(bool)).DefaultValue = false;
			dt.Columns.Add("creatorDetails", typeof(string)).DefaultValue = string.Empty;
			// The column defaults for offsetTop and offsetLeft are -1 while the fields start at 0;
			// row 0 is written explicitly below, so a round trip keeps the field values.
			dt.Columns.Add("offsetTop", typeof(int)).DefaultValue = -1;
			dt.Columns.Add("offsetLeft", typeof(int)).DefaultValue = -1;
			dt.Columns.Add("currencyFID", typeof(int)).DefaultValue = -1;
			dt.Columns.Add("exchangeRate", typeof(decimal)).DefaultValue = 0;

			DataRow dr = dt.Rows[0];
			dr["dateFrom"] = DateFrom;
			dr["dateUntil"] = DateUntil;
			dr["emptyBlank"] = EmptyBlank;
			dr["deductPreviousReports"] = DeductPreviousReports;
			dr["isRatePreprinted"] = IsRatePreprinted;
			dr["isReconciliation"] = IsReconciliation;
			dr["creatorDetails"] = CreatorDetails;
			dr["offsetTop"] = OffsetTop;
			dr["offsetLeft"] = OffsetLeft;
			dr["currencyFID"] = CurrencyFID;
			dr["exchangeRate"] = ExchangeRate;

			return dt;
		}

		/// <summary>
		/// Writes dateFrom and dateUntil to the fields directly and the rest through properties;
		/// each property here only wraps its field, so the effect is the same. A column holding
		/// DBNull or a value of another type makes its cast throw InvalidCastException.
		/// </summary>
		public override void SetReportFilter(DataTable dt)
		{
			base.SetReportFilter(dt);

			var dr = dt.Rows[0];
			dateFrom = (DateTime)dr["dateFrom"];
			dateUntil = (DateTime)dr["dateUntil"];
			EmptyBlank = (bool)dr["emptyBlank"];
			DeductPreviousReports = (bool)dr["deductPreviousReports"];
			IsRatePreprinted = (bool)dr["isRatePreprinted"];
			IsReconciliation = (bool)dr["isReconciliation"];
			CreatorDetails = (string)dr["creatorDetails"];
			OffsetTop = (int)dr["offsetTop"];
			OffsetLeft = (int)dr["offsetLeft"];
			CurrencyFID = (int)dr["currencyFID"];
			ExchangeRate = (decimal)dr["exchangeRate"];
		}
	}
}
