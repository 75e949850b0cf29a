/*
 * Loads payment types through the PaymentType data view. The client is not a criterion here but is
 * passed as the CompanyID parameter, set after the view configures the manager and before
 * FillDBTable runs.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzPaymentTypeReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.PaymentTypes; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;

            TzDBManager dbManPayType = new TzDBManager(TZ_CI, TzTable.PaymentType);

            TzDBDataViewManager dataViewMan = null;
            err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PaymentType, ref dataViewMan);
            if (err != TzCommandError.AllOk) return err;

            err = dataViewMan.FillDBManager(dbManPayType, true);
            if (err != TzCommandError.AllOk) return err;

            // Set between configuring and filling, so the value is in place when FillDBTable
            // queries.
            dbManPayType.SetParam(TzFieldParam.CompanyID, TZ_CI.ClientID);

            err = dataViewMan.FillDBTable(dbManPayType, ref m_dataMember);
            if (err != TzCommandError.AllOk) return err;

            return TzCommandError.AllOk;
        }
    }
}
