using System;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Stammdatenbericht der Mahnstufen (Mahnspesen): die Stufen des Mandanten mit Tagen bis zur nächsten Mahnung und
    /// Gebühr, wie die Datenansicht der Mahnspesen (TzReminderFeeDVManager) sie zeigt.
    /// </summary>
    internal class TzReminderFeeReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.MD_REMINDER_FEE; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;

            TzDBManager dbManReminderFee = new TzDBManager(TZ_CI, TzTable.ReminderFee);

            dbManReminderFee.Criteria.Add(TzReminderFeeFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            TzDBDataViewManager dataViewMan = null;
            err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.ReminderFee, ref dataViewMan);
            if (err != TzCommandError.AllOk) return err;

            err = dataViewMan.FillDBManager(dbManReminderFee, false);
            if (err != TzCommandError.AllOk) return err;

            return dataViewMan.FillDBTable(dbManReminderFee, ref m_dataMember);
        }
    }
}
