/*
 * Loads the number ranges of the current fiscal year: the NumberRange data view configures a
 * manager restricted by fiscal year, then fills m_dataMember.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzNumberRangeReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.NumberRanges; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;

            TzDBManager dbManNumRange = new TzDBManager(TZ_CI, TzTable.NumRange);
            
            // Restricted by fiscal year rather than by client, so only the ranges of the current
            // fiscal year appear.
            dbManNumRange.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);

			TzDBDataViewManager dataViewMan = null;
			err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.NumberRange, ref dataViewMan);
			if (err != TzCommandError.AllOk)	return err;

			// The manager must be configured before FillDBTable; either error is returned
			// unchanged.
			err = dataViewMan.FillDBManager(dbManNumRange , false);
			if (err != TzCommandError.AllOk)	return err;

			err = dataViewMan.FillDBTable(dbManNumRange, ref m_dataMember);

			return err;
        }
    }
}
