using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    class TzCostCenterAccountStatementReport : TzAccountStatementReport
    {
        /// <summary>
        /// Gibt den Reporttyp zurück.
        /// </summary>
        /// <value>Der Typ des Reports.</value>
        internal override TzReportType Type { get { return TzReportType.CostCenterAccountStatement; } }

        /// <summary>
        /// Erstellt den Filter.
        /// </summary>
        /// <param name="TZ_CI">Die Instanz von ClientInfo.</param>
        /// <returns>Fehlerstatus.</returns>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.None)
                return err;
            m_reportFilter.Columns.Add("costCenterCode", typeof(string));
            m_reportFilter.Rows[0]["costCenterCode"] = string.Empty;
            return TzCommandError.None;
        }

        internal override string CostCenterCode
        {
            get { return FilterRow["costCenterCode"].ToString(); }
        }


        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.None)
                return err;
            // this report is always printed with post rows
            FilterRow["includeCCPostings"] = true;

            // Load all cost centers and add a list with all cost centers to the report.
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            DataTable dtCostCenters = null;
            dbManager.Table = TzTable.CostCenter;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzCostCenterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            // die Art (Kostenstelle, kein Projekt), Gruppe und Inaktiv sind in diesem Schema Spalten der Kostenstelle
            dbManager.Criteria.Add(TzCostCenterFilter.isProject, TzSQLOperator.Equal, false, true);
            dbManager.Criteria.Add(TzCostCenterFilter.isGroup, TzSQLOperator.Equal, false, true);
            dbManager.Criteria.Add(TzCostCenterFilter.isInactive, TzSQLOperator.Equal, false, true);
            err = dbManager.dbSelect(out dtCostCenters);
            if (err != TzCommandError.None)
                return err;

            AddOutReportFilterTable(TZ_CI, dtCostCenters);

            return TzCommandError.None;
        }

    }
}
