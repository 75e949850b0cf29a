/*
 * Holds the selection settings shared by account statement report filters as COM-visible
 * properties on top of ReportFilter. The constructor gives every value a default, so a caller only
 * sets what differs. Being abstract, it is created only through a derived filter.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.InteropServices;

namespace DradaVel
{
	[Guid("2b5c443e-6f95-40ea-b93d-928e64e6d177")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public abstract class AccountStatementBaseReportFilter : ReportFilter, IAccountStatementBaseReportFilter
	{
		public AccountStatementBaseReportFilter()
		{
			// Only the date part of SqlDateTime.MinValue and MaxValue is kept. The default range
			// therefore spans the whole SQL datetime range with both ends at midnight, and
			// DateUntil stops at the start of the last representable day.
			this.DateFrom = new DateTime(SqlDateTime.MinValue.Value.Year, SqlDateTime.MinValue.Value.Month, SqlDateTime.MinValue.Value.Day);
			this.DateUntil = new DateTime(SqlDateTime.MaxValue.Value.Year, SqlDateTime.MaxValue.Value.Month, SqlDateTime.MaxValue.Value.Day);

			this.NewPagePerAccount = false;
			this.IncludeEmptyItem = false;
			this.SuppressDetail = false;
			this.SuppressInvisible = false;
			this.IncludeInactive = false;
			this.UseDCPresentation = false;

			// Both code bounds start as empty strings rather than null, and CoaFID starts at -1.
			this.AccCodeFrom = this.AccCodeTo = string.Empty;
			this.CoaFID = -1;
		}

		#region IAccountStatementBaseReportFilter Members

		public DateTime DateFrom { get; set; }

		public DateTime DateUntil { get; set; }


		public bool NewPagePerAccount { get; set; }

		public bool IncludeEmptyItem { get; set; }

		public bool SuppressDetail { get; set; }


		public bool SuppressInvisible { get; set; }

		public bool IncludeInactive { get; set; }

		public bool UseDCPresentation { get; set; }

		public string AccCodeFrom { get; set; }

		public string AccCodeTo { get; set; }

		public int CoaFID { get; set; }

		#endregion
	}
}
