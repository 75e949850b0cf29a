namespace JalraRex
{
    using System.Data;
    using IxtaVik;

    /// <summary>
    /// Technischer Kontenplan (COA_TECHNICAL). Keine Quelle hält die Klasse: aus ihrem Namen und dem Kontenplan-Bericht
    /// daneben (TzCOAReport) geschrieben. Der Baum des Kontenplans ohne Beträge wie dort, dazu je Konto seine Einstellungen
    /// (Kontoart, MWST-Code, Kostenstelle, Geldkonto, Pflicht der Kostenstelle, keine direkte Buchung, Eröffnungssaldo).
    /// </summary>
    internal class TzCOATechnicalReprot : TzCOABaseReport
    {
        internal override TzReportType Type => TzReportType.COA_TECHNICAL;

        protected override bool WithAmounts => false;

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = base.GetDataMember(TZ_CI);
            if (err != TzCommandError.OK)
                return err;

            DataTable dtAccount = null;
            err = OnAT.GetAccountTable(TZ_CI, ref dtAccount);
            if (err != TzCommandError.OK)
                return err;

            string[] columns = { "accTypeFID", "vatCode", "costCenterCode", "isMoneyAcc", "isCcRequired", "noDirectPosting", "startingBalance" };
            foreach (string column in columns)
                m_dataMember.Columns.Add(column, dtAccount.Columns[column].DataType);
            foreach (DataRow dr in m_dataMember.Rows)
            {
                DataRow[] account = dtAccount.Select("accountID = " + dr["accountFID"]);
                if (account.Length == 0)
                    continue;
                foreach (string column in columns)
                    dr[column] = account[0][column];
            }
            return TzCommandError.OK;
        }
    }
}
