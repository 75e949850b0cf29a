using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// This class has to be implemented to add new reports.
	/// <remarks>
	/// CreateFilter():		creates the report filter with all mandatory filter column names
	/// GetDataMember():	creates the main report table and fills the filter columns depending of the report.
	/// </remarks>
	/// </summary>
	internal class TzDocumentQRCodeReportReport : TzGLReport
	{
		internal override TzReportType Type { get { return TzReportType.rptDocumentQRCode; } }

		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError err = base.CreateFilter(TZ_CI);
			if (err != TzCommandError.NoError) return err;

			m_reportFilter.Columns.Add("offsetX", typeof(int));
			m_reportFilter.Columns.Add("offsetY", typeof(int));
			m_reportFilter.Columns.Add("height", typeof(int));
			m_reportFilter.Columns.Add("width", typeof(int));

			DataRow dr = m_reportFilter.Rows[0];
			dr["offsetX"] = 6;
			dr["offsetY"] = 6;
			dr["height"] = 25;
			dr["width"] = 50;

			return err;
		}

		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.NoError;

			ArrayList transactionIds = null;

			if (TZ_CI.ds_in.Tables.Contains("Transaction"))
			{
				transactionIds = new ArrayList(TZ_CI.ds_in.Tables["Transaction"].AsEnumerable().Where(dr => (Guid)dr["transactionID"] != Guid.Empty).Select(dr => (Guid)dr["transactionID"]).ToList());
			}

			TzDataTable dt_posting;

			TzDBDataViewManager dataView = null;
			if ((err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.dvPOSTING, ref dataView)) != TzCommandError.NoError)
				return err;

			TzDBManager manager = new TzDBManager(TZ_CI, TzTable.Posting);
			manager.Criteria.Add(TzPostingFrnFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
			// die erste Buchung jedes Belegs (postingIndex zählt in diesem Schema ab 1): ein Etikett je Beleg
			manager.Criteria.Add(TzPostingFilter.postingIndex, TzSQLOperator.Equal, 1, true);
			if (transactionIds != null && transactionIds.Count > 0)
			{
				manager.Criteria.Add(TzPostingFilter.TransactionRes, TzSQLOperator.In, transactionIds, true);
			}
			dataView.FillDBManager(manager, false);
			if ((err = manager.dbSelect(out dt_posting)) != TzCommandError.NoError)
			{
				return err;
			}

			m_dataMember = new DataTable("Transaction");
			m_dataMember.Columns.Add("docNum", typeof(int));
			m_dataMember.Columns.Add("docDate", typeof(DateTime));
			m_dataMember.Columns.Add("text", typeof(string));
			foreach (TzDataRow r in dt_posting.Rows)
			{
				var newRow = m_dataMember.NewRow();
				m_dataMember.Rows.Add(newRow);
				newRow["docNum"] = r[TzPostingFrnFilter.docNum].IntValue;
				newRow["docDate"] = r[TzPostingFrnFilter.DocumentDate].DateValue;
				newRow["text"] = r[TzPostingFilter.Text].StringTrimValue;
			}
			return err;
		}
	}
}
