/*
 * Loads the client's business partners: the Partners data view configures a manager restricted to
 * CompanyFID, and the manager's own dbSelect then reads the rows into m_dataMember instead of the
 * view's FillDBTable.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzPartnerReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.BusinessPartners; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;

            TzDBManager dbManPartner = new TzDBManager(TZ_CI, TzTable.Partner);

            dbManPartner.Criteria.Add(TzPartnerFilter.CompanyFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            TzDBDataViewManager dataViewMan = null;
            err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Partners, ref dataViewMan);
            if (err != TzCommandError.AllOk) return err;

            dataViewMan.FillDBManager(dbManPartner, false);

            // dbSelect runs with the view's settings plus the client criterion; its error is
            // returned unchanged.
            err = dbManPartner.dbSelect(out m_dataMember);
            if (err != TzCommandError.AllOk)
                return err;

            return TzCommandError.AllOk;
        }
    }
}
