/*
 * Loads the client's VAT codes for the current VAT period through the VAT data view, which
 * configures the manager and fills m_dataMember.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzVATCodeReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.VATCodes; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;
			
			/*
			 * Get VAT codes from DB
			 */
			
			TzDBManager dbManVATCode = new TzDBManager(TZ_CI, TzTable.Vat);

			dbManVATCode.Criteria.Add(TzVATFilter.CompanyFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			// The period is given twice, as a criterion on the foreign VatPeriodFID and as the
			// VatPeriodID parameter below, both taken from TZ_CI.VatPeriodID.
			dbManVATCode.Criteria.Add(TzVATFrnFilter.VatPeriodFID, TzSQLOperator.Equal, TZ_CI.VatPeriodID, true);
			
			dbManVATCode.SetParam(TzFieldParam.VatPeriodID, TZ_CI.VatPeriodID);
			
			TzDBDataViewManager dataViewMan = null;
			err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.VAT, ref dataViewMan);
			if (err != TzCommandError.AllOk)	return err;

			dataViewMan.FillDBManager(dbManVATCode , false);

			err = dataViewMan.FillDBTable(dbManVATCode, ref m_dataMember);

			return err;
        }
    }
}
