/*
 * Loads the client's languages as report data: a Language manager restricted to the client is
 * configured by the Language data view, which then fills m_dataMember.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzLanguageReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.Language; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
	        TzCommandError err = TzCommandError.Unknow;
	        
			/*
			 * Get Lang from DB
			 */

			TzDBManager dbManLang = new TzDBManager(TZ_CI, TzTable.Language);

            // OrgID is compared with the client ID, so only this client's languages are loaded.
            dbManLang.Criteria.Add(TzLanguageFilter.OrgID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

			TzDBDataViewManager dataViewMan = null;
			// The view arrives through ref; any error returns before the manager is configured.
			err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Language, ref dataViewMan);
			if (err != TzCommandError.AllOk)	return err;

			err = dataViewMan.FillDBManager(dbManLang , false);
			if (err != TzCommandError.AllOk)	return err;

			err = dataViewMan.FillDBTable(dbManLang, ref m_dataMember);

			return err;
        }
    }
}
