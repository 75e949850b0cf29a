/*
 * Loads every ZIP code, with no client or period criterion: the ZipCode data view configures the
 * manager, and its own dbSelect fills m_dataMember.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzZIPCodeReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.ZIPCodes; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;
			
			/*
			 * Get Zip from DB
			 */
			
			TzDBManager dbManZip = new TzDBManager(TZ_CI, TzTable.ZIP);

			TzDBDataViewManager dataViewMan = null;
			err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.ZipCode, ref dataViewMan);
			if (err != TzCommandError.AllOk)	return err;

			dataViewMan.FillDBManager(dbManZip , false);

            // No criterion is added before this select, so all ZIP rows are returned.
            err = dbManZip.dbSelect(out m_dataMember);
            if (err != TzCommandError.AllOk)
                return err;

            return TzCommandError.AllOk;
        }
    }
}
