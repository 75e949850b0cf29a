/*
 * Loads the client's payment terms through the PayTerm data view, then their detail rows, and
 * links the two tables. The same manager is reused: after the terms fill m_dataMember, it is
 * pointed at PaymentTermDetail, limited to the loaded term IDs and ordered by DayTerm. Both key
 * columns are renamed to payTermRel before AddRelation, and the detail table is added as an extra
 * report table.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzPaymentTermReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.PaymentTerms; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;

            TzDBManager dbManPayTerm = new TzDBManager(TZ_CI, TzTable.PaymentTerm);

            dbManPayTerm.Criteria.Add(TzPayTermFilter.OrgID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            TzDBDataViewManager dataViewMan = null;
            err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PayTerm, ref dataViewMan);
            if (err != TzCommandError.AllOk) return err;

            err = dataViewMan.FillDBManager(dbManPayTerm, true);
            if (err != TzCommandError.AllOk) return err;
            
            err = dataViewMan.FillDBTable(dbManPayTerm, ref m_dataMember);
            if (err != TzCommandError.AllOk) return err;
            
       	    /*
			 * Add PayTerm detail
			 */
			
			DataTable table = null;
            dbManPayTerm.Table = TzTable.PaymentTermDetail;
            dbManPayTerm.SelFlt = dbManPayTerm.SelFlt.All;
            dbManPayTerm.FrnFlt = dbManPayTerm.FrnFlt.Empty | TzPayTermDetailFrnFilter.Code;
            
			// With no terms loaded, the criterion compares against -1 instead of building an In
			// list from zero IDs.
			if (m_dataMember.Rows.Count > 0)
				dbManPayTerm.Criteria.Add(TzPayTermDetailFilter.PaymentTermFID, TzSQLOperator.In,
					SQLTransaction.TableColumnToArray(m_dataMember, "payTermID"), true);
			else
				dbManPayTerm.Criteria.Add(TzPayTermDetailFilter.PaymentTermFID, TzSQLOperator.Equal, -1, true);
			
			// eine Reihenfolge (SQ) hat das Detail in diesem Schema nicht: nach den Tagen
			dbManPayTerm.Order.Add(TzPayTermDetailFilter.DayTerm);
			
			err = dbManPayTerm.dbSelect(out table);
			if (err != TzCommandError.AllOk) return err;

			// Renaming after both selects keeps the queries on the database names while giving the
			// relation matching column names.
			m_dataMember.Columns["payTermID"].ColumnName = "payTermRel";
			table.Columns["payTermFID"].ColumnName = "payTermRel";
			AddRelation(m_dataMember.Columns["payTermRel"], table.Columns["payTermRel"]);
			AddOutReportTable(TZ_CI, table);

            return err;
        }
    }
}
